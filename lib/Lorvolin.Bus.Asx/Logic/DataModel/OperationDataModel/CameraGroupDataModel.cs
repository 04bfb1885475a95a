using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>One camera placed in a group, with its screen area.</summary>
    [Serializable]
    public class CameraGroupDataModel
    {
        /// <summary>Screen area (1 is the first).</summary>
        public int AreaNo { get; set; }

        /// <summary>Equipment of the camera.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraId { get; set; }

        /// <summary>Channel of the camera on its equipment.</summary>
        public int ChannelId { get; set; }

        /// <summary>Camera title.</summary>
        public string CameraName { get; set; } = string.Empty;

        /// <summary>Pan-tilt type of the camera.</summary>
        public int PanTiltType { get; set; }
    }
}
