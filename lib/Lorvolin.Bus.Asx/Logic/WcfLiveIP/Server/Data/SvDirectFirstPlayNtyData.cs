using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Direct first play notification.
    /// </summary>
    [DataContract]
    public class SvDirectFirstPlayNtyData
    {
        /// <summary>Whether playing.</summary>
        [DataMember]
        public bool playFlags;

        /// <summary>Step.</summary>
        [DataMember]
        public int directStep;
    }
}
