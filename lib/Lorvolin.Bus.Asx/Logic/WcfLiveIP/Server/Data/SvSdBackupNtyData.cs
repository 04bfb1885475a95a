using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// SD backup notification.
    /// </summary>
    [DataContract]
    public class SvSdBackupNtyData
    {
        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
