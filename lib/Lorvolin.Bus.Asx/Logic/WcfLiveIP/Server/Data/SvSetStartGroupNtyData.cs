using System.Runtime.Serialization;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Group start, answered through ClGroupChangeNty.
    /// </summary>
    [DataContract]
    public class SvSetStartGroupNtyData
    {
        /// <summary>Group number.</summary>
        [DataMember]
        public int groupId;

        /// <summary>Who started the group.</summary>
        [DataMember]
        public ConstantManager.CallControls callControl;
    }
}
