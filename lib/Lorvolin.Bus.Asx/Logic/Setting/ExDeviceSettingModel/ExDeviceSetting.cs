using System;

namespace Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel
{
    /// <summary>An external device (lamp, buzzer unit) as the database keeps it.</summary>
    [Serializable]
    public class ExDeviceSetting
    {
        /// <summary>Device ID.</summary>
        public int ExDeviceID { get; set; }

        /// <summary>Device kind.</summary>
        public int ExDeviceType { get; set; }

        /// <summary>IP address.</summary>
        public string IPAddress { get; set; } = string.Empty;
    }
}
