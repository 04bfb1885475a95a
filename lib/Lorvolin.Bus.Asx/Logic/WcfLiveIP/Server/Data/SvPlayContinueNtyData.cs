using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Continued playback notification.
    /// </summary>
    [DataContract]
    public class SvPlayContinueNtyData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Play mode.</summary>
        [DataMember]
        public int playMode;

        /// <summary>Play speed.</summary>
        [DataMember]
        public int playSpeed;
    }
}
