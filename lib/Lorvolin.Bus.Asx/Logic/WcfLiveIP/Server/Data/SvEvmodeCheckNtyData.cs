using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Event mode switch notification.
    /// </summary>
    [DataContract]
    public class SvEvmodeCheckNtyData
    {
        /// <summary>
        /// What is switched.
        /// </summary>
        public enum EvmodeCheckType
        {
            EVMODE
        }

        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
