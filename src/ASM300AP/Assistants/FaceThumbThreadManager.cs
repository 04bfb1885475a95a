using System;
using System.Threading;
using System.Threading.Tasks;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The background work that fetches the face thumbnails of the face matching results, one job at a time,
    /// ended when the program closes.
    /// </summary>
    public sealed class FaceThumbThreadManager
    {
        private static readonly FaceThumbThreadManager _instance = new FaceThumbThreadManager();
        private readonly object _lock = new object();
        private CancellationTokenSource _cancel;
        private Task _task;

        private FaceThumbThreadManager()
        {
        }

        public static FaceThumbThreadManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Starts the fetch; a fetch already running is ended first.</summary>
        public void StartFaceThumbThread(Action<CancellationToken> work)
        {
            lock (_lock)
            {
                FinishFaceThumbThread();
                _cancel = new CancellationTokenSource();
                CancellationToken token = _cancel.Token;
                _task = Task.Run(() =>
                {
                    try
                    {
                        work(token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Face thumbnails: " + ex.Message);
                    }
                }, token);
            }
        }

        /// <summary>Ends the fetch and waits for it (at most five seconds).</summary>
        public void FinishFaceThumbThread()
        {
            lock (_lock)
            {
                if (_cancel == null)
                {
                    return;
                }
                _cancel.Cancel();
                try
                {
                    _task?.Wait(TimeSpan.FromSeconds(5));
                }
                catch (AggregateException)
                {
                }
                _cancel.Dispose();
                _cancel = null;
                _task = null;
            }
        }
    }
}
