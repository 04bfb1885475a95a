using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The device manager's advanced setup: access to its first two steps for the easy setup, which runs
    /// the same four steps with the network search started at once and the cameras found registered at once.
    /// </summary>
    public partial class DeviceMngAdvancedSetting
    {
        /// <summary>The first step: the device list (registered and found devices).</summary>
        internal AdvancedSettingInnerAddDevice AddDeviceStep
        {
            get { return this._advancedSettingInnerAddDevice; }
        }

        /// <summary>The second step: the camera registration.</summary>
        internal AdvancedSettingInnerCameraRegister CameraRegisterStep
        {
            get { return this._advancedSettingInnerCameraRegister; }
        }
    }
}
