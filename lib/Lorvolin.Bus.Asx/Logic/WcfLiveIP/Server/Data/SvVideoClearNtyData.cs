using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Video clear notification.
    /// </summary>
    [DataContract]
    public class SvVideoClearNtyData
    {
        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
