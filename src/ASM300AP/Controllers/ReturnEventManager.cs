using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Tells the monitors that the user came back from the alarm screen, so that they show their images again.
    /// The monitors connect their handlers while they are open.
    /// </summary>
    public sealed class ReturnEventManager
    {
        private static readonly ReturnEventManager _instance = new ReturnEventManager();
        private readonly object _lock = new object();
        private EventHandler _handlers;

        private ReturnEventManager()
        {
        }

        public static ReturnEventManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Connects a handler (a handler connected twice is called once).</summary>
        public void ConnectReturnEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
                _handlers += handler;
            }
        }

        /// <summary>Disconnects a handler.</summary>
        public void DisconnectReturnEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
            }
        }
    }
}
