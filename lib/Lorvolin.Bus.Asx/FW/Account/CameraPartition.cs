using System;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// The camera partition of the logged-on user: which equipments and cameras are given to the user.
    /// </summary>
    [Serializable]
    public class CameraPartition
    {
        /// <summary>Kind of an entry of EnableCameras (the first argument of Contains).</summary>
        public enum TargetKind
        {
            /// <summary>The id is an equipment id.</summary>
            EQUIPMENT_ID = EnumCameraPartitionType.EquipmentOfEquipmentWideScope,

            /// <summary>The id is a camera id.</summary>
            CAMERA_ID = EnumCameraPartitionType.InEquipmentCameraOfEquipmentNarrowScope,
        }

        public CameraPartition()
        {
            EnableCameras = new EnableCameraCollection();
        }

        /// <summary>The equipments and cameras the user may see.</summary>
        public EnableCameraCollection EnableCameras { get; set; }
    }
}
