using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// An ON/OFF switch of the settings screens: a toggle that shows its state as ON or OFF (its style in App.xaml).
    /// </summary>
    public class SwitchButton : ToggleButton
    {
        public SwitchButton()
        {
            MinWidth = 60;
            base.IsChecked = false;
        }

        /// <summary>Whether the switch is ON.</summary>
        public new bool IsChecked
        {
            get { return base.IsChecked == true; }
            set { base.IsChecked = value; }
        }
    }
}
