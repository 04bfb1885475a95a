/*
 * Writes a marker ini into this PC's settings folder and saves the database to a backup file with
 * StatusCheck on a BackgroundWorker. When the save reports SAVE_PAUSE_PERCENT, DatabaseMaintenance
 * saves the local settings, the handler waits for its Progress to reach 100, and StatusCheck then
 * finishes with its own result. The marker is then overwritten and the backup loaded, and both
 * results must be 0 with the marker back at "Saved=1".
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The maintenance page's save and load as the settings tab runs them: the database saved with this PC's
    /// settings files added at 50 %, and loaded back.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class MaintenanceSettingTests
    {
        private readonly AsdbServerFixture _server;

        public MaintenanceSettingTests(AsdbServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ThisPcsSettingsFilesSavedWithTheDatabaseAreLoadedBack()
        {
            // The backup is written into the fixture's data folder.
            string file = Path.Combine(_server.DataFolder, "settings.bak");
            string folder = Path.Combine(ConstantManager.GetAssemblyPath(), ConstantManager.Instance.GetAsString("SettingsINIFilePath"));
            string local = Path.Combine(folder, "MaintenanceTest.ini");
            Directory.CreateDirectory(folder);
            // "Saved=1" is the content the load must bring back after it is overwritten with
            // "Saved=0".
            File.WriteAllText(local, "Saved=1");
            StatusCheck check = new StatusCheck();
            DatabaseMaintenance maintenance = new DatabaseMaintenance();
            maintenance.SetSaveFilePath(file);

            Run(worker =>
            {
                // Both the save and the progress handler are set up inside prepare, which runs
                // before RunWorkerAsync, so the handler is attached before any progress is
                // reported.
                check.SaveDBData(file, worker);
                worker.ProgressChanged += (sender, e) =>
                {
                    if (e.ProgressPercentage == StatusCheck.SAVE_PAUSE_PERCENT)
                    {
                        maintenance.SaveDBDataLocal();
                        // Polls every 100 ms with no limit of its own; the 30-second wait in Run
                        // bounds the whole job.
                        while (maintenance.Progress != 100)
                        {
                            Thread.Sleep(100);
                        }
                        // Hands StatusCheck its current result so the save can finish after the
                        // local settings are written.
                        check.FinishProcess(check.Result);
                    }
                };
            });
            int saved = check.Result;
            File.WriteAllText(local, "Saved=0");
            // Loads the backup back, which must restore the marker file's saved content.
            Run(worker => check.LoadDBData(file, worker));

            Assert.Equal(0, saved);
            Assert.Equal(0, check.Result);
            Assert.Equal("Saved=1", File.ReadAllText(local));
            File.Delete(local);
        }

        /// <summary>Runs a job as the page's progress worker does; true when the job failed.</summary>
        private static bool Run(Action<BackgroundWorker> prepare)
        {
            // Set by the completion handler when the job ended with an exception.
            bool failed = false;
            using (BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true })
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                worker.RunWorkerCompleted += (sender, e) =>
                {
                    failed = e.Error != null;
                    // Releases the wait below only once the worker has completed.
                    done.Set();
                };
                // Lets the caller attach work and handlers before the worker starts.
                prepare(worker);
                worker.RunWorkerAsync();
                // Fails the test if the job has not completed within 30 seconds.
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            }
            return failed;
        }
    }
}
