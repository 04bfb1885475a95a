using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Selected camera notification.
    /// </summary>
    [DataContract]
    public class SvChangeSelectAreaNtyData
    {
        /// <summary>Camera to select.</summary>
        [DataMember]
        public int CameraID;
    }
}
