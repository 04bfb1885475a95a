using System;
using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Playback of all areas from one time.
    /// </summary>
    [DataContract]
    public class SvPlayMultiNtyData
    {
        /// <summary>Time to play from.</summary>
        [DataMember]
        public DateTime searchTime;

        /// <summary>Time zone of searchTime.</summary>
        [DataMember]
        public int TimeZone;

        /// <summary>Summer time of searchTime.</summary>
        [DataMember]
        public int summertime;
    }
}
