using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;

namespace Lorvolin.Bus.Asx.Logic.ASMServicesManagerService
{
    /// <summary>
    /// Runs the database maintenance jobs of the server PC (save, restore, initialization, synchronization of
    /// the master data, timeline data) on a worker, through the service manager, and keeps their result.
    /// A save pauses at 50 %: the caller adds the local part (DatabaseMaintenance.SaveDBDataLocal) and lets it
    /// finish with FinishProcess.
    /// </summary>
    public class StatusCheck
    {
        /// <summary>Results of a job (Result) beside OK (0) and an error (1).</summary>
        public enum ResultValue
        {
            /// <summary>Done.</summary>
            OK = 0,

            /// <summary>The job failed, or the service manager could not be reached.</summary>
            Error = 1,

            /// <summary>A service could not be stopped for the job.</summary>
            ServiceStopError = 2,

            /// <summary>A service did not start again after the job.</summary>
            ServiceStartError = 3,

            /// <summary>The logs could not be restored.</summary>
            LogError = 4,

            /// <summary>The settings (the server's registry or this PC's settings files) could not be restored.</summary>
            RegistryError = 5,
        }

        /// <summary>Result before any job or check has run.</summary>
        private const int NOT_RUN = -1;

        /// <summary>ControlTask's result when the master data could not be compared with the database.</summary>
        private const int SYNC_CHECK_ERROR = 2;

        /// <summary>Progress at which a save waits for the caller's local part.</summary>
        public const int SAVE_PAUSE_PERCENT = 50;

        /// <summary>Name of the master data file in the CSV folder (the setting CSVFilePath).</summary>
        private const string MASTER_FILE_NAME = "masterDB.bak";

        private static readonly TimeSpan FinishWait = TimeSpan.FromMinutes(10);

        private readonly ManualResetEvent _finished = new ManualResetEvent(false);

        public StatusCheck()
        {
            Result = NOT_RUN;
            ErrorDataList = new List<string>();
        }

        /// <summary>Result of the last job or check (NOT_RUN, 0, or a ResultValue).</summary>
        public int Result { get; private set; }

        /// <summary>Tables the last restore could not read.</summary>
        public List<string> ErrorDataList { get; private set; }

        /// <summary>Whether ControlTask found master data newer than the database (to be synchronized).</summary>
        public bool SyncTimeStatus { get; set; }

        /// <summary>Whether a synchronization is under way.</summary>
        public bool SyncFinish { get; set; }

        /// <summary>The time the master data ControlTask found was taken.</summary>
        public DateTime ActiveServerTime { get; private set; }

        /// <summary>Sets the worker to save the database into the file (pausing at 50 % for the local part).</summary>
        public void SaveDBData(string filePath, BackgroundWorker worker)
        {
            Prepare(worker, w => Pause(w, SM.SaveDBData(filePath)));
        }

        /// <summary>Sets the worker to save the master data into the file (pausing at 50 % for the local part).</summary>
        public void SaveMasterDBData(string filePath, BackgroundWorker worker)
        {
            SaveDBData(filePath, worker);
        }

        /// <summary>
        /// Sets the worker to restore the database and settings saved in the file, then this PC's settings files
        /// (RegistryError when these can't be written back).
        /// </summary>
        public void LoadDBData(string filePath, BackgroundWorker worker)
        {
            Prepare(worker, w => Restore(w, () =>
            {
                int result = SM.LoadDBData(filePath);
                return result == (int)ResultValue.OK && !DatabaseMaintenance.RestoreLocalFiles(filePath) ? (int)ResultValue.RegistryError : result;
            }));
        }

        /// <summary>Sets the worker to take over the master data saved in the file.</summary>
        public void SyncDBData(string filePath, BackgroundWorker worker)
        {
            Prepare(worker, w => Restore(w, () => SM.SyncDBData(filePath)));
        }

        /// <summary>Sets the worker to return the database to its initial data.</summary>
        public void InitializeDBData(BackgroundWorker worker)
        {
            Prepare(worker, w => Restore(w, () => SM.InitializeDBData()));
        }

        /// <summary>Sets the worker to restore the timeline data saved in the file.</summary>
        public void LoadTLDBData(string filePath, BackgroundWorker worker)
        {
            Prepare(worker, w => Restore(w, () => SM.LoadTLDBData(filePath)));
        }

        /// <summary>Ends a job waiting for the caller (a save at 50 %) with the result.</summary>
        public void FinishProcess(int result)
        {
            Result = result;
            _finished.Set();
        }

        /// <summary>Waits (up to 30 s) until the ASM services answer again after a restart.</summary>
        public void CheckRestartASMServiceManager()
        {
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    if (SM.CheckASMServices())
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    FW.APLogLib.APLog.Print("StatusCheck", FW.APLogLib.APLog.LogLevel.WARN, "ASM services not answering: " + ex.Message);
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Compares the master data file with the database: when the master data is newer, SyncTimeStatus is set
        /// and ActiveServerTime is its time. Result is 0, or 2 when the check could not be made.
        /// </summary>
        public void ControlTask()
        {
            try
            {
                string master = string.Empty;
                SM.GetSyncDBDt(MasterFilePath(), ref master);
                DateTime local = DateTime.MinValue;
                ASDBRemoteObjectManager.Instance.ASDB.GetDBSyncDt(ref local);
                DateTime masterTime;
                if (DateTime.TryParseExact(master, "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture, DateTimeStyles.None, out masterTime)
                    && masterTime > local)
                {
                    ActiveServerTime = masterTime;
                    SyncTimeStatus = true;
                }
                Result = (int)ResultValue.OK;
            }
            catch (Exception ex)
            {
                FW.APLogLib.APLog.Print("StatusCheck", FW.APLogLib.APLog.LogLevel.ERROR, "ControlTask: " + ex.Message);
                Result = SYNC_CHECK_ERROR;
            }
        }

        /// <summary>The master data file beside the program.</summary>
        private static string MasterFilePath()
        {
            string folder = ConstantManager.Instance.CheckKey("CSVFilePath") ? ConstantManager.Instance.GetAsString("CSVFilePath") : string.Empty;
            return Path.Combine(ConstantManager.GetAssemblyPath(), folder, MASTER_FILE_NAME);
        }

        private static IDBMaintenance SM
        {
            get { return SMRemoteObjectManager.Instance.DBMaintenance; }
        }

        /// <summary>Makes the worker run the job once, with the result kept in Result.</summary>
        private void Prepare(BackgroundWorker worker, Action<BackgroundWorker> job)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }
            Result = NOT_RUN;
            ErrorDataList = new List<string>();
            _finished.Reset();
            DoWorkEventHandler handler = null;
            handler = (sender, e) =>
            {
                worker.DoWork -= handler;
                try
                {
                    job(worker);
                }
                catch (Exception ex)
                {
                    FW.APLogLib.APLog.Print("StatusCheck", FW.APLogLib.APLog.LogLevel.ERROR, "Maintenance job failed: " + ex.Message);
                    Result = (int)ResultValue.Error;
                }
                e.Cancel = worker.WorkerSupportsCancellation && worker.CancellationPending;
            };
            worker.DoWork += handler;
        }

        /// <summary>A save: the server's part, then 50 % and a wait for FinishProcess, then 100 %.</summary>
        private void Pause(BackgroundWorker worker, int serverResult)
        {
            Result = serverResult;
            Report(worker, SAVE_PAUSE_PERCENT);
            DateTime deadline = DateTime.Now + FinishWait;
            while (!_finished.WaitOne(TimeSpan.FromSeconds(1)))
            {
                if (worker.CancellationPending)
                {
                    return;
                }
                if (DateTime.Now > deadline)
                {
                    FW.APLogLib.APLog.Print("StatusCheck", FW.APLogLib.APLog.LogLevel.WARN, "Save not finished by the caller in time");
                    return;
                }
            }
            Report(worker, 100);
        }

        /// <summary>A restore: the server's job, the report of what it left out, then 100 %.</summary>
        private void Restore(BackgroundWorker worker, Func<int> serverJob)
        {
            Report(worker, 10);
            Result = serverJob();
            RestoreReport report = SM.GetRestoreReport();
            ErrorDataList = report != null ? report.ErrorDataList : new List<string>();
            Report(worker, 100);
        }

        private static void Report(BackgroundWorker worker, int percent)
        {
            if (worker.WorkerReportsProgress)
            {
                worker.ReportProgress(percent);
            }
        }
    }
}
