using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Database
{
    /// <summary>
    /// The maintenance screen's save and restore of the database: the jobs StatusCheck gives the progress
    /// worker, run through the service manager of the server PC.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class MaintenanceTests
    {
        private readonly AsdbServerFixture _server;

        public MaintenanceTests(AsdbServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void SavedDatabaseIsRestoredOverLaterChanges()
        {
            string file = Path.Combine(_server.DataFolder, "backup.bak");
            StatusCheck check = new StatusCheck();
            Run(worker => check.SaveDBData(file, worker), percent =>
            {
                if (percent == StatusCheck.SAVE_PAUSE_PERCENT)
                {
                    check.FinishProcess(check.Result);
                }
            });
            int saved = check.Result;
            string taken = string.Empty;
            SMRemoteObjectManager.Instance.DBMaintenance.GetSyncDBDt(file, ref taken);
            ASDBRemoteObjectManager.Instance.ASDB.AddGroupSetting(new GroupSettingModel { GroupName = "Added after the save" });

            Run(worker => check.LoadDBData(file, worker), percent => { });
            Collection<CameraGroupModel> groups = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);

            Assert.Equal(0, saved);
            Assert.Equal(17, taken.Length);
            Assert.Equal(0, check.Result);
            Assert.Empty(check.ErrorDataList);
            Assert.DoesNotContain(groups, g => g.GroupName == "Added after the save");
            Assert.Contains(groups, g => g.GroupName == "Ground floor");
        }

        [Fact]
        public void RestoreOfAnUnreadableFileFailsAndNamesIt()
        {
            string file = Path.Combine(_server.DataFolder, "broken.bak");
            File.WriteAllText(file, "not a saved database");
            StatusCheck check = new StatusCheck();

            Run(worker => check.LoadDBData(file, worker), percent => { });

            Assert.Equal((int)StatusCheck.ResultValue.Error, check.Result);
            Assert.Equal(new[] { "broken.bak" }, check.ErrorDataList);
        }

        private static void Run(Action<BackgroundWorker> prepare, Action<int> progress)
        {
            using (BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true })
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                worker.ProgressChanged += (sender, e) => progress(e.ProgressPercentage);
                worker.RunWorkerCompleted += (sender, e) => done.Set();
                prepare(worker);
                worker.RunWorkerAsync();
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            }
        }
    }
}
