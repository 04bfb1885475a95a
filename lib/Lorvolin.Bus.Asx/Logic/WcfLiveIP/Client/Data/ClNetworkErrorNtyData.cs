using System;
using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// Network error of a camera seen by the live monitor.
    /// </summary>
    [DataContract]
    public class ClNetworkErrorNtyData
    {
        /// <summary>
        /// Kind of notification.
        /// </summary>
        public enum NetworkErrorType
        {
            ERROR,
            RECOVER
        }

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraId;

        /// <summary>Message identifier.</summary>
        [DataMember]
        public string messageID;

        /// <summary>Network error state (NetworkErrorStatus).</summary>
        [DataMember]
        public int networkErrorInfo;

        /// <summary>Time of the error.</summary>
        [DataMember]
        public DateTime occurTime;

        /// <summary>Time zone of occurTime.</summary>
        [DataMember]
        public int timeZone;

        /// <summary>Whether occurTime is in summer time.</summary>
        [DataMember]
        public bool summertime;

        /// <summary>Whether the application runs.</summary>
        [DataMember]
        public bool appExeState;
    }
}
