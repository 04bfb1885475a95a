using System;
using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Recorder command notification.
    /// </summary>
    [DataContract]
    public class SvHddCommandNtyData
    {
        /// <summary>
        /// Recorder command.
        /// </summary>
        public enum CommandType
        {
            PLAY,
            STOP,
            PAUSE,
            GO_LIVE
        }

        /// <summary>Command parameter.</summary>
        [DataMember]
        public IntPtr IParam;
    }
}
