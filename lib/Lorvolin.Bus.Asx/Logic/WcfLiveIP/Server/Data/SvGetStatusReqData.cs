using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera state request, answered through ClGetStatusNty.
    /// </summary>
    [DataContract]
    public class SvGetStatusReqData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;
    }
}
