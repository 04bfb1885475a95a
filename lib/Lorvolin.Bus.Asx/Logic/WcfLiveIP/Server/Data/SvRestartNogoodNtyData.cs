using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Restart of a camera that failed.
    /// </summary>
    [DataContract]
    public class SvRestartNogoodNtyData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentId;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraId;
    }
}
