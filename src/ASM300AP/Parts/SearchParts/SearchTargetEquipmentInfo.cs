using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// A camera of a recorder a search runs on.
    /// </summary>
    [Serializable]
    public class SearchTargetEquipmentInfo
    {
        /// <summary>Recorder.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Name of the recorder.</summary>
        public string EquipmentName { get; set; } = string.Empty;

        /// <summary>Camera.</summary>
        public int CameraId { get; set; }

        /// <summary>Name of the camera.</summary>
        public string CameraName { get; set; } = string.Empty;

        /// <summary>Channel of the camera on the recorder.</summary>
        public int ChannelId { get; set; }
    }
}
