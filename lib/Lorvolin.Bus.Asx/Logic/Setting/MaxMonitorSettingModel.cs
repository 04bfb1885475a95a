using System;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>How many live monitors may be opened (0 means no limit).</summary>
    [Serializable]
    public class MaxMonitorSettingModel
    {
        /// <summary>Screens of the operation monitor.</summary>
        public int OpeMonitorMax { get; set; }

        /// <summary>Screens of the live monitor.</summary>
        public int LiveMonitorMax { get; set; }

        /// <summary>Screens of live monitor 1.</summary>
        public int Live1MonitorMax { get; set; }

        /// <summary>Screens of live monitor 2.</summary>
        public int Live2MonitorMax { get; set; }

        /// <summary>Screens of live monitor 3.</summary>
        public int Live3MonitorMax { get; set; }
    }
}
