using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera date and time request.
    /// </summary>
    [DataContract]
    public class SvCamDateTimeReqData
    {
        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
