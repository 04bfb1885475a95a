/*
 * Backs the screen for the external connection settings. The constructor builds the two commands
 * and then loads the stored settings through ASDB into bindable properties. While it does so,
 * _startingFlg is true, so the property setters skip their confirmation dialogs and certificate
 * checks for stored values. After that, each user toggle may ask for confirmation or require a
 * certificate before it is accepted. Save validates every field and colours failing inputs with
 * the error brush. It then writes the settings back under a shared semaphore and restarts the HTTP
 * server service through HttpServerServiceControl.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.WPFUtilities.Commands;
using Lorvolin.Bus.Asx.FW.WPFUtilities.MVVM;
using Lorvolin.Bus.Asx.FW.WPFUtilities.Services;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using Lorvolin.Bus.Asx.FW.Account;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// 外部連携-内部設定のViewModel
    /// </summary>
    public class ExternalConnectionInnerExternalConnectionSettingViewModel : BindableBase
    {
        /// <summary>
        /// PFXパス保存用レジストリキー
        /// </summary>
        private const string PFXPASS_STORAGE_REGISTRY_KEY = @"SOFTWARE\Lorvolin\ASM300\CertificateTool";

        /// <summary>
        /// PFXパス保存用PFXパス
        /// </summary>
        private const string PFXPASS_NAME = @"Pfxpass";

        /// <summary>
        /// SSLオフのポートのデフォルト値
        /// </summary>
        private const int SSL_OFF_PORT_NUMBER_DEFAULT = 80;
        /// <summary>
        /// SSLオンのポートのデフォルト値
        /// </summary>
        private const int SSL_ON_PORT_NUMBER_DEFAULT = 443;

        /// <summary>
        /// ASMの標準コントロール背景色
        /// </summary>
        private static System.Windows.Media.Brush ASM_CONTROL_BACKGRAUND = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as System.Windows.Media.Brush;
        /// <summary>
        /// ASMのエラー用背景色
        /// </summary>
        private static System.Windows.Media.Brush ASM_CONTROL_BACKGRAUND_ERROR = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as System.Windows.Media.Brush;
        /// <summary>
        /// 証明書作成ツールのフルパス
        /// </summary>
        private static string CERTIFICATETOOL_EXE_PATH = System.IO.Path.Combine(ConstantManager.GetAssemblyPath(), @"CertificateTool\CertificateTool.exe");
        /// <summary>
        /// PFX証明書のフルパス
        /// </summary>
        private static string PFX_FILE_PATH = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"Lorvolin\ASM300\cert", @"ase333.pfx");

        /// <summary>
        /// 外部連携する
        /// </summary>
        private bool _externalConnection;
        /// <summary>
        /// Turning this on while SSL is already on and outside startup requires
        /// CheckExternalConnRelatedCertificate to pass. If it fails, a warning is shown, the
        /// certificate tool runs, and the setter returns without storing the value or raising a
        /// change notification. Turning it off is never blocked.
        /// </summary>
        public bool ExternalConnection
        {
            get { return _externalConnection; }
            set
            {
                if (_externalConnection != value)
                {
                    if (!_startingFlg)
                    {
                        if (value)
                        {
                            if (_ssl == true)
                            {
                                // Checked only when enabling with SSL already true, so the
                                // certificate is needed only for the combination of external
                                // connection and SSL.
                                if (!CheckExternalConnRelatedCertificate())
                                {
                                    this._dialogService?.ShowMessage(
                                        SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0001,
                                        SettingResource.EXTERNAL_SETTING_PART_0002,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning,
                                        MessageBoxResult.OK,
                                        MessageBoxOptions.None);

                                    // CertificateGeneration blocks until the tool exits, but the
                                    // requested value is still dropped. The user must toggle again
                                    // so the check runs against whatever the tool produced.
                                    this.CertificateGeneration();
                                    return;
                                }
                            }
                        }
                    }

                    // The value is stored only after the checks pass. The command refresh that
                    // follows matters because CanExecuteCertificateGeneration reads both
                    // ExternalConnection and SSL.
                    _externalConnection = value;
                    RaisePropertyChanged("ExternalConnection");

                    // コマンド可否状態更新
                    this.CertificateGenerationCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// SSLを使用する
        /// </summary>
        private bool _ssl = true;
        /// <summary>
        /// Two separate gates apply outside startup. Turning SSL off needs a Yes in a confirmation
        /// dialog. Turning it on while ExternalConnection is true needs the same certificate check
        /// as ExternalConnection. A refused change leaves both _ssl and PortNumber untouched.
        /// </summary>
        public bool SSL
        {
            get { return _ssl; }
            set
            {
                if (_ssl != value)
                {
                    if (!_startingFlg)
                    {
                        if (!value)
                        {
                            // With no dialog service the conditional call yields null, which is
                            // not Yes. In that case a request to turn SSL off is refused.
                            if (this._dialogService?.ShowMessage(
                                    SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0002,
                                    SettingResource.EXTERNAL_SETTING_PART_0002,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Warning,
                                    MessageBoxResult.Yes,
                                    MessageBoxOptions.None) != MessageBoxResult.Yes)
                            {
                                return;
                            }
                        }
                    }

                    // Mirrors the check in ExternalConnection, so the pair can be completed in
                    // either order and both orders need the certificate.
                    if (!_startingFlg)
                    {
                        if (value)
                        {
                            if (_externalConnection == true)
                            {
                                if (!CheckExternalConnRelatedCertificate())
                                {
                                    this._dialogService?.ShowMessage(
                                        SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0001,
                                        SettingResource.EXTERNAL_SETTING_PART_0002,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning,
                                        MessageBoxResult.OK,
                                        MessageBoxOptions.None);

                                    this.CertificateGeneration();
                                    return;
                                }
                            }
                        }
                    }

                    _ssl = value;
                    RaisePropertyChanged("SSL");
                    // コマンド可否状態更新
                    this.CertificateGenerationCommand.RaiseCanExecuteChanged();

                    // Every accepted SSL change resets the port to its default and overwrites any
                    // port the user typed: true gives "443" and false gives "80". During loading,
                    // SetExternalConnInfo sets SSL before PortNumber, so the stored port replaces
                    // this default.
                    this.PortNumber = _ssl ? SSL_ON_PORT_NUMBER_DEFAULT.ToString() : SSL_OFF_PORT_NUMBER_DEFAULT.ToString();
                }
            }
        }

        /// <summary>
        /// ポート番号
        /// </summary>
        private string _portNumber = SSL_ON_PORT_NUMBER_DEFAULT.ToString();
        /// <summary>
        /// Kept as text so the box can hold any input. CheckSaveParameter validates it before Save
        /// calls int.Parse on it.
        /// </summary>
        public string PortNumber
        {
            get { return _portNumber; }
            set
            {
                if (_portNumber != value)
                {
                    _portNumber = value;
                    RaisePropertyChanged("PortNumber");
                }
            }
        }

        /// <summary>
        /// ポート番号入力箇所の背景色
        /// </summary>
        private Brush _portNumberBackGround = ASM_CONTROL_BACKGRAUND;
        /// <summary>
        /// Switched between the normal and error brushes only by CheckSaveParameter, so a red field
        /// stays red until the next save attempt.
        /// </summary>
        public Brush PortNumberBackGround
        {
            get { return _portNumberBackGround; }
            set
            {
                if (_portNumberBackGround != value)
                {
                    _portNumberBackGround = value;
                    RaisePropertyChanged("PortNumberBackGround");
                }
            }
        }

        /// <summary>
        /// 当該の外部サーバからの接続にユーザーID/パスワードによる取得を許可する
        /// </summary>
        private bool _userAuthentication = true;
        /// <summary>
        /// Turning this off outside startup needs a Yes in a confirmation dialog; turning it on is
        /// never questioned. The value also decides whether CheckSaveParameter requires a user ID
        /// and password.
        /// </summary>
        public bool UserAuthentication
        {
            get { return _userAuthentication; }
            set
            {
                if (_userAuthentication != value)
                {
                    if (!_startingFlg)
                    {
                        if (!value)
                        {
                            // As with SSL, a null dialog service makes this comparison true, so
                            // disabling is refused.
                            if (this._dialogService?.ShowMessage(
                                    SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0003,
                                    SettingResource.EXTERNAL_SETTING_PART_0002,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Warning,
                                    MessageBoxResult.Yes,
                                    MessageBoxOptions.None) != MessageBoxResult.Yes)
                            {
                                return;
                            }
                        }
                    }

                    _userAuthentication = value;
                    RaisePropertyChanged("UserAuthentication");
                }
            }
        }

        /// <summary>
        /// ユーザID
        /// </summary>
        private string _userName = string.Empty;
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    RaisePropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// ユーザID入力箇所の背景色
        /// </summary>
        private Brush _userNameBackGround = ASM_CONTROL_BACKGRAUND;
        public Brush UserNameBackGround
        {
            get { return _userNameBackGround; }
            set
            {
                if (_userNameBackGround != value)
                {
                    _userNameBackGround = value;
                    RaisePropertyChanged("UserNameBackGround");
                }
            }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        private string _password = string.Empty;
        /// <summary>
        /// Stored as entered. CheckSaveParameter checks it against the password policy, the user
        /// name and CheckPassword.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// パスワード入力箇所の背景色
        /// </summary>
        private Brush _passwordBackGround = ASM_CONTROL_BACKGRAUND;
        public Brush PasswordBackGround
        {
            get { return _passwordBackGround; }
            set
            {
                if (_passwordBackGround != value)
                {
                    _passwordBackGround = value;
                    RaisePropertyChanged("PasswordBackGround");
                }
            }
        }

        /// <summary>
        /// パスワード確認用
        /// </summary>
        private string _checkPassword = string.Empty;
        /// <summary>
        /// Must equal Password at save time; two empty strings also count as equal.
        /// </summary>
        public string CheckPassword
        {
            get { return _checkPassword; }
            set
            {
                if (_checkPassword != value)
                {
                    _checkPassword = value;
                    RaisePropertyChanged("CheckPassword");
                }
            }
        }

        /// <summary>
        /// パスワード確認用入力箇所の背景色
        /// </summary>
        private Brush _checkPasswordBackGround = ASM_CONTROL_BACKGRAUND;
        public Brush CheckPasswordBackGround
        {
            get { return _checkPasswordBackGround; }
            set
            {
                if (_checkPasswordBackGround != value)
                {
                    _checkPasswordBackGround = value;
                    RaisePropertyChanged("CheckPasswordBackGround");
                }
            }
        }

        /// <summary>
        /// 認証方式
        /// </summary>
        private int _authenticationMethod = 1;
        /// <summary>
        /// Starts at 1 and is copied unchanged between this property and the model's Authentication
        /// field in both directions.
        /// </summary>
        public int AuthenticationMethod
        {
            get { return _authenticationMethod; }
            set
            {
                if (_authenticationMethod != value)
                {
                    _authenticationMethod = value;
                    RaisePropertyChanged("AuthenticationMethod");
                }
            }
        }

        /// <summary>
        /// 閉領域許可
        /// </summary>
        private bool _closePermissionFlg = false;
        /// <summary>
        /// The confirmation is asked when enabling; disabling is applied at once.
        /// </summary>
        public bool ClosePermissionFlg
        {
            get { return _closePermissionFlg; }
            set
            {
                if (_closePermissionFlg != value)
                {
                    if (!_startingFlg)
                    {
                        if (value)
                        {
                            // A Yes from the dialog is the only way the value becomes true after
                            // startup.
                            if (this._dialogService?.ShowMessage(
                                    SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0004,
                                    SettingResource.EXTERNAL_SETTING_PART_0002,
                                    MessageBoxButton.YesNo,
                                    MessageBoxImage.Warning,
                                    MessageBoxResult.Yes,
                                    MessageBoxOptions.None) != MessageBoxResult.Yes)
                            {
                                return;
                            }
                        }
                    }

                    _closePermissionFlg = value;
                    RaisePropertyChanged("ClosePermissionFlg");
                }
            }
        }

        /// <summary>
        /// 証明書作成
        /// </summary>
        public DelegateCommand CertificateGenerationCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// 起動途中かどうか
        /// </summary>
        private bool _startingFlg = true;

        /// <summary>
        /// メッセージダイアログサービス
        /// </summary>
        private IDialogService _dialogService = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalConnectionInnerExternalConnectionSettingViewModel(IDialogService dialogService)
        {
            // Can be null. Every dialog call uses ?., so without a service the OK-only messages
            // are silently skipped.
            this._dialogService = dialogService;

            // Must run before SetDataBaseExternalConnInfo, because the ExternalConnection and SSL
            // setters call CertificateGenerationCommand.RaiseCanExecuteChanged, which needs the
            // command to exist.
            MakeCommands();

            // コンストラクタのタイミングでは、まだプロパティ変更通知のEventHandlerがnull状態なので、
            // bindingを設定しているコントロールに対して、bindingの再取得を要求する
            this.SaveCommand.RaiseCanExecuteChanged();

            // Runs while _startingFlg is still true, so stored values are taken as they are, with
            // no dialogs or certificate check.
            SetDataBaseExternalConnInfo();

            // From here on, every setter applies its confirmations and checks.
            _startingFlg = false;
        }

        /// <summary>
        /// 証明書作成
        /// </summary>
        public void CertificateGeneration()
        {
            // Any exception, for example while starting the process or writing the log entry, is
            // logged and reported with the same message as a missing tool.
            try
            {
                if (System.IO.File.Exists(CERTIFICATETOOL_EXE_PATH) == true)
                {
                    string lang = string.Empty;
                    string currentCulture = RegistryAssistant.Instance.Culture;

                    // Only these eight culture codes are passed through. Any other value falls
                    // back to "en"; for example a culture of "zh" yields the arguments "-t ASM300
                    // -l en".
                    switch (currentCulture)
                    {
                        case "ja":
                        case "it":
                        case "fr":
                        case "de":
                        case "es":
                        case "ru":
                        case "en":
                        case "th":
                            lang = RegistryAssistant.Instance.Culture;
                            break;
                        default:
                            lang = "en";
                            break;
                    }

                    // With culture "ja" this builds "-t ASM300 -l ja".
                    string arg = string.Format("-t {0} -l {1}", "ASM300", lang);
                    // Starts the tool and blocks the calling thread until it exits. While it runs,
                    // the Process is published through DeviceSettingAssistant.CertificateTool, and
                    // it is cleared again after a normal exit.
                    using (Process p = System.Diagnostics.Process.Start(CERTIFICATETOOL_EXE_PATH, arg))
                    {
                        DeviceSettingAssistant.CertificateTool = p;
                        p.WaitForExit();
                        DeviceSettingAssistant.CertificateTool = null;

                        // The log entry is written after every run that exits normally, without
                        // looking at the exit code.
                        ASDBRemoteObjectManager.Instance.ASDB.AddSystemErrorLog("OPE_LOG_CERTIFICARE_GENERATION", 0, 0, 0);
                    }
                }
                else
                {
                    // エラーダイアログを表示
                    APLog.PrintEx("ASM300", APLog.LogLevel.Err, "CertificateTool.exeが存在しない");
                    this._dialogService?.ShowMessage(
                        SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0005,
                        SettingResource.EXTERNAL_SETTING_PART_0002,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);
                }
            }
            catch (Exception exp)
            {
                // エラーダイアログを表示
                APLog.PrintEx("ASM300", APLog.LogLevel.Err, exp.Message);
                this._dialogService?.ShowMessage(
                    SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0005,
                    SettingResource.EXTERNAL_SETTING_PART_0002,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning,
                    MessageBoxResult.OK,
                    MessageBoxOptions.None);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public async void Save()
        {
            // Waits on the semaphore shared with other users of
            // NotifySettingsAssistant.SemaphoreDataBaseAccess, so database access through it does
            // not overlap. The finally block releases it on every path, including the early return
            // after a failed validation.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            try
            {
                // Validation paints every field's background first; nothing is written unless all
                // checks pass. Booleans are then stored as 1 or 0 through Convert.ToInt32, and
                // SetExternalConnInfo reads any nonzero value back as true.
                if (CheckSaveParameter() == true)
                {
                    // DBに情報を書き込む
                    ExternalConnInfoSettingModel data = new ExternalConnInfoSettingModel
                    {
                        ExternalConnectionFlg = this.ExternalConnection ? Convert.ToInt32(true) : Convert.ToInt32(false),
                        Ssl = this.SSL ? Convert.ToInt32(true) : Convert.ToInt32(false),
                        Port = int.Parse(this.PortNumber),
                        UserId = this.UserName,
                        Password = this.Password,
                        Authentication = this.AuthenticationMethod,
                        UserAuthenticationFlg = this.UserAuthentication ? Convert.ToInt32(true) : Convert.ToInt32(false),
                        ClosePermissionFlg = this.ClosePermissionFlg ? Convert.ToInt32(true) : Convert.ToInt32(false),
                    };

                    // The settings are written before the service restart, so the restarted
                    // service can find the new values.
                    ASDBRemoteObjectManager.Instance.ASDB.SetExternalConnectionInfo(data);

                    // サービスを再起動する
                    using (HttpServerServiceControl httpServerServiceControl = new HttpServerServiceControl(App.Current.MainWindow))
                    {
                        httpServerServiceControl.Execution();
                    }
                    // Set only on the success path, after the write and the restart.
                    MasterWindow._dbUnsyncFlg = true;
                }
                else
                {
                    // A single message covers every kind of failure; the red field backgrounds
                    // show which inputs were rejected.
                    this._dialogService?.ShowMessage(
                        SettingMessageResource.EXTERNAL_SETTING_MESSAGE_0007,
                        "",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);
                    return;
                }
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 証明書作成ボタンのIsEnabledを制御
        /// SSL OnかつExternalConnection On指定時のみ有効にする
        /// </summary>
        public bool CanExecuteCertificateGeneration()
        {
            // Both flags must be true; for example, SSL on with ExternalConnection off disables
            // the button.
            return (SSL && ExternalConnection);
        }

        /// <summary>
        /// 保存ボタンのIsEnabledを制御
        /// ログインユーザーの権限を見て、有効にする
        /// </summary>
        /// <returns>ボタンの有効性</returns>
        public bool CanExecuteSave()
        {
            // Reads the logged-on user's record each time the command asks. An AdminFlag of 0
            // disables saving, and any other value enables it.
            bool isEnable = true;
            UserDataModel user = null;

            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            if (user.AdminFlag == 0)
            {
                isEnable = false;
            }

            return isEnable;
        }

        /// <summary>
        /// コマンドの登録
        /// </summary>
        private void MakeCommands()
        {
            // コマンドに対して、実処理メソッドと可否制御メソッドを登録
            this.CertificateGenerationCommand = new DelegateCommand(CertificateGeneration, CanExecuteCertificateGeneration);
            this.SaveCommand = new DelegateCommand(Save, CanExecuteSave);
        }

        /// <summary>
        /// DBから外部連携-内部設定情報を取得し設定する
        /// </summary>
        private void SetDataBaseExternalConnInfo()
        {
            ExternalConnInfoSettingModel data = new ExternalConnInfoSettingModel();

            // The fresh instance is replaced through the out parameter. If the result is null,
            // SetExternalConnInfo does nothing and the field defaults stay: ExternalConnection
            // off, SSL on, port "443", UserAuthentication on and AuthenticationMethod 1.
            ASDBRemoteObjectManager.Instance.ASDB.GetExternalConnectionInfo(out data);
            SetExternalConnInfo(data);
        }

        /// <summary>
        /// 外部連携-内部設定情報を設定する
        /// </summary>
        /// <param name="externalConnInfoData">外部連携-内部設定情報</param>
        private void SetExternalConnInfo(ExternalConnInfoSettingModel externalConnInfoData)
        {
            if (externalConnInfoData != null)
            {
                // Every nonzero flag maps to true. The order matters: SSL is set before
                // PortNumber, so the stored port overwrites the default written by the SSL setter.
                this.ExternalConnection = (externalConnInfoData.ExternalConnectionFlg == 0) ? false : true;
                this.SSL = (externalConnInfoData.Ssl == 0) ? false : true;
                this.PortNumber = externalConnInfoData.Port.ToString();
                this.UserName = string.IsNullOrEmpty(externalConnInfoData.UserId) ? string.Empty : externalConnInfoData.UserId;
                this.Password = string.IsNullOrEmpty(externalConnInfoData.Password) ? string.Empty : externalConnInfoData.Password;
                // CheckPassword is filled from the stored password, so saving an unedited form
                // passes the match check.
                this.CheckPassword = string.IsNullOrEmpty(externalConnInfoData.Password) ? string.Empty : externalConnInfoData.Password;
                this.AuthenticationMethod = externalConnInfoData.Authentication;
                this.UserAuthentication = (externalConnInfoData.UserAuthenticationFlg == 0) ? false : true;
                this.ClosePermissionFlg = (externalConnInfoData.ClosePermissionFlg == 0) ? false : true;
            }
        }

        /// <summary>
        /// 外部連携の必要な証明書が導入されているかチェックする
        /// </summary>
        private bool CheckExternalConnRelatedCertificate()
        {
            // Returns true only when the PFX file exists and the HKLM key holds a Pfxpass value;
            // the content of that value is not examined. Any exception, such as denied registry
            // access, gives false.
            bool isResult = false;

            try
            {
                // 証明書ファイルの存在チェック
                if (System.IO.File.Exists(PFX_FILE_PATH) == true)
                {
                    // PFXパスレジストリ
                    RegistryKey reg = Registry.LocalMachine;
                    reg = reg.OpenSubKey(PFXPASS_STORAGE_REGISTRY_KEY);

                    if (reg != null)
                    {
                        if (reg.GetValue(PFXPASS_NAME) != null)
                        {
                            isResult = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // エラーの場合は処理続行
                isResult = false;
            }

            return isResult;
        }

        /// <summary>
        /// 保存時のパラメーターチェック
        /// </summary>
        /// <returns>true:正常、false:異常</returns>
        private bool CheckSaveParameter()
        {
            // Checks every field instead of stopping at the first failure, so one save attempt
            // highlights all faulty inputs at once.
            bool isResult = true;

            // ポート番号
            if (!(new CheckOuterInterfaceHttpPortNo(this.PortNumber, 1, 5)).CheckInputData())
            {
                // The port check receives the raw text together with 1 and 5.
                this.PortNumberBackGround = ASM_CONTROL_BACKGRAUND_ERROR;
                isResult = false;
            }
            else
            {
                this.PortNumberBackGround = ASM_CONTROL_BACKGRAUND;
            }

            // ユーザー認証
            if (this.UserAuthentication == true || !string.IsNullOrEmpty(this.UserName))
            {
                // Reached when UserAuthentication is on or a name was typed anyway. With
                // authentication off and the name empty, the field is accepted and its background
                // reset. CheckUserId is given 4 and 32.
                if (!(new CheckUserId(this.UserName, 4, 32)).CheckInputData())
                {
                    this.UserNameBackGround = ASM_CONTROL_BACKGRAUND_ERROR;
                    isResult = false;
                }
                else
                {
                    this.UserNameBackGround = ASM_CONTROL_BACKGRAUND;
                }
            }
            else
            {
                this.UserNameBackGround = ASM_CONTROL_BACKGRAUND;
            }

            // パスワード
            if (this._userAuthentication == true || !string.IsNullOrEmpty(this.Password))
            {
                // The password also fails when it equals the user name; for example UserName
                // "abcd1234" with Password "abcd1234" is rejected even if the policy check passes.
                // This test reads _userAuthentication, the same value that the property returns.
                if (!(new CheckASMUserPassword(this.Password, 8, 32, CheckASMUserPassword.PolicyType.TypeA)).CheckInputData() ||
                     this.Password == this.UserName)
                {
                    this.PasswordBackGround = ASM_CONTROL_BACKGRAUND_ERROR;
                    isResult = false;
                }
                else
                {
                    this.PasswordBackGround = ASM_CONTROL_BACKGRAUND;
                }
            }
            else
            {
                this.PasswordBackGround = ASM_CONTROL_BACKGRAUND;
            }

            // パスワード(確認用)
            if (this.Password != this.CheckPassword)
            {
                // This check always runs, whatever the state of UserAuthentication.
                this.CheckPasswordBackGround = ASM_CONTROL_BACKGRAUND_ERROR;
                isResult = false;
            }
            else
            {
                this.CheckPasswordBackGround = ASM_CONTROL_BACKGRAUND;
            }

            return isResult;
        }
    }
}
