/*
 * Runs the HTTP server service start or stop sequence on a BackgroundWorker while a modal progress
 * dialog is shown over the owner window. The constructor, given a non-null owner, builds the
 * dialog, wires the worker's events and reads the external connection flag once from ASDB.
 * Execution then starts the worker and blocks in ShowDialog. When Execution is called on the UI
 * thread, progress reports and completion come back on that thread; completion closes the dialog,
 * which ends Execution. Dispose unhooks all handlers and releases the worker.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    public class HttpServerServiceControl : IDisposable
    {
        #region Private Member Variable

        /// <summary>
        /// 外部連携接続フラグ
        /// </summary>
        private bool _externalConnectionFlg = false;

        /// <summary>
        /// バックグランド
        /// </summary>
        private BackgroundWorker _bw;

        /// <summary>
        /// プログレスダイアログ
        /// </summary>
        private TLServiceRebootWindow _progress;

        #endregion

        #region Constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HttpServerServiceControl(Window owner)
        {
            // The dialog and the worker are created only when an owner is given, and Execution
            // depends on both fields.
            if(owner != null)
            {
                _progress = new TLServiceRebootWindow();
                _progress.Loaded += Window_Loaded;
                _progress.Owner = owner;
                _progress.DataContext = owner.DataContext;

                AsmWindowViewModel aswvm = owner.DataContext as AsmWindowViewModel;
                if (aswvm != null)
                {
                    // The dialog's designed size is multiplied by the owner's view-model scale;
                    // e.g. a 400-wide dialog with ScaleX 1.25 becomes 500 wide. Without an
                    // AsmWindowViewModel the size is kept.
                    _progress.Width = _progress.Width * aswvm.ScaleX;
                    _progress.Height = _progress.Height * aswvm.ScaleY;
                }

                _progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _progress.ShowActivated = true;

                _bw = new BackgroundWorker();
                _bw.WorkerSupportsCancellation = true;
                _bw.DoWork += DoWork;
                _bw.ProgressChanged += ProgressChanged;
                _bw.RunWorkerCompleted += RunWorkerCompleted;
                _bw.WorkerReportsProgress = true;

                //外部連携設定情報の取得
                ExternalConnInfoSettingModel _settingModel = new ExternalConnInfoSettingModel();
                ASDBRemoteObjectManager.Instance.ASDB.GetExternalConnectionInfo(ref _settingModel);
                // Any nonzero ExternalConnectionFlg counts as enabled. The value is read only
                // here, so a later settings change needs a new instance.
                _externalConnectionFlg = (_settingModel.ExternalConnectionFlg == 0) ? false : true;
            }
        }
        #endregion
        #region Public Methods

        public void Execution()
        {
            // The worker is started before ShowDialog because ShowDialog blocks until
            // RunWorkerCompleted closes the dialog.
            _bw.RunWorkerAsync();

            if (_externalConnectionFlg)
            {
                // The dialog text is chosen by the flag read in the constructor.
                _progress.ProgressStringChange(SettingMessageResource.SYSTEM_SETTING_0006_0001);
            }
            else
            {
                _progress.ProgressStringChange(SettingMessageResource.SYSTEM_SETTING_0006_0002);
            }
            _progress.ShowDialog();
        }
        #endregion
        #region Private Method

        /// <summary>
        /// Loadedイベント
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window _window = sender as Window;
            if (_window != null)
            {
                // Switches the dialog's render target to software-only rendering when it is not
                // already in that mode.
                HwndTarget ht = (PresentationSource.FromVisual(_window) as HwndSource).CompositionTarget;
                if (ht.RenderMode != RenderMode.SoftwareOnly) ht.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        //外部連携機能 起動処理(BackgroundWorker.DoWork)
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //ProcessChanged
                _bw.ReportProgress(50);
                //変更前の外部連携設定情報の取得 true:変更前外部連携有り、false変更前外部連携無し
                bool isServiceExist = SMRemoteObjectManager.Instance.DBMaintenance.StopCheckHttpServerService();
                if (_externalConnectionFlg)
                {
                    if (!isServiceExist)
                    {
                        SMRemoteObjectManager.Instance.DBMaintenance.ReStartHttpServerService();
                    }
                    else
                    {
                        //外部連携機能 開始
                        SMRemoteObjectManager.Instance.DBMaintenance.StartHttpServerService();
                    }
                }
                else
                {
                    if (!isServiceExist)
                    {
                        SMRemoteObjectManager.Instance.DBMaintenance.StopHttpServerService();
                    }
                }
                //ProcessChanged
                _bw.ReportProgress(180);
                Thread.Sleep(300);
            }
            catch (Exception ex)
            {
                // Failures are logged at Info level with the message only and are not rethrown, so
                // RunWorkerCompleted still runs and closes the dialog.
                APLog.PrintEx("ASM300", APLog.LogLevel.Info, ex.Message);
            }
        }

        //外部連携機能 起動処理ProcessChanged(BackgroundWorker.ProgressChanged)
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (_progress != null)
            {
                // Forwards the reported value unchanged to the dialog's progress display.
                _progress.ProgressChange(e.ProgressPercentage);
            }
        }

        //外部連携機能 起動処理Completed(BackgroundWorker.RunWorkerCompleted)
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_progress != null)
            {
                // Closing through the dialog's dispatcher ends the ShowDialog call in Execution.
                _progress.Dispatcher.Invoke(new Action(() =>
                {
                    _progress.Close();
                }));
            }
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes a second Dispose call do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Note: 管理 (マネージ) 状態を破棄します (マネージ オブジェクト)。
                    if (_progress != null)
                    {
                        _progress.Loaded -= Window_Loaded;

                        _progress = null;
                    }
                    if (_bw != null)
                    {
                        // Detaching the handlers before disposing means no further worker event
                        // reaches this instance.
                        _bw.DoWork -= DoWork;
                        _bw.ProgressChanged -= ProgressChanged;
                        _bw.RunWorkerCompleted -= RunWorkerCompleted;
                        _bw.Dispose();
                        _bw = null;
                    }
                }
                disposedValue = true;
            }
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
        #endregion
    }
}
