/*
 * Handles edits in the advanced recording-settings grid: when one device row's MORInit, MORNormal,
 * Live, Authentication or compression selection changes, the matching handler copies the value to
 * other rows and rebuilds that row's dependent option tables. Each handler gets the changed
 * AdvancedSettingViewModel and reads the grid's rows from DataGridEquipmentList.ItemsSource. A
 * master row pushes its value to every checked, non-master, supported row whose own option table
 * lists that value. Rebuilds follow one pattern: save the current selection, pass it by ref to a
 * DeviceSettingAssistant builder with the new context, assign the returned DataTable, then write
 * back the adjusted selection. The MORInit, MORNormal, Live and compression handlers set the
 * shared _needChildReboot flag, and the Live handler raises _isMasterChanging while it propagates.
 */
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.LogicMain;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Interaction logic for AdvancedSettingInnerSetupRecording.xaml
    /// </summary>
    public partial class AdvancedSettingInnerSetupRecording : UserControl
    {
        /// <summary>
        /// MORInit変更時
        /// </summary>
        /// <param name="sender">シグナルになったセル</param>
        private void MORInitComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            AdvancedSettingViewModel vm = sender;
            // The 'as' cast gives null when ItemsSource is not an ObservableCollection of row view
            // models, and the master check below then skips propagation.
            ObservableCollection<AdvancedSettingViewModel> advancedSettingVMs = DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;
            // Set on every MORInit change, from a master or a child row; this handler never clears
            // it.
            _needChildReboot = true;
            if (vm.IsMaster && advancedSettingVMs != null) //自分がマスターで、他の設定があれば同じ値にしていく
            {
                foreach (AdvancedSettingViewModel advancedSetting in advancedSettingVMs)
                {
                    // Only checked, non-master rows whose IsSupportedCamera is true follow the
                    // master; unchecked rows keep their own value.
                    if (!advancedSetting.IsMaster && advancedSetting.IsChecked && advancedSetting.IsSupportedCamera)
                    {
                        if (advancedSetting.MORInitItem != null)
                        {
                            // A child takes the master's value only if some row of its own MORInit
                            // table holds that value in any column. For example, if the master
                            // picks a value that appears in none of the child's rows, the child
                            // keeps its current setting.
                            foreach (object item in advancedSetting.MORInitItem.Rows)
                            {
                                if ((((DataRow)item).ItemArray).Contains(vm.MORInit))
                                {
                                    // If several rows contain the value, the same assignment
                                    // simply repeats with the same result.
                                    advancedSetting.MORInit = vm.MORInit;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same propagation as the MORInit handler, applied to MORNormal and the child's
        /// MORNormalItem table: it sets _needChildReboot and, for a master row, copies the value to
        /// each checked, non-master, supported row whose table contains it.
        /// </summary>
        private void MORNormalComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            AdvancedSettingViewModel vm = sender;
            ObservableCollection<AdvancedSettingViewModel> advancedSettingVMs = DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;
            _needChildReboot = true;
            if (vm.IsMaster && advancedSettingVMs != null) //自分がマスターで、他の設定があれば同じ値にしていく
            {
                foreach (AdvancedSettingViewModel advancedSetting in advancedSettingVMs)
                {
                    if (!advancedSetting.IsMaster && advancedSetting.IsChecked && advancedSetting.IsSupportedCamera)
                    {
                        if (advancedSetting.MORNormalItem != null)
                        {
                            foreach (object item in advancedSetting.MORNormalItem.Rows)
                            {
                                if ((((DataRow)item).ItemArray).Contains(vm.MORNormal))
                                {
                                    advancedSetting.MORNormal = vm.MORNormal;
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
        /// [PRJ]L1663対応 Live変更時
        /// </summary>
        /// <param name="sender">シグナルになったセル</param>
        private void LiveTargetComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            AdvancedSettingViewModel vm = sender;
            ObservableCollection<AdvancedSettingViewModel> advancedSettingVMs = DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;
            // Marked for every Live change, including the fallback paths below.
            _needChildReboot = true;
            if (vm.IsMaster && advancedSettingVMs != null) //自分がマスターで、他の設定があれば同じ値にしていく
            {
                // Held true for the whole propagation loop; the Event-failure branch further down
                // reads it and then skips its warning dialog.
                _isMasterChanging = true;
                foreach (AdvancedSettingViewModel advancedSetting in advancedSettingVMs)
                {
                    // 1675対応にて、Eventの場合はLive(IntterMode)を変更せず、Lvie2〜Lvie4の変更をしないように修正
                    if (!advancedSetting.IsMaster && advancedSetting.IsChecked && advancedSetting.IsSupportedCamera)
                    {
                        // Children are updated only when their Live column is enabled
                        // (LiveIsEnabled == 1) and InterNetMode is 2; other children keep their
                        // Live value.
                        if ((advancedSetting.LiveIsEnabled == 1) && (advancedSetting.InterNetMode == 2) &&
                            (advancedSetting.LiveItem != null))
                        {
                            foreach (object item in advancedSetting.LiveItem.Rows)
                            {
                                if ((((DataRow)item).ItemArray).Contains(vm.Live))
                                {
                                    advancedSetting.Live = vm.Live;
                                }
                            }
                        }
                    }
                }
                // Cleared before returning. Because of the early return, the master's own stream
                // type, JPEG and SSL lists are not rebuilt on this path.
                _isMasterChanging = false;
                return;
            }
            else if (vm.Live == 1) //Onvif切り替え時
            {
                // 対象となるレコーダのカメラを探し、Eventにしようとしているカメラが存在している場合は、Event選択不可とする
                int eventCamId = 0;
                // First pass: find the tree node ID of vm by scanning the nodes under each
                // recorder entry. eventCamId stays 0 when vm is not a camera under any recorder,
                // and the second pass is then skipped.
                foreach (AdvancedSettingTreeNodeViewModel model in _registEquipmentList)
                {
                    if (model.EquipmentType == EquipmentSettingType.Recoder)
                    {
                        // カメラ取得
                        foreach (var cameraNode in model.Nodes)
                        {
                            if (vm == cameraNode.AdvancedViewModel)
                            {
                                eventCamId = cameraNode.NodeID;
                                break;
                            }
                        }
                    }
                    // The inner break only leaves the node loop; this check ends the recorder loop
                    // once a match has been found.
                    if (eventCamId != 0)
                    {
                        break;
                    }
                }
                if (eventCamId != 0)
                {
                    // レコーダに対象のIDが存在しているか確認し、存在している場合は、Liveを変更ボックスにする
                    foreach (AdvancedSettingTreeNodeViewModel model in _registEquipmentList)
                    {
                        if (model.EquipmentType == EquipmentSettingType.Recoder)
                        {
                            // カメラ取得
                            foreach (var cam in model.Nodes)
                            {
                                // Second pass: in each recorder, take the first camera linked to
                                // vm's node. If that camera's Live is 2 (Event), its link is
                                // removed by setting LinkedCamera to 0; otherwise the link stays.
                                // Either way the scan moves on to the next recorder.
                                if (eventCamId == cam.AdvancedViewModel.LinkedCamera)
                                {
                                    if (cam.AdvancedViewModel.Live != 2)
                                    {
                                        break;
                                    }
                                    cam.AdvancedViewModel.LinkedCamera = 0;
                                    break;
                                }
                            }
                        }
                    }
                }

                // 認証
                if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recoder)
                {
                    // When vm is a camera under a recorder, switching to Onvif drops its
                    // authentication list and disables the authentication column.
                    vm.AuthenticationItem = null;
                    vm.AuthenticationIsEnabled = 0;
                }
            }
            else if (vm.Live == 2) //Event切り替え時
            {
                // Starts as INVALID_PARAMETER. If GetCapabilityInfo leaves it unchanged, the
                // general message below is chosen.
                CatalogInfoCallCgiResult capResult = CatalogInfoCallCgiResult.INVALID_PARAMETER;
                // GetCapabilityInfo reports through its return value whether Event is possible,
                // and through capResult why it is not.
                if (!this.GetCapabilityInfo(vm, ref capResult))//Capabilityを取得して、Eventが本当にOKかを見る。
                {
                    // 失敗したらOnvifに戻す
                    vm.Live = 1;
                    // While a master's Live is being propagated the warning is suppressed, but the
                    // row still falls back to Onvif.
                    if (!_isMasterChanging)
                    {
                        string errMsg = String.Empty;
                        // INVALID_CAMERAINFORMATION selects the message about the device not
                        // responding; any other result, including the initial INVALID_PARAMETER,
                        // selects the general message.
                        if (capResult == CatalogInfoCallCgiResult.INVALID_CAMERAINFORMATION)
                        {
                            errMsg = SettingMessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0044; //「機器が応答しないなどの理由により</br>Eventへ変更できませんでした。」
                        }
                        else
                        {
                            errMsg = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource.COM_MSG_TEXT_NOT_SET_GETTARGET;
                        }
                        // A modal warning owned by the window that hosts this control; the handler
                        // continues only after it is closed.
                        ASMMessageBox messageBox = new ASMMessageBox(errMsg, "", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, Window.GetWindow(this));
                        messageBox.ShowDialog();
                    }
                    //親要素で切り替わるのは悲しいので、非同期で行う必要がある。
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        vm.Live = -1; // この-1は実際にはないけど、強制的に更新通知が飛ばせるので書いている。
                        vm.Live = 1;  // Onvifのはず
                    }), DispatcherPriority.Render);
                    // Returning here skips the stream type, auto tracking, JPEG and SSL rebuilds
                    // for the failed Event switch.
                    return;
                }
                //レコーダに切り替わった場合　
                if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recoder)
                {
                    // Fallback used when the catalog has no equipment type entry, or when its Type
                    // text is none of the five handled strings.
                    EquipmentSettingType parentType = EquipmentSettingType.Camera;
                    EquipmentType equipmentType = EquipmentManager.Instance.GetEquipmentType(vm.DeviceInfo.DispCatalogName);
                    if (equipmentType != null)
                    {
                        // Maps the catalog's Type text to a setting type. For example, "Encoder"
                        // gives FourSeriesCamera and "NetworkMic" gives NetworkMic.
                        string type = equipmentType.GetInfo("Type");
                        switch (type)
                        {
                            case "Recorder":
                                parentType = EquipmentSettingType.Recoder;
                                break;
                            case "Camera":
                                parentType = EquipmentSettingType.Camera;
                                break;
                            case "Decoder":
                                parentType = EquipmentSettingType.Decoder;
                                break;
                            case "Encoder":
                                parentType = EquipmentSettingType.FourSeriesCamera;
                                break;
                            case "NetworkMic":
                                parentType = EquipmentSettingType.NetworkMic;
                                break;
                        }
                    }
                    int authid = 0;
                    int isAuthenticationEnabled = 0;
                    // The current choice is saved and written back after the list is replaced, so
                    // it survives the rebuild. authid is filled by the builder but not used here.
                    int authorizedValue = vm.Authentication;
                    vm.AuthenticationItem = DeviceSettingAssistant.GetAuthenticationItem(parentType, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.CatalogName, vm.ParentDeviceInfo.IsRegistered, vm.ParentDeviceInfo.OffLineFlag, ref isAuthenticationEnabled, ref authid);
                    vm.Authentication = authorizedValue;
                    // isAuthenticationEnabled comes back from the builder through ref and decides
                    // whether the authentication column can be used.
                    vm.AuthenticationIsEnabled = isAuthenticationEnabled;
                }
            }

            // Reached on the Onvif path, on a successful Event switch, and for any row that is not
            // a propagating master. Dependent lists are rebuilt for the new Live value.
            int retid = vm.StreamType;
            // Writing -1 before the list is swapped and retid after it makes the property change
            // even when retid equals the old value, the same trick used elsewhere in this class.
            vm.StreamType = -1;
            // retid goes in as the current stream type and comes back as the value to select in
            // the new list, which is built for the device, compression and Live target.
            vm.StreamTypeItem = DeviceSettingAssistant.GetStreamType(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref retid);
            vm.StreamType = retid;

            // Auto tracking uses the same save, -1, rebuild and restore sequence.
            retid = vm.AutoTracking;
            vm.AutoTracking = -1;
            vm.AutoTrackingItem = DeviceSettingAssistant.GetAutoTracking(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref retid);
            vm.AutoTracking = retid;

            // JPEG resolution, refresh speed and internet mode lists exist only for models outside
            // the VSeries live source list; for VSeries models all three lists are set to null.
            if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(vm.DeviceInfo.DispCatalogName))
            {
                retid = vm.JpegResolution;
                vm.JpegResolutionItem = DeviceSettingAssistant.GetJpegResolution(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref retid);
                vm.JpegResolution = retid;

                // Refresh speed is a float, so it needs its own ref variable.
                float updateSpeedId = vm.GetJpegImageUpdateSpeed;
                vm.GetJpegImageUpdateSpeedItem = DeviceSettingAssistant.GetJpegRefresh(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref updateSpeedId);
                vm.GetJpegImageUpdateSpeed = updateSpeedId;

                retid = vm.InterNetMode;
                vm.InterNetMode = -1;
                vm.InterNetModeItem = DeviceSettingAssistant.GetInternetModeItem(vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref retid);
                vm.InterNetMode = retid;
            }
            else
            {
                vm.JpegResolutionItem = null;
                vm.GetJpegImageUpdateSpeedItem = null;
                vm.InterNetModeItem = null;
            }

            #region Jpeg4SSL

            // The SSL choice is offered only to camera and recorder parents with Live enabled on a
            // non-VSeries model; every other case clears SSLItem.
            if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recoder || vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Camera)
            {
                if (vm.LiveIsEnabled == 1)
                {
                    if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(vm.DeviceInfo.DispCatalogName))
                    {
                        // The value is saved and written back so the new DataTable keeps the
                        // selected SSL value; the table maps values 0 and 1 to two resource texts.
                        int ssl = vm.SSL;
                        vm.SSLItem = new DataTable();
                        vm.SSLItem.Columns.Add("Text", typeof(string)); //0:http 1:https
                        vm.SSLItem.Columns.Add("Value", typeof(int));   //0:http 1:https
                        vm.SSLItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);
                        vm.SSLItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                        vm.SSL = ssl;
                    }
                    else
                    {
                        vm.SSLItem = null;
                    }
                }
                else
                {
                    vm.SSLItem = null;
                }
            }
            else
            {
                vm.SSLItem = null;
            }
            #endregion
        }

        /// <summary>
        /// Copies sender's Authentication to each checked, non-master row whose authentication
        /// column is enabled (AuthenticationIsEnabled == 1). Unlike the other handlers, it does not
        /// test sender.IsMaster or IsSupportedCamera, and it does not set _needChildReboot.
        /// </summary>
        private void Authentication_SelectionChanged(AdvancedSettingViewModel sender)
        {
            ObservableCollection<AdvancedSettingViewModel> advancedSettingVMs = DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;
            foreach (AdvancedSettingViewModel advancedSetting in advancedSettingVMs)
            {
                if (!advancedSetting.IsMaster && advancedSetting.IsChecked && advancedSetting.AuthenticationIsEnabled == 1)
                {
                    advancedSetting.Authentication = sender.Authentication;
                }
            }
        }

        /// <summary>
        /// 圧縮方式変更
        /// </summary>
        private void CompressionComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            AdvancedSettingViewModel vm = sender;

            ObservableCollection<AdvancedSettingViewModel> advancedSettingVMs = DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // Every compression change, master or not, marks child devices for reboot.
            this._needChildReboot = true;

            if (vm.IsMaster && advancedSettingVMs != null) //自分がマスターで、他の設定があれば同じ値にしていく
            {
                foreach (AdvancedSettingViewModel advancedSetting in advancedSettingVMs)
                {
                    if (!advancedSetting.IsMaster && advancedSetting.IsChecked && advancedSetting.IsSupportedCamera)
                    {
                        if (advancedSetting.CompressionTechnologyItem != null)
                        {
                            foreach (object item in advancedSetting.CompressionTechnologyItem.Rows)
                            {
                                // Same rule as MORInit: a child follows only when its compression
                                // table contains the master's value.
                                if ((((DataRow)item).ItemArray).Contains(vm.CompressionTechnology))
                                {
                                    advancedSetting.CompressionTechnology = vm.CompressionTechnology;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Width and height stay 0 when CameraSettingManager does not know the
                // Stream1Resolution ID. They describe the resolution selected before the rebuild
                // below.
                int width = 0, height = 0;
                FW.Common.resolution res = CameraSettingManager.Instance.GetResolutionByID(vm.Stream1Resolution);
                if (res != null)
                {
                    width = res.width;
                    height = res.height;
                }
                // camInfo holds model-specific resolution, rate and quality lists for this model,
                // compression, size and SmartCoding; when it is null, the builders get null for
                // those lists.
                CameraSettingManager.CamInfo camInfo = CameraSettingManager.Instance.GetCamInfo(vm.SearchModelName, vm.CompressionTechnology, width, height, vm.SmartCoding);
                // Stays 0 when vm has no parent or the parent has no RecorderInfo; it also gates
                // the audio recording list below.
                int RecorderModelID = 0;
                if (vm.ParentDeviceInfo != null && vm.ParentDeviceInfo.RecorderInfo != null)
                {
                    RecorderModelID = DeviceSettingAssistant.GetRecorderModelIDForSetBin(vm.ParentDeviceInfo.RecorderInfo.DispCatalogName);
                }
                int retid = vm.Stream1Resolution;
                vm.Stream1Resolution = -1;
                // The stream 1 resolution list is rebuilt for the new compression with width and
                // height passed as 0, while the rate list below uses the old size.
                vm.Stream1ResolutionItem = DeviceSettingAssistant.GetMpegH264Resolution(vm.SearchModelName, (CompressType)vm.CompressionTechnology, 0, 0, vm, vm.ParentDeviceInfo.Version, vm.ParentDeviceInfo.OffLineFlag, RecorderModelID, ref retid, camInfo == null ? null : camInfo.resolution);
                vm.Stream1Resolution = retid;

                retid = vm.Rate;
                vm.Rate = -1;
                vm.RateItem = DeviceSettingAssistant.GetRate(vm.SearchModelName, (CompressType)vm.CompressionTechnology, width, height, ref retid, camInfo == null ? null : camInfo.rate, true);
                vm.Rate = retid;

                retid = vm.ImageQuality;
                vm.ImageQuality = -1;
                vm.ImageQualityItem = DeviceSettingAssistant.GetQuality(vm.SearchModelName, (CompressType)vm.CompressionTechnology, 0, 0, RecorderModelID, ref retid, camInfo == null ? null : camInfo.quality);
                vm.ImageQuality = retid;

                int beforeMode = 0;
                // beforeMode is filled by ref and, together with resInfo.resolutionlist, drives
                // the stream 2 to 4 lists built from the new Stream1Resolution.
                CameraSettingManager.ResolutionInfo resInfo = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern(vm.SearchModelName, (CompressType)vm.CompressionTechnology, 0, 0, vm, RecorderModelID, vm.Stream1Resolution, ref beforeMode);

                //SETリストを再設定する 下記テーブルがnullだったら、そのままでいいよ。
                if (vm.Stream2ResolutionItem != null)
                {
                    int retstream2 = vm.Stream2Resolution;
                    // The flag is true only when both the stream 1 resolution and FourStreamMode
                    // equal their defaults; each stream's own default is passed alongside. Streams
                    // without a list are left alone.
                    vm.Stream2ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resInfo.resolutionlist, vm.Stream1Resolution == vm.Stream1ResolutionDefault && vm.FourStreamMode == vm.FourStreamModeDefault, vm.Stream2ResolutionDefault, beforeMode, ref retstream2);
                    vm.Stream2Resolution = retstream2;
                }
                if (vm.Stream3ResolutionItem != null)
                {
                    int retstream3 = vm.Stream3Resolution;
                    vm.Stream3ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resInfo.resolutionlist, vm.Stream1Resolution == vm.Stream1ResolutionDefault && vm.FourStreamMode == vm.FourStreamModeDefault, vm.Stream3ResolutionDefault, beforeMode, ref retstream3);
                    vm.Stream3Resolution = retstream3;
                }
                if (vm.Stream4ResolutionItem != null)
                {
                    int retstream4 = vm.Stream4Resolution;
                    vm.Stream4ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resInfo.resolutionlist, vm.Stream1Resolution == vm.Stream1ResolutionDefault && vm.FourStreamMode == vm.FourStreamModeDefault, vm.Stream4ResolutionDefault, beforeMode, ref retstream4);
                    vm.Stream4Resolution = retstream4;
                }
                if (vm.ImageRotationItem != null)
                {
                    // Rotation choices depend on the new stream 1 resolution, so they are rebuilt
                    // with the same -1 sequence.
                    int returnid = vm.ImageRotation;
                    vm.ImageRotation = -1;
                    vm.ImageRotationItem = DeviceSettingAssistant.CreateImageRotationItems(vm.Stream1Resolution, ref returnid);
                    vm.ImageRotation = returnid;
                }

                // An audio recording list is created only when camInfo reports isecording, no list
                // exists yet and a recorder model ID was found; the new list starts at value 0. An
                // existing list is kept as it is.
                if (camInfo != null && camInfo.isecording)
                {
                    if (vm.AudioRecordingItem == null)
                    {
                        if (RecorderModelID != 0)
                        {
                            vm.AudioRecordingItem = new DataTable();
                            vm.AudioRecordingItem.Columns.Add("Text", typeof(string));
                            vm.AudioRecordingItem.Columns.Add("Value", typeof(int));
                            vm.AudioRecordingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);
                            vm.AudioRecordingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                            vm.AudioRecording = 0;
                        }
                        else
                        {
                            vm.AudioRecordingItem = null;
                        }
                    }
                }
                // Rebuilds or clears the SmartCoding list to match the new compression.
                CheckSmartCoding(ref vm);

                int liveRetid = 0;
                // Here the VSeries test uses SearchModelName, while the Live handler uses
                // DeviceInfo.DispCatalogName.
                if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(vm.SearchModelName))
                {
                    liveRetid = vm.JpegResolution;
                    vm.JpegResolutionItem = DeviceSettingAssistant.GetJpegResolution(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref liveRetid);
                    vm.JpegResolution = liveRetid;

                    float updateSpeedId = vm.GetJpegImageUpdateSpeed;
                    vm.GetJpegImageUpdateSpeedItem = DeviceSettingAssistant.GetJpegRefresh(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref updateSpeedId);
                    vm.GetJpegImageUpdateSpeed = updateSpeedId;

                    liveRetid = vm.InterNetMode;
                    vm.InterNetModeItem = DeviceSettingAssistant.GetInternetModeItem(vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref liveRetid);
                    vm.InterNetMode = liveRetid;
                }
                else
                {
                    // For VSeries models the lists are dropped, and each value is pushed through
                    // -1 and back so the grid is notified even though the value does not change.
                    vm.JpegResolutionItem = null;
                    vm.GetJpegImageUpdateSpeedItem = null;
                    vm.InterNetModeItem = null;

                    liveRetid = vm.JpegResolution;
                    vm.JpegResolution = -1;
                    vm.JpegResolution = liveRetid;
                    float updateSpeedId = vm.GetJpegImageUpdateSpeed;
                    vm.GetJpegImageUpdateSpeed = -1f;
                    vm.GetJpegImageUpdateSpeed = updateSpeedId;

                    liveRetid = vm.InterNetMode;
                    vm.InterNetMode = -1;
                    vm.InterNetMode = liveRetid;
                }

                // Stream type follows the new compression; unlike the Live handler, no -1 step is
                // used here.
                liveRetid = vm.StreamType;
                vm.StreamTypeItem = DeviceSettingAssistant.GetStreamType(vm.DeviceInfo.CatalogName, vm.DeviceInfo.DispCatalogName, vm.DeviceInfo.VersionNo, vm.ParentDeviceInfo.EquipmentType, (CompressType)vm.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)vm.Live, ref liveRetid);
                vm.StreamType = liveRetid;

                #region 四現機器
                // A FourSeriesCamera parent, or a multi-sensor camera, keeps one compression for
                // the device and all of its children.
                if (vm.ParentDeviceInfo != null && (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.FourSeriesCamera || MultiSensorCameraCommon.IsMultiSensorCamera(vm.DeviceInfo.DispCatalogName)))
                {
                    // 登録機器一覧へ反映する
                    foreach (AdvancedSettingTreeNodeViewModel Rec in this.RegistTree.ItemsSource)
                    {
                        // A registered tree entry matches when its parent has the same IP address
                        // and HTTP port as vm's parent; only the first match is updated.
                        if (Rec.AdvancedViewModel != null && Rec.AdvancedViewModel.ParentDeviceInfo != null && vm.ParentDeviceInfo.IpAddress == Rec.AdvancedViewModel.ParentDeviceInfo.IpAddress && vm.ParentDeviceInfo.HttpPort == Rec.AdvancedViewModel.ParentDeviceInfo.HttpPort)
                        {
                            Rec.AdvancedViewModel.CompressionTechnology = vm.CompressionTechnology;
                            foreach (AdvancedSettingTreeNodeViewModel viewmodel in Rec.Nodes)
                            {
                                // Children whose compression table lacks the value keep their own
                                // setting.
                                if (viewmodel.AdvancedViewModel.CompressionTechnologyItem != null)
                                {
                                    foreach (object item in viewmodel.AdvancedViewModel.CompressionTechnologyItem.Rows)
                                    {
                                        if ((((DataRow)item).ItemArray).Contains(vm.CompressionTechnology))
                                        {
                                            viewmodel.AdvancedViewModel.CompressionTechnology = vm.CompressionTechnology;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                #endregion
            }


            // Runs for master and non-master rows alike. MORItem is cleared first, so it stays
            // null unless the MOR option is licensed and the parent model is in the list below;
            // when the option is not licensed, MOR itself is left unchanged.
            vm.MORItem = null;
            if (vm.ParentDeviceInfo != null)
            {
                // モデル種別毎にMOR設定を行う
                int ModelTypeID = DeviceSettingAssistant.GetRecorderModelIDForSetBin(vm.ParentDeviceInfo.ModelName);
                if(ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MOR))
                {
                    switch (ModelTypeID)
                    {
                        case CommonDefine.MODEL_WJ_ND100:
                        case CommonDefine.MODEL_WJ_ND200:
                        case CommonDefine.MODEL_WJ_NS200:
                        case CommonDefine.MODEL_VIPROLaboModelTypeID:
                        case CommonDefine.MODEL_WV_NW1200:
                        case CommonDefine.MODEL_WV_NW1200B9:
                        case CommonDefine.MODEL_WV_NW1200R:
                        case CommonDefine.MODEL_WV_NW1200RB9:
                        case CommonDefine.MODEL_WV_NW1100:
                        case CommonDefine.MODEL_WV_NW1100B3:
                        case CommonDefine.MODEL_WV_NW2200:
                        case CommonDefine.MODEL_WV_NW1300:
                        case CommonDefine.MODEL_WV_NW2300:
                        case CommonDefine.MODEL_32_NW1200:
                        case CommonDefine.MODEL_32_NW1200B9:
                        case CommonDefine.MODEL_32_NW1200R:
                        case CommonDefine.MODEL_32_NW1200RB9:
                        case CommonDefine.MODEL_WV_LW2000:
                        case CommonDefine.MODEL_WV_LW2000C:
                        case CommonDefine.MODEL_WV_LW2000S:
                        case CommonDefine.MODEL_WV_LW2000SC:
                        case CommonDefine.MODEL_VIPROLaboModelTypeID_ND200:
                        case CommonDefine.MODEL_WV_LW3000:
                        case CommonDefine.MODEL_WJ_ND300:
                        case CommonDefine.MODEL_VIPROLaboModelTypeID_ND300:
                        case CommonDefine.MODEL_32_LW3000:
                        case CommonDefine.MODEL_WJ_ND400:
                        case CommonDefine.MODEL_VIPROLaboModelTypeID_ND400:
                        case CommonDefine.MODEL_32_NW3000:
                        case CommonDefine.MODEL_VIPRO2:  
                        case CommonDefine.MODEL_VIPROLabo2:
                        case CommonDefine.MODEL_ND300_ATC:
                        case CommonDefine.MODEL_VIPROLabo2_ND300_ATC:
                        case CommonDefine.MODEL_VIPROLabo_ND200:
                        case CommonDefine.MODEL_VIPROLabo_105:
                        case CommonDefine.MODEL_VIPRO_ATC:
                        case CommonDefine.MODEL_WV_NW3000:
                        case CommonDefine.MODEL_WV_LW3000C:
                        case CommonDefine.MODEL_WJ_ATC300:
                        case CommonDefine.MODEL_VIPRO_ATC300:
                        case CommonDefine.MODEL_WJ_ATC300B3:
                        case CommonDefine.MODEL_WV_NW3000B3:
                            // Only compression values 3 and 5 get a MOR list, whose rows carry
                            // values 2 and 1. For example, compression 5 with PCMOREnableFlag true
                            // gives MOR 1, and with the flag false gives 2. Any other compression
                            // sets MOR to 2 with no list.
                            if (vm.CompressionTechnology == 3 || vm.CompressionTechnology == 5)
                            {
                                // Writing -1 before the new list ensures the later assignment of 1
                                // or 2 always changes the property.
                                vm.MOR = -1;
                                vm.MORItem = new DataTable();
                                vm.MORItem.Columns.Add("Text", typeof(string));
                                vm.MORItem.Columns.Add("Value", typeof(int));
                                vm.MORItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2);
                                vm.MORItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                                if (vm.DeviceInfo.PCMOREnableFlag)
                                {
                                    vm.MOR = 1;
                                }
                                else
                                {
                                    vm.MOR = 2;
                                }
                            }
                            else
                            {
                                vm.MOR = 2;
                            }
                            break;

                        default:
                            //レコーダといっても、単体レコーダとマルチステリーモード対応カメラが一緒に来るので、マルチステリーモード対応カメラはレコーダ処理へ
                            if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.FourSeriesCamera)
                            {
                                // FourSeriesCamera parents whose model ID is not listed reuse the
                                // listed models' MOR rules through goto case.
                                goto case CommonDefine.MODEL_WV_NW1200;
                            }
                            break;
                    }
                }

            }

            // Total bitrate is recalculated on every path, after all the selections above are
            // final.
            SetTotalBitrate();
        }

        /// <summary>
        /// SmartCoding　切り替え時
        /// </summary>
        private void CheckSmartCoding(ref AdvancedSettingViewModel vm)
        {
            // A SmartCoding list is offered only when compression is 5 and StreamingMode1 is 1;
            // otherwise the list is removed.
            if (vm.CompressionTechnology == 5 && vm.StreamingMode1 == 1)
            {
                vm.SmartCodingItem = new DataTable();
                vm.SmartCodingItem.Columns.Add("Text", typeof(string)); //0:Disabled 1:Enabled
                vm.SmartCodingItem.Columns.Add("Value", typeof(int));
                vm.SmartCodingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0048, 0);
                vm.SmartCodingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0049, 1);
                // Keeps the previous SmartCoding value as the selection for the new table.
                vm.SmartCoding = vm.SmartCoding;
            }
            else
            {
                vm.SmartCodingItem = null;
                // The value is held, -1 is pushed, and the old value is restored; the value is
                // kept even though no list remains.
                int culcurecSmartCodingForGivingBedValue = vm.SmartCoding;
                vm.SmartCoding = -1;   //GridUIに値を渡すために不整合で存在しえない-1を流して展開させる
                vm.SmartCoding = culcurecSmartCodingForGivingBedValue;
            }
        }
    }
}
