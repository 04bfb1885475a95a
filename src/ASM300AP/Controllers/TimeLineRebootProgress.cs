/*
 * Starts, restarts or stops the timeline server service behind a modal progress window, depending
 * on the saved timeline settings and a service check made once at construction. The constructor
 * finds the caller's window and reads the settings and service state. Start repeats the decision
 * and, when an action is needed, opens the dialog on the owner's UI thread. The dialog starts a
 * BackgroundWorker whose work is sent back to the owner's dispatcher. When the worker completes,
 * the dialog closes, ShowDialog returns and the window and worker references are cleared.
 */
using System;
using System.ComponentModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers {
        /// <summary>
	    /// Timeline起動停止クラス
	    /// </summary>
    internal class TimeLineRebootProgress
    {
        private TLServiceRebootWindow _progress;
        /// <summary>
        /// True for a start or restart and false for a stop; it also picks the dialog message.
        /// </summary>
        private bool _isTlDisp;
        /// <summary>
        /// Holds the service check result read in the constructor; later changes in service state
        /// are not seen by Start or the worker.
        /// </summary>
        private bool _tlServerActive;
        private BackgroundWorker _bw;
        /// <summary>
        /// Owns the dialog, and its dispatcher runs the service calls.
        /// </summary>
        private Window _owner;

        public TimeLineRebootProgress(object owner)
        {
            _tlssm = new Logic.Setting.TimelineServerSettingModel();

            // Each known settings control is resolved to its enclosing window on its own
            // dispatcher thread, because GetWindow walks that control's visual tree.
            if (owner is CommInnerBasic commInnerBasic)
            {
                commInnerBasic.Dispatcher.Invoke(() =>
                {
                    _owner = System.Windows.Window.GetWindow(commInnerBasic);
                });
            }
            else if (owner is AdvancedSettingInnerSendConfig advancedSettingInnerSendConfig)
            {
                advancedSettingInnerSendConfig.Dispatcher.Invoke(() =>
                {
                    _owner = System.Windows.Window.GetWindow(advancedSettingInnerSendConfig);
                });
            }
            else if (owner is AdvancedSettingInnerAddDevice advancedSettingInnerAddDevice)
            {
                advancedSettingInnerAddDevice.Dispatcher.Invoke(() =>
                {
                    _owner = System.Windows.Window.GetWindow(advancedSettingInnerAddDevice);
                });
            }
            else if (owner is SetupSettingInnerAddDevice setupSettingInnerAddDevice)
            {
                setupSettingInnerAddDevice.Dispatcher.Invoke(() =>
                {
                    _owner = System.Windows.Window.GetWindow(setupSettingInnerAddDevice);
                });
            }

            // For any other element, a Window is used as it is and other FrameworkElements are
            // resolved with GetWindow.
            if (_owner == null)
            {
                if (owner is FrameworkElement ctrl)
                {
                    if (ctrl is System.Windows.Window window)
                    {
                        ctrl.Dispatcher.Invoke<System.Windows.Window>(() => _owner = window);
                    }
                    else
                    {
                        ctrl.Dispatcher.Invoke<System.Windows.Window>(() => _owner = System.Windows.Window.GetWindow(ctrl));
                    }
                }
                else
                {
                    // A non-element owner leaves _owner null and skips reading the settings and
                    // the service state.
                    return;
                }
            }

            // Fills the model that was created above and passed by ref.
            ASDBRemoteObjectManager.Instance.ASDB.GetTimelineServerSetting(ref _tlssm);
            bool tlServerActive = _tlServerActive = SMRemoteObjectManager.Instance.DBMaintenance.StopCheckTimeLineServerService();

            // When the panel display and the local server are both enabled, the service must run;
            // this is decided before the service state is looked at.
            if (_tlssm.TimelinePannelDisp && _tlssm.LocalTLServerEnable)
            {
                _isTlDisp = true;
                return;
            }

            // A stop is planned only when the check returned false; when it returned true,
            // _isTlDisp keeps its default of false.
            if (!tlServerActive)
            {
                _isTlDisp = false;
            }
        }

        private Logic.Setting.TimelineServerSettingModel _tlssm;

        /// <summary>
        /// With both settings on, the dialog opens for a start or restart; otherwise a false check
        /// opens it for a stop, and a true check returns without any dialog.
        /// </summary>
        public void Start()
        {
            if (_tlssm.TimelinePannelDisp && _tlssm.LocalTLServerEnable)
            {
                _isTlDisp = true;
                // The dialog is built on the owner's UI thread because that window becomes its
                // owner.
                _owner.Dispatcher.Invoke(() =>
                {
                    tLServiceReboot();
                });
                return;
            }

            if (!_tlServerActive)
            {
                _isTlDisp = false;
                _owner.Dispatcher.Invoke(() =>
                {
                    tLServiceReboot();
                });
            }
        }

        private void tLServiceReboot()
        {
            // A new dialog is built on each call, and the fields are reset after it closes, so the
            // method can run again.
            _progress = new TLServiceRebootWindow();
            _progress.Owner = _owner;

            _progress.Loaded += Window_Loaded;
            _progress.DataContext = _owner.DataContext;

            AsmWindowViewModel vm = _owner.DataContext as AsmWindowViewModel;
            if (vm != null)
            {
                // For example, a ScaleX of 1.5 turns a dialog 400 wide into one 600 wide.
                _progress.Width = _progress.Width * vm.ScaleX;
                _progress.Height = _progress.Height * vm.ScaleY;
            }

            _progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _progress.Topmost = true;
            _progress.ShowActivated = true;
            _progress.ProgressChange(0);
            if (_isTlDisp)
            {
                _progress.ProgressStringChange(SettingMessageResource.SYSTEM_SETTING_0006_0001);
            }
            else
            {
                _progress.ProgressStringChange(SettingMessageResource.SYSTEM_SETTING_0006_0002);
            }

            // The worker starts before ShowDialog, so its events run inside the dialog's modal
            // message loop.
            _bw = new BackgroundWorker();
            _bw.WorkerSupportsCancellation = true;
            _bw.DoWork += new DoWorkEventHandler(Bw_DoWork);
            _bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            _bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            _bw.WorkerReportsProgress = true;
            _bw.RunWorkerAsync();

            // Blocks until bw_RunWorkerCompleted closes the window.
            _progress.ShowDialog();

            _progress.Loaded -= Window_Loaded;
            _progress = null;
            _bw = null;
        }

        public void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The whole service call is sent to the owner's dispatcher, so it runs on the UI
            // thread while the modal loop pumps messages; the worker thread only waits for it.
            _owner.Dispatcher.Invoke(() =>
            {
                try
                {
                    // With the display flag set, a true check leads to a start call and a false
                    // check to a restart; without the flag, the service is stopped.
                    if (_isTlDisp)
                    {
                        if (_tlServerActive)
                        {
                            SMRemoteObjectManager.Instance.DBMaintenance.StartTimeLineServerService();
                        }
                        else
                        {
                            SMRemoteObjectManager.Instance.DBMaintenance.ReStartTimeLineServerService();
                        }
                    }
                    else
                    {
                        SMRemoteObjectManager.Instance.DBMaintenance.StopTimeLineServerService();
                    }

                    // A null sender marks a direct call with no worker, so no progress is
                    // reported; otherwise the value 180 is passed on as it is.
                    if (sender != null)
                    {
                        _bw.ReportProgress(180);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the service calls is passed to the shared exception
                    // manager.
                    FW.Exceptions.ExceptionManager.Instance.ThrowException(ex);
                }
            });

        }

        /// <summary>
        /// プログレス表示
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The dialog is null once tLServiceReboot has returned, so late reports are dropped.
            if (_progress != null)
            {
                _progress.ProgressChange(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// Workerクローズ要求
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this on the context captured by RunWorkerAsync; closing the
            // dialog here ends ShowDialog in tLServiceReboot.
            if (_progress != null)
            {
                _progress.Dispatcher.Invoke(() =>
                {
                    _progress.Close();

                });

                _owner.Dispatcher.Invoke(() =>
                {
                    _owner.IsEnabled = true;
                });
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Window m_Window)
            {
                // By the time Loaded fires the window has an HwndSource, so its render target can
                // be switched to software rendering for this dialog alone.
                System.Windows.Interop.HwndTarget ht = (System.Windows.PresentationSource.FromVisual(m_Window) as System.Windows.Interop.HwndSource).CompositionTarget;

                if (ht.RenderMode != System.Windows.Interop.RenderMode.SoftwareOnly)
                {
                    ht.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }
        }
    }
}
