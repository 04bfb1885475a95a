using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Volume notification.
    /// </summary>
    [DataContract]
    public class SvVolumeNtyData
    {
        /// <summary>
        /// Kind of volume.
        /// </summary>
        public enum VolumeType
        {
            AUDIO
        }

        /// <summary>Volume.</summary>
        [DataMember]
        public int volume;
    }
}
