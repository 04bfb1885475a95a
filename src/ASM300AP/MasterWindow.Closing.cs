/*
 * Shuts down the master window. MasterWindow_MClosing decides whether a close may go ahead: it
 * checks for unsaved notes and an open edit form, asks the user through one of two confirmation
 * dialogs, and in HS mode either saves the master database or records whether it is still unsaved.
 * MasterWindow_XClosing does the teardown: it stops the Cal timer, stops the external
 * applications, removes event handlers, closes the tabs, waits a bounded time for the live IP
 * entries, closes the child windows and disposes the memory map. EventConnect/EventDisconnect and
 * RemoteObjectConnect/RemoteObjectDisconnect are pairs that check the same conditions. The
 * decision to cancel travels only through e.Cancel, while the fields _dbUnsyncFlg, _dbsyncErr and
 * _masterSaving decide which dialog appears and how long saving blocks.
 */
using Dragablz;
using Lorvolin.Bus.Asx.FW;
using APLogLib = Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// マスターウィンドウクラス
    /// </summary>
    public partial class MasterWindow : MahApps.Metro.Controls.MetroWindow, System.Windows.Forms.IWin32Window
    {

        #region メンバ定義

        /// <summary>
        /// ASMExternalオブジェクト
        /// </summary>
        private AsmExternalRemoteObjectControl _asmExternalRemoteObjectControl;

        #endregion

        #region イベントハンドラ処理

        /// <summary>
        /// Window_Closingイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発信元</param>
        /// <param name="e">イベント引数</param>
        public void MasterWindow_MClosing(object sender, CancelEventArgs e)
        {
            // Set true only when the user picks Button1 (store the database) in the HS dialog; it
            // later decides whether masterSave runs or only the unsaved state is registered.
            Boolean rtn = false;
            // Holds the AutoExit constant; any value other than 0 skips both confirmation dialogs,
            // so the close goes ahead without asking and the end log is written.
            int syncDBEnabled = 0;
            try
            {
                // Any exception from the lookup leaves syncDBEnabled at 0, so a missing constant
                // means the confirmation dialogs are shown.
                syncDBEnabled = ConstantManager.Instance.GetAsInt("AutoExit");
            }
            catch (Exception)
            {
                // 定数取得失敗はパラメータファイルCopy漏れ
            }

            // With no operation item none of the checks, dialogs, logging or HS saving below run,
            // and e.Cancel keeps whatever value it arrived with.
            if (this.opeItem != null)
            {

                // 運用クラス Variable データ比較
                var o = this.opeItem.OperationTabItemContent;
                // A false result cancels the close and returns at once, before any dialog or HS
                // save; a null PosControl skips this check.
                if (o.PosControl != null && o.PosControl.CheckNoteUnsaved() == false)
                {
                    e.Cancel = true;
                    return;
                }

                // 指定物体整合性エディットフォームがcloseされていなければエラー
                if (o.PcMorRectEditControl != null && o.PcMorRectEditControl.IsVisible == true)
                {
                    // A true result cancels the window close and returns before CameraId is reset
                    // and before ReturnMainForm runs, so the edit form's state is left as it was.
                    if(o.PcMorRectEditControl.PcMorRectEditForm_Close(false) == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Reached only when the edit form accepted the close; the camera id is cleared
                    // before the form's properties are handed back to the operation screen.
                    o.PcMorRectEditControl.CameraId = 0;

                    //指定物体整合性エディットウィンドウのプロパティを運用画面に戻り値として戻す(詳しい説明はスパコメにて)
                    o.PcMorRectEditControl.ReturnMainForm();

                }

                // 報告書作成または検索結果帳簿ウィンドウが開かれていて、終了を許可する場合は、終了確認を行わない。
                if (o.ReportEntryForm != null || this.opeItem.OperationTabItemContent.ReportingWindow != null)
                {
                    // V2.6.0.2①-003_0023 強制終了判定
                    if (syncDBEnabled == 0 && !o._commonData._hsStopFlag && this.opeItem.OperationTabItemContent._commonData._frmClosingFlg != true)
                    {
                        // 終了確認
                        Window window = this;
                        // Cleared only after the HS dialog has been shown, so each close attempt
                        // shows at most one of the two dialogs.
                        bool exitConfirm = true;

                        // The three-button HS dialog replaces the plain OK/Cancel prompt only when
                        // HSMode equals 1 and the database is flagged unsynchronised or a sync
                        // error was recorded.
                        if (1 == ConstantManager.Instance.GetAsInt("HSMode"))
                        {
                            if (_dbUnsyncFlg == true || _dbsyncErr == true)
                            {
                                //HS
                                var hokanMsg = new ASMFreeMessageBox(Properties.SettingResource.USER_SETTING_PART_0014,
                                                                      Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE,                 // "アプリケーションメッセージ"
                                                                      Properties.SettingResource.USER_SETTING_PART_0015,			           // "データベースを保管する"
                                                                      Properties.SettingResource.USER_SETTING_PART_0016,                  // "データベースを保管しないで終了する"
                                                                     Properties.SettingResource.USER_SETTING_PART_0013,                   // "終了しない";
                                                                      MessageBoxImage.Question,
                                                                      ASMFreeMessageBox.FreeMessageBoxResult.Button3);
                                // Window_Loaded stays attached only while the dialog is open and
                                // is detached once ShowDialog returns, so the handler does not
                                // outlive the dialog.
                                hokanMsg.Loaded += this.Window_Loaded;
                                hokanMsg.Owner = window;
                                hokanMsg.DataContext = window.DataContext;

                                // The dialog size is multiplied by the view model's scale factors;
                                // for example, a width of 400 with ScaleX 1.5 becomes 600. If
                                // DataContext is not an AsmWindowViewModel, the default size is
                                // kept.
                                var vm = window.DataContext as AsmWindowViewModel;
                                if (vm != null)
                                {
                                    hokanMsg.Width *= vm.ScaleX;
                                    hokanMsg.Height *= vm.ScaleY;
                                }

                                hokanMsg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                                hokanMsg.ShowActivated = true;
                                // ShowDialog blocks this closing handler until the user chooses a
                                // button.
                                hokanMsg.ShowDialog();
                                // Button3 cancels the close. Button1 lets it go ahead and sets rtn
                                // so the database is saved below. Button2 lets it go ahead without
                                // saving, so the later HS step registers the unsaved state from
                                // _dbUnsyncFlg.
                                e.Cancel = (hokanMsg.Result == ASMFreeMessageBox.FreeMessageBoxResult.Button3);
                                rtn = (hokanMsg.Result == ASMFreeMessageBox.FreeMessageBoxResult.Button1);
                                hokanMsg.Loaded -= Window_Loaded;
                                hokanMsg = null;

                                exitConfirm = false;
                            }
                        }
                        if (exitConfirm)
                        {
                            //V2.6.0.2①-003_0023 終了確認
                            var cancelMsg = new ASMMessageBox(Properties.MainAPResource.MF_MSG_EXIT,                       // "アプリケーションを終了しますか？"
                                                              Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE,        // "アプリケーションメッセージ"
                                                              MessageBoxButton.OKCancel,
                                                              MessageBoxImage.Question,
                                                              MessageBoxResult.Cancel);
                            // Same set-up as the HS dialog: temporary Loaded handler, owner,
                            // shared DataContext, scaling by the view model and centring on this
                            // window.
                            cancelMsg.Loaded += Window_Loaded;
                            cancelMsg.Owner = window;
                            cancelMsg.DataContext = window.DataContext;

                            var _vm = window.DataContext as AsmWindowViewModel;
                            if (_vm != null)
                            {
                                cancelMsg.Width *= _vm.ScaleX;
                                cancelMsg.Height *= _vm.ScaleY;
                            }

                            cancelMsg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                            cancelMsg.ShowActivated = true;
                            cancelMsg.ShowDialog();
                            // A Cancel result cancels the window close; any other result lets it
                            // go ahead.
                            e.Cancel = (cancelMsg.Result == MessageBoxResult.Cancel);
                            cancelMsg.Loaded -= Window_Loaded;
                            cancelMsg = null;
                        }
                    }

                    // V2.6.0.2①-003_0023 終了確認(66:No)の場合はLogを出力しない
                    if (!e.Cancel)
                    {
                        // アプリケーションを終了ログ出力
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_FILE_END", 0, 0, false, false, false);
                    }
                }
                else
                {
                    // V2.6.0.2①-003_0023 強制終了判定
                    if (syncDBEnabled == 0 && !o._commonData._hsStopFlag && this.opeItem.OperationTabItemContent._commonData._frmClosingFlg != true)
                    {
                        // 終了確認
                        Window window = this;
                        // This branch repeats the confirmation sequence of the report-window
                        // branch above step for step, so a change to either one usually needs the
                        // same change here.
                        bool exitConfirm = true;
                        if (1 == ConstantManager.Instance.GetAsInt("HSMode"))
                        {
                            // As above, the HS dialog appears only when HSMode is 1 and one of the
                            // two sync flags is set; otherwise the OK/Cancel prompt follows.
                            if (_dbUnsyncFlg == true || _dbsyncErr == true)
                            {
                                //HS
                                var hokanMsg = new ASMFreeMessageBox(Properties.SettingResource.USER_SETTING_PART_0014,
                                                                      Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE,                 // "アプリケーションメッセージ"
                                                                      Properties.SettingResource.USER_SETTING_PART_0015,			           // "データベースを保管する"
                                                                      Properties.SettingResource.USER_SETTING_PART_0016,                  // "データベースを保管しないで終了する"
                                                                      Properties.SettingResource.USER_SETTING_PART_0013,                   // "終了しない";
                                                                      MessageBoxImage.Question,
                                                                      ASMFreeMessageBox.FreeMessageBoxResult.Button3);
                                hokanMsg.Loaded += this.Window_Loaded;
                                hokanMsg.Owner = window;
                                hokanMsg.DataContext = window.DataContext;

                                var vm = window.DataContext as AsmWindowViewModel;
                                if (vm != null)
                                {
                                    hokanMsg.Width *= vm.ScaleX;
                                    hokanMsg.Height *= vm.ScaleY;
                                }

                                hokanMsg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                                hokanMsg.ShowActivated = true;
                                hokanMsg.ShowDialog();
                                // Button3 cancels the close and Button1 requests a save through
                                // rtn, exactly as in the other branch.
                                e.Cancel = (hokanMsg.Result == ASMFreeMessageBox.FreeMessageBoxResult.Button3);
                                rtn = (hokanMsg.Result == ASMFreeMessageBox.FreeMessageBoxResult.Button1);
                                hokanMsg.Loaded -= Window_Loaded;
                                hokanMsg = null;

                                exitConfirm = false;
                            }

                        }
                        // Reached when the HS dialog was not shown: HSMode is not 1 or neither
                        // sync flag is set.
                        if (exitConfirm)
                        {
                            //V2.6.0.2①-003_0023 終了確認
                            var cancelMsg = new ASMMessageBox(Properties.MainAPResource.MF_MSG_EXIT,                       // "アプリケーションを終了しますか？"
                                                              Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE,        // "アプリケーションメッセージ"
                                                              MessageBoxButton.OKCancel,
                                                              MessageBoxImage.Question,
                                                              MessageBoxResult.Cancel);
                            cancelMsg.Loaded += Window_Loaded;
                            cancelMsg.Owner = window;
                            cancelMsg.DataContext = window.DataContext;

                            var _vm = window.DataContext as AsmWindowViewModel;
                            if (_vm != null)
                            {
                                cancelMsg.Width *= _vm.ScaleX;
                                cancelMsg.Height *= _vm.ScaleY;
                            }

                            cancelMsg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                            cancelMsg.ShowActivated = true;
                            cancelMsg.ShowDialog();
                            // Cancel keeps the window open, and the end-of-application log below
                            // is then skipped.
                            e.Cancel = (cancelMsg.Result == MessageBoxResult.Cancel);
                            cancelMsg.Loaded -= Window_Loaded;
                            cancelMsg = null;
                        }
                    }

                    // V2.6.0.2①-003_0023 終了確認(ボタンNoの場合はLogを出力しない)
                    if (!e.Cancel)
                    {
                        // アプリケーションを終了ログ出力
                        CommonControlEvent.OperationLogWriterLap("OPE_LOG_FILE_END", 0, 0, false, false, false);
                    }
                }

                // HSMode is read again here, and this block runs even when e.Cancel was set by
                // Button3; in that case rtn is false, so only the unsaved state is registered.
                if (1 == ConstantManager.Instance.GetAsInt("HSMode"))
                {

                    if (rtn)
                    {
                        // After masterSave the loop waits until _masterSaving turns false. On each
                        // pass it pumps Windows Forms messages and then sleeps one second, so the
                        // UI keeps processing during the wait and the wait lasts whole seconds.
                        masterSave();
                        while (_masterSaving == true)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            Thread.Sleep(1000);
                        }
                        // Once saving has finished, the master is registered as no longer unsaved.
                        masterUnsavedStateReg(false);
                    }
                    else
                    {
                        // Without a save, the unsaved state is registered as true only when
                        // _dbUnsyncFlg is set; a sync error alone (_dbsyncErr) registers false.
                        if (_dbUnsyncFlg == true)
                        {
                            masterUnsavedStateReg(true);
                        }
                        else
                        {
                            masterUnsavedStateReg(false);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Event接続
        /// </summary>
        public void EventConnect()
        {
            // If no alarm event control exists, no handler is connected, and EventDisconnect skips
            // everything under the same test.
            if (this._alarmEventControl != null)
            {
                ErrorEventManager.Instance.ConnectNetworkErrorEventHandler(this._alarmEventControl.NetworkErrorEventHandler);
                ErrorEventManager.Instance.ConnectSystemErrorEventHandler(this._alarmEventControl.SystemErrorEventHandler);

                // Network and system error handlers are always connected; alarm and hardware error
                // handlers only when the Lineup constant equals 300, the same test EventDisconnect
                // applies.
                if ((int)ConstantManager.Lineup == 300)
                {
                    ErrorEventManager.Instance.ConnectAlarmEventHandler(this._alarmEventControl.AlarmEventHandler);
                    ErrorEventManager.Instance.ConnectHardwareErrorEventHandler(this._alarmEventControl.HardwareErrorEvent2Handler);

                }
            }
        }

        /// <summary>
        /// ASMExternalオブジェクト接続
        /// </summary>
        public void RemoteObjectConnect()
        {
            // The remote object is created and registered only when the WebMedia option is in the
            // licensed option list; otherwise the field keeps its previous value.
            if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.WebMedia))
            {
                this._asmExternalRemoteObjectControl = new AsmExternalRemoteObjectControl(this); // 2018/07/17 WebMedia対応 追加
                this._asmExternalRemoteObjectControl.SetAsmExternalRemoteObject();  // 2018/07/17 WebMedia対応 追加
            }
        }

        /// <summary>
        /// Event切断
        /// </summary>
        public void EventDisconnect()
        {
            // Uses the same null check and Lineup test as EventConnect, so the same set of
            // handlers is removed that was added.
            if (this._alarmEventControl != null)
            {
                ErrorEventManager.Instance.DisconnectNetworkErrorEventHandler(this._alarmEventControl.NetworkErrorEventHandler);
                ErrorEventManager.Instance.DisconnectSystemErrorEventHandler(this._alarmEventControl.SystemErrorEventHandler);
                if ((int)ConstantManager.Lineup == 300)
                {
                    ErrorEventManager.Instance.DisconnectAlarmEventHandler(this._alarmEventControl.AlarmEventHandler);
                    ErrorEventManager.Instance.DisconnectHardwareErrorEventHandler(this._alarmEventControl.HardwareErrorEvent2Handler);
                }
            }
        }

        /// <summary>
        ///ASMExternalオブジェクト切断
        /// </summary>
        public void RemoteObjectDisconnect()
        {
            // Under the same WebMedia test, a new AsmExternalRemoteObjectControl is created for
            // this window and replaces the field before DelAsmExternalRemoteObject is called on
            // it.
            if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.WebMedia))
            {
                this._asmExternalRemoteObjectControl = new AsmExternalRemoteObjectControl(this); // 2018/07/17 WebMedia対応 追加
                this._asmExternalRemoteObjectControl.DelAsmExternalRemoteObject();  // 2018/07/17 WebMedia対応 追加
            }
        }

        /// <summary>
        /// 終了処理実施メソッド
        /// </summary>
        /// <param name="sender">イベント発信元</param>
        /// <param name="e">イベント引数</param>
        private void MasterWindow_XClosing(object sender, CancelEventArgs e)
        {
            // Stopping the Cal timer and the Cal server exchange happen only when the registered
            // main licence key's Category equals 5.
            if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 5)
            {
                // Calタイマー解放
                if(this._calTimer != null)
                {
                    // The stop, dispose and null steps run under _calTimerLock so that code taking
                    // the same lock never sees a half-released timer. Change(Infinite, Infinite)
                    // stops further callbacks before Dispose.
                    lock(this._calTimerLock)
                    {
                        this._calTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        this._calTimer.Dispose();
                        this._calTimer = null;
                    }
                }

                // Cal合わせ中
                if(this.CalLogin == CalLoginState.Login)
                {
                    // A message dialog with an empty title, owned by the application's main
                    // window, stays open during the Cal server exchange.
                    var asmMsg = new ASMMessageBox(Properties.Resources.CAL_0002, string.Empty, (MahApps.Metro.Controls.MetroWindow)Application.Current.MainWindow);
                    // Once the dialog has rendered, ConnectionCalServer runs on a thread-pool
                    // thread through Task.Run so the dialog keeps drawing. The dialog is then
                    // closed by force, which lets ShowDialog return. The retry count comes from
                    // the concurrent access licence settings.
                    asmMsg.ContentRendered += async (sender2, e2) =>
                    {
                        await Task.Run(() =>
                        {
                            // Fからの複数アクセスにて接続数が変更されたかの判定有効
                            this.ConnectionCalServer(ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
                        });
                        asmMsg.ForcedClose();
                    };
                    // ShowDialog blocks the shutdown here until the ContentRendered handler calls
                    // ForcedClose.
                    asmMsg.ShowDialog();
                }

            }

            // 外部連携アプリケーション終了処理(ファイル変換)
            this.StopExternalApplication("FileConversionName", "FileConversionWaitTime", true);
            // 外部連携アプリケーション終了処理(高精度ヒートマップ)
            this.StopExternalApplication("HeatmapName", "HeatmapWaitTime", true);
            //プロセス停止前Disconnectする
            MasterWindow master = (MasterWindow)Application.Current.MainWindow;
            // The main window is cast to MasterWindow; if the main window were another type the
            // cast would throw InvalidCastException before any disconnect ran.
            master.RemoteObjectDisconnect();
            master.EventDisconnect();

            // VisibilityEnhancementEventManager
            if (VisibilityEnhancementControl.Instance != null)
            {
                // The enhancement handler is removed only when the VisibilityEnhancementControl
                // singleton exists.
                VisibilityEnhancementEventManager.Instance.DisconnectImageEnhancemenetEventHandler(
                    VisibilityEnhancementControl.Instance.VisibilityEnhancementEventHandler);
            }

            // イベント解除
            if (this.opeItem != null && this.opeItem.OperationTabItemContent != null
                     && this.opeItem.OperationTabItemContent.commonControl != null)
            {
                // The four handlers are removed only when the operation item, its content and its
                // commonControl are all non-null.
                AlarmDeleteEventManager.Instance.DisconnectAlarmDeleteEventHandler(this.opeItem.OperationTabItemContent.commonControl.AlarmDeleteEventHandler);
                FaceTrackEventManager.Instance.DisconnectFaceTrackEventHandler(this.opeItem.OperationTabItemContent.commonControl.FaceTrackEventHandler);
                ReturnEventManager.Instance.DisconnectReturnEventHandler(this.opeItem.OperationTabItemContent.commonControl.ReturnEventHandler);
                PcMorRectEditEventManager.Instance.DisconnectGetSnapShotEventHandler(this.opeItem.OperationTabItemContent.commonControl.GetSnapShotEventHandler);
            }

            if (this._menuFlyout != null)
            {
                // An open menu flyout is closed by force so it does not stay open during shutdown.
                this._menuFlyout.ForcedClose();
            }

            // ウィンドウの状態を保存する
            WindowStateAssistant.WriteWindowStateInfo();


            /* タブのクローズ処理を実行 */
            foreach (object item in Tab_Dragablez.Items)
            {
                // Items that are not AsmTabItem are skipped; each AsmTabItem runs
                // ExecTabClosing(false) first and then ExecParentClosing.
                AsmTabItem ati = item as AsmTabItem;
                if (ati != null)
                {
                    ati.ExecTabClosing(false);
                    ati.ExecParentClosing();
                }
            }

            // 設定情報の取得
            int waitTime = 0;
            // The maximum wait for the live IP entries, in seconds; if the lookup throws, 10
            // seconds is used.
            try
            {
                waitTime = ConstantManager.Instance.GetAsInt("KillLiveIPWaitTime");
            }
            catch
            {
                waitTime = 10;
            }
            
            // The loop is bounded by waitTime seconds from this point. For example, with 10 it
            // gives up after about 10 seconds and logs a timeout. With 0 the first check already
            // passes, so it stops at once without reading any ExitTime.
            DateTime dt = System.DateTime.Now;
            while(true)
            {
                if( waitTime <=  (System.DateTime.Now-dt).TotalSeconds)
                {
                    APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "タイムアウト発生");
                    break;
                }
                // Messages are pumped on each pass so the UI thread keeps processing while
                // waiting.
                DoEventsAssistants.DoEvents();
                try
                {
                    // Each pass reads ExitTime for every LiveIP entry of the operation tab and
                    // then of each live tab that exists. An InvalidOperationException from any
                    // read makes the pass start again from the operation tab after 30 ms.
                    for (int i = 0; i < this.OpeItem.OperationTabItemContent.LiveIPAssist.LiveIP.Length; i++)
                    {
                        var exitTime = this.OpeItem.OperationTabItemContent.LiveIPAssist.LiveIP[i].ExitTime;
                    }
                    APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "操作モニタ終了");

                    if(this.Live1TabItem != null)
                    {
                        for (int i = 0; i < this.Live1TabItem.LiveTabItemContent.LiveIPAssist.LiveIP.Length; i++)
                        {
                            var exitTime = this.Live1TabItem.LiveTabItemContent.LiveIPAssist.LiveIP[i].ExitTime;
                        }
                        APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "ライブモニタ1終了");
                    }
                    if(this.Live2TabItem != null)
                    {
                        for (int i = 0; i < this.Live2TabItem.LiveTabItemContent.LiveIPAssist.LiveIP.Length; i++)
                        {
                            var exitTime = this.Live2TabItem.LiveTabItemContent.LiveIPAssist.LiveIP[i].ExitTime;
                        }
                        APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "ライブモニタ2終了");
                    }
                    if (this.Live3TabItem != null)
                    {
                        for (int i = 0; i < this.Live3TabItem.LiveTabItemContent.LiveIPAssist.LiveIP.Length; i++)
                        {
                            var exitTime = this.Live3TabItem.LiveTabItemContent.LiveIPAssist.LiveIP[i].ExitTime;
                        }
                        APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "ライブモニタ3終了");
                    }
                    if (this.Live4TabItem != null)
                    {
                        for (int i = 0; i < this.Live4TabItem.LiveTabItemContent.LiveIPAssist.LiveIP.Length; i++)
                        {
                            var exitTime = this.Live4TabItem.LiveTabItemContent.LiveIPAssist.LiveIP[i].ExitTime;
                        }
                        APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "ライブモニタ4終了");
                    }
                }
                catch (InvalidOperationException)
                {
                    // An InvalidOperationException is logged, and the next pass follows after a 30
                    // ms sleep, still subject to the timeout.
                    APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "InvalidOperationException");
                    Thread.Sleep(30);
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other exception, including a null reference in the chain above, is
                    // logged and ends the wait as though all entries had been read.
                    APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, ex.Message);
                }
                // A pass that completes, or fails with an exception other than
                // InvalidOperationException, ends the wait.
                break;
            }
            APLogLib.APLog.PrintEx("ASM300", APLogLib.APLog.LogLevel.Debug8, "すべてのプロセス終了");
            /* 各子ウィンドウに終了処理があれば実行 */
            foreach (Window item in Application.Current.Windows)
            {
                /* 自分自身は除く */
                if (item != this)
                {
                    // Every window except this one is closed; a TextWindow first runs its cancel
                    // handler with null arguments so its cancel path executes before Close.
                    TextWindow textWindow = item as TextWindow;
                    if (textWindow != null)
                    {
                        textWindow.CancelButton_Click(null, null);
                    }
                    item.Close();
                }
            }
            //4Kの4枚表示用挿し絵Viewboxを破棄し、ProcRenderCtrlもDisposeさせる
            this.LogoArea.Child = null;

            // ddMemoryMap dispose
            if (this.ddMemoryMap != null)
            {
                // The memory map is disposed and the field set to null, so a later pass through
                // this code skips it.
                ddMemoryMap.Dispose();
                ddMemoryMap = null;
            }

        }

        #endregion

    }
}
