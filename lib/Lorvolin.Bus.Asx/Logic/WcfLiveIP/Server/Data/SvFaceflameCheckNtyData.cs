using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Face frame display notification.
    /// </summary>
    [DataContract]
    public class SvFaceflameCheckNtyData
    {
        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
