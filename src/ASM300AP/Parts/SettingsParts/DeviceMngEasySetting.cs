using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.SettingContent;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The device manager's easy setup: the steps of the advanced setup (devices, camera
    /// registration, recording setup, sending the configuration), opened with the search of the
    /// devices on the network already started, and the cameras found put on the recorders' free
    /// channels when the camera registration opens, so that the devices found are registered with the
    /// standard settings the next steps propose.
    /// </summary>
    public class DeviceMngEasySetting : Grid
    {
        /// <summary>The steps, shared with the advanced setup.</summary>
        private readonly DeviceMngAdvancedSetting _steps;

        /// <summary>Creates the easy setup in its window.</summary>
        /// <param name="window">The window holding the settings.</param>
        /// <param name="delegateBackEquipmentSetting">Back to the device manager's choice.</param>
        /// <param name="delegateFinishEquipmentSetting">Called when the settings were sent.</param>
        public DeviceMngEasySetting(Window window, FinishEquipmentSetting delegateBackEquipmentSetting, FinishEquipmentSetting delegateFinishEquipmentSetting)
        {
            this._steps = new DeviceMngAdvancedSetting(window, delegateBackEquipmentSetting, delegateFinishEquipmentSetting);
            this._steps.CameraRegisterStep.IsEasySetting = true;
            this.Children.Add(this._steps);
        }

        /// <summary>Lists the registered devices and starts the search of the devices on the network.</summary>
        public void startDeviceDetection()
        {
            this._steps.SetRegisteredDevice();
            this._steps.AddDeviceStep.BtnSearch.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }
    }
}
