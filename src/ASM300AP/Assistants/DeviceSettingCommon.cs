using System;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Model name rules shared by the camera registration and the sending of the configuration.
    /// </summary>
    public static class DeviceSettingCommon
    {
        /// <summary>
        /// A model name without what the program appends to it: a parenthesised suffix such as
        /// (FE) or (FE+4PTZ) and surrounding spaces. WV-S4150(FE) gives WV-S4150.
        /// </summary>
        public static string SplitCameraModelName(string modelName)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                return string.Empty;
            }
            int index = modelName.IndexOf('(');
            return (index > 0 ? modelName.Substring(0, index) : modelName).Trim();
        }

        /// <summary>
        /// Whether a device can be registered as a camera of its own (not to a recorder): its
        /// equipment type is a camera, an encoder or a network microphone.
        /// </summary>
        public static bool IsRegistrableCamera(string dispCatalogName)
        {
            EquipmentType type = EquipmentManager.Instance.GetEquipmentType(SplitCameraModelName(dispCatalogName));
            if (type == null)
            {
                return false;
            }
            string kind = type.GetInfo("Type");
            return string.Equals(kind, "Camera", StringComparison.OrdinalIgnoreCase)
                || string.Equals(kind, "Encoder", StringComparison.OrdinalIgnoreCase)
                || string.Equals(kind, "NetworkMic", StringComparison.OrdinalIgnoreCase);
        }
    }
}
