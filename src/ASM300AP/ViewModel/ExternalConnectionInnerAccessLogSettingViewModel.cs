/*
 * Backs an access log settings panel. At construction it loads the log flag, the per-file size and
 * the file count from the database; Save validates these values and writes them back, and
 * SaveAccessLog copies the existing log files to a folder the user picks. Save holds the shared
 * database semaphore for its whole run, writes the model, runs HttpServerServiceControl.Execution
 * and then sets MasterWindow._dbUnsyncFlg. The copy runs on a BackgroundWorker whose DoWork,
 * ProgressChanged and RunWorkerCompleted handlers share the _bw and _progress fields with
 * SaveAccessLog.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.WPFUtilities.Commands;
using Lorvolin.Bus.Asx.FW.WPFUtilities.MVVM;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    public class ExternalConnectionInnerAccessLogSettingViewModel : BindableBase
    {
        /// <summary>
        /// Both brushes are looked up once, when the class is first used, and shared by all
        /// instances; the size and count backgrounds start on the normal brush and switch only
        /// through CheckSaveParameter.
        /// </summary>
        private static Brush ASM_CONTROL_BACKGRAUND = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;
        private static Brush ASM_CONTROL_BACKGRAUND_ERROR = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

        private bool _isAccessLog = false;
        private string _fileSize = "";
        private Brush _fileSizeBackground = ASM_CONTROL_BACKGRAUND;
        private string _numberOfSaveFiles = "";
        private Brush _numberOfSaveFilesBackground = ASM_CONTROL_BACKGRAUND;

        /// <summary>
        /// アクセスログ採取プロパティ
        /// </summary>
        public bool IsAccessLog
        {
            get
            {
                return this._isAccessLog;
            }
            set
            {
                // The setters here raise the change notification only when the value actually
                // differs, so reloading identical settings causes no view refresh.
                if (this._isAccessLog != value)
                {
                    this._isAccessLog = value;
                    RaisePropertyChanged(nameof(IsAccessLog));
                }
            }
        }
        /// <summary>
        /// 1ファイルあたりのサイズプロパティ
        /// </summary>
        public string FileSize
        {
            get
            {
                return this._fileSize;
            }
            set
            {
                if (this._fileSize != value)
                {
                    this._fileSize = value;
                    RaisePropertyChanged(nameof(FileSize));
                }
            }
        }
        /// <summary>
        /// 1ファイルあたりのサイズ背景色プロパティ
        /// </summary>
        public Brush FileSizeBackground
        {
            get
            {
                return this._fileSizeBackground;
            }
            set
            {
                if (_fileSizeBackground != value)
                {
                    _fileSizeBackground = value;
                    RaisePropertyChanged(nameof(FileSizeBackground));
                }
            }
        }
        /// <summary>
        /// 保存ファイル数プロパティ
        /// </summary>
        public string NumberOfSaveFiles
        {
            get
            {
                return this._numberOfSaveFiles;
            }
            set
            {
                if (this._numberOfSaveFiles != value)
                {
                    this._numberOfSaveFiles = value;
                    RaisePropertyChanged(nameof(NumberOfSaveFiles));
                }
            }
        }
        /// <summary>
        /// 保存ファイル数背景色プロパティ
        /// </summary>
        public Brush NumberOfSaveFilesBackground
        {
            get
            {
                return this._numberOfSaveFilesBackground;
            }
            set
            {
                if (_numberOfSaveFilesBackground != value)
                {
                    _numberOfSaveFilesBackground = value;
                    RaisePropertyChanged(nameof(NumberOfSaveFilesBackground));
                }
            }
        }
        /// <summary>
        /// アクセスログ保存コマンド
        /// </summary>
        public DelegateCommand SaveAccessLogCommand { get; private set; }
        /// <summary>
        /// 保存コマンド
        /// </summary>
        public DelegateCommand SaveCommand { get; private set; }

        /// <summary>
        /// Source folder for the copy: a fixed subfolder of the common application data folder,
        /// computed once per process.
        /// </summary>
        private static string ACCESSLOG_FOLDER_PATH = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Lorvolin\\ASM300\\http");
        /// <summary>
        /// SaveAccessLog overwrites _bw and _progress on every call, and the worker handlers use
        /// whichever instances are current.
        /// </summary>
        private BackgroundWorker _bw;
        private ProgressSetting _progress;

        private FW.WPFUtilities.Services.IDialogService _dialogService;
        public ExternalConnectionInnerAccessLogSettingViewModel(FW.WPFUtilities.Services.IDialogService dialogService)
        {
            this._dialogService = dialogService;
            // MakeCommands has to run first because the next line calls a method on SaveCommand,
            // which is null until MakeCommands assigns it.
            MakeCommands();
            SaveCommand.RaiseCanExecuteChanged();
            // Loading the stored settings last means the properties hold the database values
            // before the view reads them.
            SetDataBaseAccessLogInfo();
        }
        /// <summary>
        /// アクセスログ採取フォルダOutを実行します。
        /// </summary>
        public void SaveAccessLog()
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                // The folder dialog opens at the assembly's folder; if the user cancels it, the
                // method ends and nothing is copied.
                fbd.SelectedPath = FW.Common.ConstantManager.GetAssemblyPath();

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    if (Directory.Exists(ACCESSLOG_FOLDER_PATH))
                    {

                        // Only files in the top level of the source folder that match
                        // access_log*.* are taken; subfolders are not searched.
                        var files = Directory.GetFiles(ACCESSLOG_FOLDER_PATH, "access_log*.*");

                        // The user is asked once for the whole batch: if at least one target name
                        // already exists in the chosen folder, one confirmation covers every
                        // match.
                        if (files.Where(x => File.Exists(Path.Combine(fbd.SelectedPath, Path.GetFileName(x)))).Count() > 0)
                        {

                            // Any answer other than OK ends the method. With no dialog service the
                            // null-conditional yields null, which also differs from OK, so a copy
                            // with name conflicts is then abandoned.
                            if (_dialogService?.ShowMessage(SettingMessageResource.COM_MSG_TEXT_OVER_WRITE, Resources.COMMON_0005, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None) != System.Windows.MessageBoxResult.OK) return;

                        }

                        using (_bw = new BackgroundWorker())
                        {
                            _bw.WorkerReportsProgress = true;
                            _bw.WorkerSupportsCancellation = true;

                            //進捗完了時の処理
                            _bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                            //進捗報告時の処理
                            _bw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);

                            //別スレッドで行う処理
                            _bw.DoWork += new DoWorkEventHandler(DoWork);

                            // DoWork reads item 0 as the string array of source files and item 1
                            // as the destination path, so this order must match what DoWork
                            // expects.
                            var args = new System.Collections.Generic.List<object>();
                            args.Add(files);
                            args.Add(fbd.SelectedPath);

                            // The worker starts before the progress dialog is created;
                            // ProgressChanged checks _progress for null and drops any report that
                            // arrives while it is unset.
                            _bw.RunWorkerAsync(args);


                            _progress = new ProgressSetting();

                            _progress.ShowDialogProgressBar(System.Windows.Application.Current.MainWindow, "", SettingMessageResource.COM_CTL_PROGRESS_SAVING_DATA, true);
                        }
                    }
                    else
                    {
                        // Reached when the source folder does not exist: a message is shown and
                        // nothing is copied.
                        _dialogService?.ShowMessage(SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0006, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    }
                }
            }

        }
        /// <summary>
        /// 設定をデータベースに保存し、HTTPサーバーサービスの制御を実行する
        /// </summary>
        public async void Save()
        {
            //データベースアクセスの排他
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            // The try begins only after the semaphore is acquired, so the finally releases a slot
            // this call actually holds; an exception from the database or the service control
            // still releases it.
            try
            {
                if (CheckSaveParameter())
                {
                    // Int32.Parse cannot throw here because CheckSaveParameter has just accepted
                    // both strings as digit-only values within range; the flag maps true to 1 and
                    // false to 0.
                    var model = new Logic.DataModel.SettingDataModel.ExternalAccessLogModel()
                    {
                        ExternalAccessLogFlg = IsAccessLog ? 1 : 0,
                        Size = Int32.Parse(FileSize),
                        FileNumber = Int32.Parse(NumberOfSaveFiles)
                    };
                    // The database write comes before the service control step, so Execution runs
                    // after the new settings are stored.
                    ASDBRemoteObjectManager.Instance.ASDB.SetExternalAccessLog(model);

                    using (var controller = new HttpServerServiceControl(System.Windows.Application.Current.MainWindow))
                    {
                        controller.Execution();
                    }
                    // This flag is set only after a save that passed validation; a rejected input
                    // leaves it unchanged.
                    MasterWindow._dbUnsyncFlg = true;
                }
                else
                {
                    // Validation failed: CheckSaveParameter has already switched the offending box
                    // backgrounds to the error brush, and nothing is written.
                    _dialogService?.ShowMessage(MainAPResource.COM_MSG_TEXT_OUTOFUSE, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                }
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
        /// <summary>
        /// 設定保存ボタンが有効に持って行くことができるかを判定
        /// </summary>
        public bool CanExecuteSave()
        {
            // The command is enabled unless the logged-on user's record has AdminFlag 0, so any
            // nonzero flag allows saving; the user record is fetched from the database on each
            // evaluation.
            bool canExecute = true;

            Logic.DataModel.OperationDataModel.UserDataModel loginUserData = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref loginUserData);

            if (loginUserData.AdminFlag == 0)
            {
                canExecute = false;
            }
            return canExecute;
        }
        /// <summary>
        /// コマンドを作成する
        /// </summary>
        private void MakeCommands()
        {
            SaveAccessLogCommand = new DelegateCommand(SaveAccessLog);
            // SaveAccessLogCommand has no can-execute check, so copying logs does not depend on
            // the admin flag; only SaveCommand is tied to CanExecuteSave.
            SaveCommand = new DelegateCommand(Save, CanExecuteSave);
        }
        /// <summary>
        /// データベースから機能設定情報を取得
        /// </summary>
        private void SetDataBaseAccessLogInfo()
        {
            var model = new Logic.DataModel.SettingDataModel.ExternalAccessLogModel();
            // The out argument replaces the model created on the line above.
            ASDBRemoteObjectManager.Instance.ASDB.GetExternalAccessLog(out model);
            SetAccessLogInfo(model);
        }
        /// <summary>
        /// アクセスログ表示
        /// </summary>
        private void SetAccessLogInfo(Logic.DataModel.SettingDataModel.ExternalAccessLogModel accessLogData)
        {
            // When the database returns null, the properties keep their initial empty strings,
            // which CheckSaveParameter rejects on Save.
            if (accessLogData != null)
            {
                // アクセスログの設定項を表示
                IsAccessLog = (accessLogData.ExternalAccessLogFlg == 0) ? false : true;
                FileSize = accessLogData.Size.ToString();
                NumberOfSaveFiles = accessLogData.FileNumber.ToString();
            }
        }
        /// <summary>
        /// チェック結果を二重に保持しない
        /// DB更新処理時に一度だけ入力チェックを行うメソッド
        /// </summary>
        private bool CheckSaveParameter()
        {
            // Both fields are always checked, even after the first one fails, so every invalid box
            // is marked in a single pass.
            bool retVal = true;
            // The regex matches any non-digit, so it rejects signs, spaces and separators before
            // int.TryParse, which on its own would accept "+5" or " 5". Examples: for the size,
            // "10" passes, "11" fails as over 10, "05" passes as 5, and "-1" fails at the regex.
            Regex r = new Regex(@"[^0-9]");
            int fileSize;
            int numberOfSaveFiles;

            // 1ファイルあたりのサイズ
            if (!string.IsNullOrEmpty(FileSize) && !r.IsMatch(FileSize) && int.TryParse(FileSize, out fileSize) && (fileSize >= 1 && fileSize <= 10))
            {
                FileSizeBackground = ASM_CONTROL_BACKGRAUND;
            }
            else
            {
                FileSizeBackground = ASM_CONTROL_BACKGRAUND_ERROR;
                retVal = false;
            }

            // 保存ファイル数
            if (!string.IsNullOrEmpty(NumberOfSaveFiles) && !r.IsMatch(NumberOfSaveFiles) && int.TryParse(NumberOfSaveFiles, out numberOfSaveFiles) && (numberOfSaveFiles >= 1 && numberOfSaveFiles <= 100))
            {
                NumberOfSaveFilesBackground = ASM_CONTROL_BACKGRAUND;
            }
            else
            {
                NumberOfSaveFilesBackground = ASM_CONTROL_BACKGRAUND_ERROR;
                retVal = false;
            }

            return retVal;

        }

        /// <summary>
        /// バックグランド別スレッドの処理
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Each file adds 100 / files.Length using integer division. With 3 files each step
                // is 33, giving 33, 66 and 99. With more than 100 files the step is 0, so the bar
                // stays at 0 until the final report. An empty array skips the loop and never
                // divides.
                int progress = 0;
                List<object> argsList = e.Argument as List<object>;
                var files = argsList[0] as string[];
                var path = argsList[1] as string;

                foreach (string tSourceFile in files)
                {
                    string tFileName = Path.GetFileName(tSourceFile);

                    // Existing targets are overwritten, after the confirmation taken in
                    // SaveAccessLog. A failing copy leaves the loop, so the files after it are not
                    // copied.
                    File.Copy(tSourceFile, Path.Combine(path, tFileName), true);

                    progress += 100 / files.Length;
                    _bw.ReportProgress(progress);
                }
            }
            catch (UnauthorizedAccessException uaex)
            {
                // The error is logged and then shown to the user. The exception is consumed here,
                // so RunWorkerCompleted sees no error.
                APLog.PrintEx("ExternalConnectionInnerAccessLogSettingViewModel.DoWork", APLog.LogLevel.Error, uaex.Message);
                // 上書きできなかった例外はアクセス権がない場合
                _dialogService?.ShowMessage(SettingMessageResource.COM_MSG_TEXT_SAVE_FAILED, SettingMessageResource.COM_MSG_CAPTION_SAVE_FILE_ERR, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
            }
            catch (PathTooLongException plex)
            {
                // PathTooLongException derives from IOException, so this clause must stay above
                // the IOException clause to get its own message.
                APLog.PrintEx("ExternalConnectionInnerAccessLogSettingViewModel.DoWork", APLog.LogLevel.Error, plex.Message);
                // ファイルパスが260文字超えるとエラー
                _dialogService?.ShowMessage(SettingMessageResource.COM_MSG_TEXT_FILE_PASS_ERROR, SettingMessageResource.COM_MSG_CAPTION_SAVE_ERROR, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
            }
            catch (IOException ioex)
            {
                APLog.PrintEx("ExternalConnectionInnerAccessLogSettingViewModel.DoWork", APLog.LogLevel.Error, ioex.Message);
                // IOException
                _dialogService?.ShowMessage(SettingMessageResource.COM_MSG_TEXT_SAVE_FAILED, SettingMessageResource.COM_MSG_CAPTION_SAVE_FILE_ERR, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ExternalConnectionInnerAccessLogSettingViewModel.DoWork", APLog.LogLevel.Error, ex.Message);
                _dialogService?.ShowMessage(SettingMessageResource.SETUP_SETTING_INNER_ADD_DEVICE_0038, SettingMessageResource.COM_MSG_CAPTION_SAVE_FILE_ERR, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
            }
            finally
            {
                // Runs on success and on every failure, so the bar reaches 100 before
                // RunWorkerCompleted closes it; the half-second pause keeps the full bar visible.
                _bw.ReportProgress(100);
                // プログレスバーの表示が完了するのを待つ
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// バックグランド進渉状態
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the worker's reported percentage to the progress dialog; skipped while
            // _progress is null.
            if (_progress != null) _progress.ProgressChange(e.ProgressPercentage);
        }

        /// <summary>
        /// バックグランド進捗完了
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaches the three handlers. Removing a newly created delegate works because
            // delegates for the same method on the same instance compare equal. The progress
            // dialog is closed after that.
            if (_bw != null)
            {
                //進捗完了時の処理
                _bw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                //進捗報告時の処理
                _bw.ProgressChanged -= new ProgressChangedEventHandler(ProgressChanged);
                //別スレッドで行う処理
                _bw.DoWork -= new DoWorkEventHandler(DoWork);
            }
            if (_progress != null) _progress.CloseProgressBar();
        }
    }
}
