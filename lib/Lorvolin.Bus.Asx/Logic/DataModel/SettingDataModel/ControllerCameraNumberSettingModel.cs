using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The number a controller uses to call a camera.</summary>
    [Serializable]
    public class ControllerCameraNumberSettingModel
    {
        /// <summary>Number on the controller.</summary>
        public int CameraNumber { get; set; }

        /// <summary>Equipment of the camera.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraId { get; set; }
    }
}
