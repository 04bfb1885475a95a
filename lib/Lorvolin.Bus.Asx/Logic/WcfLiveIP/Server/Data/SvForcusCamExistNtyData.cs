using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Answer to ClForcusCamExistChkNty.
    /// </summary>
    [DataContract]
    public class SvForcusCamExistNtyData
    {
        /// <summary>Whether a focus camera exists.</summary>
        [DataMember]
        public bool forcusCameraExistFlg;
    }
}
