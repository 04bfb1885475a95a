using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Monitor display switch notification.
    /// </summary>
    [DataContract]
    public class SvMoniCheckNtyData
    {
        /// <summary>
        /// What is switched.
        /// </summary>
        public enum MoniCheckType
        {
            AVMD,
            AVMD_LOCUS
        }

        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
