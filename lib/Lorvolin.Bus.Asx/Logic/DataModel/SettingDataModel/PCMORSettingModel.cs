using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>The PC motion detection setting of a camera.</summary>
    [Serializable]
    public class PCMORSettingModel
    {
        /// <summary>Equipment of the camera.</summary>
        public int EquipmentID { get; set; }

        /// <summary>Camera ID.</summary>
        public int CameraID { get; set; }

        /// <summary>Whether the detection is enabled.</summary>
        public bool EnableFlag { get; set; }

        /// <summary>Initial learning time.</summary>
        public int InitialLearn { get; set; }

        /// <summary>Normal learning time.</summary>
        public int NormalLearn { get; set; }
    }
}
