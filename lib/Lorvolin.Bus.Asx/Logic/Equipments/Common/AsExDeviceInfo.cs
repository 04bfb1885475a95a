namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// One kind of external device: its type number, its name and its number of lamps.
    /// </summary>
    public class AsExDeviceInfo
    {
        /// <summary>Creates the information.</summary>
        public AsExDeviceInfo(int type, string name, ExDeviceInfoManager.ExDeviceLevel level)
        {
            this.Type = type;
            this.Name = name;
            this.Level = level;
        }

        /// <summary>Type number.</summary>
        public int Type { get; private set; }

        /// <summary>Name of the kind.</summary>
        public string Name { get; private set; }

        /// <summary>Number of lamps.</summary>
        public ExDeviceInfoManager.ExDeviceLevel Level { get; private set; }
    }
}
