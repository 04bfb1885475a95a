using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>One camera of a group setting.</summary>
    [Serializable]
    public class GroupSettingInfoModel
    {
        /// <summary>Screen area (1 is the first).</summary>
        public int AreaNo { get; set; }

        /// <summary>Equipment of the camera.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraId { get; set; }
    }
}
