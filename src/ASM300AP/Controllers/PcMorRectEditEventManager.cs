using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers the monitors connect, while they are open, for a snapshot of the selected area for the
    /// object detection rectangle editor; nothing in the program asks for one, so none is called.
    /// </summary>
    public sealed class PcMorRectEditEventManager
    {
        private static readonly PcMorRectEditEventManager _instance = new PcMorRectEditEventManager();
        private readonly object _lock = new object();
        private EventHandler _handlers;

        private PcMorRectEditEventManager()
        {
        }

        public static PcMorRectEditEventManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Connects a handler (a handler connected twice is called once).</summary>
        public void ConnectGetSnapShotEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
                _handlers += handler;
            }
        }

        /// <summary>Disconnects a handler.</summary>
        public void DisconnectGetSnapShotEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
            }
        }
    }
}
