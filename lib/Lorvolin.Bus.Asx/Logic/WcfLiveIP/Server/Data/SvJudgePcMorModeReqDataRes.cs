using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Answer to SvJudgePcMorModeReq.
    /// </summary>
    [DataContract]
    public class SvJudgePcMorModeReqDataRes
    {
        /// <summary>Whether the request was handled.</summary>
        [DataMember]
        public bool result;

        /// <summary>Whether the PC MOR mode is set.</summary>
        [DataMember]
        public bool judgePcMor;
    }
}
