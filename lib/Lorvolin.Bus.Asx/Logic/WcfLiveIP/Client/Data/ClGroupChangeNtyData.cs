using System.Runtime.Serialization;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// Monitoring group chosen in the live monitor.
    /// </summary>
    [DataContract]
    public class ClGroupChangeNtyData
    {
        /// <summary>Group number.</summary>
        [DataMember]
        public int GroupNo;

        /// <summary>Who started the group.</summary>
        [DataMember]
        public ConstantManager.CallControls callControl;
    }
}
