using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A camera linked to a POS terminal.</summary>
    [Serializable]
    public class POSLinkageCameraModel
    {
        /// <summary>Row number.</summary>
        public int No { get; set; }

        /// <summary>POS terminal number.</summary>
        public int POSNumber { get; set; }

        /// <summary>Equipment of the camera.</summary>
        public int EquipmentID { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraID { get; set; }
    }
}
