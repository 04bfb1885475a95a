using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The controller page of the settings: the system controller's settings (ControllerInnerBasicSetting).
    /// </summary>
    public partial class ControllerSettingPart : Grid
    {
        static ControllerSettingPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(ControllerSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its page.</summary>
        public ControllerSettingPart()
        {
            InitializeComponent();
        }
    }
}
