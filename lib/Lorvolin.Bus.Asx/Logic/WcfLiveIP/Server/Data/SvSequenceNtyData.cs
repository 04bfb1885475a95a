using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Sequence operation.
    /// </summary>
    [DataContract]
    public class SvSequenceNtyData
    {
        /// <summary>
        /// Sequence operation.
        /// </summary>
        public enum SequenceType
        {
            START,
            STOP,
            Start,
            StartStop
        }

        /// <summary>Sequence number.</summary>
        [DataMember]
        public int SequenceSeq;
    }
}
