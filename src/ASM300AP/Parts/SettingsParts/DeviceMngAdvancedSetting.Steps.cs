using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The device manager's advanced setup: access to its first step for the easy setup, which runs
    /// the same four steps with the network search started at once.
    /// </summary>
    public partial class DeviceMngAdvancedSetting
    {
        /// <summary>The first step: the device list (registered and found devices).</summary>
        internal AdvancedSettingInnerAddDevice AddDeviceStep
        {
            get { return this._advancedSettingInnerAddDevice; }
        }
    }
}
