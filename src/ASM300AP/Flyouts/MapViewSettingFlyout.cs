using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// How the map monitor shows the maps.
    /// </summary>
    public class MapViewSettingFlyout : FlyoutWindow
    {
        public MapViewSettingFlyout(Window owner)
            : base(owner, "Map monitor view")
        {
            ErrorCameraOnlyCheckBox = AddCheckBox("ErrorCameraOnlyCheckBox", "Mark the cameras that cannot be reached");
            ErrorCameraOnlyCheckBox.IsChecked = true;
        }

        /// <summary>Whether the map marks the cameras with connection errors.</summary>
        public CheckBox ErrorCameraOnlyCheckBox { get; }
    }
}
