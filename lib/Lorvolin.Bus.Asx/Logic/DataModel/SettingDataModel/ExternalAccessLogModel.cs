using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel
{
    /// <summary>How the external connection access log is kept.</summary>
    [Serializable]
    public class ExternalAccessLogModel
    {
        /// <summary>Whether the log is written (1) or not (0).</summary>
        public int ExternalAccessLogFlg { get; set; }

        /// <summary>Size of one log file in megabytes.</summary>
        public int Size { get; set; }

        /// <summary>Number of log files kept.</summary>
        public int FileNumber { get; set; }
    }
}
