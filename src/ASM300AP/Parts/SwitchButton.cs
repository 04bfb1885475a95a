using System.Windows;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// An ON/OFF switch of the settings screens: a toggle that shows its state as ON or OFF.
    /// </summary>
    public class SwitchButton : ToggleButton
    {
        public SwitchButton()
        {
            MinWidth = 60;
            base.IsChecked = false;
            UpdateText();
        }

        /// <summary>Whether the switch is ON.</summary>
        public new bool IsChecked
        {
            get { return base.IsChecked == true; }
            set { base.IsChecked = value; }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            UpdateText();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            UpdateText();
        }

        private void UpdateText()
        {
            Content = IsChecked ? Properties.Resources.COMMON_0003 : Properties.Resources.COMMON_0004;
        }
    }
}
