using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A camera placed on a map as the database keeps it.</summary>
    [Serializable]
    public class CameraSettingInfoModel
    {
        /// <summary>Placement number.</summary>
        public int CameraArrangeSeq { get; set; }

        /// <summary>Camera ID.</summary>
        public int OriginCameraId { get; set; }

        /// <summary>Icon direction.</summary>
        public int CameraIconStatus { get; set; }

        /// <summary>Own icon file.</summary>
        public string CameraIconFilePath { get; set; } = string.Empty;

        /// <summary>Own icon image, or null.</summary>
        public byte[] CameraIconImage { get; set; }

        /// <summary>Position from the top in percent.</summary>
        public int CameraXCoordinates { get; set; }

        /// <summary>Position from the left in percent.</summary>
        public int CameraYCoordinates { get; set; }
    }
}
