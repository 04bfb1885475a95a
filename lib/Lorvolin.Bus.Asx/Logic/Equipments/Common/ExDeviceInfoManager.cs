using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// The external devices (signal towers) an alarm may light, by their type number: each type has a number of
    /// lamps (its level), which is how many lighting patterns it offers.
    /// </summary>
    public class ExDeviceInfoManager
    {
        /// <summary>Number of lamps of an external device.</summary>
        public enum ExDeviceLevel
        {
            Level1 = 1,
            Level2 = 2,
            Level3 = 3,
            Level4 = 4,
            Level5 = 5,
        }

        private static readonly ExDeviceInfoManager _instance = new ExDeviceInfoManager();

        private readonly Dictionary<int, AsExDeviceInfo> _devices = new Dictionary<int, AsExDeviceInfo>
        {
            { 0, new AsExDeviceInfo(0, "Signal tower, 5 lamps", ExDeviceLevel.Level5) },
            { 1, new AsExDeviceInfo(1, "Signal tower, 1 lamp", ExDeviceLevel.Level1) },
            { 2, new AsExDeviceInfo(2, "Signal tower, 2 lamps", ExDeviceLevel.Level2) },
            { 3, new AsExDeviceInfo(3, "Signal tower, 3 lamps", ExDeviceLevel.Level3) },
            { 4, new AsExDeviceInfo(4, "Signal tower, 4 lamps", ExDeviceLevel.Level4) },
        };

        /// <summary>The one manager.</summary>
        public static ExDeviceInfoManager Instance
        {
            get { return _instance; }
        }

        /// <summary>The external device of a type; an unknown type is taken as a one-lamp device.</summary>
        public AsExDeviceInfo GetAsExDeviceInfo(int exDeviceType)
        {
            AsExDeviceInfo info;
            return this._devices.TryGetValue(exDeviceType, out info)
                ? info
                : new AsExDeviceInfo(exDeviceType, "External device", ExDeviceLevel.Level1);
        }
    }
}
