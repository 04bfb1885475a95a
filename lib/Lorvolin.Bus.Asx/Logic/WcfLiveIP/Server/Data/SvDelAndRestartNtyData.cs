using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera removed from the areas (and restarted).
    /// </summary>
    [DataContract]
    public class SvDelAndRestartNtyData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentId;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraId;
    }
}
