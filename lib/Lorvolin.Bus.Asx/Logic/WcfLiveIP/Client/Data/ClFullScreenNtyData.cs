using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data
{
    /// <summary>
    /// Full screen chosen in the live monitor.
    /// </summary>
    [DataContract]
    public class ClFullScreenNtyData
    {
        /// <summary>Whether full screen.</summary>
        [DataMember]
        public bool fullScreenFlg;
    }
}
