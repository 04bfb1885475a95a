using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>An alarm linkage that switches the monitors to a group when an alarm arrives.</summary>
    [Serializable]
    public class AlarmLinkageModel
    {
        /// <summary>Linkage ID (0 for a new one).</summary>
        public int AlarmLinkageID { get; set; }

        /// <summary>Alarm kind.</summary>
        public int AlarmType { get; set; }

        /// <summary>Source equipment.</summary>
        public int EquipmentID { get; set; }

        /// <summary>Source camera.</summary>
        public int CameraID { get; set; }

        /// <summary>Group shown on the alarm.</summary>
        public int GroupSeq { get; set; }
    }
}
