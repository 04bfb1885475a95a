using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// Models that the device detection leaves out of its list: a model whose value is "0" is not offered
    /// for registration (discontinued models the program no longer sets up).
    /// </summary>
    public class CameraEliminateManager
    {
        private static readonly CameraEliminateManager _instance = new CameraEliminateManager();

        private CameraEliminateManager()
        {
            this.LineupList = new Dictionary<string, string>
            {
                { "WV-NP244", "0" },
                { "WV-NS202", "0" },
                { "WV-NW484", "0" },
                { "WV-NP502", "0" },
                { "WJ-ND200", "0" },
                { "WJ-HD220", "0" },
            };
        }

        /// <summary>The one manager.</summary>
        public static CameraEliminateManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Model names and whether the detection offers them ("0": left out).</summary>
        public Dictionary<string, string> LineupList { get; private set; }
    }
}
