/*
 * Shows the licence keys held by the LicenceKeyManage singleton in a list view and lets an
 * administrator enter keys in ReleaseKeyDialog, remove unregistered ones and then commit every
 * unregistered key in one step. On load it reads the registry-backed key store, shows the
 * formatted machine ID and builds rows through GetLicenceKey, ChangeLicenceList and
 * DispLicenceList. Adding, re-entering and deleting rebuild the rows the same way, and
 * DispErrorLicenceList marks rows that the last commit check rejected. The OK handler runs under a
 * shared database semaphore. It validates the key combination, writes keys to the store and
 * registry and adjusts settings. It then either reinitializes the database under a progress dialog
 * whose completion handler reboots, or kicks a restart and closes the master window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// LicenceRegisterPart.xaml の相互作用ロジック
    /// </summary>
    /// <seealso cref="System.Windows.Controls.Grid" />
    public partial class LicenceRegisterPart : Grid
    {
        /// <summary>
        /// ライセンスキー表示リストクラスです。
        /// </summary>
        public class ListColumnModel
        {
            /// <summary>
            /// ライセンスキーを取得・設定します
            /// </summary>
            public string UnlockKeyNo { get; set; }

            /// <summary>
            /// パーツナンバーを取得・設定します
            /// </summary>
            public string PartNumber { get; set; }

            /// <summary>
            /// 種別を取得・設定します
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// 登録状態を取得・設定します
            /// </summary>
            public string State { get; set; }

            /// <summary>
            /// 登録日時を取得・設定します
            /// </summary>
            public string RegistDate { get; set; }

            /// <summary>
            /// エラーフラグを取得・設定します
            /// </summary>
            public bool IsError { get; set; }
        }

        /// <summary>
        /// プログレスクラス
        /// </summary>
        private Parts.SettingsParts.SettingsInnerParts.ProgressSetting _progress;

        /// <summary>
        /// The listregistkeyinfo
        /// </summary>
        private List<RegistKeyListInfo> _listRegistKeyInfo = new List<RegistKeyListInfo>();

        /// <summary>
        /// エラーのリストを取得/格納する
        /// </summary>
        /// <value>
        /// エラーのリスト
        /// </value>
        private List<RegistKeyListInfo> _listErrorRegistKeyInfo = new List<RegistKeyListInfo>();

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenceRegisterPart" /> class.
        /// </summary>
        public LicenceRegisterPart()
        {
            this.InitializeComponent();

            // OK starts disabled. Only DispLicenceList turns it on, and only when a row has
            // RegistrationExistence 0 and the logged-on user's AdminFlag is 1.
            this.btnOk.IsEnabled = false;
        }

        /// <summary>
        /// Grids the loaded.
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The logging pattern writes "ClassName.MethodName()" at INFO level by reading the
            // current method through reflection; the same line opens most handlers here.
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // getRegistry loads the key store and reports RegistryAccessReady. When that fails,
            // the reinstall message is shown and the list is never built, so the panel stays empty
            // and OK stays disabled.
            if (!getRegistry())
            {
                MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE, MessageBoxButton.OK,
                    MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }

            // The machine ID is shown before the rows are built; it does not depend on the key
            // lists.
            dispMPRID();

            // リストの内容を削除する
            ClearLicenceKey();

            // ライセンスキーリスト取得
            GetLicenceKey();

            // ライセンスキーを表示する
            DispLicenceList();

            // Nothing is selected right after a rebuild, so Update and Delete start disabled.
            // CheckSelectedItem enables them when exactly one unregistered row is selected.
            btnAdd.IsEnabled = true;
            btnUpdate.IsEnabled = false;
            btnDelete.IsEnabled = false;

        }

        /// <summary>
        /// 追加ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
            // The current WinForms cursor is saved so the wait cursor can be replaced with it
            // after the modal dialog returns.
            System.Windows.Forms.Cursor currentCursor = System.Windows.Forms.Cursor.Current;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ライセンスキー入力画面
            Window curWindow = Window.GetWindow(this);
            // A new entry passes an empty key and the current time as text. The Update handler
            // passes the row's raw key and its date string instead.
            string strRelease = string.Empty;
            ReleaseKeyDialog _license = new ReleaseKeyDialog(strRelease,DateTime.Now.ToString());
            // Window_Loaded switches the dialog's own window to software rendering once it has a
            // handle. The handler is detached again after ShowDialog returns.
            _license.Loaded += Window_Loaded;
            _license.Owner = curWindow;
            _license.DataContext = curWindow.DataContext;
            // When the owner's DataContext is an AsmWindowViewModel, the dialog is scaled by its
            // factors. For example, a width of 400 at ScaleX 1.5 becomes 600. Other DataContext
            // types leave the designed size.
            AsmWindowViewModel viewModel = curWindow.DataContext as AsmWindowViewModel;
            if (null != viewModel)
            {
                _license.Width = _license.Width * viewModel.ScaleX;
                _license.Height = _license.Height * viewModel.ScaleY;
            }
            // Centred on the owning window and activated, so it opens in front of the settings
            // window; ShowDialog blocks until it closes.
            _license.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _license.ShowActivated = true;
            _license.ShowDialog();

            // Only a true DialogResult rebuilds the list. Cancel or closing the window leaves
            // rows, error marks and buttons as they were.
            if (_license.DialogResult == true)
            {
                //ライセンスキーの登録が完了

                // ライセンスキーリスト取得
                GetLicenceKey();
                // ライセンスキーを表示する
                DispLicenceList();
                // ライセンスキーエラーリストを表示する
                DispErrorLicenceList();
            }
            // Detaching the handler and dropping the reference prevent the finished dialog from
            // being reached through this part again.
            _license.Loaded -= Window_Loaded;
            _license = null;

            System.Windows.Forms.Cursor.Current = currentCursor;
        }

        /// <summary>
        /// 更新ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
            System.Windows.Forms.Cursor wait = System.Windows.Forms.Cursor.Current;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ライセンスキーリストより選択状態のライセンスキーを取得
            if (this.lvwLicenceList.SelectedItems.Count != 1)
            {
                // Update acts only on a single selection. With zero or several rows it restores
                // the cursor and returns without doing anything.
                System.Windows.Forms.Cursor.Current = wait;
                return;
            }

            // The row is unpacked into an array in column order (key, product, type, state, date),
            // the same order DispLicenceList fills.
            ListColumnModel info = (ListColumnModel)lvwLicenceList.SelectedItems[0];
            string[] keyinfo = { info.UnlockKeyNo, info.PartNumber, info.Type, info.State, info.RegistDate };

            string strState = keyinfo[3];
            string strKey = keyinfo[0];
            // Rows show the key grouped as XXXX-XXXX-XXXX-XXXX, but the store holds the plain 16
            // characters. For example, "ABCD-EFGH-IJKL-MNOP" becomes "ABCDEFGHIJKLMNOP" before it
            // is handed to the dialog.
            strKey = strKey.Replace("-", "");
            string strRegistDate = keyinfo[4];

            // ChangeLicenceList sets State only when RegistrationExistence is 1 and the category
            // is 1 to 5. Only rows with an empty State can be entered again; registered rows fall
            // through with no dialog.
            if (string.IsNullOrEmpty(strState))
            {
                // ライセンスキー入力画面
                Window curWindow = Window.GetWindow(this);
                // The dialog is prefilled with the raw key and the row's date text, so the user
                // edits an existing unregistered entry instead of starting blank.
                ReleaseKeyDialog _license = new ReleaseKeyDialog(strKey, strRegistDate);
                _license.Loaded += Window_Loaded;
                _license.Owner = curWindow;
                _license.DataContext = curWindow.DataContext;
                AsmWindowViewModel viewModel = curWindow.DataContext as AsmWindowViewModel;
                if (null != viewModel)
                {
                    _license.Width = _license.Width * viewModel.ScaleX;
                    _license.Height = _license.Height * viewModel.ScaleY;
                }
                _license.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _license.ShowActivated = true;
                _license.ShowDialog();

                // A successful dialog rebuilds the rows, OK state and error marks exactly as in
                // the Add handler.
                if (_license.DialogResult == true)
                {
                    //ライセンスキーの登録が完了

                    // ライセンスキーリスト取得
                    GetLicenceKey();

                    // ライセンスキーを表示する
                    DispLicenceList();

                    // ライセンスキーエラーリストを表示する
                    DispErrorLicenceList();

                }
                // Same cleanup as in the Add handler: the Loaded hook is detached and the dialog
                // reference is dropped.
                _license.Loaded -= Window_Loaded;
                _license = null;
            }

            // The saved cursor is restored on the normal path, including when the selected row was
            // already registered.
            System.Windows.Forms.Cursor.Current = wait;
        }

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // Deletion needs an explicit OK in the confirmation box. Any other answer returns
            // before the store is touched.
            if (MessageBox.Show(
                SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DELETE_CONFIRMATION,
                SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_DELETE_CONFIRMATION,
                MessageBoxButton.OKCancel,
                MessageBoxImage.Question) != MessageBoxResult.OK)
                return;

            List<RegistKeyInfoMain> listRegistKeyInfoMain = LicenceKeyManage.Instance.RegistKeyInfoMain;
            List<RegistKeyInfoOption> listRegistKeyInfoOption = LicenceKeyManage.Instance.RegistKeyInfoOption;

            // ライセンスキーリストより選択状態のライセンスキーを取得
            var items = this.lvwLicenceList.SelectedItems;
            List<ListColumnModel> listSelected = new List<ListColumnModel>();
            // Every selected row is processed, although CheckSelectedItem enables the button only
            // for single selections. Rows with a non-empty State are skipped, so registered keys
            // are never removed here.
            for (int i = 0; i < items.Count; i++)
            {
                ListColumnModel info = (ListColumnModel)items[i];
                string[] keyinfo = { info.UnlockKeyNo, info.PartNumber, info.Type, info.State, info.RegistDate };

                string strState = keyinfo[3];
                string strKey = keyinfo[0];
                strKey = strKey.Replace("-", "");
                string strRegistDate = keyinfo[4];

                if (string.IsNullOrEmpty(strState))
                {
                    // The main list is searched for an entry with RegistrationExistence 0 and the
                    // same raw key. Within that list the first entry that also matches the date is
                    // deleted and the search stops.
                    for (int j = 0; j < listRegistKeyInfoMain.Count; j++)
                    {
                        // 未登録のライセンスキー
                        if (listRegistKeyInfoMain[j].RegistrationExistence == 0
                            && listRegistKeyInfoMain[j].RegistKey == strKey)
                        {
                            RegistKeyInfoMain registkey = listRegistKeyInfoMain[j];
                            // The date is compared as text. The row holds
                            // RegistrationDate.ToString() from DispLicenceList, so two
                            // unregistered entries with the same key but different dates are told
                            // apart.
                            if (registkey.RegistrationDate.ToString() == strRegistDate)
                            {
                                // Unregistered entries are deleted with 0 as the second argument;
                                // the commit path uses 1 when it replaces main keys.
                                LicenceKeyManage.Instance.DeleteRegistKeyInfoMain(listRegistKeyInfoMain[j], 0);
                                listSelected.Add(info);
                                break;
                            }
                        }
                    }
                    // The option list is searched even after a main-list match, so a key that sits
                    // in both lists with the same date is removed from both.
                    for (int j = 0; j < listRegistKeyInfoOption.Count; j++)
                    {
                        // 未登録のライセンスキー
                        if (listRegistKeyInfoOption[j].RegistrationExistence == 0
                            && listRegistKeyInfoOption[j].RegistKey == strKey)
                        {
                            RegistKeyInfoOption registkey = listRegistKeyInfoOption[j];
                            if (registkey.RegistrationDate.ToString() == strRegistDate)
                            {
                                LicenceKeyManage.Instance.DeleteRegistKeyInfoOption(listRegistKeyInfoOption[j], 0);
                                listSelected.Add(info);
                                break;
                            }
                        }
                    }
                }
            }

            // ライセンスキーリスト取得
            GetLicenceKey();
            // ライセンスキーを表示する
            DispLicenceList();
            // ライセンスキーエラーリストを表示する
            DispErrorLicenceList();

            // ボタン制御
            CheckSelectedItem();
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private async void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Every database step below runs while this shared semaphore is held. The finally
            // block releases it on every exit, including early returns and exceptions.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));
                // The wait cursor is shown for the whole commit; the saved cursor is put back at
                // the end of the normal path.
                System.Windows.Forms.Cursor c = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // 管理権限チェック
                UserDataModel LogOnInfo = null;
                // Admin rights are re-read from the database for the logged-on UserSeq instead of
                // trusting the earlier button state. Only AdminFlag 1 may commit.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref LogOnInfo);
                if (LogOnInfo.AdminFlag != 1)
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_NO_ORDER,
                        SettingMessageResource.COM_MSG_CAPTION_SET,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.None);


                    System.Windows.Forms.Cursor.Current = c;
                    return;
                }

                // bFlag records that the main combination check accepted the keys and bOption that
                // the options are acceptable. Both must be true before anything is written.
                bool bFlag = false;
                bool bOption = false;
                // registkeyoption, regist, listAdd and listUpdate are all filled through ref by
                // CheckRegistKeyCombinationMain.
                RegistKeyInfoOption registkeyoption = new RegistKeyInfoOption();
                List<RegistKeyInfoMain> listRegistKeyInfoMain = LicenceKeyManage.Instance.RegistKeyInfoMain;
                List<RegistKeyInfoOption> listRegistKeyInfoOption = LicenceKeyManage.Instance.RegistKeyInfoOption;
                List<RegistKeyInfoMain> listAdd = new List<RegistKeyInfoMain>();
                List<RegistKeyInfoOption> listAddOption = new List<RegistKeyInfoOption>();
                List<RegistKeyInfoMain> listUpdate = new List<RegistKeyInfoMain>();
                List<RegistKeyInfoOption> listUpdateOption = new List<RegistKeyInfoOption>();
                // regist starts at tick 0. Whatever value the main check writes into it becomes
                // the date passed to every AddRegistKeyInfo and CreateRegistry call below.
                DateTime regist = new DateTime(0);
                Collection<EquipmentModel> equipmentInfos = new Collection<EquipmentModel>();
                // currentdir stays empty unless some registered equipment has a catalog name other
                // than the two listed below. In that case it holds a message resource text that is
                // passed to the main check.
                string currentdir = string.Empty;

                // ASR500・ASF900以外の装置が登録されている場合はメッセージを設定する
                if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentInfos) == 0)
                {
                    foreach (EquipmentModel eqItem in equipmentInfos)
                    {
                        // The first piece of equipment with another catalog name sets the message
                        // and ends the scan; further equipment changes nothing.
                        if (eqItem.CatalogName != "ASR500" && eqItem.CatalogName != "ASF900")
                        {
                            currentdir = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT;
                            break;
                        }
                    }
                }

                // The two message lines and the caption are handed to the main combination check
                // together with currentdir.
                List<string> strMsgBox = new List<string>();
                strMsgBox.Add(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG1);
                strMsgBox.Add(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2);
                strMsgBox.Add(SettingMessageResource.COM_MSG_CAPTION_CONFIRM);

                // The return code drives everything below. Codes 1 to 6 are accepted, and -1 leads
                // to no message here. -2, -3 and -4 select specific error texts, and any other
                // value gets the generic input error.
                int iRtn = LicenceKeyManage.Instance.CheckRegistKeyCombinationMain(
                    ref listAdd,
                    ref listUpdate,
                    ref regist,
                    ref registkeyoption,
                    currentdir,
                    strMsgBox);
                // ライセンスキー正常判定
                if (iRtn == 1
                    || iRtn == 2
                    || iRtn == 3
                    || iRtn == 4
                    || iRtn == 5
                    || iRtn == 6)
                {
                    bFlag = true;
                }

                // optionCheckResult stays 0 unless the option check runs. In the error branch its
                // values 3 or 7, then 6, are checked before the main codes -2 and -4, so an option
                // destination error takes precedence.
                int optionCheckResult = 0;

                if (bFlag == true)
                {
                    // Only codes 1 and 2 run the option combination check. Codes 3 to 6 skip it
                    // and instead queue every stored option whose Function is not 10 for
                    // replacement.
                    if (iRtn != 3
                        && iRtn != 4
                        && iRtn != 5
                        && iRtn != 6)
                    {
                        bool isLogEnable = false;
                        // Logging inside the option check is turned on only for main code 2.
                        if (iRtn == 2)
                        {
                            isLogEnable = true;
                        }
                        optionCheckResult = LicenceKeyManage.Instance.CheckRegistKeyCombinationOption(
                            ref listAddOption,
                            ref listUpdateOption,
                            isLogEnable);
                        // An option result of 0 is the only accepted value. Any other result keeps
                        // bOption false, so the commit is refused and the error branch runs.
                        if (optionCheckResult == 0)
                        {
                            bOption = true;
                        }

                        // For code 2, the option entry returned by the main check is queued with
                        // the options to replace, so it is deleted from the store and registry
                        // together with them.
                        if (iRtn == 2)
                        {
                            // 判定時に取得したオプションライセンスを追加する
                            listUpdateOption.Add(registkeyoption);
                        }
                    }
                    else
                    {
                        // 機能コード10のオプションは入れない
                        foreach (RegistKeyInfoOption opt in listRegistKeyInfoOption)
                        {
                            if (opt.Function != 10)
                                listUpdateOption.Add(opt);
                        }

                        bOption = true;
                    }

                }

                // When the main check passed but the options failed, this block is skipped and the
                // else-if branch shows an option error, because iRtn is then between 1 and 6 and
                // never -1.
                if (bFlag == true && bOption == true)
                {
                    string msg = null;
                    // The first line of the confirmation depends on the code: 3 uses
                    // CONFIRMATION5, 4 and 6 use CAL_0007, and 1, 2 and 5 use CONFIRMATION1. The
                    // three fixed lines follow it.
                    if (iRtn == 3)
                    {
                        msg = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION5;
                    }
                    else if (iRtn == 4)
                    {
                        msg = Properties.Resources.CAL_0007;
                    }
                    else if (iRtn == 6)
                    {
                        msg = Properties.Resources.CAL_0007;
                    }
                    else
                    {
                        msg = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION1;
                    }
                    // Cancel ends the handler with nothing written. Only OK proceeds to the
                    // deletions and additions below.
                    if (MessageBox.Show(
                        msg + "\r\n" +
                        SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION2 + "\r\n" +
                        SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION3 + "\r\n" +
                        SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION4,
                        SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_ENTRY_CONFIRMATION1,
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Question) == MessageBoxResult.OK)
                    {
                        // 置き換え対象の本体ライセンスキーを削除する
                        foreach (RegistKeyInfoMain main in listUpdate)
                        {
                            // Main keys that the check marked for replacement are removed first,
                            // with 1 as the second argument, before the unregistered keys are
                            // written.
                            LicenceKeyManage.Instance.DeleteRegistKeyInfoMain(main, 1);
                        }

                        // Each main entry still at RegistrationExistence 0 is committed.
                        // GetCheckRegistKeyInfo resolves its raw key, and only the registDate it
                        // returns is used in the calls below.
                        for (int i = 0; i < listRegistKeyInfoMain.Count; i++)
                        {
                            if (listRegistKeyInfoMain[i].RegistrationExistence == 0)
                            {
                                string basicLicenseKey = string.Empty;
                                string registDate = string.Empty;
                                string productName = string.Empty;
                                string installDir = string.Empty;

                                LicenceKeyManage.Instance.GetCheckRegistKeyInfo(
                                            listRegistKeyInfoMain[i].RegistKey,
                                            ref basicLicenseKey,
                                            ref registDate,
                                            ref productName,
                                            ref installDir);

                                // ライセンスキーを登録します
                                if (listRegistKeyInfoMain[i].Category == 1)
                                {
                                    // Category 1 entries are written with 0 as the fifth argument
                                    // and as the CreateRegistry type. All other categories use 1
                                    // for both, and continue keeps the two paths apart.
                                    LicenceKeyManage.Instance.AddRegistKeyInfo(
                                        listRegistKeyInfoMain[i].RegistrationNo,
                                        registDate,
                                        listRegistKeyInfoMain[i].RegistKey,
                                        1,
                                        0,
                                        regist);

                                    LicenceKeyManage.Instance.CreateRegistry(
                                        listRegistKeyInfoMain[i].RegistrationNo,
                                        0,
                                        listRegistKeyInfoMain[i].SoftCategory,
                                        regist);

                                    // RegistryAccessReady is checked after each CreateRegistry. On
                                    // failure the reinstall message is shown and the handler
                                    // returns, leaving the writes already made in place; the
                                    // finally block still releases the semaphore.
                                    if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                                    {
                                        MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                            MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                                        return;
                                    }

                                    continue;
                                }

                                LicenceKeyManage.Instance.AddRegistKeyInfo(
                                    listRegistKeyInfoMain[i].RegistrationNo,
                                    registDate,
                                    listRegistKeyInfoMain[i].RegistKey,
                                    1,
                                    1,
                                    regist);

                                LicenceKeyManage.Instance.CreateRegistry(
                                    listRegistKeyInfoMain[i].RegistrationNo,
                                    1,
                                    listRegistKeyInfoMain[i].SoftCategory,
                                    regist);

                                if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                                {
                                    MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                        MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                                    return;
                                }
                            }
                        }
                        // 置き換え対象のオプションライセンスキーを削除する
                        foreach (var option in listUpdateOption)
                        {
                            // Each queued option is removed from the store and then from the
                            // registry, matched by key and date text with type 3. Registry
                            // readiness is checked after every removal.
                            LicenceKeyManage.Instance.DeleteRegistKeyInfoOption(option, 1);
                            LicenceKeyManage.Instance.DeleteRegistry(option.RegistKey, option.RegistrationDate.ToString(), 3);

                            if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                            {
                                MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                    MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                                return;
                            }
                        }
                        // Unregistered options are committed only when GetCheckRegistKeyInfo
                        // returns true; otherwise the entry is skipped and stays unregistered.
                        for (int i = 0; i < listRegistKeyInfoOption.Count; i++)
                        {
                            if (listRegistKeyInfoOption[i].RegistrationExistence == 0)
                            {
                                string basicLicenseKey = string.Empty;
                                string registDate = string.Empty;
                                string productName = string.Empty;
                                string installDir = string.Empty;

                                if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(
                                            listRegistKeyInfoOption[i].RegistKey,
                                            ref basicLicenseKey,
                                            ref registDate,
                                            ref productName,
                                            ref installDir) == false)
                                    continue;

                                // ライセンスキーを登録します
                                if (listRegistKeyInfoOption[i].Category == 1)
                                {
                                    // Category 1 options are written as type 2 and all other
                                    // options as type 3, both in the store and in the registry
                                    // entry.
                                    LicenceKeyManage.Instance.AddRegistKeyInfo(
                                        listRegistKeyInfoOption[i].RegistrationNo,
                                        registDate,
                                        listRegistKeyInfoOption[i].RegistKey,
                                        1,
                                        2,
                                        regist);

                                    LicenceKeyManage.Instance.CreateRegistry(
                                            listRegistKeyInfoOption[i].RegistrationNo,
                                            2,
                                            regist);

                                    // Registry failure stops the commit with the reinstall
                                    // message, in the same way as for main keys.
                                    if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                                    {
                                        MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                            MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                                        return;
                                    }

                                }
                                else
                                {
                                    LicenceKeyManage.Instance.AddRegistKeyInfo(
                                            listRegistKeyInfoOption[i].RegistrationNo,
                                            registDate,
                                            listRegistKeyInfoOption[i].RegistKey,
                                            1,
                                            3,
                                            regist);

                                    LicenceKeyManage.Instance.CreateRegistry(
                                            listRegistKeyInfoOption[i].RegistrationNo,
                                            3,
                                            regist);

                                    // Same registry readiness check for non-category-1 options;
                                    // returning here leaves earlier keys committed.
                                    if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                                    {
                                        MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                            MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
                                        return;
                                    }
                                }
                            }
                        }

                        // アラーム受信の初期化をサービスに依頼する
                        try
                        {
                            ((ServiceRemoteObject)RemoteObjectManager.Instance.GetRemoteObjectClient("ServiceRemoteObject")).
                                InitializeLorvolinAlarmReceiver();
                        }
                        catch (Exception)
                        {
                            // Any exception from the alarm receiver request triggers a service
                            // restart. The error message is shown only when RestartService.restart
                            // returns true, and the commit continues in both cases.
                            if (RestartService.restart())
                            {
                                MessageBox.Show(
                                    SettingMessageResource.COM_MSG_TEXT_SERVICE_ERR,
                                    SettingMessageResource.COM_MSG_CAPTION_SERVICE_ERR,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Exclamation,
                                    MessageBoxResult.OK,
                                    MessageBoxOptions.None);
                            }
                        }
                        // 登録済み本体ライセンスの区分が3の場合、ASR500・ASF900以外の装置を削除する
                        Collection<EquipmentModel> equipmentModels = new Collection<EquipmentModel>();

                        // Equipment is pruned only when the registered main key's Category is 3.
                        // Because && short-circuits, the equipment list is not read at all for
                        // other categories.
                        if ((LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 3)
                            && (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentModels) == 0))
                        {
                            foreach (EquipmentModel eqItem in equipmentModels)
                            {
                                if (eqItem.CatalogName != "ASR500"
                                    && eqItem.CatalogName != "ASF900")
                                {
                                    // Every item with a catalog name other than the two allowed
                                    // ones is deleted from the database one at a time.
                                    ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentInfo(eqItem);

                                }
                            }
                        }
                        // Every unregistered option entry with Function 8 sets ImageSave to 1
                        // under ASM300_Setting and saves that registry section.
                        for (int i = 0; i < listRegistKeyInfoOption.Count; i++)
                        {
                            if (listRegistKeyInfoOption[i].RegistrationExistence == 0)
                            {
                                if (listRegistKeyInfoOption[i].Function == 8)
                                {
                                    // レジストリの記録ファイル設定を変更する
                                    Lorvolin.Bus.Asx.Logic.RegistryRemoteObject.RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "ImageSave", 1);
                                    Lorvolin.Bus.Asx.Logic.RegistryRemoteObject.RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry("ASM300_Setting");
                                }

                            }

                        }

                        for (int i = 0; i < listRegistKeyInfoOption.Count; i++)
                        {
                            if (listRegistKeyInfoOption[i].RegistrationExistence == 0)
                            {
                                // Every unregistered option entry with Function 12 reads the
                                // system info, turns on log-on authentication with a count of 3
                                // and writes it back.
                                if (listRegistKeyInfoOption[i].Function == 12)
                                {

                                    BasicSettingModel basicSettingModel = null;
                                    ASDBRemoteObjectManager.Instance.ASDB.GetSystemInfo(ref basicSettingModel);
                                    basicSettingModel.LogOnAuthenticationFlag = true;
                                    basicSettingModel.LogOnAuthenticationCount = 3;
                                    ASDBRemoteObjectManager.Instance.ASDB.UpdateSystemInfo(basicSettingModel);
                                }

                            }

                        }

                        //データベース初期化
                        if (iRtn == 3
                            || iRtn == 4
                            || iRtn == 6)
                        {
                            // Codes 3, 4 and 6 take the database initialization path. The using
                            // block disposes the work dialog when it ends, and the progress bar is
                            // closed later by the completion handler.
                            using (WorkProgressDialog wpd = new WorkProgressDialog())
                            {
                                this.Cursor = System.Windows.Input.Cursors.Wait;
                                // Both handlers are attached before the work starts, so no
                                // progress or completion event is missed.
                                wpd.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this._wpd_ProgressChanged);
                                wpd.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._wpd_RunWorkerCompleted);

                                // 子プロセスの終了を通知する
                                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

                                // The work dialog is handed to InitializeDBData before RunWork,
                                // after the settings notification has been sent.
                                StatusCheck st = new StatusCheck();

                                // 初期化実行
                                st.InitializeDBData(wpd);

                                // _progress must be set before RunWork because both worker event
                                // handlers use it. The bar is owned by this part's window.
                                _progress = new ProgressSetting();
                                Window window = Window.GetWindow(this);
                                _progress.ShowProgressBar(window, SettingMessageResource.MNT_CTL_MNG_PROG_INITIALIZE, null);

                                wpd.RunWork();

                            }
                            // プログレスバーは完了時の処理で閉じる。
                        }
                        else
                        {
                            // Codes 1, 2 and 5 skip database initialization. A restart is kicked,
                            // and the master window is closed with FrmClosingFlg set.
                            ExceptionManager.KickRstExe();

                            MasterWindow mw = Window.GetWindow(this) as MasterWindow;
                            mw.FrmClosingFlg = true;
                            mw.Close();
                        }
                    }
                }
                else if (iRtn != -1)
                {
                    // ライセンスキー登録エラーメッセージ
                    if (optionCheckResult == 3 || optionCheckResult == 7)
                    {
                        // 仕向け先が異なるライセンスキー
                        string destinationMsg = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_ERR1;
                        // The destination error names the installation's destination inside
                        // parentheses between the two message halves.
                        destinationMsg += "(";
                        // DestinationsCode 0 to 3 select a resource text, and any other code uses
                        // a fixed label. For example, code 2 yields ERR1 + "(" + the EU text + ")"
                        // + ERR2.
                        switch (LicenceKeyManage.Instance.InstallationInfo.DestinationsCode)
                        {
                            case 0:
                                destinationMsg += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_JAPAN;
                                break;
                            case 1:
                                destinationMsg += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_USA;
                                break;
                            case 2:
                                destinationMsg += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_EU;
                                break;
                            case 3:
                                destinationMsg += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_CHINA;
                                break;
                            default:
                                destinationMsg += "WV-ASM300";
                                break;
                        }
                        destinationMsg += ")";
                        destinationMsg += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_ERR2;
                        MessageBox.Show(
                            destinationMsg,
                            SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                    }
                    else if (optionCheckResult == 6 || iRtn == -3)
                    {
                        // ASR500専用のライセンスキー
                        MessageBox.Show(
                            SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ONLY_FOR_ASR500_ERR,
                            SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                    }
                    else if (iRtn == -2)
                    {
                        // ライセンスキー入力要求条件エラー：本体ライセンスキーの対応バージョンが違う
                        MessageBox.Show(
                            SettingMessageResource.COM_MSG_TEXT_REGISTKEY_PRODUCT_VERSION_ERR,
                            SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                    }
                    else if (iRtn == -4)
                    {
                        // ライセンスキー入力エラー
                        MessageBox.Show(
                            SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR1 + "\r\n"+
                            SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR2,
                            SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                    }

                    else
                    {
                        // ライセンスキー入力エラーメッセージ
                        MessageBox.Show(
                            SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ADDERROR,
                            SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation,
                            MessageBoxResult.OK,
                            MessageBoxOptions.None);
                    }

                    // リストの内容を削除する
                    this._listErrorRegistKeyInfo.Clear();


                    // After the error message, the error list is rebuilt from the entries the
                    // checks returned in listAdd and listAddOption. Entries whose registration
                    // number does not resolve to a 16-character key are dropped by
                    // ChangeLicenceList.
                    foreach (RegistKeyInfoMain info in listAdd)
                    {
                        RegistKeyListInfo listInfomation = new RegistKeyListInfo();

                        if (this.ChangeLicenceList(
                            info.RegistrationNo,
                            info.ProductNo,
                            info.Category,
                            info.RegistrationDate,
                            info.RegistrationExistence,
                            ref listInfomation))
                        {
                            this._listErrorRegistKeyInfo.Add(listInfomation);
                        }
                    }

                    foreach (RegistKeyInfoOption info in listAddOption)
                    {
                        RegistKeyListInfo listInfomation = new RegistKeyListInfo();
                        if (this.ChangeLicenceList(
                            info.RegistrationNo,
                            info.ProductNo,
                            info.Category,
                            info.RegistrationDate,
                            info.RegistrationExistence,
                            ref listInfomation))
                        {
                            // Option entries are appended after the main entries;
                            // DispErrorLicenceList then keeps only those that match a visible
                            // unregistered row.
                            this._listErrorRegistKeyInfo.Add(listInfomation);
                        }
                    }


                    // ライセンスキーエラーリストを表示する
                    this.DispErrorLicenceList();
                }

                // The saved cursor is restored on paths that reach the end of the try block; the
                // early returns above leave the wait cursor set.
                System.Windows.Forms.Cursor.Current = c;
            }
            finally
            {
                // Releasing in finally keeps other users of the semaphore from blocking after any
                // exit from this handler.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// ライセンスキーリストチェックチェンジ
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void lvwLicenceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // ボタン制御
            CheckSelectedItem();
        }

        /// <summary>
        /// Windows the loaded.
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only Window senders are handled. The HwndTarget is taken from the window's own
            // HwndSource, so only that window switches to software rendering.
            Window window = sender as Window;
            if (window == null) return;
            HwndSource hwnd = PresentationSource.FromVisual(window) as HwndSource;
            HwndTarget target = hwnd.CompositionTarget;
            if (target.RenderMode != RenderMode.SoftwareOnly)
            {
                target.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        #region Private Method

        /// <summary>
        /// ボタンの有効をチェック
        /// </summary>
        /// <returns>表示結果</returns>
        private bool UpdateButtonCheck()
        {
            // Same admin check as the OK handler, with no message. It returns true only for
            // AdminFlag 1, and DispLicenceList uses it to enable OK.
            UserDataModel LogOnInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(
                PermissionController.Instance.LogOnUserInfo.UserSeq, ref LogOnInfo);
            if (LogOnInfo.AdminFlag != 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// レジストリを取得する
        /// </summary>
        /// <returns>取得結果(true:正常終了 false:異常終了)</returns>
        private bool getRegistry()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // GetRegistry reports failure through RegistryAccessReady rather than a return value,
            // so the flag has to be read right after the call.
            LicenceKeyManage.Instance.GetRegistry();

            if (LicenceKeyManage.Instance.RegistryAccessReady == false)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// MPRIDを表示する
        /// </summary>
        private void dispMPRID()
        {
            // The machine ID is shown in groups of four only when it is exactly 16 characters, for
            // example "0123456789ABCDEF" as "0123-4567-89AB-CDEF". Any other length shows an empty
            // label.
            string version = LicenceKeyManage.Instance.MPRIDInfo;

            if (version.Length == 16)
            {
                this.lblMPRIDInfoValue.Text =
                      version.Substring(0, 4) + "-"
                    + version.Substring(4, 4) + "-"
                    + version.Substring(8, 4) + "-"
                    + version.Substring(12, 4);
            }
            else
            {
                this.lblMPRIDInfoValue.Text = string.Empty;
            }
        }

        /// <summary>
        /// ライセンスキーリストをクリア
        /// </summary>
        private void ClearLicenceKey()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // Only the row source list is cleared here; DispLicenceList clears the list view items
            // itself.
            this._listRegistKeyInfo.Clear();
        }


        /// <summary>
        /// ライセンスキーリスト取得
        /// </summary>
        /// <returns>取得結果</returns>
        private bool GetLicenceKey()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // Rows are built into a new list and swapped in at the end. Main entries are listed
            // before options, and the result is true when at least one row was produced.
            List<RegistKeyListInfo> listRegistKeyInfo = new List<RegistKeyListInfo>();
            List<RegistKeyInfoMain> listRegistKeyInfoMain = LicenceKeyManage.Instance.RegistKeyInfoMain;

            for (int i = 0; i < listRegistKeyInfoMain.Count; i++)
            {
                RegistKeyListInfo listInfomation = new RegistKeyListInfo();
                // ソフト区分が3・5・4の本体ライセンスのみ対象
                if (listRegistKeyInfoMain[i].SoftCategory == 3
                    || listRegistKeyInfoMain[i].SoftCategory == 5
                    || listRegistKeyInfoMain[i].SoftCategory == 4)
                {
                    // Only main entries with SoftCategory 3, 4 or 5 become rows, while every
                    // option entry is offered. Either kind is kept only if ChangeLicenceList can
                    // resolve its key.
                    if (this.ChangeLicenceList(
                        listRegistKeyInfoMain[i].RegistrationNo,
                        listRegistKeyInfoMain[i].ProductNo,
                        listRegistKeyInfoMain[i].Category,
                        listRegistKeyInfoMain[i].RegistrationDate,
                        listRegistKeyInfoMain[i].RegistrationExistence,
                        ref listInfomation))
                    {
                        listRegistKeyInfo.Add(listInfomation);
                    }
                }

            }

            List<RegistKeyInfoOption> listRegistKeyInfoOption = LicenceKeyManage.Instance.RegistKeyInfoOption;

            for (int i = 0; i < listRegistKeyInfoOption.Count; i++)
            {
                RegistKeyListInfo listInfomation = new RegistKeyListInfo();
                if (this.ChangeLicenceList(
                    listRegistKeyInfoOption[i].RegistrationNo,
                    listRegistKeyInfoOption[i].ProductNo,
                    listRegistKeyInfoOption[i].Category,
                    listRegistKeyInfoOption[i].RegistrationDate,
                    listRegistKeyInfoOption[i].RegistrationExistence,
                    ref listInfomation))
                {
                    listRegistKeyInfo.Add(listInfomation);
                }
            }

            // The field now refers to the new list; the old one is not cleared or reused.
            this._listRegistKeyInfo = listRegistKeyInfo;

            if (listRegistKeyInfo.Count != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ライセンスキーリストへ登録する
        /// </summary>
        /// <param name="registrationNo">The registation no.</param>
        /// <param name="productNo">The product no.</param>
        /// <param name="category">The category.</param>
        /// <param name="registrationDate">The registration date.</param>
        /// <param name="RegistrationExistence">The registration existence.</param>
        /// <param name="listRegistKey">The list regist key.</param>
        /// <returns>The change license.</returns>
        private bool ChangeLicenceList(
            string registrationNo,
            string productNo,
            int category,
            DateTime registrationDate,
            int RegistrationExistence,
            ref RegistKeyListInfo listRegistKey)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // The row is built in a local object. listRegistKey is assigned only on success, so on
            // failure the caller's object stays as it was and no row is added.
            RegistKeyListInfo list = new RegistKeyListInfo();
            // ライセンスキー番号
            string basicLicenseKey = string.Empty;
            // The display key comes from the registration number, not from the stored key text,
            // and it is formatted only when it has exactly 16 characters. For example,
            // "ABCDEFGHIJKLMNOP" becomes "ABCD-EFGH-IJKL-MNOP".
            if (LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(registrationNo, ref basicLicenseKey))
            {
                if (basicLicenseKey.Length == 16)
                {
                    // ライセンスキーの表示時に任意のフォーマットに変換する
                    list.RegistKey =
                        basicLicenseKey.Substring(0, 4) + "-" +
                        basicLicenseKey.Substring(4, 4) + "-" +
                        basicLicenseKey.Substring(8, 4) + "-" +
                        basicLicenseKey.Substring(12, 4);
                }
            }
            // 商品番号
            if (productNo == LicenceKeyManage.RetailModelCodeGlobal.ModelASM200.ToString() || productNo == LicenceKeyManage.RetailModelCodeChina.ModelASM200.ToString())
            {
                // Codes from the global, China and demo tables map to three display texts. Any
                // code not listed is shown exactly as stored.
                list.ProductNo = SettingMessageResource.REG_KEY_PRODUCTNO_ASM201;
            }
            else if (productNo == LicenceKeyManage.RetailModelCodeGlobal.ModelASM201.ToString() || productNo == LicenceKeyManage.RetailModelCodeChina.ModelASM201.ToString() || productNo == LicenceKeyManage.DemoModelCodeCommon.ModelASM201.ToString())
            {
                list.ProductNo = SettingMessageResource.REG_KEY_PRODUCTNO_HEATMAP;
            }
            else if (productNo == LicenceKeyManage.RetailModelCodeGlobal.ModelGXD300.ToString())
            {
                list.ProductNo = SettingMessageResource.REG_KEY_PRODUCTNO_GXD300;
            }
            else
            {
                list.ProductNo = productNo;
            }
            // ライセンスのカテゴリ取得
            if (category == 1)
            {
                // 契約区分：製品
                list.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                // 登録状況：登録完了
                if (RegistrationExistence == 1)
                {
                    // Categories 1, 3, 4 and 5 show the retail text and set the registered state
                    // only when RegistrationExistence is 1. Unregistered keys keep an empty State,
                    // which the Update, Delete and error-marking logic depend on.
                    list.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            // ライセンス区分：試用
            else if (category == 2)
            {
                // 契約区分：デモ
                list.Category = SettingMessageResource.REG_KEY_CATEGORY_DEMO;
                // 登録状況：登録完了
                if (RegistrationExistence == 1)
                {
                    int period = 0;
                    // Registered demo keys show a remaining period or an expiry text. For example,
                    // a period of 3 replaces "XX" in REG_KEY_STATE_DAYS with "3", and a failed
                    // period check shows the expiration text.
                    if (true == LicenceKeyManage.Instance.CheckRegistKeyPeriod(registrationDate, ref period))
                    {
                        // 使用可能（XX週間）
                        string per = period.ToString();
                        string release = SettingMessageResource.REG_KEY_STATE_DAYS;
                        release = release.Replace("XX", per);
                        list.State = release;
                    }
                    else
                    {
                        // 使用不可
                        list.State = SettingMessageResource.REG_KEY_STATE_EXPIRATION;
                    }
                }
            }
            else if (category == 3)
            {
                // 契約区分：製品
                list.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                // 登録状況：登録完了
                if (RegistrationExistence == 1)
                {
                    list.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            else if (category == 4)
            {
                // 契約区分：製品
                list.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                // 登録状況：登録完了
                if (RegistrationExistence == 1)
                {
                    list.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            // ライセンス区分：製品プレミアム
            else if (category == 5)
            {
                // 契約区分：製品
                list.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                // 登録状況：登録完了
                if (RegistrationExistence == 1)
                {
                    list.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            // Existence and date are copied for every category. DispLicenceList uses the existence
            // value to enable OK, and the date text is used to pair rows with store entries.
            list.RegistrationExistence = RegistrationExistence;

            list.RegistrationDate = registrationDate;

            // A row counts as valid only when a formatted key was produced. Entries without a
            // 16-character key are left out of both the main list and the error list.
            if (!string.IsNullOrEmpty(list.RegistKey))
            {
                listRegistKey = list;
                return true;
            }

            return false;
        }



        /// <summary>
        /// ライセンスキーリスト画面表示
        /// </summary>
        private void DispLicenceList()
        {
            bool bUnregistered = false;

            APLog.Print("ASM300Ap", APLog.LogLevel.INFO, string.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name));

            // All items are removed and re-added, so any selection is lost and every row starts
            // with IsError false until DispErrorLicenceList marks it again.
            this.lvwLicenceList.Items.Clear();

            foreach (RegistKeyListInfo info in this._listRegistKeyInfo)
            {
                string[] keyinfo = new string[5];
                keyinfo[0] = info.RegistKey;
                keyinfo[1] = info.ProductNo;
                keyinfo[2] = info.Category;
                keyinfo[3] = info.State;
                // The date column holds RegistrationDate.ToString(). The Delete handler and the
                // error matching compare against this exact text, so both sides must use the same
                // formatting.
                keyinfo[4] = info.RegistrationDate.ToString();

                this.lvwLicenceList.Items.Add(new ListColumnModel()
                {
                    UnlockKeyNo = keyinfo[0],
                    PartNumber = keyinfo[1],
                    Type = keyinfo[2],
                    State = keyinfo[3],
                    RegistDate = keyinfo[4],
                    IsError = false
                });

                // 未登録のライセンスキーがある
                if (info.RegistrationExistence == 0)
                {
                    bUnregistered = true;
                }
            }

            // OK is enabled only when at least one listed key is unregistered and the user is an
            // admin; otherwise it stays disabled.
            if (bUnregistered == true)
            {
                this.btnOk.IsEnabled = UpdateButtonCheck();
            }
            else
            {
                this.btnOk.IsEnabled = false;
            }
        }

        /// <summary>
        /// ライセンスキーエラーリスト画面表示
        /// </summary>
        private void DispErrorLicenceList()
        {
            // Each error entry is compared with every row. Rows with the same formatted key, an
            // empty State and the same date text are marked, and the scan does not stop at the
            // first match, so duplicates are all marked.
            int iCnt = 0;
            ItemCollection cate = this.lvwLicenceList.Items;

            List<RegistKeyListInfo> listFailureRegistKeyInfo = new List<RegistKeyListInfo>();

            foreach (RegistKeyListInfo info in this._listErrorRegistKeyInfo)
            {
                bool bFlag = false;
                iCnt = 0;
                for (; iCnt < cate.Count; iCnt++)
                {
                    ListColumnModel listInfo = (ListColumnModel)cate[iCnt];
                    string[] keyinfo = { listInfo.UnlockKeyNo, listInfo.PartNumber, listInfo.Type, listInfo.State, listInfo.RegistDate };

                    if (info.RegistKey == keyinfo[0] && string.IsNullOrEmpty(keyinfo[3]))
                    {
                        if (info.RegistrationDate.ToString() == keyinfo[4])
                        {
                            listInfo.IsError = true;
                            bFlag = true;
                        }
                    }

                }

                // Error entries that matched no row are dropped here, so the error list shrinks
                // once the keys are deleted or registered.
                if (bFlag == true)
                {
                    listFailureRegistKeyInfo.Add(info);
                }

            }

            // The old list is emptied and replaced by the matched entries. This field now holds a
            // separate list from the one built in the OK handler.
            this._listErrorRegistKeyInfo.Clear();
            this._listErrorRegistKeyInfo = listFailureRegistKeyInfo;

            // ListColumnModel raises no change notifications, so marked rows are removed and
            // re-added to make the list view pick up the new IsError values.
            if (0 < this._listErrorRegistKeyInfo.Count)
            {
                List<ListColumnModel> listcate = new List<ListColumnModel>();
                foreach (ListColumnModel i in cate)
                {
                    listcate.Add(i);
                }
                cate.Clear();
                foreach (ListColumnModel a in listcate)
                {
                    cate.Add(a);
                }
                listcate.Clear();
            }
        }

        /// <summary>
        /// 選択されている項目判定
        /// </summary>
        private void CheckSelectedItem()
        {
            // Buttons are enabled only for a single selected row with an empty State. A registered
            // row or any other selection count disables both.
            if (this.lvwLicenceList.SelectedItems.Count == 1)
            {
                var items = this.lvwLicenceList.SelectedItems;
                for (int i = 0; i < items.Count; i++)
                {
                    ListColumnModel info = (ListColumnModel)items[i];
                    if (string.IsNullOrEmpty(info.State))
                    {
                        // 登録状態が未設定ならボタンを有効化
                        this.btnUpdate.IsEnabled = true;
                        this.btnDelete.IsEnabled = true;
                    }
                    else
                    {
                        // 登録状態が設定済みならボタンは無効
                        this.btnUpdate.IsEnabled = false;
                        this.btnDelete.IsEnabled = false;
                        break;
                    }
                }
            }
            else
            {
                // 1行選択以外
                this.btnUpdate.IsEnabled = false;
                this.btnDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// プログレスバーの進捗時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void _wpd_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Progress reports are passed on only when a progress bar exists.
            if (_progress != null)
            {
                _progress.ProgressChange(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// 完了時の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void _wpd_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The bar opened before RunWork is closed and the wait cursor set before
            // initialization is replaced by the arrow.
            _progress.CloseProgressBar();

            this.Cursor = System.Windows.Input.Cursors.Arrow;

            // 製品プレミアムライセンスの場合、同時アクセスライセンス管理に接続する
            if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 5)
            {
                // CALサーバに接続
                App.MasterWindow?.ConnectionCalServer(ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
            }
            // The application reboots after every completed initialization. When the registered
            // main key's Category is 5, the connection to the CAL server is requested first, using
            // the configured retry count.
            ExceptionManager.RebootMe();

        }
        #endregion
    }
}
