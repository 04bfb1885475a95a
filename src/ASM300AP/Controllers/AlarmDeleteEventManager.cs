using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers the monitors connect, while they are open, for the deletion of alarm logs (which clears
    /// the alarm frames of their images); nothing in the program deletes alarm logs, so none is called.
    /// </summary>
    public sealed class AlarmDeleteEventManager
    {
        private static readonly AlarmDeleteEventManager _instance = new AlarmDeleteEventManager();
        private readonly object _lock = new object();
        private EventHandler _handlers;

        private AlarmDeleteEventManager()
        {
        }

        public static AlarmDeleteEventManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Connects a handler (a handler connected twice is called once).</summary>
        public void ConnectAlarmDeleteEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
                _handlers += handler;
            }
        }

        /// <summary>Disconnects a handler.</summary>
        public void DisconnectAlarmDeleteEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
            }
        }
    }
}
