using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>The time synchronisation setting of a piece of equipment.</summary>
    [Serializable]
    public class TimeSyncSettingDataModel
    {
        /// <summary>Equipment.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Whether the equipment is the time master.</summary>
        public bool TimeSyncMasterFlag { get; set; }

        /// <summary>Whether the equipment synchronises its clock.</summary>
        public bool SyncSettingFlag { get; set; }

        /// <summary>Whether it synchronises automatically (NTP).</summary>
        public bool AutoTimeSyncFlag { get; set; }

        /// <summary>First time server.</summary>
        public string PrimarySyncAddress { get; set; } = string.Empty;

        /// <summary>Second time server.</summary>
        public string SecondarySyncAddress { get; set; } = string.Empty;
    }
}
