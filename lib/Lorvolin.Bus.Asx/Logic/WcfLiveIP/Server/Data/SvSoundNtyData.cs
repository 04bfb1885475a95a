using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Sound notification.
    /// </summary>
    [DataContract]
    public class SvSoundNtyData
    {
        /// <summary>
        /// Sound operation.
        /// </summary>
        public enum SoundType
        {
            ON,
            OFF
        }

        /// <summary>Value of the notification.</summary>
        [DataMember]
        public int val;
    }
}
