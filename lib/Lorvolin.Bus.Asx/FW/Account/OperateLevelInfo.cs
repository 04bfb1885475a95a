using System;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// The operation level of the logged-on user and the function categories the level grants
    /// ("default", "play", "download", "alarmLog"...).
    /// </summary>
    [Serializable]
    public class OperateLevelInfo
    {
        public OperateLevelInfo()
        {
            Categories = new Collection<string>();
        }

        /// <summary>The level number (1 is the highest operator level).</summary>
        public int OperateLevel { get; set; }

        /// <summary>The function categories granted.</summary>
        public Collection<string> Categories { get; set; }
    }
}
