/*
 * Backs the recording grid of the advanced setup control. Choosing a node in RegistTree rebuilds
 * DataGridEquipmentList, with a master row at index 0 followed by the node's camera rows. It also
 * shows or hides the schedule area, the two recording tables, the MOR columns and the secure
 * toggle, and enables or disables the schedule inputs, all based on the node or its parent
 * recorder. SetTotalBitrate runs after the grid is filled and sums the estimated bitrate of every
 * camera row. The Next button checks the schedule, warns when smart coding was switched on, builds
 * CGI lists for the selected devices and hands them on through _delegateGoToSendConfigDisplay.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// AdvancedSettingInnerSetupRecording.xaml の相互作用ロジック
    /// </summary>
    public partial class AdvancedSettingInnerSetupRecording : UserControl
    {
        /// <summary>
        /// When an edit ends, the IPAddress cell is normalised. The typed text goes through
        /// CheckAddress, and the out string replaces the view model's IPAddress only when
        /// eliminateZero returns true. Otherwise the cell keeps whatever the binding commits.
        /// </summary>
        private void DataGridEquipmentList_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            TextBox editingtext = e.EditingElement as TextBox;
            // The row's view model comes from the editing element's DataContext. It is read only
            // inside the IPAddress branch below.
            AdvancedSettingViewModel tempviewmodel = e.EditingElement.DataContext as AdvancedSettingViewModel;

            // The column is identified by its SortMemberPath, not its header, so the check depends
            // on the binding path "IPAddress".
            if (editingtext != null && e.Column.SortMemberPath == "IPAddress")
            {
                string address = editingtext.Text;
                // The arguments 1 and 255 are passed to CheckAddress as they stand.
                CheckAddress ipaddress = new CheckAddress(address, 1, 255);

                if (ipaddress.eliminateZero(out address))
                {
                    tempviewmodel.IPAddress = address;
                }

            }
        }

        /// <summary>
        /// Runs on every row load but walks the whole item source each time, not just the loaded
        /// row. nlen starts at 1 because index 0 holds the master row, and it advances only for
        /// non-master rows. Example: for [master, camA Live=0, camB Live=1], camA maps to index 1
        /// and camB to index 2, so only camB's column-2 cell is hidden.
        /// </summary>
        private void DataGridEquipmentList_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            int nlen = 1;
            foreach (AdvancedSettingViewModel itemSource in DataGridEquipmentList.ItemsSource)
            {
                if (!itemSource.IsMaster)
                {
                    if (itemSource.Live == 1)
                    {
                        // ContainerFromIndex returns null for rows that have not been generated
                        // yet. In that case the grid is laid out and scrolled to the item, and the
                        // lookup is tried again. This can move the grid's scroll position.
                        DataGridRow row = (DataGridRow)DataGridEquipmentList.ItemContainerGenerator.ContainerFromIndex(nlen);
                        if (row == null)
                        {
                            DataGridEquipmentList.UpdateLayout();
                            DataGridEquipmentList.ScrollIntoView(DataGridEquipmentList.Items[nlen]);
                            row = (DataGridRow)DataGridEquipmentList.ItemContainerGenerator.ContainerFromIndex(nlen);
                        }

                        // Column index 2 is hard-coded, so reordering the grid's columns changes
                        // which cell gets hidden. Hidden keeps the cell's layout space, unlike
                        // Collapsed.
                        FrameworkElement lightingInfo = DataGridEquipmentList.Columns[2].GetCellContent(row);
                        // GetCellContent can still return null if the row was never generated, so
                        // the visibility change is skipped in that case.
                        if (lightingInfo != null)
                        {
                            lightingInfo.Visibility = Visibility.Hidden;
                        }
                    }
                    nlen += 1;
                }
            }
        }

        /// <summary>
        /// This preview handler runs before the tree reacts to the click. If the current schedule
        /// fails CheckSchedule, the error is shown and the event is marked handled so the click
        /// does not reach the tree.
        /// </summary>
        private void RegistTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!DeviceSettingAssistant.CheckSchedule(ScheduleArea.DataContext as ScheduleViewModel))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_SETTING_ERROR, MessageBoxButton.OK);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the grid and the surrounding controls for the newly selected tree node. When
        /// the selection is cleared, SelectedItem is not an AdvancedSettingTreeNodeViewModel and
        /// only the checkbox reset and reboot flag below take effect.
        /// </summary>
        private void RegistTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Every selection change unchecks AllCheckBox and sets _needChildReboot, whatever node
            // is chosen.
            AllCheckBox.IsChecked = false;
            _needChildReboot = true;
            AdvancedSettingTreeNodeViewModel newRegistDevice = RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
            if (newRegistDevice != null)
            {
                // A fresh collection is built on each selection, so rows from the previous node
                // never carry over. It replaces ItemsSource after all the visibility decisions are
                // made.
                ObservableCollection<AdvancedSettingViewModel> setingList = new ObservableCollection<AdvancedSettingViewModel>();
                //一番目がDeviceSettingAssistant.IsMasterRow()
                AdvancedSettingViewModel advanceSetting = DeviceSettingAssistant.GetMasterRow();
                //複数クライアント挙動対応のため保存かより新規のみ処理を追加した
                advanceSetting.Stream1ResolutionItem = null;
                //アドバンストテーブルのランタイム更新
                advanceSetting.Rate_ValueChanged = RateComboBox_SelectionChanged;
                // Each callback is assigned with "=", which replaces any earlier delegate rather
                // than adding to it. Selecting nodes repeatedly therefore leaves one handler per
                // property on the master row.
                advanceSetting.JpegResolution_ValueChanged = JpegResolutionComboBox_SelectionChanged;
                advanceSetting.StreamType_ValueChanged = StreamComboBox_SelectionChanged;
                advanceSetting.InternetMode_ValueChanged = InternetModeComboBox_SelectionChanged;
                advanceSetting.Ssl_ValueChanged = SslComboBox_SelectionChanged;
                advanceSetting.Cipher_ValueChanged = CipherComboBox_SelectionChanged;
                advanceSetting.AutoTracking_ValueChanged = AutoTrackingComboBox_SelectionChanged;
                advanceSetting.Mikami_ValueChanged = MikamiComboBox_SelectionChanged;
                advanceSetting.ImageQuality_ValueChanged = ImageQualityComboBox_SelectionChanged;
                //Im156422 auto update
                advanceSetting.AudioRecording_ValueChanged = AudioRecordingComboBox_SelectionChanged;
                advanceSetting.LinkedCamera_PreviewValueChange = LinkedCameraComboBox_PreviewSelectionChange;
                advanceSetting.LinkedCamera_ValueChanged = LinkedCameraComboBox_SelectionChanged;
                advanceSetting.AVTimingCorrection_ValueChanged = AVTimingCorrectionComboBox_SelectionChanged;
                advanceSetting.SmartCoding_ValueChanged = SmartCodingComboBox_SelectionChanged;
                //IP5153627 2012/12/27 Add Start 
                advanceSetting.MOR_ValueChanged = MORComboBox_SelectionChanged;
                // The MOR init and MOR normal callbacks belong with MorInitColomn and
                // MorNormalColomn, whose visibility is decided further down.
                advanceSetting.MORInit_ValueChanged = MORInitComboBox_SelectionChanged;
                advanceSetting.MORNormal_ValueChanged = MORNormalComboBox_SelectionChanged;

                advanceSetting.LiveTarget_ValueChanged = LiveTargetComboBox_SelectionChanged;
                //IP5153627 2012/12/27 Add End 

                advanceSetting.Compression_ValueChanged = CompressionComboBox_SelectionChanged;
                // The authentication callback is wired here. Whether each camera row's
                // authentication is enabled is set in the region below.
                advanceSetting.Authentication_ValueChanged = Authentication_SelectionChanged;

                // The master row is always added first. LoadingRow's starting index of 1 and the
                // later writes to setingList[0] both depend on this order.
                setingList.Add(advanceSetting);
                //２番目以下はカメラ一覧リストの中の設定項目
                if (newRegistDevice.Nodes.Count > 0)
                {
                    // A node with children, such as a recorder, contributes one row per child and
                    // not its own view model. Children whose AdvancedViewModel is null add no row.
                    // A childless node contributes its own view model instead.
                    foreach (AdvancedSettingTreeNodeViewModel tmpAdvancedSetting in newRegistDevice.Nodes)
                    {
                        if (tmpAdvancedSetting.AdvancedViewModel != null)
                        {
                            //二番目以下はCGIの取得と画像の表示を行わない
                            setingList.Add(tmpAdvancedSetting.AdvancedViewModel);
                        }
                    }
                }
                else
                {
                    if (newRegistDevice.AdvancedViewModel != null)
                    {
                        setingList.Add(newRegistDevice.AdvancedViewModel);
                    }
                }

                #region Recorder Configuration
                // Selecting a camera under a recorder resolves target to the recorder, so the
                // recorder's schedule and catalog name drive the layout.
                var target = (newRegistDevice.Parent == null ? newRegistDevice : newRegistDevice.Parent);

                if (target != null && target.EquipmentType == EquipmentSettingType.Recorder && target.SchView != null)
                {
                    // When FailoverMode is 3, the schedule area is hidden and unbound even for a
                    // recorder that has a schedule view.
                    if (target.RecorderInfo != null && target.RecorderInfo.FailoverMode == 3)
                    {
                        ScheduleArea.Visibility = Visibility.Collapsed;
                        ScheduleArea.DataContext = null;
                    }
                    else
                    {
                        ScheduleArea.Visibility = Visibility.Visible;
                        ScheduleArea.DataContext = target.SchView;
                    }
                    // The table is chosen by a plain substring test for "NX" in the catalog name,
                    // which is a different test from the NxSeriesCommon.IsNxSeries calls used for
                    // the secure toggle below.
                    if (target.RecorderInfo.CatalogName.Contains("NX"))
                    {
                        RecordingTable.Visibility = Visibility.Collapsed;
                        NXRecordingTable.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        RecordingTable.Visibility = Visibility.Visible;
                        NXRecordingTable.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    ScheduleArea.Visibility = Visibility.Collapsed;
                    ScheduleArea.DataContext = null;
                }
                #endregion

                #region MOR Setting & Learning Time Column
                // "&&" binds tighter than "||", so this reads (target set and catalog is NX200,
                // NX300 or NX100) OR MOR option missing. Either case hides all four MOR columns.
                if (target != null && (target.RecorderInfo.CatalogName == "NX200" || target.RecorderInfo.CatalogName == "NX300" || target.RecorderInfo.CatalogName == "NX100") || !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MOR))
                {
                    MorColomn.Visibility = Visibility.Collapsed;
                    MorSettingColomn.Visibility = Visibility.Collapsed;
                    MorInitColomn.Visibility = Visibility.Collapsed;
                    MorNormalColomn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Reaching this branch means the MOR option is present, so this test always
                    // passes here and the four columns are made visible.
                    if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.MOR))
                    {
                        MorColomn.Visibility = Visibility.Visible;
                        MorSettingColomn.Visibility = Visibility.Visible;
                        MorInitColomn.Visibility = Visibility.Visible;
                        MorNormalColomn.Visibility = Visibility.Visible;
                    }

                    // A learning time of 0 hides the init and normal columns again, leaving only
                    // the MOR and MOR setting columns visible.
                    if (PCMORComponent.Instance.PCMORLearningTimefromSettingSoftware == 0)
                    {
                        MorInitColomn.Visibility = Visibility.Collapsed;
                        MorNormalColomn.Visibility = Visibility.Collapsed;
                    }
                }
                #endregion

                #region  Set Live disable
                // The negated condition holds only when target is a recorder with InterNetMode
                // true. Every child row gets LiveIsEnabled 0, and so does the master row, which is
                // reassigned once per child. A recorder with no children leaves the master row
                // untouched.
                if (!(target == null || target.EquipmentType != EquipmentSettingType.Recorder || !target.InterNetMode))
                {
                    foreach (var tmpRegistDevice in target.Nodes)
                    {
                        tmpRegistDevice.AdvancedViewModel.LiveIsEnabled = 0;
                        setingList[0].LiveIsEnabled = 0;
                    }
                }
                #endregion

                #region Set Kandy enable

                // For a recorder, children with Live == 1 lose their authentication choices and
                // get AuthenticationIsEnabled 0. Other children are not reset to 1 here. A
                // non-recorder target has its own row set to 1.
                if (target != null)
                {
                    if (target.EquipmentType == EquipmentSettingType.Recorder)
                    {
                        foreach (var tmpRegistDevice in target.Nodes)
                        {
                            if (tmpRegistDevice.AdvancedViewModel.Live == 1)
                            {
                                tmpRegistDevice.AdvancedViewModel.AuthenticationItem = null;
                                tmpRegistDevice.AdvancedViewModel.AuthenticationIsEnabled = 0;
                            }
                        }
                    }
                    else
                    {
                        target.AdvancedViewModel.AuthenticationIsEnabled = 1;
                    }
                }
                #endregion

                #region Secure Started
                // Uses the selected node's own RecorderInfo when it has one, otherwise the
                // parent's. If neither is available, the secure toggle and schedule controls keep
                // their state from the previous selection.
                if (newRegistDevice.RecorderInfo != null)
                {
                    // The secure toggle and its label appear only for NX-series catalogs with
                    // IsSecureActivate set. IsChecked is written only when it differs from the
                    // node's IsSecure.
                    if (NxSeriesCommon.IsNxSeries(newRegistDevice.RecorderInfo.CatalogName) && newRegistDevice.IsSecureActivate)
                    {
                        SecureShButton.Visibility = Visibility.Visible;
                        SecureTextBlock.Visibility = Visibility.Visible;
                        if (SecureShButton.IsChecked != newRegistDevice.IsSecure)
                        {
                            SecureShButton.IsChecked = newRegistDevice.IsSecure;
                        }
                    }
                    else
                    {
                        SecureShButton.Visibility = Visibility.Collapsed;
                        SecureTextBlock.Visibility = Visibility.Collapsed;
                    }

                    // IsScheInput drives the enabled state of the day and time inputs and of the
                    // table that matches the series. The controls of the other table are not
                    // touched, and that table is hidden above.
                    if (newRegistDevice.SchView != null)
                    {
                        if (!newRegistDevice.SchView.IsScheInput)
                        {
                            ChangeRecDayEnable(false);
                            ChangeRecTimeEnable(false);

                            if (NxSeriesCommon.IsNxSeries(newRegistDevice.RecorderInfo.CatalogName))
                            {
                                ChangeNXRecEnable(false);
                            }
                            else
                            {
                                ChangeSchRecEnable(false);
                                ChangeEventRecEnable(false);
                            }
                        }
                        else
                        {
                            ChangeRecDayEnable(true);
                            ChangeRecTimeEnable(true);

                            if (NxSeriesCommon.IsNxSeries(newRegistDevice.RecorderInfo.CatalogName))
                            {
                                ChangeNXRecEnable(true);
                            }
                            else
                            {
                                ChangeSchRecEnable(true);
                                ChangeEventRecEnable(true);
                            }
                        }
                    }
                }
                else
                {
                    // This is the same logic as the branch above, applied to the parent recorder
                    // when a child node without RecorderInfo is selected.
                    if (newRegistDevice.Parent != null)
                    {
                        if (NxSeriesCommon.IsNxSeries(newRegistDevice.Parent.RecorderInfo.CatalogName) && newRegistDevice.Parent.IsSecureActivate)
                        {
                            SecureShButton.Visibility = Visibility.Visible;
                            SecureTextBlock.Visibility = Visibility.Visible;
                            if (SecureShButton.IsChecked != newRegistDevice.Parent.IsSecure)
                            {
                                SecureShButton.IsChecked = newRegistDevice.Parent.IsSecure;
                            }
                        }
                        else
                        {
                            SecureShButton.Visibility = Visibility.Collapsed;
                            SecureTextBlock.Visibility = Visibility.Collapsed;
                        }

                        if (newRegistDevice.Parent.SchView != null)
                        {
                            if (!newRegistDevice.Parent.SchView.IsScheInput)
                            {
                                ChangeRecDayEnable(false);
                                ChangeRecTimeEnable(false);

                                if (NxSeriesCommon.IsNxSeries(newRegistDevice.Parent.RecorderInfo.CatalogName))
                                {
                                    ChangeNXRecEnable(false);
                                }
                                else
                                {
                                    ChangeSchRecEnable(false);
                                    ChangeEventRecEnable(false);
                                }
                            }
                            else
                            {
                                ChangeRecDayEnable(true);
                                ChangeRecTimeEnable(true);

                                if (NxSeriesCommon.IsNxSeries(newRegistDevice.Parent.RecorderInfo.CatalogName))
                                {
                                    ChangeNXRecEnable(true);
                                }
                                else
                                {
                                    ChangeSchRecEnable(true);
                                    ChangeEventRecEnable(true);
                                }
                            }
                        }
                    }
                }
                #endregion

                // Assigning ItemsSource triggers row generation, which in turn runs
                // DataGridEquipmentList_LoadingRow for the new rows.
                DataGridEquipmentList.ItemsSource = setingList;

                // Called after ItemsSource and ScheduleArea visibility are set, because
                // SetTotalBitrate reads the new rows and returns early when the schedule area is
                // not visible.
                SetTotalBitrate();

                #region  VSeriesとSmartCoding選択
                // Walks every row, including the master row. Rows with a null SearchModelName are
                // skipped entirely.
                foreach (AdvancedSettingViewModel _itemSource in DataGridEquipmentList.ItemsSource)
                {
                    if (_itemSource.SearchModelName == null)
                    {
                        continue;
                    }

                    //ライブ画像表示対象外モデル
                    if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(_itemSource.SearchModelName))
                    {
                        // For V-series models, the row is enabled through VSeriesDisabled and its
                        // live-image option lists are cleared. The SmartCodingItem set to null
                        // here is rebuilt or cleared again just below, so its final value depends
                        // only on the compression check.
                        _itemSource.VSeriesDisabled = false;
                        _itemSource.JpegResolutionItem = null;
                        _itemSource.GetJpegImageUpdateSpeedItem = null;
                        _itemSource.InterNetModeItem = null;
                        _itemSource.SSLItem = null;
                        _itemSource.AutoTrackingItem = null;
                        _itemSource.MikamiItem = null;
                        _itemSource.LinkedCameraItem = null;
                        _itemSource.AVTimingCorrectionItem = null;
                        _itemSource.SmartCodingItem = null;
                    }

                    //H.264または推奨　　JPEG
                    if (_itemSource.CompressionTechnology == 5 && _itemSource.StreamingMode1 == 1)
                    {
                        // When CompressionTechnology is 5 and StreamingMode1 is 1, a two-row
                        // Text/Value table with values 0 and 1 becomes the smart coding choice
                        // list.
                        _itemSource.SmartCodingItem = new System.Data.DataTable();
                        _itemSource.SmartCodingItem.Columns.Add("Text", typeof(string));
                        _itemSource.SmartCodingItem.Columns.Add("Value", typeof(int));
                        _itemSource.SmartCodingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0048, 0);
                        _itemSource.SmartCodingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0049, 1);

                        // Reassigning SmartCoding to itself runs its setter again after the choice
                        // table has been replaced.
                        _itemSource.SmartCoding = _itemSource.SmartCoding;
                    }
                    else
                    {
                        // Every other combination leaves the row with no smart coding choices.
                        _itemSource.SmartCodingItem = null;
                    }

                    //Multisensor Support
                    if (MultiSensorCameraCommon.IsMultiSensorCamera(_itemSource.SearchModelName))
                    {
                        // MultiSensorDisabled is only ever set to false here. Rows for other
                        // models keep whatever value they already had.
                        _itemSource.MultiSensorDisabled = false;
                    }
                }
                #endregion
            }
        }

        #region Recording Schedule
        // IP5172565 2013/04/25 Add Start
        private void ChangeEventRecEnable(bool enable)
        {
            // Toggles the start and end hour/minute combos of the three event recording periods in
            // the non-NX recording table.
            cmbEventRec1StartHour.IsEnabled = enable;
            cmbEventRec1StartMinute.IsEnabled = enable;
            cmbEventRec1EndHour.IsEnabled = enable;
            cmbEventRec1EndMinute.IsEnabled = enable;
            cmbEventRec2StartHour.IsEnabled = enable;
            cmbEventRec2StartMinute.IsEnabled = enable;
            cmbEventRec2EndHour.IsEnabled = enable;
            cmbEventRec2EndMinute.IsEnabled = enable;
            cmbEventRec3StartHour.IsEnabled = enable;
            cmbEventRec3StartMinute.IsEnabled = enable;
            cmbEventRec3EndHour.IsEnabled = enable;
            cmbEventRec3EndMinute.IsEnabled = enable;
        }

        /// <summary>
        /// 有効・無効を切り替える
        /// </summary>
        /// <param name="enable"></param>
        private void ChangeSchRecEnable(bool enable)
        {
            // Toggles the start and end hour/minute combos of the three scheduled recording
            // periods in the non-NX table.
            cmbSchRec1StartHour.IsEnabled = enable;
            cmbSchRec1StartMinute.IsEnabled = enable;
            cmbSchRec1EndHour.IsEnabled = enable;
            cmbSchRec1EndMinute.IsEnabled = enable;
            cmbSchRec2StartHour.IsEnabled = enable;
            cmbSchRec2StartMinute.IsEnabled = enable;
            cmbSchRec2EndHour.IsEnabled = enable;
            cmbSchRec2EndMinute.IsEnabled = enable;
            cmbSchRec3StartHour.IsEnabled = enable;
            cmbSchRec3StartMinute.IsEnabled = enable;
            cmbSchRec3EndHour.IsEnabled = enable;
            cmbSchRec3EndMinute.IsEnabled = enable;
        }

        private void ChangeNXRecEnable(bool enable)
        {
            // The NX table has its own set of combos: three scheduled periods, three event
            // periods, and six pairs of schedule/event flag combos.
            cmb2SchRec1StartHour.IsEnabled = enable;
            cmb2SchRec1StartMinute.IsEnabled = enable;
            cmb2SchRec1EndHour.IsEnabled = enable;
            cmb2SchRec1EndMinute.IsEnabled = enable;
            cmb2SchRec2StartHour.IsEnabled = enable;
            cmb2SchRec2StartMinute.IsEnabled = enable;
            cmb2SchRec2EndHour.IsEnabled = enable;
            cmb2SchRec2EndMinute.IsEnabled = enable;
            cmb2SchRec3StartHour.IsEnabled = enable;
            cmb2SchRec3StartMinute.IsEnabled = enable;
            cmb2SchRec3EndHour.IsEnabled = enable;
            cmb2SchRec3EndMinute.IsEnabled = enable;

            cmb2EventRec1StartHour.IsEnabled = enable;
            cmb2EventRec1StartMinute.IsEnabled = enable;
            cmb2EventRec1EndHour.IsEnabled = enable;
            cmb2EventRec1EndMinute.IsEnabled = enable;
            cmb2EventRec2StartHour.IsEnabled = enable;
            cmb2EventRec2StartMinute.IsEnabled = enable;
            cmb2EventRec2EndHour.IsEnabled = enable;
            cmb2EventRec2EndMinute.IsEnabled = enable;
            cmb2EventRec3StartHour.IsEnabled = enable;
            cmb2EventRec3StartMinute.IsEnabled = enable;
            cmb2EventRec3EndHour.IsEnabled = enable;
            cmb2EventRec3EndMinute.IsEnabled = enable;

            // The six schedule/event flag pairs are switched together with the period combos.
            cmb2SchRec1Flag.IsEnabled = enable;
            cmb2EvtRec1Flag.IsEnabled = enable;
            cmb2SchRec2Flag.IsEnabled = enable;
            cmb2EvtRec2Flag.IsEnabled = enable;
            cmb2SchRec3Flag.IsEnabled = enable;
            cmb2EvtRec3Flag.IsEnabled = enable;
            cmb2SchRec4Flag.IsEnabled = enable;
            cmb2EvtRec4Flag.IsEnabled = enable;
            cmb2SchRec5Flag.IsEnabled = enable;
            cmb2EvtRec5Flag.IsEnabled = enable;
            cmb2SchRec6Flag.IsEnabled = enable;
            cmb2EvtRec6Flag.IsEnabled = enable;
        }

        /// <summary>
        /// 有効・無効を切り替える
        /// </summary>
        /// <param name="enable"></param>
        private void ChangeRecDayEnable(bool enable)
        {
            // The weekday checkboxes are shared by both tables and are switched regardless of
            // series.
            chkRecMonday.IsEnabled = enable;
            chkRecTuesday.IsEnabled = enable;
            chkRecWednesday.IsEnabled = enable;
            chkRecThursday.IsEnabled = enable;
            chkRecFriday.IsEnabled = enable;
            chkRecSaturday.IsEnabled = enable;
            chkRecSunday.IsEnabled = enable;
        }
        // IP5172565 2013/04/25 Add End

        /// <summary>
        /// 有効・無効を切り替える
        /// </summary>
        /// <param name="enable"></param>
        private void ChangeRecTimeEnable(bool enable)
        {
            // The event recording time and pre-recording time combos are also shared by both
            // tables.
            cmbEvtRecTime.IsEnabled = enable;
            cmbPreRecTime.IsEnabled = enable;
        }
        #endregion

        /// <summary>
        /// Sums the estimated bitrate of every non-master row into TotalBitRate. If the schedule
        /// area is hidden or no items are bound, it returns early and the text keeps its previous
        /// value. Example: two cameras whose lookups yield 2048 and 1024 display "3072". A long is
        /// used for the running sum.
        /// </summary>
        private void SetTotalBitrate()
        {
            if (ScheduleArea.Visibility != Visibility.Visible)
            {
                return;
            }

            if (DataGridEquipmentList.ItemsSource == null)
            {
                return;
            }

            long intTotBitrate = 0;

            foreach (AdvancedSettingViewModel _itemSource in DataGridEquipmentList.ItemsSource)
            {
                if (_itemSource.IsMaster == false)
                {
                    int intWidth = 0;
                    int intHeight = 0;
                    CameraSettingManager _manager = CameraSettingManager.Instance;
                    // An unknown resolution ID leaves width and height at 0, and those zeros are
                    // still passed to the bitrate lookup.
                    resolution res = _manager.GetResolutionByID(_itemSource.Stream1Resolution);
                    if (res != null)
                    {
                        intWidth = res.width;
                        intHeight = res.height;
                    }
                    // If the rate value is not found, the row adds nothing to the total.
                    rate r = _manager.GetRateByVal(_itemSource.Rate);
                    if (r != null)
                    {
                        // The bitrate is looked up by model, compression, frame size, quality,
                        // rate ID and smart coding. A null result is skipped, not counted as zero
                        // error.
                        bitratelistitem bitrateItem = _manager.GetBitRate(_itemSource.SearchModelName, _itemSource.CompressionTechnology, intWidth, intHeight, _itemSource.ImageQuality, r.id, _itemSource.SmartCoding);
                        if (bitrateItem != null)
                        {
                            intTotBitrate += bitrateItem.value;
                        }
                    }
                }
            }

            TotalBitRate.Text = intTotBitrate.ToString();
        }

        /// <summary>
        /// Nextボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextBtn_Click(object sender, RoutedEventArgs e)
        {
            // The schedule is validated before anything else. On failure nothing is computed and
            // no CGI is built.
            if (!DeviceSettingAssistant.CheckSchedule(ScheduleArea.DataContext as ScheduleViewModel))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_SETTING_ERROR, MessageBoxButton.OK);
                return;
            }

            #region SmartCodingが変更されたかを取得
            // Compares each node's stored smart coding value in _smartCodingDic with its current
            // SmartCoding. Only a change to 1 sets the flag, and changes to any other value are
            // passed over. The inner break leaves only the child loop, and the check at the top of
            // the outer loop then ends the scan.
            bool bSmartCodingChanged = false;
            foreach (AdvancedSettingTreeNodeViewModel _nodeTree in RegistTree.ItemsSource)
            {
                if (bSmartCodingChanged)
                {
                    break;
                }
                if (_nodeTree.Nodes.Count > 0)
                {
                    foreach (AdvancedSettingTreeNodeViewModel _node in _nodeTree.Nodes)
                    {
                        if (_node.AdvancedViewModel != null)
                        {
                            if (_smartCodingDic[_node.NodeID] != _node.AdvancedViewModel.SmartCoding)
                            {
                                if (_node.AdvancedViewModel.SmartCoding == 1)
                                {
                                    bSmartCodingChanged = true;
                                    break;
                                }
                                continue;
                            }
                        }
                    }
                    // After a recorder's children are scanned, control moves to the next root
                    // node, where the flag is checked first.
                    continue;
                }
                else
                {
                    if (_nodeTree.AdvancedViewModel != null)
                    {
                        if (_smartCodingDic[_nodeTree.NodeID] != _nodeTree.AdvancedViewModel.SmartCoding)
                        {
                            if (_nodeTree.AdvancedViewModel.SmartCoding == 1)
                            {
                                bSmartCodingChanged = true;
                                break;
                            }
                            continue;
                        }
                    }
                }
            }

            // The smart coding notice is informational only. After it is dismissed, processing
            // continues.
            if (bSmartCodingChanged)
            {
                Window parentWindow = Window.GetWindow(this);
                new ASMMessageBox(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0056, SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0057, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, parentWindow).ShowDialog();
            }
            #endregion

            #region 選択されたシステムのデバイスリスト取得
            // Collapses _registEquipmentList by NodeID, keeping the first node for each ID.
            Dictionary<int, AdvancedSettingTreeNodeViewModel> tmpSelectedRegistDevice = new Dictionary<int, AdvancedSettingTreeNodeViewModel>();
            foreach (AdvancedSettingTreeNodeViewModel selectNode in _registEquipmentList)
            {
                if (!tmpSelectedRegistDevice.ContainsKey(selectNode.NodeID))
                {
                    tmpSelectedRegistDevice.Add(selectNode.NodeID, selectNode);
                }
            }

            // Indexes the tree's root nodes by NodeID, keeping the first node for each ID.
            Dictionary<int, AdvancedSettingTreeNodeViewModel> allDeviceAdvancedDictionary = new Dictionary<int, AdvancedSettingTreeNodeViewModel>();
            foreach (AdvancedSettingTreeNodeViewModel selectNode in RegistTree.ItemsSource)
            {
                if (!allDeviceAdvancedDictionary.ContainsKey(selectNode.NodeID))
                {
                    allDeviceAdvancedDictionary.Add(selectNode.NodeID, selectNode);
                }
            }

            // For each selected ID, the tree's node instance is used, since it holds the edits
            // made on this screen. The node from the selection list is used only when the tree has
            // no node with that ID.
            List<AdvancedSettingTreeNodeViewModel> _staticDeviceAdvancedList = new List<AdvancedSettingTreeNodeViewModel>();
            foreach (var _advancedViewModelDic in tmpSelectedRegistDevice)
            {
                if (allDeviceAdvancedDictionary.ContainsKey(_advancedViewModelDic.Key))
                {
                    _staticDeviceAdvancedList.Add(allDeviceAdvancedDictionary[_advancedViewModelDic.Key]);
                }
                else
                {
                    _staticDeviceAdvancedList.Add(_advancedViewModelDic.Value);
                }
            }
            #endregion
            //自分のIPアドレス、カメラと同じネットワークアドレスのIPを取得しておく

            #region カメラのCGI取得
            IPAddress[] allIPWithSubject = Dns.GetHostAddresses(Dns.GetHostName());
            // The local host's addresses are resolved once, before the loop, and reused for every
            // non-recorder device.
            foreach (var tmpRegistDevice in _staticDeviceAdvancedList)
            {
                // Each recorder child gets its CGI list from its own view model, the recorder's
                // IpAddress and the child's encoder channel ID.
                if (tmpRegistDevice.EquipmentType == EquipmentSettingType.Recorder)
                {
                    foreach (var tmpRegistDevice1 in tmpRegistDevice.Nodes)
                    {
                        if (tmpRegistDevice1.AdvancedViewModel != null)
                        {
                            tmpRegistDevice1.Cgis = DeviceSettingAssistant.GetCameraCgiList(tmpRegistDevice1.AdvancedViewModel, tmpRegistDevice.IpAddress, tmpRegistDevice1.CamModel.EncChannelId);
                        }
                    }
                }
                else
                {
                    if (tmpRegistDevice.AdvancedViewModel != null)
                    {
                        string myIP = string.Empty;
                        string network = tmpRegistDevice.IpAddress.Remove(tmpRegistDevice.IpAddress.IndexOf(".") + 1); // deviceのネットワークアドレス
                        // The first local IPv4 address that starts with that prefix becomes myIP.
                        // If none matches, myIP keeps its initial value.
                        foreach (IPAddress ip in allIPWithSubject)
                        {
                            if (ip.AddressFamily == AddressFamily.InterNetwork)
                            {
                                string tmpIP = ip.ToString();
                                if (tmpIP.StartsWith(network))
                                {
                                    myIP = tmpIP;
                                    break;
                                }
                            }
                        }
                        // Non-recorder devices are queried with the chosen local address and
                        // channel -1.
                        tmpRegistDevice.Cgis = DeviceSettingAssistant.GetCameraCgiList(tmpRegistDevice.AdvancedViewModel, myIP, -1);
                        if (tmpRegistDevice.Nodes.Count >= 1)
                        {
                            // A device with child nodes has its own CGI list split into
                            // per-channel lists for those children.
                            DeviceSettingAssistant.CreateCgiListForEachChannel(tmpRegistDevice.EquipmentType, tmpRegistDevice.Nodes, tmpRegistDevice.Cgis);
                        }
                    }
                }
            }
            #endregion

            // The prepared device list and _recorderPropertieDic go to the registered delegate. If
            // no delegate is set, the built CGI lists stay on the nodes and nothing further
            // happens.
            _delegateGoToSendConfigDisplay?.Invoke(_staticDeviceAdvancedList, _recorderPropertieDic);
        }
    }
}
