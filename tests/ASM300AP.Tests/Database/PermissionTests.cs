using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Xunit;

namespace ASM300AP.Tests.Database
{
    /// <summary>
    /// The authority checks the program makes on the logged-on user: function categories of the user's
    /// level and the equipments and cameras given to the user.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class PermissionTests
    {
        [Fact]
        public void OperatorLevelGrantsOnlyItsCategories()
        {
            LogOn("operator");

            Assert.True(PermissionController.Instance.QueryCommandCategory("play"));
            Assert.True(PermissionController.Instance.QueryCommandCategory("default"));
            Assert.False(PermissionController.Instance.QueryCommandCategory("alarmLogDelete"));
            Assert.False(PermissionController.Instance.QueryCommandCategory(null));
            Assert.Equal(2, PermissionController.Instance.LogOnUserInfo.OperateLevelInfo.OperateLevel);
        }

        [Fact]
        public void OperatorSeesOnlyTheGivenEquipmentAndCamera()
        {
            LogOn("operator");
            EnableCameraCollection enabled = PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras;

            Assert.True(enabled.Contains((int)CameraPartition.TargetKind.EQUIPMENT_ID, 1));
            Assert.True(enabled.Contains(EnumCameraPartitionType.InEquipmentCameraOfEquipmentNarrowScope, 1));
            Assert.False(enabled.Contains(1, 2));
            Assert.False(enabled.Contains(0, 2));
        }

        [Fact]
        public void AdministratorWithoutPartitionSeesEveryCamera()
        {
            LogOn("admin");
            EnableCameraCollection enabled = PermissionController.Instance.LogOnUserInfo.CameraPartition.EnableCameras;

            Assert.True(enabled.Contains(1, 2));
            Assert.True(PermissionController.Instance.QueryCommandCategory("alarmLogDelete"));
        }

        [Fact]
        public void CommandsAreGrantedThroughTheirCategory()
        {
            LogOn("operator");
            CommandInfo alarmLog;
            CommandInfo unknown;

            bool known = PermissionController.Instance.QueryCommand("AlarmLog", null, out alarmLog);
            bool notKnown = PermissionController.Instance.QueryCommand("NoSuchCommand", null, out unknown);

            Assert.True(known);
            Assert.Equal(CommandStatus.Success, alarmLog.CommandStatus);
            Assert.False(notKnown);
            Assert.Equal(CommandStatus.Failure, unknown.CommandStatus);
        }

        private static void LogOn(string userId)
        {
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider { UserId = userId })
            {
                PermissionController.Instance.LoadUserInfo(provider);
            }
        }
    }
}
