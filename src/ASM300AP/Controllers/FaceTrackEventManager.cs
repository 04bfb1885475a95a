using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Tells the monitors that face tracking was asked for, so that they show the face frames.
    /// The monitors connect their handlers while they are open.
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
