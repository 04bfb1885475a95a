using System.Collections.Generic;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The map monitor's part of the menu: whether the map marks the cameras that cannot be reached.
    /// </summary>
    public class MapMenuControl
    {
        private readonly MasterWindow _master;
        private readonly MenuFlyoutWindow _menu;

        public MapMenuControl(MasterWindow master, MenuFlyoutWindow menu)
        {
            _master = master;
            _menu = menu;
        }

        /// <summary>Applies the setting to the open map monitor when the user changes it.</summary>
        public void Init()
        {
            _menu.MapViewSettingFlyout.ErrorCameraOnlyCheckBox.Click += (sender, e) =>
                ApplyErrorMarks(_menu.MapViewSettingFlyout.ErrorCameraOnlyCheckBox.IsChecked == true);
        }

        /// <summary>Whether the maps mark the cameras that cannot be reached (the box of the menu).</summary>
        public static bool MarkErrorCameras { get; private set; } = true;

        /// <summary>Marks or unmarks, on the open map, the cameras that cannot be reached.</summary>
        public void ApplyErrorMarks(bool mark)
        {
            MarkErrorCameras = mark;
            var map = _master.MapTabItem;
            if (map == null)
            {
                return;
            }
            foreach (KeyValuePair<int, List<int>> device in _master.ErrorDevices)
            {
                foreach (int cameraId in device.Value)
                {
                    if (cameraId > 0)
                    {
                        map.MapTabItemContent.SetErrAlarm(cameraId, mark);
                    }
                    else
                    {
                        map.MapTabItemContent.SetErrAlarmAll(device.Key, mark);
                    }
                }
            }
        }
    }
}
