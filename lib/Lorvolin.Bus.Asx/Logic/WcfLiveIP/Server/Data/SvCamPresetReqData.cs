using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// Camera preset request.
    /// </summary>
    [DataContract]
    public class SvCamPresetReqData
    {
        /// <summary>
        /// Preset operation.
        /// </summary>
        public enum PresetType
        {
            PRESET,
            SET
        }

        /// <summary>Screen layout (area mode) of the image area.</summary>
        [DataMember]
        public int areaMode;

        /// <summary>Selected area (0 in the single-area layout).</summary>
        [DataMember]
        public int selectArea;

        /// <summary>Preset number.</summary>
        [DataMember]
        public int presetId;

        /// <summary>Whether the answer is awaited.</summary>
        [DataMember]
        public bool returnFlag;

        /// <summary>Preset name.</summary>
        [DataMember]
        public string presetName;
    }
}
