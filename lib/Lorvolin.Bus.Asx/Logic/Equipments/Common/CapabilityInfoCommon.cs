using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Logic.Equipments.Common
{
    /// <summary>
    /// Reads a camera model's capability list. Items: TYPE (Camera for a camera), PAN_TILT_TYPE,
    /// COMPRESS_TYPES and DEFAULT_COMPRESS_TYPE (<see cref="CompressType"/> numbers), RESOLUTION_TYPES and
    /// DEFAULT_RESOLUTION_TYPE (<see cref="ResolutionType"/> numbers), and the functions FISHEYE, CROPPING,
    /// FOUR_STREAM, WIPER, MIKAMI, RS485 (1: the camera has it).
    /// </summary>
    public static class CapabilityInfoCommon
    {
        /// <summary>Whether a capability list is a camera's.</summary>
        public static bool CheckCamera(IDictionary<string, string> capability)
        {
            return string.Equals(Get(capability, "TYPE"), "Camera", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Whether a capability list gives the camera's pan/tilt type.</summary>
        public static bool CheckDefaultPanTiltType(IDictionary<string, string> capability)
        {
            int value;
            return TryInt(Get(capability, "PAN_TILT_TYPE"), out value) && value >= 0;
        }

        /// <summary>Whether a capability list gives a default compression among the ones it offers.</summary>
        public static bool CheckDefaultCompressType(IDictionary<string, string> capability)
        {
            int value;
            return TryInt(Get(capability, "DEFAULT_COMPRESS_TYPE"), out value)
                && Enum.IsDefined(typeof(CompressType), value)
                && ReadList(Get(capability, "COMPRESS_TYPES")).Contains(value);
        }

        /// <summary>Whether a capability list (as the camera answered it) has the RS485 function.</summary>
        public static bool CheckRS485Function(string data)
        {
            return IsOn(new CgiAnswer(data).Values, "RS485");
        }

        /// <summary>Whether the model is a fish-eye camera.</summary>
        public static bool CheckFishEyeFunction(string dispCatalogName, string version)
        {
            return IsOn(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "FISHEYE");
        }

        /// <summary>Whether the model has the cropping mode.</summary>
        public static bool CheckCroppingModeFunction(string dispCatalogName, string version)
        {
            return IsOn(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "CROPPING");
        }

        /// <summary>Whether the model has the four-stream mode.</summary>
        public static bool Check4StreamFunction(string dispCatalogName, string version)
        {
            return IsOn(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "FOUR_STREAM");
        }

        /// <summary>Whether the model has a wiper.</summary>
        public static bool CheckWiperFunction(string dispCatalogName, string version)
        {
            return IsOn(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "WIPER");
        }

        /// <summary>Whether the model has the Mikami (picture enhancement) function.</summary>
        public static bool CheckMikamiFunction(string dispCatalogName, string version)
        {
            return IsOn(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "MIKAMI");
        }

        /// <summary>The JPEG resolutions the model offers (none when its list is not held).</summary>
        public static Collection<ResolutionType> GetResolutionTypes(string dispCatalogName, string version)
        {
            var types = new Collection<ResolutionType>();
            foreach (int value in ReadList(Get(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "RESOLUTION_TYPES")))
            {
                types.Add((ResolutionType)value);
            }
            return types;
        }

        /// <summary>The model's default JPEG resolution (the camera's own when its list gives none).</summary>
        public static ResolutionType GetDefaultResolutionType(string dispCatalogName, string version)
        {
            int value;
            return TryInt(Get(CapabilityInfoManager.Instance.GetCapability(dispCatalogName, version), "DEFAULT_RESOLUTION_TYPE"), out value)
                ? (ResolutionType)value
                : ResolutionType.Full;
        }

        /// <summary>Reads a list of numbers written 1,2,3.</summary>
        internal static List<int> ReadList(string text)
        {
            var values = new List<int>();
            foreach (string part in (text ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int value;
                if (TryInt(part, out value))
                {
                    values.Add(value);
                }
            }
            return values;
        }

        private static bool IsOn(IDictionary<string, string> capability, string item)
        {
            return Get(capability, item) == "1";
        }

        private static string Get(IDictionary<string, string> capability, string item)
        {
            string value;
            return capability != null && capability.TryGetValue(item, out value) ? value : null;
        }

        private static bool TryInt(string text, out int value)
        {
            return int.TryParse((text ?? string.Empty).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
    }
}
