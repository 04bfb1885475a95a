using System.Collections.ObjectModel;
using System.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The user pages' work on the database: users added, changed and deleted as the user page does it,
    /// the functions a level grants as the level page saves them, and what the database refuses.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class UserSettingTests
    {
        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void AnAddedUserLogsOnIsChangedWithoutANewPasswordAndIsDeleted()
        {
            int added = Asdb.AddUserInfo(new UserDataModel { UserId = "guard1", AdminFlag = 0, OperateLevel = 2 }, "guard1pass");
            int userSeq = Asdb.GetUserCheckInfo("guard1");
            int logOnNew = Authenticate("guard1", "guard1pass");
            UserDataModel user = null;
            Asdb.GetUserInfo(userSeq, ref user);
            user.AdminFlag = 1;
            user.OperateLevel = 1;
            int changed = Asdb.UpdateUserInfo(user, string.Empty);
            UserDataModel stored = null;
            Asdb.GetUserInfo(userSeq, ref stored);
            int logOnChanged = Authenticate("guard1", "guard1pass");
            int deleted = Asdb.DeleteUserInfo(new Collection<int> { userSeq });

            Assert.Equal(0, added);
            Assert.NotEqual(0, userSeq);
            Assert.Equal(0, logOnNew);
            Assert.Equal(0, changed);
            Assert.Equal(1, stored.AdminFlag);
            Assert.Equal(1, stored.OperateLevel);
            Assert.Equal(0, logOnChanged);
            Assert.Equal(0, deleted);
            Assert.Equal(0, Asdb.GetUserCheckInfo("guard1"));
        }

        [Fact]
        public void AUserOfALevelGetsTheFunctionsTheLevelPageSaved()
        {
            LevelSettingModel level = new LevelSettingModel();
            level.CategoryCollection.Add("default");
            level.CategoryCollection.Add("play");
            level.CategoryCollection.Add("download");
            int saved = Asdb.UpdateLevelSetting(3, level);
            LevelSettingModel stored = new LevelSettingModel();
            Asdb.GetLevelSetting(3, ref stored);
            Asdb.AddUserInfo(new UserDataModel { UserId = "viewer3", OperateLevel = 3 }, "viewer3pass");
            LogOnUserInfo logOnUser = null;
            Asdb.GetLogOnUserInfo("viewer3", ref logOnUser);
            Asdb.DeleteUserInfo(new Collection<int> { Asdb.GetUserCheckInfo("viewer3") });

            Assert.Equal(0, saved);
            Assert.Equal(new[] { "default", "download", "play" }, stored.CategoryCollection.OrderBy(c => c));
            Assert.Contains("download", logOnUser.OperateLevelInfo.Categories);
            Assert.DoesNotContain("control", logOnUser.OperateLevelInfo.Categories);
        }

        [Fact]
        public void ATakenUserIdAndDeletingTheLastAdministratorAreRefused()
        {
            Collection<UserDataModel> users = null;
            Asdb.GetUserList(ref users);
            int administrators = users.Count(u => u.AdminFlag == 1);

            int again = Asdb.AddUserInfo(new UserDataModel { UserId = "admin", AdminFlag = 1 }, "other1234");
            int lastAdministrator = Asdb.DeleteUserInfo(new Collection<int>(users.Where(u => u.AdminFlag == 1).Select(u => u.UserSeq).ToList()));
            Collection<UserDataModel> after = null;
            Asdb.GetUserList(ref after);

            Assert.NotEqual(0, again);
            Assert.NotEqual(0, lastAdministrator);
            Assert.Equal(users.Count, after.Count);
            Assert.Equal(administrators, after.Count(u => u.AdminFlag == 1));
        }

        private static int Authenticate(string userId, string password)
        {
            int adminFlag = 0;
            int startMonitorStatus = 0;
            int startGroupSeq = 0;
            int startSequenceSeq = 0;
            return Asdb.UserAuthentication(userId, password, ref adminFlag, ref startMonitorStatus, ref startGroupSeq, ref startSequenceSeq);
        }
    }
}
