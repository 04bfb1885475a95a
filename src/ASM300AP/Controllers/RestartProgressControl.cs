using System.ComponentModel;
using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Runs the restart of the live monitors in the background with a progress window over the main window.
    /// The work is the handler given (MasterWindow.ProgressDialog_DoWork); it reports its progress through
    /// ReportProgress.
    /// </summary>
    public class RestartProgressControl
    {
        private readonly Window _owner;
        private readonly DoWorkEventHandler _work;
        private BackgroundWorker _worker;

        public RestartProgressControl(Window owner, DoWorkEventHandler work)
        {
            _owner = owner;
            _work = work;
        }

        /// <summary>The progress window while a restart runs; null otherwise.</summary>
        public TLServiceRebootWindow _progress;

        /// <summary>Starts the restart and shows its progress until it has run.</summary>
        public void RunWorkerStart(string title, string message)
        {
            if (_progress != null)
            {
                return;
            }
            _progress = new TLServiceRebootWindow { Title = title, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            if (_owner.IsLoaded)
            {
                _progress.Owner = _owner;
            }
            _progress.ProgressStringChange(message);
            _progress.ProgressChange(0);

            _worker = new BackgroundWorker { WorkerReportsProgress = true };
            _worker.DoWork += _work;
            _worker.ProgressChanged += (sender, e) => _progress?.ProgressChange(e.ProgressPercentage);
            _worker.RunWorkerCompleted += (sender, e) =>
            {
                TLServiceRebootWindow window = _progress;
                _progress = null;
                _worker = null;
                window?.Close();
            };
            _worker.RunWorkerAsync();
            _progress.ShowDialog();
        }

        /// <summary>Reports the progress of the restart (percent).</summary>
        public void ReportProgress(int percent)
        {
            _worker?.ReportProgress(percent);
        }
    }
}
