using System;
using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Playback of a search result.
    /// </summary>
    [DataContract]
    public class SvSearchPlayNtyData
    {
        /// <summary>
        /// Kind of playback.
        /// </summary>
        public enum SearchPlayType
        {
            AH_SEARCHPLAY_HDD_START
        }

        /// <summary>Time to play from.</summary>
        [DataMember]
        public DateTime searchTime;

        /// <summary>SD search state (SdSearchStatus).</summary>
        [DataMember]
        public int sdSearchStatus;
    }
}
