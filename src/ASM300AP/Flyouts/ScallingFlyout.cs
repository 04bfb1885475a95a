/*
 * Builds the display-size flyout: a percent label above a slider that runs from 50 to 200 and
 * starts at 100, with the label following the slider's value. Callers reach the slider through
 * ScaleSlider.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// The display scale of the window's content (50 % to 200 %).
    /// </summary>
    public class ScallingFlyout : FlyoutWindow
    {
        public ScallingFlyout(Window owner)
            : base(owner, "Display size")
        {
            var value = new TextBlock { Foreground = Brushes.White, Margin = new Thickness(0, 0, 0, 4) };
            ScaleSlider = new ScaleSlider
            {
                Minimum = 50,
                Maximum = 200,
                SmallChange = 5,
                LargeChange = 25,
                TickFrequency = 25,
                TickPlacement = System.Windows.Controls.Primitives.TickPlacement.BottomRight,
                IsSnapToTickEnabled = false,
                Value = 100,
            };
            // Snapping is off, so values can be fractional; "{0:0}" drops the fraction, e.g. 137.4
            // shows "137 %".
            ScaleSlider.ValueChanged += (sender, e) => value.Text = string.Format("{0:0} %", e.NewValue);
            // Value = 100 was set before this handler was attached, so no ValueChanged reached the
            // label and its starting text is set here.
            value.Text = "100 %";
            Panel.Children.Add(value);
            Panel.Children.Add(ScaleSlider);
        }

        /// <summary>The scale in percent.</summary>
        public ScaleSlider ScaleSlider { get; }
    }
}
