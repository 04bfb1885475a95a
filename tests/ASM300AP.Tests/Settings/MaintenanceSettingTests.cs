using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The maintenance page's jobs as MaintenanceInnerSaveLord runs them: a settings file that can't be loaded,
    /// the timeline data saved and loaded, and the settings initialized.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class MaintenanceSettingTests
    {
        private readonly AsdbServerFixture _server;

        public MaintenanceSettingTests(AsdbServerFixture server)
        {
            _server = server;
        }

        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void LoadOfAnUnreadableFileFailsAndNamesIt()
        {
            string file = Path.Combine(_server.DataFolder, "broken.bak");
            File.WriteAllText(file, "not a saved database");
            StatusCheck check = new StatusCheck();

            Run(worker => check.LoadDBData(file, worker));

            Assert.Equal((int)StatusCheck.ResultValue.Error, check.Result);
            Assert.Equal(new[] { "broken.bak" }, check.ErrorDataList);
        }

        [Fact]
        public void TimelineDataIsSavedAndLoadedAndABrokenFileIsRefused()
        {
            string file = Path.Combine(_server.DataFolder, "timeline.tba");
            string broken = Path.Combine(_server.DataFolder, "broken.tba");
            File.WriteAllText(broken, "not timeline data");
            StatusCheck check = new StatusCheck();

            bool saveFailed = Run(worker => new DatabaseMaintenance().SaveTLDBData(file, worker));
            Run(worker => check.LoadTLDBData(file, worker));
            int loaded = check.Result;
            Run(worker => check.LoadTLDBData(broken, worker));

            Assert.False(saveFailed);
            Assert.True(File.Exists(file));
            Assert.Equal(0, loaded);
            Assert.NotEqual(0, check.Result);
        }

        [Fact]
        public void InitializationReturnsTheSettingsToTheirFirstState()
        {
            Asdb.AddGroupSetting(new GroupSettingModel { GroupName = "Before initialization", ScreenCount = 1 });

            StatusCheck check = new StatusCheck();
            Run(worker => check.InitializeDBData(worker));
            Collection<CameraGroupModel> groups = null;
            Asdb.GetGroupList(ref groups);
            Collection<LogInfoModel> logs = null;
            Asdb.GetAlarmLog2(false, ref logs);

            Assert.Equal(0, check.Result);
            Assert.DoesNotContain(groups, g => g.GroupName == "Before initialization");
            Assert.Contains(groups, g => g.GroupName == "Ground floor");
            Assert.NotEmpty(logs);
        }

        /// <summary>Runs a job as the page's progress worker does; true when the job failed.</summary>
        private static bool Run(Action<BackgroundWorker> prepare)
        {
            bool failed = false;
            using (BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true })
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                worker.RunWorkerCompleted += (sender, e) =>
                {
                    failed = e.Error != null;
                    done.Set();
                };
                prepare(worker);
                worker.RunWorkerAsync();
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            }
            return failed;
        }
    }
}
