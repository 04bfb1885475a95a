using System;
using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Playback of an edge (SD) recording.
    /// </summary>
    [DataContract]
    public class SvEdgeRecordingNtyData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera channel.</summary>
        [DataMember]
        public int cameraCH;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;

        /// <summary>Time to play from.</summary>
        [DataMember]
        public DateTime searchTime;

        /// <summary>Time zone of searchTime.</summary>
        [DataMember]
        public int TimeZone;

        /// <summary>Summer time of searchTime.</summary>
        [DataMember]
        public int summertime;

        /// <summary>SD search state (SdSearchStatus).</summary>
        [DataMember]
        public int sdSearchStatus;

        /// <summary>Stream.</summary>
        [DataMember]
        public int sdStream;

        /// <summary>Destination type.</summary>
        [DataMember]
        public int sdDstType;
    }
}
