using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The background work on the folder of the external link: one thread that runs the posted jobs in order.
    /// </summary>
    public static class FileMonitoring
    {
        /// <summary>The scheduler of the jobs; null until StartScheduler.</summary>
        public static Scheduler FileScheduler { get; private set; }

        /// <summary>The window the jobs report to (on its dispatcher).</summary>
        public static Window ParentWindow { get; private set; }

        /// <summary>Makes a new scheduler (not yet running), stopping the one there was.</summary>
        public static void StartScheduler()
        {
            FileScheduler?.Stop();
            FileScheduler = new Scheduler();
        }

        /// <summary>Sets the window the jobs report to.</summary>
        public static void InitParentVm(Window parent)
        {
            ParentWindow = parent;
        }

        /// <summary>Runs posted jobs one after the other on a thread of its own.</summary>
        public sealed class Scheduler
        {
            private readonly BlockingCollection<Action> _jobs = new BlockingCollection<Action>();
            private Thread _thread;

            /// <summary>Whether the thread is running the jobs.</summary>
            public bool IsRunning
            {
                get { return _thread != null && _thread.IsAlive; }
            }

            /// <summary>Starts the thread; jobs posted before wait for it.</summary>
            public void Start()
            {
                if (IsRunning)
                {
                    return;
                }
                _thread = new Thread(Run) { IsBackground = true, Name = "FileMonitoring" };
                _thread.Start();
            }

            /// <summary>Queues a job.</summary>
            public void PostTask(Action job)
            {
                if (job != null && !_jobs.IsAddingCompleted)
                {
                    _jobs.Add(job);
                }
            }

            /// <summary>Lets the queued jobs finish and ends the thread.</summary>
            public void Stop()
            {
                _jobs.CompleteAdding();
            }

            private void Run()
            {
                foreach (Action job in _jobs.GetConsumingEnumerable())
                {
                    try
                    {
                        job();
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, "File monitoring job failed: " + ex.Message);
                    }
                }
            }
        }
    }
}
