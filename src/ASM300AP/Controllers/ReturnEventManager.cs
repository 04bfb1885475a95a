using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers the monitors connect, while they are open, for the return from the alarm screen;
    /// the program has no alarm screen to return from, so none is called.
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
