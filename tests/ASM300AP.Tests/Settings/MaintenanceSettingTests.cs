using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The maintenance page's jobs as MaintenanceInnerSaveLord runs them: the settings saved with this PC's
    /// files (the local part at 50 %) and loaded back, the timeline data saved and loaded, and the settings
    /// initialized.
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
        public void LoadedSettingsBringBackTheServersSettingsThisPcsFilesAndTheGroupFolders()
        {
            string file = Path.Combine(_server.DataFolder, "restore.bak");
            string local = Path.Combine(SettingsFolder(), "LoadTest.ini");
            File.WriteAllText(local, "saved");
            RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "HD300RefreshRate", 5);
            Asdb.SetGroupHierarchyInfo(new List<HierarchySettingModel> { new HierarchySettingModel { HierarchyID = 1, NodeName = "Floor 1" } },
                new List<HierarchyGroupModel> { new HierarchyGroupModel { HierarchyID = 1, GroupID = 1, GroupName = "Ground floor" } });
            StatusCheck check = new StatusCheck();
            Save(check, file);
            File.WriteAllText(local, "changed");
            RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "HD300RefreshRate", 9);
            Asdb.SetGroupHierarchyInfo(new List<HierarchySettingModel>(), new List<HierarchyGroupModel>());

            Run(worker => check.LoadDBData(file, worker), percent => { });
            List<HierarchySettingModel> folders = null;
            List<HierarchyGroupModel> placed = null;
            Asdb.GetGroupHierarchyInfo(ref folders, ref placed);

            Assert.Equal(0, check.Result);
            Assert.Equal(5, RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "HD300RefreshRate"));
            Assert.Equal("saved", File.ReadAllText(local));
            Assert.Equal("Floor 1", Assert.Single(folders).NodeName);
            Assert.Equal(1, Assert.Single(placed).HierarchyID);
        }

        [Fact]
        public void LoadOfAnUnreadableFileFailsAndNamesIt()
        {
            string file = Path.Combine(_server.DataFolder, "broken.bak");
            File.WriteAllText(file, "not a saved database");
            StatusCheck check = new StatusCheck();

            Run(worker => check.LoadDBData(file, worker), percent => { });

            Assert.Equal((int)StatusCheck.ResultValue.Error, check.Result);
            Assert.Equal(new[] { "broken.bak" }, check.ErrorDataList);
        }

        [Fact]
        public void LoadThatCannotWriteThisPcsFilesBackReportsTheSettingsImportFailure()
        {
            string file = Path.Combine(_server.DataFolder, "unwritable.bak");
            string local = Path.Combine(SettingsFolder(), "Unwritable.ini");
            File.WriteAllText(local, "saved");
            StatusCheck check = new StatusCheck();
            Save(check, file);
            File.Delete(local);
            Directory.CreateDirectory(local);
            try
            {
                Run(worker => check.LoadDBData(file, worker), percent => { });
            }
            finally
            {
                Directory.Delete(local);
            }

            Assert.Equal((int)StatusCheck.ResultValue.RegistryError, check.Result);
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
        public void InitializationReturnsTheSettingsToTheirFirstState()
        {
            Asdb.AddGroupSetting(new GroupSettingModel { GroupName = "Before initialization", ScreenCount = 1 });

            StatusCheck check = new StatusCheck();
            Run(worker => check.InitializeDBData(worker), percent => { });
            Collection<CameraGroupModel> groups = null;
            Asdb.GetGroupList(ref groups);
            Collection<LogInfoModel> logs = null;
            Asdb.GetAlarmLog2(false, ref logs);

            Assert.Equal(0, check.Result);
            Assert.DoesNotContain(groups, g => g.GroupName == "Before initialization");
            Assert.Contains(groups, g => g.GroupName == "Ground floor");
            Assert.NotEmpty(logs);
        }

        /// <summary>This PC's settings folder, made when missing.</summary>
        private static string SettingsFolder()
        {
            string folder = Path.Combine(ConstantManager.GetAssemblyPath(), ConstantManager.Instance.GetAsString("SettingsINIFilePath"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Saves the settings into the file as the page does: the server's part, then this PC's files at 50 %.</summary>
        private static void Save(StatusCheck check, string file)
        {
            using (DatabaseMaintenance maintenance = new DatabaseMaintenance())
            {
                maintenance.SetSaveFilePath(file);
                Run(worker => check.SaveDBData(file, worker), percent =>
                {
                    if (percent == StatusCheck.SAVE_PAUSE_PERCENT)
                    {
                        maintenance.SaveDBDataLocal();
                        while (maintenance.Progress != 100)
                        {
                            Thread.Sleep(100);
                        }
                        check.FinishProcess(check.Result);
                    }
                });
            }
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
