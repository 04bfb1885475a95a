using System.Runtime.Serialization;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// Sequence operation chosen in the live monitor.
    /// </summary>
    [DataContract]
    public class ClSequenceNtyData
    {
        /// <summary>
        /// Sequence operation.
        /// </summary>
        public enum SequenceType
        {
            Start,
            StartStop
        }

        /// <summary>Sequence number.</summary>
        [DataMember]
        public int SequenceSeq;

        /// <summary>Who started the sequence.</summary>
        [DataMember]
        public ConstantManager.CallControls callControl;
    }
}
