using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Selected camera notification.
    /// </summary>
    [DataContract]
    public class SvSelectCamIdNtyData
    {
        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraId;
    }
}
