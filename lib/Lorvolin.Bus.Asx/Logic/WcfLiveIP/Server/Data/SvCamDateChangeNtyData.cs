using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera date display notification.
    /// </summary>
    [DataContract]
    public class SvCamDateChangeNtyData
    {
        /// <summary>Whether the date is displayed.</summary>
        [DataMember]
        public bool statusIndication;
    }
}
