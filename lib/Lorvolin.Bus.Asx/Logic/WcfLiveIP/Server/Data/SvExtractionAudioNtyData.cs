using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Audio output notification.
    /// </summary>
    [DataContract]
    public class SvExtractionAudioNtyData
    {
        /// <summary>
        /// Kind of audio output.
        /// </summary>
        public enum AudioType
        {
            NONE,
            ALL,
            All,
            EXTRACTION_AUDIO_DOWN,
            FACEMATCHINF_DISPLAY,
            LiveAudio,
            SOUND_GROUP,
            SedHigh
        }

        /// <summary>Setting (group number or area).</summary>
        [DataMember]
        public string settingMode;
    }
}
