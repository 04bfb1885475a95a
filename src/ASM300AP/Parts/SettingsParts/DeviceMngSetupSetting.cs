using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents.SettingContent;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The device manager's device setup: the registered devices are kept and listed with the
    /// devices found or added (search, connection check, edit, IP change); Next gets the
    /// information of the checked devices and saves them (SetupSettingInnerGetInfo), then the
    /// settings count as changed.
    /// </summary>
    public class DeviceMngSetupSetting : Grid
    {
        private readonly Window _window;
        private readonly FinishEquipmentSetting _delegateFinishEquipmentSetting;
        private readonly AdvancedSettingInnerAddDevice _addDevice = new AdvancedSettingInnerAddDevice();
        private SetupSettingInnerGetInfo _getInfo;

        /// <summary>Creates the device setup in its window.</summary>
        /// <param name="window">The window holding the settings.</param>
        /// <param name="delegateBackEquipmentSetting">Back to the device manager's choice.</param>
        /// <param name="delegateFinishEquipmentSetting">Called when the devices were saved.</param>
        public DeviceMngSetupSetting(Window window, FinishEquipmentSetting delegateBackEquipmentSetting, FinishEquipmentSetting delegateFinishEquipmentSetting)
        {
            this._window = window;
            this._delegateFinishEquipmentSetting = delegateFinishEquipmentSetting;
            this._addDevice.DelegateBackEquipmentSetting = delegateBackEquipmentSetting;
            this._addDevice.DelegateGoToCameraRegistDisplay = this.SaveDevices;
            this.Children.Add(this._addDevice);
        }

        /// <summary>Lists the registered devices.</summary>
        public void SetRegisteredDevice()
        {
            this._addDevice.NeedChildReboot = false;
            this._addDevice.SetRegisteredDevice(this._window);
        }

        /// <summary>Gets the information of the checked devices and saves them.</summary>
        /// <param name="eqModelList">The checked devices.</param>
        /// <param name="eqAllList">All the devices of the list.</param>
        private void SaveDevices(List<EquipmentSettingDataModel> eqModelList, List<EquipmentSettingDataModel> eqAllList)
        {
            this._getInfo = new SetupSettingInnerGetInfo();
            this._getInfo.DelegateNoticeCompletedGetInfo = this.Saved;
            this._getInfo.SetEquipmentInfo(eqModelList, this._window, true, false);
        }

        /// <summary>The information was got (and the devices saved, or the user stopped): the list is usable again.</summary>
        private void Saved()
        {
            this._addDevice.NoticeCompletedGoToCameraRegistScreen();
            if (this._delegateFinishEquipmentSetting != null)
            {
                this._delegateFinishEquipmentSetting();
            }
        }
    }
}
