using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Control of the playback of an edge (SD) recording.
    /// </summary>
    [DataContract]
    public class SvEdgeRecordingCtlNtyData
    {
        /// <summary>Area.</summary>
        [DataMember]
        public int areaNo;

        /// <summary>Control (0: stop).</summary>
        [DataMember]
        public int ctrlType;

        /// <summary>Step.</summary>
        [DataMember]
        public int directStep;
    }
}
