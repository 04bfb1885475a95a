using System;

namespace Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel
{
    /// <summary>A preset position of a camera.</summary>
    [Serializable]
    public class PresetInfoModel
    {
        /// <summary>Preset number from 0.</summary>
        public int PresetID { get; set; }

        /// <summary>Preset name.</summary>
        public string PresetName { get; set; } = string.Empty;
    }
}
