using System;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Properties
{
    /// <summary>
    /// The settings of the log-on asked before the settings screen opens.
    /// </summary>
    internal partial class MainAPResource
    {
        /// <summary>
        /// Settings of the MahApps log-on dialog: the texts of this resource, and the check of the user and
        /// password entered against the database, handed on as a LoginDialogResultState.
        /// </summary>
        internal static LoginDialogSettings MahAppsMetroLoginDialogSetting
        {
            get
            {
                return new LoginDialogSettings
                {
                    UsernameWatermark = M_DIALOG_LOGIN,
                    PasswordWatermark = M_DIALOG_PASSWORD,
                    ResultSelector = CheckLogOn,
                };
            }
        }

        /// <summary>Checks the user and password entered; Password keeps the authority they give.</summary>
        internal static LoginDialogResultState CheckLogOn(LoginDialogData data)
        {
            if (data == null)
            {
                return new LoginDialogResultState(LoginResult.Cancel);
            }
            if (string.IsNullOrEmpty(data.Username) || string.IsNullOrEmpty(data.Password))
            {
                Password.Set((int?)null);
                return new LoginDialogResultState(LoginResult.Fail);
            }
            try
            {
                int adminFlag = 0, startMonitorStatus = 0, startGroupSeq = 0, startSequenceSeq = 0;
                int ret = ASDBRemoteObjectManager.Instance.ASDB.UserAuthentication(data.Username, data.Password,
                    ref adminFlag, ref startMonitorStatus, ref startGroupSeq, ref startSequenceSeq);
                if (ret != 0)
                {
                    Password.Set((int?)null);
                    return new LoginDialogResultState(LoginResult.Fail);
                }
                Password.Set(adminFlag);
                return new LoginDialogResultState(LoginResult.OK);
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Log-on check failed: " + ex.Message);
                return new LoginDialogResultState(LoginResult.Error);
            }
        }
    }
}
