using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Lorvolin.Bus.Asx.Stubs.AsdbServer;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The maintenance page's jobs as MaintenanceInnerSaveLord runs them: the settings saved with this PC's
    /// files (the local part at 50 %), the timeline data saved and loaded, the log and the settings initialized,
    /// and the reporting tables checked and written to the server.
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

        [Fact]
        public void ReportingTablesThatPassTheChecksAreWrittenToTheServer()
        {
            string folder = Path.Combine(_server.DataFolder, "Reporting");
            Directory.CreateDirectory(folder);
            string alarmTypes = Path.Combine(folder, "ReportIdAlarmType.csv");
            string sexes = Path.Combine(folder, "ReportIdSex.csv");
            File.WriteAllLines(alarmTypes, new[] { "0,Other", "1,Intruder", "2,Fire" });
            File.WriteAllLines(sexes, new[] { "1,Male", "2,Female" });
            ReportTypeManager manager = new ReportTypeManager(folder);

            // the ranges of the page's load: alarm types 0 to 19 (names up to 50), the others 1 to 255 (up to 20)
            bool checkedAlarmTypes = manager.CheckCsvFileReportId(alarmTypes, 0, 19, 50);
            bool checkedSexes = manager.CheckCsvFileReportId(sexes, 1, 255, 20);
            bool written = Asdb.WriteCsvFiles(new Dictionary<string, string>
            {
                { Path.GetFileName(alarmTypes), File.ReadAllText(alarmTypes) },
                { Path.GetFileName(sexes), File.ReadAllText(sexes) },
            });

            Assert.True(checkedAlarmTypes);
            Assert.True(checkedSexes);
            Assert.True(written);
            Assert.Equal(File.ReadAllText(sexes), File.ReadAllText(Path.Combine(_server.DataFolder, AsdbServerHost.CSV_FOLDER, "ReportIdSex.csv")));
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
