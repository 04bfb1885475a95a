using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera text request, answered through ClCamTextReqNty.
    /// </summary>
    [DataContract]
    public class SvCamTextReqData
    {
        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
