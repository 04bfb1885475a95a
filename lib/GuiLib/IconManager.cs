using System;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>
    /// The icons of equipment and cameras in the device trees: an icon is found by its kind (the "IconType"
    /// the program knows for a model) and numbered by its place in the icon table.
    /// </summary>
    public static class IconManager
    {
        /// <summary>Icon of a fixed camera.</summary>
        private const string CAMERA_ICON = "CAMERA";

        /// <summary>Icon of a pan-tilt camera.</summary>
        private const string PTZ_ICON = "PTZ";

        /// <summary>The icon kinds, in the order of the icon table.</summary>
        private static readonly string[] IconTable =
        {
            "ND300", "ND400", "HD300", "HD600", "NV200", "NX100", "NX200", "NX300", "NX400",
            "ASR500", "VI", "ENCODER", "DECODER", "GXD300", "FMSERVER", "MIC", "POS", "SANYODVR",
            CAMERA_ICON, PTZ_ICON,
        };

        /// <summary>The icon of a registered equipment; -1 when its model has no icon.</summary>
        public static int SerchEquipmentIconType(int equipmentId)
        {
            return IndexOf(EquipmentManager.Instance.GetInfo(equipmentId, "IconType"));
        }

        /// <summary>The icon of a camera of the given pan-tilt type (0: fixed camera).</summary>
        public static int SerchCameraIconType(int panTiltType)
        {
            return IndexOf(panTiltType == 0 ? CAMERA_ICON : PTZ_ICON);
        }

        /// <summary>The kind of an icon of the table; empty for a number outside it.</summary>
        public static string SearchEquipmentImageIndex(int iconIndex)
        {
            return iconIndex >= 0 && iconIndex < IconTable.Length ? IconTable[iconIndex] : string.Empty;
        }

        private static int IndexOf(string iconType)
        {
            return iconType == null ? -1 : Array.IndexOf(IconTable, iconType);
        }
    }
}
