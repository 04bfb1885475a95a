using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers the monitors connect, while they are open, for changed visibility enhancement settings;
    /// nothing in the program raises the change, so none is called.
    /// </summary>
    public sealed class VisibilityEnhancementEventManager
    {
        private static readonly VisibilityEnhancementEventManager _instance = new VisibilityEnhancementEventManager();
        private readonly object _lock = new object();
        private EventHandler _handlers;

        private VisibilityEnhancementEventManager()
        {
        }

        public static VisibilityEnhancementEventManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Connects a handler (a handler connected twice is called once).</summary>
        public void ConnectImageEnhancemnetEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
                _handlers += handler;
            }
        }

        /// <summary>Disconnects a handler.</summary>
        public void DisconnectImageEnhancemenetEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
            }
        }
    }
}
