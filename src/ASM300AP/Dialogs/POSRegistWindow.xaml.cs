/*
 * Registers a new POS device or edits an existing one in a WPF dialog, then saves it through the
 * shared ASDB remote object. The parameterless constructor opens in add mode with empty fields.
 * The two-argument constructor opens in update mode with a stored record and its linkage-camera
 * dictionary. Clicking the get-info button validates the address and credentials and asks for
 * confirmation. It then runs EquipmentCatalogSetting under a WorkProgressDialog, whose completion
 * handler keeps the fetched catalog and sets _bGetRecorderInfoFlg from JudgeResult.
 * SetEquipmentModel then copies the catalog into _posInfo and rebuilds the camera dictionary. The
 * OK button holds a shared semaphore while it checks admin rights and validates the input, and it
 * only saves if the connection fields still match the ones last fetched; it then calls AddPOSInfo
 * or UpdatePOSInfo.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Net;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Lorvolin.Bus.Asx.FW.APLogLib;
    using Lorvolin.Bus.Asx.FW.Equipments;
    using static Lorvolin.Bus.Asx.FW.CgiLib.HttpConnection;
    using Lorvolin.Bus.Asx.FW.Account;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
    using Lorvolin.Bus.Asx.Gui.GuiLib;
    using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
    using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
    using Lorvolin.Bus.Asx.Logic.Equipments;
    using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
    using Lorvolin.Bus.Asx.Logic.Setting;
    using MahApps.Metro.Controls;
    using Lorvolin.Bus.Asx.Logic.AsDB;
    using System.Reflection;

    /// <summary>
    /// POS登録画面クラスです。
    /// </summary>
    public partial class POSRegistWindow : MetroWindow, IDisposable
    {
        #region -- variable ---------------------------------------------------
        /// <summary>
        /// 編集種別
        /// </summary>
        private int _EditType;

        /// <summary>
        /// 装置情報取得フラグ
        /// </summary>
        private bool _bGetRecorderInfoFlg;

        /// <summary>
        /// 装置リスト
        /// </summary>
        private Collection<EquipmentModel> _equipments;

        /// <summary>
        /// POS情報格納用
        /// </summary>
        private EquipmentModel _posInfo = new EquipmentModel();

        /// <summary>
        /// POS情報リファレンス用
        /// </summary>
        private EquipmentModel _posInfoRef;

        /// <summary>
        /// POSカタログ情報
        /// </summary>
        private EquipmentCatalogInfo _posCatalog;

        /// <summary>
        /// POS連携カメラリスト
        /// </summary>
        private Dictionary<int, POSLinkageCameraModel> _posLinkageCameraData = new Dictionary<int, POSLinkageCameraModel>();

        /// <summary>
        /// プログレスアニメーション表示ウィンドウ
        /// </summary>
        private SettingProgressBarWindow pbr;

        /// <summary>
        /// プログレスダイアログ
        /// </summary>
        private WorkProgressDialog _wpd;

        /// <summary>
        /// 装置カタログ設定取得クラス
        /// </summary>
        private EquipmentCatalogSetting _eqCatalogSetteing = new EquipmentCatalogSetting();
        #endregion

        #region -- constant ---------------------------------------------------
        /// <summary>
        /// 新規登録画面からの起動
        /// </summary>
        private const int AddType = 0;

        /// <summary>
        /// 編集画面からの起動
        /// </summary>
        private const int UpdateType = 1;
        #endregion

        #region -- field ------------------------------------------------------
        /// <summary>
        /// POSプログレス表示画面
        /// </summary>
        private readonly string COM_CTL_GETTING_DATA = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource.COM_CTL_GETTING_DATA;

        /// <summary>
        /// POSプログレス表示画面
        /// </summary>
        private readonly string COM_CTL_PROGRESS_GETTING_DATA = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource.COM_CTL_PROGRESS_GETTING_DATA;

        /// <summary>
        /// POS機器種別
        /// </summary>
        private const int POS_EQUIPMENT_TYPE = 6;
        #endregion

        #region -- default constructor ----------------------------------------
        /// <summary>
        /// コンストラクタ（新規時）
        /// </summary>
        public POSRegistWindow()
        {
            // Add-mode construction. The device list is loaded, _posInfo is blanked and the fetch
            // flag starts false, so OK stays disabled until a device fetch succeeds.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.POSRegistWindow() Add");
            this.InitializeComponent();

            // GetEquipmentInfoList fills this collection through its ref parameter, and the result
            // is kept in _equipments.
            Collection<EquipmentModel> equipments = new Collection<EquipmentModel>();
            // DBアクセスオブジェクトを取得し、装置情報を取得する。
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ref equipments);

            // _EditType must be set before InitializeSetting runs, because InitializeButtonEnabled
            // branches on it to disable the detail button and the name box in add mode.
            this._EditType = AddType;
            // A false flag makes UpdateButtonCheck and btnSet_Click refuse to save.
            // SetDefaultEquipmentModel empties the text properties so that DispEquipmentModel
            // shows blank boxes.
            this._bGetRecorderInfoFlg = false;
            // 装置情報モデルを設定
            this.SetDefaultEquipmentModel();

            // Keeps the device list read above; in this constructor it is stored before the blank
            // reference model is created.
            this._equipments = equipments;
            // A blank reference model means that, on the first catalog copy, any non-empty IP
            // differs from _posInfoRef.IPAddress, which resets the reference again.
            this._posInfoRef = new EquipmentModel();

            // コントロールの初期化
            this.InitializeSetting();

            // このウィンドウの初期化した時のOK・適用ボタンは、使用不可
            this.btnSet.IsEnabled = false;
        }

        /// <summary>
        /// コンストラクタ（変更時）
        /// </summary>
        /// <param name="eqServer">リストで選択したPOSデータ</param>
        /// <param name="posData">POS連携カメラ情報</param>
        public POSRegistWindow(EquipmentModel eqServer, Dictionary<int, POSLinkageCameraModel> posData)
        {
            // Update-mode construction. The selected record is treated as already fetched, so the
            // OK button can be enabled straight away if the logged-on user is an admin.
            APLog.Print("SetupAp", APLog.LogLevel.INFO, "POSRegistWindow.POSRegistWindow() Update");
            this.InitializeComponent();

            // The device list is loaded here in the same way as in add mode, before the
            // update-mode state is set.
            Collection<EquipmentModel> eqInfos = new Collection<EquipmentModel>();

            // DBアクセスオブジェクトを取得し、装置情報を取得する。
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ref eqInfos);

            // 装置情報を設定
            this._EditType = UpdateType;
            // Starting with the flag true lets btnSet_Click accept the stored IP, login ID and
            // password unchanged, because _posInfo already holds those same values.
            this._bGetRecorderInfoFlg = true;
            // _posInfoRef is a separate EquipmentModel built from eqServer, while _posInfo takes
            // eqServer directly and is the object later filled and saved.
            this._posInfoRef = new EquipmentModel(eqServer);
            this._posInfo = eqServer;
            this._equipments = eqInfos;
            // The caller's linkage dictionary replaces the empty default.
            // SetEquipmentModelToEquipmentCatalogInfo searches it by POSNumber to keep existing
            // camera IDs after a refetch.
            this._posLinkageCameraData = posData;

            // コントロールの初期化
            this.InitializeSetting();

            // OK・適用ボタンの制御
            this.btnSet.IsEnabled = this.UpdateButtonCheck();
        }
        #endregion

        #region -- event handlers ----------------------------------------------
        /// <summary>
        /// 情報を取得するボタン
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">メッセージ</param>
        private void GetInfoBtn_Click(object sender, RoutedEventArgs e)
        {
            // Fetches device information for the address and credentials typed in. The flag is
            // cleared on a validation failure or a cancelled confirmation, which blocks saving
            // until a new fetch succeeds.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.GetInfoBtn_Click()");
          
            // 装置情報更新ボタン押下時の入力チェック
            if (!CheckPOSInfoForEquipmentCatalogSetting())
            {
                // Any invalid field has already been given the NG background by the check. This
                // single message covers all of them.
                System.Windows.MessageBox.Show(
                    Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0002_0005_001,
                    string.Empty, 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.OK, 
                    MessageBoxOptions.None);

                // 装置情報をリセット
                this._bGetRecorderInfoFlg = false;

                return;
            }

            // OKボタンが押されなければ処理を抜ける
            if (System.Windows.MessageBox.Show(
                    Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0001,
                    Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005, 
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Question) != MessageBoxResult.OK)
            {
                // Declining the confirmation also drops a previous successful fetch, so the OK
                // button path rejects the current fields.
                this._bGetRecorderInfoFlg = false;

                return;
            }

            // Clears temporary capability data before a new fetch. Window_Closing does the same
            // when the dialog closes.
            CapabilityInfoManager.Instance.DeleteTemp();

            // The progress window is owned by this dialog's Owner, and it takes that owner's
            // DataContext and scale factors.
            var owner = this.Owner;

            // アニメーション表示ウィンドウ
            this.pbr = new SettingProgressBarWindow();
            this.pbr.ProgressBarTitle = COM_CTL_GETTING_DATA;
            this.pbr.ContentText = COM_CTL_PROGRESS_GETTING_DATA;
            // Window_Loaded forces software rendering on the progress window once it has a window
            // handle.
            this.pbr.Loaded += this.Window_Loaded;
            this.pbr.Owner = owner;
            this.pbr.DataContext = owner.DataContext;

            // scale for new resolution
            AsmWindowViewModel viewmodel = owner.DataContext as AsmWindowViewModel;
            // Scaling only happens when the owner's DataContext is an AsmWindowViewModel;
            // otherwise the progress window keeps its designed size.
            if (viewmodel != null)
            {
                // Example: a designed width of 400 with ScaleX 1.5 gives 600; height is scaled by
                // ScaleY in the same way.
                this.pbr.Width = this.pbr.Width * viewmodel.ScaleX;
                this.pbr.Height = this.pbr.Height * viewmodel.ScaleY;
            }

            this.pbr.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.pbr.ShowActivated = true;

            // A new worker dialog is created on each click, and its completion handler is where
            // the fetch result is judged and the catalog is stored.
            this._wpd = new WorkProgressDialog();
            this._wpd.RunWorkerCompleted += this._wpd_RunWorkerCompleted;

            // POSの情報を取得
            EquipmentCatalogSetting.EditType editType = this._EditType == AddType ? EquipmentCatalogSetting.EditType.ADD :
                                                       EquipmentCatalogSetting.EditType.UPDATE;
            // A host name is resolved to an IP first; if resolution fails, an empty string is
            // passed. The login ID and password from the form are sent along with the add or
            // update mode.
            this._eqCatalogSetteing.BeginGetEquipmentCatalogSetting(
                                        EquipmentHardwareType.POS,
                                        this._wpd,
                                        ConvertHostNameToIpAddress(this.IpAddressTxt.Text),
                                        0,
                                        false,
                                        this._posInfo,
                                        EquipmentCatalogSetting.GetTarget.DeviceInfo,
                                        editType,
                                        this.UserNameTxt.Text,
                                        this.PasswordTxt.Password,
                                        false,
                                        AuthenticationType.NONE);
            // Starts the background work with the progress window as its visual.
            this._wpd.RunWork(pbr);

            // Acts on whatever _bGetRecorderInfoFlg holds when RunWork returns. On true it applies
            // the catalog and unlocks the name box and the detail button; on false it locks them
            // and the OK button.
            this.SetEquipmentModel();
        }

        /// <summary>
        /// POS詳細ボタン
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">メッセージ</param>
        private void DisplayBtn_Click(object sender, RoutedEventArgs e)
        {
            // Opens the linkage-camera settings window over this dialog. GetWindow on a Window
            // returns that window itself, so this dialog becomes the owner and lends its
            // DataContext.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.DisplayBtn_Click()");
            // オーナーウィンドウのDataContextを取得
            var owner = System.Windows.Window.GetWindow(this);
            // The child window gets the current dictionary, which may be the one rebuilt by the
            // latest device fetch.
            POSSettingWindow form = new POSSettingWindow(this._posLinkageCameraData);
            form.Loaded += this.Window_Loaded;

            form.Owner = owner;
            form.DataContext = owner.DataContext;

            // scale for new resolution
            AsmWindowViewModel viewmodel = owner.DataContext as AsmWindowViewModel;
            if (viewmodel != null)
            {
                // Same scaling rule as the progress window: each dimension is multiplied by the
                // view model's factor.
                form.Width = form.Width * viewmodel.ScaleX;
                form.Height = form.Height * viewmodel.ScaleY;
            }

            form.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            form.ShowActivated = true;
            // ShowDialog blocks until the settings window closes, so DialogResult can be read
            // right afterwards.
            form.ShowDialog();
            // Only an accepted dialog replaces the dictionary; cancelling keeps the previous
            // camera assignments.
            if (form.DialogResult == true)
            {
                // ピクセル数、表示位置格納
                this._posLinkageCameraData = form.POSLinkageCameraList;
            }

            // Detaches the shared Loaded handler from the closed window.
            form.Loaded -= this.Window_Loaded;
            form = null;
        }

        /// <summary>
        /// OK/Applyボタン
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">メッセージ</param>
        private async void btnSet_Click(object sender, RoutedEventArgs e)
        {
            // Waits on the shared database semaphore so this save does not overlap other database
            // work guarded by it. The finally block releases it on every exit, including early
            // returns.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {

                APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.btnSet_Click()");
                // ユーザ情報取得
                UserDataModel userdata = null;
                // GetUserInfo fills userdata through its ref parameter for the logged-on user's
                // sequence number.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userdata);

                // 管理者でなければ何もしない
                if (userdata.AdminFlag == 00)
                {
                    // A non-admin user gets an information message and nothing is saved.
                    System.Windows.MessageBox.Show(
                                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008,
                                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006,
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Information,
                                            MessageBoxResult.OK,
                                            MessageBoxOptions.None);
                    return;
                }

                // 装置情報更新ボタンを押した後、情報を編集してOK・適用ボタンを押した場合は、
                // IPアドレス、ユーザ名、パスワードは編集できないので入力チェック
                if (this._bGetRecorderInfoFlg == false
                 || this._posInfo.IPAddress != this.IpAddressTxt.Text || this.IpAddressTxt.Text.Length <= 0
                 || this._posInfo.EquipmentLoginId != this.UserNameTxt.Text || this.UserNameTxt.Text.Length <= 0
                 || this._posInfo.EquipmentLoginPass != this.PasswordTxt.Password || this.PasswordTxt.Password.Length <= 0)
                {
                    System.Windows.MessageBox.Show(
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0014,
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0011,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);

                    return;
                }

                // POS情報更新ボタン押下時の入力チェック
                if (!this.CheckPOSInfoForSetting())
                {
                    // This check repeats the address and credential checks and also requires an
                    // equipment name of 1 to 32 characters.
                    System.Windows.MessageBox.Show(
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0002_0005_001,
                        string.Empty,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);

                    return;
                }


                // dat is a new model built from _posInfo with the form's text fields overlaid, so
                // _posInfo itself is not changed by the save.
                EquipmentModel dat;

                // フォームに入力された設定情報を装置情報モデルに設定する
                this.SetEquipmentModelToForm(out dat);

                // _EditType decides between inserting a new POS record and updating the existing
                // one; both send the current linkage-camera dictionary.
                if (this._EditType == AddType)

                {
                    // POSを登録
                    RetValue retVal = (RetValue)ASDBRemoteObjectManager.Instance.ASDB.AddPOSInfo(dat, this._posLinkageCameraData);
                    // Success closes the dialog with DialogResult true, so the caller can tell a
                    // saved result apart.
                    if (retVal == RetValue.OK)
                    {
                        // 画面を閉じる
                        this.DialogResult = true;
                        this.Close();
                        return;
                    }
                    // A duplicate result shows the duplication message and keeps the dialog open.
                    // Any other non-OK result also leaves it open, with no message.
                    if (retVal == RetValue.DUPLICATE)
                    {
                        this.ShowDuplication();
                    }
                }
                else
                {
                    // POS情報を更新
                    RetValue retVal = (RetValue)ASDBRemoteObjectManager.Instance.ASDB.UpdatePOSInfo(dat, this._posLinkageCameraData);
                    // Same result handling as the add branch, for the update call.
                    if (retVal == RetValue.OK)
                    {
                        // 画面を閉じる
                        this.DialogResult = true;
                        this.Close();
                        return;
                    }
                    if (retVal == RetValue.DUPLICATE)
                    {
                        // The update branch shows the same duplication message as the add branch
                        // and also keeps the dialog open.
                        this.ShowDuplication();
                    }
                }
            }
            finally
            {
                // Runs on every path out of the try, including the early returns for a non-admin
                // user or invalid input.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// ウィンドウが閉じられる時のイベントハンドラです
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">シグナル</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Temporary capability data created by a fetch is deleted whenever the dialog closes,
            // whether it was saved or not.
            APLog.Print("ASM300pAp", APLog.LogLevel.DEBUG, "POSRegistWindow.Window_Closing()");
            CapabilityInfoManager.Instance.DeleteTemp();
        }

        /// <summary>
        /// ウィンドウ生成完了イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Shared Loaded handler for the progress window and the POS settings window. It
            // switches the window's composition target to software-only rendering if it is not
            // already.
            Window window = sender as Window;
            if (window != null)
            {
                // By the time Loaded fires the window has an HwndSource, so its CompositionTarget
                // can be read for the render mode.
                HwndSource hwndSource = PresentationSource.FromVisual(window) as HwndSource;
                HwndTarget hwndTarget = hwndSource.CompositionTarget;
                if (hwndTarget.RenderMode != RenderMode.SoftwareOnly)
                {
                    hwndTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }
        }
        #endregion

        #region -- private methods --------------------------------------------
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void InitializeSetting()
        {
            // Button states are set first and the stored model is shown after them; both depend on
            // fields already set by the constructor.
            this.InitializeButtonEnabled();
            this.DispEquipmentModel();
        }

        /// <summary>
        /// 更新ボタン制御
        /// </summary>
        /// <returns>判定フラグ　使用可:true 使用不可:false</returns>
        private bool UpdateButtonCheck()
        {
            // 装置情報取得フラグ
            if (this._bGetRecorderInfoFlg)
            {
                // ユーザ情報取得
                UserDataModel userdata = null;
                // True only when a successful fetch is recorded and the logged-on user is an
                // admin; the same two conditions are checked again in btnSet_Click.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userdata);

                // ADMINならはいる
                if (userdata.AdminFlag == 00)
                {
                    return false;
                }
                return true;
            }

            // With no recorded fetch the button stays disabled, whatever the user's rights.
            return false;
        }

        /// <summary>
        /// POS連携情報表示
        /// </summary>
        private void DispEquipmentModel()
        {
            APLog.Print("SetupAp", APLog.LogLevel.INFO, "POSRegistWindow.DispEquipmentModel()");
            // Copies the stored model into the form. DispCatalogName is shown here, while
            // SetEquipmentModel later writes CatalogName into the same box.
            this.IpAddressTxt.Text = this._posInfo.IPAddress;
            this.UserNameTxt.Text = this._posInfo.EquipmentLoginId;
            this.PasswordTxt.Password = this._posInfo.EquipmentLoginPass;
            this.CatalogNameTxt.Text = this._posInfo.DispCatalogName;
            this.EquipmentNameTitleTxt.Text = this._posInfo.EquipmentName;
        }

        /// <summary>
        /// POS情報更新ボタンを押下した時の入力チェック
        /// </summary>
        /// <returns>判定フラグ　OK:true NG:false</returns>
        private bool CheckPOSInfoForEquipmentCatalogSetting()
        {
            // Validates the IP, login ID and password without stopping at the first failure, so
            // every bad field is marked with the NG brush. A field only gets the normal brush back
            // if it currently carries the NG brush.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.CheckPOSInfoForEquipmentCatalogSetting()");

            bool bCmpFlg = true;
            Brush backGroundBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;
            Brush wrongBGBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

            // IPアドレスに入力可能な文字列であるかどうか
            CheckAddress checkIP = new CheckAddress(this.IpAddressTxt.Text, 1, 255);

            // eliminateZero may rewrite the text box before CheckInputData runs. The value that is
            // validated, and later sent, is the normalised text.
            string retTxt = null;
            // IPアドレスで連続した'0'は１つの'0'にする
            if (checkIP.eliminateZero(ref retTxt))
            {
                this.IpAddressTxt.Text = retTxt;
            }
            if (!checkIP.CheckInputData())
            {
                bCmpFlg = false;
                this.IpAddressTxt.Background = wrongBGBrush;
            }
            else
            {
                // The background is only reset when it matches the NG brush, so a field that was
                // never marked keeps whatever background it had.
                if (this.IpAddressTxt.Background.Equals(wrongBGBrush))
                {
                    this.IpAddressTxt.Background = backGroundBrush;
                }
            }

            // The login ID and the password each have their own checker with their own bounds. The
            // same mark and unmark pattern is used as for the address.
            CheckDBInput checkLoginId = new CheckDBInput(this.UserNameTxt.Text, 1, 32);
            if (!checkLoginId.CheckInputData())
            {
                bCmpFlg = false;
                this.UserNameTxt.Background = wrongBGBrush;
            }
            else if (this.UserNameTxt.Background.Equals(wrongBGBrush))
            {
                this.UserNameTxt.Background = backGroundBrush;
            }

            // パスワードチェック
            CheckDBPassword checkPassword = new CheckDBPassword(this.PasswordTxt.Password, 4, 32);
            if (!checkPassword.CheckInputData())
            {
                bCmpFlg = false;
                this.PasswordTxt.Background = wrongBGBrush;
            }
            else if (this.PasswordTxt.Background.Equals(wrongBGBrush))
            {
                this.PasswordTxt.Background = backGroundBrush;
            }
            // True only if all three checks passed.
            return bCmpFlg;
        }

        /// <summary>
        /// POS情報設定ボタンを押下した時の入力チェック
        /// </summary>
        /// <returns>判定フラグ　OK:true NG:false</returns>
        private bool CheckPOSInfoForSetting()
        {
            // Same checks as CheckPOSInfoForEquipmentCatalogSetting, plus the equipment name box.
            // It is used by the OK button before anything is written.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.CheckPOSInfoForSetting()");

            bool bCmpFlg = true;
            Brush backGroundBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;
            Brush wrongBGBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

            // IPアドレスに入力可能な文字列であるかどうか
            CheckAddress checkIP = new CheckAddress(this.IpAddressTxt.Text, 1, 255);

            string retTxt = null;
            // IPアドレスで連続した'0'は１つの'0'にする
            if (checkIP.eliminateZero(ref retTxt))
            {
                // The normalised IP text replaces what the user typed, so the later comparison
                // with _posInfo.IPAddress uses the normalised form.
                this.IpAddressTxt.Text = retTxt;
            }

            if (!checkIP.CheckInputData())
            {
                bCmpFlg = false;
                this.IpAddressTxt.Background = wrongBGBrush;
            }
            else
            {
                if (this.IpAddressTxt.Background.Equals(wrongBGBrush))
                {
                    this.IpAddressTxt.Background = backGroundBrush;
                }
            }

            CheckDBInput checkLoginId = new CheckDBInput(this.UserNameTxt.Text, 1, 32);
            if (!checkLoginId.CheckInputData())
            {
                bCmpFlg = false;
                this.UserNameTxt.Background = wrongBGBrush;
            }
            else if (this.UserNameTxt.Background.Equals(wrongBGBrush))
            {
                this.UserNameTxt.Background = backGroundBrush;
            }

            // パスワードチェック
            CheckDBPassword checkPassword = new CheckDBPassword(this.PasswordTxt.Password, 4, 32);
            if (!checkPassword.CheckInputData())
            {
                bCmpFlg = false;
                this.PasswordTxt.Background = wrongBGBrush;
            }
            else if (this.PasswordTxt.Background.Equals(wrongBGBrush))
            {
                this.PasswordTxt.Background = backGroundBrush;
            }

            // Fails on a null or empty name or one longer than 32 characters. For example, a
            // 33-character name is marked with the NG brush and makes the method return false.
            if (string.IsNullOrEmpty(this.EquipmentNameTitleTxt.Text) || this.EquipmentNameTitleTxt.Text.Length < 1
                || this.EquipmentNameTitleTxt.Text.Length > 32)
            {
                bCmpFlg = false;
                this.EquipmentNameTitleTxt.Background = wrongBGBrush;
            }
            else if (this.EquipmentNameTitleTxt.Background.Equals(wrongBGBrush))
            {
                this.EquipmentNameTitleTxt.Background = backGroundBrush;
            }

            // False if any of the four fields failed its check.
            return bCmpFlg;
        }

        /// <summary>
        /// 装置情報更新した結果より、必要な場合のみ、最後に押したボタンの名称にフォーカスをあてて表示
        /// </summary>
        private void SetEquipmentModel()
        {
            // Applies the outcome of a device fetch to the form. It only copies catalog data when
            // the fetch flag is set.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.SetEquipmentModel()");

            // POSの情報取得に成功した場合
            if (this._bGetRecorderInfoFlg)
            {
                // 装置名称設定を有効にする
                this.EquipmentNameTitleTxt.IsEnabled = true;
                // The detail button is enabled here because the camera dictionary is rebuilt from
                // the catalog just below.
                this.DisplayBtn.IsEnabled = true;

                // 情報変更、OK、適用ボタン制御
                this.btnSet.IsEnabled = this.UpdateButtonCheck();

                // POS情報の更新
                this.SetEquipmentModelToEquipmentCatalogInfo();
                // The catalog is applied first. The address and credentials used for the fetch are
                // then stored in _posInfo, which btnSet_Click later compares against the text
                // boxes.
                this.SetEquipmentModelToFormAfterGettingPOSInfo();

                // Shows CatalogName from the freshly applied catalog.
                this.CatalogNameTxt.Text = this._posInfo.CatalogName;
            }
            else
            {
                // 装置名称設定を無効にする
                this.EquipmentNameTitleTxt.IsEnabled = false;
                this.DisplayBtn.IsEnabled = false;

                // A failed or cancelled fetch disables the OK button regardless of the user's
                // rights.
                this.btnSet.IsEnabled = false;
            }
        }

        /// <summary>
        /// 装置情報モデルへの設定情報格納
        /// </summary>
        private void SetEquipmentModelToEquipmentCatalogInfo()
        {
            // Copies the fetched catalog into _posInfo: catalog names, type, MAC, summer-time
            // dates, time zone, version and per-terminal cameras. It then rebuilds the
            // linkage-camera dictionary from the catalog's camera list. _posCatalog must already
            // be set by the completion handler.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.SetEquipmentModelToEquipmentCatalogInfo()");

            // ＩＰアドレスが前の値から変更のとき
            if (this.IpAddressTxt.Text != this._posInfoRef.IPAddress)
            {
                // When the typed IP differs from the reference model's IP, the reference is
                // replaced with a blank model.
                this._posInfoRef = new EquipmentModel();
            }

            this._posInfo.CatalogName = this._posCatalog.CatalogName;
            this._posInfo.DispCatalogName = this._posCatalog.DispCatalogName;
            // The equipment type is always set to the POS constant, whatever the catalog reports.
            this._posInfo.EquipmentType = POS_EQUIPMENT_TYPE;
            this._posInfo.MacAddress = this._posCatalog.MacAddress;

            // サマータイム情報を登録する。
            this._posInfo.TimeZoneType = (int)this._posCatalog.SummertimeType;
            // Both arrays are read at indexes 0 to 9, so each must hold at least ten entries or an
            // IndexOutOfRangeException is thrown.
            DateTime?[] summertimeOnDateTimes = this._posCatalog.GetSummertimeOnDateTimes();
            DateTime?[] summertimeOffDateTimes = this._posCatalog.GetSummertimeOffDateTimes();
            this._posInfo.SummerOnDateTime1 = summertimeOnDateTimes[0];
            this._posInfo.SummerOnDateTime2 = summertimeOnDateTimes[1];
            this._posInfo.SummerOnDateTime3 = summertimeOnDateTimes[2];
            this._posInfo.SummerOnDateTime4 = summertimeOnDateTimes[3];
            this._posInfo.SummerOnDateTime5 = summertimeOnDateTimes[4];
            this._posInfo.SummerOnDateTime6 = summertimeOnDateTimes[5];
            this._posInfo.SummerOnDateTime7 = summertimeOnDateTimes[6];
            this._posInfo.SummerOnDateTime8 = summertimeOnDateTimes[7];
            this._posInfo.SummerOnDateTime9 = summertimeOnDateTimes[8];
            this._posInfo.SummerOnDateTime10 = summertimeOnDateTimes[9];
            this._posInfo.SummerOffDateTime1 = summertimeOffDateTimes[0];
            this._posInfo.SummerOffDateTime2 = summertimeOffDateTimes[1];
            this._posInfo.SummerOffDateTime3 = summertimeOffDateTimes[2];
            this._posInfo.SummerOffDateTime4 = summertimeOffDateTimes[3];
            this._posInfo.SummerOffDateTime5 = summertimeOffDateTimes[4];
            this._posInfo.SummerOffDateTime6 = summertimeOffDateTimes[5];
            this._posInfo.SummerOffDateTime7 = summertimeOffDateTimes[6];
            this._posInfo.SummerOffDateTime8 = summertimeOffDateTimes[7];
            this._posInfo.SummerOffDateTime9 = summertimeOffDateTimes[8];
            this._posInfo.SummerOffDateTime10 = summertimeOffDateTimes[9];
            this._posInfo.TimeZone = this._posCatalog.TimeZone;
            this._posInfo.VersionNo = this._posCatalog.Version;

            // 端子番号1～32設定番号1～32
            for (int i = 1; i <= 32; i++)
            {
                // Sets properties by name through reflection, for example i = 5 gives
                // Terminal5Camera164. If a name is missing, GetProperty returns null and the
                // SetValue call throws.
                PropertyInfo prop = typeof(EquipmentModel).GetProperty("Terminal" + i + "Camera164");
                prop.SetValue(this._posInfo, this._posCatalog.GetTerminalRecordingCamera(i), null);
            }

            // スクリーン解像度
            this._posInfo.LiveResolutionScreen1 = 0;
            // Both live-resolution screen settings are reset to 0 on every catalog apply.
            this._posInfo.LiveResolutionScreen4 = 0;

            // カメラ情報格納リストの初期化
            this._posInfo.CameraList.Clear();
            // POS連携カメラリスト初期化
            Dictionary<int, POSLinkageCameraModel> posList = new Dictionary<int, POSLinkageCameraModel>();
            // The old dictionary is not edited in place. A new one is built and replaces
            // _posLinkageCameraData at the end.
            POSLinkageCameraModel rec = null;

            // Keys run 1, 2, 3 and on in catalog order and go up for every camera, so a catalog
            // with three cameras gives keys 1 to 3.
            int key = 1; // 1起算

            // カメラ情報格納リスト設定
            foreach (CameraCatalogInfo cameraInfo in this._posCatalog.CameraCatalogInfoCollection)
            {
                // Each catalog camera gets a new record, which also takes the current key as its
                // No.
                rec = new POSLinkageCameraModel();

                // 変更モードの場合
                if (this._EditType == UpdateType)
                {
                    // カメラリストから該当カメラ情報を取得
                    POSLinkageCameraModel existing = null;
                    // Linear search for the first existing entry whose POSNumber equals the
                    // catalog camera's port; later matches are ignored.
                    foreach (KeyValuePair<int, POSLinkageCameraModel> pair in this._posLinkageCameraData)
                    {
                        if (pair.Value.POSNumber == cameraInfo.Port)
                        {
                            existing = pair.Value;
                            break;
                        }
                    }

                    if (existing != null)
                    {
                        // A matched entry keeps its EquipmentID and CameraID, but its No is
                        // renumbered to the new key.
                        rec.EquipmentID = existing.EquipmentID;
                        rec.POSNumber = existing.POSNumber;
                        rec.No = key;
                        rec.CameraID = existing.CameraID;
                        posList.Add(key, rec); // Key : 1 ～ 64(通し番号)
                    }
                    else
                    {
                        // 新規カメラの場合
                        rec.POSNumber = cameraInfo.Port;
                        // An unmatched camera only gets its port and sequence number, with no
                        // camera ID.
                        rec.No = key;
                        posList.Add(key, rec); // Key : 1 ～ 64(通し番号)
                    }
                }
                else
                {
                    // In add mode there are no previous assignments, so every record starts with
                    // just its port and sequence number.
                    rec.POSNumber = cameraInfo.Port;
                    rec.No = key;
                    posList.Add(key, rec); // Key : 1 ～ 64(通し番号)
                }

                // The key goes up after every camera, whether or not it matched an existing entry.
                key++;
            }

            // 装置モデルのカメラリストを置き換え
            this._posLinkageCameraData = posList;

            return;
        }

        /// <summary>
        /// 装置情報モデルへの表示設定情報格納
        /// </summary>
        /// <param name="dat">POSモデル</param>
        private void SetEquipmentModelToForm(out EquipmentModel dat)
        {
            // Builds the model to save from _posInfo and then overwrites the five form-backed
            // fields, so catalog data from the last fetch is saved along with the edited text.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.SetEquipmentModelToForm()");
            dat = new EquipmentModel(this._posInfo);

            dat.IPAddress = this.IpAddressTxt.Text;
            dat.DispCatalogName = this.CatalogNameTxt.Text;
            dat.EquipmentName = this.EquipmentNameTitleTxt.Text;
            dat.EquipmentLoginId = this.UserNameTxt.Text;
            dat.EquipmentLoginPass = this.PasswordTxt.Password;
        }

        /// <summary>
        /// 装置情報モデルへの設定情報格納（装置情報取得ボタン押下後）
        /// </summary>
        private void SetEquipmentModelToFormAfterGettingPOSInfo()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.SetEquipmentModelToFormAfterGettingPOSInfo()");

            // Records the connection values used for the fetch. btnSet_Click requires the text
            // boxes to still equal these values before saving.
            this._posInfo.IPAddress = this.IpAddressTxt.Text;
            this._posInfo.EquipmentLoginId = this.UserNameTxt.Text;
            this._posInfo.EquipmentLoginPass = this.PasswordTxt.Password;
        }

        /// <summary>
        /// ボタンの制御
        /// </summary>
        private void InitializeButtonEnabled()
        {
            APLog.Print("SetupAp", APLog.LogLevel.INFO, "POSRegistWindow.InitializeButtonEnabled()");

            // In add mode the name box and the detail button stay disabled until a successful
            // fetch; in update mode both start enabled.
            if (this._EditType == AddType)
            {
                this.DisplayBtn.IsEnabled = false;
                this.EquipmentNameTitleTxt.IsEnabled = false;
            }
            else
            {
                this.DisplayBtn.IsEnabled = true;
                this.EquipmentNameTitleTxt.IsEnabled = true;
            }
        }

        /// <summary>
        /// 装置情報モデルのデフォルト値セット
        /// </summary>
        private void SetDefaultEquipmentModel()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.SetDefaultEquipmentModel()");
            // Empty strings rather than nulls keep the Length checks in btnSet_Click and the text
            // box assignments from failing on a new record.
            this._posInfo.IPAddress = string.Empty;
            this._posInfo.EquipmentLoginId = string.Empty;
            this._posInfo.EquipmentLoginPass = string.Empty;
            this._posInfo.DispCatalogName = string.Empty;
            this._posInfo.EquipmentName = string.Empty;
        }

        /// <summary>
        /// IPアドレスとして解決できる場合のみ、解決したIPアドレスを取得します
        /// </summary>
        /// <param name="ipAddress">指定IPアドレス</param>
        /// <returns>IPアドレス</returns>
        private string ConvertHostNameToIpAddress(string ipAddress)
        {          
            APLog.Print("SetupAp", APLog.LogLevel.INFO, "POSRegistWindow.ConvertHostNameToIpAddress()");
  
            // Returns the input unchanged when it is null, empty or already a parsable IP.
            // Otherwise it returns the first address from a DNS lookup, which may be IPv6. Any
            // exception, including a failed lookup, gives an empty string.
            string ipAddressResult = ipAddress;
            try
            {
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    IPAddress ip;
                    if (!IPAddress.TryParse(ipAddress, out ip))
                    {
                        // Only the first entry of the address list is used; an empty list throws
                        // and falls into the catch.
                        ipAddressResult = Dns.GetHostEntry(ipAddress).AddressList[0].ToString();
                    }
                }
            }
            catch (Exception)
            {
                // An empty result is passed on to the fetch in place of the unresolvable name.
                ipAddressResult = string.Empty;
            }

            return ipAddressResult;
        }

        /// <summary>
        /// 装置情報取得した結果判定処理
        /// </summary>
        /// <returns>判定フラグ　OK:true NG:false</returns>
        private bool JudgeResult()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.JudgeResult()");
  
            // Returns true only for Success, after an information message. Each listed error shows
            // its own message; any other result shows nothing and returns false.
            bool bJudgeFlg = false;
            // 成功
            if (this._eqCatalogSetteing.Result == EquipmentCatalogSetting.ResultType.Success)
            {
                // 装置カタログの処理は成功しました。
                MessageBox.Show(
                    Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0006,
                    Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0007,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information,
                    MessageBoxResult.OK,
                    MessageBoxOptions.None);

                bJudgeFlg = true;
            }
            else
            {
                // 各エラー
                switch (this._eqCatalogSetteing.Result)
                {
                    // 認証エラーです。
                    case EquipmentCatalogSetting.ResultType.ErrorAuth:
                        MessageBox.Show(
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0017,
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0009,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        break;

                    // 子局システムを取得できませんでした。
                    case EquipmentCatalogSetting.ResultType.CouldNotGetDeviceInfo:
                        MessageBox.Show(
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0018,
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0009,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        break;

                    // バージョンが異なっているため処理に失敗しました。
                    case EquipmentCatalogSetting.ResultType.FailtureVersion:
                        MessageBox.Show(
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0011,
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0009,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        break;

                    // 設定情報の取得に失敗しました。
                    case EquipmentCatalogSetting.ResultType.FailureFileDownload:
                        MessageBox.Show(
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0019,
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0009,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        break;

                    // 設定情報が一致しないため処理に失敗しました。
                    case EquipmentCatalogSetting.ResultType.FailureCheckSum:
                        MessageBox.Show(
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0020,
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0009,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        break;

                    // 装置カタログに登録されていない機種です。
                    case EquipmentCatalogSetting.ResultType.NotExistCatalogInfo:
                        MessageBox.Show(
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0021,
                            Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0009,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                        break;
             
                    // NG
                    default:
                        // Results not listed above return false without a message.
                        break;
                }

                // 装置情報の取得に失敗したので、設定情報をリセット
                bJudgeFlg = false;
            }

            return bJudgeFlg;
        }        
        
        /// <summary>
        /// 同一IPアドレスが存在する表示
        /// </summary>
        private void ShowDuplication()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "POSRegistWindow.ShowDuplication()");
            System.Windows.MessageBox.Show(
                Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0005_0001,
                Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0010,
                MessageBoxButton.OK,
                MessageBoxImage.Exclamation,
                MessageBoxResult.OK,
                MessageBoxOptions.None);
        }                
        
        /// <summary>
         /// プログレスバーダイアログ成功時処理
         /// </summary>
         /// <param name="sender">送信元オブジェクト</param>
         /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void _wpd_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Completion handler for the fetch. A cancellation with no error shows a message and
            // clears the flag, and a cancellation carrying an error is rethrown. Otherwise the
            // catalog is stored and the flag is set from JudgeResult.
            APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemPOSRegistForm._wpd_RunWorkerCompleted()");
            // 処理がキャンセルされた場合
            if (e.Cancelled)
            {
                // 正常処理かエラーによる処理キャンセルかを判定する
                if (e.Error == null)
                {
                    // ターゲットへの処理を中止しました。
                    System.Windows.MessageBox.Show(
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0002,
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.TAB_SET_0003_0003_0003,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);

                    // 装置情報取得結果:Falseの為、OK・適用ボタンを使用不可
                    this._bGetRecorderInfoFlg = false;
                }
                else
                {
                    // そのまま上位(SettingViewmodel)へ繰り上げ
                    throw e.Error;
                }
            }
            else
            {
                // 取得した装置カタログ情報を保持
                this._posCatalog = this._eqCatalogSetteing.EquipmentCatalogInfo;

                // 装置情報取得結果判定
                this._bGetRecorderInfoFlg = this.JudgeResult();
            }
        }

        #region -- Dispose --
        /// <summary>
        /// Disposes the progress window and worker dialog currently held in the fields, when they
        /// exist; there is nothing to release when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.pbr != null)
                {
                    this.pbr.Dispose();
                }

                if (this._wpd != null)
                {
                    this._wpd.Dispose();
                }
            }
        }
        #endregion // Dispose // end of region

        /// <summary>
        /// Public dispose entry point; it calls Dispose(true) for the disposable fields.
        /// </summary>
        public void Dispose()
        {
            // このクラスが保持するリソースをすべて破棄します
            this.Dispose(true);
            // Tells the garbage collector not to run a finalizer for this object, since disposal
            // has already been done.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
