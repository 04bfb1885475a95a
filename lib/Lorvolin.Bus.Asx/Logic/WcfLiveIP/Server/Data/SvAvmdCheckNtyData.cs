using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// AVMD display switch notification.
    /// </summary>
    [DataContract]
    public class SvAvmdCheckNtyData
    {
        /// <summary>
        /// What is switched.
        /// </summary>
        public enum AvmdType
        {
            AVMD_FRAME,
            AVMD_LOCUS
        }

        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
