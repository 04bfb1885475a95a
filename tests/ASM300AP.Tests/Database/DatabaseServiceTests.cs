using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Database
{
    /// <summary>
    /// The database contract as the settings screens use it: what is added is read back, updates and
    /// deletes change the tables, and the usage checks see the references.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class DatabaseServiceTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void AddedEquipmentIsReadBackWithNewIds()
        {
            EquipmentModel equipment = new EquipmentModel { EquipmentType = (int)DBEquipmentType.Recorder, EquipmentName = "Added recorder" };
            equipment.CameraList.Add(1, new CameraModel { ChannelId = 1, CameraName = "Gate" });
            equipment.CameraList.Add(2, new CameraModel { ChannelId = 2, CameraName = "Yard" });

            int ret = Asdb.AddEquipmentInfo(ref equipment);
            EquipmentModel read = null;
            Asdb.GetEquipmentInfo(equipment.EquipmentId, ref read);
            CameraModel camera = null;
            Asdb.GetCameraInfo(equipment.CameraList[2].CameraId, ref camera);

            Assert.Equal(0, ret);
            Assert.NotEqual(0, equipment.EquipmentId);
            Assert.Equal("Added recorder", read.EquipmentName);
            Assert.Equal(new[] { "Gate", "Yard" }, read.CameraList.Values.Select(c => c.CameraName));
            Assert.Equal("Yard", camera.CameraName);
            Assert.Equal(equipment.EquipmentId, camera.EquipmentId);
        }

        [Fact]
        public void GroupWithTakenNameIsRefusedAndDeletedGroupIsGone()
        {
            GroupSettingModel group = new GroupSettingModel { GroupName = "Car park", ScreenCount = 1 };
            group.SettingInfoCollection.Add(new GroupSettingInfoModel { AreaNo = 1, EquipmentId = 1, CameraId = 2 });

            int added = Asdb.AddGroupSetting(group);
            int again = Asdb.AddGroupSetting(new GroupSettingModel { GroupName = "Car park" });
            Collection<CameraGroupModel> groups = null;
            Asdb.GetGroupList(ref groups);
            CameraGroupModel stored = groups.Single(g => g.GroupName == "Car park");
            Asdb.DeleteGroupSetting(new Collection<int> { stored.GroupSeq });
            Asdb.GetGroupList(ref groups);

            Assert.Equal(0, added);
            Assert.Equal((int)RetValue.DUPLICATE, again);
            Assert.Equal("Hall", stored.CameraGroupData.Single().CameraName);
            Assert.DoesNotContain(groups, g => g.GroupName == "Car park");
        }

        [Fact]
        public void CameraReferencesAreCountedAndRemoved()
        {
            EquipmentModel equipment = new EquipmentModel { EquipmentType = (int)DBEquipmentType.Camera, EquipmentName = "Lobby camera" };
            equipment.CameraList.Add(1, new CameraModel { ChannelId = 1, CameraName = "Lobby" });
            int equipmentId = 0;
            int cameraId = 0;
            Asdb.AddIndependentEquipmentInfo(equipment, ref equipmentId, ref cameraId);
            GroupSettingModel group = new GroupSettingModel { GroupName = "Lobby group" };
            group.SettingInfoCollection.Add(new GroupSettingInfoModel { AreaNo = 1, EquipmentId = equipmentId, CameraId = cameraId });
            Asdb.AddGroupSetting(group);

            int before = Asdb.CheckCamId(cameraId);
            Asdb.InitializeCameraIdSpecifiedCamera(cameraId);
            int after = Asdb.CheckCamId(cameraId);

            Assert.Equal(1, before);
            Assert.Equal(0, after);
        }

        [Fact]
        public void ReportDataWrittenToAnAlarmIsReadBackAndDeletedEntriesAreGone()
        {
            int updated = Asdb.UpdateAlarmLog(1, 1, 2, 3, 4, "checked by guard", 5, 1, 6);
            Collection<LogInfoModel> reported = null;
            Asdb.GetAlarmLog2(true, ref reported);
            Asdb.DeleteSpecificLogInfo("2");
            Collection<LogInfoModel> all = null;
            Asdb.GetAlarmLog2(false, ref all);

            Assert.Equal(0, updated);
            Assert.Equal("checked by guard", reported.Single(l => l.LogSeq == 1).Note);
            Assert.DoesNotContain(all, l => l.LogSeq == 2);
            Assert.Equal((int)RetValue.ERR, Asdb.UpdateAlarmLog(999, 1, 0, 0, 0, string.Empty, 0, 0, 0));
        }

        [Fact]
        public void ControllerNumbersFindTheirCameraGroupAndSequence()
        {
            CameraModel camera;
            CameraGroupModel group;
            SequenceListModel sequence;

            Assert.Equal(0, Asdb.GetControllerCameraInfo(2, out camera));
            Assert.Equal(0, Asdb.GetControllerGroupInfo(1, out group));
            Assert.Equal(0, Asdb.GetControllerSequenceInfo(1, out sequence));
            Assert.Equal("Hall", camera.CameraName);
            Assert.Equal("Ground floor", group.GroupName);
            Assert.Equal(1, sequence.SequenceSeq);
            Assert.Equal((int)RetValue.ERR, Asdb.GetControllerCameraInfo(9, out camera));
        }
    }
}
