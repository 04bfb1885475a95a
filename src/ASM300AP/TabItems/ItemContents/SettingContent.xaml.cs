/*
 * Hosts the settings screen as a set of tabs: a tab's page is built when the tab is selected and
 * dropped when it is unselected. It also drives a device-manager popup window that sits beside the
 * device tab. The constructor shows or hides tabs and popup buttons from the lineup, the edition
 * and the licensed options, and raises a static "shown" flag that closing lowers again. Closing
 * can ask about unsaved system settings and, in HSMode 1, save the master database. That save
 * claims an exclusion file with this PC's network address and rotates the backup. It then runs a
 * work dialog, and the progress and completion handlers for that dialog finish the copy, move the
 * result into place, free the database semaphore and make the window usable again.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using static Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using System;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Setting_UC.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingContent : Border
    {
        // 設定画面が表示しているかどうかの確認
        private static bool IS_SETTING_SHOWN = false;
        //機器管理ポップアップ
        DeviceManagerPopup _deviceMngPop = new DeviceManagerPopup();
        //「システム」パーツのインスタンス
        private SystemSettingPart _SystemSettingPart;

        //「メンテナンス」パーツのインスタンス
        public MaintenanceSettingPart _MaintenanceSettingPart;

        /// <summary>
        /// ワークプログレスダイアログ
        /// </summary>
        private WorkProgressDialog _wpd;

        /// <summary>
        /// Shared by masterSave and the progress handler. masterSave hands it the temporary save
        /// path; at the 50 percent mark the progress handler starts its local save and polls its
        /// Progress. ChangeDeleteMessage also reads its EquipmentLoginId.
        /// </summary>
        DatabaseMaintenance _maintenance = new DatabaseMaintenance();
        /// <summary>
        /// Its Result decides, in both work-dialog handlers, whether the local save runs, whether
        /// the service manager is rebooted and which result message is shown.
        /// </summary>
        StatusCheck _check = new StatusCheck();

        /// <summary>
        /// ProgressSetting 
        /// </summary>
        private ProgressSetting _progress = null;

        /// <summary>
        /// 機器設定終了・戻り用デリゲート
        /// </summary>
        public delegate void FinishEquipmentSetting();

        /// <summary>
        /// 設定を戻したときのイベント
        /// </summary>
        public event FinishEquipmentSetting DelegateBackEquipmentSetting;

        /// <summary>
        /// 設定を終了したときのイベント
        /// </summary>
        public event FinishEquipmentSetting DelegateFinishEquipmentSetting;

        /// <summary>
        /// Is Setting Shown 
        /// </summary>
        public static bool IsSettingShown
        {
            get
            {
                // Backed by a static field, so the value is whatever the most recent constructor
                // or ItemTabClosing call on any SettingContent left behind, not the state of one
                // instance.
                return IS_SETTING_SHOWN;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public SettingContent()
        {
            // Must run first: every named tab item and header used below is created by it.
            InitializeComponent();

            // These same delegates are passed to the easy, advanced and setup device pages created
            // by the popup buttons, which is how those pages reach BackEquipmentSetting and
            // FinishedEquipmentSetting.
            DelegateBackEquipmentSetting = BackEquipmentSetting;
            DelegateFinishEquipmentSetting = FinishedEquipmentSetting;

            //IS_SETTING_SHOWNに設定時をTrueにする
            IS_SETTING_SHOWN = true;

            //効果範囲イベントセット
            this._deviceMngPop.EasySettingBtn.Click += new RoutedEventHandler(EasySettingBtn_Click);
            // The popup is created once with this control and kept for its whole life, so its four
            // buttons are wired here once rather than on each Show.
            this._deviceMngPop.NormalSettingBtn.Click += new RoutedEventHandler(NormalSettingBtn_Click);
            this._deviceMngPop.ConnecteddeviceBtn.Click += new RoutedEventHandler(ConnecteddeviceBtn_Click);
            this._deviceMngPop.SetupSettingBtn.Click += new RoutedEventHandler(SetupSettingBtn_Click);


            //LineUp情報を取得し、設定タブの表示ソフト含む可否を表示する
            switch (ConstantManager.Lineup)
            {
                // For this lineup each optional tab follows the licence option list: an option
                // that is not licensed collapses its tab.
                case ConstantManager.LineupValue.ASM300:



                    //顔照合
                    if (ConstantManager.OptionList.Contains(OptionFunction.FACE_RECOGNITION_FUNCTION))
                    {
                        FaceSearchTabItem.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        FaceSearchTabItem.Visibility = Visibility.Collapsed;
                    }
                    //外部連携
                    if (ConstantManager.OptionList.Contains(OptionFunction.INTEGRATED_OPERATION))
                    {
                        ExternalConnectionItem.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ExternalConnectionItem.Visibility = Visibility.Collapsed;
                    }
                    //接続機器表示
                    if(ConstantManager.OptionList.Contains(OptionFunction.CUSTOM_DRIVER_SUPPORT) || ConstantManager.OptionList.Contains(OptionFunction.INTRUSION) || ConstantManager.OptionList.Contains(OptionFunction.NO_CONTACT_MEDICAL_CHECK) || ConstantManager.Instance.GetAsInt("ExDevice") == 1)
                    {
                        // The connected-device button and both of its grids are shown together
                        // when any one of the three options is licensed, or when the ExDevice
                        // setting reads 1; otherwise all three are collapsed.
                        this._deviceMngPop.ConnecteddeviceBtn.Visibility = Visibility.Visible;
                        this._deviceMngPop.ConnecteddeviceTitleGrid.Visibility = Visibility.Visible;
                        this._deviceMngPop.ConnecteddeviceGrid.Visibility = Visibility.Visible;
                    }
                    else
                    {

                        this._deviceMngPop.ConnecteddeviceBtn.Visibility = Visibility.Collapsed;
                        this._deviceMngPop.ConnecteddeviceTitleGrid.Visibility = Visibility.Collapsed;
                        this._deviceMngPop.ConnecteddeviceGrid.Visibility = Visibility.Collapsed;
                    }

                    //地図タブ表示可否
                    if (ConstantManager.Edition == ConstantManager.EditionType.ASMPE_OTHER)
                    {
                        // Only collapsed here; for every other edition the map tab keeps the
                        // visibility it already had.
                        this.MapTabItem.Visibility = Visibility.Collapsed;
                    }
                    break;
                // For this lineup the connected-device controls and four optional tabs are always
                // collapsed, whatever options are licensed. A lineup value matching neither case
                // leaves every tab as it already was.
                case ConstantManager.LineupValue.ASMC200:

                    this._deviceMngPop.ConnecteddeviceBtn.Visibility = Visibility.Collapsed;
                    this._deviceMngPop.ConnecteddeviceTitleGrid.Visibility = Visibility.Collapsed;
                    this._deviceMngPop.ConnecteddeviceGrid.Visibility = Visibility.Collapsed;
                    this.FolderTabItem.Visibility = Visibility.Collapsed;
                    this.MapTabItem.Visibility = Visibility.Collapsed;
                    this.FaceSearchTabItem.Visibility = Visibility.Collapsed;
                    this.ExternalConnectionItem.Visibility = Visibility.Collapsed;
                    // Only this lineup gets a different controller tab header text.
                    ControllerTabItemHeader.Text = SettingMessageResource.SETTING_CONTENT_0001;
                    break;
            }

            // Runs after the lineup switch, so for ASMPE_OTHER the controller tab is collapsed
            // whichever lineup case ran above.
            switch (ConstantManager.Edition)
            {
                case ConstantManager.EditionType.ASMPE_OTHER:
                    //メンテナンス
                    this.ControllerTabItem.Visibility = Visibility.Collapsed;
                    break;
            }

            // Logs the start of the settings session. The matching SYS_LOG_SETUPSOFT_END is
            // written in ItemTabClosing, and only on the paths that also close the popup.
            ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_SETUPSOFT_START", 0, 0, 0);
        }

        #region タブ項目 メンバ
        /// <summary>
        /// ItemTabDragStarted
        /// </summary>
        /// <param name="isSelected"></param>
        public void ItemTabDragStarted(bool isSelected)
        {
        }

        /// <summary>
        /// ItemTabDragCompleted
        /// </summary>
        /// <param name="isSelected"></param>
        public void ItemTabDragCompleted(bool isSelected)
        {
        }

        /// <summary>
        /// 親Windowアラインメント変更イベント
        /// </summary>
        public void ItemParentMoving()
        {
            // The popup is a separate window and does not move with the parent, so it is re-placed
            // on each parent move, but only while it is visible.
            if (this._deviceMngPop.IsVisible)
            {
                AdjustPopupPosition();
            }
        }

        /// <summary>
        /// 親Windowサイズ変更イベント
        /// </summary>
        public void ItemParentSizing()
        {
            //subControlを持っていると当該処理が呼ばれないのでこの影響を受けない.
        }

        /// <summary>
        /// 親Windowクローズイベント
        /// </summary>
        public void ItemParentClosing()
        {
            //処理なし
        }

        /// <summary>
        /// Called when the parent window's scale changes; sizing and placing a hidden popup is
        /// skipped, because DevicePopup_Open re-places it before it is shown.
        /// </summary>
        public void ItemParentScaling(double scale)
        {
            //ポップアップウィンドウが表示中
            if (this._deviceMngPop.IsVisible)
            {
                //UI更新レベルなので優先度を下げて後処理にする
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Deferred to Loaded priority so that layout under the new scale is finished
                    // before AdjustPopupPosition reads the tab's screen point and ActualWidth.
                    AdjustPopupPosition();
                }), DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// ItemTabClosing
        /// </summary>
        /// <returns></returns>
        public bool ItemTabClosing(bool bMessageCheck)
        {

            //IS_SETTING_SHOWNをFalseにしアップデートチェックを行いボタンクリックを判断し、trueにする。
            IS_SETTING_SHOWN = false;
            //本来if文で囲まなくてもいいのだが念のためifで囲んでおく
            bool sCheck = false;
            // Takes the save-question path only in HSMode 1, with master data marked unsynced, and
            // only if the user has not already declined the save. Once Button2 or No sets
            // _updateCancel, later closings take the plain branch below until a successful save
            // clears it.
            if (1 == ConstantManager.Instance.GetAsInt("HSMode") && MasterWindow._dbUnsyncFlg && MasterWindow._updateCancel == false)
            {

                // Stays None if UpdateCheckFreeMessage shows no dialog, which happens when the
                // system page was never created. Neither branch below matches None, so sCheck
                // stays false.
                ASMFreeMessageBox.FreeMessageBoxResult answer = ASMFreeMessageBox.FreeMessageBoxResult.None;

                // With unsaved system-page edits the three-button dialog decides. Button1 saves
                // the master and closes; Button2 closes without saving. Any other result leaves
                // sCheck false, so the tab stays open.
                if (_SystemSettingPart.SettingUpdateCheck())
                {

                    answer = UpdateCheckFreeMessage();
                    if (answer == ASMFreeMessageBox.FreeMessageBoxResult.Button1)
                    {
                        sCheck = true;
                        // masterSave is async void: control returns here once it reaches its first
                        // await or an early return. The flags below are therefore cleared without
                        // waiting for the save result; a failed save sets _dbsyncErr on its own
                        // instead.
                        masterSave();
                        MasterWindow._dbUnsyncFlg = false;
                        MasterWindow._updateCancel = false;
                        //機器設定用のポップアップの非制御
                        _deviceMngPop.Close();
                        ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_SETUPSOFT_END", 0, 0, 0);
                    }
                    else if (answer == ASMFreeMessageBox.FreeMessageBoxResult.Button2)
                    {
                        sCheck = true;

                        // Remembers that the user declined the save, which keeps later closings
                        // out of this branch.
                        MasterWindow._updateCancel = true;
                        //機器設定用のポップアップの非制御
                        _deviceMngPop.Close();
                        ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_SETUPSOFT_END", 0, 0, 0);
                    }
                }
                else
                {
                    // With bMessageCheck false no question is asked. answer2 stays OK, which is
                    // not Yes, so the save is skipped and _updateCancel is set.
                    // MasterUpdateCheckMessage also returns OK when no system page exists, with
                    // the same result.
                    MessageBoxResult answer2 = MessageBoxResult.OK;
                    if (bMessageCheck)
                    {
                        answer2 = MasterUpdateCheckMessage();
                    }

                    // Only an explicit Yes saves. Any other answer, including No, marks the save
                    // as declined.
                    if (answer2 == MessageBoxResult.Yes)
                    {
                        masterSave();
                        MasterWindow._dbUnsyncFlg = false;
                        MasterWindow._updateCancel = false;
                        //機器設定用のポップアップの非制御
                        _deviceMngPop.Close();
                        ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_SETUPSOFT_END", 0, 0, 0);
                    }
                    else
                    {
                        MasterWindow._updateCancel = true;
                    }
                    // Set whatever was answered, so in this branch the tab always closes, even
                    // after No, and even though the popup-close and end-log steps ran only on Yes.
                    sCheck = true;

                }
            }
            else
            {
                // The OK default means that with bMessageCheck false, or with no unsaved system
                // edits (UpdateCheckMessage then returns OK), the tab closes with no dialog. Only
                // Cancel on the dialog keeps it open.
                MessageBoxResult answer = MessageBoxResult.OK;
                if (bMessageCheck)
                {
                    answer = UpdateCheckMessage();
                }

                if (answer == MessageBoxResult.OK)
                {
                    sCheck = true;
                    //機器設定用のポップアップの非制御
                    _deviceMngPop.Close();
                    ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_SETUPSOFT_END", 0, 0, 0);
                }
            }


            // a tab the user keeps open on the question stays shown
            IS_SETTING_SHOWN = bMessageCheck && !sCheck;

            //MasterWindow._dbシンクチェック
            Dispatcher.Invoke(new Action(MasterWindow.dbSyncCheckTimerStartStop));

            // True lets the caller close the tab. False keeps it open, and then IS_SETTING_SHOWN
            // was set back to true just above when the question was shown.
            return sCheck;
        }

        /// <summary>
        /// ItemSettingsChangedイベント
        /// </summary>
        /// <param name="type">SettingsType</param>
        public void ItemSettingsChanged(SettingsType type)
        {
            // Parts exist only after their tab has been selected, hence the null-conditional
            // calls. A notice for a page that is not built is ignored.
            switch (type)
            {
                case SettingsType.Device:
                    this._SystemSettingPart?.SetToolTip();
                    break;
                case SettingsType.SystemUpdateCheck:
                    this._SystemSettingPart?.SettingUpdateCheck();
                    break;
                case SettingsType.Maintenance:
                    // && binds tighter than ||, so the warning style is used when master data is
                    // unsynced and the save was declined, or whenever a sync error is flagged. For
                    // example, unsynced true, declined false and error false gives the normal
                    // style.
                    if (MasterWindow._dbUnsyncFlg && MasterWindow._updateCancel || MasterWindow._dbsyncErr)
                    {
                        MaintenanceTabItem.Style = (Style)Application.Current.Resources["SettingTabItemWrnContainerStyle"];
                    }
                    else
                    {
                        MaintenanceTabItem.Style = (Style)Application.Current.Resources["SettingTabItemContainerStyle"];
                    }
                    // Called after the style choice, whether or not the maintenance page currently
                    // exists.
                    this._MaintenanceSettingPart?.SettingUpdateCheck();

                    break;
            }
        }

        /// <summary>
        /// ItemTabSelectedChange
        /// </summary>
        /// <param name="sender">TabItem</param>
        /// <param name="e">RoutedEventArgs</param>
        public void ItemTabSelectedChange(object sender, RoutedEventArgs e)
        {
            // Handles selection of the outer tab that hosts this whole control. Leaving it hides
            // the popup, because the popup is its own window and would otherwise stay on screen.
            TabItem item = sender as TabItem;
            if (item != null)
            {
                if (!item.IsSelected)
                {
                    this._deviceMngPop.Hide();
                }
                else
                {
                    // On return, the popup reappears only if the device tab is the inner selection
                    // and no device page has replaced it. A non-null Content means a setup page is
                    // showing in its place.
                    if (DeviceMngTabItem.IsSelected && DeviceMngTabItem.Content == null)
                    {
                        AdjustPopupPosition();
                        this._deviceMngPop.Show();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 各タブを選択した時
        /// </summary>
        /// <param name="sender">TabItem</param>
        /// <param name="e">RoutedEventArgs</param>
        private void TabItem_Selected(object sender, RoutedEventArgs e)
        {
            // Also called directly with a null e by BackEquipmentSetting, which runs the
            // device-tab branch again to reopen the popup.
            TabItem selectedTabItem = sender as TabItem;

            //型チェック（ASMカスタムダイアログ対策）
            if (selectedTabItem == null)
            {
                return;
            }

            // a row or inner tab selected inside the page reaches the tab too: only the tab's own selection (or a call) makes the page
            if (e != null && e.OriginalSource != selectedTabItem)
            {
                // With e null the OriginalSource check is skipped, so a direct call always
                // rebuilds the page.
                return;
            }

            //機器設定以外のタブを選択した場合はポップアップを閉じる。
            if (selectedTabItem.Name != DeviceMngTabItem.Name)
            {
                // Leaving the device tab only hides the popup. It keeps its position and size for
                // the next time the device tab opens it.
                this._deviceMngPop.Hide();
            }

            //選択されたタグによってタブアイテムのコンテンツを入れ替える。
            if (selectedTabItem.Name == SystemTabItem.Name)
            {
                // Each selection builds a new page instance, and TabItem_Unselected discards it,
                // so edits that were not saved are lost on a tab switch. TabItem_Changing asks
                // before that happens for the system page only.
                selectedTabItem.Content = new SystemSettingPart();

                //UserSettingPartの内容を取得する変数(コンストラクター参照)
                _SystemSettingPart = (SystemSettingPart)selectedTabItem.Content;
            }
            else if (selectedTabItem.Name == DeviceMngTabItem.Name)
            {
                // Opening is deferred to Loaded priority so the newly selected tab is laid out
                // before AdjustPopupPosition reads its screen point and width. The tab itself gets
                // no page here; its Content stays null until a popup button fills it.
                selectedTabItem.Dispatcher.BeginInvoke((Action)delegate
                {
                    this.DevicePopup_Open();
                }, DispatcherPriority.Loaded);
            }
            else if (selectedTabItem.Name == UserMngTabItem.Name)
            {
                selectedTabItem.Content = new UserSettingPart();
            }
            else if (selectedTabItem.Name == GroupTabItem.Name)
            {
                Window wnd = Window.GetWindow(this);
                // The group page is given the hosting window, cast to MasterWindow.
                selectedTabItem.Content = new GroupSettingPart((MasterWindow)wnd);
            }
            else if (selectedTabItem.Name == FolderTabItem.Name)
            {
                selectedTabItem.Content = new FolderSettingPart();
            }
            else if (selectedTabItem.Name == SequenceTabItem.Name)
            {
                selectedTabItem.Content = new SequenceSettingPart();
            }
            else if (selectedTabItem.Name == DefaultScreenTabItem.Name)
            {
                selectedTabItem.Content = new MonitorSettingPart();
            }
            else if (selectedTabItem.Name == this.MapTabItem.Name)
            {
                selectedTabItem.Content = new MapSettingPart();
            }
            else if (selectedTabItem.Name == FaceSearchTabItem.Name)
            {
                selectedTabItem.Content = new FaceMatchingPart();
            }
            else if (selectedTabItem.Name == EventTabItem.Name)
            {
                selectedTabItem.Content = new EventSettingsPart();
            }
            else if (selectedTabItem.Name == CommTabItem.Name)
            {
                selectedTabItem.Content = new CommunicationSettingPart();
            }
            else if (selectedTabItem.Name == ControllerTabItem.Name)
            {
                //运维管理
                selectedTabItem.Content = new ControllerSettingPart();
            }
            else if (selectedTabItem.Name == ExternalConnectionItem.Name)
            {
                //外部连携
                selectedTabItem.Content = new ExternalConnectionSettingPart();
            }
            else if (selectedTabItem.Name == MaintenanceTabItem.Name)
            {
                //保守
                selectedTabItem.Content = new MaintenanceSettingPart();

                //MaintenanceSettingPartの内容を取得する変数(コンストラクター参照)
                this._MaintenanceSettingPart = (MaintenanceSettingPart)selectedTabItem.Content;
            }
            else if (selectedTabItem.Name == RegistrationofLicenseTabItem.Name)
            {
                //使用許諾登録キー
                //選択されたページにライセンス登録ページを実装する
                selectedTabItem.Content = new LicenceRegisterPart();
            }
        }

        /// <summary>
        /// 各タブのチェック状態を解除する時
        /// </summary>
        /// <param name="sender">TabItem</param>
        /// <param name="e">RoutedEventArgs</param>
        private void TabItem_Unselected(object sender, RoutedEventArgs e)
        {
            // Clearing Content drops the page. For the device tab it also restores the null
            // Content that ItemTabSelectedChange checks before showing the popup again.
            TabItem unselectedTabItem = sender as TabItem;

            //型チェック（ASMカスタムダイアログ対策）
            if (unselectedTabItem == null)
            {
                return;
            }

            // a row or inner tab unselected inside the page reaches the tab too: only the tab's own unselection lets the page go
            if (e.OriginalSource != unselectedTabItem)
            {
                // Unlike TabItem_Selected, e is read here without a null check;
                // BackEquipmentSetting only ever calls the Selected handler.
                return;
            }

            //選択されているタブのコンテンツを解除する。
            unselectedTabItem.Content = null;
        }

        /// <summary>
        /// かんたん設定ボタンクリック時
        /// </summary>
        /// <param name="sender">ボタン</param>
        /// <param name="e">RoutedEventArgs</param>
        private void EasySettingBtn_Click(object sender, RoutedEventArgs e)
        {
            // Easy setting asks for confirmation first. Cancel leaves the popup open and the tab
            // unchanged.
            ASMMessageBox msg = new ASMMessageBox(SettingResource.DEVICE_MANAGER_POPUP_0001_0001, string.Empty, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, Window.GetWindow(this));
            msg.ShowDialog();
            if (msg.Result == MessageBoxResult.OK)
            {
                //機器設定用のポップアップの非制御                
                this._deviceMngPop.Hide();
                // Putting a page into the tab makes its Content non-null, so returning to the
                // outer tab does not reopen the popup over it. Device detection starts as soon as
                // the page is created.
                DeviceMngTabItem.Content = new DeviceMngEasySetting(Window.GetWindow(this), DelegateBackEquipmentSetting, DelegateFinishEquipmentSetting);
                ((DeviceMngEasySetting)DeviceMngTabItem.Content).startDeviceDetection();
            }
        }

        /// <summary>
        /// 通常設定ボタンクリック時
        /// </summary>
        /// <param name="sender">ボタン</param>
        /// <param name="e">RoutedEventArgs</param>
        private void NormalSettingBtn_Click(object sender, RoutedEventArgs e)
        {
            //機器設定用のポップアップの非制御                
            this._deviceMngPop.Hide();

            // No confirmation for this mode; the page is filled with the devices already
            // registered instead of running detection.
            DeviceMngTabItem.Content = new DeviceMngAdvancedSetting(Window.GetWindow(this), DelegateBackEquipmentSetting, DelegateFinishEquipmentSetting);
            ((DeviceMngAdvancedSetting)DeviceMngTabItem.Content).SetRegisteredDevice();
        }


        /// <summary>
        /// 機器設定ボタンクリック時
        /// </summary>
        /// <param name="sender">ボタン</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SetupSettingBtn_Click(object sender, RoutedEventArgs e)
        {
            //機器設定用のポップアップの非制御                
            this._deviceMngPop.Hide();

            DeviceMngTabItem.Content = new DeviceMngSetupSetting(Window.GetWindow(this), DelegateBackEquipmentSetting, DelegateFinishEquipmentSetting);
            ((DeviceMngSetupSetting)DeviceMngTabItem.Content).SetRegisteredDevice();
        }

        private void ConnecteddeviceBtn_Click(object sender, RoutedEventArgs e)
        {
            // This page gets no back or finish delegates, so neither BackEquipmentSetting nor
            // FinishedEquipmentSetting is passed to it. The popup is hidden after the content is
            // set, but the outcome matches the other buttons.
            DeviceMngTabItem.Content = new DeviceMngExDeviceSetting(Window.GetWindow(this));

            this._deviceMngPop.Hide();
        }

        /// <summary>
        /// 機器設定ポップアップ表示
        /// </summary>
        private void DevicePopup_Open()
        {
            // Placing the popup before Show keeps it from appearing first at its old position or
            // size.
            AdjustPopupPosition();
            this._deviceMngPop.Show();
        }

        /// <summary>
        ///     機器設定用のポップアップの座標、サイズを再調整する。
        /// </summary>
        private void AdjustPopupPosition()
        {
            // Converts the device tab's screen position into the popup's window coordinates.
            // PointToScreen returns device pixels, while Window Top and Left are in 96-DPI units,
            // so the point is divided by DpiY/96.
            Window window = Window.GetWindow(this);
            AsmWindowViewModel vm = window.DataContext as AsmWindowViewModel;
            WindowInteropHelper helper = new WindowInteropHelper(Window.GetWindow(this));
            // For example, at 144 DPI dpiY is 1.5. A tab whose corner is at screen pixel (300,
            // 150) then gives Top 100 and Left 200 plus the tab's ActualWidth times ScaleX.
            double dpiY = System.Drawing.Graphics.FromHwnd(helper.Handle).DpiY / 96;

            // The base size of 900 by 500 follows the window's scale. With ScaleX 1.2 and ScaleY
            // 1.0 the popup is 1080 by 500.
            this._deviceMngPop.Width = 900 * vm.ScaleX;
            this._deviceMngPop.Height = 500 * vm.ScaleY;

            // Left is pushed past the tab's scaled width, so the popup opens just to the right of
            // the device tab with its top aligned to the tab.
            Point point = DeviceMngTabItem.PointToScreen(new Point(0, 0));
            this._deviceMngPop.Top = point.Y / dpiY;
            this._deviceMngPop.Left = point.X / dpiY + DeviceMngTabItem.ActualWidth * vm.ScaleX;
            // With this window as owner, the popup stays above it and is minimized and closed with
            // it. It also shares the window's view model for its bindings.
            this._deviceMngPop.Owner = window;
            this._deviceMngPop.DataContext = window.DataContext;
        }

        #region IMonitorChange Members

        /// <summary>
        /// 設定を戻したときの処理
        /// </summary>
        private void BackEquipmentSetting()
        {
            // The setup page is removed first, so the rebuilt device tab is empty again and
            // matches the state ItemTabSelectedChange expects before it shows the popup.
            this.DeviceMngTabItem.Content = null;
            // A null e skips the OriginalSource check in TabItem_Selected, which then reopens the
            // popup at Loaded priority.
            this.TabItem_Selected(DeviceMngTabItem, null);
        }

        /// <summary>
        /// 設定を終了したときの処理
        /// </summary>
        private void FinishedEquipmentSetting()
        {
            // Broadcasts a device change, which ItemSettingsChanged maps to refreshing the system
            // page's tooltip if that page exists.
            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Device);
            // Marks the master data unsynced. In HSMode 1 the next ItemTabClosing then offers to
            // save it, unless a save was already declined.
            MasterWindow._dbUnsyncFlg = true;
        }

        #endregion

        /// <summary>
        /// タブに触れた時
        /// </summary>
        /// <param name="sender">TabItem</param>
        /// <param name="e">RoutedEventArgs</param>
        private void TabItem_Changing(object sender, MouseButtonEventArgs e)
        {
            // Runs on a mouse press on a tab, so the unsaved-edit question can be asked before the
            // selection moves. Presses are accepted only on the tab itself or on its header
            // TextBlock.
            TabItem clickTabItem = sender as TabItem;
            TabItem sourceTabItem = e.Source as TabItem;

            // Presses that come from inside a page, such as its buttons or inner tabs, fail both
            // header comparisons and return without any question.
            if (sourceTabItem != null)
            {
                //Headerで対象TabItemを確認する
                if (clickTabItem.Header != sourceTabItem.Header)
                {
                    return;
                }
            }
            else
            {
                TextBlock sourceTextBlock = e.Source as TextBlock;
                if (sourceTextBlock != null)
                {
                    if (clickTabItem.Header != sourceTextBlock)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }


            //システム_パーツのインスタンスがまだ作られてない場合はなにもしない
            if (this._SystemSettingPart != null)
            {
                // A press on the tab that already holds the system page needs no question.
                if (clickTabItem == this._SystemSettingPart.Parent)
                {
                    return;
                }
                //システム_パーツの未保存チェック
                if (this._SystemSettingPart.SettingUpdateCheck())
                {
                    // Unsaved edits on the system page are confirmed before leaving it. With no
                    // edits the method returns and normal selection proceeds.
                    Window parentWindow = Window.GetWindow(this);
                    ASMMessageBox msg = new ASMMessageBox(SettingResource.USER_SETTING_PART_0008, SettingResource.USER_SETTING_PART_0007,
                        MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, parentWindow);
                    msg.ShowDialog();
                    // OK discards the pending edits and selects the pressed tab at once. That
                    // switch unselects the system tab and throws its page away.
                    if (msg.Result == MessageBoxResult.OK)
                    {
                        this._SystemSettingPart.SettingUpdateCheckClear();
                        clickTabItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        // 更新中ﾁｪｯｸﾒｯｾｰｼﾞを出す
        /// </summary>
        /// <returns></returns>
        private MessageBoxResult UpdateCheckMessage()
        {
            // OK is returned when there is no system page or no unsaved edits. ItemTabClosing
            // reads OK as permission to close.
            MessageBoxResult result = MessageBoxResult.OK;
            if (this._SystemSettingPart != null)
            {
                if (this._SystemSettingPart.SettingUpdateCheck())
                {
                    Window parentWindow = Window.GetWindow(this);
                    ASMMessageBox msg = new ASMMessageBox(SettingResource.USER_SETTING_PART_0008, SettingResource.USER_SETTING_PART_0007,
                        MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK, parentWindow);
                    msg.ShowDialog();
                    result = msg.Result;
                }
            }
            return result;
        }

        private MessageBoxResult MasterUpdateCheckMessage()
        {
            // Unlike UpdateCheckMessage, the Yes/No question is asked whenever a system page
            // exists, whether or not it has edits. With no page the method returns OK, which
            // ItemTabClosing treats as not Yes.
            MessageBoxResult result = MessageBoxResult.OK;
            if (this._SystemSettingPart != null)
            {
                Window parentWindow = Window.GetWindow(this);
                ASMMessageBox msg = new ASMMessageBox(SettingResource.USER_SETTING_PART_0009, SettingResource.USER_SETTING_PART_0007,
                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.OK, parentWindow);
                msg.ShowDialog();
                result = msg.Result;
            }
            return result;
        }

        private ASMFreeMessageBox.FreeMessageBoxResult UpdateCheckFreeMessage()
        {
            // Three buttons with Button3 as the default result. ItemTabClosing acts only on
            // Button1 (save) and Button2 (close without saving); None comes back when no system
            // page exists.
            ASMFreeMessageBox.FreeMessageBoxResult result = ASMFreeMessageBox.FreeMessageBoxResult.None;

            if (this._SystemSettingPart != null)
            {
                Window parentWindow = Window.GetWindow(this);
                ASMFreeMessageBox msg = new ASMFreeMessageBox(SettingResource.USER_SETTING_PART_0010, MainAPResource.MF_MSG_CONFIRMATION_TITLE,
                SettingResource.USER_SETTING_PART_0011, SettingResource.USER_SETTING_PART_0012, SettingResource.USER_SETTING_PART_0013, MessageBoxImage.Question, ASMFreeMessageBox.FreeMessageBoxResult.Button3);
                msg.ShowDialog();
                result = msg.Result;
            }
            return result;

        }

        /// <summary>
        /// マスターの保存
        /// </summary>
        private async void masterSave()
        {
            UserDataModel userInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
            // A non-admin user gets a message and a flagged sync error, and nothing is saved. The
            // return comes before the progress bar or any file is touched.
            if (0 == userInfo.AdminFlag)
            {
                MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Asterisk,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                MasterWindow._dbsyncErr = true;
                return;
            }
            // The file names are appended directly, so the CSVFilePath setting must end with a
            // path separator for the files to land inside that folder.
            string cd = ConstantManager.Instance.GetAsString("CSVFilePath");
            string dbPath = cd + "masterDB.bak";
            string dbPath2 = cd + "masterDB_old.bak";
            string excPath = cd + "exclusion.dat";
            // The temporary save file sits in the user's temp folder. _wpd_RunWorkerCompleted
            // builds the same path to move the result into place.
            string masterSavePath = Path.GetTempPath() + "mastersaveDBTmp.bak";
            string pcKey = String.Empty;
            try
            {
                // This PC's key is the physical address of the first interface that is neither
                // loopback nor tunnel, as PhysicalAddress.ToString gives it. It is written to and
                // compared with the exclusion file.
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                        ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    {
                        pcKey = ni.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
            }

            // From here on, every early return closes this progress bar before showing its error.
            // Its cancel action is MasterSaveCancel.
            this._progress = new ProgressSetting();
            Window parentWindow = Window.GetWindow(this);
            this._progress.ShowProgressBar(parentWindow, SettingMessageResource.MNT_CTL_MNG_PROG_SAVE, this.MasterSaveCancel);

            StreamWriter writer = null;
            StreamReader reader = null;

            FileStream fs = null;
            int pcResult = -1;
            string exclusionFileStr = String.Empty;
            try
            {
                //ファイルを開く（存在しない場合は作成する）
                fs = new FileStream(excPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            catch (IOException ioEx)
            {
                this._progress.CloseProgressBar();

                // Two HResult ranges lead to the COMMON_0016 message. Any other IO error, and any
                // non-IO exception below, leads to the generic save error. Both paths flag a sync
                // error through mode 1.
                uint hResult = (uint)ioEx.HResult;
                //ネットワーク関連のエラー
                if ((0x80070035u <= hResult && hResult <= 0x8007003Cu) || (0x80070040u <= hResult && hResult <= 0x80070047u))
                {
                    DispProcErrorMessageAny(Properties.Resources.COMMON_0016, Properties.Resources.COMMON_0014, 1);
                    return;
                }
                DispProcErrorMessage(1);
                return;
            }
            catch (Exception ex)
            {
                this._progress.CloseProgressBar();

                DispProcErrorMessage(1);
                return;
            }

            try
            {
                reader = new StreamReader(fs);
            }
            catch (Exception ex)
            {
                this._progress.CloseProgressBar();

                fs.Close();
                fs.Dispose();
                fs = null;
                DispProcErrorMessage(1);
                return;
            }

            try
            {
                // The exclusion file acts as a claim. An empty file (Peek returns -1) is claimed
                // by this PC. A first line equal to this PC's key means the claim is already held,
                // and the save goes ahead without rewriting it.
                pcResult = reader.Peek();
                if (pcResult != -1)
                {
                    string exclusionFileLine = reader.ReadLine();
                    exclusionFileStr = exclusionFileLine;

                    //保存したパソコンのキーと違う
                    if (pcKey != exclusionFileStr)
                    {
                        //最終保存から1時間以上たってるかどうかの確認
                        DateTime lastAccessTime = File.GetLastWriteTime(excPath);
                        // A claim written by another key is honoured for one hour after the file's
                        // last write. At 59 minutes TotalHours is about 0.98, so the save is
                        // refused; at 61 minutes it is about 1.02, and the claim is replaced.
                        TimeSpan timeSpan = DateTime.Now.Subtract(lastAccessTime);

                        //最終アクセスから一時間以上経過されていたら飛ばして続行
                        if (!(timeSpan.TotalHours < 1))
                        {
                            // A stale claim is replaced by deleting the file and opening a new,
                            // empty one through the same path.
                            try
                            {
                                //読み込み状態を切る
                                if (reader != null)
                                {
                                    reader.Close();
                                    reader.Dispose();
                                    reader = null;
                                }
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }

                                //上書きするとき用の処理
                                File.Delete(excPath);
                                // The recreated file is empty, so setting pcResult to -1 below
                                // sends it through the same claim-writing step as a new file.
                                fs = new FileStream(excPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                                reader = new StreamReader(fs);
                                // Marks the fresh file for writing this PC's key.
                                pcResult = -1;
                            }
                            catch (Exception ex2)
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                this._progress.CloseProgressBar();

                                DispProcErrorMessage(1);
                                return;
                            }
                        }
                        else
                        {
                            //他のパソコンが保存中のため中断
                            this._progress.CloseProgressBar();

                            // Another PC holds a recent claim: both handles are released and the
                            // save stops with the COMMON_0015 message.
                            reader.Close();
                            reader.Dispose();
                            reader = null;
                            fs.Close();
                            fs.Dispose();
                            fs = null;
                            DispProcErrorMessageAny(Properties.Resources.COMMON_0015, Properties.Resources.COMMON_0014, 1);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._progress.CloseProgressBar();

                DispProcErrorMessage(1);
                reader.Close();
                reader.Dispose();
                reader = null;
                fs.Close();
                fs.Dispose();
                fs = null;
                return;
            }

            // The key is written only for an empty or recreated file. A claim already held by this
            // PC is left as it is.
            if (pcResult == -1)
            {
                //新しくファイルを作る
                try
                {
                    //ライタの作成
                    writer = new StreamWriter(fs);
                }
                catch (Exception ex)
                {
                    this._progress.CloseProgressBar();

                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    DispProcErrorMessage(1);
                    return;


                }

                //自身のIDを書き込む
                try
                {

                    // The claim is a single line holding this PC's key; _wpd_RunWorkerCompleted
                    // compares it with its own key before deleting the file.
                    writer.WriteLine(pcKey);
                }
                catch (Exception ex)
                {
                    this._progress.CloseProgressBar();

                    writer.Close();
                    writer.Dispose();
                    writer = null;
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    DispProcErrorMessage(1);
                    return;


                }
                // Closing the writer flushes the key line to the file.
                writer.Close();
                writer.Dispose();
                writer = null;
            }
            // All handles are released before the backup copy and the work start. The exclusion
            // file stays on disk as the claim until the completion handler removes it.
            reader.Close();
            reader.Dispose();
            reader = null;
            fs.Close();
            fs.Dispose();
            fs = null;
            // Backup rotation: the current masterDB.bak is copied to masterDB_old.bak, replacing
            // any earlier old copy. A copy is used, not a move, so masterDB.bak stays until the
            // completion handler replaces it.
            if (File.Exists(dbPath))
            {
                if (File.Exists(dbPath2))
                {
                    try
                    {
                        File.Delete(dbPath2);
                    }
                    catch (Exception ex)
                    {
                        this._progress.CloseProgressBar();

                        DispProcErrorMessage(1);
                        return;

                    }
                }
                try
                {
                    // A failure here stops the save after the claim has been written. The
                    // exclusion file then stays with this PC's key, which later saves from this PC
                    // still accept.
                    File.Copy(dbPath, dbPath2);
                }
                catch (Exception ex)
                {
                    this._progress.CloseProgressBar();

                    DispProcErrorMessage(1);
                    return;

                }
            }
            #region 新規
            // The work dialog is disposed when this block ends, right after RunWork returns. The
            // handlers subscribed here are the only path that reports the result.
            using (_wpd = new WorkProgressDialog())
            {

                // A wait cursor for the time the work is being set up; it is reset to the arrow
                // after the block.
                this.Cursor = Cursors.Wait;


                // プログレス進捗
                this._wpd.ProgressChanged += _wpd_ProgressChangedSave;
                // ワーク完了時
                this._wpd.RunWorkerCompleted += _wpd_RunWorkerCompleted;
                // 完了時マスターDBのファイルパスを記憶
                this._maintenance?.SetSaveFilePath(masterSavePath);
                // マスターDBのファイルパスの保存
                this._check?.SaveMasterDBData(masterSavePath, this._wpd);
                // Waits until no other database access holds the semaphore. It is released only in
                // _wpd_RunWorkerCompleted, so every run started here has to reach that handler.
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                Window wnd = Window.GetWindow(this);
                // Hit-testing on the window is turned off, and the saving flag raised, for the
                // whole save; the completion handler restores both.
                wnd.IsHitTestVisible = false;
                MasterWindow._masterSaving = true;
                // ワーク開始
                this._wpd.RunWork();
            }

            // Reached once the dialog block has ended.
            this.Cursor = Cursors.Arrow;
            #endregion



        }

        /// <summary>
        /// Mode 1 marks a save failure: it flags a sync error and logs a save error. Any other mode
        /// logs a load error only. Every call in this code passes 1.
        /// </summary>
        private void DispProcErrorMessage(int mode)
        {
            MessageBox.Show(Properties.Resources.COMMON_0013, Properties.Resources.COMMON_0014, MessageBoxButton.OK, MessageBoxImage.Exclamation,MessageBoxResult.OK, MessageBoxOptions.None);
            if (mode == 1)
            {
                MasterWindow._dbsyncErr = true;
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE_ERR", 0, 0, 0);
            }
            else
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD_ERR", 0, 0, 0);
            }
        }

        /// <summary>
        /// Same as DispProcErrorMessage, but with the caller's text and title instead of the fixed
        /// save-error message.
        /// </summary>
        private void DispProcErrorMessageAny(string msg, string title, int mode)
        {
            MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Exclamation,
                MessageBoxResult.OK, MessageBoxOptions.None);
            if (mode == 1)
            {
                MasterWindow._dbsyncErr = true;
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE_ERR", 0, 0, 0);
            }
            else
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD_ERR", 0, 0, 0);
            }
        }

        /// <summary>
        /// Master Save Cancel 処理（キャンセルボタン押し処理）
        /// </summary>
        private void MasterSaveCancel()
        {
            // Cancels the remote save first and then the work dialog. _wpd is the instance created
            // by the most recent masterSave.
            SMRemoteObjectManager.Instance.DBMaintenance.SaveDBDataCancel();
            this._wpd.cancel();

        }

        #region イベント

        /// <summary>
        /// Masterの保存ワークプログレス:進捗
        /// </summary>
        /// <param name="sender">該当コントロール</param>
        /// <param name="e">イベント引数</param>
        private void _wpd_ProgressChangedSave(object sender, ProgressChangedEventArgs e)
        {
            // Progress is forwarded only while a progress bar exists. _progress is created in
            // masterSave before the work starts.
            if (this._progress != null)
            {

                int percent = (int)e.ProgressPercentage;
                
                // The 50 percent report is the handoff point. If the check result is OK, the local
                // save runs and its own progress drives the bar until it is done.
                if (percent == 50)
                {

                    if (this._check.Result == (int)FW.Common.Asdb50050DataModel.Asdb50050ResultValue.OK)
                    {
                        _maintenance.SaveDBDataLocal();
                        // Polls every 100 ms and stops only when Progress reads exactly 100. A
                        // 30-second local save therefore takes about 300 passes of this loop
                        // inside the event handler.
                        while (true)
                        {
                            this._progress.ProgressChange(_maintenance.Progress);
                            if (_maintenance.Progress == 100)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    // Called with the check result whether or not the local save ran.
                    this._check.FinishProcess(this._check.Result);

                }
                else
                {
                    // Every percentage other than 50 goes straight to the bar.
                    this._progress.ProgressChange(percent);
                }
            }
        }



        /// <summary>
        /// プロセスログのワークプログレス:完了
        /// </summary>
        /// <param name="sender">該当コントロール</param>
        /// <param name="e">イベント引数</param>
        private void _wpd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool dispErr = false;
            // A non-OK result reboots the service manager. Up to five attempts are made, one
            // second apart, stopping at the first call that does not throw. For example, two
            // failures and then a success make three calls and two seconds of sleep; five failures
            // end the loop without any message.
            if (this._check.Result != (int)FW.Common.Asdb50050DataModel.Asdb50050ResultValue.OK)
            {
                //ASDBサービス再起動
                for (int i = 0; i < 5; ++i)
                {
                    try
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.ASMServiceManagerReboot();
                        break;
                    }
                    catch (Exception ex) 
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                }
                // The restart check runs whether or not a reboot call succeeded.
                this._check.CheckRestartASMServiceManager();
            }

            // The progress bar is closed before any result message, on every path including
            // cancel.
            this._progress.CloseProgressBar();

            // After a cancel no result or error message is shown, but the cleanup at the end still
            // runs.
            if (false == e.Cancelled)
            {
                //リストア結果表示
                if (this._check.Result == (int)FW.Common.Asdb50050DataModel.Asdb50050ResultValue.OK)
                {
                    // These paths must match the ones built in masterSave, or the saved file and
                    // the claim are not found.
                    string cd = ConstantManager.Instance.GetAsString("CSVFilePath");
                    string dbPath = cd + "masterDB.bak";
                    string tempPath = cd + "masterDB.tmp";
                    string excFilePath = cd + "exclusion.dat";
                    string dbsaveDbPath = Path.GetTempPath() + "mastersaveDBTmp.bak";

                    try
                    {
                        // Two moves with deletes in between: File.Move does not overwrite an
                        // existing target. The save first goes to masterDB.tmp in the same folder,
                        // and then replaces masterDB.bak.
                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }
                        File.Move(dbsaveDbPath, tempPath);

                        if (File.Exists(dbPath))

                        {
                            File.Delete(dbPath);
                        }
                        File.Move(tempPath, dbPath);

                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, " _wpd_RunWorkerCompleted:1" + ex.ToString());
                        this.DispProcErrorMessage(1);
                        dispErr = true;
                    }

                    if (!dispErr)
                    {
                        // The exclusion file is removed only when its first line equals this PC's
                        // key, so a claim taken over by another PC during the save is left in
                        // place.
                        if (File.Exists(excFilePath))
                        {
                            StreamReader reader = null;
                            string pcKey = String.Empty;
                            string readID = String.Empty;
                            try
                            {
                                // Recomputes this PC's key exactly as masterSave did, so the
                                // comparison below matches the line it wrote.
                                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                                {
                                    if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                                        ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                                    {
                                        pcKey = ni.GetPhysicalAddress().ToString();
                                        break;
                                    }
                                }
                            }
                            catch (Exception excep)
                            {
                                APLog.PrintEx("ASM300", APLog.LogLevel.Error, " _wpd_RunWorkerCompleted:1" + excep.ToString());
                                this.DispProcErrorMessage(1);
                                dispErr = true;
                            }
                            try
                            {
                                // Only the first line is read; that line holds the key.
                                reader = new StreamReader(excFilePath);
                                readID = reader.ReadLine();


                            }
                            catch (Exception excep)
                            {
                                APLog.PrintEx("ASM300", APLog.LogLevel.Error, " _wpd_RunWorkerCompleted:2" + excep.ToString());
                                this.DispProcErrorMessage(1);
                                dispErr = true;
                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Close();
                                    reader.Dispose();
                                    reader = null;
                                }
                            }

                            try
                            {
                                // Any error in the steps above has already set dispErr, and that
                                // suppresses the success message below.
                                if (pcKey == readID)
                                {
                                    File.Delete(excFilePath);
                                }
                            }
                            catch (Exception excep)
                            {
                                APLog.PrintEx("ASM300", APLog.LogLevel.Error, " _wpd_RunWorkerCompleted:4" + excep.ToString());
                                this.DispProcErrorMessage(1);
                                dispErr = true;
                            }

                        }
                        // The success message and the clearing of the sync error happen only when
                        // the move and every exclusion-file step succeeded.
                        if (!dispErr)
                        {
                            System.Windows.MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK
                                , SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK, MessageBoxButton.OK, MessageBoxImage.Asterisk,
                                MessageBoxResult.OK, MessageBoxOptions.None);
                            MasterWindow._dbsyncErr = false;
                        }

                    }
                }
                else
                {
                    // Each known failure code gets its own message. A result matching none of
                    // these cases shows nothing, but still goes on to the reconnect calls.
                    switch (this._check.Result)
                    {
                        case (int)FW.Common.Asdb50050DataModel.Asdb50050ResultValue.ERR: // 失敗
                            System.Windows.MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_NG
                                , SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            break;
                        case (int)StatusCheck.ResultValue.ServiceStopError: // サービス停止失敗
                            System.Windows.MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_SERVICE_STOP_NG
                                , SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            break;
                        case (int)StatusCheck.ResultValue.ServiceStartError: // サービス起動失敗
                            System.Windows.MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_SERVICE_START_NG
                                , SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            break;
                        case (int)FW.Common.Asdb50050DataModel.Asdb50050ResultValue.LOGERR: // ログのインポートに異常終了
                            System.Windows.MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_LOG_IMPORT_NG
                                , SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            break;
                        case (int)StatusCheck.ResultValue.RegistryError: // 設定ファイルのインポートに異常終了
                            System.Windows.MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_REGISTRY_NG
                                , SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                            break;
                    }

                    // After a failed result, the main window's EventConnect and
                    // RemoteObjectConnect are called again. A successful save skips both.
                    MasterWindow appMaster = (MasterWindow)Application.Current.MainWindow;
                    appMaster.EventConnect();
                    appMaster.RemoteObjectConnect();
                }

            }
            // Always reached, even after a cancel or errors, and it balances the WaitAsync in
            // masterSave. The window is re-enabled through the application's main window, and the
            // saving flag is lowered.
            NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            Window wnd = Window.GetWindow(Application.Current.MainWindow);
            wnd.IsHitTestVisible = true;
            MasterWindow._masterSaving = false;
        }

        private string ChangeDeleteMessage(string message, SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo)
        {

            // Replacements run in order on the growing result, so a value that itself contains a
            // later token is replaced again by the later call.
            message = message.Replace("@AAAA", recorderCamerainfo.recorderName);
            message = message.Replace("@BBBB", recorderCamerainfo.recorderCatalogName);
            message = message.Replace("@XXXX", recorderCamerainfo.cameraName);
            message = message.Replace("@YYYY", recorderCamerainfo.cameraCatalogName);
            message = message.Replace("@GGGG", recorderCamerainfo.groupName);
            message = message.Replace("@MMMM", recorderCamerainfo.mapName);
            message = message.Replace("@UUUU", this._maintenance.EquipmentLoginId);

            return message;
        }

        #endregion
    }
}
