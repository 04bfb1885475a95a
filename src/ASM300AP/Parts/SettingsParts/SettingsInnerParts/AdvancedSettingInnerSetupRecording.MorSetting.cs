/*
 * Handles the back button and the MOR settings button on the advanced recording setup panel. The
 * back button checks the schedule bound to ScheduleArea and, only if it passes, calls the class's
 * delegate that returns to the camera registration display. The MOR button reads any saved MOR
 * list for the device's channel from the parent device. It loads the system settings for proxy
 * details and picks a recorder, camera or encoder target by equipment type, building an HTTP
 * connection for it. It then opens a modal MORSettingWindow owned by the class's _window, and on
 * confirmation writes the edited list back into the parent's dictionary under the channel id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
	/// <summary>
	/// AdvancedSettingInnerSetupRecording.xaml の相互作用ロジック
	/// </summary>
	public partial class AdvancedSettingInnerSetupRecording : UserControl
	{
        /// <summary>
        /// 戻るボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {

            // The cast uses as, so a data context of another type reaches CheckSchedule as null.
            var schedules = ScheduleArea.DataContext as ScheduleViewModel;
            if (!DeviceSettingAssistant.CheckSchedule(schedules))
            {
                // Returning here keeps the panel open until the schedule passes the check.
                _ = MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_SETTING_ERROR, MessageBoxButton.OK);
                return;
            }
            // The delegate is optional; when it is unset the click does nothing after the check.
            if (null != _delegateBackToCameraRegistDisplay)
            {
                _delegateBackToCameraRegistDisplay(); //デリゲートメソッドを呼ぶ。
            }
           
        }
        #region ボタン操作
        /// <summary>
        /// ＭＯＲ設定リセットボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMorSetting_Click(object sender, RoutedEventArgs e)
        {

            // The view model comes from the clicked element's data context, not from this
            // control's.
            var viewModel = (sender as FrameworkElement).DataContext as AdvancedSettingViewModel;
            // An empty list is the default so the window always gets a list; when an entry exists,
            // the stored list itself is passed on.
            var pcMORInfoList = new List<PCMORSettingModel>();
            if (viewModel.ParentDeviceInfo.PcMORInfoList.ContainsKey(viewModel.DeviceInfo.ChannelId))
            {
                pcMORInfoList = viewModel.ParentDeviceInfo.PcMORInfoList[viewModel.DeviceInfo.ChannelId];
            }

            // MOR設定ウィンドウ表示
            HttpConnection httpConnection = new HttpConnection("", 0, false, HttpConnection.AuthenticationType.basic);
            // These defaults are kept for DT78 and for encoders whose catalog name does not match,
            // so the window opens with empty values and the unaddressed connection built above.
            string recoderorCamera = "";
            int channelId = 0;
            string catalogName = "";
            string deviceName = "";
            // システム設定取得
            SystemSettingModel sysSettings = null;
            // A nonzero return counts as failure: the error is logged and no window opens. The
            // proxy address and port read here are used by every connection built below.
            if (ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref sysSettings) != 0)
            {
                // 失敗
                APLog.Print("EquipmentCatalogSetting.GetEquipmentCatalogSetting()", APLog.LogLevel.Error, "設定取得失敗");
                return;
            }

            switch (viewModel.ParentDeviceInfo.EquipmentType)
            {
                case EquipmentSettingType.DT77:
                    // When Live is 1, the recorder is reached at the parent IP on port 60000 plus
                    // the channel id (channel 3 gives 60003). Otherwise the camera is reached
                    // directly at its own IP and HTTP port.
                    if (viewModel.Live == 1)
                    {
                        recoderorCamera = "Recorder";
                        channelId = viewModel.DeviceInfo.ChannelId;
                        catalogName = viewModel.ParentDeviceInfo.RecorderInfo.CatalogName;
                        httpConnection = new HttpConnection(viewModel.ParentDeviceInfo.IpAddress, 60000 + viewModel.DeviceInfo.ChannelId, sysSettings.HttpProxyAddress, sysSettings.HttpProxyPortNo, viewModel.ParentDeviceInfo.ProxyFlag, 
                            viewModel.DeviceInfo.CameraLogId, SecureStringConverter.Encode(viewModel.DeviceInfo.CameraLogPass), viewModel.ParentDeviceInfo.SslFlag, viewModel.DeviceInfo.Authentication);
                    }
                    else
                    {
                        recoderorCamera = "Camera";
                        channelId = viewModel.DeviceInfo.ChannelId;
                        catalogName = viewModel.DeviceInfo.CatalogName;
                        httpConnection = new HttpConnection(viewModel.DeviceInfo.IPAddress, viewModel.DeviceInfo.HttpPortNo, sysSettings.HttpProxyAddress, sysSettings.HttpProxyPortNo, viewModel.ParentDeviceInfo.ProxyFlag, 
                            viewModel.DeviceInfo.CameraLogId, SecureStringConverter.Encode(viewModel.DeviceInfo.CameraLogPass), viewModel.ParentDeviceInfo.SslFlag, viewModel.DeviceInfo.Authentication);
                    }
                    break;
                case EquipmentSettingType.DT78:
                    break;
                case EquipmentSettingType.Encoder:
                    // Only catalog names containing either string get an encoder connection, which
                    // uses EncChannelId, the parent's HTTP port and the recorder's login.
                    if (viewModel.DeviceInfo.CatalogName.Contains("GXE500") || viewModel.DeviceInfo.CatalogName.Contains("GXE100"))
                    {
                        recoderorCamera = "Encoder";
                        channelId = viewModel.DeviceInfo.EncChannelId;
                        catalogName = viewModel.ParentDeviceInfo.RecorderInfo.CatalogName;
                        httpConnection = new HttpConnection(viewModel.ParentDeviceInfo.IpAddress, viewModel.ParentDeviceInfo.HttpPort, sysSettings.HttpProxyAddress, sysSettings.HttpProxyPortNo, viewModel.ParentDeviceInfo.ProxyFlag,
                            viewModel.ParentDeviceInfo.RecorderInfo.EquipmentLoginId, SecureStringConverter.Encode(viewModel.ParentDeviceInfo.RecorderInfo.EquipmentLoginPass), viewModel.ParentDeviceInfo.SslFlag, (HttpConnection.AuthenticationType)viewModel.ParentDeviceInfo.Authentication);
                    }
                    break;
                // Any other equipment type leaves without opening the window.
                default:
                    return;
            }

            deviceName = viewModel.DeviceInfo.CameraName;

            var morSettingWindow = new MORSettingWindow(pcMORInfoList, recoderorCamera, channelId, catalogName, httpConnection, deviceName);
            morSettingWindow.Owner = _window;
            morSettingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            morSettingWindow.ShowDialog();
            // DialogResult is true only when the window was confirmed; any other result leaves the
            // dictionary unchanged.
            if (morSettingWindow.DialogResult == true)
            {
                // The result is stored under DeviceInfo.ChannelId in every branch, including
                // encoders, adding a new key or replacing the existing list.
                if (!viewModel.ParentDeviceInfo.PcMORInfoList.ContainsKey(viewModel.DeviceInfo.ChannelId))
                    viewModel.ParentDeviceInfo.PcMORInfoList.Add(viewModel.DeviceInfo.ChannelId, morSettingWindow.PCMORInfoList);
                else
                    viewModel.ParentDeviceInfo.PcMORInfoList[viewModel.DeviceInfo.ChannelId] = morSettingWindow.PCMORInfoList;
   
            }

        }
        #endregion
    }
}
