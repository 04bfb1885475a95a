using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>An alarm linkage that drives an external device, a preset, the buzzer or a mail.</summary>
    [Serializable]
    public class ExDeviceLinkageModel
    {
        /// <summary>What an alarm linkage does.</summary>
        public enum ActionType
        {
            Group = 0,
            EXDevice = 1,
            PTZPreset = 2,
            Buzzer = 3,
            Mail = 4,
        }

        /// <summary>How the lamp of an external device lights.</summary>
        public enum LightingPattern
        {
            Off = 0,
            Pattern1 = 1,
            Pattern2 = 2,
            Pattern3 = 3,
            Pattern4 = 4,
            Pattern5 = 5,
        }

        /// <summary>How the buzzer of an external device sounds.</summary>
        public enum BuzzerPattern
        {
            Off = 0,
            Pattern1 = 1,
            Pattern2 = 2,
            Pattern3 = 3,
            Pattern4 = 4,
            Pattern5 = 5,
        }

        /// <summary>Linkage ID (0 for a new one).</summary>
        public int ExDeviceLinkageID { get; set; }

        /// <summary>Alarm kind.</summary>
        public int AlarmType { get; set; }

        /// <summary>Source equipment.</summary>
        public int EquipmentID { get; set; }

        /// <summary>Source camera.</summary>
        public int CameraID { get; set; }

        /// <summary>Source category or area.</summary>
        public int Category { get; set; }

        /// <summary>What the linkage does.</summary>
        public ActionType Action { get; set; }

        /// <summary>External device or camera driven.</summary>
        public int ActionTargetID { get; set; }

        /// <summary>Preset called (from 1).</summary>
        public int PTZPreset { get; set; }

        /// <summary>Lamp pattern.</summary>
        public LightingPattern LightingType { get; set; }

        /// <summary>Lighting time in seconds.</summary>
        public int LightingTime { get; set; }

        /// <summary>Buzzer pattern.</summary>
        public BuzzerPattern BuzzerType { get; set; }

        /// <summary>Buzzer time in seconds.</summary>
        public int BuzzerTime { get; set; }

        /// <summary>Buzzer pattern of threshold 1.</summary>
        public BuzzerPattern BuzzerType1 { get; set; }

        /// <summary>Buzzer pattern of threshold 2.</summary>
        public BuzzerPattern BuzzerType2 { get; set; }

        /// <summary>Buzzer pattern of threshold 3.</summary>
        public BuzzerPattern BuzzerType3 { get; set; }

        /// <summary>Buzzer pattern of threshold 4.</summary>
        public BuzzerPattern BuzzerType4 { get; set; }

        /// <summary>Threshold 1.</summary>
        public double Threshold1 { get; set; }

        /// <summary>Threshold 2.</summary>
        public double Threshold2 { get; set; }

        /// <summary>Threshold 3.</summary>
        public double Threshold3 { get; set; }

        /// <summary>Threshold 4.</summary>
        public double Threshold4 { get; set; }

        /// <summary>Sound file played by the program buzzer.</summary>
        public string BuzzerFilePath { get; set; } = string.Empty;

        /// <summary>Mail title.</summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>Mail text.</summary>
        public string Message { get; set; } = string.Empty;

        /// <summary>Mail destinations.</summary>
        public Collection<MailSettingData> MailSettingList { get; set; } = new Collection<MailSettingData>();

        /// <summary>Cameras driven, by equipment ID.</summary>
        public Dictionary<int, Collection<LinkageCamData>> CamIDList { get; set; } = new Dictionary<int, Collection<LinkageCamData>>();
    }
}
