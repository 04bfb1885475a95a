using System;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>The timeline server setting.</summary>
    [Serializable]
    public class TimelineServerSettingModel
    {
        /// <summary>Whether the timeline panel is shown.</summary>
        public bool TimelinePannelDisp { get; set; }

        /// <summary>Whether the local timeline server is used.</summary>
        public bool LocalTLServerEnable { get; set; }
    }
}
