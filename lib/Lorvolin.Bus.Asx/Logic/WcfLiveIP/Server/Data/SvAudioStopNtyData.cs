using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Audio stop notification.
    /// </summary>
    [DataContract]
    public class SvAudioStopNtyData
    {
        /// <summary>
        /// State the audio output is put in.
        /// </summary>
        public enum AudioStatus
        {
            Suspend
        }
    }
}
