using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel
{
    /// <summary>An alarm kind that a linkage can react to.</summary>
    [Serializable]
    public class AlarmInfo
    {
        /// <summary>Alarm kind ID.</summary>
        public int AlarmID { get; set; }

        /// <summary>Alarm name.</summary>
        public string AlarmName { get; set; } = string.Empty;

        /// <summary>Kinds of equipment that raise the alarm.</summary>
        public Collection<AlarmEquipmentInfo> EquipmentTypeList { get; set; } = new Collection<AlarmEquipmentInfo>();

        /// <summary>The alarm name.</summary>
        public override string ToString()
        {
            return this.AlarmName;
        }
    }
}
