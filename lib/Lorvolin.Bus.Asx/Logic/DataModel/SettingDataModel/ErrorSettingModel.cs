using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>How errors are notified.</summary>
    [Serializable]
    public class ErrorSettingModel
    {
        /// <summary>Row of the setting.</summary>
        public int ManagementSeq { get; set; }

        /// <summary>Whether errors are shown.</summary>
        public bool? TroubleDispFlag { get; set; }

        /// <summary>Sound played on an error.</summary>
        public int TroubleSoundOutStatus { get; set; }
    }
}
