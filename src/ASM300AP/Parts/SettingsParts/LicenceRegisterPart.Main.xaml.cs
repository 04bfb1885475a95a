using System.Windows;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    public partial class LicenceRegisterPart
    {
        /// <summary>
        /// The licence rows selected inside the part stay inside it: the settings tab that hosts the part
        /// creates the part anew when a selection reaches it.
        /// </summary>
        static LicenceRegisterPart()
        {
            // Marks every bubbling Selector.SelectedEvent handled once it reaches this part, for
            // all instances, so no element above the part receives it.
            EventManager.RegisterClassHandler(typeof(LicenceRegisterPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }
    }
}
