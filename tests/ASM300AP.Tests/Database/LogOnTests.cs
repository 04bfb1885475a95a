using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Database
{
    /// <summary>
    /// Log-on as the log-on dialog does it after the name and password were checked: the permission
    /// controller loads the user, and the program reads the user back by its sequence number.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class LogOnTests
    {
        [Fact]
        public void SeedAdministratorLogsOnAndIsReadBack()
        {
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider())
            {
                provider.UserId = "admin";
                PermissionController.Instance.LoadUserInfo(provider);
            }
            UserDataModel userData = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);

            Assert.Equal("admin", userData.UserId);
            Assert.Equal((int)AsDbInterface.Enum.AdminFlagType.ADMIN, userData.AdminFlag);
        }

        [Fact]
        public void StoredPasswordOfLoggedOnUserDecryptsToTheTypedOne()
        {
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider { UserId = "operator" })
            {
                PermissionController.Instance.LoadUserInfo(provider);
            }
            string password;

            Assert.True(DBCommon.TDesToString(PermissionController.Instance.LogOnUserInfo.Password, out password));
            Assert.Equal("operator1", password);
            Assert.False(DBCommon.TDesToString("not the stored form", out password));
        }

        [Fact]
        public void UnknownUserCannotBeLoaded()
        {
            using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider { UserId = "nobody" })
            {
                Assert.Throws<System.InvalidOperationException>(() => PermissionController.Instance.LoadUserInfo(provider));
            }
        }

        [Fact]
        public void DirectoryLogOnIsRefusedWithoutContactWhenNotInUse()
        {
            int ldapReturnCode;

            UserDataModel user = ADAccess.GetLDAPUser("admin", "admin1234", false, out ldapReturnCode);

            Assert.Null(user);
            Assert.Equal(0, ldapReturnCode);
        }
    }
}
