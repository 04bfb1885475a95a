using System.Collections.ObjectModel;
using System.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The group page's apply and delete as GroupSettingPart makes them: a new group is added, an applied
    /// change rewrites its split and cameras, and a group still used elsewhere is reported before it is deleted.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class GroupSettingTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void AnAppliedGroupKeepsItsNewSplitAndCamerasInAreaOrder()
        {
            GroupSettingModel group = new GroupSettingModel { GroupName = "Stairs", ScreenCount = 1 };
            group.SettingInfoCollection.Add(new GroupSettingInfoModel { AreaNo = 1, EquipmentId = 1, CameraId = 1 });
            Asdb.AddGroupSetting(group);
            int groupSeq = Groups().Single(g => g.GroupName == "Stairs").GroupSeq;

            GroupSettingModel change = new GroupSettingModel { CameraGroupSeq = groupSeq, GroupName = "Stairs", GroupDetail = "Both floors", ScreenCount = 4 };
            change.SettingInfoCollection.Add(new GroupSettingInfoModel { AreaNo = 2, EquipmentId = 1, CameraId = 1 });
            change.SettingInfoCollection.Add(new GroupSettingInfoModel { AreaNo = 1, EquipmentId = 1, CameraId = 2 });
            int updated = Asdb.UpdateGroupSetting(change);
            CameraGroupModel stored = Groups().Single(g => g.GroupSeq == groupSeq);
            Asdb.DeleteGroupSetting(new Collection<int> { groupSeq });

            Assert.Equal(0, updated);
            Assert.Equal(4, stored.ScreenCount);
            Assert.Equal(new[] { "Hall", "Entrance" }, stored.CameraGroupData.OrderBy(c => c.AreaNo).Select(c => c.CameraName));
        }

        [Fact]
        public void AGroupStillUsedIsReportedBeforeItsDeletionAndAnUnusedOneIsNot()
        {
            Asdb.AddGroupSetting(new GroupSettingModel { GroupName = "Unused", ScreenCount = 1 });
            int unused = Groups().Single(g => g.GroupName == "Unused").GroupSeq;
            Collection<int> seedGroup = new Collection<int> { 1 };
            Collection<int> newGroup = new Collection<int> { unused };

            int usedBySequence = Asdb.ConfirmSequenceUsage(seedGroup);
            int usedByUser = Asdb.ConfirmUserUsage(seedGroup);
            int newBySequence = Asdb.ConfirmSequenceUsage(newGroup);
            int newByUser = Asdb.ConfirmUserUsage(newGroup);
            Asdb.DeleteGroupSetting(newGroup);

            Assert.NotEqual(0, usedBySequence);
            Assert.NotEqual(0, usedByUser);
            Assert.Equal(0, newBySequence);
            Assert.Equal(0, newByUser);
            Assert.DoesNotContain(Groups(), g => g.GroupSeq == unused);
        }

        private static Collection<CameraGroupModel> Groups()
        {
            Collection<CameraGroupModel> groups = null;
            Asdb.GetGroupList(ref groups);
            return groups;
        }
    }
}
