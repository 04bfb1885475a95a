/*
 * Groups the operation view's menu toggles, download-button enabling and the rebuild of live-view
 * stream frames after the live IP side is revived. Menu handlers turn check states into numeric
 * flags and send them through `_liveIP_Assist.WcfCtl`. The download checks build start and end
 * times from date pickers and hour/minute/second combo boxes, then require a checked camera before
 * enabling `DownloadBtn`. `ResetLiveIpForOpe` builds one action that resends settings held in
 * `_commonData`, rebuilds a 64-entry area list and pushes it, then passes that action to
 * `WcfCtl.SetAction` rather than running it here. Most state is shared through `_commonData`,
 * which the reset both reads and overwrites.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.ExceptionServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Timer;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.ASMWpfLibrary.TimeLineControl;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.LogicMain;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    ///-----------------------------------------------------------------------
    /// <summary>
    ///     LiveMonitor コンテンツ（View）クラス</summary>
    ///-----------------------------------------------------------------------
    public partial class OperationContent : System.Windows.Controls.Border, IDisposable
    {
        #region メニュー
        /// <summary>
        /// マイク設定コントロールの表示切替.
        /// </summary>
        /// <param name="enable">true表示、false非表示</param>
        public void MicSetupControlEnable(bool enable)
        {
            // The body is queued on the UI thread with BeginInvoke, so the method returns before
            // any visibility changes, and the captured `enable` can still be overridden inside the
            // lambda.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                // While a MOR state change is running, the request is dropped rather than
                // deferred, so the controls keep whatever visibility they had.
                if (_commonData._morStateExec)
                {
                    APLog.Print("MainForm", APLog.LogLevel.DEBUG, "MicSetupControlEnable() MOR state change.");
                    return;
                }

                // The "extractionAudio" permission check wins over the caller: without it the
                // microphone controls are hidden even when true was passed in.
                bool extAudioCmdAvailable = FW.Account.PermissionController.Instance.QueryCommandCategory("extractionAudio");
                if (!extAudioCmdAvailable)
                {
                    enable = false;
                }
                APLog.Print("MainForm", APLog.LogLevel.DEBUG, "MicSetupControlEnable() enable = " + enable);


                // Hidden, not Collapsed, is used, so the controls keep their layout space when
                // they are not shown.
                if (enable)
                {
                    MicSetGrid.Visibility = Visibility.Visible;
                    MicSetupButton.Visibility = Visibility.Visible;
                    MicSetupTextBlock.Visibility = Visibility.Visible;
                }
                else
                {
                    MicSetGrid.Visibility = Visibility.Hidden;
                    MicSetupButton.Visibility = Visibility.Hidden;
                    MicSetupTextBlock.Visibility = Visibility.Hidden;
                }

                // The timeline's setup button follows the same final value, including the
                // permission override.
                TimeLine.SetBtnSetupGridAVisible(enable);
            }));
        }
        #endregion


        #region メニュー処理
        /// <summary>
        /// Sends AVMD flag 1 when the menu is checked and 0 when it is cleared.
        /// </summary>
        private void mnuAvmdFrame_CheckedChanged()
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "LiveMainForm.mnuAvmdFrame_CheckedChanged");
            if (_mnuAvmdFrame_Checked == true)
            {
                _liveIP_Assist.WcfCtl.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD, 1);
            }
            else
            {
                _liveIP_Assist.WcfCtl.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD, 0);
            }
        }

        /// <summary>
        /// Same as the handler above but sends 2. Both handlers clear with 0, so unchecking either
        /// one sends 0 whatever the other menu's state is.
        /// </summary>
        private void mnuAvmdFrame2_CheckedChanged()
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "LiveMainForm.mnuAvmdFrame2_CheckedChanged");
            if (_mnuAvmdFrame2_Checked == true)
            {
                _liveIP_Assist.WcfCtl.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD, 2);
            }
            else
            {
                _liveIP_Assist.WcfCtl.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD, 0);
            }
        }

        /// <summary>
        /// Sends the AVMD_LOCUS flag as 1 when checked and 0 when cleared.
        /// </summary>
        private void mnuAvmdTraceLine_CheckedChanged()
        {
            APLog.Print("TRACE", APLog.LogLevel.DEBUG, "LiveMainForm.mnuAvmdTraceLine_CheckedChanged");
            SvMoniCheckNtyData moniCheckNtyData = new SvMoniCheckNtyData();
            if (_mnuAvmdTraceLine_Checked == true)
            {
                _liveIP_Assist.WcfCtl.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD_LOCUS, 1);
            }
            else
            {
                _liveIP_Assist.WcfCtl.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD_LOCUS, 0);
            }

        }
        #endregion

        #region イメージArea制御
        /// <summary>
        ///     選択Area全部をストップする </summary>
        public void StopImageArea()
        {
            // Delegates to the display control, which clears every image area.
            _displayControl.ClearImageArea();
        }
        #endregion

        #region ダウンロード関連

        /// <summary>
        ///     ダウンロードボタンの活性可否を切り替えます。 </summary>
        /// <param name="value">設定する状態。</param>
        public void SetDownloadEnabled(bool value)
        {
            // As shown in this file, IsDownloadingForm always returns false, so the check below
            // always runs.
            if (IsDownloadingForm())
            {
                return;
            }

            // A null SelectedDate, a null combo selection or a non-numeric value makes the check
            // throw. In that case DownloadBtn keeps its previous state.
            try
            {
                CheckDownloadCondition();
            }
            catch
            {
                // もう既にUnloadされた場合は例外が発生するが見ないことにする。
            }
        }

        /// <summary>
        ///     ダウンロードボタンの活性可否をチェックします </summary>
        private void CheckDownloadCondition()
        {
            //ダウンロード開始日時
            DateTime DLStartDate = DLStartDatePicker.SelectedDate.Value;
            // The combo values are added to the picked date. For example, a picked date with hour
            // 13, minute 5 and second 30 becomes 13:05:30 on that day.
            DLStartDate = DLStartDate.AddHours(int.Parse(DLStartHourComboBox.SelectedValue.ToString()));
            DLStartDate = DLStartDate.AddMinutes(int.Parse(DLStartMinComboBox.SelectedValue.ToString()));
            DLStartDate = DLStartDate.AddSeconds(int.Parse(DLStartSecComboBox.SelectedValue.ToString()));
            //ダウンロード終了日時
            DateTime DLEndDate = DLEndDatePicker.SelectedDate.Value;
            DLEndDate = DLEndDate.AddHours(int.Parse(DLEndHourComboBox.SelectedValue.ToString()));
            DLEndDate = DLEndDate.AddMinutes(int.Parse(DLEndMinComboBox.SelectedValue.ToString()));
            DLEndDate = DLEndDate.AddSeconds(int.Parse(DLEndSecComboBox.SelectedValue.ToString()));

            // Only top-level tree items are tested here, unlike DLButtonIsValidCheck, which
            // searches into child items for a real camera.
            bool IsCheaked = false;

            // Every item in ItemsSource is cast to CheckTreeViewModel. Only an IsChecked value of
            // true counts as checked.
            foreach (CheckTreeViewModel vi in DownloadTreeView.ItemsSource)
            {
                if (vi.IsChecked == true)
                {
                    IsCheaked = true;
                    break;
                }
            }

            if (IsCheaked)
            {
                // The start time must be strictly earlier than the end time; equal times disable
                // the button.
                if (DLStartDate < DLEndDate)
                {
                    DownloadBtn.IsEnabled = true;
                }
                else
                {
                    DownloadBtn.IsEnabled = false;
                }
            }
            else
            {
                DownloadBtn.IsEnabled = false;
            }

        }

        /// <summary>
        ///     ダウンロードコンボボックス変更イベント </summary>
        /// <param name="sender">sender（使用しない）</param>
        /// <param name="e">EventArgs</param>
        private void DLComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike SetDownloadEnabled, this handler has no try/catch, so a parse or null error
            // during a selection change propagates.
            if (DLButtonIsValidCheck())
            {
                DownloadBtn.IsEnabled = true;
            }
            else
            {
                DownloadBtn.IsEnabled = false;
            }
        }
        /// <summary>
        /// ダウンロードボタンの可否チェック
        /// </summary>
        /// <returns></returns>
        private bool DLButtonIsValidCheck()
        {
            // The recursive search means a checked group counts only if it leads to a checked item
            // with a nonzero ID.
            bool isValidsreach = false;
            foreach (CheckTreeViewModel vi in DownloadTreeView.ItemsSource)
            {
                if (SreachDownloadCamera(vi) == true)
                {
                    isValidsreach = true;
                    break;
                }
            }
            //カメラが選択されていない場合
            if (isValidsreach == false)
            {
                return false;
            }

            //ダウンロード開始日時
            DateTime DLStartDate = DLStartDatePicker.SelectedDate.Value;
            DLStartDate = DLStartDate.AddHours(int.Parse(DLStartHourComboBox.SelectedValue.ToString()));
            DLStartDate = DLStartDate.AddMinutes(int.Parse(DLStartMinComboBox.SelectedValue.ToString()));
            DLStartDate = DLStartDate.AddSeconds(int.Parse(DLStartSecComboBox.SelectedValue.ToString()));
            //ダウンロード終了日時
            DateTime DLEndDate = DLEndDatePicker.SelectedDate.Value;
            DLEndDate = DLEndDate.AddHours(int.Parse(DLEndHourComboBox.SelectedValue.ToString()));
            DLEndDate = DLEndDate.AddMinutes(int.Parse(DLEndMinComboBox.SelectedValue.ToString()));
            DLEndDate = DLEndDate.AddSeconds(int.Parse(DLEndSecComboBox.SelectedValue.ToString()));

            // Equal times are rejected. For example, a start of 10:00:00 and an end of 10:00:00
            // returns false.
            if (DLStartDate >= DLEndDate)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ダウンロード時のカメラ選択確認
        /// </summary>
        /// <param name="i_vi"></param>
        /// <returns></returns>
        private static bool SreachDownloadCamera(CheckTreeViewModel i_vi)
        {
            // Returns false for any unchecked item, and the search does not descend into an
            // unchecked group.
            bool isValidsreach = false;

            if (i_vi.IsChecked == true)
            {
                // An item whose CameraID and EquipmentID are both 0 is treated as a group and
                // searched recursively. Any nonzero ID counts as a camera once it is checked.
                if (i_vi.CameraID == 0 && i_vi.EquipmentID == 0)
                {
                    foreach (CheckTreeViewModel cvi in i_vi.Items)
                    {
                        // The assignment inside the condition keeps the latest child result. For
                        // example, for children [unchecked, checked camera], the first gives
                        // false, the second gives true and the loop stops.
                        if ((isValidsreach = SreachDownloadCamera(cvi)) == true)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    isValidsreach = true;
                }
            }
            return isValidsreach;
        }

        #endregion ダウンロード関連

        #region POS機能
        /// <summary>
        /// POSメモ機能起動可能かチェック.
        /// </summary>
        public bool CheckPosNotesState()
        {
            // Logs the call and always returns true.
            APLog.Print("MainForm", APLog.LogLevel.INFO, "CheckPosNotesState()");
            return true;
        }
        #endregion

        #region その他メソッド
        /// <summary>
        /// Both download-state queries return the constant false.
        /// </summary>
        public bool IsDownloadingForm()
        {
            return false;
        }

        public bool IsDownloadingFormForPos()
        {
            return false;
        }

        /// <summary>
        /// タイマー再起動
        /// </summary>
        public void RebootChildControl()
        {
            // When the tab is not shown, the life-check timer is left untouched.
            if (!IsShown)
            {
                APLog.Print("DEBUG", APLog.LogLevel.DEBUG, "RebootChildControl Tab closed.");
                return;
            }

            try
            {
                APLog.Print("DEBUG", APLog.LogLevel.DEBUG, "RebootChildControl start");
                // The timer is stopped before it is rebooted. Any exception is logged at ERROR
                // level and not rethrown.
                _liveIpLifeCheckTimer.Stop();
                _liveIpLifeCheckTimer.Reboot();
            }
            catch (Exception e)
            {
                APLog.Print("ERROR", APLog.LogLevel.ERROR, "RebootChildControl " + e.ToString());
            }
        }

        /// <summary>
        /// タイマー停止
        /// </summary>
        private void TerminateChildControl()
        {
            // Stops and then terminates the life-check timer, logging rather than rethrowing any
            // failure.
            try
            {
                APLog.Print("DEBUG", APLog.LogLevel.DEBUG, "TerminateChildControl start");
                _liveIpLifeCheckTimer.Stop();
                _liveIpLifeCheckTimer.Terminate();
            }
            catch (Exception e)
            {
                APLog.Print("ERROR", APLog.LogLevel.ERROR, "TerminateChildControl " + e.ToString());
            }
        }
        #endregion

        #region ストリーム枠復旧

        /// <summary>
        /// リバイバール処理よりストリーム枠復旧
        /// </summary>
        public void ResetLiveIpForOpe(int maxScreen)
        {
            // The whole reset body is wrapped in one action so it can be handed to
            // WcfCtl.SetAction as a unit.
            Action resetAction = () =>
            {
                try
                {
                    // 配信IPが常にドラッグ中の判定をするためのマップを削除
                    DragDropMemoryMap.ClearMemoryMap();
                    // Turns area-image notification off before the settings are resent.
                    _liveIP_Assist.WcfCtl.AreaImageNty(false);

                    // streamFlg is always sent as 0. flgModeUI is 1 when the main-form panel is
                    // visible in the registry data, otherwise 0.
                    int streamFlg = 0;
                    int flgModeUI = 0;
                    if( RegistryAssistant.Instance.OpeData.MainFormPanelVisible )
                    {
                        flgModeUI = 1;
                    }
                    else
                    {
                        flgModeUI = 0;
                    }
                    _liveIP_Assist.WcfCtl.FlgDownloadNty(streamFlg, flgModeUI);
                    // Volume, AVMD frame, trace line and mute are resent from `_commonData`, so
                    // the live IP side matches the values the GUI holds.
                    _liveIP_Assist.WcfCtl.VolumeNty(SvVolumeNtyData.VolumeType.AUDIO, _commonData._volume);
                    _liveIP_Assist.WcfCtl.AvmdCheckNty(SvAvmdCheckNtyData.AvmdType.AVMD_FRAME, _commonData._avmdFrameValid);
                    _liveIP_Assist.WcfCtl.AvmdCheckNty(SvAvmdCheckNtyData.AvmdType.AVMD_LOCUS, _commonData._traceLineValid);
                    _liveIP_Assist.WcfCtl.ResetSelNty(SvResetSelNtyData.ResetType.MUTE, _commonData._mute);
                    //カメラ時刻表示メニューチェック状態
                    if (_commonData._cameraTimeDateIsChecked)
                    {
                        // `_imageInformation` is kept equal to the camera-time menu state before
                        // the same value is sent.
                        _commonData._imageInformation = true;
                        _liveIP_Assist.WcfCtl.CamDateChangeNty(true);
                    }
                    else
                    {
                        _commonData._imageInformation = false;
                        _liveIP_Assist.WcfCtl.CamDateChangeNty(false);
                    }

                    _liveIP_Assist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.FACEMATCHINF_DISPLAY, "0");

                    //配信IPに矩形の表示を通知　
                    _liveIP_Assist.WcfCtl.CroppingNty(SvCroppingNtyData.CroppingAreaType.ALL_TYPE, "0");
                    // Local rectangle display mode is restored from the registry after the
                    // cropping notification.
                    _displayControl.CroppingRectDisplayMode(RegistryAssistant.Instance.OpeData.CroppingRectDisplayMode);

                    _commonData._lastGroupID = 0;   //配信IPはグループ切替済み

                    // pcMorFlag copies `_pcMorCheckFlag`; both branches send the same notification
                    // type with that flag.
                    SvMorPcNtyData morPcNtyData = new SvMorPcNtyData();
                    if (_commonData._pcMorCheckFlag)
                    {
                        morPcNtyData.pcMorFlag = true;
                        _liveIP_Assist.WcfCtl.MorPcNty(SvMorPcNtyData.MorPcType.PC_MOR_SETTIMG, morPcNtyData);
                    }
                    else
                    {
                        morPcNtyData.pcMorFlag = false;
                        _liveIP_Assist.WcfCtl.MorPcNty(SvMorPcNtyData.MorPcType.PC_MOR_SETTIMG, morPcNtyData);
                    }

                    {
                        // Audio extraction is sent down and the face frame is reset before the
                        // event mode and audio icon are refreshed.
                        _liveIP_Assist.WcfCtl.ExtractionAudioNty(SvExtractionAudioNtyData.AudioType.EXTRACTION_AUDIO_DOWN, "");
                        ResetFaceFrame();
                    }
                    ResetEvMode();
                    _commonControl.SetExtractionAudioIconMode();
                    mnuExtractionAudioMode();

                    // If the current area mode needs more screens than maxScreen allows, the view
                    // is reinitialized. For example, a mode needing 16 screens with maxScreen 9
                    // triggers InitializeFromResetLiveIP.
                    if (this.displayControl.AreaModeToScreenCnt(_commonData._areaMode) > maxScreen)
                    {
                        this.InitializeFromResetLiveIP();
                    }

                    // Set to true when at least one area's equipment and camera both resolve in
                    // ASDB.
                    bool isSelectedCamera = false;

                    //プレビュータブ複数分割表示
                    List<ImageAreaInfoData> imageAreaInfoDataList = new List<ImageAreaInfoData>();
                    // In single-camera mode only entry 0 carries data. Its geometry comes from
                    // area 0 and its camera data from the selected area, and the other 63 entries
                    // are zeros.
                    if (_commonData._areaMode == AreaModeType.ONECAMERA)
                    {
                        //エリア情報取得2(ドラッグ中カメラ削除して最終選択情報を取得)
                        for (int index = 0; index < 64; index++)
                        {
                            ImageAreaInfoData areaInfo = new ImageAreaInfoData();

                            if (index == 0)
                            {
                                EquipmentModel equipmentModel = null;
                                CameraModel cameraModel = null;

                                // Both lookups must return 0 to count as found. Otherwise area 0's
                                // geometry and the selected area's image info are cleared in
                                // `_commonData` itself, not only in the copy sent.
                                if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(_commonData._areaInfo[_commonData._selectArea].imageInfo.equipmentID, ref equipmentModel) == 0 &&
                                    ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_commonData._areaInfo[_commonData._selectArea].imageInfo.cameraID, ref cameraModel) == 0)
                                {
                                    areaInfo.width = _commonData._areaInfo[0].width;
                                    areaInfo.height = _commonData._areaInfo[0].height;
                                    areaInfo.locationX = _commonData._areaInfo[0].locationX;
                                    areaInfo.locationY = _commonData._areaInfo[0].locationY;
                                    areaInfo.equipmentID = _commonData._areaInfo[_commonData._selectArea].imageInfo.equipmentID;
                                    areaInfo.cameraID = _commonData._areaInfo[_commonData._selectArea].imageInfo.cameraID;
                                    areaInfo.getTarget = _commonData._areaInfo[_commonData._selectArea].imageInfo.getTarget;
                                    areaInfo.type = _commonData._areaInfo[_commonData._selectArea].imageInfo.type;
                                    areaInfo.alarmMessage = _commonData._areaInfo[_commonData._selectArea].imageInfo.additionImageInfo.alarmMessage;
                                    isSelectedCamera = true;
                                }
                                else
                                {
                                    _commonData._areaInfo[0].width = 0;
                                    _commonData._areaInfo[0].height = 0;
                                    _commonData._areaInfo[0].locationX = 0;
                                    _commonData._areaInfo[0].locationY = 0;
                                    _commonData._areaInfo[_commonData._selectArea].imageInfo.equipmentID = 0;
                                    _commonData._areaInfo[_commonData._selectArea].imageInfo.cameraID = 0;
                                    _commonData._areaInfo[_commonData._selectArea].imageInfo.getTarget = 0;
                                    _commonData._areaInfo[_commonData._selectArea].imageInfo.type = string.Empty;
                                    _commonData._areaInfo[_commonData._selectArea].imageInfo.additionImageInfo.alarmMessage = string.Empty;
                                    areaInfo.width = _commonData._areaInfo[0].width;
                                    areaInfo.height = _commonData._areaInfo[0].height;
                                    areaInfo.locationX = _commonData._areaInfo[0].locationX;
                                    areaInfo.locationY = _commonData._areaInfo[0].locationY;
                                    areaInfo.equipmentID = 0;
                                    areaInfo.cameraID = 0;
                                    areaInfo.getTarget = 0;
                                    areaInfo.type = string.Empty;
                                    areaInfo.alarmMessage = string.Empty;
                                }
                                imageAreaInfoDataList.Add(areaInfo);
                            }
                            else
                            {
                                areaInfo.width = 0;
                                areaInfo.height = 0;
                                areaInfo.locationX = 0;
                                areaInfo.locationY = 0;
                                areaInfo.equipmentID = 0;
                                areaInfo.cameraID = 0;
                                areaInfo.getTarget = 0;
                                areaInfo.type = string.Empty;
                                areaInfo.alarmMessage = string.Empty;
                                imageAreaInfoDataList.Add(areaInfo);
                            }
                        }

                        // Reset only after entry 0 was built, because entry 0 reads `_selectArea`
                        // first.
                        _commonData._selectArea = 0;
                    }
                    else
                    {
                        //エリア情報取得(ドラッグ中カメラ削除して最終選択情報を取得)
                        for (int index = 0; index < 64; index++)
                        {
                            // In multi-area mode each of the 64 areas is validated on its own, so
                            // `_areaInfo` must have at least 64 entries.
                            ImageAreaInfoData areaInfo = new ImageAreaInfoData();

                            EquipmentModel equipmentModel = null;
                            CameraModel cameraModel = null;

                            if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(_commonData._areaInfo[index].imageInfo.equipmentID, ref equipmentModel) == 0 &&
                                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(_commonData._areaInfo[index].imageInfo.cameraID, ref cameraModel) == 0)
                            {
                                areaInfo.width = _commonData._areaInfo[index].width;
                                areaInfo.height = _commonData._areaInfo[index].height;
                                areaInfo.locationX = _commonData._areaInfo[index].locationX;
                                areaInfo.locationY = _commonData._areaInfo[index].locationY;
                                areaInfo.equipmentID = _commonData._areaInfo[index].imageInfo.equipmentID;
                                areaInfo.cameraID = _commonData._areaInfo[index].imageInfo.cameraID;
                                areaInfo.getTarget = _commonData._areaInfo[index].imageInfo.getTarget;
                                areaInfo.type = _commonData._areaInfo[index].imageInfo.type;
                                areaInfo.alarmMessage = _commonData._areaInfo[index].imageInfo.additionImageInfo.alarmMessage;
                                isSelectedCamera = true;
                            }
                            else
                            {
                                // A failed lookup clears that area in `_commonData` as well as in
                                // the list entry sent.
                                _commonData._areaInfo[index].width = 0;
                                _commonData._areaInfo[index].height = 0;
                                _commonData._areaInfo[index].locationX = 0;
                                _commonData._areaInfo[index].locationY = 0;
                                _commonData._areaInfo[index].imageInfo.equipmentID = 0;
                                _commonData._areaInfo[index].imageInfo.cameraID = 0;
                                _commonData._areaInfo[index].imageInfo.getTarget = 0;
                                _commonData._areaInfo[index].imageInfo.type = string.Empty;
                                _commonData._areaInfo[index].imageInfo.additionImageInfo.alarmMessage = string.Empty;
                                areaInfo.width = _commonData._areaInfo[index].width;
                                areaInfo.height = _commonData._areaInfo[index].height;
                                areaInfo.locationX = _commonData._areaInfo[index].locationX;
                                areaInfo.locationY = _commonData._areaInfo[index].locationY;
                                areaInfo.equipmentID = 0;
                                areaInfo.cameraID = 0;
                                areaInfo.getTarget = 0;
                                areaInfo.type = string.Empty;
                                areaInfo.alarmMessage = string.Empty;
                            }

                            imageAreaInfoDataList.Add(areaInfo);
                        }
                    }

                    // If no area resolved to a valid camera, playback is forced to STOP, which
                    // also skips the restart block below.
                    if (!isSelectedCamera)
                    {
                        //選択されていない場合は停止する
                        _commonData.PlayState = PlayStateType.STOP;
                    }

                    // The display is resized before the area list is sent.
                    _displayControl.liveMainFormIP_resize();

                    // AsmMutex.MutexMessage is held while the stop and image-info notifications
                    // are sent, and the finally block releases it even if a send throws.
                    AsmMutex.MutexMessage.WaitOne();
                    try
                    {

                    //表示エリア保持処理
                    SvImageInfoNtyData svImageInfoNtyData = new SvImageInfoNtyData();
                    // The snapshot sent uses the area mode, the possibly reset selected area and
                    // the 64-entry list.
                    svImageInfoNtyData.areaMode = (int)_commonData._areaMode;
                    svImageInfoNtyData.selectArea = _commonData._selectArea;
                    svImageInfoNtyData.area = imageAreaInfoDataList;
                    _liveIP_Assist.WcfCtl.StopAllAreaNty(0);
                    _liveIP_Assist.WcfCtl.ImageInfoNty(svImageInfoNtyData);

                    }
                    finally
                    {
                        AsmMutex.MutexMessage.ReleaseMutex();
                    }

                    //操作パネル表示時に配信IPに画像取得処理をとめる要求を送らない為
                    if (_commonData.PlayState != PlayStateType.STOP)
                    {
                        // Playback resumes only when not stopped: areas are stopped, the play time
                        // is resent, then every area restarts with PlayState as an integer.
                        SvPlayTimeNtyData svPlayTimeNtyData = new SvPlayTimeNtyData();
                        _liveIP_Assist.WcfCtl.StopAllAreaNty(0);
                        int sumeer = -1;
                        // sumeer is 1 only when a play time exists and is summer time, otherwise
                        // 0. When `_playTime` is null, PlayTimeNty is skipped but the restart is
                        // still sent.
                        if (_commonData._playTime != null && _commonData._playTime.Summertime)
                        {
                            sumeer = 1;
                        }
                        else
                        {
                            sumeer = 0;
                        }
                        if (_commonData._playTime != null)
                        {
                            _liveIP_Assist.WcfCtl.PlayTimeNty(_commonData._playTime.Gmt, _commonData._playTime.TimeZone, sumeer);
                        }
                        _liveIP_Assist.WcfCtl.RestartAllAreaNty((int)_commonData.PlayState);
                    }

                    // The area refresh is requested and the area-click handling reruns after all
                    // notifications.
                    _liveIP_Assist.WcfCtl.AreaRefleshNty(true);
                    imageArea_AreaClick();

                    if (_cu950Control.cu950ControllerEventManager != null)
                    {
                        //取り込み中のデータモードはマシンタイムをパネルが返すのを待つ
                        _cu950Control.cu950ControllerEventManager.DisposeDataMode = false;
                    }

                    // Showing the HDD panel is queued on the dispatcher, so it runs after this
                    // action returns.
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        DisplayPartialHddPanel();
                    }));
                }
                catch (Exception ex)
                {
                    // Any failure is logged with the ERROR tag at DEBUG level and the remaining
                    // steps are skipped, but notifications already sent stay in effect.
                    APLog.Print("ERROR", APLog.LogLevel.DEBUG, "WCFサービスでエラー発生。" + ex);
                    return;
                }
            };

            // The action is registered through WcfCtl.SetAction and is not invoked directly here.
            _liveIP_Assist.WcfCtl.SetAction(resetAction);
        }
    }
    #endregion
}
