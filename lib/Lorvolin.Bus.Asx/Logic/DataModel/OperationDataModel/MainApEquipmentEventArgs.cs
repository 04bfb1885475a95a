using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>Names the camera and equipment an operation of the main program is about.</summary>
    public class MainApEquipmentEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public MainApEquipmentEventArgs(string cameraName, int cameraId, int cameraCh, string equipmentName, int equipmentId, int equipmentType)
        {
            this.CameraName = cameraName;
            this.CameraId = cameraId;
            this.CameraCh = cameraCh;
            this.EquipmentName = equipmentName;
            this.EquipmentId = equipmentId;
            this.EquipmentType = equipmentType;
        }

        /// <summary>Camera title.</summary>
        public string CameraName { get; private set; }

        /// <summary>Camera ID.</summary>
        public int CameraId { get; private set; }

        /// <summary>Channel of the camera on its equipment.</summary>
        public int CameraCh { get; private set; }

        /// <summary>Equipment name.</summary>
        public string EquipmentName { get; private set; }

        /// <summary>Equipment ID.</summary>
        public int EquipmentId { get; private set; }

        /// <summary>Kind of equipment.</summary>
        public int EquipmentType { get; private set; }
    }
}
