/*
 * Adds two check boxes under the title, motion frames first and then trace lines, and exposes them
 * as properties; the panel attaches no handlers, so their state is read and handled only through
 * these properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// What the operation monitor draws over its images.
    /// </summary>
    public class OpeViewSettingFlyout : FlyoutWindow
    {
        public OpeViewSettingFlyout(Window owner)
            : base(owner, "Operation monitor view")
        {
            FrameDisplayCheckBox = AddCheckBox("FrameDisplayCheckBox", "Motion detection frames");
            TraceDisplayCheckBox = AddCheckBox("TraceDisplayCheckBox", "Motion trace lines");
        }

        public CheckBox FrameDisplayCheckBox { get; }

        public CheckBox TraceDisplayCheckBox { get; }
    }
}
