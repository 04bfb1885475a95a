using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A camera icon placed on a map.</summary>
    [Serializable]
    public class MapMonitorInfoCameraModel
    {
        /// <summary>Placement number.</summary>
        public int CameraArrangeSeq { get; set; }

        /// <summary>Equipment of the camera.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraId { get; set; }

        /// <summary>Camera title.</summary>
        public string CameraName { get; set; } = string.Empty;

        /// <summary>Icon direction.</summary>
        public int CameraIcon { get; set; }

        /// <summary>Own icon image, or null.</summary>
        public byte[] IconImage { get; set; }

        /// <summary>Position from the top in percent.</summary>
        public int XPosition { get; set; }

        /// <summary>Position from the left in percent.</summary>
        public int YPosition { get; set; }
    }
}
