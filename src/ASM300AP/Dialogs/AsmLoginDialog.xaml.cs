/*
 * Runs the login dialog. It checks the credentials against the remote database and, when the
 * database returns 1, tries a directory lookup instead. For add-on licences it must also get a
 * licence from a chosen server over HTTP before the dialog closes. OkButton_Click drives the flow:
 * it works out a LoginResult, then switches on it to write logs, show messages and hide the
 * dialog, and the caller reads the final outcome through Result. _loginFailedCount lives as long
 * as the dialog instance, so the retry limit counts across clicks. SetCalServerList rebuilds the
 * server combo box, and CalList_SelectionChanged switches the credential boxes between the
 * auto-login values and manual entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// AsmLoginDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class AsmLoginDialog : CustomDialog
    {
        /// <summary>
        /// Value 0 is kept for the server-list entry that opens the settings window rather than a
        /// real server. SetCalServerList adds real server IDs after it.
        /// </summary>
        const int CAL_SETTING_WINDOW_ID = 0;

        /// <summary>
        /// The caller reads this after the dialog hides. Paths that show an error message but keep
        /// the dialog open leave it unchanged, so it stays Non until an OK, retry-over or cancel
        /// path sets it.
        /// </summary>
        public LoginResult Result { get { return _result; } }
        /// <summary>
        /// Starts at 1, so the first failure is compared as count 1 against the limit. With a limit
        /// of 3, the third click in the counting branches (count 3) gives FailedRetryOver.
        /// </summary>
        private int _loginFailedCount  = 1;             // ログイン失敗回数

        private LoginResult _result = LoginResult.Non;
        /// <summary>
        /// This and the next three fields are filled by reference during UserAuthentication.
        /// </summary>
        private int _adminFlag;
        private int _startMonitorStatus;
        private int _startGroupSeq;
        private int _startSequenceSeq;

        /// <summary>
        /// Auto-login credentials are taken in the constructor. The password is kept in its stored
        /// form and passed through DBCommon.TDesToString each time it is written into the password
        /// box.
        /// </summary>
        private string _auto_UserName = string.Empty;
        private string _auto_Password = string.Empty;

        /// <summary>
        /// Reset to false before the password expiry check. When PasswordMode is 1 or HSMode is
        /// "1", a true value makes the click handler return before the result switch.
        /// </summary>
        private bool _cancelFlag = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AsmLoginDialog(object dataContext)
        {
            // The controls must exist before the licence check below touches CalList and the text
            // boxes.
            InitializeComponent();

            // Only add-on licences use server selection. Other categories hide the list, and the
            // credential boxes stay open for manual entry.
            if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category!= (int)LicenceCategory.AddOn)
            {
                CalList.Visibility = Visibility.Collapsed;
            }
            else
            {
                // With auto-login, the current logged-on user's credentials are filled in, so
                // picking a real server can reuse them without typing.
                if (App.MasterWindow.IsAutoLogin)
                {
                    _auto_UserName = PermissionController.Instance.LogOnUserInfo.UserId;
                    _auto_Password = PermissionController.Instance.LogOnUserInfo.Password;
                    this.UserNameTextBox.Text = _auto_UserName;
                    string result;
                    DBCommon.TDesToString(_auto_Password, out result);
                    this.PasswordTextBox.Password = result;
                }
                // The server last saved to the registry is selected first. SetCalServerList keeps
                // it only if its ID is still in the rebuilt list; otherwise it falls back to the
                // settings entry.
                int serverid = RegistryAssistant.Instance.OpeData.LoginCalServerID;
                this.CalList.SelectedValue = serverid;
                this.SetCalServerList();
            }
        }

        /// <summary>
        /// OK押下イベント
        /// </summary>
        private async void OkButton_Click(object sender, RoutedEventArgs e)
        {

            string userId = this.UserNameTextBox.Text;
            string password = this.PasswordTextBox.Password;
            LoginResult result = LoginResult.Non;

            // An empty user ID or password skips authentication and goes straight to the
            // retry-limit check in the else branch.
            if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(password))
            {
                // A return of 0 means the database accepted the credentials, and 1 leads to a
                // directory lookup. Any other value leaves result as Non, which the switch reports
                // as a login mistake without changing the failure counter.
                int ret = ASDBRemoteObjectManager.Instance.ASDB.UserAuthentication(userId, password, ref _adminFlag, ref _startMonitorStatus, ref _startGroupSeq, ref _startSequenceSeq);

                if (ret == 0)
                {
                    result = LoginResult.OK;

                    // Loading permission info by user ID fills LogOnUserInfo, which later steps
                    // read, such as the admin check for the settings entry.
                    using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider())
                    {
                        provider.UserId = userId;
                        PermissionController.Instance.LoadUserInfo(provider);
                    }

                    OperationLogWriter.Write("OPE_LOG_LOG_IN", 0, 0, "OPE_LOG_FORMNAME_LOGIN");

                    this._cancelFlag = false;
                    // Changes OK to LimitPasswordChange when the expiry check fails. The switch
                    // handles that like OK but passes it through unchanged as the dialog result.
                    CheckLimitPassword(userId, ref result);
                    if (ConstantManager.Instance.GetAsInt("PasswordMode") == 1)
                    {
                        if (this._cancelFlag)
                        {
                            return;
                        }
                    }
                    if (ConstantManager.Instance.GetAsString("HSMode") == "1")
                    {
                        if (this._cancelFlag)
                        {
                            return;
                        }
                    }
                }
                else if (ret == 1)
                {
                    ADConnectModel adConnectData = new ADConnectModel();
                    ASDBRemoteObjectManager.Instance.ASDB.GetADConnectInfo(ref adConnectData);
                    bool DoIPV6Check = false;
                    int ldapReturnCode = 0;
                    // A non-null user means the directory accepted the credentials. When it is
                    // null, ldapReturnCode separates a rejected login (0) from a communication
                    // failure (non-zero).
                    UserDataModel userdata = ADAccess.GetLDAPUser(userId, password, DoIPV6Check, out ldapReturnCode);
                    if (userdata != null)
                    {
                        using (LogOnUserInfoProvider provider = new LogOnUserInfoProvider())
                        {
                            provider.UserId = userdata.UserId;
                            PermissionController.Instance.LoadUserInfo(provider);
                            ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_OPERATIVESOFT_LOGIN", 0, 0, PermissionController.Instance.LogOnUserInfo.UserSeq);
                            result = LoginResult.OK;
                        }
                        OperationLogWriter.Write("OPE_LOG_LOG_IN", 0, 0, "OPE_LOG_FORMNAME_LOGIN");
                    }
                    else
                    {
                        BasicSettingModel dataCondition = new BasicSettingModel();
                        ASDBRemoteObjectManager.Instance.ASDB.GetSystemInfo(ref dataCondition);

                        // With the LOGINERROR option the configured limit is capped at 9, so a
                        // stored 12 is compared as 9. The cap changes only this local copy of the
                        // settings.
                        if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.LOGINERROR))
                        {
                            if (dataCondition.LogOnAuthenticationCount > 9)
                            {
                                dataCondition.LogOnAuthenticationCount = 9;
                            }
                        }
                        
                        // Retry-over needs the limit flag on and the counter at the limit. The
                        // check runs before the counter is incremented, so with a limit of 1 the
                        // first failure already blocks.
                        if (dataCondition.LogOnAuthenticationFlag && _loginFailedCount >= dataCondition.LogOnAuthenticationCount)
                        {
                            string strUserID = userId;
                            int iUserSeq = ASDBRemoteObjectManager.Instance.ASDB.GetUserCheckInfo(strUserID);
                            ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_OPERATIVESOFT_LOGIN_LIMIT_ERRER", 0, 0, iUserSeq);
                            result = LoginResult.FailedRetryOver;
                        }
                        else
                        {
                            // Below the limit, a general error entry is logged with user seq 0,
                            // and the LDAP return code decides which failure message the switch
                            // shows.
                            ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_OPERATIVESOFT_LOGIN_ERRER", 0, 0, 0);

                            if (ldapReturnCode == 0)
                            {
                                result = LoginResult.FailedAuthentication;
                            }
                            else
                            {
                                result = LoginResult.FailedLdapCommunication;
                            }
                        }
                    }

                    // ログイン失敗回数加算
                    _loginFailedCount++;
                }
                
            }
            else
            {
                // Same limit logic as the directory-failure path. Below the limit, result stays
                // Non, so the switch shows the ordinary mistake message.
                BasicSettingModel dataCondition = new BasicSettingModel();
                ASDBRemoteObjectManager.Instance.ASDB.GetSystemInfo(ref dataCondition);

                if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.LOGINERROR))
                {
                    if (dataCondition.LogOnAuthenticationCount > 9)
                    {
                        dataCondition.LogOnAuthenticationCount = 9;
                    }
                }

                if (dataCondition.LogOnAuthenticationFlag && _loginFailedCount >= dataCondition.LogOnAuthenticationCount)
                {
                    string strUserID = userId;
                    int iUserSeq = ASDBRemoteObjectManager.Instance.ASDB.GetUserCheckInfo(strUserID);
                    ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("SYS_LOG_OPERATIVESOFT_LOGIN_LIMIT_ERRER", 0, 0, iUserSeq);
                    result = LoginResult.FailedRetryOver;
                }
                
                // ログイン失敗回数加算
                _loginFailedCount++;
            }

            // The three success-like results share one path. Each failure result waits one second
            // before its message, and among failures only FailedRetryOver also closes the dialog.
            switch (result)
            {
                case LoginResult.OK:
                case LoginResult.PasswordChange:
                case LoginResult.LimitPasswordChange:
                    //到達ログインチェック
                    if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == (int)LicenceCategory.AddOn)
                    {
                        // Choosing the settings entry leaves the dialog open. Admins get the
                        // settings window, and others get the mistake message.
                        if ((int)CalList.SelectedValue == CAL_SETTING_WINDOW_ID)
                        {
                            UserDataModel userData = null;
                            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
                            if (userData.AdminFlag == (int)AsDbInterface.Enum.AdminFlagType.ADMIN)
                            {
                                Window owner = System.Windows.Application.Current.MainWindow;
                                var vm = owner.DataContext as AsmWindowViewModel;
                                CalSettingWindow window = new CalSettingWindow();
                                window.Owner = owner;
                                window.DataContext = vm;
                                // Scales the settings window by the main view model's factors so
                                // its size matches the main window's scaling.
                                window.Width = window.Width * vm.ScaleX;
                                window.Height = window.Height * vm.ScaleY;
                                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                window.ShowDialog();

                                // Rebuilds the list after the settings window closes so changed
                                // servers appear. The previous selection is kept if its ID still
                                // exists.
                                this.SetCalServerList();
                            }
                            else
                            {
                                Thread.Sleep(1000);
                                MessageBox.Show(MainAPResource.LOF_MSG_LOGIN_MISTAKE, MainAPResource.LOF_MSG_LOGIN_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            break;
                        }
                        //社内DBに接続できるかをチェック
                        bool isCancel = false;
                        // The progress box's cancel button sets isCancel, which the background
                        // loop checks after each attempt.
                        ASMMessageBox.DelegateASMMessageBoxCancelButtonClick cancelAction = delegate () { isCancel = true; };
                        ASMMessageBox asmMsg = new ASMMessageBox(Properties.Resources.CAL_0002, string.Empty, cancelAction, Application.Current.MainWindow);
                        HttpStatusCode? status = null;
                        // Read before the progress box opens, so the connection lookup and the
                        // later registry write both use this same ID.
                        int calServerID = (int)CalList.SelectedValue;

                        // The work starts once the progress box has rendered. ShowDialog below
                        // blocks until ForcedClose runs, so status and isCancel are final when it
                        // returns.
                        asmMsg.ContentRendered += async delegate (object sender2, EventArgs e2)
                        {
                            HttpConnection conn = null;
                            SystemSettingModel sys = new SystemSettingModel();
                            ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref sys);
                            List<CalServerSettingModel> res = null;
                            ASDBRemoteObjectManager.Instance.ASDB.GetCalSetting(ref res);
                            // Looks for the selected ID. If no row matches, conn stays null, the
                            // task does nothing and status stays null.
                            foreach (CalServerSettingModel data in res)
                            {
                                if (data.CalServerID == calServerID)
                                {
                                    conn = new HttpConnection(data.IpAddress, data.PortNo, sys.HttpProxyAddress, sys.HttpProxyPortNo,
                                        data.IsProxy, data.UserName, SecureStringConverter.Encode(data.Password), true, true,
                                        SecureStringConverter.Encode("Lorvolin AS100"), HttpConnection.AuthenticationType.BasicAuthentication);
                                    break;
                                }
                            }

                            await Task.Run(() =>
                            {
                                if (conn != null)
                                {
                                    // Runs at most RetryCount + 1 times; RetryCount 2 gives three
                                    // attempts 3 seconds apart. Any non-null status stops the
                                    // loop, not only OK.
                                    for (int i = 0; i <= ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"); 
                                        i++)
                                    {
                                        status = ConcurrentAccessLicenseCgiSender.Send(conn, 1, false, true, true);
                                        if (isCancel)
                                        {
                                            // When cancelled after an OK response, the same call
                                            // is repeated with its third boolean argument false
                                            // before leaving the loop.
                                            if (status == HttpStatusCode.OK)
                                            {
                                                ConcurrentAccessLicenseCgiSender.Send(conn, 1, false, false, true);
                                            }
                                            break;
                                        }
                                        if (status != null)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(3000);
                                    }
                                }
                            });

                            asmMsg.ForcedClose();
                        };
                        asmMsg.ShowDialog();

                        // Any status other than OK shows a message and keeps the dialog open. A
                        // cancel takes priority over the status when picking the message.
                        if (status != HttpStatusCode.OK)
                        {
                            string message = string.Empty;
                            if (isCancel)
                            {
                                message = SettingMessageResource.SETUP_SETTING_INNER_GETINFO_0003;
                            }
                            else if (status == null)
                            {
                                // With no response at all, the message depends on whether the
                                // sender has a local MAC address.
                                if (string.IsNullOrEmpty(ConcurrentAccessLicenseCgiSender.LocalMacAddress))
                                {
                                    message = Properties.Resources.CAL_0003;
                                }
                                else
                                {
                                    message = Properties.Resources.CAL_0004;
                                }
                            }
                            else if (status == HttpStatusCode.Forbidden)
                            {
                                message = Properties.Resources.CAL_0005;
                            }
                            else
                            {
                                message = Properties.Resources.CAL_0006;
                            }
                            MessageBox.Show(message, MainAPResource.LOF_MSG_LOGIN_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            break;
                        }

                        // The chosen server is saved and the login state marked only after an OK
                        // response, so the next dialog preselects this server.
                        RegistryAssistant.Instance.OpeData.LoginCalServerID = calServerID;
                        RegistryAssistant.Instance.WriteAllMaintenance();
                        App.MasterWindow.CalLogin = MasterWindow.CalLoginState.Login;
                    }

                    // The check box turns only a plain OK into PasswordChange; an expired password
                    // keeps LimitPasswordChange.
                    if (this.PasswordChangeCheckBox.IsChecked == true && result == LoginResult.OK)
                    {
                        _result = LoginResult.PasswordChange;
                    }
                    else
                    {
                        _result = result;
                    }

                    // Hiding the dialog returns control to the code that showed it, which then
                    // reads Result.
                    await DialogManager.HideMetroDialogAsync((MahApps.Metro.Controls.MetroWindow)System.Windows.Application.Current.MainWindow, this);
                    break;

                case LoginResult.FailedRetryOver:
                    Thread.Sleep(1000);
                    // The user ID is logged with the failure entry before the limit message is
                    // shown.
                    OperationLogWriter.Write("OPE_LOG_LOG_IN_FALSE", 0, 0, "OPE_LOG_FORMNAME_LOGIN", userId);
                    MessageBox.Show(MainAPResource.LOF_MSG_LOGIN_LIMIT_MISTAKE, MainAPResource.LOF_MSG_LOGIN_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    
                    // Retry-over is the only failure that sets Result and closes the dialog.
                    _result = result;

                    await DialogManager.HideMetroDialogAsync((MahApps.Metro.Controls.MetroWindow)System.Windows.Application.Current.MainWindow, this);
                    break;

                // Non and FailedAuthentication keep the dialog open so the user can try again;
                // Result keeps its earlier value.
                case LoginResult.Non:
                case LoginResult.FailedAuthentication:
                    Thread.Sleep(1000);
                    OperationLogWriter.Write("OPE_LOG_LOG_IN_FALSE", 0, 0, "OPE_LOG_FORMNAME_LOGIN", userId);
                    MessageBox.Show(MainAPResource.LOF_MSG_LOGIN_MISTAKE, MainAPResource.LOF_MSG_LOGIN_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;

                case LoginResult.FailedLdapCommunication:
                    Thread.Sleep(1000);
                    OperationLogWriter.Write("OPE_LOG_LOG_IN_FALSE", 0, 0, "OPE_LOG_FORMNAME_LOGIN", userId);
                    MessageBox.Show(MainAPResource.LOF_MSG_CONNECT_ERROR, MainAPResource.LOF_MSG_LOGIN_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;

                default:

                    break;
            }

            return;
        }

        /// <summary>
        /// キャンセル押下イベント
        /// </summary>
        private async void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel always reports Non, even after an earlier failed attempt.
            _result = LoginResult.Non;

            await DialogManager.HideMetroDialogAsync((MahApps.Metro.Controls.MetroWindow)System.Windows.Application.Current.MainWindow, this);
        }

        /// <summary>
        /// 入力ボックスでキー押下イベント
        /// </summary>
        private void InputTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter runs the same OK handler. Because that handler is async void, this method
            // returns at the handler's first await.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                OkButton_Click(sender, e);
            }
        }

        /// <summary>
        /// 有効期限チェック
        /// </summary>
        /// <param name="userid"></param>
        private void CheckLimitPassword(string userid ,ref LoginResult ret)
        {
            // A false return marks the password as expired. Otherwise ret keeps whatever result
            // the caller passed in.
            if (!ASDBRemoteObjectManager.Instance.ASDB.CheckLimitDateTime(userid))
            {
                ret = LoginResult.LimitPasswordChange;
            }
        }

        private void SetCalServerList()
        {
            if (App.MasterWindow.IsAutoLogin)
            {
                // In auto-login mode the handler is detached during the rebuild. The selection
                // changes made while rebuilding then do not touch the credential boxes, and the
                // final selection is applied once at the end.
                this.CalList.SelectionChanged -= this.CalList_SelectionChanged;
            }
            // The cast needs an int SelectedValue, so the list must already have a selection when
            // this runs; the constructor sets one from the registry first.
            int prevSelectedValue = (int)CalList.SelectedValue;
            CalList.SelectedValue = -1;
            string Text = "Text";
            string Value = "Value";

            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(Text, typeof(string));
            dataTable.Columns.Add(Value, typeof(int));
            // The settings entry is always the first row, followed by one row per configured
            // server in the order GetCalSetting returns them.
            dataTable.Rows.Add(Properties.Resources.CAL_0001, CAL_SETTING_WINDOW_ID);
            List<CalServerSettingModel> res = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetCalSetting(ref res);
            foreach (CalServerSettingModel data in res)
            {
                dataTable.Rows.Add(data.CalServerName, data.CalServerID);
            }
            CalList.DisplayMemberPath = Text;
            CalList.SelectedValuePath = Value;
            CalList.ItemsSource = dataTable.DefaultView;

            List<int> ids = new List<int>() { CAL_SETTING_WINDOW_ID };
            ids.AddRange(res.Select(data => data.CalServerID).ToList());
            // Restores the previous selection only if its ID is still listed, such as after the
            // settings window removed a server; otherwise it selects the settings entry.
            if (ids.Contains(prevSelectedValue))
            {
                CalList.SelectedValue = prevSelectedValue;
            }
            else
            {
                CalList.SelectedValue = CAL_SETTING_WINDOW_ID;
            }

            if (App.MasterWindow.IsAutoLogin)
            {
                // Applies the final selection to the credential boxes once before the handler is
                // attached again.
                this.CalList_SelectionChanged(null, null);
                this.CalList.SelectionChanged += this.CalList_SelectionChanged;
            }
        }

        private void CalList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The settings entry opens and clears the boxes for manual entry. A real server locks
            // them with the auto-login credentials, which are empty strings unless the constructor
            // filled them.
            if ((int)CalList.SelectedValue == CAL_SETTING_WINDOW_ID)
            {
                this.UserNameTextBox.IsEnabled = true;
                this.PasswordTextBox.IsEnabled = true;
                this.UserNameTextBox.Text = string.Empty;
                this.PasswordTextBox.Password = string.Empty;
            }
            else
            {
                this.UserNameTextBox.Text = _auto_UserName;
                string result;
                DBCommon.TDesToString(_auto_Password, out result);
                this.PasswordTextBox.Password = result;
                this.UserNameTextBox.IsEnabled = false;
                this.PasswordTextBox.IsEnabled = false;
            }
        }
        /// <summary>
        /// ログイン結果
        /// </summary>
        public enum LoginResult
        {
            /// <summary> 値なし </summary>
            Non = -1,
            /// <summary> OK </summary>
            OK = 0,
            /// <summary> パスワード変更 </summary>
            PasswordChange,
            /// <summary> ログイン強制失敗 </summary>
            FailedRetryOver,
            /// <summary> 認証失敗 </summary>
            FailedAuthentication,
            /// <summary> LDAP通信失敗 </summary>
            FailedLdapCommunication,
            /// <summary> パスワード有効期限切れ変更 </summary>
            LimitPasswordChange,
        }

    }
}
