using System;

namespace Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel
{
    /// <summary>A kind of equipment that raises an alarm kind.</summary>
    [Serializable]
    public class AlarmEquipmentInfo
    {
        /// <summary>Database equipment type.</summary>
        public int EquipmentType { get; set; }

        /// <summary>Whether the cameras of the equipment are shown.</summary>
        public bool DispChild { get; set; }

        /// <summary>Catalog names the alarm is limited to (empty for all).</summary>
        public string Catalog { get; set; } = string.Empty;
    }
}
