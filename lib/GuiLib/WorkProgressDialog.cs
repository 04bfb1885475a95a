using System;
using System.ComponentModel;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.GuiLib
{
    /// <summary>
    /// Runs a long piece of work in the background (the work subscribes to DoWork), reporting its
    /// progress and allowing it to be cancelled; RunWork(window) shows a progress window while it runs.
    /// </summary>
    public class WorkProgressDialog : BackgroundWorker
    {
        public WorkProgressDialog()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        /// <summary>Raised when the work is asked to stop.</summary>
        public event EventHandler Cancel;

        /// <summary>Starts the work.</summary>
        public void RunWork()
        {
            RunWorkerAsync();
        }

        /// <summary>Starts the work and shows the progress window until the work is done.</summary>
        /// <param name="progressWindow">shown modally; closed when the work has finished</param>
        public void RunWork(Window progressWindow)
        {
            bool closed = false;
            progressWindow.Closed += (sender, e) => closed = true;
            RunWorkerCompletedEventHandler close = null;
            close = (sender, e) =>
            {
                RunWorkerCompleted -= close;
                if (closed)
                {
                    return;
                }
                if (progressWindow.IsLoaded)
                {
                    progressWindow.Close();
                }
                else
                {
                    // the work finished before the window came up: close it once it has
                    progressWindow.Loaded += (s, a) => progressWindow.Close();
                }
            };
            RunWorkerCompleted += close;
            RunWorkerAsync();
            progressWindow.ShowDialog();
        }

        /// <summary>Asks the work to stop (it sees CancellationPending) and tells the Cancel listeners.</summary>
        public void cancel()
        {
            if (IsBusy)
            {
                CancelAsync();
                Cancel?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
