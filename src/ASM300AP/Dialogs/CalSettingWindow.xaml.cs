/*
 * Backs a settings dialog with three areas: CAL servers, HTTP proxy settings and licence key
 * registration. CAL server rows live in an observable collection bound to a grid. Add, edit,
 * delete and sort change only that collection and a queue of pending deletions, and nothing
 * reaches the database until the set button writes the whole list and then the queue. The proxy
 * area loads one network settings model, validates two text boxes and saves a new model built from
 * them. The licence area reads key entries from the licence manager singleton and turns them into
 * list rows. Its register handler checks key combinations and writes key and registry data, then
 * either rebuilds the database and reboots or restarts the control service and closes the main
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using MahApps.Metro.Controls;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.AsServices;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.Exceptions;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// CalSettingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CalSettingWindow : MetroWindow
    {
        #region メンバ変数

        /// <summary>CAL最大件数</summary>
        readonly int MAX_CAL = 5;
        /// <summary>CALサーバ情報</summary>
        private ObservableCollection<CalServerSettingViewModel> _calServerList = new ObservableCollection<CalServerSettingViewModel>();
        /// <summary>削除用CALサーバ情報</summary>
        private List<CalServerSettingModel> _deleteCalServerList = new List<CalServerSettingModel>();
        /// <summary>CAL情報画面遷移時のCheckBoxチェック状態</summary>
        private Dictionary<int, bool> _listCheckState = new Dictionary<int, bool>();

        /// <summary>
        /// Network settings loaded by InitializeSettingProxy, which replaces this instance through
        /// a by-ref database read. SetCommunicationBasicInfo later copies ManagementSeq and FtpMode
        /// from it into the model it saves.
        /// </summary>
        private NetworkSettingModel _basicInfo = new NetworkSettingModel();
        /// <summary>
        /// Normal background for the proxy text boxes. CheckCommunicationBasicInfo puts it back
        /// when a field passes after an earlier failure painted it with the NG brush.
        /// </summary>
        private System.Windows.Media.Brush _baseBackgroundBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as System.Windows.Media.Brush;

        /// <summary>
        /// Display rows for licence keys. GetLicenceKey rebuilds this list wholesale and
        /// DispLicenceList copies it into the list view.
        /// </summary>
        private List<RegistKeyListInfo> _listRegistKeyInfo = new List<RegistKeyListInfo>();
        /// <summary>
        /// Keys that failed the last registration check. btnLicenseReg_Click fills this list, and
        /// DispErrorLicenceList prunes it to entries that still match an unregistered row in the
        /// list view.
        /// </summary>
        private List<RegistKeyListInfo> _listErrorRegistKeyInfo = new List<RegistKeyListInfo>();

        /// <summary>
        /// Progress bar for the database rebuild. btnLicenseReg_Click creates it just before the
        /// worker runs, wpd_ProgressChanged updates it and wpd_RunWorkerCompleted closes it.
        /// </summary>
        private ProgressSetting _progress;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalSettingWindow()
        {
            // Must run first so that the named controls used on the next lines exist.
            InitializeComponent();
            // CAL最大件数取得
            MAX_CAL = ConcurrentAccessLicenseManager.Instance.GetValue("MaxCAL");
            // A readonly field can still be assigned in a constructor, so the value from the
            // licence manager replaces the default of 5. SetCalButtonState compares the row count
            // against this value.
            MaxCal.Text = MAX_CAL.ToString();
            // Hooking Sorting lets DataGridSortingHandler do its own ordering. That handler sets
            // e.Handled so the grid's built-in sort never runs.
            this.CalServerDataGrid.Sorting += new DataGridSortingEventHandler(this.DataGridSortingHandler);
        }

        #endregion

        #region イベント

        #region UIイベント

        #region CAL情報

        /// <summary>全選択チェック時のイベント</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AllSelectCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Copies the header checkbox state to every row. An indeterminate (null) state counts
            // as unchecked, because only true maps to true.
            CheckBox chkBox = sender as CheckBox;
            foreach (CalServerSettingViewModel calServer in this._calServerList)
            {
                // 全選択のチェック値を設定
                calServer.IsChecked = (chkBox.IsChecked == true);
            }
        }

        /// <summary>選択チェック時のイベント</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridCheckBox_CheckChanged(object sender, RoutedEventArgs e)
        {
            // 編集ボタンの制御
            SetCalButtonState();
        }

        /// <summary>追加ボタンクリック時のイベント</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCalAdd_Click(object sender, RoutedEventArgs e)
        {
            // CAL追加画面のインスタンスを生成
            var win = new CalServerWindow();
            // ウィンドウサイズ計算
            var owner = Application.Current.MainWindow;
            // The dialog gets the main window's view model as its DataContext, and its designed
            // size is multiplied by that model's ScaleX and ScaleY so it matches the main window's
            // scaling.
            var masterUindowViewModel = owner.DataContext as AsmWindowViewModel;
            win.Owner = owner;
            win.DataContext = masterUindowViewModel;
            win.Width = win.Width * masterUindowViewModel.ScaleX;
            win.Height = win.Height * masterUindowViewModel.ScaleY;

            // A server is added only when the dialog returns true. The new row exists only in the
            // collection until btnCalSet_Click writes the list to the database.
            if (win.ShowDialog() == true)
            {
                // コンテンツの更新
                this._calServerList.Add(win.TargetServer);
                // 編集ボタンの制御
                SetCalButtonState();
            }
        }

        /// <summary>編集ボタンクリック時のイベント</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCalUpdate_Click(object sender, RoutedEventArgs e)
        {
            // 選択するレコードからCALサーバ情報の取得
            var target = this._calServerList.Where(data => data.IsChecked).DefaultIfEmpty(null).First();
            // target is the first checked row, or null when none is checked. SetCalButtonState
            // enables this button only when exactly one row is checked, so normally one row is
            // edited.
            if(target != null)
            {
                // CAL追加画面のインスタンスを生成
                var win = new CalServerWindow(target);
                // ウィンドウサイズ計算
                var owner = Application.Current.MainWindow;
                var masterWindowViewModel = owner.DataContext as AsmWindowViewModel;
                win.Owner = owner;
                win.DataContext = masterWindowViewModel;
                win.Width = win.Width * masterWindowViewModel.ScaleX;
                win.Height = win.Height * masterWindowViewModel.ScaleY;

                if (win.ShowDialog() == true)
                {
                    // コンテンツを更新
                    var index = this._calServerList.IndexOf(target);
                    // Swapping the edited copy in at the same index keeps the row's position in
                    // the grid. Re-checking it keeps the row selected, so the edit button stays
                    // enabled after the swap.
                    this._calServerList.RemoveAt(index);
                    this._calServerList.Insert(index, win.TargetServer);
                    // コンテンツの更新
                    win.TargetServer.IsChecked = true;
                    // 編集ボタンの制御
                    SetCalButtonState();
                }
            }
        }

        /// <summary>削除ボタンクリック時のイベント</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCalDelete_Click(object sender, RoutedEventArgs e)
        {
            // Removes every checked row from the grid in one pass. A copy of the selection is
            // taken first, because removing items while enumerating the collection itself would
            // fail.
            var deleteTargetList = this._calServerList.Where(data => data.IsChecked).ToList();
            if (deleteTargetList != null)
            {
                // 選択したCALサーバを削除
                foreach (var server in deleteTargetList)
                {
                    this._calServerList.Remove(server);
                }

                // DB登録済みのCALサーバを削除
                deleteTargetList = deleteTargetList.Where(data => data.CalServerID != 0).ToList();
                // Only rows with a nonzero CalServerID are queued for database deletion; rows with
                // ID 0 leave the grid without any database call. Each queued item is a fresh model
                // copy. The queue is sent only by the set button, so closing the dialog first
                // leaves those servers in the database.
                foreach(var server in deleteTargetList)
                {
                    this._deleteCalServerList.Add(new CalServerSettingModel()
                    {
                        CalServerID = server.CalServerID,
                        CalServerName = server.CalServerName,
                        DispCatalogName = server.DispCatalogName,
                        IpAddress = server.IpAddress,
                        IsProxy = server.IsProxy,
                        MacAddress = server.MacAddress,
                        Password = server.Password,
                        PortNo = server.PortNo,
                        UserName = server.UserName,
                        VersionNo = server.VersionNo
                    });
                }
            }
            // 編集ボタンの制御
            SetCalButtonState();
        }

        /// <summary>設定ボタンクリック時のイベント</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCalSet_Click(object sender, RoutedEventArgs e)
        {
            // ModelListの生成
            List<CalServerSettingModel> modelList = new List<CalServerSettingModel>();
            // Turns every current row into a plain model in grid order, including any order set by
            // sorting. The whole list is sent to SetCalSetting whether or not a row changed.
            foreach (var data in this._calServerList)
            {
                modelList.Add(new CalServerSettingModel()
                {
                    CalServerID = data.CalServerID,
                    CalServerName = data.CalServerName,
                    DispCatalogName = data.DispCatalogName,
                    IpAddress = data.IpAddress,
                    IsProxy = data.IsProxy,
                    MacAddress = data.MacAddress,
                    Password = data.Password,
                    PortNo = data.PortNo,
                    UserName = data.UserName,
                    VersionNo = data.VersionNo
                });
            }
            ASDBRemoteObjectManager.Instance.ASDB.SetCalSetting(modelList);

            // Queued deletions are sent after the list is saved. The queue is then emptied so that
            // the next save does not send them again.
            if (this._deleteCalServerList.Count > 0)
            {
                ASDBRemoteObjectManager.Instance.ASDB.DeleteCalSetting(this._deleteCalServerList);
                this._deleteCalServerList.Clear();
            }

            // 画面情報の初期化
            InitializeSettingCal();
        }

        /// <summary>DataGridソート</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridSortingHandler(object sender, DataGridSortingEventArgs e)
        {
            var column = e.Column;
            // Toggles the direction. An unsorted or descending column becomes ascending, and an
            // ascending one becomes descending.
            ListSortDirection direction = column.SortDirection == null || column.SortDirection == ListSortDirection.Descending ? ListSortDirection.Ascending : ListSortDirection.Descending;

            // Starts from the current order, which is kept unchanged when SortMemberPath matches
            // none of the cases below.
            var sortItemList = this._calServerList.ToList();

            // ソートフィールドに応じた処理
            switch (column.SortMemberPath)
            {
                case "IpAddress":
                    var posDict = new SortedList<int, SortedList<int, SortedList<int, SortedList<int, List<CalServerSettingViewModel>>>>>();
                    foreach(var data in this._calServerList)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "ipaddr:" + data.IpAddress);
                        var splitedIp = data.IpAddress.Split('.');
                        int first = 0, second = 0, third = 0, forth = 0;
                        if ((int.TryParse(splitedIp[0], out first) && int.TryParse(splitedIp[1], out second) 
                            && int.TryParse(splitedIp[2], out third) && int.TryParse(splitedIp[3], out forth)) == false)
                        {
                            first = second = third = forth = 0;
                        }
                        // Creates each missing nesting level on demand, so every octet key exists
                        // before the code indexes into it.
                        if (posDict.ContainsKey(first) == false)
                        {
                            posDict.Add(first, new SortedList<int, SortedList<int, SortedList<int, List<CalServerSettingViewModel>>>>());
                        }
                        if (posDict[first].ContainsKey(second) == false)
                        {
                            posDict[first].Add(second, new SortedList<int, SortedList<int, List<CalServerSettingViewModel>>>());
                        }
                        if (posDict[first][second].ContainsKey(third) == false)
                        {
                            posDict[first][second].Add(third, new SortedList<int, List<CalServerSettingViewModel>>());
                        }
                        if (posDict[first][second][third].ContainsKey(forth) == false)
                        {
                            posDict[first][second][third].Add(forth, new List<CalServerSettingViewModel>());
                        }
                        // Rows with identical addresses share one list and stay in the order they
                        // had in the grid.
                        posDict[first][second][third][forth].Add(data);
                    }
                    sortItemList = new List<CalServerSettingViewModel>();
                    // Walking every level in key order flattens the tree into ascending numeric
                    // address order.
                    foreach (var posFirst in posDict)
                    {
                        foreach (var posSecond in posFirst.Value)
                        {
                            foreach (var posThird in posSecond.Value)
                            {
                                foreach (var posForth in posThird.Value)
                                {
                                    foreach (var data in posForth.Value)
                                    {
                                        sortItemList.Add(data);
                                    }
                                }
                            }
                        }
                    }
                    if (direction == ListSortDirection.Descending)
                    {
                        // Descending is the ascending result reversed, so rows with equal
                        // addresses also appear in reverse of their earlier order.
                        sortItemList.Reverse();
                    }
                    break;
                case "PortNo":
                    if (direction == ListSortDirection.Ascending)
                    {
                        // The remaining columns use LINQ OrderBy or OrderByDescending on the
                        // matching property with its type's default comparer. These orderings are
                        // stable, so rows with equal values keep their current relative order.
                        sortItemList = this._calServerList.OrderBy(n => n.PortNo).ToList();
                    }
                    else
                    {
                        sortItemList = this._calServerList.OrderByDescending(n => n.PortNo).ToList();
                    }
                    break;
                case "DispCatalogName":
                    if (direction == ListSortDirection.Ascending)
                    {
                        sortItemList = this._calServerList.OrderBy(n => n.DispCatalogName).ToList();
                    }
                    else
                    {
                        sortItemList = this._calServerList.OrderByDescending(n => n.DispCatalogName).ToList();
                    }
                    break;
                case "CalServerName":
                    if (direction == ListSortDirection.Ascending)
                    {
                        sortItemList = this._calServerList.OrderBy(n => n.CalServerName).ToList();
                    }
                    else
                    {
                        sortItemList = this._calServerList.OrderByDescending(n => n.CalServerName).ToList();
                    }
                    break;
                case "VersionNo":
                    if (direction == ListSortDirection.Ascending)
                    {
                        sortItemList = this._calServerList.OrderBy(n => n.VersionNo).ToList();
                    }
                    else
                    {
                        sortItemList = this._calServerList.OrderByDescending(n => n.VersionNo).ToList();
                    }
                    break;
                case "UserName":
                    if (direction == ListSortDirection.Ascending)
                    {
                        sortItemList = this._calServerList.OrderBy(n => n.UserName).ToList();
                    }
                    else
                    {
                        sortItemList = this._calServerList.OrderByDescending(n => n.UserName).ToList();
                    }
                    break;
                case "MacAddress":
                    if (direction == ListSortDirection.Ascending)
                    {
                        sortItemList = this._calServerList.OrderBy(n => n.MacAddress).ToList();
                    }
                    else
                    {
                        sortItemList = this._calServerList.OrderByDescending(n => n.MacAddress).ToList();
                    }
                    break;
            }

            // 一覧に反映
            this._calServerList = new ObservableCollection<CalServerSettingViewModel>(sortItemList);
            // The sorted rows go into a new collection that becomes both the field and the grid's
            // source. Later add, edit, delete and save calls all work on this order.
            this.CalServerDataGrid.ItemsSource = this._calServerList;

            // ソート指示のセット
            column.SortDirection = direction;

            // デフォルトのソート動作防止
            e.Handled = true;
        }

        #endregion

        #region 通信設定

        /// <summary>
        /// 通信設定ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void btnProxySet_Click(object sender, RoutedEventArgs e)
        {
            // 入力内容のチェック
            if (!CheckCommunicationBasicInfo())
            {
                // A failed check saves nothing and leaves the NG backgrounds that
                // CheckCommunicationBasicInfo painted on the bad fields.
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE_0001, "",
                    MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK);
                return;
            }
            // The model is written straight to the database. _basicInfo itself is not refreshed,
            // so ManagementSeq and FtpMode keep the values from the last load.
            var model = SetCommunicationBasicInfo();
            ASDBRemoteObjectManager.Instance.ASDB.UpdateNetworkInfo(model);
        }

        #endregion

        #region ライセンス管理

        /// <summary>
        /// ライセンス登録ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void btnLicenseAdd_Click(object sender, RoutedEventArgs e)
        {
            // Logs the declaring class and method name at debug level.
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Saves the Windows Forms cursor, shows the wait cursor while the dialog runs, and
            // restores it at the end whatever the dialog returns.
            var lastCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            var parentWindow = Window.GetWindow(this);
            string lstInfo = string.Empty;
            // The add path passes an empty key string and the current time. The update path
            // instead passes the selected row's raw key and registration date string.
            var win = new ReleaseKeyDialog(lstInfo, DateTime.Now.ToString());

            // LicenseWindow_Loaded forces software rendering on the dialog. The handler is
            // detached again after ShowDialog returns.
            win.Loaded += LicenseWindow_Loaded;
            win.Owner = parentWindow;
            win.DataContext = parentWindow.DataContext;
            // Scaling is skipped when the parent's DataContext is not an AsmWindowViewModel, so
            // the dialog keeps its designed size.
            var parentViewModel = parentWindow.DataContext as AsmWindowViewModel;
            if (parentViewModel != null)
            {
                win.Width = win.Width * parentViewModel.ScaleX;
                win.Height = win.Height * parentViewModel.ScaleY;
            }
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowActivated = true;
            win.ShowDialog();
            bool? dialogResult = win.DialogResult;
            // A DialogResult of null (closed without one being set) counts as false.
            bool result = (dialogResult.HasValue && dialogResult.Value);
            win.Loaded -= LicenseWindow_Loaded;
            win = null;
            // Only an accepted dialog reloads the key list. The error list is then applied again,
            // so rows that failed the last registration stay marked.
            if (result)
            {
                // リストの取得・表示
                GetLicenceKey();
                DispLicenceList();
                DispErrorLicenceList();
            }
            System.Windows.Forms.Cursor.Current = lastCursor;
        }

        /// <summary>
        /// ライセンス更新ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void btnLicenseUpdate_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            var lastCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Update works only on exactly one selected row. With zero or several rows selected,
            // the handler only restores the cursor.
            if (this.lvwLicenceList.SelectedItems.Count == 1)
            {
                var index = (ListColumnModel)lvwLicenceList.SelectedItems[0];
                // The row shows the key with hyphens, and removing them gives the raw key; for
                // example, 0123-4567-89AB-CDEF becomes 0123456789ABCDEF.
                string[]
                arg2temp = { index.UnlockKeyNo, index.PartNumber, index.Type, index.State, index.RegistDate };
                var state = arg2temp[3];
                var regKey = arg2temp[0];
                regKey = regKey.Replace("-", "");
                var strDate = arg2temp[4];
                // 登録済み以外
                if (String.IsNullOrEmpty(state))
                {
                    // Reached only for rows with an empty State. ChangeLicenceList leaves State
                    // empty for keys whose RegistrationExistence is not 1, so registered keys are
                    // never reopened here.
                    var parentWindow = Window.GetWindow(this);
                    var win = new ReleaseKeyDialog(regKey, strDate);

                    win.Loaded += LicenseWindow_Loaded;
                    win.Owner = parentWindow;
                    win.DataContext = parentWindow.DataContext;
                    var parentViewModel = parentWindow.DataContext as AsmWindowViewModel;
                    if (parentViewModel != null)
                    {
                        win.Width = win.Width * parentViewModel.ScaleX;
                        win.Height = win.Height * parentViewModel.ScaleY;
                    }
                    win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    win.ShowActivated = true;
                    win.ShowDialog();
                    bool? dialogResult = win.DialogResult;
                    bool result = (dialogResult.HasValue && dialogResult.Value);
                    win.Loaded -= LicenseWindow_Loaded;
                    win = null;
                    if (result)
                    {
                        // リストの取得・表示
                        GetLicenceKey();
                        DispLicenceList();
                        DispErrorLicenceList();
                    }
                }
            }
            System.Windows.Forms.Cursor.Current = lastCursor;
        }

        /// <summary>
        /// ライセンス削除ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void btnLicenseDelete_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Cancelling the confirmation returns before any entry is deleted.
            if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DELETE_CONFIRMATION,
                SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_DELETE_CONFIRMATION,
                MessageBoxButton.OKCancel, MessageBoxImage.Question,
                MessageBoxResult.OK) != MessageBoxResult.OK)
            {
                return;
            }
            // Each selected unregistered row is matched to a stored entry by raw key and date
            // string. The date comparison works because the row's RegistDate came from the same
            // DateTime.ToString() call in DispLicenceList.
            var listRegInfoMenu = LicenceKeyManage.Instance.RegistKeyInfoMain;
            var listRegInfoOption = LicenceKeyManage.Instance.RegistKeyInfoOption;

            var listItem = lvwLicenceList.SelectedItems;
            var listItemArray = new List<ListColumnModel>();
            for (var oi = 0; oi < listItem.Count; oi++)
            {
                var index = (ListColumnModel)listItem[oi];
                string[] arg2temp = { index.UnlockKeyNo, index.PartNumber, index.Type, index.State, index.RegistDate };
                var state = arg2temp[3];
                var regKey = arg2temp[0];
                regKey = regKey.Replace("-", "");
                var strDate = arg2temp[4];
                // 登録済み以外
                if (string.IsNullOrEmpty(state))
                {
                    // Only the first matching unregistered main entry is deleted, with flag 0. The
                    // option list is then searched the same way, so a key present in both lists
                    // loses one entry from each.
                    for (var ni = 0; ni < listRegInfoMenu.Count; ni++)
                    {
                        if (listRegInfoMenu[ni].RegistrationExistence == 0)
                        {
                            if (listRegInfoMenu[ni].RegistKey == regKey &&
                                listRegInfoMenu[ni].RegistrationDate.ToString() == strDate)
                            {
                                LicenceKeyManage.Instance.DeleteRegistKeyInfoMain(listRegInfoMenu[ni], 0);
                                listItemArray.Add(index);
                                break;
                            }
                        }
                    }
                    for (var ni = 0; ni < listRegInfoOption.Count; ni++)
                    {
                        if (listRegInfoOption[ni].RegistrationExistence == 0)
                        {
                            if (listRegInfoOption[ni].RegistKey == regKey &&
                                listRegInfoOption[ni].RegistrationDate.ToString() == strDate)
                            {
                                LicenceKeyManage.Instance.DeleteRegistKeyInfoOption(listRegInfoOption[ni], 0);
                                listItemArray.Add(index);
                                break;
                            }
                        }
                    }
                }
            }
            // リストの取得・表示
            GetLicenceKey();
            // Rebuilds the list after deletion and re-evaluates the selection. Clearing the items
            // leaves nothing selected, which disables the update and delete buttons.
            DispLicenceList();
            DispErrorLicenceList();
            CheckSelectedItem();
        }

        /// <summary>
        /// 登録ボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void btnLicenseReg_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            var lastCursor = System.Windows.Forms.Cursor.Current;
            // Shows the wait cursor; the early exit below restores it before returning.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ユーザ権限情報の取得
            UserDataModel userInfo = null;
            // Registration needs an administrator. The logged-on user is reloaded from the
            // database, and any AdminFlag other than 1 stops here with a message.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
            if (userInfo.AdminFlag != 1)
            {
                // 管理者権限でない場合
                System.Windows.MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_NO_ORDER, SettingMessageResource.COM_MSG_CAPTION_SET, MessageBoxButton.OK, MessageBoxImage.Information);
                System.Windows.Forms.Cursor.Current = lastCursor;
                return;
            }

            bool bRetDoRegist = false;
            bool bRetDoRegist2 = false;
            RegistKeyInfoOption addInfoMenu = new RegistKeyInfoOption();
            var listRegInfoMenu = LicenceKeyManage.Instance.RegistKeyInfoMain;
            var listRegInfoOption = LicenceKeyManage.Instance.RegistKeyInfoOption;
            var listNewRegInfoMenu = new List<RegistKeyInfoMain>();
            var listNewRegInfoOption = new List<RegistKeyInfoOption>();
            var listNewRegInfoMenuAdd = new List<RegistKeyInfoMain>();
            var listNewRegInfoOptionAdd = new List<RegistKeyInfoOption>();
            // baseTime starts at tick zero and is passed by ref to the main combination check. The
            // value it holds afterwards is used for every key and registry entry written below.
            DateTime baseTime = new DateTime(0);
            Collection<EquipmentModel> equInfoList = new Collection<EquipmentModel>();
            // ASR500・ASF900以外の機器が登録されている場合のメッセージ
            string equipmentMessage = "";
            // If any stored equipment has a catalog name other than the two accepted ones, a
            // warning text is passed to the combination check. When the equipment query does not
            // return 0, the text stays empty.
            if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equInfoList) == 0)
            {
                foreach (var equInfo in equInfoList)
                {
                    if (equInfo.CatalogName != "ASR500" && equInfo.CatalogName != "ASF900")
                    {
                        equipmentMessage = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT;
                        break;
                    }
                }
            }
            // 確認メッセージリスト
            var modelCodeList = new List<string> {
                SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG1,
                SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2,
                SettingMessageResource.COM_MSG_CAPTION_CONFIRM };

            // The main-key check fills the lists of new and superseded main entries, baseTime and
            // addInfoMenu. The status it returns chooses every branch below.
            var chkReg = (LicenceKeyManage.RegistKeyErr)LicenceKeyManage.Instance.CheckRegistKeyCombinationMain(ref listNewRegInfoMenu, ref listNewRegInfoMenuAdd, ref baseTime, ref addInfoMenu, equipmentMessage, modelCodeList);

            var checkDelCode = 0;

            // Six OK statuses allow registration. Any other status goes to the error path further
            // down, except NG_CANCEL, which ends silently.
            if (chkReg == LicenceKeyManage.RegistKeyErr.OK
             || chkReg == LicenceKeyManage.RegistKeyErr.OK_UNREGISTRA
             || chkReg == LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60
             || chkReg == LicenceKeyManage.RegistKeyErr.OK_EXPIRY_60
             || chkReg == LicenceKeyManage.RegistKeyErr.OK_UNREGISTRA_60
             || chkReg == LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60_D)
            {
                bRetDoRegist = true;
            }
            if (bRetDoRegist)
            {
                // Statuses without the 60 suffix still need the option keys checked. The 60
                // statuses skip that check and instead queue every existing option except the
                // Activate function for removal.
                if (chkReg != LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60
                 && chkReg != LicenceKeyManage.RegistKeyErr.OK_EXPIRY_60
                 && chkReg != LicenceKeyManage.RegistKeyErr.OK_UNREGISTRA_60
                 && chkReg != LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60_D)
                {
                    // The boolean tells the option check whether the main result was
                    // OK_UNREGISTRA.
                    checkDelCode = LicenceKeyManage.Instance.CheckRegistKeyCombinationOption(ref listNewRegInfoOption, ref listNewRegInfoOptionAdd, (chkReg == LicenceKeyManage.RegistKeyErr.OK_UNREGISTRA));
                    if (checkDelCode == (int)LicenceKeyManage.RegistOptionKeyErr.OK)
                    {
                        bRetDoRegist2 = true;
                    }
                    // For OK_UNREGISTRA, the entry returned by the main check is also queued for
                    // removal along with the old options.
                    if (chkReg == LicenceKeyManage.RegistKeyErr.OK_UNREGISTRA)
                    {
                        listNewRegInfoOptionAdd.Add(addInfoMenu);
                    }
                }
                else
                {
                    foreach (var info in listRegInfoOption)
                    {
                        if (info.Function != (int)LicenceKeyManage.RegistKeyOptionFunctionASR900.Activate)
                        {
                            listNewRegInfoOptionAdd.Add(info);
                        }
                    }
                    bRetDoRegist2 = true;
                }
            }
            // Both checks must pass. If the main check passed but the option check did not,
            // control reaches the error branch with the option status held in checkDelCode.
            if (bRetDoRegist && bRetDoRegist2)
            {
                string strRegist = null;
                // OK_REGISTERED_60 gets its own lead text, OK_EXPIRY_60 and OK_REGISTERED_60_D
                // share one, and every other passing status uses the first confirmation text.
                if (chkReg == LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60)
                    strRegist = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION5;
                else if (chkReg == LicenceKeyManage.RegistKeyErr.OK_EXPIRY_60)
                    strRegist = Properties.Resources.CAL_0007;
                else if (chkReg == LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60_D)
                    strRegist = Properties.Resources.CAL_0007;
                else
                    strRegist = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION1;

                // Cancelling this confirmation ends the handler with nothing written and no error
                // shown.
                if (MessageBox.Show(strRegist + "\r\n" +
                                    SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION2 + "\r\n" +
                                    SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION3 + "\r\n" +
                                    SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION4,
                                    SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_ENTRY_CONFIRMATION1,
                                    MessageBoxButton.OKCancel, MessageBoxImage.Question,
                                    MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    // 古いメイン登録情報の削除
                    foreach (var info in listNewRegInfoMenuAdd)
                    {
                        // Superseded main entries are deleted with flag 1 before the new ones are
                        // written.
                        LicenceKeyManage.Instance.DeleteRegistKeyInfoMain(info, 1);
                    }
                    // 新規キー情報の登録 メニューデータを登録
                    for (var oi = 0; oi < listRegInfoMenu.Count; oi++)
                    {
                        // Only entries not yet registered (RegistrationExistence 0) are written.
                        // Keys in the Retail category are stored with the Retail function and
                        // registry category; all other categories use Demo.
                        if (listRegInfoMenu[oi].RegistrationExistence == 0)
                        {
                            string ProductNo = string.Empty;
                            string strUseTo = string.Empty;
                            string strDesCode = string.Empty;
                            string strSystemNo = string.Empty;
                            // Only strUseTo from this lookup is used; it is stored with the key.
                            LicenceKeyManage.Instance.GetCheckRegistKeyInfo(listRegInfoMenu[oi].RegistKey, ref ProductNo, ref strUseTo, ref strDesCode, ref strSystemNo);
                            if (listRegInfoMenu[oi].Category == (int)LicenceKeyManage.RegistKeyModelCategory.Retail)
                            {
                                LicenceKeyManage.Instance.AddRegistKeyInfo(listRegInfoMenu[oi].RegistrationNo, strUseTo,
                                    listRegInfoMenu[oi].RegistKey,
                                    (int)LicenceKeyManage.RegistKeyRegExistence.Register,
                                    (int)LicenceKeyManage.RegistKeyMenuFunction.Retail, baseTime);
                                LicenceKeyManage.Instance.CreateRegistry(listRegInfoMenu[oi].RegistrationNo,
                                    (int)LicenceKeyManage.RegistryMenuCategory.Retail, listRegInfoMenu[oi].SoftCategory,
                                    baseTime);
                                // A registry failure shows the reinstall message and returns at
                                // once. Entries already written stay in place, the remaining steps
                                // are skipped, and the wait cursor is not restored on this path.
                                if (LicenceKeyManage.Instance.RegistryAccessReady != true)
                                {
                                    MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                                    MessageBoxButton.OK, MessageBoxImage.Error,
                                                    MessageBoxResult.OK);
                                    return;
                                }
                            }
                            else
                            {
                                LicenceKeyManage.Instance.AddRegistKeyInfo(listRegInfoMenu[oi].RegistrationNo, strUseTo,
                                    listRegInfoMenu[oi].RegistKey,
                                    (int)LicenceKeyManage.RegistKeyRegExistence.Register,
                                    (int)LicenceKeyManage.RegistKeyMenuFunction.Demo, baseTime);
                                LicenceKeyManage.Instance.CreateRegistry(listRegInfoMenu[oi].RegistrationNo,
                                    (int)LicenceKeyManage.RegistryMenuCategory.Demo, listRegInfoMenu[oi].SoftCategory,
                                    baseTime);
                                if (LicenceKeyManage.Instance.RegistryAccessReady != true)
                                {
                                    MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                                    MessageBoxButton.OK, MessageBoxImage.Error,
                                                    MessageBoxResult.OK);
                                    return;
                                }
                            }
                        }
                    }
                    // 古いオプションデータはとりあえず全削除
                    foreach (var info in listNewRegInfoOptionAdd)
                    {
                        LicenceKeyManage.Instance.DeleteRegistKeyInfoOption(info, 1);
                        // Each queued option is removed from both the key data and the registry.
                        // The registry delete always uses the Demo option category and matches by
                        // key and date string.
                        LicenceKeyManage.Instance.DeleteRegistry(info.RegistKey, info.RegistrationDate.ToString(),
                                                                 (int)LicenceKeyManage.RegistryOptionCategory.Demo);
                        if (LicenceKeyManage.Instance.RegistryAccessReady != true)
                        {
                            MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                            MessageBoxButton.OK, MessageBoxImage.Error,
                                            MessageBoxResult.OK);
                            return;
                        }
                    }
                    // 新規キー情報の登録 オプションデータを登録
                    for (var oi = 0; oi < listRegInfoOption.Count; oi++)
                    {
                        if (listRegInfoOption[oi].RegistrationExistence == 0)
                        {
                            // ProductNoを検索し検証期間情報を取得する
                            string ProductNoOp = string.Empty;
                            string strUseToOp = string.Empty;
                            string strDesCodeOp = string.Empty;
                            string strSystemNoOp = string.Empty;
                            // An option whose key GetCheckRegistKeyInfo does not accept is skipped
                            // without a message.
                            if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(listRegInfoOption[oi].RegistKey,
                                                                                ref ProductNoOp, ref strUseToOp,
                                                                                ref strDesCodeOp, ref strSystemNoOp))
                            {
                                if (listRegInfoOption[oi].Category == (int)LicenceKeyManage.RegistKeyModelCategory.Retail)
                                {
                                    LicenceKeyManage.Instance.AddRegistKeyInfo(listRegInfoOption[oi].RegistrationNo, strUseToOp,
                                        listRegInfoOption[oi].RegistKey, (int)LicenceKeyManage.RegistKeyRegExistence.Register,
                                        (int)LicenceKeyManage.RegistKeyOptionFunction.Retail, baseTime);
                                    LicenceKeyManage.Instance.CreateRegistry(listRegInfoOption[oi].RegistrationNo,
                                        (int)LicenceKeyManage.RegistryOptionCategory.Retail, baseTime);
                                    if (LicenceKeyManage.Instance.RegistryAccessReady != true)
                                    {
                                        MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                                        MessageBoxButton.OK, MessageBoxImage.Error,
                                                        MessageBoxResult.OK);
                                        return;
                                    }
                                }
                                else
                                {
                                    LicenceKeyManage.Instance.AddRegistKeyInfo(listRegInfoOption[oi].RegistrationNo, strUseToOp,
                                        listRegInfoOption[oi].RegistKey, (int)LicenceKeyManage.RegistKeyRegExistence.Register,
                                        (int)LicenceKeyManage.RegistKeyOptionFunction.Demo, baseTime);
                                    LicenceKeyManage.Instance.CreateRegistry(listRegInfoOption[oi].RegistrationNo,
                                        (int)LicenceKeyManage.RegistryOptionCategory.Demo, baseTime);
                                    if (LicenceKeyManage.Instance.RegistryAccessReady != true)
                                    {
                                        MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                                        MessageBoxButton.OK, MessageBoxImage.Error,
                                                        MessageBoxResult.OK);
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // 新しく登録したライセンスのサービスへの通知
                    try
                    {
                        ((ServiceRemoteObject)RemoteObjectManager.Instance.GetRemoteObjectClient("ServiceRemoteObject")).InitializeLorvolinAlarmReceiver();
                    }
                    catch (Exception)
                    {
                        // サービスが停止しているため再起動を行う
                        var restartResult = RestartService.restart();
                        // If notifying the service throws, the service is restarted. The warning
                        // appears only when the restart reports success; a failed restart carries
                        // on silently.
                        if (restartResult)
                        {
                            MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_SERVICE_ERR, SettingMessageResource.COM_MSG_CAPTION_SERVICE_ERR,
                                MessageBoxButton.OK, MessageBoxImage.Warning,
                                MessageBoxResult.OK);
                        }
                    }
                    // 登録種別による機種登録数制限処理
                    {
                        // When the registered main key is in the SpecialRetail category, every
                        // stored equipment entry outside the two accepted catalog names is deleted
                        // from the database.
                        var csMAxEquNumber = new Collection<EquipmentModel>();

                        // 登録済みライセンスの種別を判定
                        if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == (int)LicenceKeyManage.RegistKeyModelCategory.SpecialRetail)
                        {
                            //機種登録件数を取得
                            if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref csMAxEquNumber) == 0)
                            {
                                //機種登録件数分ループ
                                foreach (var info in csMAxEquNumber)
                                {
                                    //ASR500・ASF900以外を削除する
                                    if (info.CatalogName != "ASR500" && info.CatalogName != "ASF900")
                                    {
                                        ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentInfo(info);
                                    }
                                }
                            }
                        }
                    }

                    // オプション機能の設定
                    foreach (var info in listRegInfoOption)
                    {
                        // Newly registered options switch on related settings. The
                        // ScenarioGenerated function sets the ImageSave registry value to 1 and
                        // saves that section. LockFunction turns logon authentication on with a
                        // count of 3.
                        if (info.RegistrationExistence == 0)
                        {
                            if (info.Function == (int)LicenceKeyManage.RegistKeyOptionFunctionASR500.ScenarioGenerated)
                            {
                                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "ImageSave", 1);
                                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry("ASM300_Setting");
                            }
                            if (info.Function == (int)LicenceKeyManage.RegistKeyOptionFunctionGXD300.LockFunction)
                            {
                                // ロック状態の初期化
                                BasicSettingModel systemInfo = null;
                                ASDBRemoteObjectManager.Instance.ASDB.GetSystemInfo(ref systemInfo);
                                systemInfo.LogOnAuthenticationFlag = true;
                                systemInfo.LogOnAuthenticationCount = 3;
                                ASDBRemoteObjectManager.Instance.ASDB.UpdateSystemInfo(systemInfo);
                            }
                        }
                    }

                    // The three statuses OK_REGISTERED_60, OK_EXPIRY_60 and OK_REGISTERED_60_D
                    // rebuild the database and reboot. Every other passing status restarts the
                    // control service and closes the main window.
                    if (chkReg == LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60
                         || chkReg == LicenceKeyManage.RegistKeyErr.OK_EXPIRY_60
                         || chkReg == LicenceKeyManage.RegistKeyErr.OK_REGISTERED_60_D)
                    {
                        // The worker reports progress through wpd_ProgressChanged and finishes in
                        // wpd_RunWorkerCompleted, which reboots the application. Child live views
                        // are told to close before InitializeDBData prepares the work, and the
                        // progress bar is shown before RunWork starts it.
                        using (var wpd = new WorkProgressDialog())
                        {
                            this.Cursor = Cursors.Wait;
                            wpd.ProgressChanged += wpd_ProgressChanged;
                            wpd.RunWorkerCompleted += wpd_RunWorkerCompleted;

                            // ライブ画面の終了
                            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

                            var statusCheck = new StatusCheck();
                            // 初期データ作成
                            statusCheck.InitializeDBData(wpd);

                            // 進捗表示
                            this._progress = new ProgressSetting();
                            var parentWindow = Window.GetWindow(this);
                            this._progress.ShowProgressBar(parentWindow, SettingMessageResource.MNT_CTL_MNG_PROG_INITIALIZE, null);

                            wpd.RunWork();
                        }
                    }
                    else
                    {
                        // コントロール情報サービスの再起動を実行
                        ExceptionManager.KickRstExe();
                        // The parent must be a MasterWindow for this cast to succeed.
                        // FrmClosingFlg is set before Close, so it is already true when that
                        // window's closing events run.
                        var parentWindow = (MasterWindow)Window.GetWindow(this);
                        parentWindow.FrmClosingFlg = true;
                        parentWindow.Close();
                    }
                }
            }
            else if (chkReg != LicenceKeyManage.RegistKeyErr.NG_CANCEL)
            {
                // エラー出力
                if (checkDelCode == (int)LicenceKeyManage.RegistOptionKeyErr.NG_OPTION_CHECK_7
                 || checkDelCode == (int)LicenceKeyManage.RegistOptionKeyErr.NG_OPTION_ACTIVATE_3)
                {
                    // For the two destination errors, the message puts the installation's
                    // destination name in parentheses between two fixed texts. An unrecognised
                    // destination code falls back to a fixed product text.
                    var destination = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_ERR1;
                    destination += "(";
                    switch ((LicenceKeyManage.OperatingCode)LicenceKeyManage.Instance.InstallationInfo.DestinationsCode)
                    {
                        case LicenceKeyManage.OperatingCode.Japan:
                            destination += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_JAPAN;
                            break;
                        case LicenceKeyManage.OperatingCode.America:
                            destination += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_USA;
                            break;
                        case LicenceKeyManage.OperatingCode.Asia:
                            destination += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_EU;
                            break;
                        case LicenceKeyManage.OperatingCode.China:
                            destination += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_CHINA;
                            break;
                        default:
                            destination += "WV-ASM300";
                            break;
                    }
                    destination += ")";
                    destination += SettingMessageResource.COM_MSG_TEXT_REGISTKEY_DEST_ERR2;
                    MessageBox.Show(destination, SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                        MessageBoxButton.OK, MessageBoxImage.Warning,
                        MessageBoxResult.OK);
                }
                else if ((checkDelCode == (int)LicenceKeyManage.RegistOptionKeyErr.NG_OPTION_CHECK_6) ||
                    (chkReg == LicenceKeyManage.RegistKeyErr.NG_ASR500_NOT_EXISTS))
                {
                    // Used when the option check reports NG_OPTION_CHECK_6 or the main check
                    // reports NG_ASR500_NOT_EXISTS.
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ONLY_FOR_ASR500_ERR,
                        SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                        MessageBoxButton.OK, MessageBoxImage.Warning,
                        MessageBoxResult.OK);
                }
                else if (chkReg == LicenceKeyManage.RegistKeyErr.NG_VERSION)
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_PRODUCT_VERSION_ERR,
                        SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                        MessageBoxButton.OK, MessageBoxImage.Warning,
                        MessageBoxResult.OK);
                }
                else if (chkReg == LicenceKeyManage.RegistKeyErr.NG_ASR900_COMBINATION)
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR1 + "\r\n" + SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR2,
                        SettingMessageResource.COM_MSG_CAPTION_INPUTERR, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                }
                else
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ADDERROR,
                        SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_INPUT_ADDERROR,
                        MessageBoxButton.OK, MessageBoxImage.Warning,
                        MessageBoxResult.OK);
                }

                // エラー登録リストを作成
                _listErrorRegistKeyInfo.Clear();
                // The entries returned by the failed checks become the new error list. Only
                // entries whose key resolves to 16 characters survive ChangeLicenceList;
                // DispErrorLicenceList then marks the matching rows.
                foreach (var info in listNewRegInfoMenu)
                {
                    RegistKeyListInfo infoItem = new RegistKeyListInfo();
                    if (ChangeLicenceList(info.RegistrationNo, info.ProductNo, info.Category, info.RegistrationDate, info.RegistrationExistence, ref infoItem))
                    {
                        _listErrorRegistKeyInfo.Add(infoItem);
                    }
                }
                foreach (var info in listNewRegInfoOption)
                {
                    RegistKeyListInfo infoItem = new RegistKeyListInfo();
                    if (ChangeLicenceList(info.RegistrationNo, info.ProductNo, info.Category, info.RegistrationDate, info.RegistrationExistence, ref infoItem))
                    {
                        _listErrorRegistKeyInfo.Add(infoItem);
                    }
                }
                DispErrorLicenceList();
            }
            // Restores the cursor saved at the start on the success and error paths. The registry
            // failure returns above skip this.
            System.Windows.Forms.Cursor.Current = lastCursor;
        }

        /// <summary>
        /// リスト選択アイテム変更時のイベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void lvwLicenceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Runs on every selection change so the update and delete buttons follow the current
            // selection.
            CheckSelectedItem();
        }

        /// <summary>
        /// ライセンス登録ウインドウのロード時イベントハンドラ
        /// </summary>
        /// <param name="sender">:text ソース</param>
        /// <param name="e">:text イベントパラメータ</param>
        private void LicenseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 電源OFFで重くなることがある為、強制的にSoftwareOnlyレンダリング
            var ww = sender as Window;
            // When the dialog is hosted in an HwndSource, its composition target is switched to
            // software-only rendering.
            if (ww != null && PresentationSource.FromVisual(ww) is HwndSource)
            {
                var comp = (PresentationSource.FromVisual(ww) as HwndSource).CompositionTarget;
                if (comp.RenderMode != RenderMode.SoftwareOnly)
                {
                    comp.RenderMode = RenderMode.SoftwareOnly;
                }
            }
        }

        #endregion

        #region common

        /// <summary>
        /// Windowの表示時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Logs the declaring class and method name at debug level.
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // 電源OFFで重くなることがある為、強制的にSoftwareOnlyレンダリング
            var ww = sender as Window;
            // Applies the same software-only rendering to this window as LicenseWindow_Loaded does
            // for the key dialog.
            if (ww != null && PresentationSource.FromVisual(ww) is HwndSource)
            {
                var comp = (PresentationSource.FromVisual(ww) as HwndSource).CompositionTarget;
                if (comp.RenderMode != RenderMode.SoftwareOnly)
                {
                    comp.RenderMode = RenderMode.SoftwareOnly;
                }
            }

            // レジストリ操作
            if (getRegistry() == false)
            {
                // レジストリが開けない為、メッセージを出力して終了する
                MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE,
                                MessageBoxButton.OK, MessageBoxImage.Error,
                                MessageBoxResult.OK);
                // On a registry failure the handler stops here, so the CAL, proxy and licence
                // areas are never filled.
                return;
            }

            // CAL情報画面を初期化
            InitializeSettingCal();

            // 通信設定情報画面を初期化
            InitializeSettingProxy();

            // ライセンス情報画面を初期化
            dispMPRID();

            // ライセンス情報:リストをクリア
            ClearLicenceKey();
            // リストの取得・表示
            GetLicenceKey();
            // The area is cleared, reloaded and shown without DispErrorLicenceList, because no
            // registration has been attempted yet.
            DispLicenceList();
            // 操作ボタンの制御
            btnLicenseAdd.IsEnabled = true;          // ライセンス登録ボタン
            btnLicenseUpdate.IsEnabled = false;      // ライセンス更新ボタン
            btnLicenseDelete.IsEnabled = false;      // ライセンス削除ボタン
            // Set after DispLicenceList, so on first display the register button is disabled even
            // when unregistered keys are listed. Later refreshes let DispLicenceList decide.
            // Update and delete wait for a selection.
            btnLicenseReg.IsEnabled = false;        // 登録ボタン
        }

        /// <summary>
        /// キャンセルボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #endregion

        #endregion

        #region Public関数

        #endregion

        #region Private関数

        #region CAL情報

        /// <summary>
        /// CAL情報画面を初期化
        /// </summary>
        private void InitializeSettingCal()
        {
            // Records each row's check state by CalServerID before the reload, so rows that return
            // with the same ID keep their check. If several rows share an ID, such as unsaved rows
            // with ID 0, the last one's state wins.
            _listCheckState.Clear();
            foreach (var server in _calServerList)
            {
                _listCheckState[server.CalServerID] = server.IsChecked;
            }
            _calServerList.Clear();
            // Rebinds the grid to the field, which may hold a new collection after a sort.
            this.CalServerDataGrid.ItemsSource = this._calServerList;

            List<CalServerSettingModel> infoList = null;
            // Loads the stored servers by ref. Every row is then rebuilt from this list, so
            // unsaved additions and removals are discarded.
            ASDBRemoteObjectManager.Instance.ASDB.GetCalSetting(ref infoList);

            // 表示用にデータ変換
            foreach (var info in infoList)
            {
                // Each row starts unchecked and gets a masked password of the same length, using
                // the hidden password box's mask character.
                _calServerList.Add(new CalServerSettingViewModel(info) { IsChecked = false, ViewPassword = ConvertPasswordChar(info.Password, DummyPassBox.PasswordChar) });
            }
            foreach (var server in _calServerList)
            {
                bool isChecked;
                // Restores the remembered state only for IDs that were present before the reload;
                // new IDs stay unchecked.
                if (_listCheckState.TryGetValue(server.CalServerID, out isChecked))
                {
                    server.IsChecked = isChecked;
                }
            }
            // 編集ボタンの制御
            SetCalButtonState();
        }

        /// <summary>
        /// Passwordの文字列を引数の文字数で作成するメソッド
        /// </summary>
        /// <returns></returns>
        public static string ConvertPasswordChar(string pas, char mask)
        {
            // Builds the mask by appending the character once per password character; for example,
            // "abc" with '*' gives "***", and an empty password gives an empty string.
            string dpas = string.Empty;
            for (int i = 0; i < pas.Length; i++)
            {
                dpas += mask;
            }
            return dpas;
        }

        /// <summary>
        /// 各ボタンの制御
        /// </summary>
        private void SetCalButtonState()
        {
            // データ件数によるボタンの制御
            if (this._calServerList.Count < MAX_CAL)
            {
                // With a limit of 5, the add button is enabled for 0 to 4 rows and disabled at 5
                // or more.
                this.btnCalAdd.IsEnabled = true;
            }
            else
            {
                this.btnCalAdd.IsEnabled = false;
            }

            // 選択件数によるボタンの制御
            var checkedCount = this._calServerList.Where(data => data.IsChecked).Count();
            // Update needs exactly one checked row, while delete accepts any number above zero.
            if (checkedCount == 1)
            {
                this.btnCalUpdate.IsEnabled = true;
            }
            else
            {
                this.btnCalUpdate.IsEnabled = false;
            }
            if (checkedCount > 0)
            {
                this.btnCalDelete.IsEnabled = true;
            }
            else
            {
                this.btnCalDelete.IsEnabled = false;
            }
        }

        #endregion

        #region 通信設定
        /// <summary>
        /// 通信設定情報画面を初期化
        /// </summary>
        private void InitializeSettingProxy()
        {
            // The by-ref read replaces _basicInfo and then fills the text boxes from it.
            ASDBRemoteObjectManager.Instance.ASDB.GetNetworkInfoSetting(ref _basicInfo);

            DispCommunicationBasicInfo();
        }

        /// <summary>
        /// 通信設定情報を表示
        /// </summary>
        private void DispCommunicationBasicInfo()
        {
            txtHttpProxyAddress.Text = _basicInfo.HttpProxyAddress;
            // A port of 0 or less shows an empty box. This matches SetCommunicationBasicInfo,
            // which saves an empty box as 0.
            txtHttpProxyPortNo.Text = (_basicInfo.HttpProxyPortNo > 0) ? _basicInfo.HttpProxyPortNo.ToString() : "";
        }

        /// <summary>
        /// 通信設定の入力内容をチェック
        /// </summary>
        /// <returns></returns>
        private bool CheckCommunicationBasicInfo()
        {
            // Both fields are always checked, so each gets its NG or normal background even when
            // the other has already failed.
            bool chkFlag = true;
            var isNGControlBackgroundBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

            // HTTPプロキシアドレス
            var proxyAddress = new CheckProxyAddress(
                this.txtHttpProxyAddress.Text,
                0,
                255);
            // ゼロ削除対応
            string retTarget = null;
            // When eliminateZero returns true, its rewritten address goes back into the text box
            // before validation. The text that is checked and later saved is therefore the
            // rewritten one.
            if (proxyAddress.eliminateZero(ref retTarget))
            {
                this.txtHttpProxyAddress.Text = retTarget;
            }
            if (!proxyAddress.CheckInputData())
            {
                chkFlag = false;
                this.txtHttpProxyAddress.Background = isNGControlBackgroundBrush;
            }
            else
            {
                this.txtHttpProxyAddress.Background = this._baseBackgroundBrush;
            }
            // HTTPポート番号
            if (!new CheckHttpPortNo(this.txtHttpProxyPortNo.Text,
                0,
                5).CheckInputData())
            {
                // A failed port check paints only the port box and makes the method return false.
                // The address result is kept as it was.
                chkFlag = false;
                this.txtHttpProxyPortNo.Background = isNGControlBackgroundBrush;
            }
            else
            {
                this.txtHttpProxyPortNo.Background = this._baseBackgroundBrush;
            }

            return chkFlag;
        }

        /// <summary>
        /// 通信設定のModelを生成
        /// </summary>
        /// <returns></returns>
        private NetworkSettingModel SetCommunicationBasicInfo()
        {
            NetworkSettingModel model = new NetworkSettingModel();

            model.ManagementSeq = this._basicInfo.ManagementSeq;
            model.HttpProxyAddress = txtHttpProxyAddress.Text;
            // An empty port is saved as 0. Otherwise int.Parse relies on
            // CheckCommunicationBasicInfo having passed first, as btnProxySet_Click ensures.
            model.HttpProxyPortNo = (txtHttpProxyPortNo.Text.Length > 0) ? int.Parse(txtHttpProxyPortNo.Text) : 0;
            // The FTP proxy address and port are always cleared, while FtpMode is carried over
            // from the loaded settings.
            model.FtpProxyAddress = "";
            model.FtpProxyPortNo = 0;
            model.FtpMode = this._basicInfo.FtpMode;

            return model;
        }

        #endregion

        #region ライセンス管理

        /// <summary>
        /// ミラーリング用プロダクトID表示を行う
        /// </summary>
        private void dispMPRID()
        {
            string str = LicenceKeyManage.Instance.MPRIDInfo;

            // A 16-character ID is shown in four hyphenated groups, e.g. 0123456789ABCDEF becomes
            // 0123-4567-89AB-CDEF; any other length shows nothing.
            if (str.Length == 16)
            {
                lblMPRIDInfoValue.Text = str.Substring(0, 4) + "-" + str.Substring(4, 4) + "-" + str.Substring(8, 4) + "-" + str.Substring(12, 4);
            }
            else
            {
                lblMPRIDInfoValue.Text = string.Empty;
            }
        }

        /// <summary>
        ///  ライセンス情報:リストをクリア
        /// </summary>
        private void ClearLicenceKey()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Empties the display rows; the list view keeps its items until DispLicenceList runs.
            _listRegistKeyInfo.Clear();
        }

        /// <summary>
        ///  ライセンス情報:一覧を取得する
        /// </summary>
        private bool GetLicenceKey()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Builds a fresh row list from main entries, then option entries, in stored order.
            var listRegistKeyInfo = new List<RegistKeyListInfo>();
            var registrationNoList = LicenceKeyManage.Instance.RegistKeyInfoMain;
            for (var ii = 0; ii < registrationNoList.Count; ii++)
            {
                var infoList = new RegistKeyListInfo();
                // Main entries appear only for three soft categories, CIS, ASF940SS and ASX950,
                // while option entries below are all considered. Both are then filtered by
                // ChangeLicenceList.
                if (registrationNoList[ii].SoftCategory == (int)LicenceKeyManage.RegistKeySoftCategory.CIS ||
                    registrationNoList[ii].SoftCategory == (int)LicenceKeyManage.RegistKeySoftCategory.ASF940SS ||
                    registrationNoList[ii].SoftCategory == (int)LicenceKeyManage.RegistKeySoftCategory.ASX950)
                {
                    if (ChangeLicenceList(registrationNoList[ii].RegistrationNo, registrationNoList[ii].ProductNo, registrationNoList[ii].Category,
                            registrationNoList[ii].RegistrationDate, registrationNoList[ii].RegistrationExistence, ref infoList))
                    {
                        listRegistKeyInfo.Add(infoList);
                    }
                }
            }
            var registrationNoListOption = LicenceKeyManage.Instance.RegistKeyInfoOption;
            for (var ii = 0; ii < registrationNoListOption.Count; ii++)
            {
                var infoList = new RegistKeyListInfo();
                if (ChangeLicenceList(registrationNoListOption[ii].RegistrationNo, registrationNoListOption[ii].ProductNo, registrationNoListOption[ii].Category,
                        registrationNoListOption[ii].RegistrationDate, registrationNoListOption[ii].RegistrationExistence, ref infoList))
                {
                    listRegistKeyInfo.Add(infoList);
                }
            }
            // The new list replaces the old one. The return value tells whether any displayable
            // key was found.
            _listRegistKeyInfo = listRegistKeyInfo;
            if (listRegistKeyInfo.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ライセンス情報:一覧を表示用に変更を行う
        /// </summary>
        private bool ChangeLicenceList(string registrationNo, string productNo, int category, DateTime registrationDate, int RegistrationExistence, ref RegistKeyListInfo listRegistKey)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Builds the row separately and hands it out only on success, so a failed conversion
            // leaves the caller's instance unchanged.
            var listRegInfo = new RegistKeyListInfo();
            var regKey = string.Empty;
            // RegistrationNoを検索し登録キーを取得する
            if (LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(registrationNo, ref regKey))
            {
                // Only a 16-character key is stored, in four hyphenated groups; a key of any other
                // length leaves RegistKey empty and makes the method return false.
                if (regKey.Length == 16)
                {
                    listRegInfo.RegistKey = regKey.Substring(0, 4) + "-" + regKey.Substring(4, 4) + "-" + regKey.Substring(8, 4) + "-" + regKey.Substring(12, 4);
                }
            }
            // Three groups of product codes map to display names; any other code is shown as it
            // is.
            if (productNo == LicenceKeyManage.RetailModelCodeGlobal.ASM201.ToString()
             || productNo == LicenceKeyManage.RetailModelCodeChina.ASM201_C.ToString())
            {
                listRegInfo.ProductNo = SettingMessageResource.REG_KEY_PRODUCTNO_ASM201;
            }
            else if (productNo == LicenceKeyManage.RetailModelCodeGlobal.WVASM600_3ML.ToString()
             || productNo == LicenceKeyManage.RetailModelCodeChina.WVASM600_3ML_C.ToString()
             || productNo == LicenceKeyManage.DemoModelCodeCommon.ASM607_3ML.ToString())
            {
                listRegInfo.ProductNo = SettingMessageResource.REG_KEY_PRODUCTNO_HEATMAP;
            }
            else if (productNo == LicenceKeyManage.RetailModelCodeGlobal.WVASM600_3M_GXD300.ToString())
            {
                listRegInfo.ProductNo = SettingMessageResource.REG_KEY_PRODUCTNO_GXD300;
            }
            else
            {
                listRegInfo.ProductNo = productNo;
            }
            // Retail, SpecialRetail, Demo_30 and Present all show the retail label and a
            // registered state when RegistrationExistence is 1. Demo shows its own label, and
            // other categories leave the label empty.
            if (category == (int)LicenceKeyManage.RegistKeyModelCategory.Retail)
            {
                listRegInfo.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                if (RegistrationExistence == 1)
                {
                    listRegInfo.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            else if (category == (int)LicenceKeyManage.RegistKeyModelCategory.SpecialRetail)
            {
                listRegInfo.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                if (RegistrationExistence == 1)
                {
                    listRegInfo.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            else if (category == (int)LicenceKeyManage.RegistKeyModelCategory.Demo)
            {
                listRegInfo.Category = SettingMessageResource.REG_KEY_CATEGORY_DEMO;
                if (RegistrationExistence == 1)
                {
                    int restDate = 0;
                    // For a registered demo key, the remaining days replace XX in the days text;
                    // for example, 12 days turns XX into 12. An expired period shows the
                    // expiration text instead.
                    if (LicenceKeyManage.Instance.CheckRegistKeyPeriod(registrationDate, ref restDate))
                    {
                        string days = restDate.ToString();
                        string daysStr = SettingMessageResource.REG_KEY_STATE_DAYS;
                        daysStr = daysStr.Replace("XX", days);
                        listRegInfo.State = daysStr;
                    }
                    else
                    {
                        listRegInfo.State = SettingMessageResource.REG_KEY_STATE_EXPIRATION;
                    }
                }
            }
            else if (category == (int)LicenceKeyManage.RegistKeyModelCategory.Demo_30)
            {
                listRegInfo.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                if (RegistrationExistence == 1)
                {
                    listRegInfo.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            else if (category == (int)LicenceKeyManage.RegistKeyModelCategory.Present)
            {
                listRegInfo.Category = SettingMessageResource.REG_KEY_CATEGORY_RETAIL;
                if (RegistrationExistence == 1)
                {
                    listRegInfo.State = SettingMessageResource.REG_KEY_STATE_REGISTERED;
                }
            }
            // State stays empty whenever RegistrationExistence is not 1. Other code uses that
            // empty State to mean unregistered.
            listRegInfo.RegistrationExistence = RegistrationExistence;
            listRegInfo.RegistrationDate = registrationDate;

            // Success depends only on the key having been resolved, whatever the category or
            // product.
            if (!string.IsNullOrEmpty(listRegInfo.RegistKey))
            {
                listRegistKey = listRegInfo;
                return true;
            }
            return false;
        }

        /// <summary>
        ///  ライセンス情報:一覧を表示を行う
        /// </summary>
        private void DispLicenceList()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            bool bGuide = false;
            // Clears the view and adds one row per entry with IsError false. Error marks from
            // earlier runs are lost until DispErrorLicenceList runs again.
            lvwLicenceList.Items.Clear();
            foreach (var info in _listRegistKeyInfo)
            {
                string[] strItem = { info.RegistKey, info.ProductNo, info.Category, info.State, info.RegistrationDate.ToString() };
                lvwLicenceList.Items.Add(new ListColumnModel()
                {
                    UnlockKeyNo = strItem[0],
                    PartNumber = strItem[1],
                    Type = strItem[2],
                    State = strItem[3],
                    RegistDate = strItem[4],
                    IsError = false
                });
                // Any unregistered entry enables the register button.
                if (info.RegistrationExistence == 0)
                {
                    bGuide = true;
                }
            }
            btnLicenseReg.IsEnabled = bGuide;
        }

        /// <summary>
        ///  ライセンス情報:エラー一覧の表示を行う
        /// </summary>
        private void DispErrorLicenceList()
        {
            var lvwLicenceListCount = 0;

            // Works on the live list view items, so this must run after DispLicenceList has filled
            // them.
            var lvwLicenceListColumnData = this.lvwLicenceList.Items;
            // エラーが発生しているレジストキーのみリストを作り置きする
            var _listErrorRegistKeyInfoList = new List<RegistKeyListInfo>();

            foreach (var info in _listErrorRegistKeyInfo)
            {
                bool bGuide = false;

                lvwLicenceListCount = 0;

                for (; lvwLicenceListCount < lvwLicenceListColumnData.Count; lvwLicenceListCount++)
                {
                    string[] strItem;
                    strItem = new string[] { 
                            ((ListColumnModel)lvwLicenceListColumnData[lvwLicenceListCount]).UnlockKeyNo, 
                            ((ListColumnModel)lvwLicenceListColumnData[lvwLicenceListCount]).PartNumber, 
                            ((ListColumnModel)lvwLicenceListColumnData[lvwLicenceListCount]).Type, 
                            ((ListColumnModel)lvwLicenceListColumnData[lvwLicenceListCount]).State, 
                            ((ListColumnModel)lvwLicenceListColumnData[lvwLicenceListCount]).RegistDate
                        };
                    // A row is marked when its key matches, its State is empty and its date string
                    // equals the entry's DateTime.ToString().
                    if (info.RegistKey == strItem[0] && String.IsNullOrEmpty(strItem[3]))
                    {
                        if (info.RegistrationDate.ToString() == strItem[4])
                        {
                            ((ListColumnModel)lvwLicenceListColumnData[lvwLicenceListCount]).IsError = true;
                            bGuide = true;
                        }
                    }
                }
                // エラーのあるレジストキーを検証用のリストに作り置きする
                if (bGuide)
                {
                    // Keeps only error entries that matched at least one row, so errors for keys
                    // that have since been deleted or registered drop out.
                    _listErrorRegistKeyInfoList.Add(info);
                }
            }
            // レジストキーリストの掃除
            _listErrorRegistKeyInfo.Clear();
            // Replaces the field with the pruned list.
            _listErrorRegistKeyInfo = _listErrorRegistKeyInfoList;
            // ListColumnModel does not raise change notifications, so the items are removed and
            // re-added to make the view show the new IsError values.
            if (0 < _listErrorRegistKeyInfo.Count)
            {
                // 表示を更新するため一覧を再設定する
                var TempList = new List<ListColumnModel>();
                foreach (ListColumnModel p1 in lvwLicenceListColumnData)
                {
                    TempList.Add(p1);
                }
                lvwLicenceListColumnData.Clear();
                foreach (ListColumnModel p2 in TempList)
                {
                    lvwLicenceListColumnData.Add(p2);
                }
                TempList.Clear();
            }
        }

        /// <summary>
        /// 選択されたアイテムのステータスによって各種ボタンを制御する
        /// </summary>
        /// <returns></returns>
        private void CheckSelectedItem()
        {
            // Update and delete are enabled only for a single selected row with an empty State,
            // meaning an unregistered key. Any other selection disables both.
            if (this.lvwLicenceList.SelectedItems.Count == 1)
            {
                IList listItem = this.lvwLicenceList.SelectedItems;
                for (var oi = 0; oi < listItem.Count; oi++)
                {
                    if (string.IsNullOrEmpty(((CalSettingWindow.ListColumnModel)listItem[oi]).State))
                    {
                        this.btnLicenseUpdate.IsEnabled = true;
                        this.btnLicenseDelete.IsEnabled = true;
                    }
                    else
                    {
                        this.btnLicenseUpdate.IsEnabled = false;
                        this.btnLicenseDelete.IsEnabled = false;
                        return;
                    }
                }
            }
            else
            {
                this.btnLicenseUpdate.IsEnabled = false;
                this.btnLicenseDelete.IsEnabled = false;
                return;
            }
        }
        #endregion

        /// <summary>
        /// 進捗が更新された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wpd_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the percentage only when a progress bar exists.
            if (this._progress != null)
            {
                this._progress.ProgressChange(e.ProgressPercentage);
            }

        }

        /// <summary>
        /// 実行完了時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wpd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes the progress bar, restores the arrow cursor and reboots the application
            // through ExceptionManager.
            this._progress.CloseProgressBar();
            this.Cursor = Cursors.Arrow;
            ExceptionManager.RebootMe();
        }
        #endregion

        #region Private関数

        /// <summary>
        /// レジストリ操作
        /// </summary>
        /// <returns></returns>
        private bool getRegistry()
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.Debug,
                string.Format("{0}.{1}()",
                MethodBase.GetCurrentMethod().ReflectedType.Name,
                MethodBase.GetCurrentMethod().Name)
                );
            // Loads registry data into the licence manager; RegistryAccessReady then reports
            // whether it could be read.
            LicenceKeyManage.Instance.GetRegistry();
            if (LicenceKeyManage.Instance.RegistryAccessReady != true)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// 選択コンテンツ表示用クラス
        /// </summary>
        public class ListColumnModel
        {
            /// <summary>シリアル番号</summary>
            public string UnlockKeyNo { get; set; }
            /// <summary>製品型名</summary>
            public string PartNumber { get; set; }
            /// <summary>権種別</summary>
            public string Type { get; set; }
            /// <summary>発動</summary>
            public string State { get; set; }
            /// <summary>登録日時</summary>
            public string RegistDate { get; set; }
            /// <summary>
            /// エラーON/OFF
            /// </summary>
            public bool IsError { get; set; }
        }
    }
}
