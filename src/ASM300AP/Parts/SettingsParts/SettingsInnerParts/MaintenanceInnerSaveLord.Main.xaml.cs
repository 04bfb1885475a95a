using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    public partial class MaintenanceInnerSaveLord
    {
        /// <summary>The window that holds the element (the owner of the part's progress and message windows).</summary>
        private static Window GetWindow(DependencyObject dependencyObject)
        {
            // Returns null when the element is not hosted in a window; every caller uses the
            // result directly.
            return Window.GetWindow(dependencyObject);
        }
    }
}
