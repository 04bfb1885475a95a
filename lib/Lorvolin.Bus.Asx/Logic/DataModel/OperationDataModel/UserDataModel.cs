using System;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A user account of the system with its rights and start-up monitors.</summary>
    [Serializable]
    public class UserDataModel
    {
        /// <summary>User number given by the database.</summary>
        public int UserSeq { get; set; }

        /// <summary>Log-on ID.</summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>Rights: 1 for an administrator, 0 otherwise.</summary>
        public int AdminFlag { get; set; }

        /// <summary>Operation level: the key of the level setting that grants the user's function categories.</summary>
        public int OperateLevel { get; set; }

        /// <summary>What the monitors show at log-on (group or sequence).</summary>
        public int StartMonitorStatus { get; set; }

        /// <summary>Group shown at log-on.</summary>
        public int StartMonitorGroup { get; set; }

        /// <summary>Sequence shown at log-on.</summary>
        public int StartMonitorSequence { get; set; }

        /// <summary>How many monitors the user may open.</summary>
        public MaxMonitorSettingModel MaxMonitorInfo { get; set; } = new MaxMonitorSettingModel();
    }
}
