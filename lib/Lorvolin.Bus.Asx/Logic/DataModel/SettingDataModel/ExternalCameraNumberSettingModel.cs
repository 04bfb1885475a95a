using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The number an external system uses to call a camera.</summary>
    [Serializable]
    public class ExternalCameraNumberSettingModel
    {
        /// <summary>Number used by the external system.</summary>
        public int CameraNumber { get; set; }

        /// <summary>Equipment of the camera.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraId { get; set; }
    }
}
