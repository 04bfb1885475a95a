/*
 * Drives the ResultSelector of the settings log-on dialog directly, without showing any dialog.
 * Each test checks both the LoginDialogResultState it returns and the authority left in
 * Password.UserPassed. A correct administrator log-on grants ADMIN. A wrong password or an empty
 * user name gives Fail and resets the authority to NONE, and null data (a closed dialog) gives
 * Cancel. The class is in the shared database server collection, so the global authority is not
 * changed by another test running in parallel.
 */
using System.Reflection;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using MahApps.Metro.Controls.Dialogs;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// The log-on asked before the settings screen opens (MainAPResource.MahAppsMetroLoginDialogSetting):
    /// the user and password are checked by the database stand-in and the authority they give is kept.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class SettingsLogOnTests
    {
        private static LoginDialogData Entered(string user, string password)
        {
            LoginDialogData data = new LoginDialogData();
            // The properties are set by name through reflection; if one is renamed, GetProperty
            // returns null and SetValue throws instead of the test silently passing.
            typeof(LoginDialogData).GetProperty("Username").SetValue(data, user);
            typeof(LoginDialogData).GetProperty("Password").SetValue(data, password);
            return data;
        }

        private static LoginDialogResultState Check(LoginDialogData data)
        {
            // The selector's result is cast, so it throws InvalidCastException if it ever returns
            // another type.
            return (LoginDialogResultState)MainAPResource.MahAppsMetroLoginDialogSetting.ResultSelector(data);
        }

        [Fact]
        public void AnAdministratorMayChangeTheSettings()
        {
            LoginDialogResultState state = Check(Entered("admin", "admin1234"));

            Assert.Equal(LoginResult.OK, state.Result);
            Assert.Equal(ConstantManager.AuthorityLevel.ADMIN, Password.UserPassed);
        }

        [Fact]
        public void AWrongPasswordOrEmptyEntryIsRefusedAndTakesTheAuthorityAway()
        {
            // Logging on first means the NONE below shows a failed log-on takes away authority
            // already granted, not merely that none was given.
            Check(Entered("admin", "admin1234"));

            Assert.Equal(LoginResult.Fail, Check(Entered("admin", "wrong")).Result);
            Assert.Equal(ConstantManager.AuthorityLevel.NONE, Password.UserPassed);
            // Authority is granted again so the empty-user case is tested against ADMIN too.
            Check(Entered("admin", "admin1234"));
            Assert.Equal(LoginResult.Fail, Check(Entered(string.Empty, "admin1234")).Result);
            Assert.Equal(ConstantManager.AuthorityLevel.NONE, Password.UserPassed);
        }

        [Fact]
        public void ClosingTheDialogIsACancel()
        {
            // null is what a closed dialog passes to the selector.
            LoginDialogResultState state = Check(null);

            Assert.Equal(LoginResult.Cancel, state.Result);
        }
    }
}
