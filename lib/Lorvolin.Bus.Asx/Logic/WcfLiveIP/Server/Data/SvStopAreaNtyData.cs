using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Stop of the display of a camera.
    /// </summary>
    [DataContract]
    public class SvStopAreaNtyData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentId;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraId;

        /// <summary>Network error state (NetworkErrorStatus).</summary>
        [DataMember]
        public int networkErrorInfo;

        /// <summary>Whether the state is reset.</summary>
        [DataMember]
        public bool statusReset;
    }
}
