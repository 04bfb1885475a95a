using System;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// The rules of a password change (AsmChangePasswordDialog) and the change itself in the database.
    /// </summary>
    public static class PasswordChange
    {
        /// <summary>
        /// Checks a new password before the database is asked: it must be given, typed the same twice, and
        /// differ from the current one. Null when it may be used, otherwise the message saying what is wrong.
        /// </summary>
        public static string CheckNewPassword(string current, string newPassword, string confirmation)
        {
            if (string.IsNullOrEmpty(newPassword))
            {
                return MainAPResource.PWD_MSG_NEW_EMPTY;
            }
            if (newPassword != confirmation)
            {
                return MainAPResource.PWD_MSG_NEW_DIFFER;
            }
            if (newPassword == current)
            {
                return MainAPResource.PWD_MSG_NEW_SAME;
            }
            return null;
        }

        /// <summary>
        /// Changes the user's password in the database, which checks the current one: OK when changed, Fail
        /// when the current password is wrong (or the user unknown), Error when the database refused or could
        /// not be reached.
        /// </summary>
        public static ChangePasswordResult Change(string userId, string current, string newPassword)
        {
            try
            {
                int ret = ASDBRemoteObjectManager.Instance.ASDB.ChangePassword(userId, current, newPassword);
                return ret == 0 ? ChangePasswordResult.OK : ret == 1 ? ChangePasswordResult.Fail : ChangePasswordResult.Error;
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Password change failed: " + ex.Message);
                return ChangePasswordResult.Error;
            }
        }

        /// <summary>The message of a refused change.</summary>
        public static string MessageOf(ChangePasswordResult result)
        {
            switch (result)
            {
                case ChangePasswordResult.Fail:
                    return MainAPResource.PWD_MSG_CURRENT_WRONG;
                case ChangePasswordResult.Error:
                    return MainAPResource.M_DBACCESS_ERROR;
                default:
                    return string.Empty;
            }
        }
    }
}
