using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Preset linkage reservation.
    /// </summary>
    [DataContract]
    public class SvPresetLinkageNtyData
    {
        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;

        /// <summary>Camera channel.</summary>
        [DataMember]
        public int cameraCh;

        /// <summary>Preset number.</summary>
        [DataMember]
        public int ptzPreset;
    }
}
