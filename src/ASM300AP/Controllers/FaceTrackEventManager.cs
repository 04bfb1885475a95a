using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers the monitors connect, while they are open, for face tracking (the face frames);
    /// nothing in the program asks for face tracking, so none is called.
    /// </summary>
    public sealed class FaceTrackEventManager
    {
        private static readonly FaceTrackEventManager _instance = new FaceTrackEventManager();
        private readonly object _lock = new object();
        private EventHandler _handlers;

        private FaceTrackEventManager()
        {
        }

        public static FaceTrackEventManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Connects a handler (a handler connected twice is called once).</summary>
        public void ConnectFaceTrackEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
                _handlers += handler;
            }
        }

        /// <summary>Disconnects a handler.</summary>
        public void DisconnectFaceTrackEventHandler(EventHandler handler)
        {
            lock (_lock)
            {
                _handlers -= handler;
            }
        }
    }
}
