using System.Collections.ObjectModel;
using System.Globalization;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// The defaults the program keeps for an equipment model (see <see cref="EquipmentManager.GetEquipmentType(string, string)"/>),
    /// for models whose capability is not asked of the device.
    /// </summary>
    public static class CatalogInfoCommon
    {
        /// <summary>The JPEG resolutions of the model (none for an unknown model).</summary>
        public static Collection<ResolutionType> GetResolutionTypes(string catalogName, string version)
        {
            var types = new Collection<ResolutionType>();
            foreach (int value in CapabilityInfoCommon.ReadList(Info(catalogName, version, "ResolutionTypes")))
            {
                types.Add((ResolutionType)value);
            }
            return types;
        }

        /// <summary>Default JPEG resolution of the model.</summary>
        public static ResolutionType GetDefaultResolutionType(string catalogName, string version)
        {
            return (ResolutionType)Number(catalogName, version, "DefaultResolutionType", (int)ResolutionType.Full);
        }

        /// <summary>Default compression of the model.</summary>
        public static CompressType GetDefaultCompressType(string catalogName, string version)
        {
            return (CompressType)Number(catalogName, version, "DefaultCompressType", (int)CompressType.H264);
        }

        /// <summary>Default stream of the model (1: stream 1).</summary>
        public static int GetDefaultStreamType(string catalogName, string version)
        {
            return Number(catalogName, version, "DefaultStreamType", 1);
        }

        /// <summary>Default frame rate of the model, in frames a second.</summary>
        public static int GetDefaultFrameRate(string catalogName, string version)
        {
            return Number(catalogName, version, "DefaultFrameRate", 30);
        }

        private static string Info(string catalogName, string version, string key)
        {
            EquipmentType type = EquipmentManager.Instance.GetEquipmentType(catalogName, version);
            return type == null ? null : type.GetInfo(key);
        }

        private static int Number(string catalogName, string version, string key, int defaultValue)
        {
            int value;
            return int.TryParse(Info(catalogName, version, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
    }
}
