using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The action "buzzer" of an alarm linkage: the sound file played on the PC (lblActionTargetIP shows its
    /// name, its Tag holds its path), chosen with btnSoundFileSelect and played once with btnBuzzerTest.
    /// The window that holds the part handles both buttons.
    /// </summary>
    public partial class BuzzerRumblingPart : UserControl
    {
        /// <summary>Creates the part, no file chosen.</summary>
        public BuzzerRumblingPart()
        {
            InitializeComponent();
        }
    }
}
