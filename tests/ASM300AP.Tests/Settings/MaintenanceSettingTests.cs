using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The maintenance page's jobs as MaintenanceInnerSaveLord runs them: the settings saved with this PC's
    /// files (the local part at 50 %), the timeline data saved and loaded, and the log and the settings initialized.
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
        public void SavedSettingsHoldThisPcsPartAndShowTheWholeProgress()
        {
            string file = Path.Combine(_server.DataFolder, "settings.bak");
            StatusCheck check = new StatusCheck();
            List<int> shown = new List<int>();
            using (DatabaseMaintenance maintenance = new DatabaseMaintenance())
            {
                maintenance.SetSaveFilePath(file);
                Run(worker => check.SaveDBData(file, worker), percent =>
                {
                    if (percent == 50)
                    {
                        if (check.Result == 0)
                        {
                            maintenance.SaveDBDataLocal();
                            while (true)
                            {
                                lock (shown)
                                {
                                    shown.Add(maintenance.Progress);
                                }
                                if (maintenance.Progress == 100)
                                {
                                    break;
                                }
                                Thread.Sleep(100);
                            }
                        }
                        check.FinishProcess(check.Result);
                    }
                    else
                    {
                        lock (shown)
                        {
                            shown.Add(percent);
                        }
                    }
                });
            }

            Assert.Equal(0, check.Result);
            Assert.Contains(100, shown);
            Assert.All(shown, p => Assert.InRange(p, 0, 100));
            Assert.NotNull(XDocument.Load(file).Root.Element(DatabaseMaintenance.LOCAL_FILES_ELEMENT));
        }

        [Fact]
        public void TimelineDataIsSavedAndLoadedAndABrokenFileIsRefused()
        {
            string file = Path.Combine(_server.DataFolder, "timeline.tba");
            string broken = Path.Combine(_server.DataFolder, "broken.tba");
            File.WriteAllText(broken, "not timeline data");
            StatusCheck check = new StatusCheck();

            bool saveFailed = Run(worker => new DatabaseMaintenance().SaveTLDBData(file, worker), percent => { });
            Run(worker => check.LoadTLDBData(file, worker), percent => { });
            int loaded = check.Result;
            Run(worker => check.LoadTLDBData(broken, worker), percent => { });

            Assert.False(saveFailed);
            Assert.True(File.Exists(file));
            Assert.Equal(0, loaded);
            Assert.NotEqual(0, check.Result);
        }

        [Fact]
        public void InitializationEmptiesTheLogAndReturnsTheSettingsToTheirFirstState()
        {
            Asdb.AddGroupSetting(new GroupSettingModel { GroupName = "Before initialization", ScreenCount = 1 });

            bool logDeleted = Asdb.DeleteAllLogInfo();
            Collection<LogInfoModel> logs = null;
            Asdb.GetAlarmLog2(false, ref logs);
            int logsAfterLogInitialization = logs.Count;
            StatusCheck check = new StatusCheck();
            Run(worker => check.InitializeDBData(worker), percent => { });
            Collection<CameraGroupModel> groups = null;
            Asdb.GetGroupList(ref groups);
            Asdb.GetAlarmLog2(false, ref logs);

            Assert.True(logDeleted);
            Assert.Equal(0, logsAfterLogInitialization);
            Assert.Equal(0, check.Result);
            Assert.DoesNotContain(groups, g => g.GroupName == "Before initialization");
            Assert.Contains(groups, g => g.GroupName == "Ground floor");
            Assert.NotEmpty(logs);
        }

        /// <summary>Runs a job as the page's progress worker does; true when the job failed.</summary>
        private static bool Run(Action<BackgroundWorker> prepare, Action<int> progress)
        {
            bool failed = false;
            using (BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true })
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                worker.ProgressChanged += (sender, e) => progress(e.ProgressPercentage);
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
