using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// The password change offered at log-on (and forced when the password expired): its rules, and the
    /// change in the database stand-in, after which the new password logs on and the old one does not.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class PasswordChangeTests
    {
        private static int Authenticate(string user, string password)
        {
            int adminFlag = 0, startMonitorStatus = 0, startGroupSeq = 0, startSequenceSeq = 0;
            return ASDBRemoteObjectManager.Instance.ASDB.UserAuthentication(user, password, ref adminFlag, ref startMonitorStatus, ref startGroupSeq, ref startSequenceSeq);
        }

        [Fact]
        public void ANewPasswordMustBeGivenTwiceAndDifferFromTheCurrentOne()
        {
            Assert.Equal(MainAPResource.PWD_MSG_NEW_EMPTY, PasswordChange.CheckNewPassword("operator1", string.Empty, string.Empty));
            Assert.Equal(MainAPResource.PWD_MSG_NEW_DIFFER, PasswordChange.CheckNewPassword("operator1", "secret22", "secret23"));
            Assert.Equal(MainAPResource.PWD_MSG_NEW_SAME, PasswordChange.CheckNewPassword("operator1", "operator1", "operator1"));
            Assert.Null(PasswordChange.CheckNewPassword("operator1", "secret22", "secret22"));
        }

        [Fact]
        public void AWrongCurrentPasswordChangesNothing()
        {
            ChangePasswordResult result = PasswordChange.Change("operator", "not-the-password", "secret22");

            Assert.Equal(ChangePasswordResult.Fail, result);
            Assert.Equal(MainAPResource.PWD_MSG_CURRENT_WRONG, PasswordChange.MessageOf(result));
            Assert.Equal(0, Authenticate("operator", "operator1"));
            Assert.Equal(ChangePasswordResult.Fail, PasswordChange.Change("nobody", "operator1", "secret22"));
        }

        [Fact]
        public void TheNewPasswordLogsOnAndTheOldOneNoLonger()
        {
            Assert.Equal(ChangePasswordResult.OK, PasswordChange.Change("operator", "operator1", "secret22"));
            try
            {
                Assert.Equal(0, Authenticate("operator", "secret22"));
                Assert.NotEqual(0, Authenticate("operator", "operator1"));
                Assert.True(ASDBRemoteObjectManager.Instance.ASDB.CheckLimitDateTime("operator"));
            }
            finally
            {
                Assert.Equal(ChangePasswordResult.OK, PasswordChange.Change("operator", "secret22", "operator1"));
            }
            Assert.Equal(0, Authenticate("operator", "operator1"));
        }
    }
}
