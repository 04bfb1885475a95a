/*
 * Drives part of the operation tab: it relays a camera text response to the HDD control, turns
 * panels and menu items on or off, and restores a saved camera layout or playback position. The
 * panel rules weigh the equipment catalog name, the licensed options, the operator level and the
 * user's permissions. The shared `_commonData` carries the per-area camera info (64 slots), the
 * selected area, the area mode and the play state. The two restore methods read saved values from
 * `RegistryAssistant`, update `_commonData`, and then send WCF notifications in a fixed order.
 * `Dispose` releases the forms and controls this class holds and clears their references.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Class taking the responsibility of operation.
    /// </summary>
    public partial class OperationContent : System.Windows.Controls.Border, System.IDisposable
    {
        /// <summary>
        /// HTTP command listener; `Dispose(bool)` disposes it and clears the reference.
        /// </summary>
        private Lorvolin.Bus.Asx.FW.HttpCommandLib.HttpCommandListener _hclHttpCommand = null;
        /// <summary>
        /// Decoder form; `Dispose(bool)` disposes it and sets it to null.
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain.DecoderForm _decoderForm = null;
        /// <summary>
        /// Report entry form; `Dispose(bool)` disposes it before the other members.
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain.ReportEntryForm _reportEntryForm = null;
        /// <summary>
        /// Reporting window; `Dispose(bool)` only drops this reference and does not call a dispose
        /// method on it.
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs.ReportingWindow _reportingWindow = null;
        /// <summary>
        /// Display control used by `StartMonitorCameraHsMode` to stop the live drawing timer,
        /// change the area count, refresh button strokes and start the timeline data thread.
        /// </summary>
        private DisplayControl _displayControl = null;
        /// <summary>
        /// CU950 controller wrapper; `StartMonitorCameraHsMode` raises its event manager's
        /// `DisposeDataMode` flag while the layout is being restored.
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers.CU950Control _cu950Control = null;
        /// <summary>
        /// Position list control; disposed and nulled in `Dispose(bool)`.
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain.PosListControl _posControl = null;
        /// <summary>
        /// MOR display part; disposed and nulled in `Dispose(bool)`.
        /// </summary>
        private Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.MORDisplayPart _pcMorRectEditControl = null;
        /// <summary>
        /// Shared operation state: `_areaInfo` slots, `_selectArea`, `_areaMode`, `PlayState` and
        /// related flags. `Dispose(bool)` disposes it and sets it to null, so any handler that runs
        /// after disposal finds no data.
        /// </summary>
        public OperationContentData _commonData = null;
        /// <summary>
        /// Receives the camera text request notification.
        /// </summary>
        public void ClCamTextReqNtyEvent(Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data.ClCamTextReqNtyData res)
        {
            // Everything, including the logging, is inside the try so that a failure is logged
            // here and never propagates back to the WCF caller.
            try
            {
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.RnoteOverOPE(null);
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                    "WCF   ←",
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Debug,
                    string.Concat(System.Reflection.MethodBase.GetCurrentMethod().Name, " START"));

                // Forwards the received text request data to the HDD control, which fills in the
                // input text; this is the handler's only work apart from logging.
                this.hddControl.ReturnInputTextData(res);
                
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                    "WCF   \u3000",
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Debug,
                    string.Concat(System.Reflection.MethodBase.GetCurrentMethod().Name, " END"));
            }
            catch (System.Exception ex)
            {
                // The error is logged at Debug level under an "ERROR" tag and then swallowed, so
                // the notification sender gets no failure signal.
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                    "ERROR",
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Debug,
                    string.Concat("WCFサービスでエラー発生。", ex));
            }
        }

        private void SequenceIntervalComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // `SelectedValue` can be null when the selection is cleared; in that case the saved
            // setting is left as it was.
            if (this.SequenceIntervalComboBox.SelectedValue != null)
            {
                // Stores the selected position in the list, not the value. Reordering the combo
                // box items therefore changes what an already saved interval means.
                Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.SequenceInterval = this.SequenceIntervalComboBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Clicking the det SD play check box occurred.
        /// </summary>

        private void SdPlayCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler only acts on a CheckBox sender; any other sender returns at once.
            System.Windows.Controls.CheckBox chk = sender as System.Windows.Controls.CheckBox;
            if (chk == null)
            {
                return;
            }

            // A null `IsChecked` (indeterminate state) leaves the button unchanged.
            if (chk.IsChecked != null)
            {
                // Only an empty selected area (equipment type NONE or camera ID 0) changes the
                // button. When a real camera is selected, `LatestVideoButton` keeps whatever state
                // it already had.
                if (this._commonData._areaInfo[this._commonData._selectArea].imageInfo.equipmentType == (int)Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.NONE
                    || this._commonData._areaInfo[this._commonData._selectArea].imageInfo.cameraID == 0)
                {
                    // For an empty area, checking SD play disables the latest video button and
                    // unchecking enables it again.
                    if ((bool)chk.IsChecked)
                    {
                        this.LatestVideoButton.IsEnabled = false;
                    }
                    else
                    {
                        this.LatestVideoButton.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Set tap of HD panel visibility.
        /// </summary>
        private void SetHddPanelVisibility(int cameraID)
        {
            // A fresh model is passed by ref, and the return code of `GetCameraInfo` is ignored.
            // An `EquipmentId` of 0 afterwards is taken to mean there is no equipment, and the
            // method returns without touching any panel.
            Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel cameraInfo = new Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel();
            Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraID, ref cameraInfo);
            if (cameraInfo.EquipmentId == 0)
            {
                return;
            }

            // All four flags start Hidden; the rules below only switch some of them to Visible.
            // The HD3 rule and the "VI" rule can also switch manual alarm back to Hidden.
            System.Windows.Visibility manualAlarmVisbility = System.Windows.Visibility.Hidden;
            System.Windows.Visibility hdPlaySpeedVisbility = System.Windows.Visibility.Hidden;
            System.Windows.Visibility hdTextAreaVisbility = System.Windows.Visibility.Hidden;
            System.Windows.Visibility hddRecButtonVisbility = System.Windows.Visibility.Hidden;
            Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.EquipmentModel eqInfo = new Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.EquipmentModel();
            Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(cameraInfo.EquipmentId, ref eqInfo);
            // Manual alarm is shown when either the frame jump option or the manual alarm option
            // is in the licensed option list.
            if (Lorvolin.Bus.Asx.FW.Common.ConstantManager.OptionList.Contains(
                Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage.OptionFunction.Ope_Frame_Jump)
                || Lorvolin.Bus.Asx.FW.Common.ConstantManager.OptionList.Contains(
                Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage.OptionFunction.Ope_Manual_Alarm))
            {
                manualAlarmVisbility = System.Windows.Visibility.Visible;
            }

            try
            {
                // `Substring(0, 3)` throws `ArgumentOutOfRangeException` when the catalog name is
                // shorter than three characters. In that case none of the prefix rules in this try
                // block run.
                if (eqInfo.CatalogName.Substring(0, 3).Equals("HD3"))
                {
                    hdPlaySpeedVisbility = System.Windows.Visibility.Visible;
                }

                // The first three characters pick the panels. Example: "HD3…" shows play speed and
                // the record button and forces manual alarm Hidden even when it is licensed.
                // "ND2", "ND3", "ND4", "HD6" and "HD7" show only the record button. Any other
                // prefix leaves the defaults.
                switch (eqInfo.CatalogName.Substring(0, 3))
                {
                    case "HD3":
                        hdPlaySpeedVisbility = System.Windows.Visibility.Visible;
                        hddRecButtonVisbility = System.Windows.Visibility.Visible;
                        manualAlarmVisbility = System.Windows.Visibility.Hidden;
                        break;
                    case "ND2":
                    case "ND3":
                    case "ND4":
                    case "HD6":
                    case "HD7":
                        hddRecButtonVisbility = System.Windows.Visibility.Visible;
                        break;
                }

                // テキストお知らせ欄はHD系カメラシリーズのシングルモードでのみ表示する。
                if (this.displayControl.AreaModeToScreenCnt(this._commonData._areaMode) == 1)
                {
                    // Within single-screen mode, the text area is shown for the "HD3", "ND2" and
                    // "ND3" prefixes; every other prefix keeps it Hidden.
                    switch (eqInfo.CatalogName.Substring(0, 3))
                    {
                        case "HD3":
                        case "ND2":
                        case "ND3":
                            hdTextAreaVisbility = System.Windows.Visibility.Visible;
                            break;
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // A catalog name shorter than three characters ends up here. Only the exact name
                // "VI" hides manual alarm; other short names keep the license-based result. The
                // play speed, text and record flags stay Hidden for all of them.
                if (eqInfo.CatalogName.Equals("VI"))
                {
                    manualAlarmVisbility = System.Windows.Visibility.Hidden;
                }
            }

            // Each grid and its direct children get the same visibility through
            // `SetVisibilityAll`.
            this.SetVisibilityAll(this.ManualAlarmGrid, manualAlarmVisbility);
            this.SetVisibilityAll(this.HdTextGrid, hdTextAreaVisbility);
            this.SetVisibilityAll(this.HdPlaySpeedGrid, hdPlaySpeedVisbility);

            // The catalog-based record button visibility is applied only when the user has the
            // "manualRecording" command category; otherwise the border is Hidden whatever the
            // equipment.
            if (Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.QueryCommandCategory("manualRecording"))
            {
                this.HddRecBorder.Visibility = hddRecButtonVisbility;
            }
            else
            {
                this.HddRecBorder.Visibility = System.Windows.Visibility.Hidden;
            }
            // The timeline's recording grid follows the final visibility of the record border, so
            // the permission check above affects the timeline too.
            if (this.HddRecBorder.Visibility == System.Windows.Visibility.Visible)
            {
                this.TimeLine.SetRecordingGridVisible(true);
            }
            else
            {
                this.TimeLine.SetRecordingGridVisible(false);
            }
        }

        /// <summary>
        /// Set the visibility of a panel and children.
        /// </summary>
        /// <param name="elem">Panel.</param>
        /// <param name="visibility">Visibility.</param>
        private void SetVisibilityAll(System.Windows.Controls.Panel elem, System.Windows.Visibility visibility)
        {
            // A null panel is ignored, so a grid that is absent from the layout causes no
            // exception.
            if (elem == null)
            {
                return;
            }
            elem.Visibility = visibility;

            // Only direct children are updated; nested grandchildren keep their own values.
            // Because each child holds the value explicitly, setting only the panel back to
            // Visible would leave the children hidden, so showing them again needs this method.
            foreach (System.Windows.UIElement ele in elem.Children)
            {
                ele.Visibility = visibility;
            }
        }

        /// <summary>
        /// Process that opens the context menu of the item with EquipmentListTreeView.
        /// </summary>
        private void TreeViewContextMenu_Opening(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The mouse position relative to the device tree decides which tree item the menu
                // is opened for.
                System.Windows.Point position = System.Windows.Input.Mouse.GetPosition(this.DeviceTreeView);
                Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel.AsmTreeViewModel target = Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.TreeViewItemAssistant.GetTreeViewItemFromPoint(this.DeviceTreeView, position);

                // With no item under the pointer, or an item with neither an equipment nor a
                // camera ID, the event is marked handled and the menu is not configured further.
                if ((target == null) || (target.EquipmentID == 0 && target.CameraID == 0))
                {
                    e.Handled = true;
                    return;
                }

                bool isBrowserContextMenuVisible = false;
                bool isEquipmentResetIconVisible = false;

                //OperateLevel 1 ならブラウザ表示可能
                int iIOperateLevel = Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.LogOnUserInfo.OperateLevelInfo.OperateLevel;
                // Only operator level 1 shows the browser start item. Other levels collapse it,
                // although it is left enabled.
                if (iIOperateLevel == 1)
                {
                    // 操作者レベル1である場合に起動メニューを表示
                    this.EquipmentStartBrowser.IsEnabled = true;
                    this.EquipmentStartBrowser.Visibility = System.Windows.Visibility.Visible;   // 表示
                    isBrowserContextMenuVisible = true;
                }
                else
                {
                    this.EquipmentStartBrowser.IsEnabled = true;
                    this.EquipmentStartBrowser.Visibility = System.Windows.Visibility.Collapsed; // 非表示
                    isBrowserContextMenuVisible = false;
                }

                // ネットワークマイク起動メニューの表示制御
                if (target != null)
                {
                    // Stays -1 if no branch below sets it, for example when the camera lookup
                    // fails in the CAMERA case.
                    int iconIndex = -1;
                    int equipmentId = target.EquipmentID;
                    int cameraId = target.CameraID;
                    // The equipment type is looked up from the equipment ID and selects how the
                    // icon index is found.
                    Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType equipmentType = (Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType)DisplayControl.GetEquipmentType(equipmentId);

                    // NONE, TRANSCODER and CAMERASERVER nodes take the equipment icon; CAMERA
                    // nodes take the icon for the camera's pan/tilt type; every other type goes to
                    // the default branch.
                    switch (equipmentType)
                    {
                        case Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.NONE:
                        case Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.TRANSCODER:
                        case Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.CAMERASERVER:
                            {
                                iconIndex = Lorvolin.Bus.Asx.Gui.GuiLib.IconManager.SerchEquipmentIconType(equipmentId);
                            }
                            break;
                        case Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.CAMERA:
                            {
                                Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel iconCameraInfo = null;
                                // A return value of 0 from `GetCameraInfo` is treated as success
                                // here and in the rest of this method.
                                if (Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraId, ref iconCameraInfo) == 0)
                                {
                                    iconIndex = Lorvolin.Bus.Asx.Gui.GuiLib.IconManager.SerchCameraIconType(iconCameraInfo.PanTiltType);
                                }
                            }
                            break;
                        default:
                            {
                                // For other equipment types, a Sanyo target whose ID is registered
                                // with the Sanyo DVR manager gets its reset icon, mic item and
                                // separator collapsed.
                                if (target.Sanyo)
                                {
                                    if (Lorvolin.Bus.Asx.FW.Common.SanyoDvrManager.Instance.SearchId(target.EquipmentID))
                                    {
                                        this.EquipmentResetIcon.IsEnabled = false;
                                        this.EquipmentResetIcon.Visibility = System.Windows.Visibility.Collapsed;

                                        this.MicStartBrowser.IsEnabled = false;
                                        this.MicStartBrowser.Visibility = System.Windows.Visibility.Collapsed;
                                        this.EquipmentSeparator.Visibility = System.Windows.Visibility.Collapsed;
                                    }
                                }
                            }
                            // This return skips the icon placement, the mic and reset rules and
                            // the final visible-item check, so `e.Handled` keeps the value it had
                            // on entry.
                            return;
                    }

                    // Moves the browser start item according to the resolved icon index.
                    this.ChangeStartBrowserPlace(iconIndex);

                    // Unless the icon index maps to the "SANYODVR" image, an equipment-level node
                    // (type NONE, non-zero equipment, camera 0) whose IconType is "ASR500" or "VI"
                    // gets its browser item disabled but still visible.
                    if ("SANYODVR"
                        != Lorvolin.Bus.Asx.Gui.GuiLib.IconManager.SearchEquipmentImageIndex(iconIndex))
                    {
                        if (equipmentType == Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.NONE
                            && equipmentId != 0
                            && cameraId == 0)
                        {
                            string iconType = Lorvolin.Bus.Asx.FW.Equipments.EquipmentManager.Instance.GetInfo(equipmentId, "IconType");
                            if (iconType == "ASR500"
                                || iconType == "VI")
                            {
                                this.EquipmentStartBrowser.IsEnabled = false;
                            }
                        }
                    }

                    Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel cameraInfo = null;
                    int getTarget = 0;
                    // For a camera node whose info loads, `getTarget` takes the camera's value.
                    // "ASR500" equipment disables the browser item only when `getTarget` is 1, and
                    // "VI" always disables it. Otherwise `getTarget` stays 0.
                    if (cameraId != 0 && Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraId, ref cameraInfo) == 0)
                    {
                        getTarget = cameraInfo.GetTarget;
                        string iconType = Lorvolin.Bus.Asx.FW.Equipments.EquipmentManager.Instance.GetInfo(equipmentId, "IconType");
                        if (iconType == "ASR500")
                        {
                            if (getTarget == 1)
                            {
                                this.EquipmentStartBrowser.IsEnabled = false;
                            }
                        }
                        else if (iconType == "VI")
                        {
                            this.EquipmentStartBrowser.IsEnabled = false;
                        }
                    }

                    // The mic component is built from the camera ID and a flag that is true only
                    // when `getTarget` is 1.
                    Lorvolin.Bus.Asx.Logic.Equipments.NetworkMic.MicComponent micComponent =
                    new Lorvolin.Bus.Asx.Logic.Equipments.NetworkMic.MicComponent(cameraId, getTarget == 1 ? true : false);

                    // The mic item is offered when the camera has a linked network mic, except for
                    // type NONE with `getTarget` 1.
                    if (micComponent.CheckNetworkMicLinkageCamera()
                        && !(equipmentType == Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.NONE
                            && getTarget == 1))
                    {
                        // The header switches to the mic text. The item is visible and enabled
                        // only for operator level 1 and collapsed for every other level.
                        this.MicStartBrowser.Header = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.MainAPResource.CMN_BROWSER_MIC;

                        if (iIOperateLevel == 1)
                        {
                            this.MicStartBrowser.IsEnabled = true;
                            this.MicStartBrowser.Visibility = System.Windows.Visibility.Visible; // 表示
                        }
                        else
                        {
                            this.MicStartBrowser.IsEnabled = false;
                            this.MicStartBrowser.Visibility = System.Windows.Visibility.Collapsed; // 非表示
                        }
                    }
                    else
                    {
                        // Without a linked mic, the header is reset to the plain browser text so a
                        // later opening does not show a stale mic label.
                        this.MicStartBrowser.Header = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.MainAPResource.CMN_BROWSER;
                        this.MicStartBrowser.Visibility = System.Windows.Visibility.Collapsed; // 非表示
                    }

                    //モニタリング映像の時のみ使用できる機能
                    if (cameraId != 0)
                    {
                        //リセットアイコンを表示
                        isEquipmentResetIconVisible = true;
                        // Any camera node shows the reset icon, but the icon is enabled only while
                        // the target reports an error.
                        if (target.IsError == true)
                        {
                            this.EquipmentResetIcon.IsEnabled = true;
                            this.EquipmentResetIcon.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            this.EquipmentResetIcon.IsEnabled = false;
                            this.EquipmentResetIcon.Visibility = System.Windows.Visibility.Visible;
                        }

                    }
                    else
                    {
                        // Equipment-only nodes collapse the reset icon, and it does not count
                        // toward the separator.
                        this.EquipmentResetIcon.IsEnabled = true;
                        this.EquipmentResetIcon.Visibility = System.Windows.Visibility.Collapsed;
                        isEquipmentResetIconVisible = false;
                    }

                    // A "GXD300" image index counts the reset icon as visible for the separator
                    // decision, even when the icon itself was collapsed above.
                    if ("GXD300"
                        == Lorvolin.Bus.Asx.Gui.GuiLib.IconManager.SearchEquipmentImageIndex(iconIndex))
                    {
                        isEquipmentResetIconVisible = true;
                    }

                    // The separator appears only when both the browser item and the reset icon
                    // count as visible. Example: a level 2 user on a camera node gives browser
                    // false and reset true, so the separator is collapsed and `Handled` is false.
                    // The visible-item check that follows overrides `Handled` in every case.
                    if (!isBrowserContextMenuVisible && !isEquipmentResetIconVisible)
                    {
                        this.EquipmentSeparator.Visibility = System.Windows.Visibility.Collapsed;
                        e.Handled = true;
                    }
                    else
                    {
                        //リセットアイコン,ブラウザ共に表示可能の場合
                        if (isBrowserContextMenuVisible && isEquipmentResetIconVisible)
                        {
                            this.EquipmentSeparator.Visibility = System.Windows.Visibility.Visible;
                            e.Handled = false;
                        }
                        else
                        {
                            this.EquipmentSeparator.Visibility = System.Windows.Visibility.Collapsed;
                            e.Handled = false;
                        }

                    }
                }

                // 右クリックメニューの項目が無ければイベントをハンドル済みにする
                if (!this.hasVisibleItems())
                    e.Handled = true;
                else
                    e.Handled = false;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged at Error level and swallowed; `e.Handled` keeps the last
                // value it was given before the failure.
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "EquipmentContextMenuControl",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Error,
                            "EquipmentStartBrowser_Click() " + ex.Message);
                return;
            }
        }


        /// <summary>
        /// ContextMenuに表示項目が存在するかチェックする。
        /// </summary>
        /// <returns>存在すればTrue。</returns>
        private bool hasVisibleItems()
        {
            // With no context menu there is nothing to show, so the result is false.
            if (this.TreeViewContextMenu == null) return false;

            // 非表示項目をカウントする
            int hiddenCount = 0;
            // Only UIElement items can be counted as hidden; any other item object counts as
            // visible. Collapsed and Hidden both count as not visible.
            foreach (object item in TreeViewContextMenu.Items)
            {
                System.Windows.UIElement element = item as System.Windows.UIElement;
                // Example: four items, three of them collapsed UIElements and one plain object,
                // give a `hiddenCount` of 3, which is not 4, so the result is true. An empty menu
                // gives 0 == 0 and therefore false.
                if (element != null && element.Visibility != System.Windows.Visibility.Visible) hiddenCount++;
            }

            // 表示項目が無ければfalse
            if (hiddenCount == this.TreeViewContextMenu.Items.Count) return false;

            // それ以外はtrue
            return true;
        }

        /// <summary>
        /// ライフサイクル管理：破棄
        /// </summary> 
        protected virtual void Dispose(bool disposing)
        {
            // フィールド解放処理
            if (disposing)
            {
                // Each owned member is disposed and then set to null, so a second `Dispose` call
                // skips it. With `disposing` false the method does nothing.
                if (this._reportEntryForm != null)
                {
                    this._reportEntryForm.Dispose();
                    this._reportEntryForm = null;
                }

                if (this._reportingWindow != null)
                {
                    // Only the reference is cleared; the window itself is not disposed here.
                    this._reportingWindow = null;
                }

                // After this step `_commonData` is null, and any handler that still runs and reads
                // it would throw.
                if (this._commonData != null)
                {
                    this._commonData.Dispose();
                    this._commonData = null;
                }

                if (this._decoderForm != null)
                {
                    this._decoderForm.Dispose();
                    this._decoderForm = null;
                }

                if (this._hclHttpCommand != null)
                {
                    this._hclHttpCommand.Dispose();
                    this._hclHttpCommand = null;
                }

                if (this._pcMorRectEditControl != null)
                {
                    this._pcMorRectEditControl.Dispose();
                    this._pcMorRectEditControl = null;
                }

                if (this._posControl != null)
                {
                    this._posControl.Dispose();
                    this._posControl = null;
                }
            }
        }

        /// <summary>
        /// ライフサイクル管理：破棄
        /// </summary> 
        public void Dispose()
        {
            // Runs the disposing path and then tells the garbage collector not to call a finalizer
            // for this object.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void StartGotoDateHsMode(bool sdFlag)
        {
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
              "OperationContent",
              Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Debug,
              "StartGotoDateHsMode()");

            try
            {
                // Any report entry in progress is stopped before playback begins.
                this.StopImageAreaReportEntry();

                System.DateTime dt;
                try
                {
                    // The saved time must match "yyyyMMddHHmmss" exactly (14 digits). An empty or
                    // malformed value throws, and the catch below falls back to the current local
                    // time.
                    dt = System.DateTime.ParseExact(Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpePlayTime, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    dt = System.DateTime.Now;
                }

                Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvSearchPlayNtyData searchPlayNtyData = new Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvSearchPlayNtyData();
                // The chosen time is carried in the notification data; on the SD path it is also
                // passed to `EdgeRecording`.
                searchPlayNtyData.searchTime = dt;

                // SDフラグによって、SD再生かHDD再生かを分ける
                if (sdFlag)
                {
                    // SD path: the display switches to time search, the play state becomes SD, and
                    // the selected area's image info starts edge recording playback. No
                    // `SearchPlayNty` is sent on this path.
                    this.commonControl.SetDisplaySdPlayMode(Lorvolin.Bus.Asx.Logic.Equipments.SdSearchStatus.TIME);
                    searchPlayNtyData.sdSearchStatus = (int)Lorvolin.Bus.Asx.Logic.Equipments.SdSearchStatus.TIME;
                    this._commonData.PlayState = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.PlayStateType.SD;
                    // The main window is hard-cast to `MasterWindow`; a different window type
                    // would throw `InvalidCastException`, which the outer catch rethrows.
                    SdControl sdControl = ((MasterWindow)System.Windows.Application.Current.MainWindow).OpeItem.OperationTabItemContent.sdControl;
                    sdControl.EdgeRecording(this._commonData._areaInfo[this._commonData._selectArea].imageInfo, new Lorvolin.Bus.Asx.FW.DateLib.AsDateTime(searchPlayNtyData.searchTime, 0, false), Lorvolin.Bus.Asx.Logic.Equipments.SdSearchStatus.TIME, null);
                }
                else
                {
                    //大WEB：HDD再生開始通知
                    this.commonControl.SetDisplaySdPlayMode(Lorvolin.Bus.Asx.Logic.Equipments.SdSearchStatus.NONE);
                    // HDD path: the SD mode is cleared, the play state becomes HDD, and an HDD
                    // search-play start notification is sent with the parsed time.
                    searchPlayNtyData.sdSearchStatus = (int)Lorvolin.Bus.Asx.Logic.Equipments.SdSearchStatus.NONE;
                    this._commonData.PlayState = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.PlayStateType.HDD;
                    this.LiveIPAssist.WcfCtl.SearchPlayNty(Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvSearchPlayNtyData.SearchPlayType.AH_SEARCHPLAY_HDD_START, searchPlayNtyData);//大WEB
                }
                // Web状態更新通知
                this.LiveIPAssist.WcfCtl.AreaImageNty(true);
            }
            catch
            {
                // Exceptions are rethrown unchanged, so callers see the original failure and its
                // stack.
                throw;
            }
        }

        private bool StartMonitorCameraHsMode()
        {
            // True only if at least one area restored a valid, permitted camera. It is false when
            // the saved mode is too large, when no area qualifies, or when any exception occurs.
            bool result = false;
            try
            {
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                                            "OperationContent",
                                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.Debug,
                                            "StartMonitorCameraHsMode()");

                // The flag stays true for the whole restore and is reset in the finally block on
                // every exit path, including the early false return.
                this._cu950Control.cu950ControllerEventManager.DisposeDataMode = true;

                // ライブ画像描画のAsyncCallbackキャンセル
                this._displayControl.StopControlTimer();

                // 報告書作成画面の終了処理
                this.StopImageAreaReportEntry();

                // 音声を出力されているカメラ画像をすべて停止させる
                this.LiveIPAssist.WcfCtl.ExtractionAudioNty(Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvExtractionAudioNtyData.AudioType.ALL, "0");

                // 切り出し表示をすべて解除する
                this.LiveIPAssist.WcfCtl.CroppingNty(Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvCroppingNtyData.CroppingAreaType.ALL, "0");

                ////最後に表示したカメラグループをクリアする。
                this._commonData._lastGroupID = 0;

                // マイクモードの終了を行う
                if (this._commonData.cameraControlPanelPage == 2 || this._commonData.cameraControlPanelPage == 3)
                {
                    // When the camera control panel is on page 2 or 3, mic mode is exited by
                    // calling its return click handler with null arguments.
                    this.commonControl.picMicReturn_MouseClick(null, null);
                }

                //まずエリア番号と機器IDを抽出する
                System.Collections.Generic.Dictionary<int, int[]> hsOpeAreaInfo = new System.Collections.Generic.Dictionary<int, int[]>();
                // An empty saved string leaves the dictionary empty, so all 64 areas are cleared
                // below and the result stays false.
                if (Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeAreaInfo != string.Empty)
                {
                    // The saved string is a run of "<area,equipment,camera>" groups. Example:
                    // "<0,5,12><1,5,13>" yields {0: [5,12], 1: [5,13]}.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"<(?<area>[0-9]+),(?<equipment>[0-9]+),(?<camera>[0-9]+)>");
                    for (System.Text.RegularExpressions.Match match = regex.Match(Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeAreaInfo); match.Success; match = match.NextMatch())
                    {
                        // A digit run too large for int makes `int.Parse` throw
                        // `OverflowException`, which the outer catch turns into false.
                        int areaNumber = int.Parse(match.Groups["area"].Value);
                        int equipmentId = int.Parse(match.Groups["equipment"].Value);
                        int cameraId = int.Parse(match.Groups["camera"].Value);

                        // If an area number appears more than once, only its first entry is kept.
                        if (!hsOpeAreaInfo.ContainsKey(areaNumber))
                        {
                            int[] equipmentCameraId = new int[2];
                            equipmentCameraId[0] = equipmentId;
                            equipmentCameraId[1] = cameraId;
                            hsOpeAreaInfo.Add(areaNumber, equipmentCameraId);
                        }
                    }
                }

                // The saved area mode is applied only if its screen count does not exceed the
                // operation's maximum. Otherwise nothing is restored and the method returns false.
                if (this.displayControl.AreaModeToScreenCnt((Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.AreaModeType)Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeAreaMode) <= this._commonData._operationMaxScreenNumber)
                {
                    this._commonData._areaMode = (Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.AreaModeType)Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeAreaMode;
                    // グループから制御部品へ
                    this._displayControl.ChangeRaiseNumberOfArea(this._commonData._areaMode, this._commonData._selectArea);
                    // 切り替え中とする
                    this._commonData.PlayState = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.PlayStateType.OTHER;

                    //大WEBへ番組構成通知
                    System.Collections.Generic.List<Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.ImageAreaInfoData> equipmentArea = new System.Collections.Generic.List<Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.ImageAreaInfoData>();
                    Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.ImageAreaInfoData data;

                    // Exactly 64 slots are processed, so `_areaInfo` must hold at least 64
                    // entries. Saved area numbers of 64 or more are never used.
                    for (int i = 0; i < 64; i++)
                    {
                        Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.CameraModel cameraInfo = null;
                        // An area is restored only if its equipment ID is valid, its camera info
                        // loads, and the user's camera partition enables both the equipment (list
                        // 0) and the camera (list 1).
                        if (hsOpeAreaInfo.ContainsKey(i)
                            && Lorvolin.Bus.Asx.FW.Equipments.EquipmentManager.IsValidEquipmentId(hsOpeAreaInfo[i][0])
                            && Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(hsOpeAreaInfo[i][1], ref cameraInfo) == 0
                            && Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(0, hsOpeAreaInfo[i][0])
                            && Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras.Contains(1, hsOpeAreaInfo[i][1]))
                        {
                            // Restored areas keep their current width, height and location; only
                            // the image info is replaced.
                            this._commonData._areaInfo[i].imageInfo.equipmentID = hsOpeAreaInfo[i][0];
                            this._commonData._areaInfo[i].imageInfo.equipmentName = DisplayControl.GetEquipmentName(hsOpeAreaInfo[i][0]);
                            this._commonData._areaInfo[i].imageInfo.equipmentType = DisplayControl.GetEquipmentType(hsOpeAreaInfo[i][0]);
                            this._commonData._areaInfo[i].imageInfo.cameraID = hsOpeAreaInfo[i][1];
                            this._commonData._areaInfo[i].imageInfo.cameraCH = DisplayControl.GetCameraCh(hsOpeAreaInfo[i][1]);
                            this._commonData._areaInfo[i].imageInfo.cameraName = DisplayControl.GetCameraName(hsOpeAreaInfo[i][1]);
                            // Restored areas are marked with type "NW".
                            this._commonData._areaInfo[i].imageInfo.type = "NW";
                            this._commonData._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = string.Empty;
                            this._commonData._areaInfo[i].imageInfo.iconType = Lorvolin.Bus.Asx.FW.Equipments.EquipmentManager.Instance.GetInfo(hsOpeAreaInfo[i][0], "IconType");
                            this._commonData._areaInfo[i].imageInfo.getTarget = cameraInfo.GetTarget;

                            result = true;
                        }
                        else
                        {
                            // Areas that fail any check have both their geometry and their image
                            // info cleared, so no camera from an earlier layout remains in them.
                            this._commonData._areaInfo[i].width = 0;
                            this._commonData._areaInfo[i].height = 0;
                            this._commonData._areaInfo[i].locationX = 0;
                            this._commonData._areaInfo[i].locationY = 0;

                            this._commonData._areaInfo[i].imageInfo.equipmentID = 0;
                            this._commonData._areaInfo[i].imageInfo.equipmentName = string.Empty;
                            this._commonData._areaInfo[i].imageInfo.equipmentType = (int)Lorvolin.Bus.Asx.Logic.AsDB.DBEquipmentType.NONE;
                            this._commonData._areaInfo[i].imageInfo.cameraID = 0;
                            this._commonData._areaInfo[i].imageInfo.cameraCH = 0;
                            this._commonData._areaInfo[i].imageInfo.cameraName = string.Empty;
                            this._commonData._areaInfo[i].imageInfo.type = string.Empty;
                            this._commonData._areaInfo[i].imageInfo.additionImageInfo.alarmMessage = string.Empty;
                            this._commonData._areaInfo[i].imageInfo.iconType = string.Empty;
                            this._commonData._areaInfo[i].imageInfo.getTarget = 0;
                        }
                    }

                    data = new Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.ImageAreaInfoData();
                    // Area mode 0 is treated as single mode.
                    if (this._commonData._areaMode == (Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.AreaModeType)0)
                    {
                        this._commonData._singleAreaMode = true;

                        // In single mode, the saved selected area decides which camera goes into
                        // slot 0, while the geometry comes from area 0. Example: a saved selection
                        // of 3 sends area 3's camera with area 0's size. An out-of-range saved
                        // number throws, and the method returns false.
                        this._commonData._selectArea = Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeSelectAreaNumber;

                        data.width = this._commonData._areaInfo[0].width;
                        data.height = this._commonData._areaInfo[0].height;
                        data.locationX = this._commonData._areaInfo[0].locationX;
                        data.locationY = this._commonData._areaInfo[0].locationY;
                        data.equipmentID = this._commonData._areaInfo[this._commonData._selectArea].imageInfo.equipmentID;
                        data.cameraID = this._commonData._areaInfo[this._commonData._selectArea].imageInfo.cameraID;
                        data.getTarget = this._commonData._areaInfo[this._commonData._selectArea].imageInfo.getTarget;
                        data.type = this._commonData._areaInfo[this._commonData._selectArea].imageInfo.type;
                        data.alarmMessage = this._commonData._areaInfo[this._commonData._selectArea].imageInfo.additionImageInfo.alarmMessage;
                        equipmentArea.Add(data);

                        for (int i = 1; i < 64; i++)
                        {
                            // Slots 1 to 63 are sent empty, so the notification always lists 64
                            // areas.
                            data = new Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.ImageAreaInfoData();
                            data.width = 0;
                            data.height = 0;
                            data.locationX = 0;
                            data.locationY = 0;
                            data.equipmentID = 0;
                            data.cameraID = 0;
                            data.getTarget = 0;
                            data.type = string.Empty;
                            data.alarmMessage = string.Empty;
                            equipmentArea.Add(data);
                        }
                        // After the notification data is built, the selection is reset to 0, which
                        // is the only area in single mode.
                        this._commonData._selectArea = 0;
                    }
                    else
                    {
                        // In multi-area mode, each of the 64 areas is sent with its own geometry
                        // and image info.
                        this._commonData._singleAreaMode = false;

                        this._commonData._selectArea = Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeSelectAreaNumber;
                        //矢印ボタン押下時、選択エリアを取得して矢印ボタン動作させるため前もって取得しておく。
                        //この時、実際のメイン表示エリアに合わせるため再取得する
                        this.displayControl.selectAreaNoCheck(this._commonData._areaMode, ref this._commonData._selectArea);

                        for (int i = 0; i < 64; i++)
                        {
                            data = new Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.ImageAreaInfoData();
                            data.width = this._commonData._areaInfo[i].width;
                            data.height = this._commonData._areaInfo[i].height;
                            data.locationX = this._commonData._areaInfo[i].locationX;
                            data.locationY = this._commonData._areaInfo[i].locationY;
                            data.equipmentID = this._commonData._areaInfo[i].imageInfo.equipmentID;
                            data.cameraID = this._commonData._areaInfo[i].imageInfo.cameraID;
                            data.getTarget = this._commonData._areaInfo[i].imageInfo.getTarget;
                            data.type = this._commonData._areaInfo[i].imageInfo.type;
                            data.alarmMessage = this._commonData._areaInfo[i].imageInfo.additionImageInfo.alarmMessage;
                            equipmentArea.Add(data);
                        }
                    }
                    Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvImageInfoNtyData imageInfoData;
                    // The shared mutex is held while all areas are stopped and the new layout is
                    // sent, so these two notifications go out in that order as one step. It is
                    // released in finally even if a notification throws.
                    AsmMutex.MutexMessage.WaitOne();
                    try
                    {
                        imageInfoData = new Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data.SvImageInfoNtyData();
                        imageInfoData.areaMode = (int)this._commonData._areaMode;
                        imageInfoData.selectArea = this._commonData._selectArea;
                        imageInfoData.area = equipmentArea;
                        this.LiveIPAssist.WcfCtl.StopAllAreaNty(0);
                        this.LiveIPAssist.WcfCtl.ImageInfoNty(imageInfoData);
                    }
                    finally
                    {
                        AsmMutex.MutexMessage.ReleaseMutex();
                    }
                    // 表示状態による制御（描画、etc）
                    this.displayControl.liveMainFormIP_resize();
                    //大WEB:最後に表示モードを再度通知
                    //大WEB:ここで通知しているのは、最後にもう一度表示モードを送信しないと
                    // 他りmぶ合わせた時に対応ができないため(大クラとの連携で出来ている要件と思われ)
                    (System.Windows.Application.Current.MainWindow as MasterWindow).Dispatcher.BeginInvoke(new System.Action(
                    () =>
                    {
                        // 作成画面変更にける押下時の状態を取得
                        this._commonData._areaMode = (Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.AreaModeType)Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.RegistryAssistant.Instance.OpeData.HsOpeAreaMode;
                        // ボタンの反映
                        this._displayControl.mnuStrokesSwitch(this._commonData._areaMode, 0, true, false);
                    }
                    ), System.Windows.Threading.DispatcherPriority.Input);
                    //大WEB:最後にイメージ状態を送信する為、 AreaRefleshNty(true)を必ず最後に実行すること

                    // 強制的にマトリクス表示を再読み込みする
                    this.LiveIPAssist.WcfCtl.AreaRefleshNty(true);

                    // The area click handling runs after the matrix refresh, so it sees the
                    // restored layout.
                    this.imageArea_AreaClick();

                    // タイムラインデータの取得開始
                    this._displayControl.StartTimeLineDataGetThread(this.TimeLine.DisplayDate.AddDays(-1), this.TimeLine.DisplayDate.AddDays(2).AddSeconds(-1));
                }
                // This point is also reached when the mode check above failed, and then `result`
                // is still false.
                return result;
            }
            catch
            {
                // Any exception during the restore gives false instead of propagating.
                return false;
            }
            finally
            {
                // Clears the CU950 flag that was raised at the start, on success, on failure and
                // on early return alike.
                this._cu950Control.cu950ControllerEventManager.DisposeDataMode = false;
            }
        }
    }
}
