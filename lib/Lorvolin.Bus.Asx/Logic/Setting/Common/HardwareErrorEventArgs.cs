using System;

namespace Lorvolin.Bus.Asx.Logic.Setting.Common
{
    /// <summary>Tells that the connection to a camera was lost or came back.</summary>
    public class HardwareErrorEventArgs : EventArgs
    {
        /// <summary>Whether a camera can be reached.</summary>
        public enum CameraConnectionState
        {
            /// <summary>The camera answers again.</summary>
            Connect = 0,

            /// <summary>The camera does not answer.</summary>
            DisConnect = 1,
        }
    }
}
