/*
 * Lets a user pick from a prepared list of equipment rows and, on Send or Save, registers the
 * chosen rows in the database, with Send also pushing configuration to the devices.
 * SetEquipmentInfo fills the grid. Both buttons check admin rights, take the shared database
 * semaphore and block input, then start an EquipmentCatalogListSetting fetch whose completion
 * handler matches offline rows against live device data, asks for confirmation and starts
 * bw_DoWork. bw_DoWork groups checked rows into batches and calls SendSetting for each row;
 * SendSetting picks a Register* method and marks the row's Icon, and the batch loop waits until
 * every row in the batch has an icon. bw_RunWorkerCompleted then unblocks input, runs follow-up
 * steps, restores the send flag and releases the semaphore. The _isDeviceSettingSend flag tells
 * the Register* methods whether to contact devices (Send) or only write the database (Save).
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.Equipments;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Lorvolin.Bus.Asx.FW.Common;
using System.Windows;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{

    /// <summary>
    /// AdvancedSettingInnerSendConfig.xaml の相互作用ロジック
    /// </summary>
    public partial class AdvancedSettingInnerSendConfig : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 進捗状況
        /// </summary>
        private EquipmentProgressView _progress = null;

        /// <summary>
        /// 表示対象のウィンドウ
        /// </summary>
        private System.Windows.Window _targetWindow = null;

        /// <summary>
        /// 常時録画設定反映完了後呼び出しデリゲード
        /// </summary>
        private TabItems.ItemContents.SettingContent.FinishEquipmentSetting _delegateFinishEquipmentSetting = null;

        /// <summary>
        /// ステー１で取得した機器リスト
        /// </summary>
        private IEnumerable _step1List = null;

        /// <summary>
        /// 子機リブートの必要性
        /// </summary>
        private bool _needChildReboot = false;

        /// <summary>
        /// 子機リブートの必要性
        /// </summary>
        public bool NeedChildReboot
        {
            // Backed by _needChildReboot. Inside this class the field is set to true only by the
            // select-all checkbox handler and is read only here, so the value exists for callers
            // that need to know whether a child reboot is due.
            get
            {
                return _needChildReboot;
            }
            set
            {
                _needChildReboot = value;
            }
        }

        /// <summary>
        /// ネットワークマイクが登録"されていた"かどうか
        /// </summary>
        private bool _isMicReged = false;

        /// <summary>
        /// 送信完了メッセージ
        /// </summary>
        private readonly string SEND_MESSAGE = SettingResource.EQUIPMENT_PROGRESS_VIEW_0002;

        /// <summary>
        /// 登録した機器情報リスト
        /// </summary>
        private ObservableCollection<AdvancedSettingTreeNodeViewModel> _registEquipmentInfoList = new ObservableCollection<AdvancedSettingTreeNodeViewModel>();

        /// <summary>
        /// アドバンストセッティング画面の戻る処理用デリゲード
        /// </summary>
        public delegate void BackDelegate();

        /// <summary>
        /// Callback run by BackBtn_Click. If it is left null, pressing the back button does
        /// nothing.
        /// </summary>
        private BackDelegate _delegateBack = null;

        /// <summary>
        /// Lets the hosting screen supply the back action. Nothing in this class assigns it.
        /// </summary>
        public BackDelegate DelegateBack
        {
            get
            {
                return _delegateBack;
            }
            set
            {
                _delegateBack = value;
            }
        }

        /// <summary>
        /// 一覧に出力するbinファイルの情報
        /// </summary>
        private Dictionary<string, RecorderBinModel> _recorderBinDic = new Dictionary<string, RecorderBinModel>();
        /// <summary>
        /// テナント送信数
        /// </summary>
        private int _TransCompletdeviceCount = 0;

        /// <summary>
        /// テナント送信総数
        /// </summary>
        private int _totalDeviceCount = 0;

        /// <summary>
        /// 機器設定情報リストを受け取るためのクラス
        /// </summary>
        private EquipmentCatalogListSetting _eqCatalogListSetteing = new EquipmentCatalogListSetting();

        /// <summary>
        /// イベント用 チェックボックスの状態が変化にフラグが立つ
        /// </summary>
        private bool _isAllCheckEdit = false;

        /// <summary>
        /// イベント用 チェックボックスの状態が変化にフラグが立つ
        /// </summary>
        private bool _isGridCheckEdit = false;

        /// <summary>
        /// 配信フラグ
        /// </summary>
        private bool _isDeviceSettingSend = true;

        /// <summary>
        /// 1つ前の配信フラグ
        /// </summary>
        private bool _isPreDeviceSettingSend = true;

        /// <summary>
        /// テナントの時刻同期マスタ設定のネットワークアドレス
        /// </summary>
        private string TimeSyncMasterIPAddr = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdvancedSettingInnerSendConfig()
        {
            // Must run first: BackBtn, SendBtn, SaveBtn and DeviceDataGrid are created by
            // InitializeComponent, and the handler wiring below would fail without them.
            InitializeComponent();
            this.BackBtn.Click += new RoutedEventHandler(this.BackBtn_Click);
            this.SendBtn.Click += new RoutedEventHandler(this.SendBtn_Click);
            this.SaveBtn.Click += new RoutedEventHandler(this.SaveBtn_Click);
            // The grid is bound to _registEquipmentInfoList once. SetDeviceList clears and refills
            // that same collection instead of replacing it, so the binding stays valid. Later code
            // casts ItemsSource back to ObservableCollection, which depends on this assignment.
            this.DeviceDataGrid.ItemsSource = _registEquipmentInfoList;
            // If the key is absent, _isDeviceSettingSend keeps its default of true, so devices are
            // contacted on Send.
            if (ConstantManager.Instance.CheckKey("IsDeviceSettingSend"))
            {
                // Only the value 1 turns device sending on. Any other integer, including 0, turns
                // it off.
                this._isDeviceSettingSend = ConstantManager.Instance.GetAsInt("IsDeviceSettingSend") == 1 ? true : false;
            }
            // UpdateButtonCheck queries the database each time it is called, so these two lines
            // perform two lookups. Both buttons start enabled only for an admin user; the checkbox
            // handlers may change that later.
            this.SendBtn.IsEnabled = UpdateButtonCheck();
            this.SaveBtn.IsEnabled = UpdateButtonCheck();
        }

        /// <summary>
        /// 一覧へボタンが押された時の処理
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {
            // The delegate is optional, so it is checked for null before the call.
            if (_delegateBack != null)
            {
                _delegateBack();
            }
        }

        /// <summary>
        /// 送信ボタンが押された時の処理
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private async void SendBtn_Click(object sender, RoutedEventArgs e)
        {
            #region Admin権限チェック
            // Admin rights are checked again on every click, not just in the constructor, because
            // they can change while the control is open. GetUserInfo fills asmUserData through the
            // ref argument.
            UserDataModel asmUserData = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref asmUserData);

            if (asmUserData.AdminFlag == (int)AdminFlag.OFF)
            {
                // The handler shows a notice and returns before the semaphore is taken, so there
                // is nothing to release on this path.
                MessageBox.Show(Properties.Resources.COMMON_0008,
                                Properties.Resources.COMMON_0006,
                                MessageBoxButton.OK,
                                MessageBoxImage.Information,
                                MessageBoxResult.OK);
                return;
            }
            #endregion
            
            // 自動スケジュールオブジェクト ロック
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            // Input is blocked only after the semaphore wait has finished. It is unblocked in
            // bw_RunWorkerCompleted, or on the cancel path of bwGetInfo_RunWorkerCompleted.
            Window.GetWindow(this).IsHitTestVisible = false;

            // この時点で配信フラグの状態を保存
            this._isPreDeviceSettingSend = this._isDeviceSettingSend;
            
            //機器情報を取得するバックグラウンドワーカーを作成
            BackgroundWorker bwGetInfo = new BackgroundWorker();
            bwGetInfo.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
            // The completion handler carries the Send flow forward: it reconciles the fetched data
            // and then starts the main bw_DoWork worker.
            bwGetInfo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwGetInfo_RunWorkerCompleted);
            // Only checked rows (and offline children of checked recorders) that are flagged
            // offline are collected, one per IP:port key. These are the devices whose live
            // settings are fetched so they can be turned into online entries.
            Dictionary<string, AdvancedSettingTreeNodeViewModel> allList = GetOfflineDeviceList(this.DeviceDataGrid.ItemsSource as ObservableCollection<AdvancedSettingTreeNodeViewModel>);
            // The fetched results are later read from _eqCatalogListSetteing.EqSettingInfoList and
            // RecorderPropertieDic in bwGetInfo_RunWorkerCompleted. The meaning of the remaining
            // flag arguments belongs to EquipmentCatalogListSetting.
            _eqCatalogListSetteing.GetEquipmentCatalogListSetting(bwGetInfo, new List<EquipmentSettingDataModel>(allList.Values), false, EquipmentCatalogSetting.EditType.New, true, null, true);

            // 進捗状況を表示
            _progress = new EquipmentProgressView(System.Windows.Visibility.Visible, null);
            // If SetEquipmentInfo did not supply a target window, the progress dialog is owned by
            // the window that contains this control.
            _progress.Owner = _targetWindow != null ? _targetWindow : System.Windows.Window.GetWindow(this);
            _progress.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            // The dialog opens at 0 percent with the bare message. bw_DoWork later adds the
            // "done/total" counts.
            _progress.ProgressChange(0);
            _progress.ProgressStringChange(SEND_MESSAGE);
            // ShowDialog runs a nested message loop, so this handler stays suspended until the
            // dialog is closed. Meanwhile the worker completion handlers still run on the
            // dispatcher, and bw_RunWorkerCompleted (or the cancel path) is what closes this
            // dialog.
            _progress.ShowDialog();
        }

        /// <summary>
        /// 保存ボタンが押された時の処理
        /// </summary>
        /// <param name="sender">イベントが発生したオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            #region Admin権限チェック
            // This is the same per-click admin check as in SendBtn_Click. A non-admin user returns
            // here before any lock is taken.
            UserDataModel asmUserData = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref asmUserData);

            if (asmUserData.AdminFlag == (int)AdminFlag.OFF)
            {
                MessageBox.Show(Properties.Resources.COMMON_0008,
                                Properties.Resources.COMMON_0006,
                                MessageBoxButton.OK,
                                MessageBoxImage.Information,
                                MessageBoxResult.OK);
                return;
            }
            #endregion

            // The wait cursor is set back to Arrow in bw_RunWorkerCompleted or on the cancel path.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            // 自動スケジュールオブジェクト ロック
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            // Input is blocked only after the semaphore is held, which matches the Send path.
            Window.GetWindow(this).IsHitTestVisible = false;

            // この時点で配信フラグの状態を保存
            this._isPreDeviceSettingSend = this._isDeviceSettingSend;

            // キャンセルでやった場合もこのような処理
            this._isDeviceSettingSend = false;
            //機器情報を取得するバックグラウンドワーカーを作成
            BackgroundWorker bwGetInfo = new BackgroundWorker();
            bwGetInfo.ProgressChanged += new ProgressChangedEventHandler(this.bw_ProgressChanged);
            bwGetInfo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwGetInfo_RunWorkerCompleted);
            // Save passes an empty list, so no device is queried. Because _isDeviceSettingSend was
            // set to false just above, the Register* methods skip CGI and bin uploads and only
            // write the database, and SendSetting marks rows with transparent icons. The flag is
            // restored from _isPreDeviceSettingSend when the run ends. No progress dialog is
            // created on this path.
            _eqCatalogListSetteing.GetEquipmentCatalogListSetting(bwGetInfo, new List<EquipmentSettingDataModel>(), false, EquipmentCatalogSetting.EditType.New, true, null, true);
        }

        /// <summary>
        /// 通知状況を受け取って表示をする
        /// </summary>
        /// <param name="sender">バックグラウンドワーカー</param>
        /// <param name="e">Progress値</param>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // _progress is null if Send has never run, because the Save path does not create a
            // progress dialog.
            if (_progress != null)
            {
                _progress.ProgressChange(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// プラグイン機器情報受け取り後の操作
        /// </summary>
        private void bwGetInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null list means nothing was fetched (as on Save), so the reconciliation is skipped
            // and only the bin merge and later steps run.
            if (_eqCatalogListSetteing.EqSettingInfoList != null)
            {
                // Every fetched device setting is compared against every grid row, so the cost is
                // fetched count × row count.
                foreach (var setteing in _eqCatalogListSetteing.EqSettingInfoList)
                {
                    foreach (AdvancedSettingTreeNodeViewModel viewData in this.DeviceDataGrid.ItemsSource)
                    {
                        // Unchecked rows are left untouched, and they are not sent later either.
                        if (viewData.IsChecked == true)
                        {

                            // オフライン機器かどうか
                            if (viewData.RecorderInfo.IPAddress == setteing.RecorderInfo.IPAddress &&
                                viewData.RecorderInfo.HttpPortNo == setteing.RecorderInfo.HttpPortNo &&
                                viewData.OffLineFlag)
                            {
                                // 不要な文字列を取り除く
                                string modelString = DeviceSettingCommon.SplitCameraModelName(setteing.RecorderInfo.DispCatalogName);
                                // The model names are logged before comparing. A row is matched
                                // only when its IP, HTTP port and offline flag agree with the
                                // fetched setting, and then both its catalog name and its display
                                // name (compared with the fetched display name after
                                // SplitCameraModelName) must be equal.
                                APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Offline model :" + viewData.RecorderInfo.DispCatalogName + ", " + viewData.RecorderInfo.CatalogName);
                                APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Online model :" + setteing.RecorderInfo.CatalogName + ", " + modelString);
                                // 機種名が一致するかどうか
                                if (setteing.RecorderInfo.CatalogName == viewData.RecorderInfo.CatalogName &&
                                    modelString == viewData.RecorderInfo.DispCatalogName)
                                {
                                    // Once the names match, the row is treated as online. This can
                                    // be reversed below if the compatibility check fails.
                                    viewData.OffLineFlag = false;

                                    // 子カメラのCGIを解析して番号と"0"を入れ替える
                                    if (viewData.Cgis != null)
                                    {
                                        // アラーム通知先ＣＧＩ
                                        if (viewData.Cgis.ContainsKey("Camera_Setting_RegAddr_Cgi"))
                                        {
                                            // Rewrites the row's alarm-notification CGI so that it
                                            // uses the notification slot the live device already
                                            // uses for the same address (see ChangeRegAddr).
                                            ChangeRegAddr(setteing, viewData);
                                        }
                                    }

                                    // NAのランタイムはペアリング時以外に不正な情報を送信するので、
                                    // MACアドレス以外を送信してはならない
                                    if (setteing.RecorderInfo.FailoverMode == (int)FailoverMode.Standby)
                                    {
                                        // A device in standby failover mode is marked StandbyErr
                                        // and takes only the fetched model and MAC address. It
                                        // skips the compatibility checks and the per-type child
                                        // merging. SendSetting later reports message 0009 for it.
                                        viewData.StandbyErr = true;
                                        viewData.RecorderInfo = setteing.RecorderInfo.Clone() as EquipmentModel;
                                        viewData.MacAddress = setteing.RecorderInfo.MacAddress;
                                    }
                                    else
                                    {
                                        // Set when any child camera fails the model, compression
                                        // or resolution check below.
                                        bool versionErroFlg = false;

                                        // Only rows whose upper-cased model name contains one of
                                        // these seven substrings go through the compatibility
                                        // checks. Other rows go straight to applying the fetched
                                        // data.
                                        if (viewData.ModelName.ToUpper().Contains("NX400") ||
                                            viewData.ModelName.ToUpper().Contains("NX200") ||
                                            viewData.ModelName.ToUpper().Contains("NX300") ||
                                            viewData.ModelName.ToUpper().Contains("ND400") ||
                                            viewData.ModelName.ToUpper().Contains("NV250") ||
                                            viewData.ModelName.ToUpper().Contains("NV300") ||
                                            viewData.ModelName.ToUpper().Contains("NX100"))
                                        {
                                            // The latest known version is formatted with two
                                            // decimals in en-US culture so the decimal mark is
                                            // '.', for example 3.5 becomes "3.50", and can be
                                            // compared as a string with the looked-up version.
                                            double lastVer = RecorderSettingManager.Instance.GetRecorderLastVersion(viewData.ModelName);
                                            string lastverstr = lastVer.ToString("0.00", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                            // Looks up the version string that matches the
                                            // device's reported VersionNo. The children are
                                            // checked only when this differs from the latest
                                            // version.
                                            string offlineVerStr = RecorderSettingManager.Instance.SearchRecorderLastVersion
                                                                        (viewData.ModelName, setteing.RecorderInfo.VersionNo);
                                            if (offlineVerStr != lastverstr)
                                            {
                                                // その機種が持つVISソフトバージョンがMC側のVISソフトバージョンと異なる場合
                                                // カメラとの互換性チェック
                                                int modelid = RecorderSettingManager.Instance.GetRecorderId(viewData.ModelName);
                                                // Each child is checked in turn. The first failing
                                                // child sets versionErroFlg and breaks out, so later
                                                // children are not checked.
                                                foreach (var chVisionAdvancedSetting in viewData.Nodes)
                                                {
                                                    // 接続カメラの互換性チェック
                                                    if (!RecorderSettingManager.Instance.IsSupportModel
                                                        (viewData.ModelName, offlineVerStr, chVisionAdvancedSetting.CamModel.DispCatalogName))
                                                    {
                                                        // 未対応カメラ
                                                        versionErroFlg = true;
                                                        break;
                                                    }
                                                    // VISモデルはS3処理が存在しない為
                                                    if (!chVisionAdvancedSetting.CamModel.DispCatalogName.Contains("SMR10"))
                                                    {
                                                        // 動画圧縮方式互換性チェック
                                                        int checkCompressType = 0;
                                                        // Children whose display catalog name contains the
                                                        // listed substring skip the compression and
                                                        // resolution checks. For the rest, GetCompressType
                                                        // returns the compression types allowed for that
                                                        // model and version; a null table counts as
                                                        // unsupported.
                                                        System.Data.DataTable compressTbl = DeviceSettingAssistant.GetCompressType(chVisionAdvancedSetting.AdvancedViewModel.SearchModelName
                                                            , modelid, offlineVerStr, viewData.RecorderInfo.DispCatalogName, false, ref checkCompressType);
                                                        if (compressTbl == null)
                                                        {
                                                            // 未対応カメラ
                                                            versionErroFlg = true;
                                                            break;
                                                        }
                                                        bool chkCompress = false;
                                                        // An empty table also counts as unsupported.
                                                        // Otherwise column 1 of some row must equal the
                                                        // child's CompressionTechnology.
                                                        if (compressTbl.Rows.Count > 0)
                                                        {
                                                            foreach (var model in compressTbl.Rows)
                                                            {
                                                                // Column 1 is read as an int and compared with the
                                                                // chosen compression code. The first match ends the
                                                                // search.
                                                                if ((int)((System.Data.DataRow)model).ItemArray[1] == chVisionAdvancedSetting.AdvancedViewModel.CompressionTechnology)
                                                                {
                                                                    chkCompress = true;
                                                                    break;
                                                                }
                                                            }
                                                            // 未対応カメラ
                                                            if (!chkCompress)
                                                            {
                                                                versionErroFlg = true;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // 未対応カメラ
                                                            versionErroFlg = true;
                                                            break;
                                                        }
                                                        // The resolution check runs only for model names
                                                        // containing this one substring, and only after the
                                                        // compression check has passed.
                                                        if (!versionErroFlg && viewData.ModelName.Contains("NX400"))
                                                        {
                                                            //解像度互換性チェック
                                                            int checkResolution = 0;
                                                            // Returns the resolutions allowed for the child's
                                                            // compression type. Column 1 of some row must equal
                                                            // Stream1Resolution.
                                                            System.Data.DataTable resolutionTbl = DeviceSettingAssistant.GetMpegH264Resolution(chVisionAdvancedSetting.AdvancedViewModel.SearchModelName,
                                                                (CompressType)(byte)chVisionAdvancedSetting.AdvancedViewModel.CompressionTechnology, 0, 0,
                                                                chVisionAdvancedSetting.AdvancedViewModel, offlineVerStr, false, modelid, ref checkResolution, null);
                                                            bool chkResolution = false;
                                                            // If a matching resolution is found, the loop
                                                            // continues to the next child. If none is found, or
                                                            // the table is empty, the row is flagged.
                                                            if (resolutionTbl.Rows.Count > 0)
                                                            {
                                                                foreach (var model in resolutionTbl.Rows)
                                                                {
                                                                    if ((int)((System.Data.DataRow)model).ItemArray[1] == chVisionAdvancedSetting.AdvancedViewModel.Stream1Resolution)
                                                                    {
                                                                        chkResolution = true;
                                                                        break;
                                                                    }
                                                                }
                                                                // 対応カメラ
                                                                if (chkResolution) continue;
                                                                // 未対応カメラ
                                                                versionErroFlg = true;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                // 未対応カメラ
                                                                versionErroFlg = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                // A failed check turns the row back to offline and
                                                // sets VersionErr. SendSetting then reports message
                                                // 0008, and on Send the row is not registered as
                                                // online.
                                                if (versionErroFlg)
                                                {
                                                    viewData.OffLineFlag = true;
                                                    viewData.VersionErr = true;
                                                }
                                            }
                                        }

                                        // Live data is merged into the row only when there is no
                                        // version error.
                                        if (!viewData.VersionErr)
                                        {
                                            // スケジュールを送信する前提に
                                            if (null != viewData.SchView)
                                            {
                                                // Marks the schedule view as having input, so that
                                                // RegisterRecorder can write a schedule for this
                                                // row.
                                                viewData.SchView.IsScheInput = true;
                                            }

                                            //需要な設定
                                            setteing.RecorderInfo.EquipmentId = 0;
                                            // The fetched model's EquipmentId was cleared on the
                                            // line above, and it takes the user's name and
                                            // four-stream mode. At 511 it replaces RecorderInfo,
                                            // so these user choices survive that overwrite.
                                            setteing.RecorderInfo.EquipmentName = viewData.RecorderInfo.EquipmentName;
                                            setteing.RecorderInfo.FourStreamMode = viewData.RecorderInfo.FourStreamMode;

                                            EquipmentSettingType equipmentType = viewData.EquipmentType;

                                            // Camera, encoder and mic rows with children take the
                                            // fetched camera stored under the same EncChannelId.
                                            // Rows without children take the first fetched camera.
                                            // Recorder rows get one new child node per fetched
                                            // camera.
                                            switch (equipmentType)
                                            {
                                                case EquipmentSettingType.Camera:
                                                case EquipmentSettingType.Encoder:
                                                case EquipmentSettingType.NetworkMic:
                                                    // 子カメラ追加
                                                    if (viewData.Nodes.Count > 0)
                                                    {
                                                        foreach (var visionAdvancedSetting in viewData.Nodes)
                                                        {
                                                            // イーサネット接続で既存機器に上書きすると
                                                            // 1CHの情報が埋められないので入れる
                                                            if (setteing.RecorderInfo.CameraList.ContainsKey(visionAdvancedSetting.CamModel.EncChannelId))
                                                            {
                                                                // Children whose EncChannelId is missing from the
                                                                // fetched list keep their current CamModel.
                                                                visionAdvancedSetting.CamModel = setteing.RecorderInfo.CameraList[visionAdvancedSetting.CamModel.EncChannelId];
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        foreach (var ch in setteing.RecorderInfo.CameraList)
                                                        {
                                                            // Only the first entry of the fetched camera list is
                                                            // used; the break stops after one.
                                                            viewData.CamModel = ch.Value;
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                case EquipmentSettingType.Recorder:
                                                    {
                                                        // 子カメラ追加
                                                        EquipmentSettingDataConvert dataConvert = new EquipmentSettingDataConvert();
                                                        // The new children are appended after any existing
                                                        // child nodes. Each one's setting data is looked up
                                                        // in SetDataList by the camera's ChannelId.
                                                        foreach (var camInfo in setteing.RecorderInfo.CameraList.Values)
                                                        {
                                                            EquipmentSettingTreeNodeViewModel tmp = new EquipmentSettingTreeNodeViewModel();
                                                            tmp.Icon = ResourceAssistant.GetCameraIcon(camInfo.PanTiltType);
                                                            tmp.IconSelected = ResourceAssistant.GetCameraSelectedIcon(camInfo.PanTiltType);
                                                            tmp.Text = camInfo.CameraName;
                                                            tmp.IsRegisted = true;
                                                            tmp.Nodes = new ObservableCollection<EquipmentSettingTreeNodeViewModel>();
                                                            tmp.CamModel = camInfo;
                                                            // The child's hardware type comes from its catalog
                                                            // name and version, not from the parent's type.
                                                            tmp.EquipmentType = dataConvert.GetEquipmentHardwareType(camInfo.CatalogName, camInfo.VersionNo);
                                                            tmp.SetDataDic = setteing.SetDataList[camInfo.ChannelId];
                                                            tmp.FtpPort = camInfo.FtpPortNo;
                                                            tmp.HttpPort = camInfo.HttpPortNo;
                                                            tmp.IpAddress = camInfo.IPAddress;
                                                            tmp.UserName = camInfo.CameraLogId;
                                                            tmp.Version = camInfo.VersionNo;
                                                            tmp.OffLineFlag = false;
                                                            tmp.Parent = viewData;
                                                            // The temporary EquipmentSettingTreeNodeViewModel is
                                                            // wrapped in an AdvancedSettingTreeNodeViewModel so
                                                            // the child matches the type of the other grid
                                                            // nodes.
                                                            viewData.Nodes.Add(new AdvancedSettingTreeNodeViewModel(tmp));
                                                        }
                                                    }
                                                    break;
                                            }

                                            // A clone of the fetched model (with the user fields
                                            // set above) becomes the row's RecorderInfo, and the
                                            // MAC address is copied as well.
                                            viewData.RecorderInfo = setteing.RecorderInfo.Clone() as EquipmentModel;
                                            viewData.MacAddress = setteing.RecorderInfo.MacAddress;
                                        }
                                    }
                                }
                            }
                            // 機器は録画機だけどカメラをマルチキャストで表示する場合
                            if (viewData.EquipmentType == EquipmentSettingType.Recorder)
                            {
                                // This second pass covers cameras listed under a recorder that are
                                // reached directly. It runs for every checked recorder row,
                                // whether or not the row itself matched above, and compares each
                                // offline child's IP and port with the fetched device.
                                foreach (var chViewData in viewData.Nodes)
                                {
                                    // オンラインかどうか
                                    // 機器と子機のアドレスが一致するかどうか
                                    if (chViewData.OffLineFlag &&
                                        chViewData.IpAddress == setteing.RecorderInfo.IPAddress &&
                                        chViewData.HttpPort == setteing.RecorderInfo.HttpPortNo)
                                    {
                                        // 不要な文字列を取り除く
                                        string offlineModelString = DeviceSettingCommon.SplitCameraModelName(chViewData.CamModel.DispCatalogName);
                                        // 工事モデルを削除
                                        string offlinecatalogName = chViewData.CamModel.CatalogName.Replace("IND_", "");
                                        // Both sides are normalised the same way:
                                        // SplitCameraModelName trims the display name and the
                                        // "IND_" prefix is removed from the catalog name. So
                                        // "IND_X" and "X" compare as equal.
                                        string onlineModelString = DeviceSettingCommon.SplitCameraModelName(setteing.RecorderInfo.DispCatalogName);
                                        // 工事モデルを削除
                                        string onlinecatalogName = setteing.RecorderInfo.CatalogName.Replace("IND_", "");

                                        // The normalised names are logged before they are
                                        // compared.
                                        APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Offline model :" + offlineModelString + ", " + offlinecatalogName);
                                        APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Online model :" + onlineModelString + ", " + onlinecatalogName);
                                        // どちらかの機種名が一致するかどうか
                                        // i-proの場合はstreamcgiに機種名がないのでチェック除外
                                        if ((offlinecatalogName == onlinecatalogName &&
                                            offlineModelString == onlineModelString) ||
                                            DeviceSettingAssistant.IsI_PRO(offlineModelString))
                                        {
                                            // A child matches when both normalised names are
                                            // equal, or when IsI_PRO accepts the offline display
                                            // name, in which case the name check is skipped.
                                            chViewData.OffLineFlag = false;

                                            // 子機のCGIを解析して番号と"0"を入れ替える
                                            if (chViewData.Cgis != null)
                                            {
                                                // アラーム通知先ＣＧＩ
                                                if (chViewData.Cgis.ContainsKey("Camera_Setting_RegAddr_Cgi"))
                                                {
                                                    // For children the alarm-notification CGI is removed
                                                    // entirely, unlike top-level rows, where
                                                    // ChangeRegAddr rewrites it.
                                                    chViewData.Cgis.Remove("Camera_Setting_RegAddr_Cgi");
                                                }
                                            }

                                            // メラがI-Proの場合、キャプチャ画面で対応機種を選択できないのでmodelをオンライン名に書き換え
                                            if (DeviceSettingAssistant.IsI_PRO(offlineModelString))
                                            {
                                                // For devices accepted by IsI_PRO, the fetched
                                                // display name is replaced by the offline row's name
                                                // before it is cloned into the child.
                                                setteing.RecorderInfo.DispCatalogName = chViewData.CamModel.DispCatalogName;
                                            }

                                            // 同じだったら機器登録を使うため
                                            setteing.RecorderInfo.EquipmentId = 0;
                                            setteing.RecorderInfo.FourStreamMode = chViewData.CamModel.FourStreamMode;
                                            // The fetched model takes the child's four-stream mode
                                            // and camera name so the user's values remain after
                                            // the clone at 609.
                                            setteing.RecorderInfo.EquipmentName = chViewData.CameraName;

                                            EquipmentSettingType equipmentType = chViewData.EquipmentType;

                                            // With several fetched cameras the child takes the one
                                            // under its EncChannelId, and falls back to channel
                                            // key 1. With one camera or none, it takes key 1 if
                                            // present. For a recorder type nothing changes.
                                            switch (equipmentType)
                                            {
                                                case EquipmentSettingType.Camera:
                                                case EquipmentSettingType.Encoder:
                                                case EquipmentSettingType.NetworkMic:
                                                    if (setteing.RecorderInfo.CameraList.Count > 1)
                                                    {
                                                        if (setteing.RecorderInfo.CameraList.ContainsKey(chViewData.CamModel.EncChannelId))
                                                        {
                                                            //デジタルマルチはCGIで取れる機種名がJpegなのでモデル名を上書き
                                                            if (DeviceSettingAssistant.IsI_PRO(offlineModelString))
                                                            {
                                                                // For IsI_PRO devices the offline display name is
                                                                // also written into the fetched camera entry before
                                                                // that entry becomes the child's CamModel.
                                                                setteing.RecorderInfo.CameraList[chViewData.CamModel.EncChannelId].DispCatalogName = chViewData.CamModel.DispCatalogName;
                                                            }
                                                            chViewData.CamModel = setteing.RecorderInfo.CameraList[chViewData.CamModel.EncChannelId];
                                                        }
                                                        else if (setteing.RecorderInfo.CameraList.ContainsKey(1))
                                                        {
                                                            //デジタルマルチはCGIで取れる機種名がJpegなのでモデル名を上書き
                                                            if (DeviceSettingAssistant.IsI_PRO(offlineModelString))
                                                            {
                                                                // This is the same IsI_PRO name override, applied to
                                                                // the fallback channel 1 entry.
                                                                setteing.RecorderInfo.CameraList[1].DispCatalogName = chViewData.CamModel.DispCatalogName;
                                                            }
                                                            chViewData.CamModel = setteing.RecorderInfo.CameraList[1];
                                                        }
                                                    }
                                                    else if (setteing.RecorderInfo.CameraList.ContainsKey(1))
                                                    {
                                                        //デジタルマルチはCGIで取れる機種名がJpegなのでモデル名を上書き
                                                        if (DeviceSettingAssistant.IsI_PRO(offlineModelString))
                                                        {
                                                            // This is the same override on the single-camera
                                                            // path.
                                                            setteing.RecorderInfo.CameraList[1].DispCatalogName = chViewData.CamModel.DispCatalogName;
                                                        }
                                                        chViewData.CamModel = setteing.RecorderInfo.CameraList[1];
                                                    }
                                                    break;
                                                case EquipmentSettingType.Recorder:
                                                    break;
                                            }

                                            // The child takes a clone of the whole fetched model
                                            // and its MAC address, so the child node now describes
                                            // the live device.
                                            chViewData.RecorderInfo = setteing.RecorderInfo.Clone() as EquipmentModel;
                                            chViewData.MacAddress = setteing.RecorderInfo.MacAddress;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // レコーダーのバイナリファイル
            if (_eqCatalogListSetteing.RecorderPropertieDic != null)
            {
                // Bin data fetched for recorders is merged into _recorderBinDic. A key that is
                // already present is kept, so bin data handed in through SetEquipmentInfo or
                // SetBin wins for the same MAC address. Because SetEquipmentInfo stores the
                // caller's dictionary by reference, the added entries also appear there.
                foreach (KeyValuePair<string, RecorderBinModel> catalogDic in _eqCatalogListSetteing.RecorderPropertieDic)
                {
                    if (!_recorderBinDic.ContainsKey(catalogDic.Key))
                    {
                        _recorderBinDic.Add(catalogDic.Key, catalogDic.Value);
                    }
                }
            }
            // カメラの未登録カメラ追加
            SetNonRegistCameraForRecorderCameraList(this.DeviceDataGrid.ItemsSource as ObservableCollection<AdvancedSettingTreeNodeViewModel> ,null);

            #region ファイル送信

            // 子機登録後にアプリ終了時の
            // 子機リブート処理保留
            foreach (AdvancedSettingTreeNodeViewModel modelData in this.DeviceDataGrid.ItemsSource)
            {
                // The first row marked IsChangeEquipment triggers one confirmation. After OK the
                // loop breaks, so at most one dialog is shown no matter how many rows changed.
                if (modelData.IsChangeEquipment)
                {
                    Window ownerWindow = Window.GetWindow(this);
                    // 機器登録時に変更してはいけない項目が変更されている場合の警告文
                    ASMMessageBox msgBox = new ASMMessageBox(SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0010,
                                                            string.Empty, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation,
                                                            System.Windows.MessageBoxResult.Cancel, ownerWindow);
                    // Cancel is the default result, so closing the dialog any other way also
                    // counts as cancel.
                    msgBox.ShowDialog();
                    if (msgBox.Result == System.Windows.MessageBoxResult.Cancel)
                    {
                        // Cancelling undoes everything the button handler set up: input, send
                        // flag, progress dialog and cursor. It must also release the semaphore
                        // that SendBtn_Click or SaveBtn_Click acquired, because
                        // bw_RunWorkerCompleted will not run on this path.
                        Window.GetWindow(this).IsHitTestVisible = true;
                        // 保存していた配信フラグの状態に戻す
                        this._isDeviceSettingSend = this._isPreDeviceSettingSend;
                        if (_progress != null)
                        {
                            _progress.Close();
                        }
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        // 自動スケジュールオブジェクト ロック解除

                        NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();

                        return;
                    }
                    break;
                }
            }

            // The main send work runs on a BackgroundWorker. bw_DoWork stops early by checking
            // _progress.IsCanceled between batches, not by checking CancellationPending.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.RunWorkerAsync();


            #endregion
        }

        /// <summary>
        /// termianl送信処理 終了
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
            // viewにコントロールを戻す
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The body is queued on the dispatcher at Loaded priority. Input is unblocked
                // first, then the finish callback from SetEquipmentInfo runs.
                Window.GetWindow(this).IsHitTestVisible = true;
                if (_delegateFinishEquipmentSetting != null)
                {
                    _delegateFinishEquipmentSetting();
                }
                //エクストラ７
                if (_isMicReged)
                {
                    // _isMicReged is set by SendSetting when a mic, or a recorder with a mic
                    // child, was processed. Only then is the audio setting changed; if the change
                    // succeeds, system settings are notified, MasterWindow's unsync flag is set
                    // and the user is warned.
                    if (DeviceSettingAssistant.ChangeAudioSetting())
                    {
                        NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);
                        MasterWindow._dbUnsyncFlg = true;
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_CHANGED_AUDIO,
                                Properties.SettingMessageResource.COM_MSG_CAPTION_CONFIRM,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning,
                                MessageBoxResult.OK);
                    }
                }

                // 保存していた配信フラグの状態に戻す
                this._isDeviceSettingSend = this._isPreDeviceSettingSend;
                // The reboot step is run synchronously on the UI thread by calling its Bw_DoWork
                // with null arguments, after the send flag has been restored.
                TimeLineRebootProgress rebootProgress = new TimeLineRebootProgress(this);
                rebootProgress.Bw_DoWork(null,null);

                // MCのヘルスチェック開始
                ((MasterWindow)System.Windows.Application.Current.MainWindow).HealthCheckRestart();
                ((MasterWindow)System.Windows.Application.Current.MainWindow).FailOverUpdate();

                // Closing the dialog ends the ShowDialog call in SendBtn_Click.
                if (_progress != null)
                {
                    _progress.Close();
                }
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                // Notifies listeners of a child reboot before the semaphore is released on the
                // next line, which ends the lock taken by the button handler.
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);

                // ASDB値更新通知ロック解除
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();

                return;
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// ログオンユーザーが管理者かどうかを判定する
        /// </summary>
        /// <returns></returns>
        private bool UpdateButtonCheck()
        {
            UserDataModel asmUserData = null;
            // The user record is read through a ref argument. The check only compares AdminFlag
            // against OFF, so any other value counts as admin.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref asmUserData);
            if (asmUserData.AdminFlag == (int)AdminFlag.OFF)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 送信対象の機器情報を設定する
        /// </summary>
        /// <param name="targetWindow">表示対象のウィンドウ</param>
        /// <param name="registEquipmentList">登録する機器情報リスト</param>
        /// <param name="delegateFinishEquipmentSetting">設定反映完了後呼び出しデリゲード</param>
        /// <param name="recorderBinDic">レコーダーのbinファイルの情報</param>
        /// <param name="step1List">ステップ１で取得した機器リスト</param>
        public void SetEquipmentInfo(System.Windows.Window targetWindow, List<AdvancedSettingTreeNodeViewModel> registEquipmentList, TabItems.ItemContents.SettingContent.FinishEquipmentSetting delegateFinishEquipmentSetting, Dictionary<string, RecorderBinModel> recorderBinDic, IEnumerable step1List)
        {
            // Stores the caller's window, callback, bin dictionary and step-1 list for later use.
            // _recorderBinDic keeps a reference to the caller's dictionary, not a copy of it.
            _targetWindow = targetWindow;
            _delegateFinishEquipmentSetting = delegateFinishEquipmentSetting;
            _recorderBinDic = recorderBinDic;
            _step1List = step1List;
            // The grid is filled with copies of the given rows (see SetDeviceList), so edits in
            // this control do not change the caller's nodes.
            SetDeviceList(registEquipmentList);
        }

        /// <summary>
        /// レコーダーのbinファイルの情報を設定する
        /// </summary>
        /// <param name="recorderBinDic">レコーダーのbinファイルの情報</param>
        public void SetBin(Dictionary<string, RecorderBinModel> recorderBinDic)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            // Replaces the whole bin dictionary. Later merges and RegisterRecorder lookups by MAC
            // address use this dictionary.
            _recorderBinDic = recorderBinDic;
        }

        /// <summary>
        /// ステージ２へ同期バーのテナント末端創出直後のバーに
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // ファイル繰ったステージ


            // ASDB照合
            SystemSettingModel systemSetting = new SystemSettingModel();
            // System settings supply the HTTP proxy address and port used by every CGI and upload
            // call in this run.
            ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref systemSetting);

            Collection<EquipmentModel> equipmentList = new Collection<EquipmentModel>();
            // Online and offline equipment lists are read once here and passed to every
            // SendSetting call. Register* methods compare rows against this snapshot to choose
            // between add and update.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentList);
            Collection<EquipmentModel> offlineEquipmentList = new Collection<EquipmentModel>();
            ASDBRemoteObjectManager.Instance.ASDB.GetOffLineEquipmentInfoAllList(ref offlineEquipmentList);

            #region カウントリスト作成

            IEnumerable countList = new List<AdvancedSettingTreeNodeViewModel>();
            // This dictionary is shared by all SendSetting calls. RegisterCamera adds NodeID →
            // camera id for MODE9 cameras, and RegisterNetWorkMic reads it by LinkedCamera. Mic
            // rows are queued in later batches, so camera entries from earlier batches exist
            // before the mics look them up.
            Dictionary<int, int> regedRecorderCameraNum = new Dictionary<int, int>();
            // In the TenantMC edition, CheckDeviceCount drops rows that would exceed its per-type
            // limits and marks them as failed. In other editions every grid row is used.
            if (ConstantManager.Edition == ConstantManager.EditionType.TenantMC)
            {
                countList = CheckDeviceCount(equipmentList, this.DeviceDataGrid.ItemsSource);
            }
            else
            {
                countList = this.DeviceDataGrid.ItemsSource;
            }


            // The counters are reset for this run. CountupProgressSendDevice increases
            // _TransCompletdeviceCount from the Register* methods.
            _TransCompletdeviceCount = 0;
            _totalDeviceCount = 0;
            int count = 0;


            // Batch size. Example with a value of 2 and checked rows A(camera), B(mic), C(camera),
            // D(camera): the batches are [A, C] and [D], and the mic gets its own batch [B] at the
            // end. A value of 0 or less closes every batch after one row.
            count = ConstantManager.Instance.GetAsInt("SendDeviceNum");
            List<List<AdvancedSettingTreeNodeViewModel>> recList = new List<List<AdvancedSettingTreeNodeViewModel>>();

            List<AdvancedSettingTreeNodeViewModel> sendList = null;
            List<AdvancedSettingTreeNodeViewModel> voiceList = new List<AdvancedSettingTreeNodeViewModel>();
            // An unchecked row can still open a new batch but is not added to it. An empty batch
            // finishes at once in the wait loop because 0 == 0.
            foreach (AdvancedSettingTreeNodeViewModel viewData in countList)
            {
                if (sendList == null)
                {
                    sendList = new List<AdvancedSettingTreeNodeViewModel>();
                    recList.Add(sendList);
                }

                // 送信アイコンをクリア, このタイミングで作りなおす
                viewData.Icon = null;

                // Every row's Icon was cleared just above, so the batch wait loop below only sees
                // icons set during this run.
                if (viewData.IsChecked == true)
                {
                    // cameraのみを先に送信するように入替
                    if (viewData.EquipmentType != EquipmentSettingType.NetworkMic)
                    {
                        sendList.Add(viewData);
                    }
                    else
                    {
                        voiceList.Add(viewData);
                    }

                    // The total counts one per checked row, plus the child count for recorders. A
                    // recorder with 3 children therefore adds 4, matching what RegisterRecorder
                    // counts up.
                    _totalDeviceCount++;
                    // レコーダーの場合はカメラ登録も考慮する
                    if (viewData.EquipmentType == EquipmentSettingType.Recorder)
                    {
                        _totalDeviceCount = _totalDeviceCount + viewData.Nodes.Count;
                    }
                }

                if (sendList.Count >= count)
                {
                    // 送信1回分確保したら送信可能な数がくるまで追加しない
                    sendList = null;
                }
            }

            // マイクだけ後まわし
            sendList = null;
            // Mic rows are batched last, after all camera, encoder and recorder batches, using the
            // same batch size.
            foreach (AdvancedSettingTreeNodeViewModel viewData in voiceList)
            {
                if (sendList == null)
                {
                    sendList = new List<AdvancedSettingTreeNodeViewModel>();
                    recList.Add(sendList);
                }
                if (viewData.IsChecked == true)
                {
                    sendList.Add(viewData);
                }
                if (sendList.Count >= count)
                {
                    // 送信1回分確保したら送信可能な数がくるまで追加しない
                    sendList = null;
                }
            }

            #endregion

            // テナント送信数初期化
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The worker cannot touch the dialog directly, so the label update is queued to
                // the UI thread. Example: "message 0/5".
                if (_progress != null)
                {
                _progress.ProgressStringChange(SEND_MESSAGE + " " + _TransCompletdeviceCount + "/" + _totalDeviceCount);
                }
            }));

            // Reset before sending. SendSetting sets it to true from the worker tasks.
            _isMicReged = false;
            foreach (var list in recList)
            {
                foreach (AdvancedSettingTreeNodeViewModel viewData in list)
                {
                    // SendSetting is async void and returns at its first await, so the rows of a
                    // batch run at the same time on the thread pool. Each row gets its own new
                    // result dictionary keyed by MAC address.
                    SendSetting(viewData, equipmentList, offlineEquipmentList, new Dictionary<string, string>(), systemSetting, regedRecorderCameraNum);
                }

                // Waits, checking once per second, until every row in the batch has a non-null
                // Icon. Each exit path in SendSetting assigns Icon, which is how this loop learns
                // that a row is finished.
                while (true)
                {
                    List<AdvancedSettingTreeNodeViewModel> completedList = list.Where(data => data.Icon != null).ToList();
                    int cnt = completedList.Count;
                    // The recorder child total is only written to the debug log.
                    int recorderCameraCnt = completedList.Where(data => data.EquipmentType == EquipmentSettingType.Recorder).Sum(data => data.Nodes.Count);
                    APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Devices: " + cnt + "(" + recorderCameraCnt + ")");
                    if (list.Count == cnt)
                    {
                        break;
                    }
                    Thread.Sleep(1000);
                }
                APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Completed count: " + _TransCompletdeviceCount + " / " + _totalDeviceCount);
                // Cancellation is checked only after a batch has fully completed, so the current
                // batch always finishes.
                if (_progress != null && _progress.IsCanceled)
                {
                    break;
                }

            }

            // Time-sync master flags are fixed up only after all batches, using fresh database
            // lists that include the rows just registered.
            UpdateEquipmentForTimeSync();

            if (_progress != null)
            {
                // 画面を完了時の表示にする
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The final label shows total/total and the bar is set to 100, whatever the
                    // incremental count reached.
                    _progress.ProgressStringChange(SEND_MESSAGE + " " + _totalDeviceCount + "/" + _totalDeviceCount);
                    double progressValue = (double)_totalDeviceCount / (double)_totalDeviceCount;
                    progressValue = progressValue * 100;
                    _progress.ProgressChange((int)progressValue);
                }));
            }

        }

        /// <summary>
        /// 設定情報送信処理
        /// </summary>
        /// <param name="eqInfo">画面設定情報</param>
        public async void SendSetting(AdvancedSettingTreeNodeViewModel eqInfo, Collection<EquipmentModel> equipmentList, Collection<EquipmentModel> offLineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting, Dictionary<int, int> regedFisheyeCamera)
        {
            // Runs on the thread pool. Because the method is async void, callers cannot await it,
            // and completion is signalled through eqInfo.Icon. Any entry for the row's MAC address
            // in settingResultList means failure, and its value is the message shown.
            await Task.Run(() =>
            {

                try
                {
                    switch (eqInfo.EquipmentType)
                    {
                        case EquipmentSettingType.Recorder:
                            // レコーダーの場合
                            RegisterRecorder(eqInfo, equipmentList, offLineEquipmentList, settingResultList, systemSetting);
                            break;
                        case EquipmentSettingType.Camera:
                            // カメラの場合
                            RegisterCamera(eqInfo, equipmentList, offLineEquipmentList, settingResultList, systemSetting, ref regedFisheyeCamera);
                            break;
                        case EquipmentSettingType.Encoder:
                            // エンコーダーの場合
                            RegisterEncoder(eqInfo, equipmentList, offLineEquipmentList, settingResultList, systemSetting);
                            break;
                        case EquipmentSettingType.NetworkMic:
                            // ネットワークマイクの場合
                            RegisterNetWorkMic(eqInfo, equipmentList, offLineEquipmentList, settingResultList, systemSetting, regedFisheyeCamera);
                            break;
                        default:
                            // An unknown equipment type is recorded as a failure with an empty
                            // message. It shows the failure icon only on Send, and returns without
                            // reaching the checks below.
                            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Invalid type. DeviceType=" + eqInfo.EquipmentType);
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                eqInfo.Icon = _isDeviceSettingSend ? ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush : Brushes.Transparent;
                            }));
                            if (!settingResultList.ContainsKey(eqInfo.RecorderInfo.MacAddress))
                            {
                                settingResultList.Add(eqInfo.RecorderInfo.MacAddress, "");
                            }                             
                            return;

                    }

                }
                catch (Exception exp)
                {

                    // An exception from a Register* method records an empty message if nothing was
                    // recorded yet. Processing then continues to the result checks below.
                    APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Error =" + exp);
                    if (!settingResultList.ContainsKey(eqInfo.RecorderInfo.MacAddress))
                    {
                        settingResultList.Add(eqInfo.RecorderInfo.MacAddress, "");
                    }
                }

                // An online row with a recorded failure. On Send it shows the message and the
                // failure icon. On Save it is shown as neutral and still counts toward the mic
                // check.
                if (!eqInfo.OffLineFlag && settingResultList.ContainsKey(eqInfo.RecorderInfo.MacAddress))
                {
                    if (_isDeviceSettingSend)
                    {
                        eqInfo.Result = settingResultList[eqInfo.RecorderInfo.MacAddress];
                        // Icon is bound to the UI, so it is set through a synchronous dispatcher
                        // call from this pool thread.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                        }));
                        eqInfo.ErrorColor = true;
                    }
                    else
                    {
                        // エクストラ７用判定
                        if (eqInfo.EquipmentType == EquipmentSettingType.Recorder)
                        {
                            // A recorder with at least one NetworkMic child counts as a mic
                            // registration for the audio step in bw_RunWorkerCompleted.
                            if (eqInfo.Nodes.Where(data => data.EquipmentType == EquipmentSettingType.NetworkMic).ToList().Count > 0)
                            {
                                _isMicReged = true;
                            }
                        }
                        else if (eqInfo.EquipmentType == EquipmentSettingType.NetworkMic)
                        {
                            _isMicReged = true;
                        }
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = Brushes.Transparent;
                        }));
                        eqInfo.ErrorColor = false;
                    }
                    return;
                }


                // An offline row that has neither a version nor a standby error. On Send this is
                // reported as a failure, with message 0004 for recorders and 0005 for other types.
                // On Save it is shown as neutral.
                if (eqInfo.OffLineFlag && !eqInfo.VersionErr && !eqInfo.StandbyErr)
                {
                    if (_isDeviceSettingSend)
                    {
                        switch (eqInfo.EquipmentType)
                        {
                            case EquipmentSettingType.Recorder:
                                eqInfo.Result = SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0004;
                                break;
                            case EquipmentSettingType.Camera:
                            case EquipmentSettingType.Encoder:
                            default:
                                eqInfo.Result = SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0005;
                                break;
                        }

                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                        }));
                        eqInfo.ErrorColor = true;
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = Brushes.Transparent;
                        }));
                        eqInfo.ErrorColor = false;
                    }
                    return;
                }
                // A version error from the compatibility check is reported with message 0008 on
                // Send.
                if (eqInfo.VersionErr)
                {
                    if (_isDeviceSettingSend)
                    {
                        eqInfo.Result = SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0008;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                        }));
                        eqInfo.ErrorColor = true;
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = Brushes.Transparent;
                        }));
                        eqInfo.ErrorColor = false;
                    }
                    return;
                }
                // A standby-mode device is reported with message 0009 on Send.
                if (eqInfo.StandbyErr)
                {
                    if (_isDeviceSettingSend)
                    {
                        eqInfo.Result = SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0009;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                        }));
                        eqInfo.ErrorColor = true;
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            eqInfo.Icon = Brushes.Transparent;
                        }));
                        eqInfo.ErrorColor = false;
                    }
                    return;
                }

                // エクストラ７用判定
                if (eqInfo.EquipmentType == EquipmentSettingType.Recorder)
                {
                    // Only rows that reach the success path here (or the Save branch at 999) set
                    // _isMicReged.
                    if (eqInfo.Nodes.Where(data => data.EquipmentType == EquipmentSettingType.NetworkMic).ToList().Count > 0)
                    {
                        _isMicReged = true;
                    }
                }
                else if (eqInfo.EquipmentType == EquipmentSettingType.NetworkMic)
                {
                    _isMicReged = true;
                }

                // On Send, success clears the result text and shows the success icon. On Save the
                // icon is transparent.
                if (_isDeviceSettingSend)
                {
                    eqInfo.Result = "";
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        eqInfo.Icon = ResourceAssistant.GetResources("states_success") as System.Windows.Media.Brush;
                    }));
                    eqInfo.ErrorColor = false;
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        eqInfo.Icon = Brushes.Transparent;
                    }));
                    eqInfo.ErrorColor = false;
                }
            });
        }

        /// <summary>
        /// オフラインのの登録方法を取得する
        /// </summary>
        /// <param name="allOfflineEquipment">オンラインでない既存登録機器情報</param>
        /// <param name="registTarget">設定対象の機器</param>
        /// <returns>登録方法</returns>
        private EquipmentCatalogSetting.EditType GetEditTypeForOffLine(Collection<EquipmentModel> allOfflineEquipment, AdvancedSettingTreeNodeViewModel registTarget, out int equipmentId)
        {
            // デフォルトは新規登録
            EquipmentCatalogSetting.EditType editType = EquipmentCatalogSetting.EditType.New;
            equipmentId = 0;

            // Linear search by the row's OffLineEquipmentId. Example: target id 7 with an entry 7
            // in the list gives Edit and 7. With no match the result is New and 0.
            foreach (EquipmentModel tmp in allOfflineEquipment)
            {
                // メモリ上と一致する機器が登録済みかどうかをチェックする
                if (tmp.EquipmentId == registTarget.OffLineEquipmentId)
                {
                    equipmentId = tmp.EquipmentId;
                    editType = EquipmentCatalogSetting.EditType.Edit;
                    break;
                }
            }
            // The chosen edit type is logged against the row's IP address.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, string.Format("{0} is {1}.", registTarget.IpAddress, editType));
            return editType;
        }

        /// <summary>
        /// 機器登録の完了数を１カウントアップする
        /// </summary>
        private void CountupProgressSendDevice()
        {
            // Adds one to the completed count and redraws the dialog. Example: 3 of 8 done gives
            // 37.5, which the cast truncates to 37.
            _TransCompletdeviceCount++;
            // 進捗状況を表示
            _progress.ProgressStringChange(SEND_MESSAGE + " " + _TransCompletdeviceCount + "/" + _totalDeviceCount);
            double progressValue = (double)_TransCompletdeviceCount / (double)_totalDeviceCount;
            progressValue = progressValue * 100;
            _progress.ProgressChange((int)progressValue);

        }

        /// <summary>
        /// 機器登録の完了数を指定数カウントアップする
        /// </summary>
        private void CountupProgressSendDeviceOfNumber(int count)
        {
            // A count of 0 or less does nothing.
            for (int i = 0; i < count; i++)
            {
                CountupProgressSendDevice();
            }
        }

        /// <summary>
        /// 機器情報を登録する
        /// </summary>
        private void RegisterRecorder(AdvancedSettingTreeNodeViewModel registInfo, Collection<EquipmentModel> equipmentList, Collection<EquipmentModel> offlineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting)
        {
             // The grid flow always passes isSending = true, which enables the upload, the
             // database writes and the progress counting.
             RegisterRecorder(registInfo, equipmentList, offlineEquipmentList, settingResultList, systemSetting, true);
        }

        /// <summary>
        /// With isSending false, bin data for an online recorder is still edited when sending is
        /// on, but nothing is uploaded, no database write happens and no progress is counted.
        /// </summary>
        public void RegisterRecorder(AdvancedSettingTreeNodeViewModel registInfo, Collection<EquipmentModel> equipmentList, Collection<EquipmentModel> offlineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting, bool isSending)
        {
            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Start"+registInfo);
            EquipmentSettingData settingData = new EquipmentSettingData();
            RecorderBinFileComponent recorderBinclass = new RecorderBinFileComponent();

            // Gates the offline database write further down. Both branches of the standby check
            // set it to true before that write.
            bool createNetMicDataFlg = false;
            // DBに入れる情報
            EquipmentModel registEquipment = GetNewEquipmentInfo(registInfo);
            // 子機登録情報として使用するためのクローン
            EquipmentModel deleteEquipment = registEquipment.Clone() as EquipmentModel;

            // Set to true once child camera CGI sending starts. Those children are counted in the
            // send loop, so the final count-up must not count them again.
            bool cameraSendFlg = false;
            // オンラインの場合のみカメラ登録完了をまつ必要がある
            if (!registInfo.OffLineFlag && registInfo.RecorderInfo.FailoverMode != (int)FailoverMode.Standby)
            {
                // For an online recorder the copy starts with no cameras. Only children flagged
                // offline are added to it below.
                deleteEquipment.CameraList.Clear();
                // The bin file is edited only on Send, not on Save.
                if (_isDeviceSettingSend)
                {
                    // (V30以下は送られて来ないのでそれ以前のデフォルト値
                    int modelId = DeviceSettingAssistant.GetRecorderModelIDForSetBin(registInfo.ModelName);
                    // A model id of 0 means the model has no bin handling, so bin editing, upload
                    // and camera sending are all skipped.
                    if (modelId != 0)
                    {
                        // カメラ削除
                        try
                        {
                            // One flag per channel slot, 128 slots. Children mark their slot as
                            // used and every unmarked slot is deleted from the bin.
                            bool[] orgChFlag = new bool[128];
                            // チャンネル登録済みフラグ初期化
                            for (int i = 0; i < orgChFlag.Length; i++) orgChFlag[i] = false;

                            // 登録機での登録済み機器
                            foreach (AdvancedSettingTreeNodeViewModel viewData in registInfo.Nodes)
                            {
                                // 例外対応
                                // チャネル番号に0が認められたため番号が-になったり添字外参照になることがあるので強制的
                                // に0とか1とかへ変換する
                                int channel = viewData.CamModel.ChannelId - 1;
                                // ChannelId 0 or lower maps to slot 0, and ChannelId 1 also maps
                                // to slot 0. A ChannelId above 128 indexes outside the array; the
                                // catch below then records message 0002.
                                if (channel < 0)
                                {
                                    channel = 0;
                                }
                                // 使用済みチャンネル
                                orgChFlag[channel] = true;
                            }
                            // Unused slots are deleted with the routine for the model id. Unlisted
                            // ids delete nothing, and the slot limit 128 or 32 is passed by model.
                            // The bin data is looked up by MAC address.
                            for (int i = 0; i < orgChFlag.Length; i++)
                            {
                                // 未使用チャンネルはチャンネル削除
                                if (orgChFlag[i] == false)
                                {
                                    switch (modelId)
                                    {
                                        case 20000:
                                            recorderBinclass.DeleteCamera_ND4(i, this._recorderBinDic[registInfo.RecorderInfo.MacAddress]);
                                            break;
                                        case 20001://一応NS-NV301
                                        case 20002://一応NS-NV501
                                            recorderBinclass.DeleteCamera_NV3(i, _recorderBinDic[registInfo.RecorderInfo.MacAddress]);
                                            break;
                                        case 20011:
                                            recorderBinclass.DeleteCamera_NX4(i, _recorderBinDic[registInfo.RecorderInfo.MacAddress], 128);
                                            break;
                                        case 20012:
                                        case 20013://NS-JD400
                                        case 20014://NS-JV250
                                            recorderBinclass.DeleteCamera_NX4(i, _recorderBinDic[registInfo.RecorderInfo.MacAddress], 32);
                                            break;
                                    }
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                            if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                            {
                                settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0002);
                            }
                        }
                        // Online children are written into the bin. Offline children are treated
                        // as removed: they are dropped from the camera list saved for the device
                        // and added to the copy used for the offline record.
                        foreach (var modelData in registInfo.Nodes)
                        {
                            // 未削除で対象が新規で子機登録の場合    // 既にバインダリ上にあってね、かつ削除マークがない場合 
                            if (!modelData.OffLineFlag)   // 子機登録済みか？
                            {
                                // 子機が追加の場合には、カメラ情報バイナリーデータに上げる
                                // DBのほうのCGIと送信用のほうのCGIとは違うことを注意する。

                                //ネットワークマイク以外はAdvancedViewModelがnullにならない
                                if (modelData.AdvancedViewModel != null)
                                {
                                    try
                                    {
                                        APLog.PrintEx("Setting", APLog.LogLevel.Debug, modelData.CameraName + " : IsRegisted" + modelData.IsRegisted);
                                        #region 通知、ネット音連携
                                        //連携カメラを求める
                                        int linkedChannel = 0;
                                        // LinkedCamera holds the NodeID of a sibling node. Its
                                        // ChannelId becomes linkedChannel, which stays 0 if there
                                        // is no link or no sibling has that id.
                                        if (modelData.AdvancedViewModel.LinkedCamera != 0)
                                        {
                                            foreach (var node in registInfo.Nodes)
                                            {
                                                if (modelData.AdvancedViewModel.LinkedCamera == node.NodeID)
                                                {                                                  
                                                    //選択されたチャンネル情報
                                                    linkedChannel = node.CamModel.ChannelId;
                                                    break;
                                                }
                                            }
                                        }                                           
                                        #endregion
                       
                                        // Each model id group has its own entry routine. Only the
                                        // last one receives isSending.
                                        switch (modelId)
                                        {
                                            case 20000:
                                                recorderBinclass.EntryCamera_ND4(modelData.EquipmentType, modelData.AdvancedViewModel.RecorderCameraTitle, modelData.CamModel
                                                    , this._recorderBinDic[registInfo.RecorderInfo.MacAddress], ConstantManager.Destination, linkedChannel, (AdvancedSettingViewModel.ImagePatternType)modelData.AdvancedViewModel.FourStreamMode, registEquipment.VersionNo);
                                                break;
                                            case 20001://一応NS-NV301
                                            case 20002://一応NS-NV501
                                                recorderBinclass.EntryCamera_NV3(modelData.EquipmentType, modelData.AdvancedViewModel.RecorderCameraTitle, modelId, modelData.CamModel
                                                    , modelData, _recorderBinDic[registInfo.RecorderInfo.MacAddress], ConstantManager.Destination
                                                    , modelData.AdvancedViewModel.Stream1Resolution, modelData.AdvancedViewModel.Rate, modelData.AdvancedViewModel.ImageQuality
                                                    , modelData.AdvancedViewModel.AudioRecording, linkedChannel, (AdvancedSettingViewModel.ImagePatternType)modelData.AdvancedViewModel.FourStreamMode, registEquipment.VersionNo);
                                                break;
                                            case 20011:
                                            case 20012:
                                            case 20013:
                                            case 20014:
                                                recorderBinclass.EntryCamera_NX4(modelData.EquipmentType, modelData.AdvancedViewModel.RecorderCameraTitle, modelId, modelData.CamModel
                                                    , modelData, _recorderBinDic[registInfo.RecorderInfo.MacAddress], ConstantManager.Destination
                                                    , modelData.AdvancedViewModel.Stream1Resolution, modelData.AdvancedViewModel.Rate, modelData.AdvancedViewModel.ImageQuality
                                                    , modelData.AdvancedViewModel.AudioRecording, linkedChannel, (AdvancedSettingViewModel.ImagePatternType)modelData.AdvancedViewModel.FourStreamMode, modelData.AdvancedViewModel.SmartCoding, registEquipment.VersionNo, isSending);
                                                break;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        // A failure while writing a child is recorded as message
                                        // 0002 for the recorder, unless an earlier failure was
                                        // already recorded.
                                        APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                                        if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                                        {
                                            settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0002);
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // 子機から一つでも削除マークがあったら機器登録保留のためのチェックフラグ
                                createNetMicDataFlg = true;
                                // 機器登録の時に子機が一つでも削除されるなら削除機を除いた基本情報として
                                // 使用するために削除対象のカメラ情報を更新対象の子機リストに上げる
                                registEquipment.CameraList.Remove(modelData.CamModel.ChannelId);
                                // The removed child stays in the copy so it can be used when the
                                // offline record is written.
                                deleteEquipment.CameraList.Add(modelData.CamModel.ChannelId, modelData.CamModel);
                            }
                        }


                        // 機器一つ分のスケジュールをバイナリーデータに上げる
                        try
                        {
                            // Schedule input is keyed by ChannelId. A duplicate channel throws,
                            // which the catch records as message 0003.
                            Dictionary<int, AdvancedSettingViewModel> stepData = new Dictionary<int, AdvancedSettingViewModel>();
                            Dictionary<int, bool> scheduleSetDataList = new Dictionary<int, bool>();
                            foreach (var alldata in registInfo.Nodes)
                            {
                                // ここに直接にアドバンステップに突っ込みんだら　リストがスケジュールに使用できないのでシンプルデータを作成している
                                stepData.Add(alldata.CamModel.ChannelId, alldata.AdvancedViewModel);

                                // １分を超える設定のチェック判定に使用するフラグの初期化
                                if (!alldata.IsEditSchedule)
                                {
                                    // Only nodes whose schedule has not been marked as edited get
                                    // an entry (with their IsRegisted value), and they are then
                                    // marked, so a later run leaves them out.
                                    scheduleSetDataList.Add(alldata.CamModel.ChannelId, alldata.IsRegisted);
                                    alldata.IsEditSchedule = true;
                                }
                            }

                            // The recorder's schedule, the per-channel settings and these flags
                            // are written into the bin data for its MAC address.
                            recorderBinclass.WriteShedule(registInfo.ModelName, registInfo.SchView.GetScheduleDataModel(), stepData, scheduleSetDataList, _recorderBinDic[registInfo.RecorderInfo.MacAddress]);
                        }
                        catch (Exception exp)
                        {
                            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                            if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                            {
                                settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0003);
                            }
                        }

                        // 管理者ユーザー情報の更新
                        try
                        {
                            RecorderBinModel tmpRecorderBinData = _recorderBinDic[registInfo.RecorderInfo.MacAddress];
                            // A failure to write admin credentials is only logged. It records
                            // nothing, so it does not block the upload.
                            recorderBinclass.setRecorderAdminuser(registInfo.UserName, registInfo.Password, registInfo.ModelName, ref tmpRecorderBinData);
                        }
                        catch (Exception exp)
                        {
                            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                        }

                        #region 時刻同期の追加
                        // 時刻同期設定をバイナリに仕込むように一時対応
                        try
                        {
                            int enc = 0;
                            bool timesync = false;
                            string ip = string.Empty;
                            string port = string.Empty;
                            RecorderBinModel tmpRecorderBinData = _recorderBinDic[registInfo.RecorderInfo.MacAddress];
                            // Time sync is written into the bin only when the row is not itself a
                            // time-sync master and a primary address is set. The port is left as
                            // an empty string and enc as 0.
                            if (!registInfo.TimeSync && !string.IsNullOrEmpty(registInfo.TimeSyncSettingInfo.PrimarySyncAddress))
                            {
                                enc = 0;
                                timesync = registInfo.TimeSyncSettingInfo.AutoTimeSyncFlag;
                                ip = registInfo.TimeSyncSettingInfo.PrimarySyncAddress;
                                switch (modelId)
                                {
                                    case 20000:
                                        recorderBinclass.setTimeSync_ND4(enc, timesync, ip, port, ref tmpRecorderBinData);
                                        break;
                                    case 20001://一応NS-NV301
                                    case 20002://一応NS-NV501
                                    case 20011:
                                    case 20012:
                                    case 20013:
                                    case 20014:
                                        recorderBinclass.setTimeSync_NV(enc, timesync, ip, port, ref tmpRecorderBinData);
                                        break;
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                            if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                            {
                                settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0003);
                            }
                        }
                        #endregion

                        // CGI設定  
                        if (isSending)
                        {
                            // A single CGI helper with the row's credentials is used for the HTTPS
                            // and restart calls below.
                            SendCgiForEquipmentSetting cgiForEquipmentSetting = new SendCgiForEquipmentSetting(registInfo.UserName, registInfo.Password, "");
                            // Scans the dictionary for the recorder's MAC address and breaks after
                            // handling it. If an earlier step has already recorded a failure,
                            // nothing is uploaded.
                            foreach (KeyValuePair<string, RecorderBinModel> catalogDic in _recorderBinDic)
                            {
                                try
                                {
                                    // 一回だけ送信を可能処理
                                    if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                                    {
                                        if (catalogDic.Key == registInfo.RecorderInfo.MacAddress)
                                        {
                                            // アップロード
                                            string path = recorderBinclass.UploadBinFile(registInfo.RecorderInfo.IPAddress
                                                , registInfo.RecorderInfo.HttpPortNo
                                                , registInfo.RecorderInfo.EquipmentLoginId
                                                , SecureStringConverter.Encode(registInfo.RecorderInfo.EquipmentLoginPass)
                                                , registInfo.RecorderInfo.UseHttpFlag
                                                , systemSetting.HttpProxyAddress
                                                , systemSetting.HttpProxyPortNo
                                                , catalogDic.Value.BinFilePath
                                                , modelId
                                                , registInfo.RecorderInfo.SslFlag
                                                , registInfo.RecorderInfo.FtpPortNo
                                            );

                                            // An empty path from the upload is recorded as message
                                            // 0006, and no restart is sent.
                                            if (!string.IsNullOrEmpty(path))
                                            {
                                                // For these four model ids the HTTPS setting is sent
                                                // before the restart, as "1" when IsSecure is set
                                                // and "0" otherwise. Then the restart CGI is sent
                                                // with the uploaded path.
                                                if (modelId == 20011 ||
                                                    modelId == 20012 ||
                                                    modelId == 20013 ||
                                                    modelId == 20014)
                                                {
                                                    // HTTPS強制判定をセットする
                                                    string forcedPassivetype = "";
                                                    if (registInfo.IsSecure)
                                                    {
                                                        forcedPassivetype = "1";
                                                    }
                                                    else
                                                        forcedPassivetype = "0";

                                                    cgiForEquipmentSetting.SendCgiSetHttpsRecorder(registInfo.IpAddress, registInfo.HttpPort
                                                            , systemSetting.HttpProxyAddress, systemSetting.HttpProxyPortNo
                                                            , registInfo.ProxyFlag
                                                            , path
                                                            , registInfo.SslFlag, forcedPassivetype
                                                            , (FW.CgiLib.HttpConnection.AuthenticationType)registInfo.Authentication);
                                                }

                                                // バイナリーに残るCGI
                                                cgiForEquipmentSetting.SendCgiRestartRecorder(registInfo.IpAddress, registInfo.HttpPort
                                                , systemSetting.HttpProxyAddress, systemSetting.HttpProxyPortNo
                                                , registInfo.ProxyFlag, registInfo.UserName, SecureStringConverter.Encode(registInfo.Password), path
                                                , modelId //カメラ削除対象かどうか
                                                , registInfo.SslFlag
                                                , (FW.CgiLib.HttpConnection.AuthenticationType)registInfo.Authentication);
                                            }
                                            else if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                                            {
                                                settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0006);
                                            }
                                            break;
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // An exception during upload or the CGI calls is recorded as
                                    // message 0004.
                                    APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                                    if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                                    {
                                        settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0004);
                                    }
                                }
                            }
                            #region カメラ送信

                            // Child camera CGIs are sent only when the recorder stage recorded no
                            // failure.
                            if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                            {
                                CameraAdvancedSetting camAdvancedSetting = new CameraAdvancedSetting();

                                // 録画機のカメラ設定送信
                                int count = ConstantManager.Instance.GetAsInt("SendChildCameraNum");
                                // Children are grouped using the "SendChildCameraNum" constant.
                                // Example: with 3 and seven children the groups are 3, 3 and 1.
                                List<List<RecorderCamSendData>> camList = new List<List<RecorderCamSendData>>();
                                List<RecorderCamSendData> sendList = null;
                                foreach (AdvancedSettingTreeNodeViewModel registcameraInfo in registInfo.Nodes)
                                {
                                    if (sendList == null)
                                    {
                                        sendList = new List<RecorderCamSendData>();
                                        camList.Add(sendList);
                                    }
                                    RecorderCamSendData tmpCameraData = new RecorderCamSendData();
                                    tmpCameraData.SendData = registcameraInfo;
                                    tmpCameraData.Completed = false;
                                    sendList.Add(tmpCameraData);
                                    if (sendList.Count >= count)
                                    {
                                        // 送信1回分確保したら送信可能な数がくるまで追加しない
                                        sendList = null;
                                    }
                                }

                                cameraSendFlg = true;
                                foreach (List<RecorderCamSendData> list in camList)
                                {
                                    // 同機種のカメラを指定数ずつ子機送信
                                    foreach (RecorderCamSendData registcameraInfo in list)
                                    {
                                        // SendCameraSetting is async void and returns at once. The
                                        // count goes up when a child is dispatched, not when it
                                        // finishes.
                                        SendCameraSetting(camAdvancedSetting, registcameraInfo
                                            , systemSetting.HttpProxyAddress, systemSetting.HttpProxyPortNo);
                                        CountupProgressSendDevice();
                                    }

                                    // 送信完了待ち
                                    while (true)
                                    {
                                        // Waits, checking once per second, until every item in the
                                        // group has Completed set. SendCameraSetting sets it in a
                                        // finally block, so failed children also end the wait.
                                        int uncompletCnt = list.Where(data => data.Completed == false).ToList().Count;
                                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Uncompeted Camera(s): " + uncompletCnt);
                                        if (uncompletCnt == 0)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(1000);
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
            }

            // 子機の設定が行われない場合
            // オフライン機器だった場合
            if (!registInfo.OffLineFlag && registInfo.RecorderInfo.FailoverMode == (int)FailoverMode.Standby)
            {
                // An online device in standby mode is marked StandbyErr. Both branches set
                // createNetMicDataFlg, so the offline write below depends only on OffLineFlag and
                // isSending.
                registInfo.StandbyErr = true;
                // DBを更新させるため
                createNetMicDataFlg = true;
            }
            else
            {
                // DBを更新させるため
                createNetMicDataFlg = true;
            }

            // DBを更新する
            if (!registInfo.OffLineFlag & isSending && !settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
            {
                // データ更新
                EquipmentCatalogSetting.EditType editType =
                    DeviceSettingAssistant.GetEditType(equipmentList, registInfo.OnLineEquipmentId);
                // The online write adds or updates depending on whether OnLineEquipmentId is in
                // the snapshot list. It runs only when no failure was recorded.
                registEquipment.EquipmentId = registInfo.OnLineEquipmentId;

                // For these four model ids with IsSecure set, the database stores the secure port
                // and the SSL flag instead of the values read from the row.
                int recorderModelID = DeviceSettingAssistant.GetRecorderModelIDForSetBin(registInfo.ModelName);
                if (recorderModelID == 20011 ||
                    recorderModelID == 20012 ||
                    recorderModelID == 20013 ||
                    recorderModelID == 20014)
                {
                    // 異常な条件ではないが、DBを更新するために実行
                    if (registInfo.IsSecure)
                    {
                        registEquipment.HttpPortNo = registInfo.securePort;
                        registEquipment.SslFlag = registInfo.IsSecure;
                    }

                }
                // マイク連携設定生成
                registInfo.DicChMicModel.Clear();
                // The mic link maps are rebuilt from the current children. Example: a mic on
                // channel 5 linked to a camera on channel 2 gives DicChMicModel[2] and
                // DicMicChannelCh[5] = 2.
                registInfo.DicMicChannelCh.Clear();
                foreach (var mic in registInfo.Nodes)
                { 
                    if (!mic.OffLineFlag && mic.AdvancedViewModel != null && mic.AdvancedViewModel.LinkedCamera != 0)
                    {
                        foreach (AdvancedSettingTreeNodeViewModel viewData in registInfo.Nodes)
                        {
                            if (mic.AdvancedViewModel.LinkedCamera == viewData.NodeID)
                            {
                                registInfo.DicChMicModel.Add(viewData.CamModel.ChannelId, new NetworkMicModel() { AVTimingRevision = mic.AdvancedViewModel.AVTimingCorrection == 1 });
                                // カメラからマイクの割り付け生成しなおし
                                registInfo.DicMicChannelCh.Add(mic.CamModel.ChannelId, viewData.CamModel.ChannelId);
                                break;
                            }
                        }
                    }
                   
                }
                // SaveRecoderInfo returns the assigned id through registEquipment. The offline
                // record for the row is then deleted and the new online id is stored on the row.
                settingData.SaveRecoderInfo(ref registEquipment, editType, registInfo.DicChMicModel, registInfo.DicMicChannelCh, registInfo.PcMORInfoList);
                DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(registInfo);
                registInfo.OnLineEquipmentId = registEquipment.EquipmentId;
            }
            // オフラインのものにネットワークマイク情報を作る
            if ((createNetMicDataFlg && registInfo.OffLineFlag) && isSending)
            {
                // Offline recorders are added or updated in the offline tables, using the copy
                // that keeps their cameras.
                int offLineEquipmentId = 0;
                // データ更新
                EquipmentCatalogSetting.EditType editType = GetEditTypeForOffLine(offlineEquipmentList, registInfo, out offLineEquipmentId);
                // The row's TimeSync choice becomes the offline time-sync master flag.
                registInfo.TimeSyncSettingInfo.TimeSyncMasterFlag = registInfo.TimeSync;
                if (editType == EquipmentCatalogSetting.EditType.New)
                {
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    // Per-channel advanced settings are collected from children that have an
                    // AdvancedViewModel.
                    foreach (var registNode in registInfo.Nodes)
                    {
                        if (registNode.AdvancedViewModel != null)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    try
                    {
                        // A non-zero return is logged and ends the method early, which skips the
                        // progress count-up at the end.
                        if (ASDBRemoteObjectManager.Instance.ASDB.AddOffLineEquipmentInfo(ref deleteEquipment, registInfo.SchView != null ? (ScheduleDataModel)registInfo.SchView.GetScheduleDataModel() : null, registInfo.TimeSyncSettingInfo, advanceSetting) != 0)
                        {
                            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "AddOffLineEquipmentInfo() Error");
                            return;
                        }
                        // The new offline id is stored so later runs update this record instead of
                        // adding another.
                        registInfo.OffLineEquipmentId = deleteEquipment.EquipmentId;
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "AddOffLineEquipmentInfo() Error : " + ex);
                    }
                }
                else
                {
                    // The existing offline id found by GetEditTypeForOffLine is reused for the
                    // update.
                    deleteEquipment.EquipmentId = offLineEquipmentId;
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    foreach (var registNode in registInfo.Nodes)
                    {
                        if (registNode.AdvancedViewModel != null)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    try
                    {
                        // A non-zero return also ends the method early without counting progress.
                        if (ASDBRemoteObjectManager.Instance.ASDB.UpdateOffLineEquipmentInfo(ref deleteEquipment, registInfo.SchView != null ? (ScheduleDataModel)registInfo.SchView.GetScheduleDataModel() : null, registInfo.TimeSyncSettingInfo, advanceSetting) != 0)
                        {
                            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "UpdateOffLineEquipmentInfo() Error");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "UpdateOffLineEquipmentInfo() Error : " + ex);
                    }
                }
            }

            // 登録機以外の機器のnode分も完了数をカウントアップ
            if (isSending)
            {
                // １カウント分進ませる
                CountupProgressSendDevice();
                // ネットマイクは機器登録のように下記実行でカウント数が増えなくてはならない
                if (!cameraSendFlg)
                {
                    // The line above counts the recorder once. Its children are counted here only
                    // when they were not already counted in the camera send loop. Example: an
                    // offline recorder with 4 children gives 5 in total.
                    CountupProgressSendDeviceOfNumber(registInfo.Nodes.Count);
                }
            }
        }

        /// <summary>
        /// カメラの設定をレコーダーごとに個別実行させる
        /// </summary>
        private async void SendCameraSetting(CameraAdvancedSetting camAdvancedSetting, RecorderCamSendData recCam, string HttpProxyAddress, int HttpProxyPortNo)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");
            await Task.Run(() =>
            {
                // Any exception from the CGI call is logged and dropped, so a failing child does
                // not mark the recorder as failed.
                try
                {
                    // 子機が追加の場合は設定実行
                    AdvancedSettingTreeNodeViewModel registInfo = recCam.SendData;
                    // Offline children send nothing, but the finally block still marks them
                    // complete.
                    if (!registInfo.OffLineFlag)
                    {
                        // ＣＧＩ送信
                        camAdvancedSetting.SendCgi(registInfo.Cgis,

                                registInfo.CamModel.IPAddress,
                                registInfo.CamModel.HttpPortNo,
                                registInfo.CamModel.CameraLogId,
                                SecureStringConverter.Encode(registInfo.CamModel.CameraLogPass),
                                false,
                                HttpProxyAddress, HttpProxyPortNo, registInfo.SslFlag
                            , 
                            registInfo.CamModel.Authentication);
                    }
                }
                catch (Exception exp)
                {
                    // レコーダーとの接続待機中などでカメラが反応しない場合は4時間かかってしまうので
                    // 4時間反応しない場合はスキップすることにした
                    APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "SendCameraSetting():Error" + exp);
                }
                finally
                {
                    // 全てのカメラのアドバンス設定送信がしめてから終わる
                    recCam.Completed = true;
                }
            });
        }

        /// <summary>
        /// 機器情報をCameraに登録する
        /// </summary>
        private void RegisterCamera(AdvancedSettingTreeNodeViewModel registInfo, Collection<EquipmentModel> equipmentList, Collection<EquipmentModel> offlineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting, ref Dictionary<int, int> regedFisheyeCamera)
        {
            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Start" + registInfo);

            // Set for cameras newly added in a non-NORMAL four-stream mode. It triggers the
            // camera-table rebuild further down.
            bool isFisheyeDataRespond = false;

            // DBに入れる情報
            EquipmentModel registEquipment = GetNewEquipmentInfo(registInfo);

            // オンラインの場合のみカメラ登録完了をまつ必要がある
            if (!registInfo.OffLineFlag)
            {
                CameraAdvancedSetting camAdvancedSetting = new CameraAdvancedSetting();
                // On Save the CGI step is skipped and only the database is written.
                if (_isDeviceSettingSend)
                {
                    // ＣＧＩ送信
                    try
                    {
                        camAdvancedSetting.SendCgi(registInfo.Cgis,
                      registInfo.IpAddress,
                      registInfo.HttpPort,
                      registInfo.UserName,
                      SecureStringConverter.Encode(registInfo.Password),
                      registInfo.ProxyFlag, systemSetting.HttpProxyAddress, systemSetting.HttpProxyPortNo
                      , registInfo.SslFlag
                                , (FW.CgiLib.HttpConnection.AuthenticationType)registInfo.Authentication);
                    }
                    catch (Exception exp)
                    {
                        // レコーダーとの接続待機中などでカメラが反応しない場合は4時間かかってしまうので
                        // 4時間反応しない場合はスキップすることにした
                        APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "Error" + exp);
                        // A CGI failure is recorded as message 0005, which also skips the database
                        // write below.
                        if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                        {
                            settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0005);
                        }
                    }
                }
                // The database is written only when no failure was recorded for the MAC address.
                if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                {
                    // DBの追加更新判定を行う
                    if (DeviceSettingAssistant.GetEditType(equipmentList, registInfo.OnLineEquipmentId) == EquipmentCatalogSetting.EditType.New)
                    {
                        int deviceId = 0;
                        int cameraId = 0;
                        // The add returns the new device id and camera id through ref arguments.
                        ASDBRemoteObjectManager.Instance.ASDB.AddIndependentEquipmentInfo(registEquipment, ref deviceId, ref cameraId);
                        if (registEquipment.FourStreamMode != (int)AdvancedSettingViewModel.ImagePatternType.NORMAL)
                        {
                            // 1ch画質最大サイズが規定値に満たない場合はデフォルト設定で登録されてしまうので、制限をかける
                            isFisheyeDataRespond = true;
                        }
                        if (registEquipment.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.MODE9)
                        {
                            // Taken under a lock because several SendSetting tasks write this
                            // shared dictionary at once. A duplicate NodeID makes Add throw, and
                            // SendSetting records that as a row failure.
                            lock (regedFisheyeCamera) { regedFisheyeCamera.Add(registInfo.NodeID, cameraId); }
                        }
                        // The new id is stored on the row and on the model used by the calls
                        // below.
                        registInfo.OnLineEquipmentId = deviceId;
                        registEquipment.EquipmentId = deviceId;
                    }
                    else
                    {
                        registEquipment.EquipmentId = registInfo.OnLineEquipmentId;
                        // An existing online camera is updated in place. In MODE9 the first
                        // camera's id is recorded for mic linking.
                        ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(registEquipment);
                        if (registEquipment.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.MODE9)
                        {
                            foreach (var cam in registEquipment.CameraList.Values)
                            {
                                lock (regedFisheyeCamera) { regedFisheyeCamera.Add(registInfo.NodeID, cam.CameraId); }
                                break;
                            }
                        }
                    }

                    // フィッシュアイの設定を登録する

                    if (isFisheyeDataRespond && ASDBRemoteObjectManager.Instance.ASDB.ConfirmEquipmentInfoUsageFromEnableCamera(registEquipment) != (int)ASDBRetError_def.ASDB_DHM_RTN_STATUS.RTN_OK)
                    {
                        // 登録中のカメラの中で連携したものがあるかもしれないので、再度取得する
                        Collection<CameraModel> regedCameraList = null;
                        // Reached only for newly added non-NORMAL cameras whose enable-camera
                        // check did not return RTN_OK. The camera models are reloaded from the
                        // database by channel so the table rebuild uses stored ids.
                        ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(registInfo.OnLineEquipmentId, ref regedCameraList);
                        foreach (CameraModel cam in regedCameraList)
                        {
                            if (registEquipment.CameraList.ContainsKey(cam.ChannelId))
                            {
                                registEquipment.CameraList[cam.ChannelId] = cam;
                            }
                        }
                        #region フィッシュアイテーブル更新
                        // USER9 re-adds every channel to the camera table, while other modes add
                        // one. Both delete the old entries first, and CheckAllEnable runs
                        // afterwards.
                        if (registEquipment.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.USER9)
                        {
                            ASDBRemoteObjectManager.Instance.ASDB.DeleteEnableFishEyeCameraFromTable(registEquipment);
                            ASDBRemoteObjectManager.Instance.ASDB.AddFishEyeCameraChannelAll(registEquipment);
                        }
                        else
                        {
                            ASDBRemoteObjectManager.Instance.ASDB.DeleteEnableFishEyeCameraFromTable(registEquipment);
                            ASDBRemoteObjectManager.Instance.ASDB.AddFishEyeCameraChannelOne(registEquipment);
                        }
                        ASDBRemoteObjectManager.Instance.ASDB.CheckAllEnable(registEquipment);
                        #endregion
                    }

                    if (registEquipment.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.USER9)
                    {
                        // For USER9, if the first camera's id exists in the database, that camera
                        // is re-initialised. If it is in AUTO_TRACKING, every camera is switched
                        // to PATROL and saved again.
                        if (ASDBRemoteObjectManager.Instance.ASDB.CheckCamId(registEquipment.CameraList.First().Value.CameraId) > 0)
                        {
                            // BDであるカメラが存在するなら更新する
                            ASDBRemoteObjectManager.Instance.ASDB.InitializeCameraIdSpecifiedCamera(registEquipment.CameraList.First().Value.CameraId);

                            // キャプチャがしたい時のためにPT状態を見て最終的にパトロール状態にする
                            if (registEquipment.CameraList.First().Value.PanTiltType == (int)EnumPanTiltType.AUTO_TRACKING)
                            {

                                foreach (var tmp in registEquipment.CameraList.Values)
                                {
                                    tmp.PanTiltType = (int)EnumPanTiltType.PATROL;
                                }
                                ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(registEquipment);
                            }
                        }
                    }

                    // フィッシュアイ仕様を変更している切り抜きパターンでの１CHを読み込んだ場合は消しておく
                    if (ASDBRemoteObjectManager.Instance.ASDB.CheckFishEyeCropInfo(registEquipment.CameraList.First().Value.CameraId))
                    {
                        // Crop data stored for the first camera is removed if present.
                        ASDBRemoteObjectManager.Instance.ASDB.DeleteFishEyeCropInfo(registEquipment.CameraList.First().Value.CameraId);
                    }

                    // After the online write, any offline record for this row is deleted.
                    DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(registInfo);
                }
            }
            else
            {
                int offLineEquipmentId = 0;
                if (GetEditTypeForOffLine(offlineEquipmentList, registInfo, out offLineEquipmentId) == EquipmentCatalogSetting.EditType.New)
                {
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    // Advanced settings come from the children. Without children, a multi-camera
                    // RecorderInfo maps the row's own settings to each channel, otherwise to the
                    // row's single channel.
                    if (registInfo.Nodes.Count > 0)
                    {
                        foreach (var registNode in registInfo.Nodes)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    else
                    {

                        if (registInfo.RecorderInfo.CameraList.Count > 1)
                        {
                            foreach (var tmpModel in registInfo.RecorderInfo.CameraList.Values)
                            {
                                advanceSetting.Add(tmpModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                            }
                        }
                        else
                        {
                            advanceSetting.Add(registInfo.CamModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }

                    {
                        int deviceId = 0;
                        int cameraId = 0;
                        // The offline add returns the new device id and camera id. In MODE9 the
                        // camera id is recorded for mic linking, as on the online path.
                        ASDBRemoteObjectManager.Instance.ASDB.AddOffLineIndependentEquipmentInfo(registEquipment, advanceSetting, ref deviceId, ref cameraId);
                        registInfo.OffLineEquipmentId = deviceId;
                        if (registEquipment.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.MODE9)
                        {
                            lock (regedFisheyeCamera) { regedFisheyeCamera.Add(registInfo.NodeID, cameraId); }
                        }
                    }
                }
                else
                {
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    if (registInfo.Nodes.Count > 0)
                    {
                        foreach (var registNode in registInfo.Nodes)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    else
                    {
                        if (registInfo.RecorderInfo.CameraList.Count > 1)
                        {
                            foreach (var tmpModel in registInfo.RecorderInfo.CameraList.Values)
                            {
                                advanceSetting.Add(tmpModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                            }
                        }
                        else
                        {
                            advanceSetting.Add(registInfo.CamModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }


                    // The update reuses the offline id found by GetEditTypeForOffLine.
                    registEquipment.EquipmentId = offLineEquipmentId;

                    ASDBRemoteObjectManager.Instance.ASDB.UpdateOffLineIndependentEquipmentInfo(registEquipment, advanceSetting);
                    if (registEquipment.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.MODE9)
                    {
                        foreach (var cam in registEquipment.CameraList.Values)
                        {
                            lock (regedFisheyeCamera) { regedFisheyeCamera.Add(registInfo.NodeID, cam.CameraId); }
                            break;
                        }
                    }
                }
            }

            // A camera counts once, whatever the outcome.
            CountupProgressSendDevice();

        }


        /// <summary>
        /// 機器情報をNetworkMicに登録する
        /// </summary>
        private void RegisterNetWorkMic(AdvancedSettingTreeNodeViewModel registInfo, Collection<EquipmentModel> equipmentList, Collection<EquipmentModel> offlineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting, Dictionary<int, int> regedFisheyeCamera)
        {
            APLog.PrintEx("TRACE",APLog.LogLevel.Debug, "Start" + registInfo);

            // DBに入れる情報
            EquipmentModel registEquipment = GetNewEquipmentInfo(registInfo);

            // The linked camera must already be in the shared dictionary. RegisterCamera adds
            // entries only for MODE9 cameras, so only such a camera's id can be found here.
            NetworkMicModel  networkMicModel = new NetworkMicModel();
            if (regedFisheyeCamera.ContainsKey(registInfo.AdvancedViewModel.LinkedCamera))
            {
                networkMicModel.LinkageCameraId = regedFisheyeCamera[registInfo.AdvancedViewModel.LinkedCamera];
            }
            else if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
            {
                // A missing link is recorded as message 0007. On an online mic this blocks the
                // database write below, and SendSetting reports it as a failure.
                settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0007);
            }
            // オンラインの場合のみカメラ登録完了をまつ必要がある
            if (!registInfo.OffLineFlag)
            {
                CameraAdvancedSetting camAdvancedSetting = new CameraAdvancedSetting();
                // On Save the CGI step is skipped.
                if (_isDeviceSettingSend)
                {
                    // ＣＧＩ送信
                    try
                    {
                        camAdvancedSetting.SendCgi(registInfo.Cgis,
                      registInfo.IpAddress,
                      registInfo.HttpPort,
                      registInfo.UserName,
                      SecureStringConverter.Encode(registInfo.Password),
                      registInfo.ProxyFlag, systemSetting.HttpProxyAddress, systemSetting.HttpProxyPortNo
                      , registInfo.SslFlag
                                , (FW.CgiLib.HttpConnection.AuthenticationType)registInfo.Authentication);
                    }
                    catch (Exception exp)
                    {
                        // レコーダーとの接続待機中などでカメラが反応しない場合は4時間かかってしまうので
                        // 4時間反応しない場合はスキップすることにした
                        APLog.PrintEx("TRACE",APLog.LogLevel.Debug, "Error" + exp);
                        if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                        {
                            settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0005);
                        }
                    }
                }
                // The database is written only when neither the link nor the CGI step recorded a
                // failure.
                if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                {
                    int equipmentId = 0;
                    // DBの追加更新判定を行う
                    if (DeviceSettingAssistant.GetEditType(equipmentList, registInfo.OnLineEquipmentId) == EquipmentCatalogSetting.EditType.New)
                    {
                        int newEquipmentId = 0;
                        // On a successful add (return 0), the camera id from the add becomes the
                        // mic id, the AV timing flag is taken from the row, and the mic setting is
                        // stored. OnLineEquipmentId is assigned whether or not the add succeeded.
                        if (ASDBRemoteObjectManager.Instance.ASDB.AddIndependentEquipmentInfo(registEquipment, ref newEquipmentId, ref equipmentId) == 0)
                        {
                            networkMicModel.NetworkMicId = equipmentId;
                            networkMicModel.AVTimingRevision = registInfo.AdvancedViewModel.AVTimingCorrection == 1;
                            ASDBRemoteObjectManager.Instance.ASDB.SetNetworkMicSetting(networkMicModel);
                        }
                        registInfo.OnLineEquipmentId = newEquipmentId;
                    }
                    else
                    {
                        registEquipment.EquipmentId = registInfo.OnLineEquipmentId;
                        if (ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(registEquipment, ref equipmentId) == 0)
                        {
                            NetworkMicModel networkMicModelforDelete = null;

                            // The stored mic setting is read first so its previous camera link can
                            // be compared after the update.
                            ASDBRemoteObjectManager.Instance.ASDB.GetSelectNetworkMicSetting(equipmentId, ref networkMicModelforDelete);

                            int cameraChannel = networkMicModelforDelete.LinkageCameraId;
                            networkMicModel.NetworkMicId = equipmentId;
                            networkMicModel.AVTimingRevision = registInfo.AdvancedViewModel.AVTimingCorrection == 1;
                            ASDBRemoteObjectManager.Instance.ASDB.UpdateNetworkMicSetting(networkMicModel);

                            // If the linked camera changed, the old camera's icon is reset through
                            // ReturnCameraIcon.
                            if (cameraChannel != networkMicModel.LinkageCameraId)
                            {
                                // ネットワークマイク更新の場合、マイク情報のリンクが消え、
                                // 更新前のリンク割り付けをしているカメラのアイコンが更新されないので、
                                // Image情報がデフォルトの真空管アイコンに変更されないことへの対処。
                                DeviceSettingAssistant.ReturnCameraIcon(cameraChannel);
                            }
                        }
                    }
                    DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(registInfo);
                }
            }
            else
            {
                int offLineEquipmentId = 0;
                // Offline mics are added or updated like offline cameras. Child settings are used
                // when there are children, otherwise the row's own channel.
                if (GetEditTypeForOffLine(offlineEquipmentList, registInfo, out offLineEquipmentId) == EquipmentCatalogSetting.EditType.New)
                {
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    if (registInfo.Nodes.Count > 0)
                    {
                        foreach (var registNode in registInfo.Nodes)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    else
                    {
                        advanceSetting.Add(registInfo.CamModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                    }
                    int deviceId = 0;
                    int cameraId = 0;
                    ASDBRemoteObjectManager.Instance.ASDB.AddOffLineIndependentEquipmentInfo(registEquipment, advanceSetting, ref deviceId, ref cameraId);
                    registInfo.OffLineEquipmentId = deviceId;
                }
                else
                {
                    registEquipment.EquipmentId = offLineEquipmentId;
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    if (registInfo.Nodes.Count > 0)
                    {
                        foreach (var registNode in registInfo.Nodes)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    else
                    {
                        advanceSetting.Add(registInfo.CamModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                    }
                    ASDBRemoteObjectManager.Instance.ASDB.UpdateOffLineIndependentEquipmentInfo(registEquipment, advanceSetting);
                }
            }

            // A mic counts once, whatever the outcome.
            CountupProgressSendDevice();

        }

        /// <summary>
        /// 機器情報をEncoderに登録する
        /// </summary>
        private void RegisterEncoder(AdvancedSettingTreeNodeViewModel registInfo, Collection<EquipmentModel> equipmentList, Collection<EquipmentModel> offlineEquipmentList, Dictionary<string, string> settingResultList, SystemSettingModel systemSetting)
        {
            APLog.PrintEx("TRACE",APLog.LogLevel.Debug, "Start" + registInfo);

            // DBに入れる情報
            EquipmentModel registEquipment = GetNewEquipmentInfo(registInfo);

            // オンラインの場合のみカメラ登録完了をまつ必要がある
            if (!registInfo.OffLineFlag)
            {
                CameraAdvancedSetting camAdvancedSetting = new CameraAdvancedSetting();
                // On Save the CGI step is skipped.
                if (_isDeviceSettingSend)
                {
                    // ＣＧＩ送信
                    try
                    {
                        camAdvancedSetting.SendCgi(registInfo.Cgis,
                      registInfo.IpAddress,
                      registInfo.HttpPort,
                      registInfo.UserName,
                      SecureStringConverter.Encode(registInfo.Password),
                      registInfo.ProxyFlag, systemSetting.HttpProxyAddress, systemSetting.HttpProxyPortNo
                      , registInfo.SslFlag
                                , (FW.CgiLib.HttpConnection.AuthenticationType)registInfo.Authentication);
                    }
                    catch (Exception exp)
                    {
                        // レコーダーとの接続待機中などでカメラが反応しない場合は4時間かかってしまうので
                        // 4時間反応しない場合はスキップすることにした
                        APLog.PrintEx("TRACE",APLog.LogLevel.Debug, "Error" + exp);
                        if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                        {
                            settingResultList.Add(registInfo.RecorderInfo.MacAddress, SettingMessageResource.ADVANCED_SETTING_INNER_SEND_CONFIG_0005);
                        }
                    }
                }
                if (!settingResultList.ContainsKey(registInfo.RecorderInfo.MacAddress))
                {
                    // PC-MORがあれば
                    SortedList<int, List<PCMORSettingModel>> pcMORInfoList = registInfo.PcMORInfoList;
                    // DBの追加更新判定を行う
                    if (DeviceSettingAssistant.GetEditType(equipmentList, registInfo.OnLineEquipmentId) == EquipmentCatalogSetting.EditType.New)
                    {
                        // AddEquipmentInfo assigns the new id through ref, and that id is then
                        // stored on the row.
                        ASDBRemoteObjectManager.Instance.ASDB.AddEquipmentInfo(ref registEquipment);
                        // PC-MORのあったらEquipmentモデルを更新しなければならない
                        DeviceSettingAssistant.SetDbPCMORInfo(EquipmentCatalogSetting.EditType.New, registEquipment, pcMORInfoList);
                        registInfo.OnLineEquipmentId = registEquipment.EquipmentId;
                    }
                    else
                    {
                        registEquipment.EquipmentId = registInfo.OnLineEquipmentId;
                        ASDBRemoteObjectManager.Instance.ASDB.UpdateEquipmentInfo(ref registEquipment);
                        // PC-MORのあったらEquipmentモデルを更新しなければならない
                        DeviceSettingAssistant.SetDbPCMORInfo(EquipmentCatalogSetting.EditType.Edit, registEquipment, pcMORInfoList);
                    }

                    foreach (var node in registInfo.Nodes)
                    {
                        // After an online write, every child camera model is marked as saved.
                        node.CamModel.IsSavedDB = true;
                    }
                    // After the online write, any offline record for this row is deleted.
                    DeviceSettingAssistant.DeteleOffLineEquipmentFromBD(registInfo);
                }
            }
            else
            {
                int offLineEquipmentId = 0;
                // The offline path collects settings from the children or the row's own channel,
                // then adds or updates the offline record.
                if (GetEditTypeForOffLine(offlineEquipmentList, registInfo, out offLineEquipmentId) == EquipmentCatalogSetting.EditType.New)
                {
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    if (registInfo.Nodes.Count > 0)
                    {
                        foreach (var registNode in registInfo.Nodes)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    else
                    {
                        advanceSetting.Add(registInfo.CamModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                    }
                    {
                        int deviceId = 0;
                        int cameraId = 0;
                        ASDBRemoteObjectManager.Instance.ASDB.AddOffLineIndependentEquipmentInfo(registEquipment, advanceSetting, ref deviceId, ref cameraId);
                        registInfo.OffLineEquipmentId = deviceId;
                    }

                }
                else
                {
                    // AdvaceSetting照合
                    Dictionary<int, AdvancedSettingDataModel> advanceSetting = new Dictionary<int, AdvancedSettingDataModel>();
                    if (registInfo.Nodes.Count > 0)
                    {
                        foreach (var registNode in registInfo.Nodes)
                        {
                            advanceSetting.Add(registNode.CamModel.ChannelId, registNode.AdvancedViewModel.GetAdvancedSetting());
                        }
                    }
                    else
                    {
                        advanceSetting.Add(registInfo.CamModel.ChannelId, registInfo.AdvancedViewModel.GetAdvancedSetting());
                    }
                    registEquipment.EquipmentId = offLineEquipmentId;
                    ASDBRemoteObjectManager.Instance.ASDB.UpdateOffLineIndependentEquipmentInfo(registEquipment, advanceSetting);
                    // On the offline update branch the child camera models are marked as saved.
                    // The offline add branch does not set this flag.
                    foreach (var node in registInfo.Nodes)
                    {
                        node.CamModel.IsSavedDB = true;
                    }

                }
            }

            // An encoder counts once, whatever the outcome.
            CountupProgressSendDevice();

        }

        private void UpdateEquipmentForTimeSync()
        {
            string ip = null;
            int port = 0;

            // The time-sync master is taken from the step-1 list. ip stays null and port stays 0
            // when no entry is marked.
            GetTimeSyncInfoForStep1List(out ip, out port);

            Collection<EquipmentModel> onlineList = new Collection<EquipmentModel>();
            Collection<EquipmentModel> offlineList = new Collection<EquipmentModel>();

            // The lists are re-read after registration so rows added in this run are included.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref onlineList);
            ASDBRemoteObjectManager.Instance.ASDB.GetOffLineEquipmentInfoAllList(ref offlineList);

            // Online and offline equipment are corrected separately because each is updated
            // through a different database call.
            UpdateEquipmentForTimeSync(ip, port, onlineList, true);
            UpdateEquipmentForTimeSync(ip, port, offlineList, false);
        }

        /// <summary>
        /// テナントMCのみ実行する
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="port"></param>
        private void GetTimeSyncInfoForStep1List(out string ipAddress, out int port)
        {
            ipAddress = null;
            port = 0;

            // The first entry with TimeSync set wins. Entries are read as
            // EquipmentSettingDataModel.
            foreach (EquipmentSettingDataModel data in _step1List)
            {
                if (data.TimeSync)
                {
                    ipAddress = data.IpAddress;
                    port = data.HttpPort;
                    break;
                }
            }
        }

        /// <summary>
        /// テナント順次送信で時刻同期の大域への同期反映を
        /// 遅くさせないように実行順番を後にする
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="list"></param>
        private void UpdateEquipmentForTimeSync(string ip, int port, Collection<EquipmentModel> list, bool online)
        {
            foreach (var tmp in list)
            {
                // The flag is flipped when it disagrees with the master: a device at the master
                // address and port with TimeSync false becomes true, and a device elsewhere with
                // TimeSync true becomes false. With a null ip, every device with TimeSync true is
                // cleared.
                if ((ip == tmp.IPAddress && port == tmp.HttpPortNo && tmp.TimeSync == false) ||
                   ((ip != tmp.IPAddress || port != tmp.HttpPortNo) && tmp.TimeSync == true))
                {
                    // A clone is flipped and saved, so the item in the list is left unchanged.
                    EquipmentModel model = (EquipmentModel)tmp.Clone();
                    model.TimeSync = !model.TimeSync;
                    if (online) ASDBRemoteObjectManager.Instance.ASDB.UpdateEquipmentInfo(ref model);
                    else
                    {
                        // Offline devices keep their time-sync data in a separate setting. It is
                        // read, its master flag is changed, and it is saved with no schedule or
                        // advanced data.
                        TimeSyncSettingDataModel timeSyncSetting = new TimeSyncSettingDataModel();
                        ASDBRemoteObjectManager.Instance.ASDB.GetTimeSyncSetting(model.EquipmentId, ref timeSyncSetting);
                        timeSyncSetting.TimeSyncMasterFlag = model.TimeSync;
                        ASDBRemoteObjectManager.Instance.ASDB.UpdateOffLineEquipmentInfo(ref model, null, timeSyncSetting, null);
                    }
                }
            }
        }

        /// <summary>
        /// 渡された機器情報をリストにしてセット
        /// </summary>
        private void SetDeviceList(List<AdvancedSettingTreeNodeViewModel> registEquipmentList)
        {
            // The bound collection is emptied and refilled rather than replaced, so the grid
            // binding keeps working.
            _registEquipmentInfoList.Clear();
            foreach (var registEq in registEquipmentList)
            {
                // Each row is a copy with icon, result and error colour reset. Every row starts
                // checked, master rows included.
                AdvancedSettingTreeNodeViewModel addViewData = registEq.GetCopy();
                addViewData.Icon = null;
                addViewData.IsChecked = true;
                addViewData.ErrorColor = false;
                addViewData.Result = string.Empty;
                _registEquipmentInfoList.Add(addViewData);
            }
        }

        /// <summary>
        /// レコーダー未登録カメラ作成を作る
        /// </summary>
        public void SetNonRegistCameraForRecorderCameraList(ObservableCollection<AdvancedSettingTreeNodeViewModel> RegistTreeViewList, Dictionary<int, int> nodeIdChannelIdDic = null)
        {
            // For each recorder row, unregistered cameras get the lowest free channel numbers from
            // 1 to MaxCh, and RecorderInfo.CameraList is updated to match. Example: MaxCh 4 with a
            // registered camera on 2, and unregistered X then Y, gives X → 1 and Y → 3.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");

            foreach (var viewData in RegistTreeViewList)
            {
                // レコーダー以外は関係ないので
                if (viewData.EquipmentType == EquipmentSettingType.Recorder)
                {
                    List<int> tmpChannel = new List<int>();
                    // A MaxCh of 0 or less leaves no free channels, so unregistered cameras keep
                    // their current channel.
                    int maxCh = viewData.MaxCh;
                    APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Max channel = " + maxCh);

                    for (int i = 1; i <= maxCh; i++)
                    {
                        tmpChannel.Add(i);
                    }

                    // 登録済みカメラの未登録回避のためにチャンネルを登録する
                    foreach (var cam in viewData.Nodes)
                    {
                        // channel番は登録カメラの推奨チャンネルで隙間を貫く
                        if (cam.IsRegisted)
                        {
                            APLog.PrintEx("ASM300", APLog.LogLevel.Debug,"Usage channel = " + cam.CamModel.ChannelId);
                            // Removing a channel that is not in the list, such as one above MaxCh,
                            // has no effect.
                            tmpChannel.Remove(cam.CamModel.ChannelId);
                        }
                    }

                    foreach (var cam in viewData.Nodes)
                    {
                        // 整理済みカメラのチャンネルは置き換え終わったので無視
                        if (!cam.IsRegisted)
                        {
                            if (tmpChannel.Count > 0)
                            {
                                // 先頭のチャンネル番からチャンネル番を貫いて
                                int channel = tmpChannel[0];
                                tmpChannel.Remove(channel);
                                // The camera model is cloned before its channel is changed, so the
                                // object it came from is not modified.
                                cam.CamModel = (CameraModel)cam.CamModel.Clone();
                                cam.CamModel.ChannelId = channel;
                                APLog.PrintEx("ASM300", APLog.LogLevel.Debug,"Add channel = " + channel);

                                // The list entry is added, or replaced if the channel is already
                                // present.
                                if (!viewData.RecorderInfo.CameraList.ContainsKey(channel))
                                {
                                    viewData.RecorderInfo.CameraList.Add(channel, cam.CamModel);
                                }
                                else
                                {
                                    viewData.RecorderInfo.CameraList[channel] = cam.CamModel;
                                }

                                // システムを起動タイプごとに起動しなおす必要があるのでノードIDを参照できるようにする
                                if(nodeIdChannelIdDic!=null)
                                {
                                    // When a map is supplied, it receives NodeID → assigned
                                    // channel. Registered cameras are added with their existing
                                    // channel. A duplicate NodeID makes Add throw.
                                    nodeIdChannelIdDic.Add(cam.NodeID, channel);
                                }
                            }
                        }
                        else
                        {
                            // 未登録カメラのノードID参照
                            if(nodeIdChannelIdDic!=null)
                            {
                                nodeIdChannelIdDic.Add(cam.NodeID, cam.CamModel.ChannelId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DBに入れる情報をVISION画面の情報から作成する
        /// </summary>
        /// <param name="registInfo">画面に登録したデーター</param>
        /// <returns>作成した情報</returns>
        private EquipmentModel GetNewEquipmentInfo(AdvancedSettingTreeNodeViewModel registInfo)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");

            // The base model comes from the advanced view when there is one, otherwise from a
            // clone of RecorderInfo. Its camera list is then cleared and rebuilt below from the
            // nodes.
            EquipmentModel rtnData = registInfo.AdvancedViewModel != null ? (EquipmentModel)registInfo.AdvancedViewModel.CreateEquipmentInfo(registInfo.RecorderInfo) : registInfo.RecorderInfo.Clone() as EquipmentModel;
            rtnData.CameraList.Clear();
            // The connection flags and the time-sync choice come from the row, not from the stored
            // model.
            rtnData.SslFlag = registInfo.SslFlag;
            rtnData.UseHttpFlag = registInfo.ProxyFlag;
            rtnData.UseFtpFlag = registInfo.InterNetMode;
            rtnData.TimeSync = registInfo.TimeSync;
            rtnData.Authentication = (FW.CgiLib.HttpConnection.AuthenticationType)registInfo.Authentication;
            SortedList<int, CameraModel> cameraSortedList = new SortedList<int, CameraModel>();

            if (registInfo.EquipmentType == EquipmentSettingType.Recorder)
            {
                // レコーダーの場合
                foreach (var registcameraInfo in registInfo.Nodes)
                {
                    CameraModel addCameraInfo = registcameraInfo.CamModel;
                    if (registcameraInfo.AdvancedViewModel != null)
                    {
                        if (registcameraInfo.EquipmentType == EquipmentSettingType.Encoder)
                        {
                            // Encoder children with empty camera credentials take the node's user
                            // name and password before the camera model is built.
                            if(string.IsNullOrEmpty(registcameraInfo.CamModel.CameraLogId))
                            {
                                registcameraInfo.CamModel.CameraLogId = registcameraInfo.UserName;
                            }
                            if(string.IsNullOrEmpty(registcameraInfo.CamModel.CameraLogPass))
                            {
                                registcameraInfo.CamModel.CameraLogPass = registcameraInfo.Password;
                            }
                        }
                        addCameraInfo = (CameraModel)registcameraInfo.AdvancedViewModel.CreateCameraInfo(registcameraInfo.CamModel, rtnData.EquipmentType);
                    }
                    // In MODE9 the encoder channel is set to the NORMAL pattern value. In USER9 an
                    // encoder channel equal to NORMAL is moved to 1.
                    if (addCameraInfo.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.MODE9)
                    {
                        // モード応答
                        addCameraInfo.EncChannelId = (int)AdvancedSettingViewModel.ImagePatternType.NORMAL;
                    }
                    else if (addCameraInfo.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.USER9
                        && addCameraInfo.EncChannelId == (int)AdvancedSettingViewModel.ImagePatternType.NORMAL)
                    {
                        addCameraInfo.EncChannelId = 1;
                    }


                    // ネットマイク有効性
                    int linkChanel;
                    NetworkMicModel micModel;
                    // For a mic child, its channel leads through DicMicChannelCh to the linked
                    // camera channel, and that entry in DicChMicModel takes the mic's current AV
                    // timing setting.
                    if (registInfo.DicMicChannelCh.TryGetValue(addCameraInfo.ChannelId, out linkChanel) && registInfo.DicChMicModel.TryGetValue(linkChanel, out micModel))
                    {
                        // 生成しなおし
                        micModel.AVTimingRevision = registcameraInfo.AdvancedViewModel.AVTimingCorrection == 1;
                    }



                    // For these four recorder model ids, each camera takes the row's cipher key
                    // when cipher data is present.
                    if (DeviceSettingAssistant.GetRecorderModelIDForSetBin(rtnData.DispCatalogName) == 20011 ||
                        DeviceSettingAssistant.GetRecorderModelIDForSetBin(rtnData.DispCatalogName) == 20012 ||
                        DeviceSettingAssistant.GetRecorderModelIDForSetBin(rtnData.DispCatalogName) == 20013 ||
                        DeviceSettingAssistant.GetRecorderModelIDForSetBin(rtnData.DispCatalogName) == 20014 )
                    {
                        if(null != registInfo.CipherInfoData)
                        {
                            addCameraInfo.CipherKey = registInfo.CipherInfoData.CipherKey;
                        }
                    }
                    // Channel ids must be unique among the children, because SortedList.Add throws
                    // on a duplicate key.
                    cameraSortedList.Add(addCameraInfo.ChannelId, addCameraInfo);
                    // The node is given the built model, so later steps such as the bin writers
                    // use the same object.
                    registcameraInfo.CamModel = addCameraInfo;
                }
            }
            else
            {
                // レコーダー以外の場合
                if (registInfo.Nodes.Count > 0)
                {
                    // エンコーダ？
                    foreach (var registcameraInfo in registInfo.Nodes)
                    {
                        CameraModel addCameraInfo = registcameraInfo.CamModel;
                        if (registcameraInfo.AdvancedViewModel != null)
                        {
                            addCameraInfo = (CameraModel)registcameraInfo.AdvancedViewModel.CreateCameraInfo(registcameraInfo.CamModel, rtnData.EquipmentType);
                        }

                        // Non-recorder children take the row's internet mode and SSL flag. In
                        // USER9 they also take the row's camera name.
                        addCameraInfo.InternetModeType = registInfo.InterNetMode ? (int)InternetModeType.Internet : (int)InternetModeType.Intranet;
                        addCameraInfo.Ssl = registInfo.SslFlag ? 1 : 0;
                        if (rtnData.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.USER9)
                        {
                            addCameraInfo.FourStreamChName = registInfo.CameraName;
                        }

                        cameraSortedList.Add(addCameraInfo.ChannelId, addCameraInfo);
                        registcameraInfo.CamModel = addCameraInfo;
                    }
                }
                else
                {
                    // A childless camera gets one channel in NORMAL mode and four channels
                    // otherwise. Each channel i from 1 to n uses i as both channel id and encoder
                    // channel. registInfo.CamModel ends up as the last one built.
                    for (int n = rtnData.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.NORMAL ? 1 : 4, i = 1; i <= n; i++)
                    {
                        // カメラの場合
                        CameraModel addCameraInfo = (CameraModel)registInfo.CamModel.Clone();
                        if (registInfo.AdvancedViewModel != null)
                        {
                            addCameraInfo = (CameraModel)registInfo.AdvancedViewModel.CreateCameraInfo(registInfo.CamModel, rtnData.EquipmentType);
                        }
                        addCameraInfo.InternetModeType = registInfo.InterNetMode ? (int)InternetModeType.Internet : (int)InternetModeType.Intranet;
                        addCameraInfo.Ssl = registInfo.SslFlag ? 1 : 0;

                        // In MODE9 each channel takes the name of the matching entry in
                        // RecorderInfo.CameraList, when one exists.
                        if (rtnData.FourStreamMode == (int)AdvancedSettingViewModel.ImagePatternType.MODE9 && registInfo.RecorderInfo != null && registInfo.RecorderInfo.CameraList.ContainsKey(i))
                        {
                            // 画像選択認識
                            addCameraInfo.FourStreamChName = registInfo.RecorderInfo.CameraList[i].CameraName;                           
                        }

                        addCameraInfo.ChannelId = i;
                        addCameraInfo.EncChannelId = i;

                        cameraSortedList.Add(i, addCameraInfo);

                        registInfo.CamModel = addCameraInfo;
                    }
                }
            }
            rtnData.CameraList = cameraSortedList;

            // DB情報ではVersionNo、CatalogNameは
            // 再設定する必要がある
            if (registInfo.EquipmentType == EquipmentSettingType.Recorder)
            {
                // Recorder cameras are normalised before saving. AllocID becomes -1 unless the
                // catalog name equals the listed literal. An audio bitrate of 0 becomes 32, an
                // interval of 0 becomes 40, a time zone of 0 takes the equipment's, the version
                // becomes a fixed string, and the "IND_" prefix is removed.
                foreach (var camInfo in rtnData.CameraList)
                {
                    if (rtnData.CatalogName != "VI")
                        camInfo.Value.AllocID = -1;

                    // 音声圧縮ビットレート
                    camInfo.Value.AudioBitrate = camInfo.Value.AudioBitrate == 0 ? 32 : camInfo.Value.AudioBitrate;
                    // 音声圧縮方式
                    camInfo.Value.AudionInterval = camInfo.Value.AudionInterval == 0 ? 40 : camInfo.Value.AudionInterval;

                    // 録画機設定入出力タイムゾーンが登録されていないので
                    // 録画機設定入出力タイムゾーン好きな値
                    camInfo.Value.TimeZone = camInfo.Value.TimeZone == 0
                                           ? rtnData.TimeZone
                                           : camInfo.Value.TimeZone;
                    camInfo.Value.VersionNo = "99.YY";
                    string catalogName = camInfo.Value.CatalogName;
                    if (catalogName.Contains("IND_"))
                    {
                        catalogName = catalogName.Replace("IND_", "");
                    }
                    camInfo.Value.CatalogName = catalogName;

                }
            }

            return rtnData;
        }

        /// <summary>
        /// 送信対象の端末内カメラをIPアドレスと
        /// ポート番号を区間線にして登録します。
        /// </summary>
        /// <param name="targets">get model data from grid</param>
        /// <returns>送信対象</returns>
        private Dictionary<string, AdvancedSettingTreeNodeViewModel> GetOfflineDeviceList(ObservableCollection<AdvancedSettingTreeNodeViewModel> targets)
        {
            // The key is "IP:port" and the first row with a given key wins. Offline children of a
            // checked recorder are included even when the recorder itself is online.
            Dictionary<string, AdvancedSettingTreeNodeViewModel> offlineList = new Dictionary<string, AdvancedSettingTreeNodeViewModel>();
            foreach (AdvancedSettingTreeNodeViewModel viewData in targets)
            {
                if (viewData.IsChecked == true)
                {
                    if (viewData.OffLineFlag)
                    {
                        string id = viewData.IpAddress + ":" + viewData.HttpPort;
                        if (!offlineList.ContainsKey(id))
                        {
                            offlineList.Add(id, viewData);
                        }
                    }
                    // オフラインかどうか
                    if (viewData.EquipmentType == EquipmentSettingType.Recorder)
                    {
                        foreach (var modelData in viewData.Nodes)
                        {
                            if (modelData.OffLineFlag)
                            {
                                string id = modelData.IpAddress + ":" + modelData.HttpPort;
                                if (!offlineList.ContainsKey(id))
                                {
                                    offlineList.Add(id, modelData);
                                }
                            }
                        }
                    }
                }
            }
            return offlineList;
        }

        /// <summary>
        /// 閉鎖網から送信に上げす機器が多すぎる場合、
        /// 警告メッセージを出すための判定
        /// 機器登録数=４とか
        /// レコーダ登録とレコーダ４台が登録できないので、それを予測するための判定
        /// 原則：レコーダーではないのでネットマイク、カメラ遠隔装置
        /// コーダー武装がない、レコーダー パン＋ネットマイクまで購入可能
        /// 
        /// エンコーダー未装着装置、コーダー装着装置はカメラ四種類購入可能
        /// コーダー未装着装置+レコーダ0、コーダー未装着装置+未装着装置+コーダー装着装置
        /// コーダー未装着装置+コーダー未装着装置+コーダー未装着装置などの購入可能な組み合わせがある
        /// </summary>
        /// <param name="equipmentList">登録済み機器一覧</param>
        /// <param name="targets">機器一覧</param>
        private IEnumerable CheckDeviceCount(Collection<EquipmentModel> equipmentList, IEnumerable targets)
        {
            // 機器登録済み＋対象の機器を数える
            // 機器登録済み
            int reRecorder = 0;
            // Counts of devices already in the database, by type. Cameras include recorder
            // children. These are compared with fixed limits: 16 cameras, 4 encoders and 16 mics.
            int reCamera = 0;
            int reEncoder = 0;
            int reNetwormMic = 0;

            //機器登録済み(機器のIDだけを入れたもの)
            List<AdvancedSettingTreeNodeViewModel> rtnList = new List<AdvancedSettingTreeNodeViewModel>();
            // Maps each registered recorder's EquipmentId to its children's keys. Keys are the IP
            // address and port joined with no separator.
            Dictionary<int, List<string>> tmpEquipment = new Dictionary<int, List<string>>();
            List<string> tmpRecorder = new List<string>();
            List<string> tmpEncoder = new List<string>();
            List<string> tmpNetMic = new List<string>();

            foreach (var equipment in equipmentList)
            {
                switch (equipment.EquipmentType)
                {
                    case (int)EquipmentSettingType.Recorder:
                        tmpEquipment.Add(equipment.EquipmentId, new List<string>());

                        reRecorder++;
                        foreach (var camera in equipment.CameraList.Values)
                        {
                            tmpEquipment[equipment.EquipmentId].Add(camera.IPAddress + camera.HttpPortNo);
                            reCamera++;
                        }
                        break;
                    case (int)EquipmentSettingType.Camera:
                        tmpRecorder.Add(equipment.IPAddress + equipment.HttpPortNo);
                        reCamera++;
                        break;
                    case (int)EquipmentSettingType.Encoder:
                        tmpEncoder.Add(equipment.IPAddress + equipment.HttpPortNo);
                        reEncoder++;
                        break;
                    case (int)EquipmentSettingType.NetworkMic:
                        tmpNetMic.Add(equipment.IPAddress + equipment.HttpPortNo);
                        reNetwormMic++;
                        break;
                    case (int)EquipmentSettingType.DigitalMulti:
                        break;
                }
            }
            // Rows that pass are returned and their counts updated. Rejected rows get the failure
            // icon and error colour and are left out, so bw_DoWork neither sends them nor adds
            // them to the total.
            foreach (AdvancedSettingTreeNodeViewModel viewData in targets)
            {
                switch (viewData.EquipmentType)
                {
                    case EquipmentSettingType.Recorder:
                        // 閉鎖網で登録済みであれば毎回同止機器数加算にする
                        if (tmpEquipment.ContainsKey(viewData.RecorderInfo.EquipmentId))
                        {
                            // この機器を増やしたときのカメラを含めた機器数
                            int recordCameraSum = 0;
                            foreach (var set in viewData.Nodes)
                            {
                                // For a recorder already in the database, only children not yet
                                // stored under it are added. Example: 14 cameras registered and 3
                                // children, one of them stored, gives 16, which is accepted.
                                if (!tmpEquipment[viewData.RecorderInfo.EquipmentId].Contains(set.IpAddress + set.HttpPort))
                                {
                                    recordCameraSum++;
                                }
                            }
                            recordCameraSum = recordCameraSum + reCamera;
                            if (recordCameraSum <= 16)
                            {
                                rtnList.Add(viewData);
                                reCamera = recordCameraSum;
                            }
                            // 機器増加の場合は原則通り1台
                            else
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    viewData.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                                }));

                                // WPFコントロールにバインディングしているので、結果を変更後は実体のWPFコントロール
                                // を再描画させる（フラグがtrueなので変更しても一時的に表示されるだけ）
                                viewData.ErrorColor = true;
                            }
                        }
                        // 登録機器数も登録子機数もなければ先頭の機器があれば複数可能
                        else if (reRecorder < 1 && tmpEquipment.Count == 0)
                        {
                            // A new recorder is accepted only when no recorder is registered. All
                            // of its children are counted, and reRecorder goes up, so a second new
                            // recorder in the same run is rejected.
                            int recordCameraSum = 0;

                            // 機器登録ウィンドウを開いた時に表示される画面の機器数と、閉鎖網から送信に掲げされる機器数を足した数が
                            // カメラ登録可能な機器数以内になるようにする機器数＝レコーダーで登録した台数＋子機で登録した数 でいいのでは
                            // 閉鎖無で登録済みカメラが複数ある場合
                            // 送信可能な最大個数を突き破ってしまった場合は、リストから除外して送信できないようにしてしまう
                            foreach (var set in viewData.Nodes)
                            {
                                recordCameraSum++;
                            }
                            recordCameraSum = recordCameraSum + reCamera;
                            if (recordCameraSum <= 16)
                            {
                                rtnList.Add(viewData);
                                reCamera = recordCameraSum;
                                reRecorder++;
                            }
                            // 機器増加の場合は原則通り1台
                            else
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    viewData.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                                }));

                                // WPFコントロールにバインディングしているので、結果を変更後は実体のWPFコントロール
                                // を再描画させる（フラグがtrueなので変更しても一時的に表示されるだけ）
                                viewData.ErrorColor = true;
                            }
                        }
                        // 登録機器数が上限に達している場合
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                viewData.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                            }));

                            // WPFコントロールにバインディングしているので、結果を変更後は実体のWPFコントロール
                            // を再描画させる（フラグがtrueなので変更しても一時的に表示されるだけ）
                            viewData.ErrorColor = true;
                        }
                        break;
                    case EquipmentSettingType.Camera:
                        //上限になったら追加禁止
                        if (reCamera < 16)
                        {
                            // A camera is accepted while the count is below 16. One whose IP and
                            // port are already registered is accepted without raising the count.
                            rtnList.Add(viewData);
                            if (!tmpRecorder.Contains(viewData.IpAddress + viewData.HttpPort))
                            {
                                reCamera++;
                            }
                        }
                        // 以下収容数の上限以内に機器の登録数が入るように制限
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                viewData.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                            }));

                            // WPFコントロールにバインディングしているので、結果を変更後は実体のWPFコントロール
                            // を再描画させる（フラグがtrueなので変更しても一時的に表示されるだけ）
                            viewData.ErrorColor = true;
                        }
                        break;
                    case EquipmentSettingType.Encoder:
                        // Encoders use the same rule with a limit of 4.
                        if (reEncoder < 4)
                        {
                            rtnList.Add(viewData);
                            if (!tmpEncoder.Contains(viewData.IpAddress + viewData.HttpPort))
                            {
                                reEncoder++;
                            }
                        }
                        // 以下収容数の上限以内に機器の登録数が入るように制限
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                viewData.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                            }));

                            // WPFコントロールにバインディングしているので、結果を変更後は実体のWPFコントロール
                            // を再描画させる（フラグがtrueなので変更しても一時的に表示されるだけ）
                            viewData.ErrorColor = true;
                        }
                        break;
                    case EquipmentSettingType.NetworkMic:
                        // Mics use the same rule with a limit of 16.
                        if (reNetwormMic < 16)
                        {
                            rtnList.Add(viewData);
                            if (!tmpNetMic.Contains(viewData.IpAddress + viewData.HttpPort))
                            {
                                reNetwormMic++;
                            }
                        }
                        // 以下収容数の上限以内に機器の登録数が入るように制限
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                viewData.Icon = ResourceAssistant.GetResources("states_failure") as System.Windows.Media.Brush;
                            }));

                            // WPFコントロールにバインディングしているので、結果を変更後は実体のWPFコントロール
                            // を再描画させる（フラグがtrueなので変更しても一時的に表示されるだけ）
                            viewData.ErrorColor = true;
                        }
                        break;
                    // DigitalMulti rows are neither returned nor marked, so they are left out of
                    // the send without an error icon.
                    case EquipmentSettingType.DigitalMulti:
                        break;
                }
            }
            return rtnList;
        }

        /// <summary>
        /// オフライン機器のアラーム通知先CGIの通知先番号を
        /// 取得した機器の設定に合わせて変更する
        /// </summary>
        /// <param name="getInfoDevice">機器から取得した情報</param>
        /// <param name="offlineDevice">オフライン機器</param>
        private void ChangeRegAddr(EquipmentSettingDataInfo getInfoDevice, AdvancedSettingTreeNodeViewModel offlineDevice)
        {
            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "開始");

            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "オフライン機器アドレス=" + offlineDevice.RecorderInfo.IPAddress);

            int useChannelNo = 0;

            string addr = null;
            string onoff = null;
            // Reads the address and on/off values from keys containing "_addr" and "_onoff". If
            // several keys match, the last one wins.
            foreach (var cgi in offlineDevice.Cgis["Camera_Setting_RegAddr_Cgi"])
            {
                if (cgi.Key.Contains("_addr")) addr = cgi.Value;
                if (cgi.Key.Contains("_onoff")) onoff = cgi.Value;
            }

            // Both values must be present, otherwise the CGI is left unchanged. Only the first
            // entry of SetDataList is examined, because of the break at the end of the loop.
            if (addr != null && onoff != null)
            {
                // 1台目から何番に設定されているかを取得する
                foreach (var tmps in getInfoDevice.SetDataList.Values)
                {
                    // 全てのチャンネルで同じ通知先になっているという想定で
                    // 最初のチャンネルだけで終了する。

                    for (int i = 0; i < 8; i++)
                    {
                        // Looks for ORGADD1 to ORGADD8 whose value equals the address. If none
                        // matches, the first empty slot is used, and if there is none, slot 1.
                        string orgaddCGIKey = "ORGADD" + (i + 1).ToString();
                        if (tmps.ContainsKey(orgaddCGIKey))
                        {
                            // 機器登録時も再設定する処理です
                            if (addr.Equals(tmps[orgaddCGIKey]))
                            {
                                useChannelNo = i + 1;
                                break;
                            }
                        }
                    }
                    // 存在しなかったら値がなしの場所を検索
                    if (useChannelNo == 0)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            string orgaddCGIKey = "ORGADD" + (i + 1).ToString();
                            if (tmps.ContainsKey(orgaddCGIKey))
                            {
                                if (string.IsNullOrEmpty(tmps[orgaddCGIKey]))
                                {
                                    useChannelNo = i + 1;
                                    break;
                                }
                            }
                        }
                    }
                    // 最後までからしかなくても１を返す
                    if (useChannelNo == 0)
                    {
                        useChannelNo = 1;
                    }
                    APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "アラーム通知先CGI変更 通知先番号=" + useChannelNo + ", 通知先アドレス=" + addr + ", ON/OFF情報=" + onoff);

                    // The CGI entries are replaced by a single pair for the chosen slot. Example:
                    // a match on ORGADD3 gives "notice3_addr" and "notice3_onoff".
                    string changeCgi = "notice" + useChannelNo.ToString();
                    offlineDevice.Cgis["Camera_Setting_RegAddr_Cgi"].Clear();
                    offlineDevice.Cgis["Camera_Setting_RegAddr_Cgi"].Add(changeCgi + "_addr", addr);
                    offlineDevice.Cgis["Camera_Setting_RegAddr_Cgi"].Add(changeCgi + "_onoff", onoff);
                    break;
                }
            }

            APLog.PrintEx("TRACE", APLog.LogLevel.Debug, "終了");

        }

        // チェックボックスの状態が変化した場合の処理
        void AllCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            //ユーザーによるクリックの場合
            if (_isGridCheckEdit)
            {
                // When GridCheckBox_CheckCheanged sets the header checkbox in code, this handler
                // fires and returns here. That keeps it from re-checking every row.
                return;
            }

            // While set, the row handler returns early, so changing each row's IsChecked below
            // does not recount the rows each time.
            _isAllCheckEdit = true;
            _needChildReboot = true;


            // Master rows are unchecked rather than checked. The buttons are enabled only if at
            // least one non-master row exists; otherwise they keep their current state.
            if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
            {
                // マスタは登録不可能で必ずシステム上にあるのでチェックを外す
                bool enabledFlg = false;
                foreach (AdvancedSettingTreeNodeViewModel data in this.DeviceDataGrid.ItemsSource)
                {
                    if (data.IsMaster)
                    {
                        data.IsChecked = false;
                        continue;
                    }
                    data.IsChecked = true;
                    enabledFlg = true;
                }

                if (enabledFlg)
                {
                    this.SendBtn.IsEnabled = true;
                    this.SaveBtn.IsEnabled = true;
                }
            }
            else
            {
                // 全機器のチェックを全部外す
                foreach (var data in this.DeviceDataGrid.ItemsSource)
                {
                    ((AdvancedSettingTreeNodeViewModel)data).IsChecked = false;
                }
                // 送信ボタン無効化
                this.SendBtn.IsEnabled = false;
                // Unchecking all disables both buttons, because nothing is left to send.
                this.SaveBtn.IsEnabled = false;
            }

            _isAllCheckEdit = false;
        }

        //個別にあるグリッド選択事象
        void GridCheckBox_CheckCheanged(object sender, RoutedEventArgs e)
        {
            int checkedFlg = 0;

            // Returns early while the select-all handler is changing rows.
            if (_isAllCheckEdit)
            {
                return;
            }

            _isGridCheckEdit = true;

            // Counts checked rows that are not masters.
            foreach (AdvancedSettingTreeNodeViewModel data in this.DeviceDataGrid.ItemsSource)
            {
                if (!data.IsMaster && data.IsChecked)
                {
                    checkedFlg++;
                }
            }

            // The total compared is Items.Count, which also includes master rows. Example: with
            // three rows all counted the header is checked, with one counted it is indeterminate
            // (null), and with none it is unchecked and the buttons are disabled.
            if (checkedFlg > 0 && this.DeviceDataGrid.Items.Count == checkedFlg)
            {
                this.AllSelectCheckBox.IsChecked = true;
                this.SendBtn.IsEnabled = true;
                this.SaveBtn.IsEnabled = true;
            }
            else if (checkedFlg == 0)
            {
                this.AllSelectCheckBox.IsChecked = false;

                this.SendBtn.IsEnabled = false;
                this.SaveBtn.IsEnabled = false;
            }
            else
            {
                this.AllSelectCheckBox.IsChecked = null;
                this.SendBtn.IsEnabled = true;
                this.SaveBtn.IsEnabled = true;
            }

            _isGridCheckEdit = false;
        }

        /// <summary>
        /// 設定順次かリモート遠隔設定かアプリ起動時かによって処理しなおす機能有頼る必要があるので
        /// recorderCameraが送信したかどうかを見分けるために使用するクラス
        /// </summary>
        private class RecorderCamSendData
        {
            /// <summary>
            /// レコーダーが送信したデータ
            /// </summary>
            public AdvancedSettingTreeNodeViewModel SendData
            {
                // The child node whose CGI settings are sent by SendCameraSetting.
                get;
                set;
            }
            /// <summary>
            /// 送信が済んだかどうか
            /// </summary>
            public bool Completed
            {
                // Written by the pool thread in SendCameraSetting's finally block and checked once
                // per second by the wait loop in RegisterRecorder.
                get;
                set;
            }
        }
    }
}
