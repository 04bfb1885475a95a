using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Reset notification.
    /// </summary>
    [DataContract]
    public class SvResetSelNtyData
    {
        /// <summary>
        /// What is reset.
        /// </summary>
        public enum ResetType
        {
            MUTE
        }

        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
