/*
 * Runs the maintenance panel's backup, restore and initialization actions for the main database,
 * timeline data, report CSV files and a shared master backup. Most long actions follow one
 * pattern. A click handler checks the logged-on user's AdminFlag and picks and checks a file. It
 * then shows a ProgressSetting bar and passes the path and a WorkProgressDialog to StatusCheck or
 * DatabaseMaintenance. It stores the action number in task_mode, awaits the shared database
 * semaphore, turns off hit testing on the owning window and calls RunWork. _wpd_RunWorkerCompleted
 * later reads StatusCheck.Result and task_mode to report, finish the master backup, reconnect or
 * restart, and then releases the semaphore and restores hit testing. Master save and load
 * coordinate terminals through an exclusion file that holds the saving terminal's physical
 * address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;


// using の場所 ここまで



using System.Windows.Threading;

using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using OperationDataModel = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;



namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// MaintenanceInnerSaveLord.xaml の相互作用ロジック
    /// </summary>
    public partial class MaintenanceInnerSaveLord : UserControl, IDisposable
    {
        /// <summary>
        /// ProgressBarを処理完了後に閉じるフラグ
        /// </summary>
        private bool _progressCompleted = false;

        /// <summary>
        /// プログレスバー
        /// </summary>
        private ProgressSetting _progress;

        /// <summary>
        /// タイムライン系プロセスの再起動画面
        /// </summary>
        private TLServiceRebootWindow _tlProgress;

        /// <summary>
        /// タイムラインのデータ入力画面ON・OFFフラグ
        /// </summary>
        private bool _isTlDisp = false;

        /// <summary>
        /// タイムラインサービス起動フラグ
        /// </summary>
        private bool _tlServerActive;

        /// <summary>
        /// ワーカースレッド
        /// </summary>
        private BackgroundWorker _bw;

        /// <summary>
        /// 保存ダイアログ
        /// </summary>
        private SaveFileDialog _saveDialog = new SaveFileDialog();

        /// <summary>
        /// 開くダイアログ
        /// </summary>
        private OpenFileDialog _openDialog = new OpenFileDialog();

        /// <summary>
        /// 保存ダイアログ
        /// </summary>
        private SaveFileDialog _saveTLFileDialog = new SaveFileDialog();

        /// <summary>
        /// 開くダイアログ
        /// </summary>
        private OpenFileDialog _openTLFileDialog = new OpenFileDialog();

        /// <summary>
        /// 処理中画面
        /// </summary>
        private WorkProgressDialog _wpd;

        /// <summary>
        /// 保存データのディレクトリ名
        /// </summary>
        private string _setUpDataSaveDialogDirectry = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        /// <summary>
        /// 開くダイアログのディレクトリ名
        /// </summary>
        private string _setUpDataOpenDialogDirectry = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        /// <summary>
        /// Holds the FileInfo of the path most recently picked in a save or open dialog; the
        /// handlers read only its Extension, to reject files that do not end in the expected backup
        /// extension.
        /// </summary>
        private FileInfo _info;

        /// <summary>
        /// セットアップ情報のファイル拡張子
        /// </summary>
        private const string BACKUP_FILE_EXTENSION = ".bak";

        /// <summary>
        /// ファイルダイアログのフィルタ
        /// </summary>
        private const string DIALOG_FILTER_STRING = "bak files (*.bak)|*.bak";

        /// <summary>
        /// タイムラインセットアップ情報のファイル拡張子
        /// </summary>
        private const string TL_BACKUP_FILE_EXTENSION = ".tba";

        /// <summary>
        /// タイムラインファイルダイアログのフィルタ
        /// </summary>
        private const string TL_DIALOG_FILTER_STRING = "timeline bak files (*.tba)|*.tba";

        /// <summary>
        /// チェック処理
        /// </summary>
        private StatusCheck _check;

        /// <summary>
        /// 処理モード
        /// </summary>
        private int task_mode = 0;

        /// <summary>
        /// データメンテナンスクラス
        /// </summary>
        private DatabaseMaintenance _maintenance = new DatabaseMaintenance();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MaintenanceInnerSaveLord()
        {
            // Must come before InitializeSetting, because that method enables, disables and
            // collapses buttons and text blocks that exist only once the XAML has been loaded.
            this.InitializeComponent();
            // The StatusCheck instance is shared by every long-running action; its Result and
            // ErrorDataList are read back in _wpd_RunWorkerCompleted, so one instance must live as
            // long as the control.
            this._check = new StatusCheck();
            // Configures the four file dialogs and shows or hides the timeline, reporting and
            // master-backup controls according to the timeline server setting, lineup, options and
            // HSMode.
            this.InitializeSetting();
        }

        /// <summary>
        /// セーブボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {

            // The account is fetched fresh from the database on every click, so a change to the
            // user's AdminFlag takes effect without reopening the panel.
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                // The action is refused whenever AdminFlag is 0; no dialog is shown and no state
                // is changed before this return.
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            string saveFilePath = "";


            // The default name is the configured SaveDatabaseFileName, an underscore, the current
            // local time as yyyyMMddHHmmss and ".bak", so repeated saves get different names
            // unless two fall in the same second.
            this._saveDialog.FileName = ConstantManager.Instance.GetAsString("SaveDatabaseFileName") + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + MaintenanceInnerSaveLord.BACKUP_FILE_EXTENSION;
            this._saveDialog.Title = SettingMessageResource.COM_MSG_CAPTION_SAVE;
            this._saveDialog.InitialDirectory = _setUpDataSaveDialogDirectry;
            // ShowDialog returns a nullable bool; both null and false are treated as the user
            // cancelling.
            bool? saveWindow = this._saveDialog.ShowDialog();

            if (!saveWindow.HasValue || !saveWindow.Value)
            {
                return;
            }


            saveFilePath = this._saveDialog.FileName;

            // The path comes back from the dialog as typed, so the extension is checked again here
            // even though the filter lists only .bak files.
            this._info = new FileInfo(saveFilePath);

            // string.Equals is ordinal and case-sensitive, so a name ending in ".BAK" is rejected
            // just like ".txt".
            if (!_info.Extension.Equals(MaintenanceInnerSaveLord.BACKUP_FILE_EXTENSION))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_SAVE_FAILED,
                                SettingMessageResource.COM_MSG_CAPTION_SAVE_FILE_ERR,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning,
                                MessageBoxResult.OK);
                return;
            }



            // _wpd is both the using variable and a field, so the progress and completion handlers
            // and Dispose can reach the same WorkProgressDialog.
            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                // The save-specific progress handler is used because, at 50 percent, it generates
                // the local backup file and drives the bar from DatabaseMaintenance.Progress.
                this._wpd.ProgressChanged += new ProgressChangedEventHandler(_wpd_ProgressChangedSave);
                // The shared completion handler reads task_mode, so task_mode must be set before
                // RunWork starts the worker.
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);


                this._progress = new ProgressSetting();
                //プログレスバー
                Window ownerWindow = GetWindow(this);

                // The bar is owned by the window that contains this control, so it stays in front
                // of it while the work runs.
                this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_SAVE);

                // DatabaseMaintenance needs the target path before SaveDBDataLocal is called from
                // _wpd_ProgressChangedSave at 50 percent.
                this._maintenance.SetSaveFilePath(saveFilePath);


                // Registers the save work on _wpd; nothing runs until RunWork is called below.
                this._check.SaveDBData(saveFilePath, this._wpd);
                // 1 marks a database save; in the completion handler modes 1, 4 and 6 leave
                // _progressCompleted false, so no restart follows a save.
                this.task_mode = 1;
                // Waits for exclusive database access shared with other panels; it is released at
                // the end of _wpd_RunWorkerCompleted, not in this method.
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                // Starts the registered work; the semaphore and hit-test state stay taken until
                // the completion handler runs.
                this._wpd.RunWork();
            }

            // パス長がMAX_PATHより短い場合だけ保存
            if (this._saveDialog.FileName.Length > 0 && this._saveDialog.FileName.Length < 260)
            {
                // The chosen folder becomes the next save dialog's starting folder, shared by the
                // database and timeline save dialogs; paths of length 0 or 260 and above keep the
                // previous folder.
                this._setUpDataSaveDialogDirectry = System.IO.Path.GetDirectoryName(this._saveDialog.FileName);
            }
            // Restores the cursor that was set to Wait inside the using block.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// ロードボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Same account lookup and AdminFlag rule as the save handler; a load replaces data, so
            // the user must pass this check first.
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            string loadFilePath = "";


            // Clears the name and title left from the previous use, because the dialog instance is
            // reused for the life of the control.
            this._openDialog.FileName = "";
            this._openDialog.Title = "";
            this._openDialog.InitialDirectory = _setUpDataOpenDialogDirectry;
            bool? loadWindow = this._openDialog.ShowDialog();


            if (!loadWindow.HasValue || !loadWindow.Value)
            {
                return;
            }
            // Loading only starts after a second OK/Cancel confirmation; Cancel returns with
            // nothing changed.
            if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_LOAD, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
            {
                return;
            }



            loadFilePath = this._openDialog.FileName;

            this._info = new FileInfo(loadFilePath);

            // As with saving, only an exact ".bak" extension is accepted, compared
            // case-sensitively.
            if (!_info.Extension.Equals(MaintenanceInnerSaveLord.BACKUP_FILE_EXTENSION))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_NOT_READ,
                                SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning,
                                MessageBoxResult.OK);
                return;
            }


            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                // Only the database load subscribes to the dialog's Cancel event; its handler
                // takes no action.
                this._wpd.Cancel += new EventHandler(this._wpd_ProgressCanceled);
                this._wpd.ProgressChanged += new ProgressChangedEventHandler(this._wpd_ProgressChanged);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);

                this._progress = new ProgressSetting();

                Window ownerWindow = GetWindow(this); ;
                this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_LOAD);

                //各画面の強制切断を行なう
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

                //処理を行なう前に、本体切断から行なう
                MasterWindow mw = (MasterWindow)System.Windows.Application.Current.MainWindow;

                // The main window's remote objects and events are disconnected before LoadDBData
                // is registered; for non-zero results the completion handler reconnects them,
                // while a successful load ends in a restart instead.
                mw.RemoteObjectDisconnect();
                mw.EventDisconnect();
                // Alarm dialogs are disabled during the load; the null-conditional skips this when
                // AlarmEventControl is null.
                mw.AlarmEventControl?.SetAllAlarmDialogIsEnabled(false);

                this._check.LoadDBData(loadFilePath, this._wpd);
                // 2 marks a database load; on success the completion handler sets
                // _progressCompleted to true and the application restarts.
                this.task_mode = 2;
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                // The open dialog's folder is not recorded here; _wpd_RunWorkerCompletedLoad
                // stores it once the work finishes.
                this._wpd.RunWork();
            }
        }

        /// <summary>
        /// 初期化ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnInit_Click(object sender, RoutedEventArgs e)
        {
            // Initialization has the same AdminFlag check as save and load.
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            // The user confirms once; there is no file to choose for initialization.
            if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_INITIALIZE, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
            {
                return;
            }


            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                // Uses the plain progress handler, which copies the percentage straight to the
                // bar.
                this._wpd.ProgressChanged += new ProgressChangedEventHandler(this._wpd_ProgressChanged);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);

                //各画面の強制切断を行なう
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

                //処理を行なう前に、本体切断から行なう
                MasterWindow mw = (MasterWindow)System.Windows.Application.Current.MainWindow;

                mw.RemoteObjectDisconnect();
                mw.EventDisconnect();
                mw.AlarmEventControl?.SetAllAlarmDialogIsEnabled(false);

                // Here the work is registered before the progress bar is created, unlike the save
                // and load handlers; the order has no effect on RunWork, which is called last.
                this._check.InitializeDBData(this._wpd);

                this._progress = new ProgressSetting();

                Window ownerWindow = GetWindow(this);
                this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_INITIALIZE);
                // 3 marks initialization; on success it ends in an application restart like modes
                // 2, 5 and 7.
                this.task_mode = 3;
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                this._wpd.RunWork();
            }
        }

        /// <summary>
        /// 操作ログ初期化ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnLogInit_Click(object sender, RoutedEventArgs e)
        {
            // データベースアクセス
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            //
            GetWindow(this).IsHitTestVisible = false;
            // The finally block pairs with the WaitAsync above; every return inside the try,
            // including Cancel, still releases the semaphore and re-enables hit testing.
            try
            {
                //  初期化確認
                if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_INIT_APLOG, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                {
                    return;
                }

                // 初期化処理
                this.Cursor = Cursors.Wait;

                // Runs synchronously on the UI thread through the remote database object; true
                // selects the success message and false the failure message.
                bool ret = ASDBRemoteObjectManager.Instance.ASDB.DeleteAllLogInfo();

                // The cursor is reset before the result dialog so the user does not see a wait
                // cursor over the message box.
                this.Cursor = Cursors.Arrow;

                if (ret) // OKメッセージ
                { 
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else // NGメッセージ
                {
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_NG, SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
            finally
            {
                // データベースアクセス解放
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
                GetWindow(this).IsHitTestVisible = true;
            }
        }

        /// <summary>
        /// タイムラインファイル保存ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnTLSave_Click(object sender, RoutedEventArgs e)
        {

            // The timeline save has the same AdminFlag check as the database save.
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            string saveFilePath = "";


            // Builds the same timestamped name as the database save but with the .tba extension.
            this._saveTLFileDialog.FileName = ConstantManager.Instance.GetAsString("SaveDatabaseFileName") + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + MaintenanceInnerSaveLord.TL_BACKUP_FILE_EXTENSION;
            this._saveTLFileDialog.Title = SettingMessageResource.COM_MSG_CAPTION_SAVE;
            // Shares the save folder with the database save dialog, so a folder chosen in either
            // one becomes the next starting folder for both.
            this._saveTLFileDialog.InitialDirectory = this._setUpDataSaveDialogDirectry;
            this._saveTLFileDialog.DefaultExt = "tba";
            bool? saveWindow = this._saveTLFileDialog.ShowDialog();

            if (!saveWindow.HasValue || !saveWindow.Value)
            {
                return;
            }


            saveFilePath = this._saveTLFileDialog.FileName;

            this._info = new FileInfo(saveFilePath);

            // Only an exact, case-sensitive ".tba" extension is accepted.
            if (!_info.Extension.Equals(MaintenanceInnerSaveLord.TL_BACKUP_FILE_EXTENSION))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_SAVE_FAILED,
                                SettingMessageResource.COM_MSG_CAPTION_SAVE_FILE_ERR,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning,
                                MessageBoxResult.OK);
                return;
            }



            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                this._wpd.ProgressChanged += new ProgressChangedEventHandler(this._wpd_ProgressChanged);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);


                this._progress = new ProgressSetting();
                //プログレスバー
                Window ownerWindow = GetWindow(this);
                this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_TL_SAVE);

                // Timeline save work is registered through DatabaseMaintenance rather than
                // StatusCheck, but completion is still judged from _check.Result in
                // _wpd_RunWorkerCompleted.
                this._maintenance.SaveTLDBData(saveFilePath, this._wpd);
                // 4 marks a timeline save, which like the other saves leaves _progressCompleted
                // false.
                this.task_mode = 4;
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                this._wpd.RunWork();
            }

            // パス長がMAX_PATHより短い場合だけ保存
            if (this._saveTLFileDialog.FileName.Length > 0 && this._saveTLFileDialog.FileName.Length < 260)
            {
                // Updates the shared save folder under the same 1 to 259 character rule as the
                // database save.
                _setUpDataSaveDialogDirectry = System.IO.Path.GetDirectoryName(this._saveTLFileDialog.FileName);
            }
            // 処理終了
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// タイムラインファイル読み込みボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnTLLoad_Click(object sender, RoutedEventArgs e)
        {
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            string loadFilePath = "";


            // Clears the previous name and title because the dialog instance is reused.
            this._openTLFileDialog.FileName = "";
            this._openTLFileDialog.Title = "";
            this._openTLFileDialog.InitialDirectory = this._setUpDataOpenDialogDirectry;
            bool? loadWindow = this._openTLFileDialog.ShowDialog();


            if (!loadWindow.HasValue || !loadWindow.Value)
            {
                return;
            }
            if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_LOAD, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
            {
                return;
            }



            loadFilePath = this._openTLFileDialog.FileName;

            this._info = new FileInfo(loadFilePath);

            // The picked file must end in ".tba" exactly, compared case-sensitively.
            if (!_info.Extension.Equals(MaintenanceInnerSaveLord.TL_BACKUP_FILE_EXTENSION))
            {
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_NOT_READ,
                                SettingMessageResource.COM_MSG_CAPTION_LOAD_FILE_ERR,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning,
                                MessageBoxResult.OK);
                return;
            }


            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                this._wpd.ProgressChanged += new ProgressChangedEventHandler(this._wpd_ProgressChanged);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);

                this._progress = new ProgressSetting();

                Window ownerWindow = GetWindow(this); ;
                this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_TL_LOAD);

                //各画面の強制切断を行なう
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);
                //処理を行なう前に、本体切断から行なう
                MasterWindow mw = (MasterWindow)System.Windows.Application.Current.MainWindow;

                // For a timeline load only the alarm dialogs are disabled; remote objects and
                // events of the main window stay connected.
                mw.AlarmEventControl?.SetAllAlarmDialogIsEnabled(false);

                // Registers the timeline load work; mode 5 is set next so that completion leads to
                // a restart on success.
                this._check.LoadTLDBData(loadFilePath, this._wpd);
                this.task_mode = 5;
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                this._wpd.RunWork();
            }
        }

        /// <summary>
        /// タイムラインデータ初期化ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnTimelineInit_Click(object sender, RoutedEventArgs e)
        {
            // The semaphore is taken before the confirmation; the finally block below releases it
            // on every path, including Cancel.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            //
            GetWindow(this).IsHitTestVisible = false;
            try
            {
                // Cancel returns through the finally, so the lock and hit testing are always
                // restored.
                if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_INIT_TIMELINE_INFO, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                {
                    return;
                }

                this.Cursor = Cursors.Wait;

                // The three deletes are chained: each later delete runs only while ret is still 0,
                // so the first non-zero return stops the chain and selects the failure message.
                int ret = ASDBRemoteObjectManager.Instance.ASDB.DeleteAllTimeLineColRangeInfo();

                // ここまで処理
                if (ret == 0)
                {
                    // Runs only after the range delete returned 0.
                    ret = ASDBRemoteObjectManager.Instance.ASDB.DeleteAllTimeLineInfo();
                    if (ret == 0)
                    {
                        // タイムライン未照合情報
                        ret = ASDBRemoteObjectManager.Instance.ASDB.DeleteAllTimeLineColError();
                    }
                }

                // タイムライン再起動処理
                TimelineServerSettingModel tlSetting = new TimelineServerSettingModel();
                // The timeline server setting is read after the deletes; the restart below runs
                // whether the deletes succeeded or not.
                ASDBRemoteObjectManager.Instance.ASDB.GetTimelineServerSetting(ref tlSetting);
                // The timeline service is handled only when both the data entry panel is shown and
                // this terminal's timeline server mode is on.
                if (tlSetting.TimelinePannelDisp == true && tlSetting.LocalTLServerEnable)
                {
                    //  TLのデータ入力画面表示ON時且つ自端末のTLサーバ動作モード=ONの場合のみ処理を行う
                    this._isTlDisp = true;
                    // The modal restart window is shown only when StopCheckTimeLineServerService
                    // returns false.
                    if (!SMRemoteObjectManager.Instance.DBMaintenance.StopCheckTimeLineServerService())
                    {
                        // Blocks this handler until the background restart completes and closes
                        // the window.
                        tLServiceReboot();
                    }
                }

                // 処理終了
                this.Cursor = Cursors.Arrow;

                // 初期化終了メッセージ
                if (ret == 0)
                {
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                }
                else
                {
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_NG, SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                }
            }
            finally
            {
                // マスタアクセス解放
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
                GetWindow(this).IsHitTestVisible = true;
            }
        }

        /// <summary>
        /// 帳票書出しボタンボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void ReportingSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The report export does not use the semaphore, the progress dialog or task_mode; it
            // copies files directly on the UI thread.
            using (System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // フォルダパスを取得
                    string folderPath = fbd.SelectedPath;

                    // ファイルの存在チェック
                    int eConflictsFlag = 0;
                    // Only the top level of the chosen folder is checked; subfolders are ignored.
                    foreach (string f in Directory.GetFiles(folderPath, "*", SearchOption.TopDirectoryOnly))
                    {
                        if (ReportTypeManager.Instance.CsvFiles.Contains(Path.GetFileName(f)))
                        {
                            eConflictsFlag = -1;
                            break;
                        }
                        eConflictsFlag = -2;
                    }

                    // 警告メッセージ
                    if (eConflictsFlag != -2)
                    {
                        // The -1 check is inside the != -2 branch, so a flag of 0 falls through to
                        // the copy without any prompt.
                        if (eConflictsFlag == -1 && MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.REPORTING_SETTING_MESSAGE_0001, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Reached only when the folder had files but none with a report CSV name.
                        if (MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.REPORTING_SETTING_MESSAGE_0002, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }

                    // コピー処理
                    bool copyError = false;
                    try
                    {
                        // Copies every report CSV name in CsvFiles order; files copied before a
                        // failure stay in the destination folder.
                        foreach (string fileName in ReportTypeManager.Instance.CsvFiles)
                        {
                            string fromFilePath;

                            // 最優先パスチェック
                            fromFilePath = ReportTypeManager.Instance.PriorityPath + "\\" + fileName;
                            if (!File.Exists(fromFilePath))
                            {
                                // 初期パス
                                fromFilePath = ReportTypeManager.Instance.DefaultPath + "\\" + fileName;
                                if (!File.Exists(fromFilePath))
                                {
                                    // エラー
                                    copyError = true;
                                    // A name missing from both locations is logged and ends the
                                    // loop; copyError then selects the failure message.
                                    APLog.PrintEx("ASM300", APLog.LogLevel.Error, "File not found : " + fromFilePath);
                                    break;
                                }
                            }
                            // Overwrite is true, so existing files with report names in the target
                            // folder are replaced; the -1 prompt above is the user's only chance
                            // to stop this.
                            File.Copy(fromFilePath, folderPath + "\\" + fileName, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the copy loop, such as access denied, is logged and
                        // reported like a missing source file.
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Error : " + ex);
                        copyError = true;
                    }

                    if (copyError)
                    {
                        // 失敗
                        MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_SAVE_FAILED, SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // 完了メッセージ
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// 帳票読込みボタンクリック時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void ReportingLoadButton_Click(object sender, RoutedEventArgs e)
        {
            // Report import reads CSV files from a folder, validates them, sends their text to the
            // database and then restarts the application.
            using (System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Hides the new-folder button because the folder must already contain the files to
                // import.
                fbd.ShowNewFolderButton = false;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // コピー確認
                    if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_LOAD, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    // フォルダパスを取得
                    string folderPath = fbd.SelectedPath;

                    bool result = false;
                    try
                    {
                        // 書込み対象ファイルパスの取得及びファイルの存在チェック
                        List<string> filepaths = new List<string>();
                        // Stays true unless at least one top-level file has a report CSV name;
                        // only matching names are added to filepaths.
                        bool eNoFilesFlag = true;
                        foreach (string f in Directory.GetFiles(folderPath, "*", SearchOption.TopDirectoryOnly))
                        {
                            if (ReportTypeManager.Instance.CsvFiles.Contains(Path.GetFileName(f)))
                            {
                                eNoFilesFlag = false;
                                filepaths.Add(folderPath + "\\" + Path.GetFileName(f));
                            }
                        }

                        // エラーメッセージ
                        if (eNoFilesFlag)
                        {
                            MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_FILE_NOT_FOUND, SettingMessageResource.COM_MSG_CAPTION_CONFIRM, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        // 整合性チェック
                        foreach (string f in filepaths)
                        {
                            // ファイル単位の整合性チェック
                            bool checkResult = false;
                            // Files are dispatched by exact name; a name in CsvFiles that has no
                            // case here keeps checkResult false and is rejected like a failed
                            // check.
                            switch (Path.GetFileName(f))
                            {
                                case "ReportType.csv":
                                    checkResult = ReportTypeManager.Instance.CheckCsvFile(f);
                                    break;
                                case "ReportIdAlarmType.csv":
                                    // Alarm-type IDs are checked with arguments 0, 19 and 50,
                                    // while age, country, sex and group files use 1, 255 and 20,
                                    // and alarm content and result files use 1, 255 and 50.
                                    checkResult = ReportTypeManager.Instance.CheckCsvFileReportId(f, 0, 19, 50);
                                    break;
                                case "ReportIdAge.csv":
                                case "ReportIdCountry.csv":
                                case "ReportIdSex.csv":
                                case "ReportIdGroup.csv":
                                    checkResult = ReportTypeManager.Instance.CheckCsvFileReportId(f, 1, 255, 20);
                                    break;
                                case "ReportIdAlarmContent.csv":
                                case "ReportIdResult.csv":
                                    checkResult = ReportTypeManager.Instance.CheckCsvFileReportId(f, 1, 255, 50);
                                    break;
                            }
                            if (!checkResult)
                            {
                                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.REPORTING_SETTING_MESSAGE_0003 + "\r\n" + Path.GetFileName(f), SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG, MessageBoxButton.OK, MessageBoxImage.Warning);
                                return;
                            }
                        }

                        // ファイル内容取得
                        Dictionary<string, string> filedata = new Dictionary<string, string>();
                        // Files are read as Shift_JIS text; this requires that encoding to be
                        // available to System.Text.Encoding.GetEncoding, otherwise the exception
                        // reaches the catch and is reported as a failure.
                        System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
                        foreach (string f in filepaths)
                        {
                            StreamReader sr = new StreamReader(f, sjisEnc);
                            // Keys are bare file names, so the database side receives each content
                            // keyed by its report name, for example "ReportType.csv".
                            filedata.Add(Path.GetFileName(f), sr.ReadToEnd());
                            sr.Close();
                            sr.Dispose();
                            sr = null;
                        }

                        // 書込み
                        result = ASDBRemoteObjectManager.Instance.ASDB.WriteCsvFiles(filedata);
                    }
                    catch (Exception ex)
                    {
                        // 上記以外のエラー
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Error : " + ex);
                        // Any exception from listing, checking, reading or writing is logged and
                        // treated as a failed import.
                        result = false;
                    }

                    if (!result)
                    {
                        // 失敗
                        MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_NG, SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // 設定値を再取得
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

                    // マルチ端末の場合のみ、本体・BIS切離し
                    if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == (int)LicenceKeyManage.CategoryTypes.マルチ端末)
                    {
                        // BIS切離し
                        App.MasterWindow?.ConnectionCalServer((int)ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
                    }

                    // 完了メッセージ
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK, MessageBoxButton.OK, MessageBoxImage.Information);

                    // 再起動
                    ExceptionManager.RebootMe();
                }
            }
        }

        /// <summary>
        /// 排他情報取得/保存時にエラーが発生した場合にエラーメッセージを表示
        /// </summary>
        /// <param name="mode">1:保存 2:取得</param>
        private void dispProcErrorMessage(int mode)
        {
            #region
            // Shows a fixed warning and writes a system log entry; mode 1 logs the master save
            // error and any other value logs the master load error.
            MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0013, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0014,
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning,
                            MessageBoxResult.OK);
            // Only 1 selects the save entry; 2 and any other value fall to the load entry.
            if (mode == 1)
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE_ERR", 0, 0, 0);
            }
            else
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD_ERR", 0, 0, 0);
            }
            #endregion
        }

        /// <summary>
        /// 排他情報取得/保存時にエラーが発生した場合にエラーメッセージを表示（メッセージ任意）
        /// </summary>
        private void dispProcErrorMessageAny(String msg, String title, int mode)
        {
            #region
            // Same as dispProcErrorMessage but with caller-supplied text and caption; the log
            // entry still follows the mode rule of 1 for save and anything else for load.
            MessageBox.Show(msg, title,
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning,
                            MessageBoxResult.OK);
            if (mode == 1)
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE_ERR", 0, 0, 0);
            }
            else
            {
                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD_ERR", 0, 0, 0);
            }
            #endregion
        }

        /// <summary>
        /// マスタバックアップ保存
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnMasterSave_Click(object sender, RoutedEventArgs e)
        {
            #region
            // Master backup save: checks AdminFlag, claims the exclusion file, rotates
            // masterDB.bak to masterDB_old.bak, then writes a temporary backup that the completion
            // handler moves into place.
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            // The user confirms before any file is touched.
            if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_MASTER_SAVE, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
            {
                return;
            }

            // All master backup files sit in the configured CSVFilePath folder; the value is
            // concatenated directly, so it must end with a path separator.
            string csvFilePath = ConstantManager.Instance.GetAsString("CSVFilePath");
            string fileName = csvFilePath + "masterDB.bak";        //バックアップファイル名
            string oldFileName = csvFilePath + "masterDB_old.bak"; //常に前回バックアップファイルを残しておく
            string exclusionFile = csvFilePath + "exclusion.dat";  //排他排他操作中判定用ファイル
            // The backup is first written to the user's temp folder and only moved to masterDB.bak
            // after a successful run, in _wpd_RunWorkerCompleted mode 6.
            string tempfileName = Path.GetTempPath() + "mastersaveDBTmp.bak";    //一次作業用ファイル名
            string targetVal = string.Empty;     //MACアドレス（ファイルなしの場合はファイル作成用）

            /******MACアドレスの取得******/
            try
            {
                // Takes the physical address of the first interface that is neither loopback nor
                // tunnel; if none qualifies targetVal stays empty and that empty string is what
                // gets written and compared.
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && nic.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    {
                        targetVal = nic.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // A failure while listing interfaces stops the save before the progress bar or any
                // file is touched.
                dispProcErrorMessage(1);
                return;
            }
            /******プログレス開始******/
            this._progress = new ProgressSetting();
            Window ownerWindow = GetWindow(this);
            // This overload gives the bar a cancel callback, MasterSaveCancel, so the user can
            // stop the service-side save.
            this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_MASTER_SAVE, this.MasterSaveCancel);

            #region
            /******排他制御***********/
            StreamWriter sw = null;
            StreamReader stream = null;
            FileStream fs = null;
            // -1 means the exclusion file was empty or has been reset, and tells the code below to
            // write this terminal's address into it.
            int lineData = -1;
            string compVal = string.Empty;
            try
            {
                //  正常終了か？ファイルロックされ使用中でないか？
                fs = new FileStream(exclusionFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);

            }
            catch (IOException ioEx)
            {
                this._progress.CloseProgressBar(); // ダイアログを閉じる
                // The HResult is cast to an unsigned value so the 0x8007xxxx codes can be compared
                // as ordinary numbers.
                UInt32 ieCode = (UInt32)ioEx.HResult; // エラーコードを取ってくる。
                // Codes in these two ranges get the COMMON_0016 message; every other IOException
                // gets the generic error message.
                if ((0x80070035 <= ieCode && ieCode <= 0x8007003C) || (0x80070040 <= ieCode && ieCode <= 0x80070047))
                {
                    dispProcErrorMessageAny(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0016, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0014, 1);
                    return;
                }
                // 予期しないエラーが発生
                dispProcErrorMessage(1);
                return;
            }
            catch (Exception)
            {
                /******プログレス終了******/
                this._progress.CloseProgressBar();
                dispProcErrorMessage(1);
                return;
            }
            try
            {
                stream = new StreamReader(fs);
            }
            catch (Exception)
            {
                /******プログレス終了******/
                this._progress.CloseProgressBar();
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                dispProcErrorMessage(1);
                return;
            }

            try
            {
                // Peek returns -1 for an empty file, so a freshly created exclusion file goes
                // straight to the write branch below.
                lineData = stream.Peek();
                if (lineData != -1)
                {
                    compVal = stream.ReadLine();

                    // When the stored address equals this terminal's, the file is left as it is
                    // and the save continues; lineData stays non-negative, so nothing is written.
                    if (targetVal != compVal)
                    {
                        DateTime dt = File.GetLastWriteTime(exclusionFile);
                        TimeSpan span = DateTime.Now.Subtract(dt);
                        // Another terminal's claim is honoured for one hour from the file's last
                        // write time; for example, a claim written 30 minutes ago aborts with
                        // COMMON_0015, while one written 90 minutes ago is deleted and taken over.
                        if (span.TotalHours >= 1)
                        {
                            //前回書き込んだファイルから１時間以上経過している場合は排他ファイルを削除して書込み
                            try
                            {
                                if (stream != null)
                                {
                                    // The reader and stream must be closed before File.Delete,
                                    // because the open handle would otherwise block the delete.
                                    stream.Close();
                                    stream.Dispose();
                                    stream = null;
                                }
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                File.Delete(exclusionFile);

                                //  正常終了か？ファイルロックされ使用中でないか？
                                fs = new FileStream(exclusionFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                                stream = new StreamReader(fs);
                                // Forces the write branch so this terminal's address replaces the
                                // expired claim.
                                lineData = -1;
                            }
                            catch (Exception)
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                /******プログレス終了******/
                                this._progress.CloseProgressBar();
                                dispProcErrorMessage(1);
                                return;
                            }
                        }
                        else
                        {
                            //前回書き込んだファイルから１時間以内の場合は他端末が操作中のため中断
                            this._progress.CloseProgressBar();
                            stream.Close();
                            stream.Dispose();
                            stream = null;
                            fs.Close();
                            fs.Dispose();
                            fs = null;
                            dispProcErrorMessageAny(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0015, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0014, 1);
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
                /******プログレス終了******/
                this._progress.CloseProgressBar();
                stream.Close();
                stream.Dispose();
                stream = null;
                fs.Close();
                fs.Dispose();
                fs = null;
                dispProcErrorMessage(1);
                return;
            }

            if (lineData == -1)
            {//ファイルサイズが0の場合
                try
                {
                    // The writer wraps the same FileStream that the reader uses; since Peek may
                    // have moved the position, an empty file is the only case where the write
                    // position is certain to be at the start.
                    sw = new StreamWriter(fs);
                }
                catch (Exception)
                {
                    /******プログレス終了******/
                    this._progress.CloseProgressBar();
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    dispProcErrorMessage(1);
                    return;
                }

                try
                {
                    sw.WriteLine(targetVal);
                }
                catch (Exception)
                {
                    /******プログレス終了******/
                    this._progress.CloseProgressBar();
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    dispProcErrorMessage(1);
                    return;
                }
                try
                {
                    // Closing the writer flushes the address to the file; a failure here is
                    // handled separately so the remaining objects still get disposed.
                    sw.Close();
                }
                catch (Exception)
                {
                    /******プログレス終了******/
                    this._progress.CloseProgressBar();
                    sw.Dispose();
                    sw = null;
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    dispProcErrorMessage(1);
                    return;
                }
                sw.Dispose();
                sw = null;
            }

            // The reader and stream are closed on every path that reaches here, releasing the
            // exclusion file for the completion handler, which reads and deletes it.
            stream.Close();
            stream.Dispose();
            stream = null;
            //内容が変わらない場合でもロック外し作業を行なうのでclose()する。
            fs.Close();
            fs.Dispose();
            fs = null;

            #endregion

            // Rotation keeps exactly one previous generation: an existing masterDB_old.bak is
            // deleted and masterDB.bak becomes the new old file.
            if (File.Exists(fileName))
            {
                //旧ファイルを削除
                if (File.Exists(oldFileName))
                {
                    try
                    {
                        // If the old file cannot be deleted the save stops, leaving masterDB.bak
                        // in place; the exclusion file written above is not removed on this path.
                        File.Delete(oldFileName);
                    }
                    catch (Exception)
                    {
                        /******プログレス終了******/
                        this._progress.CloseProgressBar();
                        dispProcErrorMessage(1);
                        return;
                    }
                }

                //現行ファイルを残しておく
                try
                {
                    // After this move masterDB.bak no longer exists, which lets the completion
                    // handler move the temp file to that name.
                    File.Move(fileName, oldFileName);
                }
                catch (Exception)
                {
                    /******プログレス終了******/
                    this._progress.CloseProgressBar();
                    dispProcErrorMessage(1);
                    return;
                }
            }

            #region
            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                // Master save also uses the save progress handler, so the 50 percent step runs
                // SaveDBDataLocal against tempfileName.
                this._wpd.ProgressChanged += new ProgressChangedEventHandler(_wpd_ProgressChangedSave);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);

                // Points DatabaseMaintenance at the temp file, not at masterDB.bak.
                this._maintenance.SetSaveFilePath(tempfileName);

                this._check.SaveMasterDBData(tempfileName, this._wpd);
                // 6 marks master save; the completion handler finishes the rotation and exclusion
                // release only for this mode.
                this.task_mode = 6;
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                this._wpd.RunWork();
            }
            // Restores the cursor once the using block ends.
            this.Cursor = Cursors.Arrow;
            #endregion
            #endregion
        }

        /// <summary>
        /// プログレスバー キャンセル処理
        /// </summary>
        private void MasterSaveCancel()
        {
            // Cancelling first asks the remote maintenance service to stop the save and then
            // cancels the local work, so the completion handler sees Cancelled.
            SMRemoteObjectManager.Instance.DBMaintenance.SaveDBDataCancel();

            this._wpd.cancel();
        }

        /// <summary>
        /// マスタバックアップ読込
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private async void btnMasterLoad_Click(object sender, RoutedEventArgs e)
        {
            #region
            // Master backup load: copies masterDB.bak to a temp file and syncs the database from
            // it, disconnecting the main window while the work runs.
            OperationDataModel.UserDataModel acount = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref acount);

            //管理者の場合、操作不可
            if (acount.AdminFlag == 0)
            {
                MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            // The user confirms before the temp file is replaced.
            if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_MASTER_LOAD, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.Cancel)
            {
                return;
            }

            string csvFilePath = ConstantManager.Instance.GetAsString("CSVFilePath");
            string fileName = csvFilePath + "masterDB.bak";        //バックアップファイル名
            string exclusionFile = csvFilePath + "exclusion.dat";  //排他排他操作中判定用ファイル
            // The load uses its own temp name, distinct from the save's temp file, so the two do
            // not overwrite each other.
            string tempfileName = Path.GetTempPath() + "masterloadDBTmp.bak";    //一次作業用ファイル名

            /******プログレス開始******/
            this._progress = new ProgressSetting();
            Window ownerWindow = GetWindow(this);
            this._progress.ShowProgressBar(ownerWindow, SettingMessageResource.MNT_CTL_MNG_PROG_MASTER_LOAD, this.MasterLoadCancel);


            #region
            //マスターDBからコピー
            try
            {
                // A temp file left from an earlier run is removed first, because File.Copy below
                // does not overwrite.
                if (File.Exists(tempfileName))
                {
                    File.Delete(tempfileName);
                }
                //タイムライン復旧でマスタから作り直さなければいけない場合の処理時間暫定対応
                Stopwatch sw = new Stopwatch();
                sw.Start();
                if (File.Exists(fileName))
                {
                    File.Copy(fileName, tempfileName);
                    sw.Stop();
                }
                else
                {
                    sw.Stop();
                    TimeSpan ts = sw.Elapsed;
                    this._progress.CloseProgressBar();
                    // Uses the Seconds component of Elapsed; for example an elapsed time of 7.2
                    // seconds gives 7, so COMMON_0016 is shown, while 0.1 seconds gives 0 and the
                    // generic load error is shown.
                    if (ts.Seconds >= 5)
                    {
                        dispProcErrorMessageAny(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0016, Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0014, 2);
                        return;
                    }
                    else
                    {
                        dispProcErrorMessage(2);
                        return;
                    }
                }
            }
            catch (Exception)
            {
                // Any copy or delete failure closes the bar and logs a master load error.
                this._progress.CloseProgressBar();
                dispProcErrorMessage(2);
                return;
            }

            using (this._wpd = new WorkProgressDialog())
            {
                // ここから処理
                this.Cursor = Cursors.Wait;

                this._wpd.ProgressChanged += new ProgressChangedEventHandler(this._wpd_ProgressChanged);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);

                //各画面の強制切断を行なう
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

                //処理を行なう前に、本体切断から行なう
                MasterWindow mw = (MasterWindow)System.Windows.Application.Current.MainWindow;

                mw.RemoteObjectDisconnect();
                mw.EventDisconnect();
                mw.AlarmEventControl?.SetAllAlarmDialogIsEnabled(false);

                // Syncs the database from the temp copy rather than from masterDB.bak, so
                // masterDB.bak is never opened by the worker.
                this._check.SyncDBData(tempfileName, this._wpd);
                // 7 marks master load; on success the completion handler deletes the temp file and
                // a restart follows.
                this.task_mode = 7;
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
                //
                GetWindow(this).IsHitTestVisible = false;
                this._wpd.RunWork();
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// プログレスバー キャンセル処理
        /// </summary>
        private void MasterLoadCancel()
        {
            // Asks the remote maintenance service to stop the sync and then cancels the local
            // work; the completion handler then takes the cancelled path for mode 7.
            SMRemoteObjectManager.Instance.DBMaintenance.SyncDBDataCancel();

            this._wpd.cancel();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void InitializeSetting()
        {
            // ダイアログ初期化
            this.InitializeSaveFileDialog();
            this.InitializeOpenFileDialog();
            this.InitializeTLSaveFileDialog();
            this.InitializeTLOpenFileDialog();

            // The timeline buttons are enabled only on a terminal whose own timeline server mode
            // is on.
            TimelineServerSettingModel tlSetting = new TimelineServerSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetTimelineServerSetting(ref tlSetting);
            if (tlSetting.LocalTLServerEnable == true)
            {
                //  TL端末の場合
                btnTLSave.IsEnabled = true;
                btnTLLoad.IsEnabled = true;
                btnTimelineInit.IsEnabled = true;
            }
            else
            {
                //  TL端末以外の場合
                btnTLSave.IsEnabled = false;
                btnTLLoad.IsEnabled = false;
                btnTimelineInit.IsEnabled = false;
            }

            //ライセンスが300モードの場合タイムラインのみ使用不可
            if (ConstantManager.Lineup == Lorvolin.Bus.Asx.FW.Common.ConstantManager.LineupId.Asm300)
            {
                this.txtTLSave.Visibility = Visibility.Collapsed;
                this.btnTLSave.Visibility = Visibility.Collapsed;
                this.txtTLLoad.Visibility = Visibility.Collapsed;
                this.btnTLLoad.Visibility = Visibility.Collapsed;
                this.txtTimelineInit.Visibility = Visibility.Collapsed;
                this.btnTimelineInit.Visibility = Visibility.Collapsed;
            }

            //OPライセンスが無い場合帳票設定を使用不可
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.Reporting))
            {
                this.ReportingSave.Visibility = Visibility.Collapsed;
                this.ReportingSaveButton.Visibility = Visibility.Collapsed;
                this.ReportingLoad.Visibility = Visibility.Collapsed;
                this.ReportingLoadButton.Visibility = Visibility.Collapsed;
            }

            // 通常モードの場合マスター系バックアップを使用不可
            if (ConstantManager.Instance.GetAsInt("HSMode") == 0)
            {
                this.txtMasterSave.Visibility = Visibility.Collapsed;
                this.btnMasterSave.Visibility = Visibility.Collapsed;
                this.txtMasterLoad.Visibility = Visibility.Collapsed;
                this.btnMasterLoad.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// セーブダイアログを初期化します。
        /// </summary>
        private void InitializeSaveFileDialog()
        {
            this._saveDialog.FileName = "";
            this._saveDialog.InitialDirectory = this._setUpDataSaveDialogDirectry;
            // OverwritePrompt is off; the default names carry a timestamp, so a clash occurs only
            // when the user picks an existing name.
            this._saveDialog.OverwritePrompt = false;
            this._saveDialog.Filter = DIALOG_FILTER_STRING;
            // RestoreDirectory restores the process's current directory after the dialog closes;
            // the last folder is remembered separately in the _setUp fields.
            this._saveDialog.RestoreDirectory = true;
            // DefaultExt adds ".bak" when the user types a name without an extension.
            this._saveDialog.DefaultExt = "bak";
        }

        /// <summary>
        /// オープンダイアログを初期化します。
        /// </summary>
        private void InitializeOpenFileDialog()
        {
            this._openDialog.FileName = "";
            this._openDialog.InitialDirectory = this._setUpDataOpenDialogDirectry;
            // The filter lists only .bak files, but the handlers still check the extension because
            // a name can be typed by hand.
            this._openDialog.Filter = DIALOG_FILTER_STRING;
            this._openDialog.RestoreDirectory = true;
            this._openDialog.DefaultExt = "bak";
        }


        /// <summary>
        /// セーブタイムラインダイアログを初期化します。
        /// </summary>
        private void InitializeTLSaveFileDialog()
        {
            this._saveTLFileDialog.FileName = "";
            this._saveTLFileDialog.InitialDirectory = this._setUpDataSaveDialogDirectry;
            this._saveTLFileDialog.OverwritePrompt = false;
            // Timeline dialogs use the .tba filter and default extension.
            this._saveTLFileDialog.Filter = TL_DIALOG_FILTER_STRING;
            this._saveTLFileDialog.RestoreDirectory = true;
            this._saveTLFileDialog.DefaultExt = "tba";
        }

        /// <summary>
        /// オープンタイムラインダイアログを初期化します。
        /// </summary>
        private void InitializeTLOpenFileDialog()
        {
            this._openTLFileDialog.FileName = "";
            this._openTLFileDialog.InitialDirectory = this._setUpDataOpenDialogDirectry;
            this._openTLFileDialog.Filter = TL_DIALOG_FILTER_STRING;
            this._openTLFileDialog.RestoreDirectory = true;
            this._openTLFileDialog.DefaultExt = "tba";
        }

        private string ChangeDeleteMessage(string message, SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo)
        {
            // Fills the placeholders of a deletion-list message with the fields of one recorder or
            // camera entry and the equipment login ID held by DatabaseMaintenance; placeholders
            // absent from the text are left alone.
            return message.Replace("@AAAA", recorderCamerainfo.recorderName)     // 録画サーバ名
                          .Replace("@BBBB", recorderCamerainfo.recorderCatalogName) // 録画サーバカタログ名
                          .Replace("@XXXX", recorderCamerainfo.cameraName)       // カメラ名
                          .Replace("@YYYY", recorderCamerainfo.cameraCatalogName)   // カメラカタログ名
                          .Replace("@GGGG", recorderCamerainfo.groupName)        // 所属グループ名
                          .Replace("@MMMM", recorderCamerainfo.mapName)          // マップ名
                          .Replace("@UUUU", this._maintenance.EquipmentLoginId); // カメラ認証ID
        }
        /// <summary>
        /// 処理の終了時に呼ばれます。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set when a step of the master-save hand-over fails; it suppresses the success
            // message and leaves _progressCompleted false.
            bool isError = false;

            // Any non-zero result triggers a restart of the service manager first, before messages
            // or reconnection.
            if (this._check.Result != 0)
            {
                // Tries the restart up to 5 times, waiting 1000 ms after each exception; the first
                // call that returns normally ends the loop.
                for (int tryCount = 0; tryCount < 5; tryCount++)
                {
                    try
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.ASMServiceManagerReboot();
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    break;
                }
                // Waits on the service manager after the restart attempts; it runs even when all 5
                // attempts threw.
                this._check.CheckRestartASMServiceManager();
            }

            // Resets the restart flag; only the success paths below set it to true again.
            this._progressCompleted = false;
            this._progress.CloseProgressBar();

            // Cancelled comes from the WorkProgressDialog; in this file MasterSaveCancel and
            // MasterLoadCancel can produce it.
            if (!e.Cancelled)
            {
                #region
                if (this._check.Result == 0)
                {
                    // Mode 6 finishes the master save: move the temp file into place, then release
                    // this terminal's claim on the exclusion file.
                    if (this.task_mode == 6)
                    {       //マスターセーブ処理
                        string csvFilePath = ConstantManager.Instance.GetAsString("CSVFilePath");
                        string fileName = csvFilePath + "masterDB.bak";        //バックアップファイル名
                        string exclusionFile = csvFilePath + "exclusion.dat";  //排他排他操作中判定用ファイル
                        string tempfileName = Path.GetTempPath() + "mastersaveDBTmp.bak";    //一次作業用ファイル名
                        //1.一時保存フォルダ（世代交代して旧ファイル消えているので、fileName（マスターDBファイル）は存在していない為、作成）
                        try
                        {
                            // File.Move fails if masterDB.bak exists; the save handler moved the
                            // previous file to masterDB_old.bak beforehand.
                            File.Move(tempfileName, fileName);
                        }
                        catch (Exception)
                        {
                            //マスターファイル作成 異常
                            this.dispProcErrorMessage(1);
                            isError = true;
                        }

                        if (!isError)
                        {
                            // The exclusion file is expected to exist here because the save
                            // handler claimed it; a missing file is reported as a save error.
                            if (File.Exists(exclusionFile))
                            {
                                #region
                                StreamReader sr = null;
                                string checkVal = string.Empty;
                                string compVal = string.Empty;

                                /******MACアドレスの取得******/
                                try
                                {
                                    // Reads the physical address again with the same rule as the
                                    // save handler, so the comparison below can match what was
                                    // written.
                                    foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                                    {
                                        if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                            && nic.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                                        {
                                            checkVal = nic.GetPhysicalAddress().ToString();
                                            break;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    dispProcErrorMessage(1);
                                    isError = true;
                                }

                                if (!isError)
                                {
                                    try
                                    {
                                        //読込
                                        sr = new StreamReader(exclusionFile);
                                        // Only the first line is compared, matching the single
                                        // line the save handler writes.
                                        compVal = sr.ReadLine();
                                    }
                                    catch (Exception)
                                    {
                                        dispProcErrorMessage(1);
                                        isError = true;
                                    }
                                    finally
                                    {
                                        if (sr != null)
                                        {
                                            sr.Dispose();
                                            sr = null;
                                        }
                                    }

                                    if (!isError)
                                    {
                                        try
                                        {
                                            //自MACアドレスと一致するか？
                                            if (checkVal == compVal)
                                            {
                                                File.Delete(exclusionFile);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            dispProcErrorMessage(1);
                                            isError = true;
                                        }
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                dispProcErrorMessage(1);
                                isError = true;
                            }
                        }

                        if (!isError)
                        {
                            // 排他制御フラグを初期化
                            MasterWindow._dbUnsyncFlg = false;
                            MasterWindow._updateCancel = false;
                            MasterWindow._dbsyncErr = false;

                            //各画面の再読込を行なう
                            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Maintenance);
                        }
                    }
                    else if (this.task_mode == 7)
                    {   //マスターロード処理
                        string tempfileName = Path.GetTempPath() + "masterloadDBTmp.bak";    //一次作業用ファイル名

                        // Mode 7 only removes the load's temp copy; the sync has already been
                        // applied.
                        if (File.Exists(tempfileName))
                        {
                            File.Delete(tempfileName);
                        }
                    }

                    if (!isError)
                    {
                        // A null or empty error list means a clean run; otherwise the entries are
                        // listed in the message.
                        if (this._check.ErrorDataList == null || this._check.ErrorDataList.Count == 0)
                        {
                            MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                            MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

                            // Only master save and load write a success log entry.
                            if (this.task_mode == 6)
                            {
                                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE", 0, 0, 0);
                            }
                            else if (this.task_mode == 7)
                            {
                                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD", 0, 0, 0);
                            }
                        }
                        else
                        {
                            string message = SettingMessageResource.BACKUP_LOAD_ERROR_0001;
                            message += "\n";

                            foreach (string v in this._check.ErrorDataList)
                            {
                                // Appends each entry followed by a comma, so two entries A and B
                                // give "A,B," after the header line.
                                message = message + v + ",";
                            }

                            MessageBox.Show(message, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                            MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                        }

                        // Save modes 1, 4 and 6 leave _progressCompleted false, while load and
                        // initialization modes 2, 3, 5 and 7 set it true, which makes
                        // _wpd_RunWorkerCompletedLoad restart the application.
                        if (this.task_mode == 1 || // タイムラインデータ以外はプログレスを完了にする
                            this.task_mode == 4 ||
                            this.task_mode == 6)
                        {
                            this._progressCompleted = false;
                        }
                        else
                        {
                            this._progressCompleted = true;
                        }
                    }
                    else
                    {
                        this._progressCompleted = false;
                    }
                }
                else if (this._check.Result == 12)
                {
                    MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_OK, SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    this._progressCompleted = true;
                }
                else
                {
                    // Each known non-zero result code maps to its own message; a code with no case
                    // here shows nothing but still reconnects the main window.
                    switch (this._check.Result)
                    {
                        case 1:  //終了処理失敗ならば
                            MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_NG, SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 2:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_SERVICE_STOP_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 3:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_SERVICE_START_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 4:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_LOG_IMPORT_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 5:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_REGISTRY_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 6:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_VERSION_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 9:
                            // Both supported lineups show the same message; any other lineup
                            // throws instead of showing a message.
                            if (ConstantManager.Lineup == ConstantManager.LineupId.Asm300)
                            {
                                MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_LINEUP_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            }
                            else if (ConstantManager.Lineup == ConstantManager.LineupId.Asm290)
                            {
                                MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_LINEUP_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            }
                            else
                            {
                                throw new Exception("MaintenanceInnerSaveLord._wpd_RunWorkerCompleted ★ラインナップ異常");
                            }
                            break;
                        case 10:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_DEVICE_NUMBER_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                        case 11:
                            MessageBox.Show(SettingMessageResource.MNT_CTL_RESULT_SQLSERVER_VERSION_NG, SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                            MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                            break;
                    }
                    // For failed results the main window's events and remote objects are
                    // reconnected and alarm dialogs re-enabled, undoing the disconnect made by the
                    // load and initialization handlers.
                    MasterWindow mw = (MasterWindow)System.Windows.Application.Current.MainWindow;
                    mw.EventConnect();
                    mw.RemoteObjectConnect();
                    mw.AlarmEventControl?.SetAllAlarmDialogIsEnabled(true);
                }

                // Runs for every non-cancelled outcome; it records the open folder, shows any
                // deletion list and restarts the application when _progressCompleted is true.
                this._wpd_RunWorkerCompletedLoad(sender, e);
                #endregion
            }
            else
            {
                #region
                //処理が中断された場合
                MessageBox.Show(SettingMessageResource.MNT_MSG_TEXT_RESULT_ABORT, SettingMessageResource.MNT_MSG_CAPTION_RESULT_ABORT,
                                MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

                // After a cancelled master load the service manager is restarted once, without the
                // retry loop, and the file at GetTempDbPath is removed.
                if (this.task_mode == 7) // マスタロード処理で中断した場合
                {
                    //1 マスタサービスの再起動
                    ASDBRemoteObjectManager.Instance.ASDB.ASMServiceManagerReboot();
                    //2 中断ファイルの削除
                    string tempfileName = GetTempDbPath();
                    if (File.Exists(tempfileName))
                    {
                        try
                        {
                            // A failed delete here is ignored so that the semaphore and hit
                            // testing below are still restored.
                            File.Delete(tempfileName);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                #endregion
            }

            // Releases the semaphore taken by the handler that started this work; it must run
            // exactly once per started work.
            NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            GetWindow(this).IsHitTestVisible = true;
        }

        /// <summary>
        /// 中断時に使うテンポラリ名を返します。
        /// </summary>
        /// <returns>テンポラリ名</returns>
        private static string GetTempDbPath()
        {
            // Uses the TEMP environment variable and falls back to the configured backup path when
            // TEMP is unset or the folder does not exist.
            string tmp_path = Environment.GetEnvironmentVariable("TEMP");
            if (tmp_path == null || !Directory.Exists(tmp_path))
            {
                tmp_path = ConstantManager.GetBackupPath();
            }
            // The name is appended with a backslash, so the result is the chosen folder followed
            // by \temp.bak.
            return tmp_path + @"\temp.bak";
        }

        /// <summary>
        /// 処理の終了時に呼ばれます。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_RunWorkerCompletedLoad(object sender, RunWorkerCompletedEventArgs e)
        {
            // パス長がMAX_PATHより短い場合だけ保存
            if (this._openDialog.FileName.Length > 0 && this._openDialog.FileName.Length < 260)
            {
                this._setUpDataOpenDialogDirectry = System.IO.Path.GetDirectoryName(this._openDialog.FileName);
            }
            this.Cursor = Cursors.Arrow;
            #region
            string message = string.Empty;

            // Each entry in GetTargetList adds one "changed target" line to the deletion list.
            if (this._maintenance.GetTargetList.Count > 0)
            {
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in this._maintenance.GetTargetList)
                {
                    string msg = SettingMessageResource.MNT_CTL_DELETE_LIST_CHG_TARGET;
                    msg = ChangeDeleteMessage(msg, recorderCamerainfo);
                    message = message + msg + Environment.NewLine;
                }
            }

            List<string> recorderList = new List<string>();
            List<string> groupList = new List<string>();
            List<string> mapList = new List<string>();

            if (this._maintenance.OtherEquipmentList.Count > 0)
            {
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in this._maintenance.OtherEquipmentList)
                {
                    // Recorders are reported once per recorderId, even when several cameras of the
                    // same recorder are in the list.
                    if (!recorderList.Contains(recorderCamerainfo.recorderId))
                    {
                        recorderList.Add(recorderCamerainfo.recorderId);

                        string msg = string.Empty;
                        // A recorderName of "--" selects the camera deletion text; any other name
                        // selects the recorder deletion text.
                        if (recorderCamerainfo.recorderName == "--")
                        {
                            msg = SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_CAMERA;
                        }
                        else
                        {
                            msg = SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_RECORDER;
                        }
                        msg = ChangeDeleteMessage(msg, recorderCamerainfo);
                        message = message + msg + Environment.NewLine;
                    }
                }
            }

            if (this._maintenance.OtherEquipmentGroupList.Count > 0)
            {
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in this._maintenance.OtherEquipmentGroupList)
                {
                    // Groups are deduplicated on group name plus recorderId, so the same group
                    // under two recorders is listed twice.
                    if (!groupList.Contains(recorderCamerainfo.groupName + recorderCamerainfo.recorderId))
                    {
                        groupList.Add(recorderCamerainfo.groupName + recorderCamerainfo.recorderId);

                        string msg = string.Empty;
                        if (recorderCamerainfo.recorderName == "--")
                        {
                            msg = SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_GROUP;
                        }
                        else
                        {
                            msg = SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_GROUP_REC;
                        }
                        msg = ChangeDeleteMessage(msg, recorderCamerainfo);
                        message = message + msg + Environment.NewLine;
                    }
                }
            }

            if (this._maintenance.OtherEquipmentMapList.Count > 0)
            {
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in this._maintenance.OtherEquipmentMapList)
                {
                    // Maps are deduplicated on map name plus recorderId, the same rule as groups.
                    if (!mapList.Contains(recorderCamerainfo.mapName + recorderCamerainfo.recorderId))
                    {
                        mapList.Add(recorderCamerainfo.mapName + recorderCamerainfo.recorderId);

                        string msg = string.Empty;
                        if (recorderCamerainfo.recorderName == "--")
                        {
                            msg = SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_MAP;
                        }
                        else
                        {
                            msg = SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_MAP_REC;
                        }
                        msg = ChangeDeleteMessage(msg, recorderCamerainfo);
                        message = message + msg + Environment.NewLine;
                    }
                }
            }

            if (this._maintenance.EquipmentLoginIdDisableFlag)
            {
                
                string msg = SettingMessageResource.MNT_CTL_DELETE_LIST_CHG_LOGINID;

                // The login ID line uses a freshly constructed entry, so only the @UUUU
                // replacement carries real data from DatabaseMaintenance.
                msg = ChangeDeleteMessage(msg, new SqlApplyOldDatabaseSetting.RecorderCameraInfo());
                message = message + msg + Environment.NewLine;
            }

            // The deletion list window is shown modally only when at least one line was built; an
            // empty message skips it.
            if (!string.IsNullOrEmpty(message))
            {
                Window deleteList = new MaintenanceDeleteListWindow(message);
                deleteList.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                deleteList.ShowDialog();
            }
            #endregion


            // True only after a successful load or initialization or result 12; the application
            // then restarts through RebootMe.
            if (this._progressCompleted)
            {
                // BIS切離し
                if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category
                    == (int)LicenceKeyManage.CategoryTypes.マルチ端末)
                {
                    // For the multi-terminal license category, ConnectionCalServer is called with
                    // the configured RetryCount before the restart.
                    App.MasterWindow?.ConnectionCalServer((int)ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
                }
                //各画面の再起動を行なう
                ExceptionManager.RebootMe();
            }
        }

        /// <summary>
        /// 処理の終了時に呼ばれます。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_RunWorkerCompletedInit(object sender, RunWorkerCompletedEventArgs e)
        {
            // Restores the cursor, then applies the same restart rule as the load completion when
            // _progressCompleted is true.
            this.Cursor = Cursors.Arrow;

            if (this._progressCompleted)
            {
                // BIS切離し
                if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category
                    == (int)LicenceKeyManage.CategoryTypes.マルチ端末)
                {
                    App.MasterWindow?.ConnectionCalServer((int)ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
                }
                //各画面の再起動を行なう
                ExceptionManager.RebootMe();
            }
        }

        /// <summary>
        /// 処理の終了時に呼ばれます。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_RunWorkerCompletedTLLoad(object sender, RunWorkerCompletedEventArgs e)
        {
            // パス長がMAX_PATHより短い場合だけ保存
            if (this._openTLFileDialog.FileName.Length > 0 && this._openTLFileDialog.FileName.Length < 260)
            {
                this._setUpDataOpenDialogDirectry = System.IO.Path.GetDirectoryName(this._openTLFileDialog.FileName);
            }
            this.Cursor = Cursors.Arrow;

            if (this._progressCompleted)
            {
                // BIS切離し
                if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category
                    == (int)LicenceKeyManage.CategoryTypes.マルチ端末)
                {
                    App.MasterWindow?.ConnectionCalServer((int)ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
                }
                //各画面の再起動を行なう
                ExceptionManager.RebootMe();
            }
        }

        /// <summary>
        /// プログレスバー 強制終了
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_ProgressCanceled(object sender, EventArgs e)
        {
            e.ToString();
        }

        /// <summary>
        /// プログレスバーを更新します。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Guards against a bar that has not been created yet; otherwise the percentage is
            // passed through unchanged.
            if (this._progress != null)
            {
                this._progress.ProgressChange(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// プログレスバーを更新します。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void _wpd_ProgressChangedSave(object sender, ProgressChangedEventArgs e)
        {
            if (this._progress != null)
            {
                int percentage = e.ProgressPercentage;
                // At exactly 50 percent the local backup file is generated and the bar is driven
                // by DatabaseMaintenance.Progress instead of the worker's own percentage.
                if (percentage == 50)
                {
                    // The local file is generated only while Result is still 0; FinishProcess runs
                    // either way with the current result.
                    if (this._check.Result == 0)
                    {
                        //バックアップファイルを生成（一時ファイル）
                        this._maintenance.SaveDBDataLocal();
                        //プログレスバーが100%になるまでループする
                        while (true)
                        {
                            // Polls every 100 ms and exits only when Progress equals exactly 100;
                            // a progress value that never reaches 100 keeps this loop running.
                            this._progress.ProgressChange(this._maintenance.Progress);
                            if (this._maintenance.Progress == 100)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    //終了中
                    this._check.FinishProcess(this._check.Result);
                }
                else
                {
                    // Every percentage other than 50 is copied straight to the bar.
                    this._progress.ProgressChange(percentage);
                }
            }
        }

        /// <summary>
        /// タイムラインServerサービス再起動
        /// </summary>
        private void tLServiceReboot()
        {
            Window ownerWindow = GetWindow(this);
            this._tlProgress = new TLServiceRebootWindow();      // 進捗表示

            // Switches the window to software rendering once it is loaded; the handler is removed
            // after ShowDialog returns.
            this._tlProgress.Loaded += Window_Loaded;

            this._tlProgress.Owner = ownerWindow;   // オーナーウィンドウの設定
            // Shares the owner's DataContext and scales the window by the owner view model's
            // ScaleX and ScaleY, for example a width of 400 becomes 600 at a scale of 1.5.
            this._tlProgress.DataContext = ownerWindow.DataContext; // コンテキスト設定
            AsmWindowViewModel vm = ownerWindow.DataContext as AsmWindowViewModel;
            if (vm != null)                         // スケールの設定
            {
                this._tlProgress.Width *= vm.ScaleX;
                this._tlProgress.Height *= vm.ScaleY;
            }
            this._tlProgress.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            this._tlProgress.ShowActivated = true;                      // 表示時にアクティブにする

            this._tlProgress.ProgressChange(0);
            // The text reflects whether the service will be started or restarted (_isTlDisp true)
            // or stopped.
            if (this._isTlDisp)
            {
                this._tlProgress.ProgressStringChange(SettingMessageResource.SYSTEM_SETTING_0006_0001);
            }
            else
            {
                this._tlProgress.ProgressStringChange(SettingMessageResource.SYSTEM_SETTING_0006_0002);
            }

            // A new worker is created for each call; it reports progress and is released after the
            // dialog closes.
            this._bw = new BackgroundWorker();
            this._bw.WorkerSupportsCancellation = true;
            this._bw.DoWork += new DoWorkEventHandler(this.Bw_DoWork);
            this._bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            this._bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            this._bw.WorkerReportsProgress = true;
            // Starts the service work before the modal dialog opens; bw_RunWorkerCompleted closes
            // the dialog, which lets ShowDialog return.
            this._bw.RunWorkerAsync();

            this._tlProgress.ShowDialog();
            this._tlProgress.Loaded -= Window_Loaded;
            // Clearing the references makes bw_ProgressChanged and bw_RunWorkerCompleted ignore
            // any event that arrives afterwards.
            this._tlProgress = null;
            this._bw = null;
        }

        /// <summary>
        /// タイムラインTimeLineServerService再起動処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // When _isTlDisp is true the service is started if _tlServerActive is true and
                // restarted otherwise; when _isTlDisp is false it is stopped.
                if (this._isTlDisp)
                {
                    if (this._tlServerActive)
                    {
                        //Timelineの起動処理
                        SMRemoteObjectManager.Instance.DBMaintenance.StartTimeLineServerService();
                    }
                    else
                    {
                        //Timelineの再起動処理
                        SMRemoteObjectManager.Instance.DBMaintenance.ReStartTimeLineServerService();
                    }
                }
                else
                {
                    //Timelineの停止処理
                    SMRemoteObjectManager.Instance.DBMaintenance.StopTimeLineServerService();
                }
                //ダイアログ厳選で100%になってしまうので180%指定
                this._bw.ReportProgress(180);
            }
            catch (Exception ex)
            {
                // Any failure is passed to ExceptionManager; the worker still completes, so
                // bw_RunWorkerCompleted closes the dialog.
                ExceptionManager.Instance.ThrowException(ex);
            }
        }

        /// <summary>
        /// プログレスバーを更新します。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Ignores progress once the restart window has been cleared.
            if (this._tlProgress != null)
            {
                this._tlProgress.ProgressChange(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// ワーカースレッドの終了時に呼ばれます。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this._tlProgress != null)
            {
                // Both calls go through the dispatchers so the window closes and the control is
                // re-enabled on their UI threads.
                this._tlProgress.Dispatcher.Invoke(new Action(() => this._tlProgress.Close()));
                this.Dispatcher.Invoke(new Action(() => this.IsEnabled = true));
            }
        }

        /// <summary>
        /// ウィンドウロード時に呼ばれます
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // Reads the window's HwndTarget from its presentation source; this requires the
                // window to be loaded, which is why the code runs in the Loaded handler.
                HwndTarget hw = (PresentationSource.FromVisual(window) as HwndSource).CompositionTarget;
                // Sets software-only rendering for this window only when it is not already set.
                if (hw.RenderMode != RenderMode.SoftwareOnly)
                {
                    hw.RenderMode = RenderMode.SoftwareOnly; //ソフトウェアレンダリングを使用する。
                }
            }
        }

        #region IDisposable メンバ

        /// <summary>
        /// リソースを解放します。
        /// </summary>
        /// <param name="disposing">Managedオブジェクトを解放する場合は true</param>
        protected virtual void Dispose(bool disposing)
        {
            // Managed解放
            if (disposing)
            {
                // Disposes the last WorkProgressDialog if one is still referenced, along with the
                // timeline worker and DatabaseMaintenance; each is nulled so a second Dispose
                // skips it.
                if (this._wpd != null)
                {
                    this._wpd.Dispose();
                    this._wpd = null;
                }

                if (this._bw != null)
                {
                    this._bw.Dispose();
                    this._bw = null;
                }
                if (this._maintenance != null)
                {
                    this._maintenance.Dispose();
                    this._maintenance = null;
                }
            }
        }

        /// <summary>
        /// インスタンスが生成したリソースをすべて解放します。
        /// </summary>
        public void Dispose()
        {
            // Disposes managed resources and suppresses finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// 他プロセスによるデータベース更新チェック
        /// </summary>
        /// <returns></returns>
        public bool SettingUpdateCheck()
        {
            bool result = false;
            // 更新通知待受中・更新キャンセル
            if ((MasterWindow._dbUnsyncFlg && MasterWindow._updateCancel) || MasterWindow._dbsyncErr)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 画面のロード
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント情報</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //各画面の再読込を行なう
            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Maintenance);
        }
    }

}
