/*
 * Keeps the master window's timed and background-completion work in one place: an idle logoff
 * driven by cursor movement, a periodic CAL server check, the queuing of tab reboot actions before
 * a restart, and the follow-up after a master save or load worker finishes. The logoff tick
 * compares the cursor with `_prevMousePoint` and `_prevDateTime`, and closes this window with
 * `DialogResult` true once the countdown reaches zero. The CAL tick pauses its `System.Threading`
 * timer under `_calTimerLock`, then either reschedules it or waits on `CalReboot`.
 * `RestartProgressStart` fills `_rebootList` with deferred actions and passes control to
 * `RestartProgress`. `_wpd_RunWorkerCompleted` sets `_progressCompleted` and then calls
 * `_wpd_RunWorkerCompletedLoad`, which reads that flag to decide whether to reboot.
 */
using MahApps.Metro.Controls;
using Dragablz;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.Setting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// MasterWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MasterWindow : MetroWindow
    {
        #region auto logoff

        /// <summary>
        /// The timer is stopped at entry and restarted at the end, so a slow tick cannot overlap
        /// the next one. Idle time is measured from `_prevDateTime`, which moves forward only when
        /// the cursor position changes. Nothing else is read here, so idle is judged only by the
        /// pointer.
        /// </summary>
        private void AutoLogoffTimer_Tick(object sender, EventArgs e)
        {
            _autoLogoffTimer.Stop();

            // `System.Windows.Forms.Cursor.Position` is in screen coordinates, so movement
            // anywhere on the desktop counts as activity, even outside this window.
            var pos = System.Windows.Forms.Cursor.Position;

            if (pos.X == this._prevMousePoint.X && pos.Y == this._prevMousePoint.Y)
            {
                // The countdown phase starts once less than one minute remains. Example:
                // AutoLogoff 10 and 9.5 idle minutes gives 10 - 9.5 = 0.5 < 1, so the countdown
                // starts. With 8 idle minutes the result is 2, so the tick only restarts the
                // timer.
                if (((RegistryAssistant.Instance.AutoLogoff -
                      (DateTime.Now - this._prevDateTime).TotalMinutes) < 1))
                {
                    // `cnt` is the remaining whole seconds, truncated by the int cast. Example:
                    // AutoLogoff 10 is 600 s; with 570.4 idle seconds this gives 29.6, which
                    // becomes 29.
                    int cnt = (int)(RegistryAssistant.Instance.AutoLogoff * 60 -
                                    (DateTime.Now - this._prevDateTime).TotalSeconds);

                    // The countdown window is created once per idle stretch. Later ticks reuse it
                    // and only rewrite its text.
                    if (this._autoLogoffWindow == null)
                    {
                        this._autoLogoffWindow = new AutoLogoffWindow();
                        // Making this window the owner keeps the countdown above it and ties the
                        // countdown's lifetime to it.
                        this._autoLogoffWindow.Owner = this;
                        this._autoLogoffWindow.Show();
                    }

                    // A late tick can give zero or a negative count; both take the logoff branch
                    // instead of showing a non-positive number.
                    if (cnt > 0)
                    {
                        this._autoLogoffWindow.AutoLogoffCountText.Text = string.Format(
                                                                              Properties.Resources.AUTO_LOGOFF_WINDOW_0001, cnt.ToString());
                    }
                    else
                    {
                        // The flag is set before `Close`, so it already holds when this window's
                        // closing handlers run. `DialogResult` true is the value returned to
                        // whoever opened this window modally.
                        this._frmClosingFlg = true;
                        this.DialogResult = true;
                        this.Close();

                        // Returning here skips the restart at the end, so no further logoff ticks
                        // follow the close.
                        return;
                    }
                }
            }
            else
            {
                if (this._autoLogoffWindow != null)
                {
                    // On movement, the countdown window is force-closed and the reference is
                    // cleared, so the next countdown builds a fresh window.
                    this._autoLogoffWindow.ForcedClose();
                    this._autoLogoffWindow = null;
                }

                // The new position and the current time become the baseline, so idle time counts
                // from this movement.
                this._prevMousePoint = pos;
                this._prevDateTime = DateTime.Now;
            }

            // The timer is restarted on every path except logoff.
            this._autoLogoffTimer.Start();
        }

        #endregion

        #region CAL

        /// <summary>
        /// The single-object signature matches `TimerCallback`, so this runs on a thread-pool
        /// thread, not the UI thread. The lock serialises it with any other code taking
        /// `_calTimerLock`. The null check ends the tick if the timer field was cleared while this
        /// tick waited for the lock.
        /// </summary>
        private void CalTimer_Tick(object sender)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.INF2, "Start");

            lock (this._calTimerLock)
            {
                if (this._calTimer == null)
                    return;

                // Due time and period are both set to Infinite, which pauses the timer. This keeps
                // a second callback from starting while the server call, with its retries, is
                // still running.
                this._calTimer.Change(Timeout.Infinite, Timeout.Infinite);

                // The retry count comes from the CAL manager's `RetryCount` value. The result is
                // nullable, so a null status is possible and is treated like any non-OK status
                // below.
                HttpStatusCode? calHttpStatusCode =
                    this.ConnectionCalServer(ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"),
                                             false, true, true);

                // Only `OK` reschedules the check, with the due time and period both set to
                // `CheckInterval` seconds. Example: `CheckInterval` 60 gives 60000 ms for both.
                if (calHttpStatusCode == HttpStatusCode.OK)
                {
                    // The null-conditional call avoids a throw if the field is null at this point.
                    this._calTimer?.Change(ConcurrentAccessLicenseManager.Instance.GetValue("CheckInterval") * 1000,
                                           ConcurrentAccessLicenseManager.Instance.GetValue("CheckInterval") * 1000);
                }
                else
                {
                    // `Wait` blocks this pool thread, still inside the lock, until `CalReboot`'s
                    // task ends. The timer stays paused on this path.
                    CalReboot().Wait();
                }
            }
        }

        /// <summary>
        /// This builds deferred actions and runs none of them. They run only when `RestartProgress`
        /// consumes `_rebootList`. The whole body is skipped while `RestartProgress._progress` is
        /// non-null, so a second call during a running restart does nothing.
        /// </summary>
        public void RestartProgressStart(string title, string msg)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.INF3, "Start : " + title + ", " + msg);

            if (this.RestartProgress._progress == null)
            {
                // Clearing the list keeps actions from an earlier restart from running again.
                this._rebootList.Clear();
                // `removeList` is shared by the closures below. The live-tab actions fill it and
                // the final action empties it, so the final action is appended last.
                Dictionary<TabablzControl, List<LiveTabItem>> removeList =
                    new Dictionary<TabablzControl, List<LiveTabItem>>();
                // Every base window is expected to be either a `MasterWindow` or a `ChildWindow`.
                // The cast in the else arm throws `InvalidCastException` for any other window
                // type.
                foreach (Window window in WindowStateAssistant.GetBaseWindows())
                {
                    TabablzControl tabablz = window.GetType() == typeof(MasterWindow)
                                                 ? ((MasterWindow)window).Tab_Dragablez
                                                 : ((ChildWindow)window).Tab_Dragablez;

                    // Headers come in visual order, so each window's actions are queued in the
                    // order its tabs are shown.
                    foreach (DragablzItem header in tabablz.GetOrderedHeaders())
                    {
                        // Tabs whose content is not an `AsmTabItem` queue nothing.
                        AsmTabItem item = header.Content as AsmTabItem;

                        if (item == null)
                        {
                            continue;
                        }

                        // Each tab is tested separately for both types, and each matching type
                        // queues its own action.
                        OperationTabItem ope = item as OperationTabItem;
                        if (ope != null)
                        {
                            // `ope` is declared inside the loop, so each closure captures its own
                            // tab. The action reboots the child control, then polls every 300 ms
                            // until the live IP is created. It stops early if the tab is no longer
                            // shown; there is no other time limit.
                            this._rebootList.Add(() =>
                            {
                                ope.OperationTabItemContent.RebootChildControl();
                                while (!ope.OperationTabItemContent.IsLiveIpCreated)
                                {
                                    APLog.Print("ASM300", APLog.LogLevel.INF3,
                                                "MasterWindow.RestartProgressStart() Wait LiveIP(OperationTab) create");

                                    // The sleep blocks whichever thread runs the action, for as
                                    // long as the wait lasts.
                                    Thread.Sleep(300);

                                    if (!ope.OperationTabItemContent.IsShown)
                                    {
                                        APLog.Print("ASM300", APLog.LogLevel.INF3,
                                                    "MasterWindow.RestartProgressStart() Ope Tab closed.");
                                        break;
                                    }
                                }
                            });
                        }

                        LiveTabItem live = item as LiveTabItem;
                        if (live != null)
                        {
                            // A live tab is rebooted only if `CheckMaxMonitor` passes. Otherwise
                            // the tab is recorded under its own `TabablzControl` for later
                            // removal. `tabablz` is declared per window, so each closure records
                            // against the right control.
                            this._rebootList.Add(() =>
                            {
                                if (live.LiveTabItemContent.CheckMaxMonitor())
                                {
                                    live.LiveTabItemContent.RebootChildControl();
                                    // The wait loop works like the operation-tab one: 300 ms polls
                                    // that stop once the IP exists or the tab is no longer shown.
                                    while (!live.LiveTabItemContent.IsLiveIpCreated)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.INF3,
                                                      "Wait LiveIP(LiveTab) create");

                                        Thread.Sleep(300);

                                        if (!live.LiveTabItemContent.IsShown)
                                        {
                                            APLog.Print("ASM300", APLog.LogLevel.INF3,
                                                        "MasterWindow.RestartProgressStart() Live Tab closed.");
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    APLog.Print("ASM300", APLog.LogLevel.INF3,
                                                "MasterWindow.RestartProgressStart() Live Tab unuseable.");
                                    // The first unusable tab of a control creates that control's
                                    // list; later ones are appended to it.
                                    if (!removeList.ContainsKey(tabablz))
                                    {
                                        removeList.Add(tabablz, new List<LiveTabItem>());
                                    }

                                    removeList[tabablz].Add(live);
                                }
                            });
                        }
                    }
                }

                // The final action posts removal to the `Dispatcher` because tabs and windows
                // belong to the UI thread. `BeginInvoke` does not wait, so this action returns
                // before the removal actually runs.
                this._rebootList.Add(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        APLog.Print("ASM300", APLog.LogLevel.INF3,
                                    "MasterWindow.RestartProgressStart() Unuseable Live Tab remove start.");
                        try
                        {
                            foreach (KeyValuePair<TabablzControl, List<LiveTabItem>> kvp in removeList)
                            {
                                foreach (LiveTabItem item in kvp.Value)
                                {
                                    // Each tab runs its closing logic with false before it is
                                    // removed from its control. A control left with no items has
                                    // its window closed. Example: a child window whose only live
                                    // tab is unusable ends up with `Items.Count` 0, so that window
                                    // closes. The same applies to the master window's control.
                                    item.ExecTabClosing(false);
                                    kvp.Key.Items.Remove(item);
                                }

                                if (kvp.Key.Items.Count == 0)
                                {
                                    Window.GetWindow(kvp.Key).Close();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            APLog.Print("ASM300", APLog.LogLevel.INF3,
                                        "MasterWindow.RestartProgressStart() Error : " + ex);
                        }
                    }));
                });

                // `title` and `msg` go to `RestartProgress`, which starts the restart progress
                // from here.
                this.RestartProgress.RunWorkerStart(title, msg);
            }
        }

        #endregion CAL

        #region 再起動完了～メンテナンス

        /// <summary>
        /// DBマスタ処理が正常終了した後の処理
        /// </summary>
        /// <param name="sender">BackgroundWorkerインスタンス</param>
        /// <param name="e">RunWorkerCompletedEventArgsインスタンス</param>
        private void _wpd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handles completion for both master save and master load. `_check.Result` 0 means
            // success, 12 shows the OK text with a warning icon, and any other value maps to a
            // specific message.
            APLog.PrintEx("ASM300", APLog.LogLevel.INF3, " _wpd_RunWorkerCompleted");

            bool dispErrFlg = false;

            // For any non-zero result the service-manager reboot is tried up to five times, with a
            // 1 s pause after each failure, stopping at the first success. After five failures the
            // code continues anyway, and `CheckRestartASMServiceManager` runs either way.
            if (_check.Result != 0)
            {
                // 処理失敗の場合にASMServiceManager再起動
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.ASMServiceManagerReboot();
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    break;
                }

                _check.CheckRestartASMServiceManager();
            }

            // `_progressCompleted` starts as false here. Only the load branch and result 12 set it
            // to true, and `_wpd_RunWorkerCompletedLoad` reboots the application only when it is
            // true.
            _progressCompleted = false;
            _progress.CloseProgressBar();

            // A cancelled run skips all result handling and the Load step. The semaphore release
            // and hit-test re-enable at the end still run.
            if (!e.Cancelled)
            {
                string constCsvFilePath;
                string filePath;
                string backupfilePath;
                string tempfilePath;
                string exclFilePath;
                string tempFn;

                if (_check.Result == 0)
                {
                    // `task_mode` 1 is the save path and 2 is the load path. Any other mode with
                    // result 0 does nothing in this block.
                    if (task_mode == 1)
                    {
                        //MasterSaveでの処理

                        _progressCompleted = false;
                        constCsvFilePath = ConstantManager.Instance.GetAsString("CSVFilePath");

                        // The paths are built by plain concatenation, so the `CSVFilePath` setting
                        // must end with a directory separator. `Path.GetTempPath` already ends
                        // with one.
                        filePath = constCsvFilePath + "masterDB.bak";
                        backupfilePath = constCsvFilePath + "masterDB.tmp";
                        exclFilePath = constCsvFilePath + "exclusion.dat";
                        tempFn = Path.GetTempPath() + "mastersaveDBTmp.bak";

                        try
                        {
                            if (File.Exists(backupfilePath))
                            {
                                File.Delete(backupfilePath);
                            }

                            // The replace takes two steps. The temp dump moves into the CSV folder
                            // as `masterDB.tmp`, then the old `masterDB.bak` is deleted and the
                            // `.tmp` file renamed over it. Each target is deleted first because
                            // `File.Move` throws when the destination exists. If the first move
                            // fails, the existing `.bak` is left untouched.
                            File.Move(tempFn, backupfilePath);

                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }

                            File.Move(backupfilePath, filePath);
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the move logs an error, shows error dialog 1 and sets
                            // `dispErrFlg`, which blocks every later save step and the success
                            // message.
                            APLog.PrintEx("ASM300", APLog.LogLevel.INF3, " _wpd_RunWorkerCompleted:1" + ex.ToString());
                            dispProcErrorMessage(1);
                            dispErrFlg = true;
                        }

                        if (!dispErrFlg)
                        {
                            // A missing exclusion file is also treated as an error (the else
                            // branch below), so a save without it ends with error dialog 1.
                            if (File.Exists(exclFilePath))
                            {

                                //除外リストファイルの自機のMacAdrと一致した場合、削除する
                                StreamReader sr = null;
                                string mc1 = string.Empty;
                                string mc2 = string.Empty;

                                try
                                {
                                    // `mc1` is taken from the first interface in enumeration order
                                    // that is neither loopback nor tunnel. Operational status is
                                    // not checked, and if no interface qualifies `mc1` stays
                                    // empty.
                                    foreach (NetworkInterface nwkIf in NetworkInterface.GetAllNetworkInterfaces())
                                    {
                                        if (nwkIf.NetworkInterfaceType != NetworkInterfaceType.Loopback && nwkIf.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                                        {
                                            // `PhysicalAddress.ToString` gives uppercase hex
                                            // digits with no separators, so the exclusion file
                                            // must use that same form to match.
                                            mc1 = nwkIf.GetPhysicalAddress().ToString();
                                            break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    APLog.PrintEx("ASM300", APLog.LogLevel.INF3, " _wpd_RunWorkerCompleted:2" + ex.ToString());
                                    dispProcErrorMessage(1);
                                    dispErrFlg = true;
                                }

                                if (!dispErrFlg)
                                {
                                    try
                                    {
                                        sr = new StreamReader(exclFilePath);
                                        // Only the first line is read. On an empty file `ReadLine`
                                        // returns null, the comparison below is false, and the
                                        // file is kept. The finally block closes the reader on
                                        // both paths.
                                        mc2 = sr.ReadLine();
                                    }
                                    catch (Exception ex)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.INF3, " _wpd_RunWorkerCompleted:3" + ex.ToString());
                                        dispProcErrorMessage(1);
                                        dispErrFlg = true;
                                    }
                                    finally
                                    {
                                        if (sr != null)
                                        {
                                            sr.Close();
                                            sr.Dispose();
                                            sr = null;
                                        }
                                    }

                                    if (!dispErrFlg)
                                    {
                                        try
                                        {
                                            // The comparison is exact and case-sensitive. On a
                                            // match the exclusion file is deleted; on a mismatch
                                            // it stays and no error is raised.
                                            if (mc1.Equals(mc2))
                                            {
                                                File.Delete(exclFilePath);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            APLog.PrintEx("ASM300", APLog.LogLevel.INF3, " _wpd_RunWorkerCompleted:4" + ex.ToString());
                                            dispProcErrorMessage(1);
                                            dispErrFlg = true;
                                        }
                                    }

                                }

                            }
                            else
                            {
                                APLog.PrintEx("ASM300", APLog.LogLevel.INF3,
                                        " _wpd_RunWorkerCompleted:File Not Exits:" + exclFilePath);
                                dispProcErrorMessage(1);
                                dispErrFlg = true;
                            }
                        }

                        if (!dispErrFlg)
                        {
                            // The success path clears the unsync flag, refreshes the maintenance
                            // tab and logs the save before showing the OK message.
                            _dbUnsyncFlg = false;
                            // メンテナンス画面がOpen中の場合に同期異常の発生時にメンテナンスタブのスタイルを異常状態に変更し
                            // 回復時にメンテナンス画面の項目を更新する
                            foreach (object item in Tab_Dragablez.Items)
                            {
                                // Tabs are matched by the exact type name `SettingTabItem`, and
                                // only this window's own `Tab_Dragablez` is searched. The loop
                                // stops at the first match.
                                if (item.GetType().Name == "SettingTabItem")
                                {
                                    ((SettingTabItem)item).SettingContent.MaintenanceTabItem.Style =
                                        ((SettingTabItem)item).SettingContent.SystemTabItem.Style;

                                    MaintenanceSettingPart maintenanceSettingPart =
                                        ((SettingTabItem)item).SettingContent._MaintenanceSettingPart;
                                    if (maintenanceSettingPart != null)
                                    {
                                        maintenanceSettingPart.SettingUpdateCheck();
                                    }
                                    break;
                                }
                            }

                            // This log call is made once, without the retry loop the load path
                            // uses.
                            ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_SAVE", 0, 0, 0);

                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_MSG_TEXT_RESULT_OK,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                                           MessageBoxButton.OK,
                                                           MessageBoxImage.Information, MessageBoxResult.OK,
                                                           MessageBoxOptions.None);

                            _dbsyncErr = false;

                            int t_index = Tab_Dragablez.SelectedIndex;
                            // Setting `SelectedIndex` to -1 and back makes the control register a
                            // selection change, even though the same tab ends up selected.
                            Tab_Dragablez.SelectedIndex = -1;
                            Tab_Dragablez.SelectedIndex = t_index;

                        }

                    }
                    else if (task_mode == 2)
                    {
                        // MasterLoadでの処理
                        if (_check.ErrorDataList == null || _check.ErrorDataList.Count == 0)
                        {
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_MSG_TEXT_RESULT_OK,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                                           MessageBoxButton.OK,
                                                           MessageBoxImage.Information, MessageBoxResult.OK,
                                                           MessageBoxOptions.None);
                        }
                        else
                        {
                            // The error entries are appended after a newline, each followed by a
                            // comma. Example: a list ["A","B"] gives header + "\nA,B,". The
                            // caption and information icon match the success message.
                            string msg = Properties.SettingMessageResource.BACKUP_LOAD_ERROR_0001;
                            msg += "\n";
                            foreach (string errerr in _check.ErrorDataList)
                            {
                                msg = msg + errerr + ",";
                            }

                            System.Windows.MessageBox.Show(msg,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                                           MessageBoxButton.OK,
                                                           MessageBoxImage.Information, MessageBoxResult.OK,
                                                           MessageBoxOptions.None);
                        }

                        // The load path sets `_progressCompleted` true whether or not errors were
                        // listed, so the Load step reboots afterwards.
                        _progressCompleted = true;
                        tempfilePath = Path.GetTempPath() + "masterloadDBTmp.bak";

                        if (File.Exists(tempfilePath))
                        {
                            // The temporary load dump in the temp folder is removed when present.
                            File.Delete(tempfilePath);
                        }

                        // The load log entry is tried up to five times, 1 s apart. If every
                        // attempt fails, the code continues without any message.
                        for (int i = 0; i < 5; i++)
                        {
                            try
                            {
                                ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_MASTER_LOAD", 0, 0, 0);
                            }
                            catch (Exception)
                            {
                                Thread.Sleep(1000);
                                continue;
                            }

                            break;
                        }
                    }
                }
                else if (_check.Result == 12)
                {
                    // Result 12 shows the OK text with a warning icon and also sets
                    // `_progressCompleted`, so a reboot follows as on the load path.
                    System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_MSG_TEXT_RESULT_OK,
                                                   Properties.SettingMessageResource.MNT_MSG_CAPTION_RESULT_OK,
                                                   MessageBoxButton.OK,
                                                   MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                    _progressCompleted = true;
                }
                else
                {
                    // The remaining results each map to their own message. Values with no case
                    // here, such as 7, 8 or 13, show nothing but still reconnect below.
                    switch (_check.Result)
                    {
                        case 1:
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_MSG_TEXT_RESULT_NG,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_RESULT_NG,
                                                           MessageBoxButton.OK,
                                                           MessageBoxImage.Warning, MessageBoxResult.OK,
                                                           MessageBoxOptions.None);
                            break;

                        case 2:
                            System.Windows.MessageBox.Show(
                                Properties.SettingMessageResource.MNT_CTL_RESULT_SERVICE_STOP_NG,
                                Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK,
                                MessageBoxImage.Warning, MessageBoxResult.OK,
                                MessageBoxOptions.None);
                            break;

                        case 3:
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_CTL_RESULT_SERVICE_START_NG,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                                           MessageBoxButton.OK, MessageBoxImage.Warning,
                                                           MessageBoxResult.OK, MessageBoxOptions.None);
                            break;

                        case 4:
                            System.Windows.MessageBox.Show(
                                Properties.SettingMessageResource.MNT_CTL_RESULT_LOG_IMPORT_NG,
                                Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK,
                                MessageBoxImage.Warning, MessageBoxResult.OK,
                                MessageBoxOptions.None);
                            break;

                        case 5:
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_CTL_RESULT_REGISTRY_NG,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                                           MessageBoxButton.OK, MessageBoxImage.Warning,
                                                           MessageBoxResult.OK, MessageBoxOptions.None);
                            break;

                        case 6:
                            System.Windows.MessageBox.Show(Properties.SettingMessageResource.MNT_CTL_RESULT_VERSION_NG,
                                                           Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA,
                                                           MessageBoxButton.OK, MessageBoxImage.Warning,
                                                           MessageBoxResult.OK, MessageBoxOptions.None);
                            break;

                        case 9:
                            // For `Lineup` 300 or 290 the lineup message is shown. Any other value
                            // throws an `Exception` out of this handler.
                            if ((int)ConstantManager.Lineup == 300)
                            {
                                System.Windows.MessageBox.Show(
                                    Properties.SettingMessageResource.MNT_CTL_RESULT_LINEUP_NG,
                                    Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK,
                                    MessageBoxImage.Warning, MessageBoxResult.OK,
                                    MessageBoxOptions.None);
                            }
                            else if ((int)ConstantManager.Lineup == 290)
                            {
                                System.Windows.MessageBox.Show(
                                    Properties.SettingMessageResource.MNT_CTL_RESULT_LINEUP_NG,
                                    Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK,
                                    MessageBoxImage.Warning, MessageBoxResult.OK,
                                    MessageBoxOptions.None);
                            }
                            else
                            {
                                throw new Exception("MaintenanceInnerSaveLord._wpd_RunWorkerCompleted ★ラインナップ異常");
                            }
                            break;

                        case 10:
                            System.Windows.MessageBox.Show(
                                Properties.SettingMessageResource.MNT_CTL_RESULT_DEVICE_NUMBER_NG,
                                Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK,
                                MessageBoxImage.Warning, MessageBoxResult.OK,
                                MessageBoxOptions.None);
                            break;

                        case 11:
                            System.Windows.MessageBox.Show(
                                Properties.SettingMessageResource.MNT_CTL_RESULT_SQLSERVER_VERSION_NG,
                                Properties.SettingMessageResource.MNT_MSG_CAPTION_SETTING_DATA, MessageBoxButton.OK,
                                MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                            break;
                    }

                    // 再度イベントリスナー接続
                    MasterWindow wnd = (MasterWindow)Application.Current.MainWindow;

                    wnd.EventConnect();
                    wnd.RemoteObjectConnect();

                    // All alarm dialogs are enabled again. The null-conditional skips this when
                    // there is no alarm control.
                    wnd.AlarmEventControl?.SetAllAlarmDialogIsEnabled(true);
                }

                // The Load step runs for every completion that was not cancelled, failures
                // included. On a failure `_progressCompleted` is false, so it shows the list and
                // may restart the sync timer, but does not reboot.
                _wpd_RunWorkerCompletedLoad();
            }

            // One count of the shared `SemaphoreDataBaseAccess` is released, and hit testing on
            // the hosting window is turned back on. Both happen on the cancelled path and the
            // completed path.
            NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            GetWindow(this).IsHitTestVisible = true;

            // MasterSaveでの処理
            if (task_mode == 1)
            {
                // `_masterSaving` is cleared only in save mode.
                _masterSaving = false;
            }
        }

        /// <summary>
        /// DBマスタ処理が正常終了した後の処理(Load:再起動前)
        /// </summary>
        private void _wpd_RunWorkerCompletedLoad()
        {
            // The method builds `clist`, one line per deleted or changed item from `_maintenance`,
            // then shows it in a modal list window before deciding on a reboot.
            Cursor = Cursors.Arrow;

            string clist = string.Empty;

            #region ペイン削除チェックの一覧作成

            // Every target entry gives its own line, with no de-duplication.
            if (_maintenance.GetTargetList.Count > 0)
            {
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in _maintenance.GetTargetList)
                {
                    // 例）レコーダー,カタログ,カメラ,カタログ,グループ,マップ の削除
                    // 例）ログインアカウントの削除
                    string message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_CHG_TARGET;
                    message = ChangeDeleteMessage(message, recorderCamerainfo);

                    clist = clist + message + Environment.NewLine;
                }
            }

            if (_maintenance.OtherEquipmentList.Count > 0)
            {
                List<string> rList = new List<string>();
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in _maintenance.OtherEquipmentList)
                {
                    // Lines are de-duplicated by `recorderId`, so one recorder gives one line
                    // however many cameras it has. A `recorderName` of "--" selects the camera
                    // message instead of the recorder message.
                    if (!rList.Contains(recorderCamerainfo.recorderId))
                    {
                        rList.Add(recorderCamerainfo.recorderId);

                        // 例）カメラ,カタログ の削除
                        // 例）レコーダー,カタログ の削除
                        string message = string.Empty;

                        if (recorderCamerainfo.recorderName == "--")
                        {
                            message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_CAMERA;
                        }
                        else
                        {
                            message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_RECORDER;
                        }
                        message = ChangeDeleteMessage(message, recorderCamerainfo);

                        clist = clist + message + Environment.NewLine;
                    }
                }
            }

            if (_maintenance.OtherEquipmentGroupList.Count > 0)
            {
                List<string> gList = new List<string>();
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in _maintenance.OtherEquipmentGroupList)
                {
                    if (!gList.Contains(recorderCamerainfo.groupName + recorderCamerainfo.recorderId))
                    {
                        // The de-duplication key is the group name joined to the recorder id.
                        // Example: group "G1" with recorder "R1" gives "G1R1", so each group and
                        // recorder pair gives one line.
                        gList.Add(recorderCamerainfo.groupName + recorderCamerainfo.recorderId);
                        string message = string.Empty;
                        if (recorderCamerainfo.recorderName == "--")
                        {
                            // 例）グループ の削除
                            message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_GROUP;
                        }
                        else
                        {
                            // 例）グループ,カメラ,カタログ の削除
                            message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_GROUP_REC;
                        }

                        message = ChangeDeleteMessage(message, recorderCamerainfo);
                        clist = clist + message + Environment.NewLine;
                    }
                }
            }

            if (_maintenance.OtherEquipmentMapList.Count > 0)
            {
                List<string> mList = new List<string>();
                foreach (SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo in _maintenance.OtherEquipmentMapList)
                {
                    if (!mList.Contains(recorderCamerainfo.mapName + recorderCamerainfo.recorderId))
                    {
                        // Maps are de-duplicated the same way, keyed on the map name plus the
                        // recorder id.
                        mList.Add(recorderCamerainfo.mapName + recorderCamerainfo.recorderId);
                        string message = string.Empty;

                        if (recorderCamerainfo.recorderName == "--")
                        {
                            // 例）マップ の削除
                            message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_MAP;
                        }
                        else
                        {
                            // 例）マップ,カメラ,カタログ の削除
                            message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_DEL_MAP_REC;
                        }
                        message = ChangeDeleteMessage(message, recorderCamerainfo);
                        clist = clist + message + Environment.NewLine;
                    }
                }
            }

            if (_maintenance.EquipmentLoginIdDisableFlag)
            {
                // 例）ログインID(administrator)が削除されているため、無効に変更
                string message = Properties.SettingMessageResource.MNT_CTL_DELETE_LIST_CHG_LOGINID;
                // A new, empty `RecorderCameraInfo` is passed, so only `@UUUU` gets a real value,
                // from `EquipmentLoginId`.
                message = ChangeDeleteMessage(message, new SqlApplyOldDatabaseSetting.RecorderCameraInfo());
                clist = clist + message + Environment.NewLine;
            }

            #endregion

            // 例）レコーダー,カタログ,カメラ,カタログ,グループ,マップ の削除
            // 例）ログインアカウントの削除
            // 例）ログインID(administrator)が削除されているため、無効に変更
            // 例）カメラ,カタログ の削除
            // 例）レコーダー,カタログ の削除
            // 例）グループ の削除
            // 例）グループ,カメラ,カタログ の削除
            // 例）マップ の削除
            // 例）マップ,カメラ,カタログ の削除

            if (!string.IsNullOrEmpty(clist))
            {
                //一覧を表示する
                System.Windows.Window window = new MaintenanceDeleteListWindow(clist);
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // `ShowDialog` blocks until the list window closes, so any reboot below waits
                // until the user dismisses it.
                window.ShowDialog();
            }

            if (_progressCompleted)
            {
                // When the main registered key's `Category` is 5, the CAL server is contacted
                // before rebooting. The null-conditional skips this if `App.MasterWindow` is null.
                if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 5)
                {
                    App.MasterWindow?.ConnectionCalServer(
                        ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true,
                        false, true);
                }
                
                // `RebootMe` runs only when `_progressCompleted` is true, which happens after a
                // load or result 12.
                ExceptionManager.RebootMe();
            }
            else if (ConstantManager.Instance.GetAsInt("HSMode") == 1)
            {
                // Without a reboot, the database sync check timer is restarted only when `HSMode`
                // is 1.
                dbSyncCheckTimerStartStop();
            }
        }

        #endregion 再起動完了～メンテナンス

        #region share

        /// <summary>
        /// 引数置き換え
        /// タグ置き換え
        /// 　カメラ・レコーダー
        /// XXXX カメラ名
        /// YYYY カメラカタログ名
        /// AAAA レコーダー名
        /// BBBB レコーダーカタログ名
        ///
        /// 　グループ
        /// GGGG グループ名
        ///
        /// 　マップ
        /// MMMM マップ名
        ///
        /// 　ログインID
        /// UUUU ログインID
        /// </summary>
        /// <param name="recorderCamerainfo"></param>
        /// <returns></returns>
        private string ChangeDeleteMessage(string message, SqlApplyOldDatabaseSetting.RecorderCameraInfo recorderCamerainfo)
        {
            // The placeholders are replaced in a chain, each with its "@" prefix and every
            // occurrence at once. Example: "@AAAA deleted" with `recorderName` "Rec1" gives "Rec1
            // deleted". A value that itself contains a later placeholder is replaced again by that
            // later step. `String.Replace` with a null new value removes the placeholder rather
            // than throwing.
            return
                message.Replace("@AAAA", recorderCamerainfo.recorderName)
                    .Replace("@BBBB", recorderCamerainfo.recorderCatalogName)
                    .Replace("@XXXX", recorderCamerainfo.cameraName)
                    .Replace("@YYYY", recorderCamerainfo.cameraCatalogName)
                    .Replace("@GGGG", recorderCamerainfo.groupName)
                    .Replace("@MMMM", recorderCamerainfo.mapName)
                    .Replace("@UUUU", _maintenance.EquipmentLoginId);
        }

        #endregion
    }
}
