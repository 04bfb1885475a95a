using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Answer to SvDistortionCorrectionReq.
    /// </summary>
    [DataContract]
    public class SvDistortionCorrectionReqDataRes
    {
        /// <summary>Whether the request was handled.</summary>
        [DataMember]
        public bool result;

        /// <summary>Whether the area is corrected.</summary>
        [DataMember]
        public bool getDisioration;
    }
}
