/*
 * Event handlers for a recording-setup panel that edits per-device rows (AdvancedSettingViewModel)
 * shown in DataGridEquipmentList and as nodes in RegistTree. Most combo-box handlers follow one
 * pattern: when the edited row is the master, its new value is copied to every checked, supported,
 * non-master row whose own option table contains that value. Some of them also skip models that
 * VSeriesLiveImageSourceModeManager reports. Most handlers set the shared _needChildReboot flag,
 * and the rate and image-quality handlers end by recomputing the total through SetTotalBitrate.
 * The All check box and the per-row boxes are kept in step by detaching each other's event hooks
 * while one writes the other, so one change does not re-trigger the other.
 */
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    public partial class AdvancedSettingInnerSetupRecording : UserControl
    {
        /// <summary>
        /// Returns Next Browser language 
        /// </summary>
        /// <returns></returns>
        private string GetLang()
        {
            string retValue = "ja";

            // The stored LanguageSetting value under ASM300_Setting replaces the starting value,
            // so the result is whatever the registry holds, with one case rewritten below.
            retValue = Logic.RegistryRemoteObject.RegistryRemoteObjectManager.Instance.ASDB.GetStringRegistry("ASM300_Setting", "LanguageSetting");
            // Only the exact string zh-CN is shortened: a stored zh-CN returns zh, while a stored
            // ja or en-US is returned unchanged.
            if (retValue.Equals("zh-CN"))
            {
                retValue = "zh";
            }

            return retValue;
        }
        /// <summary>
        /// Returns destination code
        /// </summary>
        /// <returns></returns>
        private string GetDestination()
        {
            string dst = "J";

            // The LanguageDefault value is mapped to a destination code. For example, ja gives J,
            // zh-CN gives CH, and any other string such as en-US falls to the default branch and
            // gives P.
            switch (Logic.RegistryRemoteObject.RegistryRemoteObjectManager.Instance.ASDB.GetStringRegistry("ASM300_Setting", "LanguageDefault"))
            {
                case "ja":
                    dst = "J";
                    break;
                case "zh-CN":
                    dst = "CH";
                    break;
                default:
                    dst = "P";
                    break;
            }

            return dst;
        }

        /// <summary>
        /// “All”チェックボックスのHandler
        /// </summary>
        private void AllCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            // The new state is read as IsChecked == true, so both an unchecked and an
            // indeterminate All box push false to the rows.
            CheckBox currenctCheckBox = sender as CheckBox;
            ObservableCollection<AdvancedSettingViewModel> devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;
            // Any change to row selection marks the child devices for reboot, even if no row ends
            // up changing.
            this._needChildReboot = true;

            if (devices != null)
            {
                foreach (AdvancedSettingViewModel device in devices)
                {
                    // Only non-master rows follow the All box; the master row keeps its own check
                    // state.
                    if (!device.IsMaster)
                    {
                        // マスターは排除する
                        device.Check_ValueChanged = null;
                        // The row callback was cleared just above this write, so setting IsChecked
                        // does not call CheckBox_CheckChanged for each row and recompute the All
                        // box in the middle of the loop.
                        device.IsChecked = currenctCheckBox.IsChecked == true;
                        // After an All toggle, each non-master row's callback is reattached to
                        // CheckBox_CheckChanged, whatever it held before.
                        device.Check_ValueChanged = this.CheckBox_CheckChanged;
                    }
                }
            }
        }
        /// <summary>
        /// チェックボックスのHandler
        /// </summary>
        private void CheckBox_CheckChanged(AdvancedSettingViewModel sender)
        {
            // Runs when a single row's box changes and works out the matching three-state value
            // for the All box.
            ObservableCollection<AdvancedSettingViewModel> devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;
            this._needChildReboot = true;

            if (devices != null)
            {
                // Counts checked rows among the non-master rows only, so the master's own check
                // state never affects the All box.
                var tmpDevice = devices.Where(data => !data.IsMaster).Where(data => data.IsChecked);

                var tmpDeviceCount = tmpDevice.Count();

                // Checked and Unchecked are detached so that setting IsChecked here does not run
                // AllCheckBox_CheckChanged, which would rewrite every row. They are reattached
                // once the state is set.
                AllCheckBox.Checked -= AllCheckBox_CheckChanged;
                AllCheckBox.Unchecked -= AllCheckBox_CheckChanged;
                // For example, with 5 rows of which one is master: 0 checked gives false, 4
                // checked gives true, and 2 checked falls through to null.
                if (tmpDeviceCount == 0)
                {
                    AllCheckBox.IsChecked = false;
                }
                else if (tmpDeviceCount == devices.Count - 1)
                {
                    AllCheckBox.IsChecked = true;
                }
                else
                {
                    // Null puts the All box in its mixed state, which shows that only some rows
                    // are checked.
                    AllCheckBox.IsChecked = null;
                }

                // Reattaching here restores the hooks that were taken off above, so later user
                // clicks on the All box reach its handler again.
                AllCheckBox.Checked += AllCheckBox_CheckChanged;
                AllCheckBox.Unchecked += AllCheckBox_CheckChanged;
            }
        }

        /// <summary>
        /// ASMカメラ表示のハンドラ
        /// </summary>
        private void ASMCameraTitle_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The flag is set before any checks, so even a change that matches no node still marks
            // the child devices for reboot.
            this._needChildReboot = true;
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                string text = textBox.Text;

                // The edited row comes from the text box's DataContext, and the target node comes
                // from the tree's current selection. Both must be present before anything is
                // written.
                var data = textBox.DataContext as AdvancedSettingViewModel;

                var node = this.RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;

                if (data != null && node != null)
                {
                    // A selected node with children is handled as a parent. Its children are
                    // searched for the one whose view model is the edited row, and a leaf node is
                    // only updated when it is that row itself.
                    if (node.Nodes.Count != 0)
                    {
                        foreach (var childNode in node.Nodes)
                        {
                            // Only the first matching child is updated; both branches below end
                            // with a break.
                            if (childNode.AdvancedViewModel == data)
                            {
                                // 子ノード
                                data.AsmCameraTitle = text;
                                // The title is written to the row, the tree node and, when
                                // present, the camera model, so all three show the same name.
                                childNode.CameraName = text;
                                // A child without a camera model still keeps the new title on the
                                // row and on the node; only the model update is skipped.
                                if (childNode.CamModel == null)
                                {
                                    break;
                                }
                                childNode.CamModel.CameraName = text;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // 親ノード
                        if (node.AdvancedViewModel == data)
                        {
                            // This is reached only when the selected leaf's own view model is the
                            // edited row. Otherwise the typed text stays only in the text box.
                            data.AsmCameraTitle = text;
                            node.CameraName = text;
                            if (node.CamModel != null)
                            {
                                node.CamModel.CameraName = text;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rateのオンチェンジハンドラ
        /// </summary>
        private void RateComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies a recorder's frame rate down to the cameras under it. The total bitrate is
            // recalculated afterwards whether or not anything was copied.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // The copy runs only when the edited row has a parent device of type RECORDER. Rows
            // with no parent, or with another type of parent, only trigger the bitrate update.
            if (data.ParentDeviceInfo != null)
            {
                if (data.ParentDeviceInfo.EquipmentType == Logic.DataModel.DeviceEditorDataModel.EquipmentSettingType.RECORDER)
                {
                    // レコーダ 一括適用
                    var nodes = this.RegistTree.ItemsSource;

                    // Walks the top-level tree nodes looking for the node that stands for the same
                    // recorder as the edited row.
                    foreach (AdvancedSettingTreeNodeViewModel node in nodes)
                    {
                        if (node.AdvancedViewModel != null)
                        {
                            if (node.AdvancedViewModel.ParentDeviceInfo != null)
                            {
                                // A recorder is matched by the pair of IP address and HTTP port;
                                // both must be equal, so two recorders at one address on different
                                // ports stay separate.
                                if (data.ParentDeviceInfo.IpAddress == node.AdvancedViewModel.ParentDeviceInfo.IpAddress && data.ParentDeviceInfo.HttpPort == node.AdvancedViewModel.ParentDeviceInfo.HttpPort)
                                {
                                    // レコーダの配下
                                    node.AdvancedViewModel.Rate = data.Rate;

                                    // Each child receives the rate only if one of the rows in its
                                    // RateItem table holds that value in any column. Children
                                    // whose table does not offer it keep their own rate.
                                    foreach (var childNode in node.Nodes)
                                    {
                                        if (childNode.AdvancedViewModel.RateItem != null)
                                        {
                                            foreach (DataRow dr in childNode.AdvancedViewModel.RateItem.Rows)
                                            {
                                                // ItemArray.Contains compares by object equality, so
                                                // a boxed value must match in both type and value.
                                                // The loop does not break, so the same rate may be
                                                // assigned more than once.
                                                if (dr.ItemArray.Contains(data.Rate))
                                                {
                                                    childNode.AdvancedViewModel.Rate = data.Rate;
                                                }
                                            }
                                        }
                                    }
                                    // Only the first tree node that matches the recorder is
                                    // updated.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Recalculates the total bitrate after any rate change, including when the edited row
            // was not under a recorder.
            this.SetTotalBitrate();
        }

        /// <summary>
        /// JpegResolutionの変更ハンドラ
        /// </summary>
        private void JpegResolutionComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Handles a change of JPEG resolution. Only a change on the master row is spread to
            // other rows; a change on any other row just sets the reboot flag.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            // Propagation needs both a master sender and a grid bound to an ObservableCollection
            // of rows; if either is missing, only the flag is set.
            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    // The receiving rows are those that are non-master, checked and marked as
                    // supported cameras. Rows for models known to
                    // VSeriesLiveImageSourceModeManager are skipped on the next line.
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        {
                            if (device.JpegResolutionItem != null)
                            {
                                foreach (DataRow dr in device.JpegResolutionItem.Rows)
                                {
                                    // The master's value is applied only if this device's own
                                    // option table lists it, so a device never receives a
                                    // resolution it does not offer.
                                    if (dr.ItemArray.Contains(data.JpegResolution))
                                    {
                                        device.JpegResolution = data.JpegResolution;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// StreamModeの変更ハンドラ
        /// </summary>
        private void StreamComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // A change on the master row is copied to the other rows, with no V-series exclusion.
            // A change on any other row instead rebuilds that row's stream-resolution choices and
            // rotation choices.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    // Same receiving rows as the other bulk handlers: non-master, checked and
                    // supported. The stream type is copied only when the device's StreamTypeItem
                    // table contains it.
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (device.StreamTypeItem != null)
                        {
                            foreach (DataRow dr in device.StreamTypeItem.Rows)
                            {
                                if (dr.ItemArray.Contains(data.StreamType))
                                {
                                    device.StreamType = data.StreamType;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // ストリームモードの変更時解像度再設定するように変更
                int resolutionIndex = data.Stream1Resolution;

                // resolution 1
                DeviceSettingAssistant.GetMpegH264Resolution(data.DeviceInfo.DispCatalogName, (Logic.Equipments.CompressType)data.CompressionTechnology, 0, 0, data, data.ParentDeviceInfo.Version, data.ParentDeviceInfo.OffLineFlag, 0, ref resolutionIndex);
                // GetMpegH264Resolution, called just above with the current stream-1 index by ref,
                // may move that index to fit the new stream mode. The adjusted index is stored
                // back before streams 2 to 4 are rebuilt from it.
                data.Stream1Resolution = resolutionIndex;

                int recorderCategoryIndex = 0;   // カテゴリIdだったがレコーダーの機種IDの形で使われてる
                // recorderCategoryIndex stays 0 when the row has no parent device or the parent
                // has no recorder info. Otherwise it comes from the recorder's catalog name.
                if (data.ParentDeviceInfo != null)
                {
                    if (data.ParentDeviceInfo.RecorderInfo != null)
                    {
                        recorderCategoryIndex = DeviceSettingAssistant.GetRecorderModelIDForSetBin(data.ParentDeviceInfo.RecorderInfo.DispCatalogName);
                    }
                }


                // limitedResolutionSetNo is filled by the call below and then passed unchanged to
                // the rebuild of streams 2, 3 and 4.
                int limitedResolutionSetNo = 0;
                // The resolution list returned here, based on the new stream-1 index, is the
                // shared source for every later stream's item table.
                var cameraResolutionInfo = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern(data.SearchModelName, (Logic.Equipments.CompressType)data.CompressionTechnology, 0, 0, data, recorderCategoryIndex, data.Stream1Resolution, ref limitedResolutionSetNo);


                // resolution 2
                if (data.Stream2ResolutionItem != null)
                {
                    // A stream's items are rebuilt only if it already has an item table. The
                    // true/false argument is true only when stream 1 and the four-stream mode are
                    // both still at their defaults.
                    int resolutionIndex2 = data.Stream2Resolution;
                    data.Stream2ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                        cameraResolutionInfo.resolutionlist,
                        data.Stream1Resolution == data.Stream1ResolutionDefault && data.FourStreamMode == data.FourStreamModeDefault,
                        data.Stream2ResolutionDefault, limitedResolutionSetNo, ref resolutionIndex2);

                    // The index returned by ref is written after the item table is replaced, so
                    // the selection refers to the new list.
                    data.Stream2Resolution = resolutionIndex2;
                }

                // resolution 3
                if (data.Stream3ResolutionItem != null)
                {
                    // Stream 3 is rebuilt in the same way as stream 2, using its own default and
                    // current index.
                    int resolutionIndex3 = data.Stream3Resolution;
                    data.Stream3ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                        cameraResolutionInfo.resolutionlist,
                        data.Stream1Resolution == data.Stream1ResolutionDefault && data.FourStreamMode == data.FourStreamModeDefault,
                        data.Stream3ResolutionDefault, limitedResolutionSetNo, ref resolutionIndex3);

                    data.Stream3Resolution = resolutionIndex3;
                }

                // resolution 4
                if (data.Stream4ResolutionItem != null)
                {
                    // Stream 4 is rebuilt in the same way as stream 2, using its own default and
                    // current index.
                    int resolutionIndex4 = data.Stream4Resolution;
                    data.Stream4ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                        cameraResolutionInfo.resolutionlist,
                        data.Stream1Resolution == data.Stream1ResolutionDefault && data.FourStreamMode == data.FourStreamModeDefault,
                        data.Stream4ResolutionDefault, limitedResolutionSetNo, ref resolutionIndex4);
                    data.Stream4Resolution = resolutionIndex4;
                }

                // IMAGE_ROTATION
                if (data.ImageRotationItem != null)
                {
                    // The current rotation is saved before it is cleared, then passed by ref so
                    // the rebuilt list can keep or adjust it.
                    int imageRotation = data.ImageRotation;
                    data.ImageRotation = -1;        // Rotation設定。「無し」は-1。
                    // The rotation choices depend on the adjusted stream-1 resolution, so this
                    // runs after stream 1 is settled. The selection is cleared while the item list
                    // is swapped, and the returned index is applied only afterwards.
                    data.ImageRotationItem = DeviceSettingAssistant.CreateImageRotationItems(data.Stream1Resolution, ref imageRotation);
                    data.ImageRotation = imageRotation;
                }
            }
        }

        /// <summary>
        /// InternetModeの変更ハンドラ
        /// </summary>
        private void InternetModeComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's internet mode to checked, supported non-master rows, skipping
            // V-series models. The value is copied only when the device's own InterNetModeItem
            // table offers it.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    // Rows that fail any of the three tests keep their own internet mode, even
                    // while the master changes.
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        {
                            if (device.InterNetModeItem != null)
                            {
                                foreach (DataRow dr in device.InterNetModeItem.Rows)
                                {
                                    if (dr.ItemArray.Contains(data.InterNetMode))
                                    {
                                        device.InterNetMode = data.InterNetMode;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SSLの変更ハンドラ
        /// </summary>
        private void SslComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's SSL setting in the same way as the internet-mode handler,
            // including the V-series skip.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        {
                            // A device without an SSL option table is left unchanged, and so is
                            // one whose table lacks the master's value.
                            if (device.SSLItem != null)
                            {
                                foreach (DataRow dr in device.SSLItem.Rows)
                                {
                                    if (dr.ItemArray.Contains(data.SSL))
                                    {
                                        device.SSL = data.SSL;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Cipherの変更ハンドラ
        /// </summary>
        private void CipherComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's cipher to checked, supported non-master rows. Unlike the SSL
            // handler, V-series models are not excluded here.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (device.CipherItem != null)
                        {
                            // The cipher is applied only when a row of this device's CipherItem
                            // table contains the master's value.
                            foreach (DataRow dr in device.CipherItem.Rows)
                            {
                                if (dr.ItemArray.Contains(data.Cipher))
                                {
                                    device.Cipher = data.Cipher;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// AutoTrackingの変更ハンドラ
        /// </summary>
        private void AutoTrackingComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's auto-tracking value to receiving rows with no V-series
            // exclusion. The value is copied only when the device's AutoTrackingItem table lists
            // it.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (device.AutoTrackingItem != null)
                        {
                            foreach (DataRow dr in device.AutoTrackingItem.Rows)
                            {
                                if (dr.ItemArray.Contains(data.AutoTracking))
                                {
                                    device.AutoTracking = data.AutoTracking;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mikamiの変更ハンドラ
        /// </summary>
        private void MikamiComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's Mikami value to checked, supported non-master rows, skipping
            // V-series models.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        {
                            // A device whose MikamiItem table is missing, or does not contain the
                            // value, keeps its current setting.
                            if (device.MikamiItem != null)
                            {
                                foreach (DataRow dr in device.MikamiItem.Rows)
                                {
                                    if (dr.ItemArray.Contains(data.Mikami))
                                    {
                                        device.Mikami = data.Mikami;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ImageQualityの変更ハンドラ
        /// </summary>
        private void ImageQualityComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's image quality to receiving rows, then recalculates the total
            // bitrate whether or not the sender was the master.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!(VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        //WV-S7530KW(J)-ZDI/WV-X7530(J)-ZDI動作時「Quality」「Compression Method」設定による画質切り替えができていない不具合対応でWV-X7530(J)-ZDIから専用機種名に変更した為、画質切替設定条件に含める
                        && !(MultiSensorCameraCommon.IsMultiSensorCamera(device.SearchModelName)))
                        {
                            // Reached only for models that are neither V-series nor multi-sensor
                            // by the two checks above. Such devices take the quality only when
                            // their ImageQualityItem table lists it.
                            if (device.ImageQualityItem != null)
                            {
                                foreach (DataRow dr in device.ImageQualityItem.Rows)
                                {
                                    if (dr.ItemArray.Contains(data.ImageQuality))
                                    {
                                        device.ImageQuality = data.ImageQuality;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Runs on every quality change, so the bitrate total also follows edits made on
            // non-master rows.
            SetTotalBitrate();
        }
        /// <summary>
        /// AudioRecordingの変更ハンドラ
        /// </summary>
        private void AudioRecordingComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's audio-recording value to receiving rows with no V-series
            // exclusion. The value is copied only when the device's AudioRecordingItem table
            // contains it.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (device.AudioRecordingItem != null)
                        {
                            foreach (DataRow dr in device.AudioRecordingItem.Rows)
                            {
                                if (dr.ItemArray.Contains(data.AudioRecording))
                                {
                                    device.AudioRecording = data.AudioRecording;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// PreviewSelectionChange
        /// </summary>
        private void LinkedCameraComboBox_PreviewSelectionChange(AdvancedSettingViewModel sender)
        {
            // Runs before the linked-camera selection changes and uses the row's LinkedCamera
            // value as it stands at that moment. This handler does not set the reboot flag.
            var data = sender;

            // 連携対象のチェック
            // 全てのPTZをチェック
            foreach (var node in this._registEquipmentList)
            {
                // Only children of CAMERA nodes are checked here; TEMPORARY_CAMERA nodes are not
                // touched, unlike in the selection handler below.
                if (node.EquipmentType == EquipmentSettingType.CAMERA)
                {
                    foreach (var child in node.Nodes)
                    {
                        // Every child whose NodeID equals the linked value is updated; the loops
                        // do not stop at the first match.
                        if (data.LinkedCamera == child.NodeID)
                        {
                            // カメラ種別をPTZに
                            child.AdvancedViewModel.CameraType = 20;
                            // This sets LiveIsEnabled back to 1, while the selection handler sets
                            // 0, so the two handlers undo each other's setting for the camera they
                            // match.
                            child.AdvancedViewModel.LiveIsEnabled = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LinkedCameraの変更ハンドラ
        /// </summary>
        private void LinkedCameraComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Applies the fixed type code to every node that matches the newly linked camera, and
            // marks the child devices for reboot.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            this._needChildReboot = true;

            // 画角固定モードに
            // 連携対象のチェック
            foreach (var node in this._registEquipmentList)
            {
                // A TEMPORARY_CAMERA node is matched by its own NodeID. Under CAMERA nodes, only
                // the children are compared, not the parent node itself.
                if (node.EquipmentType == EquipmentSettingType.TEMPORARY_CAMERA)
                {
                    if (data.LinkedCamera == node.NodeID)
                    {
                        // カメラ種別を画角固定に
                        node.AdvancedViewModel.CameraType = 201;
                    }
                }
                else if (node.EquipmentType == EquipmentSettingType.CAMERA)
                {
                    foreach (var child in node.Nodes)
                    {
                        // A matched child gets type 201, Live set to 1 and LiveIsEnabled set to 0,
                        // while a matched temporary camera only gets the type. The loop keeps
                        // going after a match.
                        if (data.LinkedCamera == child.NodeID)
                        {
                            // カメラ種別を画角固定に
                            child.AdvancedViewModel.CameraType = 201;
                            child.AdvancedViewModel.Live = 1;
                            child.AdvancedViewModel.LiveIsEnabled = 0;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// AVTimingCorrectionの変更ハンドラ
        /// </summary>
        private void AVTimingCorrectionComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's AV timing correction to checked, supported non-master rows,
            // skipping V-series models. The value is copied only when the device's
            // AVTimingCorrectionItem table offers it.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        {
                            // A device without this option table keeps its current value, even
                            // when it is checked.
                            if (device.AVTimingCorrectionItem != null)
                            {
                                foreach (DataRow dr in device.AVTimingCorrectionItem.Rows)
                                {
                                    if (dr.ItemArray.Contains(data.AVTimingCorrection))
                                    {
                                        device.AVTimingCorrection = data.AVTimingCorrection;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// スマートコーデｨングの変更ハンドラ
        /// </summary>
        private void SmartCodingComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's smart-coding value in the same way, including the V-series
            // exclusion.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        // 一括適用
                        if (!VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(device.SearchModelName))
                        {
                            // The value is applied only when a row in this device's
                            // SmartCodingItem table contains it.
                            if (device.SmartCodingItem != null)
                            {
                                foreach (DataRow dr in device.SmartCodingItem.Rows)
                                {
                                    if (dr.ItemArray.Contains(data.SmartCoding))
                                    {
                                        device.SmartCoding = data.SmartCoding;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// MORの変更ハンドラ
        /// </summary>
        private void MORComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Copies the master's MOR value to checked, supported non-master rows, with no
            // V-series exclusion.
            var data = sender;
            var devices = this.DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // MasterだったらChildRebootしない
            bool isMaster = data.IsMaster;
            this._needChildReboot = true;

            if (isMaster && devices != null)
            {
                foreach (var device in devices)
                {
                    if (device.IsMaster == false && device.IsChecked == true && device.IsSupportedCamera == true)
                    {
                        if (device.MORItem != null)
                        {
                            foreach (DataRow dr in device.MORItem.Rows)
                            {
                                // ItemArray.Contains tests every column of the option row, so a
                                // match in any column is enough to apply the master's value.
                                if (dr.ItemArray.Contains(data.MOR))
                                {
                                    device.MOR = data.MOR;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
