using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// Answer to SvCamTextReq.
    /// </summary>
    [DataContract]
    public class ClCamTextReqNtyData
    {
        /// <summary>Value of the request.</summary>
        [DataMember]
        public int val;

        /// <summary>Camera text.</summary>
        [DataMember]
        public string text;
    }
}
