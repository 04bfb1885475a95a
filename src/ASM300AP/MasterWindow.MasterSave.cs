/*
 * Handles the main window's master database work: a timer check that compares the shared master
 * backup's timestamp with the local database and passes a newer master to DBSync, a reboot
 * routine, and the admin-only master save. The save and the sync check coordinate through
 * _masterSaving. masterSave sets it, and the tick tests it before and during its service-restart
 * retries. masterSave and CalReboot each await NotifySettingsAssistant.SemaphoreDataBaseAccess
 * before their database work. masterSave claims exclusion.dat, a one-line lock file holding the
 * saving machine's MAC address, and keeps the previous masterDB.bak as masterDB_old.bak before a
 * WorkProgressDialog saves into a temp file.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Threading.Tasks;

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.IconPacks;

using Lorvolin.Bus.Asx.FW;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;

using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// MasterWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MasterWindow : MetroWindow
    {
        #region フィールド

        /// <summary>
        /// Signature for DBSync, so the tick can queue it on the dispatcher with the master
        /// timestamp as its single argument.
        /// </summary>
        private delegate void DBSyncDelegate(DateTime dtTmp);

        /// <summary>
        /// Explicit values put None at -1, outside the 0/1 pair used by Logout and Login.
        /// </summary>
        public enum CalLoginState
        {
            None = -1,
            Logout = 0,
            Login = 1
        }
        #endregion

        #region from neo

        #region イベント

        #region Aux event

        /// <summary>
        /// AUXイベントハンドラ
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">AUX イベント引数</param>
        public delegate void MainApEquipmentAuxEventHandler(object sender, MainApEquipmentAuxEventArgs e);

        #endregion

        #region Icon reset event

        /// <summary>
        /// 機器接続状態アイコンリセットハンドラ
        /// </summary>
        /// <param name="cameraId">カメラID</param>
        public delegate void MainApEquipmentIconResetEventHandler(int cameraId);

        #endregion

        #endregion

        #region from neo
        /// <summary>
        /// マスターデータベース処理の実行中の状態
        /// </summary>
        public enum SYNC_SELECT_STATE : uint
        {
            /// <summary>
            /// 同期実行
            /// </summary>
            SS_SYNCRONIZE = 0,

            /// <summary>
            /// 上書き&同期再確認
            /// </summary>
            SS_RECONFIRM = 1,

            /// <summary>
            /// 上書き
            /// </summary>
            SS_SKIP = 2,
        }

        #region internal class

        /// <summary>
        /// P/Invoke wrapper for the Win32 call that CalReboot uses to reset the system and display
        /// idle timers before shutting down.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// Returns the previous execution state, or Null (0) if the call fails; CalReboot
            /// ignores the result.
            /// </summary>
            [DllImport("kernel32.dll")]
            internal static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
        }


        /// <summary>
        /// 実行状態
        /// </summary>
        [FlagsAttribute]
        public enum EXECUTION_STATE : uint
        {
            /// <summary>
            /// Flags combine by bitwise OR. CalReboot passes ES_DISPLAY_REQUIRED |
            /// ES_SYSTEM_REQUIRED = 0x3 without ES_CONTINUOUS, so the idle timers are reset once
            /// rather than held.
            /// </summary>
            Null = 0x00,
            /// <summary>
            /// システム要求状態
            /// システムを強制的にアイドル状態にしません。
            /// </summary>
            ES_SYSTEM_REQUIRED = 0x00000001,
            /// <summary>
            /// ディスプレイ要求状態
            /// ディスプレイが非アクティブになることを防止します。
            /// </summary>
            ES_DISPLAY_REQUIRED = 0x00000002,
            /// <summary>
            /// 連続状態
            /// 関数は、ほかの実行要求フラグが設定されるまでの間、ほかのフラグで指定された
            /// スレッドの実行状態が有効になるため、実行要求の状態が保持されます。
            /// </summary>
            ES_CONTINUOUS = 0x80000000,
        }
        #endregion
        #endregion
        #endregion
        /// <summary>
        /// 起動直後の検査
        /// </summary>
        private async Task DBSyncCheckTimer_Tick()
        {
            // Stops its own timer first, so a slow run (a file copy plus up to five restart
            // attempts with one-second pauses) cannot overlap the next tick. The early exits, the
            // up-to-date branch and the catch hand control to dbSyncCheckTimerStartStop; the
            // branch where the local database is older does not call it.
            try
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "DBSyncCheckStart");
                System.Console.WriteLine("DBSyncCheckTimer_Tick");
                _DBSyncCheckTimer.Stop();

                string csvPath = ConstantManager.Instance.GetAsString("CSVFilePath");
                // Paths are built by plain concatenation, so CSVFilePath must end with a directory
                // separator.
                string saveFilePath = csvPath + "masterDB.bak";
                string exclusiveFilePath = csvPath + "exclusion.dat";
                // GetSyncDBDt reads the master timestamp from this temp-folder copy, not from
                // masterDB.bak itself.
                string backupTmpFilePath = Path.GetTempPath() + "masterloadDBTmp.bak";

                await Task.Run(() =>
                {
                    try
                    {
                        // File.Copy does not overwrite, so the copy from a previous tick is
                        // deleted first. Any failure is swallowed, which leaves either the old
                        // copy or no copy for GetSyncDBDt.
                        if (File.Exists(backupTmpFilePath))
                        {
                            File.Delete(backupTmpFilePath);
                        }
                        if (File.Exists(saveFilePath))
                        {
                            File.Copy(saveFilePath, backupTmpFilePath);
                        }
                    }
                    catch (Exception)
                    {
                    }
                });

                //マスタ保存中はDB同期しません。
                if (_masterSaving)
                {
                    // While masterSave has _masterSaving set, no sync is attempted this tick.
                    dbSyncCheckTimerStartStop();
                    return;
                }

                string strMasterDt = string.Empty;
                // strMasterDt starts empty. If GetSyncDBDt does not fill it, the check after the
                // restart ends the run without syncing.
                SMRemoteObjectManager.Instance.DBMaintenance.GetSyncDBDt(backupTmpFilePath, ref strMasterDt);

                //ASMServiceの再起動（CalServiceがマスタの同期を取るように依頼する）
                for (int retryCnt = 0; retryCnt < 5; retryCnt++)
                {
                    // Makes up to five attempts, with a one-second pause after each failure. If
                    // all five throw, the loop simply ends and the method continues. _masterSaving
                    // is re-read on every attempt because a save can start while the retries
                    // sleep.
                    try
                    {
                        if (_masterSaving)
                        {
                            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "DBSyncCheck_masterSaving: true");
                            dbSyncCheckTimerStartStop();
                            return;
                        }
                        // A successful call leaves the loop at once.
                        Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.ASMServiceManagerReboot();
                        break;
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(1000);
                    }
                }
                // Runs even when every restart attempt failed.
                _check.CheckRestartASMServiceManager();

                // Tested only after the restart, so the restart is requested even when there is no
                // master timestamp.
                if (strMasterDt == "")
                {
                    dbSyncCheckTimerStartStop();
                    return;
                }

                DateTime dtLocal = DateTime.MinValue;
                // dtLocal starts at DateTime.MinValue. If the call leaves it there, any parsed
                // master time counts as newer.
                Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetDBSyncDt(ref dtLocal);
                localUpdDt = dtLocal;

                // The master stamp is fixed-width digits: chars 0-3 year, 4-5 month, 6-7 day, 8-9
                // hour, 10-11 minute, 12-13 second, 14-16 milliseconds. It therefore needs at
                // least 17 characters. A shorter or non-numeric string, or an impossible field
                // value, throws here and lands in the catch.
                int year = int.Parse(strMasterDt.Substring(0, 4));
                int month = int.Parse(strMasterDt.Substring(4, 2));
                int day = int.Parse(strMasterDt.Substring(6, 2));
                int hour = int.Parse(strMasterDt.Substring(8, 2));
                int min = int.Parse(strMasterDt.Substring(10, 2));
                int sec = int.Parse(strMasterDt.Substring(12, 2));
                int msec = int.Parse(strMasterDt.Substring(14, 3));
                DateTime dtMaster = new DateTime(year, month, day, hour, min, sec, msec);
                masterUpdDt = dtMaster;

                // Sync follows only when the master is strictly newer; equal times count as up to
                // date.
                if (dtLocal < dtMaster)
                {
                    // Even with a newer master, DBSync is dispatched only while the settings or
                    // search screen is shown, or once for the first check. Clearing initCheck
                    // means later checks need one of those screens.
                    if (SettingContent.IsSettingShown || SearchContent.IsSearchShown || initCheck)
                    {
                        initCheck = false;
                        // Awaiting the DispatcherOperation waits until DBSync has run on the UI
                        // thread, with dtMaster as its argument.
                        await this.Dispatcher.BeginInvoke(new DBSyncDelegate(DBSync), dtMaster);
                    }
                }
                else
                {
                    dbSyncCheckTimerStartStop();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including a malformed timestamp, is logged and control goes back to
                // dbSyncCheckTimerStartStop.
                APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Error : " + ex.ToString());
                System.Console.WriteLine("DBSyncCheckTimer_Tick" + ex.ToString());
                dbSyncCheckTimerStartStop();
            }
            
        }

        /// <summary>
        /// 再起動処理を行います。
        /// </summary>
        private async Task CalReboot()
        {
            // Prepares a reboot. It kills the helper tools, cancels sound, takes the database
            // semaphore, writes maintenance settings, stops health check and failover, and then
            // runs ReadyClosing. The finally calls ExceptionManager.RebootMe whether or not these
            // steps throw, and there is no catch, so an exception from the try is not swallowed
            // here.
            try
            {
                #region auth処理内

                if (DeviceSettingAssistant.PropEditor != null)
                {
                    // Each helper tool is killed only if one has been assigned.
                    DeviceSettingAssistant.PropEditor.Kill();
                }
                if (DeviceSettingAssistant.CertificateTool != null)
                {
                    DeviceSettingAssistant.CertificateTool.Kill();
                }
                // Runs on the UI thread and is awaited, so the idle-timer reset and the
                // sound-cancel thread start before the semaphore wait.
                await Dispatcher.BeginInvoke(new Action(() =>
                {
                    NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_DISPLAY_REQUIRED | EXECUTION_STATE.ES_SYSTEM_REQUIRED);
                    // SoundCancel runs on its own STA thread at highest priority. That thread is
                    // not joined, so shutdown goes on without waiting for it, and its exceptions
                    // are dropped.
                    Thread thread = new Thread(
                        new ThreadStart(() =>
                        {
                            try
                            {
                                EqState.Instance.SoundCancel();
                            }
                            catch (Exception)
                            {
                            }
                        }));

                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Priority = ThreadPriority.Highest;
                    thread.Start();
                }));
                #endregion
                
                // The semaphore wait keeps the maintenance write and the service stops below from
                // running alongside any other holder of SemaphoreDataBaseAccess.
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

                APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Reboot");

                // Maintenance values are written before health check and failover stop.
                RegistryAssistant.Instance.WriteAllMaintenance();

                HealthCheckStop();
                FailOverStop();


                await Dispatcher.BeginInvoke(new Action(() =>
                {
                    // ReadyClosing runs on the UI thread and is awaited before the finally
                    // triggers the reboot.
                    ReadyClosing(); 
                }));

            }
            finally
            {
                APLog.Print("ASM300", APLog.LogLevel.Debug, "CalReboot() Finally.");
                ExceptionManager.RebootMe();
            }
        }

        /// <summary>
        /// 保存処理を行います。
        /// </summary>
        private async void masterSave()
        {
            // Steps in order: admin check, read this machine's MAC, claim exclusion.dat, rotate
            // masterDB.bak to masterDB_old.bak, then start the WorkProgressDialog with
            // _masterSaving set. Every failure before the dialog shows an error and returns. Once
            // the progress bar is shown, each failure also closes it and releases the open
            // streams.
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "masterSave_in");
            //拡張設定のマスタ保存ボタン専用のリクエストです。
            //ユーザ確認
            Logic.DataModel.OperationDataModel.UserDataModel duser = null;
            // Looks up the logged-on user's record from the database. Only a non-zero AdminFlag
            // may continue.
            Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref duser);
            if (duser.AdminFlag == 0)
            {
                //管理者以外は権限がありません。
                System.Windows.MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, 
                    MessageBoxButton.OK, MessageBoxImage.Asterisk,
                                            MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);

                //処理を中止して、バックアップにする
                _dbsyncErr = true;
                // _dbsyncErr is set and the method returns before any file is touched.
                return;
            }

            #region 別プロセスマスタ保存チェック

            string csvPath = ConstantManager.Instance.GetAsString("CSVFilePath");
            string saveFilePath = csvPath + "masterDB.bak";
            string bkSaveFilePath = csvPath + "masterDB_old.bak";
            string exclusiveFilePath = csvPath + "exclusion.dat";

            // The save itself targets this temp-folder file. masterDB.bak is only copied to
            // masterDB_old.bak in this method.
            string tempFilePath = Path.GetTempPath() + "mastersaveDBTmp.bak";

            string macAddress = "";
            try
            {
                // Takes the physical address of the first interface, in enumeration order, that is
                // neither loopback nor tunnel. PhysicalAddress.ToString gives the bytes as hex
                // digits without separators. If no interface qualifies, macAddress stays as
                // initialised.
                foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback ||
                        nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    {
                        continue;
                    }
                    macAddress = nic.GetPhysicalAddress().ToString();
                    break;
                }
            }
            catch (Exception)
            {
                // Fails before the progress bar exists, so there is nothing to close.
                dispProcErrorMessage(1);
                return;
            }

            _progress = new ProgressSetting();
            Window owner = System.Windows.Window.GetWindow(this);
            // From here on, every error path calls CloseProgressBar. MasterSaveCancel is the
            // cancel callback.
            _progress.ShowProgressBar(owner, SettingMessageResource.MNT_CTL_MNG_PROG_SAVE, new ProgressSetting.DelegateCanceled(this.MasterSaveCancel));
            StreamWriter sw = null;
            StreamReader sr = null;
            FileStream fs = null;
            int chkPeek = -1;
            string readMacAddress = string.Empty;

            try
            {
                // OpenOrCreate with ReadWrite creates a missing lock file as an empty file, which
                // the peek below reads as unclaimed.
                fs = new FileStream(exclusiveFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            catch (IOException ioe)
            {
                _progress.CloseProgressBar();
                uint hresult = (uint)ioe.HResult;
                // IOException HResults in 0x80070035-0x8007003C or 0x80070040-0x80070047 get the
                // COMMON_0016/COMMON_0014 message. Any other I/O error gets the generic one.
                if (0x80070035 <= hresult && hresult <= 0x8007003C
                    || 0x80070040 <= hresult && hresult <= 0x80070047)
                {
                    dispProcErrorMessageAny(Properties.Resources.COMMON_0016, Properties.Resources.COMMON_0014, 1);
                }
                else
                {
                    dispProcErrorMessage(1);
                }
                return;
            }
            catch (Exception)
            {
                _progress.CloseProgressBar();
                dispProcErrorMessage(1);
                return;
            }
            try
            {
                sr = new StreamReader(fs);
            }
            catch (Exception)
            {
                _progress.CloseProgressBar();
                fs.Close();
                fs.Dispose();
                fs = null;
                dispProcErrorMessage(1);
                return;
            }
            try
            {
                // Peek returns -1 for an empty file. chkPeek then also decides whether this
                // machine writes its MAC below.
                chkPeek = sr.Peek();
                if (chkPeek != -1)
                {
                    readMacAddress = sr.ReadLine();
                    // The first line names the machine holding the save. A matching MAC means this
                    // machine already holds the claim, so it goes on without rewriting the file.
                    if (macAddress != readMacAddress)
                    {
                        DateTime lastUpdDt = System.IO.File.GetLastWriteTime(exclusiveFilePath);
                        TimeSpan ts = DateTime.Now.Subtract(lastUpdDt);
                        // A foreign claim is honoured for one hour from the file's last write,
                        // with both times in local time. If the file was written 30 minutes ago,
                        // TotalHours is 0.5 and the save is refused with COMMON_0015. If it was
                        // written 90 minutes ago, TotalHours is 1.5 and the file is deleted,
                        // recreated empty and taken over.
                        if (ts.TotalHours >= 1)
                        {
                            try
                            {
                                // Both streams are closed before File.Delete so the open handle
                                // does not block the delete. chkPeek is reset to -1 so the new
                                // file receives this machine's MAC.
                                sr.Close();
                                sr.Dispose();
                                sr = null;
                                fs.Close();
                                fs.Dispose();
                                fs = null;
                                File.Delete(exclusiveFilePath);
                                fs = new FileStream(exclusiveFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                                sr = new StreamReader(fs);
                                chkPeek = -1;
                            }
                            catch (Exception)
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                _progress.CloseProgressBar();
                                dispProcErrorMessage(1);
                                return;
                            }
                        }
                        else
                        {
                            _progress.CloseProgressBar();
                            sr.Close();
                            sr.Dispose();
                            sr = null;
                            fs.Close();
                            fs.Dispose();
                            fs = null;
                            dispProcErrorMessageAny(Properties.Resources.COMMON_0015, Properties.Resources.COMMON_0014, 1);
                            return;
                        }
                    }
                }
            }
            catch (Exception)
            {
                _progress.CloseProgressBar();
                sr.Close();
                sr.Dispose();
                sr = null;
                fs.Close();
                fs.Dispose();
                fs = null;
                dispProcErrorMessage(1);
                return;
            }
            // Reached for an empty lock file or a taken-over stale one. The MAC written here
            // becomes the new claim.
            if (chkPeek == -1)
            {
                try
                {
                    // The writer shares fs with the reader. The stream is empty, so the line lands
                    // at its start.
                    sw = new StreamWriter(fs);
                }
                catch (Exception)
                {
                    _progress.CloseProgressBar();
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    dispProcErrorMessage(1);
                    return;
                }
                try
                {
                    sw.WriteLine(macAddress);
                }
                catch (Exception)
                {
                    _progress.CloseProgressBar();
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                    dispProcErrorMessage(1);
                    return;
                }

                // Closing the writer flushes the MAC and also closes fs. Closing an already closed
                // stream below does nothing.
                sw.Close();
                sw.Dispose();
                sw = null;
            }
            // The lock file is closed once claimed. The claim lives on in its content, not in an
            // open handle, so other machines see it only by reading the MAC.
            sr.Close();
            sr.Dispose();
            sr = null;
            fs.Close();
            fs.Dispose();
            fs = null;

            // Keeps one generation of the previous save. File.Copy does not overwrite, so an
            // existing masterDB_old.bak is deleted first. With no masterDB.bak yet, the step is
            // skipped.
            if (File.Exists(saveFilePath))
            {
                if (File.Exists(bkSaveFilePath))
                {
                    try
                    {
                        File.Delete(bkSaveFilePath);
                    }
                    catch (Exception)
                    {
                        _progress.CloseProgressBar();
                        dispProcErrorMessage(1);
                        return;
                    }
                }
                try
                {
                    File.Copy(saveFilePath, bkSaveFilePath);
                }
                catch (Exception)
                {
                    _progress.CloseProgressBar();
                    dispProcErrorMessage(1);
                    return;
                }
            }
            #endregion


            //マスタ保存プログレスの生成します
            using (this._wpd = new WorkProgressDialog())
            //プログレスバーの処理完了時に処理するメソッドを設定
            {
                //こaaprocマスタ保存
                this.Cursor = Cursors.Wait;
                // Progress and completion handlers are attached before RunWork, so no event fires
                // before they are in place.
                this._wpd.ProgressChanged += new ProgressChangedEventHandler(_wpd_ProgressChangedSave);
                this._wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_wpd_RunWorkerCompleted);
                // The same temp path goes to _maintenance and to _check, which sets up the save
                // work on _wpd.
                this._maintenance.SetSaveFilePath(tempFilePath);
                this._check.SaveMasterDBData(tempFilePath, this._wpd);
                //処理モードを設定します。
                this.task_mode = 1;

                // Waits for the database semaphore shared with CalReboot before the window is
                // disabled and the work starts. It is not released within this method.
                await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

                //各コントロールを使用不可に設定する。
                Window.GetWindow(this).IsHitTestVisible = false;
                // While this flag is set, DBSyncCheckTimer_Tick skips syncing, both before and
                // during its restart retries.
                _masterSaving = true;

                //WorkProgressDialog の RunWork メソッドの呼び出し
                this._wpd.RunWork();
            }
            // The using block has already disposed _wpd by the time RunWork returns and the cursor
            // is reset.
            this.Cursor = Cursors.Arrow;
        }
    }
}
