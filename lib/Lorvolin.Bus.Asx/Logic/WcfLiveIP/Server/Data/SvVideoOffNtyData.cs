using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Video off notification.
    /// </summary>
    [DataContract]
    public class SvVideoOffNtyData
    {
        /// <summary>
        /// Video off operation.
        /// </summary>
        public enum VideoOffType
        {
            OFF,
            ON
        }

        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
