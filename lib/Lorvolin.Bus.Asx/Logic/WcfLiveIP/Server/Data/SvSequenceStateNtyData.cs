using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Sequence state notification.
    /// </summary>
    [DataContract]
    public class SvSequenceStateNtyData
    {
        /// <summary>Whether a sequence runs.</summary>
        [DataMember]
        public bool statusIndication;
    }
}
