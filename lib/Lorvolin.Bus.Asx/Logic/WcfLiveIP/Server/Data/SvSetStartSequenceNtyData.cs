using System.Runtime.Serialization;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Sequence start, answered through ClSequenceNty.
    /// </summary>
    [DataContract]
    public class SvSetStartSequenceNtyData
    {
        /// <summary>Sequence number.</summary>
        [DataMember]
        public int sequenceId;

        /// <summary>Who started the sequence.</summary>
        [DataMember]
        public ConstantManager.CallControls callControl;
    }
}
