using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// What the live monitors draw over their images, one setting per live monitor.
    /// </summary>
    public class LiveViewSettingFlyout : FlyoutWindow
    {
        public LiveViewSettingFlyout(Window owner)
            : base(owner, "Live monitor view")
        {
            FrameDisplayCheckBoxes = new[]
            {
                AddCheckBox("Live1FrameCheckBox", "Live monitor 1: motion detection frames"),
                AddCheckBox("Live2FrameCheckBox", "Live monitor 2: motion detection frames"),
                AddCheckBox("Live3FrameCheckBox", "Live monitor 3: motion detection frames"),
                AddCheckBox("Live4FrameCheckBox", "Live monitor 4: motion detection frames"),
            };
        }

        /// <summary>The frame setting of live monitors 1 to 4.</summary>
        public CheckBox[] FrameDisplayCheckBoxes { get; }
    }
}
