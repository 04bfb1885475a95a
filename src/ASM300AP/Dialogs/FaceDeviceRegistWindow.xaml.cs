/*
 * Drives a WPF dialog that registers or edits one server entry in the equipment database. The user
 * enters an address and HTTP port, fetches the server's catalog on a background worker, and the
 * code maps the server's cameras onto cameras already registered in the equipment list before
 * saving through the remote database object. A working EquipmentModel (_recorderInfo) and a
 * ServerNodeInfoData (_svrData) hold the state that the fetch, the camera-setting child window and
 * the save all read and write. Camera addresses are held as IP addresses while editing and turned
 * back into GUIDs through a channel-keyed map at save. Saving requires a successful fetch whose
 * address and port still match the text boxes.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// FaceDeviceRegistWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class FaceDeviceRegistWindow : MahApps.Metro.Controls.MetroWindow, IDisposable
    {
        #region コントロール追加変更に影響ありそうな定数

        /// <summary>ポート番号(80)</summary>
        private const int DEFAULT_HTTP_PORT_NO = 80;

        /// <summary>ユーザー名(空白)</summary>
        private const string DEFAULT_USER_NAME_NO_USE = "";

        /// <summary>パスワード(空白)</summary>
        private const string DEFAULT_PASSWORD_NO_USE = "";

        /// <summary>カタログ名(ASF900)</summary>
        private const string ASF900_CATALOGNAME = "ASF900";

        /// <summary>カタログ名(ASF950)</summary>
        private const string ASF950_CATALOGNAME = "ASF950";

        /// <summary>機器種別(ASF900)</summary>
        private const int ASF900_EQUIPMENT_TYPE = 4;

        /// <summary>端末登録での個人情報カメラのTB列番号</summary>
        private const int PARTICULAR_PERSON_ROW_NUMBER = 2;

        #endregion

        #region 列挙型

        /// <summary>
        /// 列挙型
        /// </summary>
        private enum SetupEditType
        {
            /// <summary>データ追加</summary>
            AddType,

            /// <summary>データ更新</summary>
            UpdateType,
        }

        #endregion

        #region データメンバ

        /// <summary>機器情報</summary>
        private Lorvolin.Bus.Asx.Logic.Equipments.EquipmentCatalogInfo _recorderCatalog = null;

        /// <summary>機器情報取得されたかを表す</summary>
        private bool _bGetRecorderInfoFlg = false;

        /// <summary>機器カタログ設定変数</summary>
        private Lorvolin.Bus.Asx.Logic.Setting.EquipmentCatalogSetting _eqCatalogSetteing = new Lorvolin.Bus.Asx.Logic.Setting.EquipmentCatalogSetting();

        /// <summary>録画機情報</summary>
        private Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.EquipmentModel _recorderInfo = new Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.EquipmentModel();

        /// <summary>接続確認プログレスバー</summary>
        private SettingProgressBarWindow pbr;

        /// <summary>カメラデータ情報</summary>
        private SortedList<int, Logic.DataModel.OperationDataModel.CameraModel> _datCameras = new SortedList<int, Logic.DataModel.OperationDataModel.CameraModel>();

        /// <summary>ローカルデータ編集タイプ退避</summary>
        private SetupEditType _EditType;

        /// <summary>マッチングカメラリスト</summary>
        private Dictionary<int, Collection<Logic.DataModel.OperationDataModel.CameraModel>> _dicMatchingCameras = new Dictionary<int, Collection<Logic.DataModel.OperationDataModel.CameraModel>>();

        /// <summary>Guidリスト</summary>
        private Dictionary<int, string> _guidList = new Dictionary<int, string>();

        /// <summary>ワーカータスク進捗ダイアログ クラス インスタンス</summary>
        private Gui.GuiLib.WorkProgressDialog _wpd;

        /// <summary>機器管理データモデル一覧</summary>
        private Collection<Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.EquipmentModel> _equipments;

        /// <summary>録画機情報の参照用</summary>
        private Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.EquipmentModel _recorderInfoRef = null;

        /// <summary>サーバー情報データ</summary>
        private Lorvolin.Bus.Asx.Logic.Equipments.ServerNodeInfoData _svrData = new Logic.Equipments.ServerNodeInfoData(
            Logic.Equipments.CatalogInfoCallCgiResult.Unknown,
            new Collection<Logic.Equipments.ServerNodeInfoItem>(),
            "", 0, 0, "", -1, "");
        #endregion

        #region 通知ダイアログ用リソース
        /// <summary>
        /// Progress-window title and body text for the catalog fetch, read once when the window is
        /// built and handed to the progress window each time btnGetRecorderInfo_Click runs.
        /// </summary>
        private readonly string COM_CTL_GETTING_DATA = Properties.SettingMessageResource.COM_CTL_GETTING_DATA;
        private readonly string COM_CTL_PROGRESS_GETTING_DATA = Properties.SettingMessageResource.COM_CTL_PROGRESS_GETTING_DATA;
        #endregion

        #region 他画面共通

        /// <summary>通常色</summary>
        private Brush baseBrush = Assistants.ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;

        /// <summary>エラー色</summary>
        private Brush errorBrush = Assistants.ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

        #endregion

        /// <summary>
        /// 初期化
        /// </summary>
        public FaceDeviceRegistWindow()
        {
            // The parameterless constructor only builds the visual tree and disables saving;
            // _EditType stays at its default value, AddType as the first enum member, _equipments
            // stays null and the form is not filled, so the fetch, camera and save paths that read
            // _equipments expect one of the other two constructors.
            InitializeComponent();
            SaveBtn.IsEnabled = false;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="equipments">機器情報一覧</param>
        public FaceDeviceRegistWindow(Collection<Logic.DataModel.OperationDataModel.EquipmentModel> equipments)
        {
            // Add mode. The order matters: SetDefaultEquipmentModel writes placeholder values into
            // _recorderInfo and _svrData before InitializeSetting copies them onto the form,
            // including OperationMode -1, which makes both the version and mode labels show the
            // placeholder resource.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm.MiddleItemFaceMatchingServerRegistForm(追加)");

            InitializeComponent();

            _EditType = SetupEditType.AddType;


            // No catalog has been fetched yet, so the save handler rejects and the camera-setting
            // button stays disabled until a fetch succeeds.
            _bGetRecorderInfoFlg = false;

            // Runs before _equipments is assigned because it only touches _recorderInfo and
            // _svrData.
            SetDefaultEquipmentModel();

            _equipments = equipments;

            // An empty reference model means CheckGuidChange finds nothing during the first fetch,
            // so camera names then come only from address matches against the equipment list.
            _recorderInfoRef = new Logic.DataModel.OperationDataModel.EquipmentModel();


            InitializeSetting();
            _guidList.Clear();

            // Save stays disabled here; SetEquipmentModel turns it on after a successful fetch
            // when the logged-on user is an admin.
            SaveBtn.IsEnabled = false;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="equipments">機器情報一覧</param>
        /// <param name="eqServer">更新対象機器情報</param>
        /// <param name="svrData">FaceManagerサーバ情報</param>
        public FaceDeviceRegistWindow(Collection<Logic.DataModel.OperationDataModel.EquipmentModel> equipments, Logic.DataModel.OperationDataModel.EquipmentModel eqServer, Logic.Equipments.ServerNodeInfoData svrData)
        {
            // Edit mode starts as if a fetch had already succeeded, so the stored entry can be
            // saved or its cameras edited without fetching again, provided the address and port
            // boxes still match the stored values.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm.MiddleItemFaceMatchingServerRegistForm(修正)");

            InitializeComponent();

            _EditType = SetupEditType.UpdateType;

            _bGetRecorderInfoFlg = true;

            // _recorderInfoRef is built from eqServer before the loop below rewrites the camera
            // addresses; CheckGuidChange later compares incoming GUIDs with the IPAddress values
            // of its cameras.
            _recorderInfoRef = new Logic.DataModel.OperationDataModel.EquipmentModel(eqServer);

            _guidList.Clear();
            // Stored cameras carry a GUID in IPAddress. Each GUID is remembered in _guidList under
            // the camera's list key, and the camera model is rewritten in place to the converted
            // IP, because matching against recorder cameras and the camera-setting window both
            // work with IPs. Dictionary.Add throws if a key repeats.
            foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> cam in eqServer.CameraList)
            {
                string ip = Lorvolin.Bus.Asx.Logic.Equipments.Common.FMServerDataManager.Instance.ConvertGuidToIPAddress(cam.Value.IPAddress);
                _guidList.Add(cam.Key, cam.Value.IPAddress);
                cam.Value.IPAddress = ip;
            }

            // The window works on the caller's eqServer object itself from here on, so the
            // in-place address conversion above and later edits to _recorderInfo are visible
            // through the caller's reference.
            this._recorderInfo = eqServer;

            _equipments = equipments;

            _svrData = svrData;

            // Needs _equipments, assigned just above, and must run after the GUID-to-IP conversion
            // because it compares these camera addresses with the addresses of recorder cameras.
            SetMatchingFMServerCameraAddress();

            InitializeSetting();

            // The fetch flag is already true here, so this reduces to the admin check on the
            // logged-on user.
            SaveBtn.IsEnabled = UpdateButtonCheck();
        }

        /// <summary>
        /// 機器情報更新時の必要情報を初期化する
        /// フィールド変数追加
        /// </summary>
        private void InitializeSetting()
        {
            // Shared tail of both constructors: initial button state, form values from
            // _recorderInfo and _svrData, then the two visibility rules. DispEquipmentModel runs
            // before EncryptionKeyVisible so that a key written into a hidden box is cleared
            // again.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                    "SetupAp",
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                    "MiddleItemFaceMatchingServerRegistForm.MiddleItemFaceMatchingServerRegisterForm_Load()");

            // Only the camera-setting button depends on the mode; Save is set by each constructor
            // after this returns.
            InitializeButtonEnabled();

            DispEquipmentModel();

            ParticularPersonPnlVisible();

            EncryptionKeyVisible();
        }

        /// <summary>
        /// 画面が閉じられた
        /// </summary>
        /// <param name="sender">自分自身</param>
        /// <param name="e">イベント情報</param>
        private void FaceDeviceRegistWindow_Closed(object sender, EventArgs e)
        {
            // Closed handler; it only logs and calls DeleteTemp.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                        "SetupAp",
                        Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                        "MiddleItemFaceMatchingServerRegistForm.MiddleItemEquipmentRegistForm_FormClosed()");


            // DeleteTemp is also called before each catalog fetch, so both a new fetch and the end
            // of the window pass through it.
            Lorvolin.Bus.Asx.FW.Equipments.CapabilityInfoManager.Instance.DeleteTemp();
        }

        /// <summary>端末情報保存ボタンが押された</summary>
        /// <param name="sender">自オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The do/while(false) block runs once. Each return inside the try still passes through
            // finally, so the shared database semaphore is released on every exit, including the
            // message-box rejections. The semaphore is held across the permission check, the
            // conflict queries and the add or update call.
            do
            {
                // await frees the UI thread while another holder of SemaphoreDataBaseAccess is
                // working; the handler resumes on the UI thread afterwards, which the message
                // boxes and control reads below rely on.
                await Assistants.NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

                try
                {
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                        "SetupAp",
                        Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                        "MiddleItemFaceMatchingServerRegistForm.SaveBtn_Click()");

                    Logic.DataModel.OperationDataModel.UserDataModel userInfoDat = null;
                    // The user record is read from the database on every click, so the admin check
                    // reflects the current AdminFlag, with 0 meaning no permission to save.
                    Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfoDat);
                    if (userInfoDat.AdminFlag != 0)
                    {
                        // Saving needs a successful fetch and unchanged connection fields: the
                        // address text must equal _recorderInfo.IPAddress and the port text must
                        // equal HttpPortNo.ToString(). For example, fetching at port 80 and then
                        // typing 8080 fails the string comparison and shows the not-set message,
                        // so the user must fetch again first.
                        if (_bGetRecorderInfoFlg == false || !this._recorderInfo.IPAddress.Equals(AddressTextBox.Text)
                                || AddressTextBox.Text.Length == 0 || HttpPortTextBox.Text.Length == 0 || this._recorderInfo.HttpPortNo.ToString() != HttpPortTextBox.Text)
                        {

                            MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_NOT_SET,
                                                          Properties.SettingMessageResource.COM_MSG_CAPTION_SETTING_ERROR,
                                                          MessageBoxButton.OK,
                                                          MessageBoxImage.Exclamation,
                                                          MessageBoxResult.OK,
                                                          MessageBoxOptions.None);

                        }
                        else if (CheckRecorderInfoForSetting() == false)
                        {
                            // 入力数値に誤りがある場合のメッセージを表示する
                            MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_OUTOFUSE,
                                                          Properties.SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                                                          MessageBoxButton.OK,
                                                          MessageBoxImage.Exclamation,
                                                          MessageBoxResult.OK,
                                                          MessageBoxOptions.None);

                        }
                        else
                        {
                            // The conflict rules branch on the catalog name shown after the fetch:
                            // ASF900_CATALOGNAME only guards against entries shown as
                            // ASF950_CATALOGNAME, every other name goes through the OperationMode
                            // rules below.
                            if (CategoryTextBlock.Text == ASF900_CATALOGNAME)//シリーズが900の場合
                            {
                                // GetEquipmentInfoList replaces _equipments through ref with the
                                // database's current type-4 list, so these loops and any later
                                // reader of _equipments see that list. When the call does not
                                // return 0 the conflict check is skipped and saving continues.
                                if (Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ASF900_EQUIPMENT_TYPE, ref _equipments) == 0)
                                {
                                    foreach (Logic.DataModel.OperationDataModel.EquipmentModel eq in _equipments)
                                    {
                                        // Entries of other equipment types are ignored even if the
                                        // query returned them.
                                        if (eq.EquipmentType != ASF900_EQUIPMENT_TYPE)
                                        {
                                            continue;
                                        }

                                        // In edit mode the entry being saved is already in the
                                        // list and must not collide with itself; in add mode every
                                        // type-4 entry is checked.
                                        if ((_EditType == SetupEditType.UpdateType) && (eq.EquipmentId == this._recorderInfo.EquipmentId))
                                        {
                                            //自身なら除く
                                            continue;
                                        }
                                        // A single entry shown as ASF950_CATALOGNAME aborts the
                                        // save with the collision message.
                                        if (eq.DispCatalogName == ASF950_CATALOGNAME)
                                        {
                                            //ASF900とASF950との個人情報カメラ設定は両立できません
                                            MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_FACESERVER_COLLISION,
                                                                          Properties.SettingMessageResource.COM_MSG_CAPTION_SAVE_ERROR,
                                                                          MessageBoxButton.OK,
                                                                          MessageBoxImage.Exclamation,
                                                                          MessageBoxResult.OK,
                                                                          MessageBoxOptions.None);
                                            // The return leaves through finally, which releases
                                            // the semaphore.
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Version starts at 1.0, and new Version throws for empty text, a
                                // single number such as "2" or non-numeric parts. Any such failure
                                // keeps 1.0, which sends the check to the else branch below.
                                Version ver = new Version("1.0");
                                try
                                {
                                    ver = new Version(_svrData.ServerVersion);
                                }
                                catch
                                {
                                    //なにもしない
                                }
                                // Only a server reporting major version 2 or more with
                                // OperationMode above 0 takes this branch; it then rejects the
                                // save if any other stored server has OperationMode 0. For example
                                // "2.0.1" with mode 1 checks for mode-0 entries, while "1.9" with
                                // mode 1 falls to the else branch.
                                if (ver.Major >= 2 && _svrData.OperationMode > 0)
                                {
                                    if (Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ASF900_EQUIPMENT_TYPE, ref _equipments) == 0)
                                    {
                                        foreach (Logic.DataModel.OperationDataModel.EquipmentModel eq in _equipments)
                                        {
                                            // Entries with the same EquipmentId as _recorderInfo
                                            // are skipped in both edit modes.
                                            if (eq.EquipmentId == this._recorderInfo.EquipmentId)
                                            {
                                                //自身なら除く
                                                continue;
                                            }

                                            // The other server's operation mode is not in the
                                            // equipment list, so its node record is read from the
                                            // database, one call per listed entry.
                                            Logic.DataModel.OperationDataModel.FMServerInfoModel fmModel = new Logic.DataModel.OperationDataModel.FMServerInfoModel();
                                            Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetFMServerNodeList(eq.EquipmentId, ref fmModel);

                                            // The first other entry with OperationMode 0 stops the
                                            // loop and the save.
                                            if (fmModel.OperationMode == 0)
                                            {
                                                //同一サーバー配下にBモードは登録できません
                                                MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_FACESERVER_COLLISION_BMODE,
                                                                              Properties.SettingMessageResource.COM_MSG_CAPTION_SAVE_ERROR,
                                                                              MessageBoxButton.OK,
                                                                              MessageBoxImage.Exclamation,
                                                                              MessageBoxResult.OK,
                                                                              MessageBoxOptions.None);
                                                return;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    //Aモードの場合
                                    if (Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ASF900_EQUIPMENT_TYPE, ref _equipments) == 0)
                                    {
                                        // Mirror of the rule above: any other stored server with a
                                        // nonzero OperationMode rejects the save, whatever
                                        // OperationMode this server reports.
                                        foreach (Logic.DataModel.OperationDataModel.EquipmentModel eq in _equipments)
                                        {
                                            if (eq.EquipmentId == this._recorderInfo.EquipmentId)
                                            {
                                                //自身なら除く
                                                continue;
                                            }

                                            Logic.DataModel.OperationDataModel.FMServerInfoModel fmModel = new Logic.DataModel.OperationDataModel.FMServerInfoModel();
                                            Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetFMServerNodeList(eq.EquipmentId, ref fmModel);
                                            // The first other entry with a nonzero OperationMode
                                            // stops the loop and the save.
                                            if (fmModel.OperationMode != 0)
                                            {
                                                //同一サーバー配下にAモードは登録できません
                                                MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_FACESERVER_COLLISION_AMODE,
                                                                              Properties.SettingMessageResource.COM_MSG_CAPTION_SAVE_ERROR,
                                                                              MessageBoxButton.OK,
                                                                              MessageBoxImage.Exclamation,
                                                                              MessageBoxResult.OK,
                                                                              MessageBoxOptions.None);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            Logic.DataModel.OperationDataModel.EquipmentModel dat;
                            // SetEquipmentModelToForm builds the record from _recorderInfo plus
                            // the text boxes, turns camera addresses back into GUIDs, and also
                            // writes the person name and encryption key into _svrData, which the
                            // add or update call receives with it.
                            SetEquipmentModelToForm(out dat);

                            // Add and update share the same result handling: only OK reaches the
                            // close step.
                            if (_EditType == SetupEditType.AddType)
                            {
                                // ERR shows the duplication message; any other non-OK value
                                // returns without a message, leaving the window open for another
                                // try.
                                Logic.AsDB.RetValue ret = (Logic.AsDB.RetValue)Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.AddFMServerInfo(dat, this._svrData);
                                if (ret == Logic.AsDB.RetValue.OK)
                                {
                                    // 保存成功してるからMasterWindowの_bAccessDBをtrueにして、OKボタンみたいに処理して終了
                                }
                                else if (ret == Logic.AsDB.RetValue.ERR)
                                {
                                    // IPAddress、ポートNoの組が既存レコードと一意にならない
                                    ShowDuplication();
                                    return;
                                }
                                else
                                {
                                    // その他のエラー、とりあえず保存できないことは確定してるので終了
                                    return;
                                }
                            }
                            else
                            {
                                // Same handling as the add path, through UpdateFMServerInfo.
                                Logic.AsDB.RetValue ret = (Logic.AsDB.RetValue)Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.UpdateFMServerInfo(dat, this._svrData);
                                if (ret == Logic.AsDB.RetValue.OK)
                                {
                                    // 保存成功してるからMasterWindowの_bAccessDBをtrueにして、OKボタンみたいに処理して終了
                                }
                                else if (ret == Logic.AsDB.RetValue.ERR)
                                {
                                    // IPAddress、ポートNoの組が既存レコードと一意にならない
                                    ShowDuplication();
                                    return;
                                }
                                else
                                {
                                    // その他のエラー、とりあえず保存できないことは確定してるので終了 
                                    return;
                                }
                            }

                            // Reached only when the add or update returned OK; every failure path
                            // has already returned.
                            MasterWindow._dbUnsyncFlg = true;

                            // 画面を閉じる
                            DialogResult = true;
                            // Closing raises Closed, whose handler calls DeleteTemp.
                            this.Close();
                        }
                    }
                    else
                    {
                        // Users whose AdminFlag is 0 only get this notice; nothing is checked or
                        // saved.
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_NO_ORDER,
                                                          Properties.SettingMessageResource.COM_MSG_CAPTION_SET,
                                                          MessageBoxButton.OK,
                                                          MessageBoxImage.Asterisk,
                                                          MessageBoxResult.OK,
                                                          MessageBoxOptions.None);
                    }

                }
                finally
                {
                    // Released in finally so that rejections, returns and exceptions all free the
                    // semaphore for other database users.
                    Assistants.NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
                }
            } while (false);
        }

        /// <summary>機器情報取得ボタンが押された</summary>
        /// <param name="sender">自オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void btnGetRecorderInfo_Click(object sender, RoutedEventArgs e)
        {
            // Fetch flow: validate address and port, ask for confirmation, show a progress window,
            // run the catalog request on the worker, then apply the result to the form. Each early
            // exit clears _bGetRecorderInfoFlg, so the save handler rejects until a new fetch
            // succeeds.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm.btnGetRecorderInfo_Click()");

            // The validation may rewrite AddressTextBox through eliminateZero, so the request
            // below reads the rewritten address.
            if (!CheckRecorderInfoForEquipmentCatalogSetting())
            {
                MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_OUTOFUSE,
                                              Properties.SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                                              MessageBoxButton.OK,
                                              MessageBoxImage.Exclamation,
                                              MessageBoxResult.OK,
                                              MessageBoxOptions.None);

                _bGetRecorderInfoFlg = false;
                return;
            }

            // Only OK proceeds; Cancel or closing the question box leaves without contacting the
            // server.
            if (MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_BEGINE_GETTING_INFO,
                                              "",
                                              MessageBoxButton.OKCancel,
                                              MessageBoxImage.Question,
                                              MessageBoxResult.OK,
                                              MessageBoxOptions.None) != MessageBoxResult.OK)
            {
                _bGetRecorderInfoFlg = false;
                return;
            }
            Lorvolin.Bus.Asx.FW.Equipments.CapabilityInfoManager.Instance.DeleteTemp();

            // The owner must be set before this button is used, because its DataContext is read
            // without a null check.
            Window ownerWindow = this.Owner;

            pbr = new SettingProgressBarWindow();
            pbr.ProgressBarTitle = this.COM_CTL_GETTING_DATA;
            pbr.ContentText = this.COM_CTL_PROGRESS_GETTING_DATA;

            pbr.Loaded += new RoutedEventHandler(Window_Loaded);
            pbr.Owner = ownerWindow;
            pbr.DataContext = ownerWindow.DataContext;
            // When the owner's view model is an AsmWindowViewModel the progress window is scaled
            // by its factors, e.g. a width of 400 with ScaleX 1.5 becomes 600.
            var ownerVM = ownerWindow.DataContext as AsmWindowViewModel;
            if (ownerVM != null)
            {
                pbr.Width *= ownerVM.ScaleX;
                pbr.Height *= ownerVM.ScaleY;
            }
            pbr.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            pbr.ShowActivated = true;

            // A new worker dialog is created for each fetch; its completion handler stores the
            // catalog and sets _bGetRecorderInfoFlg, and Dispose releases the one held last.
            _wpd = new GuiLib.WorkProgressDialog();
            _wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_wpd_RunWorkerCompleted);

            Lorvolin.Bus.Asx.Logic.Setting.EquipmentCatalogSetting.EditType type;
            // The request's EditType mirrors the window mode: Add in add mode, Modify otherwise.
            if (_EditType == SetupEditType.AddType)
            {
                type = Logic.Setting.EquipmentCatalogSetting.EditType.Add;
            }
            else
            {
                type = Logic.Setting.EquipmentCatalogSetting.EditType.Modify;
            }

            // The request targets EquipmentHardwareType.ASF900 with GetTarget.GetAll and
            // AuthenticationType.None and receives _recorderInfo; int.Parse relies on the port
            // text having passed the validation above.
            _eqCatalogSetteing.BeginGetEquipmentCatalogSetting(
                Logic.Equipments.EquipmentHardwareType.ASF900,
                _wpd,
                AddressTextBox.Text,
                int.Parse(HttpPortTextBox.Text),
                false, //デフォルト値に設定する
                _recorderInfo,
                Logic.Setting.EquipmentCatalogSetting.GetTarget.GetAll, //すべてを取得する
                type,
                null,
                null,
                false,
                FW.CgiLib.HttpConnection.AuthenticationType.None);

            // RunWork shows pbr and runs the queued request. SetEquipmentModel then reads
            // _bGetRecorderInfoFlg, which _wpd_RunWorkerCompleted sets, to either load the fetched
            // catalog into the form or disable the camera and Save buttons.
            _wpd.RunWork(pbr);
            SetEquipmentModel();


            // The Loaded handler is detached and the field cleared, so Dispose has no progress
            // window to release unless an exception skipped this step.
            pbr.Loaded -= Window_Loaded;
            pbr = null;

        }

        /// <summary>カメラ設定ボタンが押された</summary>
        private void CameraSettingBtn_Click(object sender, RoutedEventArgs e)
        {
            // Opens the camera-setting child window on dat, a model built from _recorderInfo; only
            // an OK result assigns dat back to _recorderInfo.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                        "SetupAp",
                        Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                        "MiddleItemFaceMatchingServerRegistForm.CameraSettingBtn_Click()");

            Logic.DataModel.OperationDataModel.EquipmentModel dat;

            dat = new Logic.DataModel.OperationDataModel.EquipmentModel(_recorderInfo);

            // In edit mode SetFMServerCameraInfo refills each camera's ids, catalog names,
            // pan-tilt type and name from the equipment list and resets the unused camera fields
            // before the child window sees them.
            if (this._EditType == SetupEditType.UpdateType)
            {
                SetFMServerCameraInfo(dat);
            }

            Window ownerWindow = this.Owner;

            // The child window receives the equipment list, the per-channel matching candidates
            // built during fetch or construction, and the server data.
            FaceCameraSettingWindow faceCameraSettingWindow =
                new FaceCameraSettingWindow(dat, _equipments, _dicMatchingCameras, this._svrData);

            // Window_Loaded switches the child window to software rendering once it loads; the
            // handler is detached again after ShowDialog returns.
            faceCameraSettingWindow.Loaded += new RoutedEventHandler(Window_Loaded);
            faceCameraSettingWindow.Owner = ownerWindow;
            faceCameraSettingWindow.DataContext = ownerWindow.DataContext;
            var ownerVM = ownerWindow.DataContext as AsmWindowViewModel;
            if (ownerVM != null)
            {
                faceCameraSettingWindow.Width *= ownerVM.ScaleX;
                faceCameraSettingWindow.Height *= ownerVM.ScaleY;
            }
            faceCameraSettingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            faceCameraSettingWindow.ShowActivated = true;
            faceCameraSettingWindow.ShowDialog();
            // Only OK adopts dat. _recorderInfoRef becomes a clone whose camera addresses are set
            // back to the GUIDs in _guidList, so a later fetch can find earlier cameras through
            // CheckGuidChange; a list key missing from _guidList gets a null address.
            if (faceCameraSettingWindow.DialogResult == true)
            {
                this._recorderInfo = dat;
                this._recorderInfoRef = (Logic.DataModel.OperationDataModel.EquipmentModel)dat.Clone();
                //参照用のカメラ情報のiPaddressはGUIDにする
                foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> cam in _recorderInfoRef.CameraList)
                {
                    string guid;
                    _guidList.TryGetValue(cam.Key, out guid);
                    cam.Value.IPAddress = guid;

                }
            }


            faceCameraSettingWindow.Loaded -= Window_Loaded;
            faceCameraSettingWindow = null;
        }

        /// <summary>
        /// 更新ボタン有効化チェック
        /// </summary>
        /// <returns>True:有効 False:無効</returns>
        private bool UpdateButtonCheck()
        {
            // True only when a fetch has succeeded, or edit mode started, and the logged-on user's
            // AdminFlag is nonzero; the user record is read from the database on each call.
            if (_bGetRecorderInfoFlg)
            {
                Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel.UserDataModel userInfoDat = null;
                Lorvolin.Bus.Asx.Logic.ASDBRemoteObject.ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfoDat);
                if (userInfoDat.AdminFlag == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// ワーカスレッドの終了イベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void _wpd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when the worker ends. A cancel without an error is treated as the user's cancel
            // and clears the flag; a cancel carrying an error is rethrown from this handler;
            // otherwise the catalog is stored in _recorderCatalog and JudgeResult sets the flag
            // from the request's Result rather than from e.Error.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm._wpd_RunWorkerCompleted()");

            if (e.Cancelled == true)
            {
                //--------------------------
                // ワーカスレッドがキャンセルされました
                //--------------------------
                if (e.Error == null)
                {
                    //-------------------------------
                    // ユーザがキャンセルボタンをクリックした場合
                    //-------------------------------
                    MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_CANCELLED,
                                                  Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_STOP,
                                                  MessageBoxButton.OK,
                                                  MessageBoxImage.Asterisk,
                                                  MessageBoxResult.OK,
                                                  MessageBoxOptions.None);

                    // Clearing the flag makes the following SetEquipmentModel call disable the
                    // camera and Save buttons.
                    _bGetRecorderInfoFlg = false;
                }
                else
                {
                    //-------------------------------
                    // 機器カタログ情報設定定義ファイルの解析に失敗した場合
                    //-------------------------------
                    throw e.Error;
                }
            }
            else
            {
                //----------------------
                // ワーカスレッドが正常終了しました
                //----------------------

                _recorderCatalog = _eqCatalogSetteing.EquipmentCatalogInfo;

                // A failed Result leaves the flag false even though the worker finished normally.
                _bGetRecorderInfoFlg = JudgeResult();
            }
        }

        /// <summary>
        /// 機器情報を機器管理に設定する
        /// </summary>
        private void SetEquipmentModel()
        {
            // Applies a fetch result to the form. With the flag set the steps run in order:
            // catalog values into _recorderInfo, then address and port from the boxes, then the
            // display. SetEquipmentModelToEquipmentCatalogInfo replaces _svrData, so the later
            // reads of _svrData here show the fetched server data.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm.SetEquipmentModel()");

            if (_bGetRecorderInfoFlg)
            {
                CameraSettingBtn.IsEnabled = true;
                // Save needs the admin check on top of the fetch, so it is not simply enabled like
                // the camera button.
                SaveBtn.IsEnabled = UpdateButtonCheck();
                SetEquipmentModelToEquipmentCatalogInfo();
                SetEquipmentModelToFormAfterGettingRecorderInfo();
                CategoryTextBlock.Text = _recorderInfo.DispCatalogName;
                // A person name typed before the fetch is kept; only an empty box takes the
                // server's name.
                if (ParticularPersonTextBox.Text.Equals(""))
                {
                    ParticularPersonTextBox.Text = _svrData.ParticularPersonName;
                }
                // Both visibility rules read the _svrData just fetched, so the person and key
                // fields appear or disappear according to this server.
                this.ParticularPersonPnlVisible();
                this.EncryptionKeyVisible();

                //Version
                string ver = "-";
                // The version is shown only when it parses with major 2 or more; empty, unparsable
                // or 1.x text shows "-". For example "2.3.0" is shown as is and "1.8" shows "-".
                if (!string.IsNullOrEmpty(this._svrData.ServerVersion))
                {
                    Version v = new Version("1.0");
                    try
                    {
                        v = new Version(_svrData.ServerVersion);
                    }
                    catch
                    {
                        //なにもしない
                    }
                    if (v.Major >= 2)
                    {
                        ver = _svrData.ServerVersion;
                    }
                }
                VersionTextBlock.Text = ver;
                //OperationMode
                if (_svrData.OperationMode < 0)
                {
                    // A negative OperationMode shows the placeholder resource. Otherwise the mode
                    // label follows the version label just set: "-" when no version is shown, then
                    // one label for mode 0 and another for any positive mode.
                    OperationModeTextBlock.Text = Properties.Resources.EX_DEVICE_DECORDER_REGIST_WINDOW_0013;
                }
                else
                {
                    if (VersionTextBlock.Text == "-")
                    {
                        OperationModeTextBlock.Text = "-";
                    }
                    else if (_svrData.OperationMode == 0)
                    {
                        OperationModeTextBlock.Text = Properties.Resources.FACE_DEVICE_REGIST_WINDOW_0017;
                    }
                    else
                    {
                        OperationModeTextBlock.Text = Properties.Resources.FACE_DEVICE_REGIST_WINDOW_0018;
                    }
                }
            }
            else
            {
                // After a failed or cancelled fetch both buttons are disabled and the key box is
                // hidden and cleared, while the other form values from an earlier fetch stay on
                // screen.
                CameraSettingBtn.IsEnabled = false;
                SaveBtn.IsEnabled = false;
                this.EncryptionKeyVisible();
            }


        }

        /// <summary>
        /// 機器カタログの情報を機器管理データに設定する
        /// </summary>
        private void SetEquipmentModelToEquipmentCatalogInfo()
        {
            // Copies the fetched catalog into _recorderInfo and rebuilds the camera list,
            // _guidList and _dicMatchingCameras from scratch. Channel numbers start at 1 and
            // advance only for accepted cameras, so they stay contiguous. For example, catalog
            // GUIDs A, B, A, C where B cannot be converted give A channel 1, skip B, skip the
            // second A as a duplicate and give C channel 2.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm.SetEquipmentModelToEquipmentCatalogInfo()");

            int cnt = 1; //カメラIdの初期値
            var tempGuidList = new List<string>();
            this._guidList.Clear();
            this._dicMatchingCameras.Clear();
            // When the address box differs from the reference model's address the reference is
            // discarded, so cameras of a different server cannot take names from the earlier
            // registration through CheckGuidChange.
            if (AddressTextBox.Text != this._recorderInfoRef.IPAddress)
            {
                this._recorderInfoRef = new Logic.DataModel.OperationDataModel.EquipmentModel();
            }

            _recorderInfo.CatalogName = ASF900_CATALOGNAME;
            // CatalogName is set to ASF900_CATALOGNAME whatever the server reports; only the
            // display name switches to ASF950_CATALOGNAME when IFVersion is 500 or more, e.g. 499
            // keeps ASF900_CATALOGNAME and 500 switches. The save handler's conflict rules branch
            // on this display name.
            if (_recorderCatalog.SvrInfo.IFVersion >= 500)
            {
                _recorderInfo.DispCatalogName = ASF950_CATALOGNAME;
            }
            else
            {
                _recorderInfo.DispCatalogName = ASF900_CATALOGNAME;
            }
            // The fixed type 4 is also the type the save handler queries when looking for
            // conflicting entries.
            _recorderInfo.EquipmentType = ASF900_EQUIPMENT_TYPE;
            _recorderInfo.MacAddress = _recorderCatalog.MacAddress;
            _recorderInfo.TimeZoneType = (int)_recorderCatalog.SummertimeType;

            // Both arrays are read at indexes 0 through 9, so each must hold at least ten entries;
            // a shorter array throws IndexOutOfRangeException.
            DateTime?[] onos = _recorderCatalog.GetSummertimeOnDateTimes();
            DateTime?[] offs = _recorderCatalog.GetSummertimeOffDateTimes();

            _recorderInfo.SummerOnDateTime1 = onos[0];
            _recorderInfo.SummerOnDateTime2 = onos[1];
            _recorderInfo.SummerOnDateTime3 = onos[2];
            _recorderInfo.SummerOnDateTime4 = onos[3];
            _recorderInfo.SummerOnDateTime5 = onos[4];
            _recorderInfo.SummerOnDateTime6 = onos[5];
            _recorderInfo.SummerOnDateTime7 = onos[6];
            _recorderInfo.SummerOnDateTime8 = onos[7];
            _recorderInfo.SummerOnDateTime9 = onos[8];
            _recorderInfo.SummerOnDateTime10 = onos[9];

            _recorderInfo.SummerOffDateTime1 = offs[0];
            _recorderInfo.SummerOffDateTime2 = offs[1];
            _recorderInfo.SummerOffDateTime3 = offs[2];
            _recorderInfo.SummerOffDateTime4 = offs[3];
            _recorderInfo.SummerOffDateTime5 = offs[4];
            _recorderInfo.SummerOffDateTime6 = offs[5];
            _recorderInfo.SummerOffDateTime7 = offs[6];
            _recorderInfo.SummerOffDateTime8 = offs[7];
            _recorderInfo.SummerOffDateTime9 = offs[8];
            _recorderInfo.SummerOffDateTime10 = offs[9];

            _recorderInfo.TimeZone = _recorderCatalog.TimeZone;
            _recorderInfo.VersionNo = _recorderCatalog.Version;

            // Terminal numbers 1 through 32 are copied one property each.
            _recorderInfo.Terminal1Camera164 = _recorderCatalog.GetTerminalRecordingCamera(1);
            _recorderInfo.Terminal2Camera164 = _recorderCatalog.GetTerminalRecordingCamera(2);
            _recorderInfo.Terminal3Camera164 = _recorderCatalog.GetTerminalRecordingCamera(3);
            _recorderInfo.Terminal4Camera164 = _recorderCatalog.GetTerminalRecordingCamera(4);
            _recorderInfo.Terminal5Camera164 = _recorderCatalog.GetTerminalRecordingCamera(5);
            _recorderInfo.Terminal6Camera164 = _recorderCatalog.GetTerminalRecordingCamera(6);
            _recorderInfo.Terminal7Camera164 = _recorderCatalog.GetTerminalRecordingCamera(7);
            _recorderInfo.Terminal8Camera164 = _recorderCatalog.GetTerminalRecordingCamera(8);
            _recorderInfo.Terminal9Camera164 = _recorderCatalog.GetTerminalRecordingCamera(9);
            _recorderInfo.Terminal10Camera164 = _recorderCatalog.GetTerminalRecordingCamera(10);
            _recorderInfo.Terminal11Camera164 = _recorderCatalog.GetTerminalRecordingCamera(11);
            _recorderInfo.Terminal12Camera164 = _recorderCatalog.GetTerminalRecordingCamera(12);
            _recorderInfo.Terminal13Camera164 = _recorderCatalog.GetTerminalRecordingCamera(13);
            _recorderInfo.Terminal14Camera164 = _recorderCatalog.GetTerminalRecordingCamera(14);
            _recorderInfo.Terminal15Camera164 = _recorderCatalog.GetTerminalRecordingCamera(15);
            _recorderInfo.Terminal16Camera164 = _recorderCatalog.GetTerminalRecordingCamera(16);
            _recorderInfo.Terminal17Camera164 = _recorderCatalog.GetTerminalRecordingCamera(17);
            _recorderInfo.Terminal18Camera164 = _recorderCatalog.GetTerminalRecordingCamera(18);
            _recorderInfo.Terminal19Camera164 = _recorderCatalog.GetTerminalRecordingCamera(19);
            _recorderInfo.Terminal20Camera164 = _recorderCatalog.GetTerminalRecordingCamera(20);
            _recorderInfo.Terminal21Camera164 = _recorderCatalog.GetTerminalRecordingCamera(21);
            _recorderInfo.Terminal22Camera164 = _recorderCatalog.GetTerminalRecordingCamera(22);
            _recorderInfo.Terminal23Camera164 = _recorderCatalog.GetTerminalRecordingCamera(23);
            _recorderInfo.Terminal24Camera164 = _recorderCatalog.GetTerminalRecordingCamera(24);
            _recorderInfo.Terminal25Camera164 = _recorderCatalog.GetTerminalRecordingCamera(25);
            _recorderInfo.Terminal26Camera164 = _recorderCatalog.GetTerminalRecordingCamera(26);
            _recorderInfo.Terminal27Camera164 = _recorderCatalog.GetTerminalRecordingCamera(27);
            _recorderInfo.Terminal28Camera164 = _recorderCatalog.GetTerminalRecordingCamera(28);
            _recorderInfo.Terminal29Camera164 = _recorderCatalog.GetTerminalRecordingCamera(29);
            _recorderInfo.Terminal30Camera164 = _recorderCatalog.GetTerminalRecordingCamera(30);
            _recorderInfo.Terminal31Camera164 = _recorderCatalog.GetTerminalRecordingCamera(31);
            _recorderInfo.Terminal32Camera164 = _recorderCatalog.GetTerminalRecordingCamera(32);

            _recorderInfo.LiveResolutionScreen1 = 0;
            _recorderInfo.LiveResolutionScreen4 = 0;

            // Cleared before the loop, so cameras from an earlier fetch or from the stored entry
            // do not survive a refetch.
            _recorderInfo.CameraList.Clear();

            // From here on _svrData is the fetched server info; a person name or key entered
            // earlier is no longer in it but remains in the text boxes, which
            // SetEquipmentModelToForm copies back at save unless the key box gets hidden and
            // cleared.
            _svrData = _recorderCatalog.SvrInfo;

            //カメラデータを設定
            foreach (Logic.Equipments.CameraCatalogInfo camera in _recorderCatalog.CameraCatalogInfoCollection)
            {
                //--------------------
                // 機器カタログ情報から取得したデータのGUIDが重複していたらその分を無視する
                //--------------------
                if (CheckSameGUID(camera.IPAddress, tempGuidList))
                {
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                        "SetupAp",
                        Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.WARN,
                        "GUIDが重複したため設定しません。GUID = " + camera.IPAddress);
                    // A skipped duplicate does not use a channel number.
                    continue;
                }

                bool innerFlag = false;

                Logic.DataModel.OperationDataModel.CameraModel cam = new Logic.DataModel.OperationDataModel.CameraModel();
                Collection<Logic.DataModel.OperationDataModel.CameraModel> dicCameraModel = new Collection<Logic.DataModel.OperationDataModel.CameraModel>();

                cam.ChannelId = cnt;
                // The catalog gives each camera a GUID in IPAddress; the converted IP is what the
                // matching below compares, and a null result skips the camera without using a
                // channel number or marking the GUID as seen.
                cam.IPAddress = Lorvolin.Bus.Asx.Logic.Equipments.Common.FMServerDataManager.Instance.ConvertGuidToIPAddress(camera.IPAddress);
                if (cam.IPAddress == null)
                {
                    Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                       "SetupAp",
                       Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.WARN,
                       "GUIDがIPアドレスとして変換できませんでした。GUID = " + camera.IPAddress);
                    continue;
                }
                // The GUID is remembered per channel so SetEquipmentModelToForm and the
                // camera-setting flow can restore it; the guard keeps Add from throwing on a
                // repeated key.
                if (!_guidList.ContainsKey(cnt))
                {
                    _guidList.Add(cnt, camera.IPAddress);
                }
                cam.HttpPortNo = camera.Port;

                //-----------------------
                // 機器カタログ情報から取得したデータのGUIDを参照に、登録済みの個人情報カメラデータがあれば設定する
                //-----------------------
                Logic.DataModel.OperationDataModel.CameraModel camModel;
                // Priority for ids and names: first, in edit mode, the camera registered earlier
                // under the same GUID; then the first type-0 equipment camera with the same IP;
                // then the first camera of another equipment type with the same IP; otherwise
                // placeholders. innerFlag records that one source has already filled the fields.
                if (this._EditType == SetupEditType.UpdateType && CheckGuidChange(camera.IPAddress, out camModel))
                {
                    cam.CameraId = camModel.CameraId;
                    cam.CatalogName = camModel.CatalogName;
                    cam.DispCatalogName = camModel.DispCatalogName;
                    cam.PanTiltType = camModel.PanTiltType;
                    // An empty stored name falls back to the channel number as text, e.g.
                    // ChannelId 3 gives "3".
                    if (camModel.CameraName == "")
                    {
                        cam.CameraName = System.Convert.ToString(camModel.ChannelId);
                    }
                    else
                    {
                        cam.CameraName = camModel.CameraName;
                    }
                    innerFlag = true;
                }

                //-----------------------
                // マッチング用データに、登録済みの録画機データがあれば設定する
                //-----------------------
                //録画機
                foreach (Logic.DataModel.OperationDataModel.EquipmentModel recoder in _equipments)
                {
                    // Every type-0 camera with the same IP is added to dicCameraModel as a
                    // matching candidate, even after the fields are filled. Host names are
                    // resolved through ConvertHostNameToIpAddress, which blocks while DNS answers.
                    if (recoder.EquipmentType != 0)
                    {
                        continue;
                    }

                    foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recoder.CameraList)
                    {
                        //録画機のIPはホスト名かもしれないので
                        string ip = ConvertHostNameToIpAddress(c.Value.IPAddress);

                        if (cam.IPAddress == ip)
                        {
                            dicCameraModel.Add(c.Value);
                            // Only the first type-0 match fills the fields, and only when the GUID
                            // lookup found nothing.
                            if (!innerFlag)
                            {
                                cam.CameraId = c.Value.CameraId;
                                cam.CatalogName = c.Value.CatalogName;
                                cam.DispCatalogName = c.Value.DispCatalogName;
                                cam.PanTiltType = c.Value.PanTiltType;
                                if (c.Value.CameraName == "")
                                {
                                    cam.CameraName = System.Convert.ToString(c.Value.ChannelId);
                                }
                                else
                                {
                                    cam.CameraName = c.Value.CameraName;
                                }
                                innerFlag = true;
                            }
                        }
                    }
                }

                //-----------------------
                // まだマッチングしていなければ、マッチング用データに、
                // 登録済みの個人情報カメラデータがあれば設定する
                //-----------------------
                if (!innerFlag)
                {
                    //個人情報カメラ
                    foreach (Logic.DataModel.OperationDataModel.EquipmentModel recognize in _equipments)
                    {
                        // This pass only fills fields and stops at the first match; it adds
                        // nothing to the matching candidates.
                        if (recognize.EquipmentType == 0)
                        {
                            continue;
                        }

                        foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recognize.CameraList)
                        {
                            string ip = ConvertHostNameToIpAddress(c.Value.IPAddress);

                            if (cam.IPAddress == ip)
                            {
                                cam.CameraId = c.Value.CameraId;
                                cam.CatalogName = c.Value.CatalogName;
                                cam.DispCatalogName = c.Value.DispCatalogName;
                                cam.PanTiltType = c.Value.PanTiltType;
                                if (c.Value.CameraName == "")
                                {
                                    cam.CameraName = System.Convert.ToString(c.Value.ChannelId);
                                }
                                else
                                {
                                    cam.CameraName = c.Value.CameraName;
                                }
                                innerFlag = true;
                                break;
                            }
                        }

                        if (innerFlag)
                        {
                            break;
                        }
                    }
                }

                // Unmatched cameras get CameraId 0 and "--" for every name field.
                if (!innerFlag)
                {
                    cam.CameraId = 0;
                    cam.CatalogName = "--";
                    cam.DispCatalogName = "--";
                    cam.PanTiltType = 0;
                    cam.CameraName = "--";
                }
                //def.0参照
                cam.CameraLogId = "";
                // These fields are emptied or zeroed for every camera regardless of the match, the
                // same reset as in SetFMServerCameraInfo plus GetTarget.
                cam.CameraLogPass = "";
                cam.CompressType = 0;
                cam.EncChannelId = 0;
                cam.GetTarget = 0;
                cam.TimeZone = 0;
                cam.AudioBitrate = 0;
                cam.AudionInterval = 0;
                cam.FtpPortNo = 0;
                cam.ResolutionType = 0;
                cam.FrameRate = 0;
                cam.StreamType = 0;
                cam.VersionNo = "";
                cam.FourStreamMode = (int)Logic.DataModel.OperationDataModel.CameraModel.FourStreamModeChoice.DisableFourStreaming;

                // Keyed by ChannelId; the dictionary was cleared at the start and channels are
                // unique, so Add does not collide. An empty candidate list is stored too.
                this._dicMatchingCameras.Add(cam.ChannelId, dicCameraModel);
                tempGuidList.Add(camera.IPAddress);
                cnt ++;

                // The camera list uses the same ChannelId key as _guidList and
                // _dicMatchingCameras, which is how the GUID is found again at save.
                int key = cam.ChannelId;
                if (_recorderInfo.CameraList.ContainsKey(key))
                {
                    _recorderInfo.CameraList.Remove(key);
                }
                _recorderInfo.CameraList.Add(key, cam);
            }


        }

        /// <summary>機器管理から画面に値を設定する</summary>
        private void SetEquipmentModelToForm(out Logic.DataModel.OperationDataModel.EquipmentModel dat)
        {
            // Builds the record to save from a model constructed from _recorderInfo, taking
            // address, port and name from the boxes and fixed values for connection fields this
            // entry does not use.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.SetEquipmentModelToForm()");

            dat = new Logic.DataModel.OperationDataModel.EquipmentModel(_recorderInfo);

            dat.IPAddress = AddressTextBox.Text;
            // In the save path CheckRecorderInfoForSetting has validated the port text before this
            // parse runs.
            dat.HttpPortNo = int.Parse(HttpPortTextBox.Text);
            //ASF900登録時はユーザー、パスワードは不要
            dat.EquipmentLoginId = DEFAULT_USER_NAME_NO_USE;
            dat.EquipmentLoginPass = DEFAULT_PASSWORD_NO_USE;
            dat.EquipmentName = EquipmentTextBox.Text;
            dat.FtpPortNo = 0;
            dat.UseFtpFlag = false;
            dat.SslFlag = false;
            dat.AutoTracking = 0;
            dat.FourStreamMode = (int)Logic.DataModel.OperationDataModel.EquipmentModel.FourStreamModeChoice.DisableFourStreaming;

            // Side effect: the person name and, below, the encryption key go into _svrData, which
            // the save call sends with the record.
            _svrData.ParticularPersonName = this.ParticularPersonTextBox.Text;
            //カメラ情報のipAddressをGUIDに変換する
            foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> cam in dat.CameraList)
            {
                // Camera addresses are switched back to the GUIDs stored per list key; a key not
                // in _guidList gets null.
                string guid;
                _guidList.TryGetValue(cam.Key, out guid);
                cam.Value.IPAddress = guid;
            }
            _svrData.EncryptionKey = this.EncryptionKeyTextBox.Text;
        }

        /// <summary>機器情報取得後の機器管理値を設定する</summary>
        private void SetEquipmentModelToFormAfterGettingRecorderInfo()
        {
            // Stores the fetch's connection fields in _recorderInfo; the save guard later compares
            // them with the boxes as text, so port text such as 080 that parses to 80 no longer
            // equals the box at save.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.SetEquipmentModelToFormAfterGettingRecorderInfo()");

            _recorderInfo.IPAddress = AddressTextBox.Text;
            _recorderInfo.HttpPortNo = int.Parse(HttpPortTextBox.Text.Trim());
            _recorderInfo.EquipmentLoginId = DEFAULT_USER_NAME_NO_USE;
            _recorderInfo.EquipmentLoginPass = DEFAULT_PASSWORD_NO_USE;
        }

        /// <summary>機器管理にデフォルト値を設定する</summary>
        private void SetDefaultEquipmentModel()
        {
            // Placeholder values for add mode: port 80, empty address and login, the no-catalog
            // display name, and OperationMode -1 with the placeholder version text, which
            // DispEquipmentModel turns into placeholder version and mode labels.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.SetDefaultEquipmentModel()");

            _recorderInfo.IPAddress = "";
            _recorderInfo.HttpPortNo = DEFAULT_HTTP_PORT_NO;
            _recorderInfo.UseHttpFlag = false;
            _recorderInfo.EquipmentLoginId = DEFAULT_USER_NAME_NO_USE;
            _recorderInfo.EquipmentLoginPass = DEFAULT_PASSWORD_NO_USE;
            _recorderInfo.DispCatalogName = Properties.SettingMessageResource.EQP_CTL_MAIN_NO_CATALOG_NAME;
            _recorderInfo.EquipmentName = "";
            _recorderInfo.FtpPortNo = 0;
            _recorderInfo.UseFtpFlag = false;
            _recorderInfo.SslFlag = false;
            _recorderInfo.AutoTracking = 0;
            _recorderInfo.FourStreamMode = (int)Logic.DataModel.OperationDataModel.EquipmentModel.FourStreamModeChoice.DisableFourStreaming;

            _svrData.ParticularPersonName = "";
            _svrData.EncryptionKey = string.Empty;
            // -1 is the value the display methods treat as no server data yet.
            _svrData.OperationMode = -1;
            _svrData.ServerVersion = Properties.Resources.EX_DEVICE_DECORDER_REGIST_WINDOW_0013;
        }

        /// <summary>機器管理を画面上に表示する</summary>
        private void DispEquipmentModel()
        {
            // Copies _recorderInfo and _svrData onto the form. Unlike SetEquipmentModel, a
            // negative OperationMode shows the placeholder resource in the version label too.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.DispEquipmentModel()");

            AddressTextBox.Text = _recorderInfo.IPAddress;
            // The "d" format writes the port as plain digits, the same text that
            // HttpPortNo.ToString() gives in the save guard.
            HttpPortTextBox.Text = _recorderInfo.HttpPortNo.ToString("d");

            CategoryTextBlock.Text = _recorderInfo.DispCatalogName;
            EquipmentTextBox.Text = _recorderInfo.EquipmentName;
            ParticularPersonTextBox.Text = _svrData.ParticularPersonName;
            this.EncryptionKeyTextBox.Text = _svrData.EncryptionKey;
            //Version
            string ver = "-";
            if (_svrData.OperationMode < 0)
            {
                ver = Properties.Resources.EX_DEVICE_DECORDER_REGIST_WINDOW_0013;
            }
            else
            {
                // With a non-negative mode the version shows only when it parses with major 2 or
                // more, otherwise "-".
                if (!string.IsNullOrEmpty(this._svrData.ServerVersion))
                {
                    Version v = new Version("1.0");
                    try
                    {
                        v = new Version(_svrData.ServerVersion);
                    }
                    catch
                    {
                        //なにもしない
                    }
                    if (v.Major >= 2)
                    {
                        ver = _svrData.ServerVersion;
                    }
                }
            }
            VersionTextBlock.Text = ver;

            //OperationMode
            if (_svrData.OperationMode < 0)
            {
                OperationModeTextBlock.Text = Properties.Resources.EX_DEVICE_DECORDER_REGIST_WINDOW_0013;
            }
            else
            {
                // The mode label follows the version label: "-" when no version is shown, one
                // label for mode 0 and another for any positive mode.
                if (VersionTextBlock.Text == "-")
                {
                    OperationModeTextBlock.Text = "-";
                }
                else if (_svrData.OperationMode == 0)
                {
                    OperationModeTextBlock.Text = Properties.Resources.FACE_DEVICE_REGIST_WINDOW_0017;
                }
                else
                {
                    OperationModeTextBlock.Text = Properties.Resources.FACE_DEVICE_REGIST_WINDOW_0018;
                }
            }
        }

        /// <summary>ボタンの初期有効・無効を設定する</summary>
        private void InitializeButtonEnabled()
        {
            // In add mode camera settings need a fetched catalog first, so the button starts
            // disabled; in edit mode the stored cameras are already there.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.InitializeButtonEnabled()");

            if (_EditType == SetupEditType.AddType)
            {
                CameraSettingBtn.IsEnabled = false;
            }
            else
            {
                CameraSettingBtn.IsEnabled = true;
            }
        }

        /// <summary>機器情報取得の結果内容を確認する</summary>
        /// <returns>結果内容</returns>
        private bool JudgeResult()
        {
            // Shows one message for the request's Result and returns true only for Success.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.JudgeResult()");

            bool ret = false;

            if (_eqCatalogSetteing.Result == Logic.Setting.EquipmentCatalogSetting.ResultType.Success)
            {
                MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_COMPLETE,
                                              Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_COMPLETE,
                                              MessageBoxButton.OK,
                                              MessageBoxImage.Asterisk,
                                              MessageBoxResult.OK,
                                              MessageBoxOptions.None);
                ret = true;
            }
            else
            {
                // Each known failure has its own message; TCP_Error and any result not listed
                // return false without a message.
                switch (_eqCatalogSetteing.Result)
                {
                    case Logic.Setting.EquipmentCatalogSetting.ResultType.CheckFailed_CatalogNo:
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_VERSION_OF_FMSERVER,
                                                      Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Exclamation,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);

                        break;

                    case Logic.Setting.EquipmentCatalogSetting.ResultType.CheckFailed_Mac:
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_FMSERVER,
                                                      Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Exclamation,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);

                        break;

                    case Logic.Setting.EquipmentCatalogSetting.ResultType.Failed:
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED,
                                                      Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Exclamation,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);

                        break;

                    case Logic.Setting.EquipmentCatalogSetting.ResultType.GetTransmissionFailed_Terminal:
                        // 録画端末情報０２または０７取得失敗
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO1 + System.Environment.NewLine + Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_TERMINAL_INFO2,
                                                      Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Exclamation,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);

                        break;
                    case Logic.Setting.EquipmentCatalogSetting.ResultType.GetTransmissionFailed_ServerSetting:
                        //サーバ関連取得失敗
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_SERVERSETTING,
                                                      Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Exclamation,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);

                        break;
                    case Logic.Setting.EquipmentCatalogSetting.ResultType.AuthenticationFailed_FMServer:
                        //認証失敗
                        MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_FMSERVER_AUTHENTICATION_FAILED,
                                                      Properties.SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
                                                      MessageBoxButton.OK,
                                                      MessageBoxImage.Exclamation,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);
                        break;
                    case Logic.Setting.EquipmentCatalogSetting.ResultType.TCP_Error:
                        //TCPエラー
                        //STEP2でハンドリングされるので、ここではハンドリングしない
                        break;
                }
                ret = false;
            }

            return ret;
        }

        /// <summary>録画機の情報設定ボタンをクリックした際の、入力値の妥当性確認を行う</summary>
        /// <returns>妥当性確認の結果</returns>
        private bool CheckRecorderInfoForEquipmentCatalogSetting()
        {
            // Validates only address and port. Every check runs even after a failure so each bad
            // box is highlighted; a box that passes is reset to baseBrush only if it currently
            // shows errorBrush, leaving other backgrounds alone.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.CheckRecorderInfoForEquipmentCatalogSetting()");

            bool ret = true;

            // IPアドレスの入力値確認
            Gui.GuiLib.CheckAddress chkIP = new Gui.GuiLib.CheckAddress(AddressTextBox.Text, 1, 255);
            string addr = null;
            // When eliminateZero returns true the address it returns is written back to the box,
            // and that text is what the fetch request and _recorderInfo.IPAddress later use.
            if (chkIP.eliminateZero(ref addr))
            {
                AddressTextBox.Text = addr;
            }
            if (chkIP.CheckInputData() == false)
            {
                ret = false;
                AddressTextBox.Background = errorBrush;
            }
            else
            {
                if (AddressTextBox.Background.Equals(errorBrush))
                {
                    AddressTextBox.Background = baseBrush;
                }
            }

            // ポート番号の入力値確認
            Gui.GuiLib.CheckEquipmentHttpPortNo chkPort = new Gui.GuiLib.CheckEquipmentHttpPortNo(HttpPortTextBox.Text, 1, 5);
            // The port check is independent of the address result, so both boxes can turn
            // errorBrush in one pass.
            if (chkPort.CheckInputData() == false)
            {
                ret = false;
                HttpPortTextBox.Background = errorBrush;
            }
            else
            {
                if (HttpPortTextBox.Background.Equals(errorBrush))
                {
                    HttpPortTextBox.Background = baseBrush;
                }
            }

            // False if any single check failed.
            return ret;
        }

        /// <summary>機器情報の取得をおこなったあとの、入力値の妥当性確認を行う</summary>
        /// <returns>妥当性確認の結果</returns>
        private bool CheckRecorderInfoForSetting()
        {
            // Same address and port checks as the pre-fetch validation, plus the equipment name,
            // the person name when its box is Visible, and the encryption key when its box reports
            // IsVisible. All checks run so every failing box turns errorBrush.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                "SetupAp",
                Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                "MiddleItemFaceMatchingServerRegistForm.CheckRecorderInfoForSetting()");

            bool ret = true;//まずは入力OK前提

            // IPアドレスの入力値確認
            Gui.GuiLib.CheckAddress chkIP = new Gui.GuiLib.CheckAddress(AddressTextBox.Text, 1, 255);
            string addr = null;
            if (chkIP.eliminateZero(ref addr))
            {
                AddressTextBox.Text = addr;
            }
            if (chkIP.CheckInputData() == false)
            {
                ret = false;
                AddressTextBox.Background = errorBrush;
            }
            else
            {
                if (AddressTextBox.Background.Equals(errorBrush))
                {
                    AddressTextBox.Background = baseBrush;
                }
            }

            // ポート番号の入力値確認
            Gui.GuiLib.CheckEquipmentHttpPortNo chkPort = new Gui.GuiLib.CheckEquipmentHttpPortNo(HttpPortTextBox.Text, 1, 5);
            if (chkPort.CheckInputData() == false)
            {
                ret = false;
                HttpPortTextBox.Background = errorBrush;
            }
            else
            {
                if (HttpPortTextBox.Background.Equals(errorBrush))
                {
                    HttpPortTextBox.Background = baseBrush;
                }
            }

            // 機器名の入力値確認
            Gui.GuiLib.CheckStringName chkNamae = new Gui.GuiLib.CheckStringName(EquipmentTextBox.Text, 1, 16);
            if (chkNamae.CheckInputData() == false)
            {
                ret = false;
                EquipmentTextBox.Background = errorBrush;
            }
            else
            {
                if (EquipmentTextBox.Background.Equals(errorBrush))
                {
                    EquipmentTextBox.Background = baseBrush;
                }
            }

            //個人情報名の入力値確認
            if (this.ParticularPersonTextBox.Visibility == Visibility.Visible)
            {
                // The person name is checked only when its box is Visible, i.e. when the fetched
                // server reports ParticularPersonServerInfo other than 0.
                Gui.GuiLib.CheckStringName chkParticular = new Gui.GuiLib.CheckStringName(ParticularPersonTextBox.Text, 1, 16);
                if (chkParticular.CheckInputData() == false)
                {
                    ret = false;
                    ParticularPersonTextBox.Background = errorBrush;
                }
                else
                {
                    if (ParticularPersonTextBox.Background.Equals(errorBrush))
                    {
                        ParticularPersonTextBox.Background = baseBrush;
                    }
                }
            }
            //暗号化キーの入力値確認
            if (this.EncryptionKeyTextBox.IsVisible)
            {
                // IsVisible is also false while the window or an ancestor is not shown. On success
                // the background is set to null.
                Gui.GuiLib.CheckEncryptionKey chkEncKey = new Gui.GuiLib.CheckEncryptionKey(EncryptionKeyTextBox.Text, 8, 32);
                if (chkEncKey.CheckInputData() == false)
                {
                    ret = false;
                    EncryptionKeyTextBox.Background = errorBrush;
                }
                else
                {
                    EncryptionKeyTextBox.Background = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// 機器管理の重複表示
        /// </summary>
        private void ShowDuplication()
        {
            // Shown by the save handler when the add or update call returns ERR.
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.Print(
                            "SetupAp",
                            Lorvolin.Bus.Asx.FW.APLogLib.APLog.LogLevel.TRACE,
                            "MiddleItemFaceMatchingServerRegistForm.ShowDuplication()");

            MessageBox.Show(Properties.SettingMessageResource.COM_MSG_TEXT_DUPLICATION,
                                          Properties.SettingMessageResource.COM_MSG_CAPTION_DUPLICATION,
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Exclamation,
                                          MessageBoxResult.OK,
                                          MessageBoxOptions.None);
        }

        /// <summary>
        /// GUIDと一致するデータを取得する
        /// </summary>
        /// <param name="guid">探すGUID</param>
        /// <param name="camModel">検索結果</param>
        /// <returns>True: 一致するデータあり False: 一致するデータなし</returns>
        private bool CheckGuidChange(string guid, out Logic.DataModel.OperationDataModel.CameraModel camModel)
        {
            // Looks up a camera in _recorderInfoRef whose IPAddress holds the same GUID, then
            // returns the first camera anywhere in _equipments with that camera's CameraId. A GUID
            // match without a CameraId match lets the scan go on with the remaining reference
            // cameras; with no match camModel stays null and the result is false.
            camModel = null;
            //一致するデータを抜く。
            foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> item in this._recorderInfoRef.CameraList)
            {
                if (guid == item.Value.IPAddress)
                {
                    foreach (Logic.DataModel.OperationDataModel.EquipmentModel recognize in _equipments)
                    {
                        foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recognize.CameraList)
                        {
                            // Any equipment type counts here, unlike the address passes in the
                            // fetch, which split type 0 from the rest.
                            if (item.Value.CameraId == c.Value.CameraId)
                            {
                                camModel = c.Value;
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 指定したリストにGuidが同じデータがあるかチェックする
        /// </summary>
        /// <param name="guid">ターゲット</param>
        /// <param name="guidList">参照リスト</param>
        /// <returns>True: あり False: なし</returns>
        private bool CheckSameGUID(string guid, List<string> guidList)
        {
            // Linear comparison with string equality, the same result as guidList.Contains(guid);
            // a null guid matches only a null entry.
            foreach (string str in guidList)
            {
                if (guid == str)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// FMServerに登録しているカメラ情報で、テーブルに記録する必要のないデータをテーブル用でないものに置き換える
        /// </summary>
        /// <param name="eqModel">FMClient情報</param>
        private void SetFMServerCameraInfo(Logic.DataModel.OperationDataModel.EquipmentModel eqModel)
        {
            // For each camera of the model handed in, four lookups in order fill catalog names,
            // pan-tilt type and name: type-0 equipment by CameraId, type-0 by resolved IP, other
            // types by CameraId, other types by resolved IP. The IP passes also take the CameraId
            // found, the CameraId passes keep it. Names are copied as stored, with no
            // channel-number fallback.
            foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> cam in eqModel.CameraList)
            {
                //--------------
                // 登録されている録画機のカメラかもしれない
                //--------------
                bool innerFlag = false;
                foreach (Logic.DataModel.OperationDataModel.EquipmentModel recognize in _equipments)
                {
                    if (recognize.EquipmentType != 0)
                    {
                        continue;
                    }

                    foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recognize.CameraList)
                    {
                        if (cam.Value.CameraId == c.Value.CameraId)
                        {
                            cam.Value.CatalogName = c.Value.CatalogName;
                            cam.Value.DispCatalogName = c.Value.DispCatalogName;
                            cam.Value.PanTiltType = c.Value.PanTiltType;
                            cam.Value.CameraName = c.Value.CameraName;
                            innerFlag = true;
                            break;
                        }
                    }
                    if (innerFlag)
                    {
                        break;
                    }
                }

                //--------------
                // 登録されている（チューニング中の）録画機かもしれない
                //--------------
                if (!innerFlag)
                {
                    foreach (Logic.DataModel.OperationDataModel.EquipmentModel recoder in _equipments)
                    {
                        if (recoder.EquipmentType != 0)
                        {
                            continue;
                        }


                        foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recoder.CameraList)
                        {
                            //録画機のIPはホスト名かもしれないので
                            string ip = ConvertHostNameToIpAddress(c.Value.IPAddress);

                            // Host names in recorder camera addresses are resolved before
                            // comparing; a failed lookup gives an empty string.
                            if (cam.Value.IPAddress == ip)
                            {
                                cam.Value.CameraId = c.Value.CameraId;
                                cam.Value.CatalogName = c.Value.CatalogName;
                                cam.Value.DispCatalogName = c.Value.DispCatalogName;
                                cam.Value.PanTiltType = c.Value.PanTiltType;
                                cam.Value.CameraName = c.Value.CameraName;
                                innerFlag = true;
                                break;
                            }
                        }

                        if (innerFlag)
                        {
                            break;
                        }
                    }
                }

                //--------------
                // 登録されていない（仮想録画機かもしれない）
                //--------------
                if (!innerFlag)
                {
                    foreach (Logic.DataModel.OperationDataModel.EquipmentModel recognize in _equipments)
                    {
                        if (recognize.EquipmentType == 0)
                        {
                            continue;
                        }

                        foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recognize.CameraList)
                        {
                            if (cam.Value.CameraId == c.Value.CameraId)
                            {
                                cam.Value.CatalogName = c.Value.CatalogName;
                                cam.Value.DispCatalogName = c.Value.DispCatalogName;
                                cam.Value.PanTiltType = c.Value.PanTiltType;
                                cam.Value.CameraName = c.Value.CameraName;
                                innerFlag = true;
                                break;
                            }
                        }
                        if (innerFlag)
                        {
                            break;
                        }
                    }

                    //--------------
                    // NW経由で探す
                    //--------------
                    if (!innerFlag)
                    {
                        foreach (Logic.DataModel.OperationDataModel.EquipmentModel recognize in _equipments)
                        {
                            if (recognize.EquipmentType == 0)
                            {
                                continue;
                            }
                            foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> c in recognize.CameraList)
                            {
                                string ip = ConvertHostNameToIpAddress(c.Value.IPAddress);
                                //みつけた！
                                if (cam.Value.IPAddress == ip)
                                {
                                    cam.Value.CameraId = c.Value.CameraId;
                                    cam.Value.CatalogName = c.Value.CatalogName;
                                    cam.Value.DispCatalogName = c.Value.DispCatalogName;
                                    cam.Value.PanTiltType = c.Value.PanTiltType;
                                    cam.Value.CameraName = c.Value.CameraName;
                                    innerFlag = true;
                                    break;
                                }
                            }
                            if (innerFlag)
                            {
                                break;
                            }
                        }
                    }

                    //見つからない
                    if (!innerFlag)
                    {
                        // No lookup matched: CameraId 0 and "--" in every name field.
                        cam.Value.CameraId = 0;
                        cam.Value.CatalogName = "--";
                        cam.Value.DispCatalogName = "--";
                        cam.Value.PanTiltType = 0;
                        cam.Value.CameraName = "--";
                    }

                }

                //テーブルに記録する必要のないデータはテーブル用でないものに置き換える
                cam.Value.CameraLogId = "";
                // Reset for every camera, matched or not; GetTarget is left unchanged here.
                cam.Value.CameraLogPass = "";
                cam.Value.CompressType = 0;
                cam.Value.EncChannelId = 0;
                cam.Value.TimeZone = 0;
                cam.Value.AudioBitrate = 0;
                cam.Value.AudionInterval = 0;
                cam.Value.HttpPortNo = cam.Value.HttpPortNo;
                cam.Value.FtpPortNo = 0;
                cam.Value.ResolutionType = 0;
                cam.Value.FrameRate = 0;
                cam.Value.StreamType = 0;
                cam.Value.VersionNo = "";
                cam.Value.FourStreamMode = (int)Logic.DataModel.OperationDataModel.CameraModel.FourStreamModeChoice.DisableFourStreaming;
            }

        }

        /// <summary>
        /// マッチングに挙げる録画機のデータからアドレスを抽出する
        /// </summary>
        private void SetMatchingFMServerCameraAddress()
        {
            //個人情報カメラから設定されてくるデータを録画機からさがす
            foreach (KeyValuePair<int,Logic.DataModel.OperationDataModel.CameraModel> cam in this._recorderInfo.CameraList)
            {
                // For each camera of _recorderInfo, collects copies of all type-0 equipment
                // cameras whose resolved address equals the camera's IP into a candidate list
                // keyed by ChannelId. Dictionary.Add throws on a repeated ChannelId, so it expects
                // an empty _dicMatchingCameras and unique channels; the update constructor calls
                // it once on the fresh dictionary after turning GUIDs into IPs.
                Collection<Logic.DataModel.OperationDataModel.CameraModel> dicCameraModel = new Collection<Logic.DataModel.OperationDataModel.CameraModel>();
                foreach(Logic.DataModel.OperationDataModel.EquipmentModel eq in _equipments)
                {
                    if(eq.EquipmentType != 0)
                    {
                        continue;
                    }


                    foreach(KeyValuePair<int,Logic.DataModel.OperationDataModel.CameraModel> c in eq.CameraList)
                    {
                        string ip = ConvertHostNameToIpAddress(c.Value.IPAddress);
                        if (cam.Value.IPAddress == ip)
                        {
                            // Candidates here are new CameraModel objects built from the recorder
                            // cameras, while the fetch path adds the equipment list's own objects.
                            Logic.DataModel.OperationDataModel.CameraModel camModel = new Logic.DataModel.OperationDataModel.CameraModel(c.Value);
                            dicCameraModel.Add(camModel);
                        }
                    }
                }
                // An empty candidate list is stored too, so every channel has an entry.
                this._dicMatchingCameras.Add(cam.Value.ChannelId, dicCameraModel);
            }
        }

        /// <summary>
        /// IPアドレス変換　ホスト名が入れられていたら変換する
        /// </summary>
        /// <param name="ipAddress">IPアドレス＋ホスト名</param>
        /// <returns>IPアドレス</returns>
        private string ConvertHostNameToIpAddress(string ipAddress)
        {
            // Null or empty input comes back unchanged, and so does text that parses as an IP
            // literal. Anything else is resolved through DNS and the first address is returned,
            // blocking the caller until the lookup ends; a failed lookup or an empty address list
            // ends in the catch and returns an empty string.
            string ip = ipAddress;

            //--------
            // ホスト名の場合に、IPアドレスに変換
            //--------
            try
            {
                if (!string.IsNullOrEmpty(ipAddress))
                {
                    IPAddress dat;
                    if (!IPAddress.TryParse(ipAddress, out dat))
                    {
                        //ホスト名なので、変換
                        ip = Dns.GetHostEntry(ipAddress).AddressList[0].ToString();
                    }
                }
            }
            catch (Exception)
            {
                //変換失敗。
                ip = "";
            }
            return ip;
        }

        /// <summary>
        /// 個人情報名表示状態を設定
        /// </summary>
        private void ParticularPersonPnlVisible()
        {
            // ParticularPersonServerInfo 0 collapses the label and box, any other value shows
            // them. Each branch acts only when the box is in the opposite state, so a Hidden box
            // is left as is.
            if (_svrData.ParticularPersonServerInfo == 0)
            {
                if (this.ParticularPersonTextBox.Visibility == Visibility.Visible)
                {
                    this.ParticularPersonTextBlock.Visibility = Visibility.Collapsed;
                    this.ParticularPersonTextBox.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (this.ParticularPersonTextBox.Visibility == Visibility.Collapsed)
                {
                    this.ParticularPersonTextBlock.Visibility = Visibility.Visible;
                    this.ParticularPersonTextBox.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// サブWindow.Loadedイベント
        /// </summary>
        /// <param name="sender">自分</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Attached to child windows before they are shown: once loaded, the window's
            // HwndSource composition target is switched to software rendering. A sender that is
            // not a Window is ignored.
            Window window = sender as Window;
            if (window != null)
            {
                var source = PresentationSource.FromVisual(window) as HwndSource;
                var target = source.CompositionTarget;
                // Assigned only when it differs from SoftwareOnly.
                if (target.RenderMode != RenderMode.SoftwareOnly) target.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing">True or False</param>
        protected virtual void Dispose(bool disposing)
        {
            // Releases the worker dialog and any progress window still held; pbr is normally null
            // because the fetch handler clears it after RunWork.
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

        /// <summary>
        /// リソース解放
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            // Disposes the managed parts, then SuppressFinalize.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// 暗号化キー表示状態を設定
        /// </summary>
        private void EncryptionKeyVisible()
        {
            // The key box is shown only after a successful fetch, or in edit mode, when the
            // server's EncryptionSupport is nonzero.
            if (_bGetRecorderInfoFlg)
            {
                if (this._svrData.EncryptionSupport == 0)
                {//暗号化機能サポート外
                    this.EncryptionKeyTextBox.Visibility = Visibility.Collapsed;
                    this.EncryptionKeyTitle.Visibility = Visibility.Collapsed;
                }
                else
                {//暗号化機能サポート
                    this.EncryptionKeyTextBox.Visibility = Visibility.Visible;
                    this.EncryptionKeyTitle.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.EncryptionKeyTextBox.Visibility = Visibility.Collapsed;
                this.EncryptionKeyTitle.Visibility = Visibility.Collapsed;
            }
            // Whenever the box ends up not Visible its text is cleared, so SetEquipmentModelToForm
            // saves an empty EncryptionKey for a server without encryption support or before a
            // fetch.
            if (this.EncryptionKeyTextBox.Visibility != Visibility.Visible)
            {
                this.EncryptionKeyTextBox.Text = string.Empty;
            }
        }
    }
}
