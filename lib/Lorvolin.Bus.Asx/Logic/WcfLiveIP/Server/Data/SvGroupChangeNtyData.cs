using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Monitoring group change.
    /// </summary>
    [DataContract]
    public class SvGroupChangeNtyData
    {
        /// <summary>Group number.</summary>
        [DataMember]
        public int groupSeq;
    }
}
