/*
 * Edits camera groups and the folders that hold them, shown together in one drag-and-drop tree,
 * and lets an administrator place cameras into the frames of a screen-split layout for each group.
 * Tree edits such as new nodes, drags and sorts change only the in-memory AsmTreeViewModel
 * collections until Apply or Delete runs. Those handlers write the group record and then the whole
 * folder hierarchy through the shared ASDB remote object, reload the tree while keeping open
 * folders open, and raise the Group and RebootChild setting notifications. Each layout frame is a
 * Grid whose inner Image.Tag holds the camera node placed there, and a frame's position in
 * LayoutGrid.Children is its 1-based area number. Snapshots for frames and for the preview are
 * fetched off the UI thread and applied through the Dispatcher.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Lorvolin.Bus.Asx.FW.Account;
    using Lorvolin.Bus.Asx.FW.APLogLib;
    using Lorvolin.Bus.Asx.FW.Common;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
    using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
    using Lorvolin.Bus.Asx.Gui.GuiLib;
    using Lorvolin.Bus.Asx.Logic.AsDB;
    using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
    using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
    using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
    using MahApps.Metro.IconPacks;
    using Bitmap = System.Drawing.Bitmap;

    /// <summary>
    /// GroupSettingPart.xaml の相互作用ロジック
    /// </summary>
    public partial class GroupSettingPart : UserControl
    {
        /// <summary>
        /// 最大階層レベル数
        /// </summary>
        private const int MAX_HIERARCHY = 10;

        /// <summary>
        /// フォルダ登録上限
        /// </summary>
        private const int MAX_FOLDER_NUM = 1000;

        /// <summary>
        /// フォルダ名称最大長
        /// </summary>
        private const int MAX_FOLDER_NAME_LENGTH = 16;

        /// <summary>
        /// 項目エリア範囲 縦幅最小値 20％
        /// </summary>
        private const double ITEM_AREA_RANGE_HEIGHT_MIN = 0.2;

        /// <summary>
        /// 項目エリア範囲 縦幅最大値 80％
        /// </summary>
        private const double ITEM_AREA_RANGE_HEIGHT_MAX = 0.8;

        #region フィールドデータ

        /// <summary>
        /// 最大グループ数
        /// </summary>
        private readonly int MAX_GROUP_NUM = 400;

        /// <summary>
        /// 新規フォルダの既定名称
        /// </summary>
        private readonly string DEFAULT_FOLDER_NAME = SettingMessageResource.SETTING_COMMON_0001;

        /// <summary>
        /// 新規グループの既定名称
        /// </summary>
        private readonly string DEFAULT_GROUP_NAME = SettingMessageResource.GROUP_SETTING_0001;

        /// <summary>
        /// デバイスツリー表示中かどうか。
        /// </summary>
        private bool _dispDeviceTree;

        /// <summary>
        /// データベース更新のフラグ
        /// （1:更新、0:登録）
        /// </summary>
        private int _EditType;

        /// <summary>
        /// 画面分割数。
        /// </summary>
        private int _screenCount = 4;

        /// <summary>
        /// データベース設定情報。
        /// </summary>
        private GroupSettingModel _groupInfo = new GroupSettingModel();

        /// <summary>
        /// 処理フラグ
        /// </summary>
        private bool _procFlg = true;

        /// <summary>
        /// カメラレイアウト領域枠線の色。
        /// </summary>
        private Brush _baseBrush = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;

        /// <summary>
        /// カメラレイアウト領域枠線の色（赤）。
        /// </summary>
        private Brush _redBrush = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

        /// <summary>
        /// カメラレイアウト領域枠線の色（黄）。
        /// </summary>
        private Brush _yellowBrush = ResourceAssistant.GetResources("ASMThumbnailCheckedBorderBrush") as Brush;

        /// <summary>
        /// 選択中のカメラレイアウト領域枠線。
        /// </summary>
        private Grid _selectedGrid;

        /// <summary>
        /// 新規項目編集フラグ。
        /// </summary>
        private bool _newItemEditFlg = false;

        /// <summary>
        /// 項目変更中の選択イベント更新許可フラグ
        /// </summary>
        private bool _isSelectedChangedUpdateImageFlg = true;

        /// <summary>
        /// 動作制御スレッド
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// コントロール識別情報。直近に表示した際カメラツリーかプレビューイメージ。
        /// </summary>
        private enum ControlId
        {
            /// <summary>
            /// カメラツリー
            /// </summary>
            GroupTree,

            /// <summary>
            /// デバイスツリー
            /// </summary>
            DeviceTree,

            /// <summary>
            /// グリッド内イメージ
            /// </summary>
            PreviewGrid
        }

        /// <summary>
        /// コントロール識別情報。直近に表示した際カメラツリーかプレビューイメージ。
        /// </summary>
        private ControlId LastDrawPreviewControl;

        /// <summary>
        /// コントロール識別情報。直近に表示したカメラ。
        /// </summary>
        private int LastDrawPreviewCamera;

        /// <summary>
        /// MasterWindow
        /// </summary>
        private MasterWindow _masterWindow;

        /// <summary>
        /// フォントサイズ（中）
        /// </summary>
        private readonly double FONT_SIZE_M = 14.666;

        /// <summary>
        /// フォントサイズ（小）
        /// </summary>
        private readonly double FONT_SIZE_S = 12;

        /// <summary>
        /// ソート昇順降順判定フラグ。
        /// </summary>
        private bool _isOrderBy;

        #endregion

        /// <summary>
        /// Initializes a new instance of the GroupSettingPart class.
        /// </summary>
        public GroupSettingPart(MasterWindow masterWindow)
        {
            // userData is filled by GetUserInfo below, and its AdminFlag decides whether Apply and
            // Delete start out enabled.
            UserDataModel userData;

            // The readonly limit of 400 is replaced by the configured "MaxCameraGroup" value. If
            // reading it throws, the error is logged and 400 stays. This has to run before
            // InitializeSetting, because InitDisplay there prints the "count/limit" text and
            // disables New Group once the tree holds that many groups.
            try
            {
                MAX_GROUP_NUM = ConstantManager.Instance.GetAsInt("MaxCameraGroup");
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "MaxCameraGroup Error : " + ex);
            }

            // InitializeComponent creates the named XAML controls. InitializeSetting reads and
            // changes GroupTreeView and the buttons, so it must come after.
            this.InitializeComponent();

            // Loads the group tree from the database, wires its drag-and-drop handlers and puts
            // every control into the idle state through InitDisplay.
            this.InitializeSetting();

            this._masterWindow = masterWindow;

            // The logged-on user is looked up by UserSeq. AdminFlag 0 means the user is not an
            // administrator, so Apply and Delete start disabled; both handlers also check again at
            // click time before writing anything.
            userData = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
            if (userData.AdminFlag == 0)
            {
                ApplyBtn.IsEnabled = false;
                DeleteBtn.IsEnabled = false;
            }
        }

        #region #REGION#＜フィルタ＞

        /// <summary>
        /// グループツリーフィルター実行中判定
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private async void textGroupListFilter_FilterButtonClick(object sender, FilterButtonClickEventArgs e)
        {
            //First, input parameter check
            if (e.InputString != null)
            {
                // A null input string leaves the tree unchanged. Otherwise the search over the
                // group view models runs on a pool thread, and the UI thread is freed while it
                // runs.
                if (GroupTreeView.ItemsSource != null)
                {
                    var groupItems = GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                    await Task.Run(() => { TreeViewItemAssistant.SearchTreeViewModel(e.InputString, groupItems); });
                }
            }
        }

        /// <summary>
        /// CamFol判定フィルター
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private async void textCamFolFilter_FilterButtonClick(object sender, FilterButtonClickEventArgs e)
        {
            //First, input parameter check
            if (e.InputString != null)
            {
                // The collection is read on the UI thread before Task.Run. DeviceTreeView holds
                // either the camera-model view or the folder view, so the search always runs over
                // whichever ItemsSource is currently set.
                var deviceItems = this.DeviceTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                await Task.Run(() =>
                {
                    if (this._dispDeviceTree)
                    {
                        if (deviceItems != null)
                        {
                            TreeViewItemAssistant.SearchTreeViewModel(e.InputString, deviceItems);
                        }
                    }
                    else
                    {
                        if (deviceItems != null)
                        {
                            TreeViewItemAssistant.SearchTreeViewModel(e.InputString, deviceItems);
                        }
                    }
                });
            }
        }
        #endregion
        #region #REGION#＜厳守ボタン＞

        /// <summary>
        /// グループ登録制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void NewGroupBtn_Click(object sender, RoutedEventArgs e)
        {
            // 新規項目編集モード
            this._newItemEditFlg = true;

            // 階層表示ツリー非活性化
            GroupTreeView.IsEnabled = false;

            // 名称入力フィルター非活性化
            textGroupListFilter.Filter -= new FilterButtonClickEventHandler(this.textGroupListFilter_FilterButtonClick);

            // Entering new-item mode locks the group tree and its filter. The filter handler was
            // just detached; Apply and Cancel remove it and then add it again, so it is never
            // attached twice. _newItemEditFlg makes GroupTreeView_SelectedItemChanged ignore the
            // selection of the new node further down.
            textGroupListFilter.IsEnabled = false;
            textGroupListFilter.Text = null;

            // 名称入力欄有効化
            textItemName.IsEnabled = true;

            // 詳細入力欄有効化
            textItemDetail.IsEnabled = true;

            // カメラ機種表示ツリー表示欄有効化
            CamRbtn.IsEnabled = true;
            // Checking the model radio button, together with SetDeviceTree below, shows the
            // camera-model tree as the source from which cameras are dragged into frames.
            CamRbtn.IsChecked = true;

            // フォルダ表示ツリー表示欄有効化
            FolderRbtn.IsEnabled = true;

            // カメラ機種表示ツリーフィルター非活性化
            textCamFolFilter.IsEnabled = false;
            // The device filter is disabled and emptied here, but SetDeviceTree enables it again
            // right after it loads the tree.
            textCamFolFilter.Text = null;

            // カメラ機種表示ツリー消去
            DeviceTreeView.ItemsSource = null;

            // カメラ機種表示ツリーへ切替
            SetDeviceTree();

            // レイアウト選択欄活性化
            LayoutToolBar.IsEnabled = true;
            // LayoutIconnStatus enables the split buttons. The 25, 36, 49 and 64 buttons stay
            // disabled unless the licence rule inside that method allows them.
            LayoutIconnStatus(true);

            // カメラレイアウトグリッド内消去
            LayoutGrid.Children.Clear();
            // Frames, rows and columns are cleared before the default 2×2 layout is built by
            // DisplaySplit_PANEL_4_Click, so no frame of the group shown before remains. That call
            // also sets _screenCount to 4.
            LayoutGrid.RowDefinitions.Clear();
            LayoutGrid.ColumnDefinitions.Clear();

            // レイアウト初期値設定（2×2）
            DisplaySplit_PANEL_4_Click(null, null);

            // 新規登録ボタン非活性化
            NewGroupBtn.IsEnabled = false;

            // 新規格納ボタン非活性化
            NewFolderBtn.IsEnabled = false;

            // 行追加ボタン非活性化
            ContextAddButton.IsEnabled = false;

            // 削除ボタン非活性化
            DeleteBtn.IsEnabled = false;

            // 取消ボタン活性化
            CancelBtn.IsEnabled = true;

            // 並び替え非活性化
            SortBtn.IsEnabled = false;

            // プレビュー消去
            ClearPreview();

            // 新規登録情報作成
            // 選択中のノード取得
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

            // In the folder branch siblingsItems and insertPosition are overwritten; in the group
            // branch a separate collection is used, so the initial values only matter as defaults.
            var siblingsItems = new ObservableCollection<AsmTreeViewModel>();
            int insertPosition = 0;

            // The new node carries a CameraGroupModel, and a non-null GroupInfo is what marks a
            // node as a group rather than a folder everywhere in this class. Its icon uses
            // _screenCount, which is 4 here because the default layout was just applied. RegistFlg
            // 0 means not yet stored, so GetHierarchyInfo leaves the node out until Apply
            // succeeds.
            var newItem = new AsmTreeViewModel
            {
                Title = DEFAULT_GROUP_NAME,
                Icon = ResourceAssistant.GetGroupIcon(this._screenCount),
                RegistFlg = 0
            };
            var newGroupInfo = new CameraGroupModel();
            newGroupInfo.GroupName = DEFAULT_GROUP_NAME;
            newItem.GroupInfo = newGroupInfo;
            // 画面情報初期化
            textItemName.Text = newItem.GroupInfo.GroupName;
            textItemDetail.Text = "";

            // With nothing selected, the group is appended at root. With a folder selected, it
            // goes to the end of that folder, which is expanded to show it. With a group selected,
            // it goes to the end of that group's own level: the parent's Items, or the root
            // collection when the parent is null.
            if (selectedItem == null)
            {
                (GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>)?.Add(newItem);
            }
            else if (selectedItem.GroupInfo == null)
            {
                siblingsItems = selectedItem.Items;
                selectedItem.IsExpanded = true;
                insertPosition = siblingsItems.Count;
                siblingsItems.Insert(insertPosition, newItem);
            }
            else
            {
                var selectedParent = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>).Parent;
                var collection = (selectedParent == null) ? GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel> : selectedParent.Items;

                insertPosition = collection.Count;
                collection.Insert(insertPosition, newItem);
            }

            // Selecting the new node does not reload the layout, because _newItemEditFlg is set.
            newItem.IsSelected = true;

            // The count now includes the new node, since GetGroupNodeCount counts every node that
            // has GroupInfo. With the default limit of 400, 399 stored groups plus this one give
            // 400, so New Group is disabled and the label reads "400/400".
            int groupCount = this.GetGroupNodeCount((GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>));
            if (groupCount >= this.MAX_GROUP_NUM)
            {
                // At the end, Apply is disabled again, overriding ChangeDisplaySplit, which
                // enabled it for administrators. It comes back only when textGroupName_TextChanged
                // sees a name other than the default group name.
                this.NewGroupBtn.IsEnabled = false;
            }

            // グループ件数、フォルダ件数表示更新
            this.textGroupNum.Text = groupCount.ToString() + "/" + this.MAX_GROUP_NUM.ToString();

            // 反映ボタン非活性化
            ApplyBtn.IsEnabled = false;
        }

        /// <summary>
        /// フォルダ登録制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void NewFolderBtn_Click(object sender, RoutedEventArgs e)
        {
            // InitDisplay first resets every control, including any layout that is shown. The
            // locking that follows is the same as for a new group, except the layout toolbar stays
            // disabled because folders have no layout.
            this.InitDisplay();

            // 新規項目編集モード
            this._newItemEditFlg = true;

            // 階層表示ツリー非活性化
            GroupTreeView.IsEnabled = false;

            // 名称入力フィルター非活性化
            textGroupListFilter.Filter -= new FilterButtonClickEventHandler(this.textGroupListFilter_FilterButtonClick);

            textGroupListFilter.IsEnabled = false;
            textGroupListFilter.Text = null;

            // 名称入力欄有効化
            textItemName.IsEnabled = true;

            // 詳細入力欄有効化
            textItemDetail.IsEnabled = true;

            // 新規登録ボタン非活性化
            NewGroupBtn.IsEnabled = false;

            // 新規格納ボタン非活性化
            NewFolderBtn.IsEnabled = false;

            // 行追加ボタン非活性化
            ContextAddButton.IsEnabled = false;

            // 削除ボタン非活性化
            DeleteBtn.IsEnabled = false;

            // 取消ボタン活性化
            CancelBtn.IsEnabled = true;

            // 並び替え非活性化
            SortBtn.IsEnabled = false;

            // レイアウト選択欄非活性化
            LayoutToolBar.IsEnabled = false;
            // Split buttons are disabled because a folder has no screen layout.
            LayoutIconnStatus(false);

            // 新規登録情報作成
            // 選択中のノード取得
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

            // New folders always go right after the last folder of the target level, which keeps
            // folders ahead of groups. GetLastFolderNodeIndex returns -1 when the level has no
            // folder, so the insert lands at 0. For [F1, F2, G1] it returns 1, and the folder is
            // inserted at 2, before G1.
            var siblingsItems = new ObservableCollection<AsmTreeViewModel>();
            int insertPosition = 0;

            // 新規アイテムの設定
            var newItem = new AsmTreeViewModel
            {
                Title = DEFAULT_FOLDER_NAME,
                Icon = ResourceAssistant.GetFolderIcon(FolderStatus.Close),
                IconSelected = ResourceAssistant.GetFolderIcon(FolderStatus.CloseSelected),
                IconExpanded = ResourceAssistant.GetFolderIcon(FolderStatus.OpenExpanded),
                IconSelectionExpanded = ResourceAssistant.GetFolderIcon(FolderStatus.OpenSelectedExpanded),
                RegistFlg = 0
            };

            // 画面情報初期化
            textItemName.Text = newItem.Title;
            textItemDetail.Text = "";

            // The target level is the root when nothing is selected, the selected folder's Items
            // (expanded to show the new node) when a folder is selected, or the selected group's
            // own level when a group is selected.
            if (selectedItem == null)
            {
                siblingsItems = GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                insertPosition = this.GetLastFolderNodeIndex(siblingsItems) + 1;

                siblingsItems.Insert(insertPosition, newItem);
            }
            else if (selectedItem.GroupInfo == null)
            {
                siblingsItems = selectedItem.Items;
                selectedItem.IsExpanded = true;
                insertPosition = this.GetLastFolderNodeIndex(siblingsItems) + 1;

                siblingsItems.Insert(insertPosition, newItem);
            }
            else
            {
                var selectedParent = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>).Parent;
                var collection = (selectedParent == null) ? GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel> : selectedParent.Items;

                insertPosition = this.GetLastFolderNodeIndex(collection) + 1;

                collection.Insert(insertPosition, newItem);
            }

            // Selecting the new folder does not refill the edit area, because _newItemEditFlg is
            // set; the name box already shows the default folder name.
            newItem.IsSelected = true;

            // GetHierarchyNodeCount counts folders at every depth, the new one included. At 1000,
            // both New Folder and the context menu's add entry are disabled.
            int folderCount = this.GetHierarchyNodeCount((GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>));
            if (folderCount >= MAX_FOLDER_NUM)
            {
                this.NewFolderBtn.IsEnabled = false;
                this.ContextAddButton.IsEnabled = false;
            }

            // グループ件数、フォルダ件数表示更新
            this.textFolderNum.Text = folderCount.ToString() + "/" + MAX_FOLDER_NUM.ToString();

            // 反映ボタン非活性化
            ApplyBtn.IsEnabled = false;
        }

        /// <summary>
        /// 項目削除制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private async void DeleteBtn_Click(object sender, RoutedEventArgs e)
        {
            // Waits on the database semaphore that NotifySettingsAssistant shares with other
            // settings screens. The finally block releases it on every path, including the early
            // returns below.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            try
            {
                // The administrator check is repeated at click time. A non-administrator gets a
                // message, and nothing is changed.
                UserDataModel userData = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
                if (userData.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    return;
                }

                // With nothing selected there is nothing to delete, and the handler ends with the
                // tree untouched.
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

                if (selectedItem == null)
                {
                    return;
                }

                // Both lists are replaced through the out parameters of GetHierarchyInfo further
                // down.
                var hierarchySettings = new List<HierarchySettingModel>();
                var hierarchyGroups = new List<HierarchyGroupModel>();

                // グループに登録されている場合、グループから削除するか確認
                if (selectedItem.GroupInfo != null)
                {
                    // A selected group yields one GroupSettingModel carrying its sequence number.
                    // DeleteGroupInfo asks the usage and confirmation questions and, unless the
                    // user cancels, deletes the group in the database. A false result leaves both
                    // the tree and the database unchanged.
                    var deleteSelectedInfoList = this.GetSelectedGroups();
                    if (deleteSelectedInfoList.Count < 1)
                    {
                        return;
                    }

                    if (!this.DeleteGroupInfo(deleteSelectedInfoList, selectedItem))
                    {
                        return;
                    }
                }
                else
                {
                    // For a selected folder, groups are gathered from all of its descendants. If
                    // any are found, they go through DeleteGroupInfo. An empty folder only needs
                    // the plain confirmation that follows.
                    var deleteAllInfoList = new Collection<GroupSettingModel>();
                    foreach (var childItem in selectedItem.Items)
                    {
                        this.GetALlDeleteGroupInfo(childItem, ref deleteAllInfoList);
                    }

                    if (deleteAllInfoList.Count > 0)
                    {
                        if (!this.DeleteGroupInfo(deleteAllInfoList, selectedItem))
                        {
                            return;
                        }
                    }

                    else if (MessageBox.Show(Properties.Resources.TAB_SET_0005_0003, Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                // 該当するコントロールを削除
                var delcollection = (selectedItem.Parent == null) ? GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel> : selectedItem.Parent.Items;
                // The node is removed from its level (the parent's Items, or the root collection
                // when Parent is null), which takes its whole subtree out of the in-memory tree
                // before the hierarchy is rebuilt from it.
                delcollection.Remove(selectedItem);

                // グループ階層情報設定
                this.GetHierarchyInfo(out hierarchySettings, out hierarchyGroups);

                // The hierarchy is rebuilt from the whole tree, now without the deleted node, and
                // written back in one call.
                ASDBRemoteObjectManager.Instance.ASDB.SetGroupHierarchyInfo(hierarchySettings, hierarchyGroups);

                // This is the folder-name limit passed to the tree loader: 16 characters normally,
                // or 64 when the ASE202 option is licensed.
                int maxFolderNameLength = 0;

                // 品種特定するライセンスでない場合
                if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202))
                {
                    maxFolderNameLength = MAX_FOLDER_NAME_LENGTH;
                }
                else
                {
                    maxFolderNameLength = 64;
                }

                // 格納済みフォルダ展開を保持しつつリロードする（リロード前の格納済みフォルダ開閉情報を格納し、リロード後に展開する、再帰呼び出し）
                var prevGroupList = GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                // ItemsSource is set to null before the fresh collection is assigned, so the
                // TreeView rebuilds. The previous collection is kept so its IsExpanded values can
                // be copied onto nodes with the same ID.
                GroupTreeView.ItemsSource = null;
                GroupTreeView.ItemsSource = TreeViewItemAssistant.GetGroupTreeViewItems(maxFolderNameLength, FONT_SIZE_S, null, true);

                this.SetPrevIsExpandedGroupList(prevGroupList, GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

                // Only root-level nodes get the medium bold font. Deeper nodes keep the small size
                // passed to the loader.
                foreach (AsmTreeViewModel num in GroupTreeView.Items)
                {
                    num.FontSize = FONT_SIZE_M;
                    num.FontWeight = FontWeights.Bold;
                }

                // 画面初期化し、全設定に更新通知
                this.InitDisplay();
                // Other settings screens are told that groups changed, and the static
                // MasterWindow._dbUnsyncFlg is raised. The RebootChild notification follows, with
                // the wait cursor shown around it.
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Group);
                MasterWindow._dbUnsyncFlg = true;

                //カーソルを砂時計に変更
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // 子画面再起動通知
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);
                //カーソルを矢印に戻す
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            finally
            {
                // This release pairs with the WaitAsync at the top and runs even when a message
                // box ended the handler early.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 反映制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private async void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            // Apply uses the same semaphore guard as Delete, and the finally block releases it on
            // every exit.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            try
            {
                UserDataModel userData = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
                if (userData.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    return;
                }

                // With nothing selected, validation and the record write are skipped, and only the
                // tree order and folder structure are saved. That is the path taken after a sort
                // or a drag that left no node selected.
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

                var hierarchySettings = new List<HierarchySettingModel>();
                var hierarchyGroups = new List<HierarchyGroupModel>();

                if (selectedItem != null)
                {
                    // 入力値チェック
                    if (!this.CheckCameraGroupInfo())
                    {
                        // CheckCameraGroupInfo has already painted the invalid fields red before
                        // this message appears.
                        MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001, "", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                        return;
                    }

                    // 名称入力フィルター再設定
                    textGroupListFilter.Filter -= new FilterButtonClickEventHandler(this.textGroupListFilter_FilterButtonClick);
                    // Removing before adding means the filter handler ends up attached exactly
                    // once, whether or not New Group or New Folder detached it.
                    textGroupListFilter.Filter += new FilterButtonClickEventHandler(this.textGroupListFilter_FilterButtonClick);

                    if (selectedItem.GroupInfo != null)
                    {
                        // グループ名称の重複判定
                        if (this.GetGroupNameList(GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, selectedItem) > 0)
                        {
                            // Group names must be unique across the whole tree, not only within
                            // one folder, because CreateHierarchyInfo later finds each group's
                            // database ID by matching its name.
                            textItemName.Background = this._redBrush;
                            MessageBox.Show(Properties.Resources.TAB_SET_0005_0001, "", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                            return;
                        }

                        // A red background left by an earlier failed check is reset once the name
                        // passes.
                        if (textItemName.Background.Equals(this._redBrush))
                        {
                            textItemName.Background = this._baseBrush;
                        }

                        // SetCameraGroupInfo reads the name, the detail, _screenCount and the
                        // camera in every filled frame. The sequence number comes from _groupInfo,
                        // which is set when a stored group is selected.
                        var groupSettingInfo = this.SetCameraGroupInfo();

                        // 登録済みでない場合は登録、登録済みの場合は更新
                        if (selectedItem.RegistFlg == 0)
                        {
                            // RegistFlg 0, set by New Group for a node never stored, leads to
                            // AddGroupSetting. Any other value leads to UpdateGroupSetting.
                            this._EditType = 0;
                        }
                        else
                        {
                            this._EditType = 1;
                        }

                        // シーケンス停止
                        bool ope = false;
                        // Sequence timers in the operation tab and the four live tabs are paused
                        // around the write. The flags record which timers were running, so only
                        // those are restarted.
                        bool tab1 = false;
                        bool tab2 = false;
                        bool tab3 = false;
                        bool tab4 = false;
                        this.StopSequenceTimer(ref ope, ref tab1, ref tab2, ref tab3, ref tab4);

                        // A return value of 0 from Add or Update counts as success. Only then does
                        // the node take the new title and detail and become RegistFlg 1, which
                        // makes GetHierarchyInfo include it.
                        bool result = false;
                        if (this._EditType == 0)
                        {
                            if (ASDBRemoteObjectManager.Instance.ASDB.AddGroupSetting(groupSettingInfo) == 0)
                            {
                                result = true;
                                selectedItem.Title = textItemName.Text;
                                selectedItem.TitleDetail = textItemDetail.Text;
                                selectedItem.RegistFlg = 1;
                            }
                        }
                        else if (ASDBRemoteObjectManager.Instance.ASDB.UpdateGroupSetting(groupSettingInfo) == 0)
                        {
                            result = true;
                            selectedItem.Title = textItemName.Text;
                            selectedItem.TitleDetail = textItemDetail.Text;
                            selectedItem.RegistFlg = 1;
                        }

                        // シーケンス再開
                        this.StartSequenceTimer(ope, tab1, tab2, tab3, tab4);

                        // The timers were already restarted above, so returning here on failure
                        // leaves them running. In that case the tree is not reloaded and the
                        // hierarchy is not saved.
                        if (!result)
                        {
                            MessageBox.Show(Properties.Resources.TAB_SET_0005_0001, Properties.Resources.COMMON_0010, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                            return;
                        }
                    }
                    else
                    {
                        // 同一階層のフォルダ名称の重複判定
                        var siblings = (selectedItem.Parent == null) ? GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel> : selectedItem.Parent.Items;
                        // Folder names only need to differ from other folders on the same level. A
                        // group with the same name does not count as a clash.
                        if (this.GetFolderNameList(siblings, selectedItem) > 0)
                        {
                            textItemName.Background = this._redBrush;
                            MessageBox.Show(Properties.Resources.TAB_SET_0005_0001, "", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                            return;
                        }

                        if (textItemName.Background.Equals(this._redBrush))
                        {
                            textItemName.Background = this._baseBrush;
                        }

                        // Folders have no record of their own. Setting RegistFlg to 1 is enough
                        // for the hierarchy save below to store them.
                        selectedItem.Title = textItemName.Text;
                        selectedItem.TitleDetail = textItemDetail.Text;
                        selectedItem.RegistFlg = 1;
                    }
                }

                // グループ階層情報設定
                this.GetHierarchyInfo(out hierarchySettings, out hierarchyGroups);

                // The whole tree is written, so this one call also stores earlier drags and sorts,
                // not only the item just applied.
                ASDBRemoteObjectManager.Instance.ASDB.SetGroupHierarchyInfo(hierarchySettings, hierarchyGroups);

                int maxFolderNameLength = 0;

                // 品種特定するライセンスでない場合
                if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202))
                {
                    maxFolderNameLength = MAX_FOLDER_NAME_LENGTH;
                }
                else
                {
                    maxFolderNameLength = 64;
                }

                // 格納済みフォルダの展開状態を保持しつつリロードする
                var prevGroupList = GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                // The tree is reloaded in the same way as after Delete, and IsExpanded is carried
                // over to nodes with matching IDs.
                GroupTreeView.ItemsSource = null;
                GroupTreeView.ItemsSource = TreeViewItemAssistant.GetGroupTreeViewItems(maxFolderNameLength, FONT_SIZE_S, null, true);

                this.SetPrevIsExpandedGroupList(prevGroupList, GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

                foreach (AsmTreeViewModel item in GroupTreeView.Items)
                {
                    item.FontSize = FONT_SIZE_M;
                    item.FontWeight = FontWeights.Bold;
                }

                // New-item mode ends here, so tree selection drives the edit area again.
                this._newItemEditFlg = false;

                // 画面初期化し、全設定に更新通知
                this.InitDisplay();
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Group);
                MasterWindow._dbUnsyncFlg = true;

                //カーソルを砂時計に変更
                this.Cursor = System.Windows.Input.Cursors.Wait;
                // 子画面再起動通知
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);
                //カーソルを矢印に戻す
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            finally
            {
                // The release matches the WaitAsync at the start of Apply.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 取消制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Cancel discards every unsaved change by reloading the tree from the database, so new
            // unstored nodes, drags and sorts disappear. Unlike Apply and Delete, it does not
            // carry folder expansion over.
            int maxFolderNameLength = 0;

            // 品種特定するライセンスでない場合
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202))
            {
                maxFolderNameLength = MAX_FOLDER_NAME_LENGTH;
            }
            else
            {
                maxFolderNameLength = 64;
            }

            // 名称入力フィルター再設定
            textGroupListFilter.Filter -= new FilterButtonClickEventHandler(this.textGroupListFilter_FilterButtonClick);
            // The filter handler is removed and then added back, so it is attached exactly once
            // after New Group or New Folder detached it.
            textGroupListFilter.Filter += new FilterButtonClickEventHandler(this.textGroupListFilter_FilterButtonClick);

            // 階層表示ツリー再読込
            GroupTreeView.ItemsSource = null;
            GroupTreeView.ItemsSource = TreeViewItemAssistant.GetGroupTreeViewItems(maxFolderNameLength, FONT_SIZE_S, null, true);
            foreach (AsmTreeViewModel item in GroupTreeView.Items)
            {
                item.FontSize = FONT_SIZE_M;
                item.FontWeight = FontWeights.Bold;
            }

            // New-item mode ends before InitDisplay, so later selections refill the edit area
            // again.
            this._newItemEditFlg = false;
            this.InitDisplay();
        }

        #endregion

        #region #REGION#＜ディスプレイレイアウト＞

        /// <summary>
        /// フォルダ表示切替処理（カメラ機種）
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void CamRbtn_Click(object sender, RoutedEventArgs e)
        {
            // Shows the camera-model view of the device tree and sets _dispDeviceTree.
            this.SetDeviceTree();
        }

        /// <summary>
        /// フォルダ切替処理（フォルダ）
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void FolderRbtn_Click(object sender, RoutedEventArgs e)
        {
            // Shows the folder view of the device tree and clears _dispDeviceTree.
            this.SetFolderTree();
        }

        #endregion

        #region #REGION#＜レイアウトボタン＞

        /// <summary>
        /// 画面分割レイアウト切替
        /// </summary>
        /// <param name="row">行数</param>
        /// <param name="column">列数</param>
        /// <param name="layout">描画するレイアウト</param>
        /// <param name="screenCount">登録する画面分割情報</param>
        /// <param name="noteVisibility">注記の表示状態</param>
        private void ChangeDisplaySplit(int row, int column, int layout, int screenCount, Visibility noteVisibility)
        {
            // CreateLayout sets the row and column definitions and clears the preview. CreateImage
            // then fills them with frames, so the order matters: for equal splits, CreateImage
            // reads the definition counts set here.
            this.CreateLayout(row, column);
            this.CreateImage(layout);
            // _screenCount is the value stored with the group, while layout only chooses how
            // frames are drawn. The multi-sensor 4A to 4D buttons all draw the plain 2×2 layout 4
            // but store 401 to 404.
            this._screenCount = screenCount;
            // Among the callers, only the 4M button (406) shows the note.
            NoteTextBlock.Visibility = noteVisibility;
            // Apply is enabled for administrators after any layout change. New Group disables it
            // again once it has applied its default layout.
            ApplyBtn.IsEnabled = this.UpdateButtonCheck();
        }

        /// <summary>
        /// 1画面
        /// </summary>
        private void DisplaySplit_1_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(1, 1, 1, 1, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（2A）
        /// </summary>
        private void DisplaySplit_2A_Click(object sender, RoutedEventArgs e)
        {
            // Two rows and one column, so the two frames are stacked.
            this.ChangeDisplaySplit(2, 1, 201, 201, Visibility.Collapsed);
        }

        /// <summary>
        /// 2画面（2B）
        /// </summary>
        private void DisplaySplit_2B_Click(object sender, RoutedEventArgs e)
        {
            // One row and two columns, so the two frames sit side by side.
            this.ChangeDisplaySplit(1, 2, 202, 202, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（3A）
        /// </summary>
        private void DisplaySplit_3A_Click(object sender, RoutedEventArgs e)
        {
            // Layouts 301 and 302 share a 2×2 grid. CreateImage makes one frame span both rows,
            // which gives three frames.
            this.ChangeDisplaySplit(2, 2, 301, 301, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（3B）
        /// </summary>
        private void DisplaySplit_3B_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 2, 302, 302, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（3C）
        /// </summary>
        private void DisplaySplit_3C_Click(object sender, RoutedEventArgs e)
        {
            // One row of three equal frames.
            this.ChangeDisplaySplit(1, 3, 303, 303, Visibility.Collapsed);
        }

        /// <summary>
        /// 1画面
        /// </summary>
        private void DisplaySplit_PANEL_1_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(1, 1, 1, 1, Visibility.Collapsed);
        }

        /// <summary>
        /// 2画面（2A）
        /// </summary>
        private void DisplaySplit_PANEL_2A_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 1, 201, 201, Visibility.Collapsed);
        }

        /// <summary>
        /// 2画面（2B）
        /// </summary>
        private void DisplaySplit_PANEL_2B_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(1, 2, 202, 202, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（3A）
        /// </summary>
        private void DisplaySplit_PANEL_3A_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 2, 301, 301, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（3B）
        /// </summary>
        private void DisplaySplit_PANEL_3B_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 2, 302, 302, Visibility.Collapsed);
        }

        /// <summary>
        /// 3画面（3C）
        /// </summary>
        private void DisplaySplit_PANEL_3C_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(1, 3, 303, 303, Visibility.Collapsed);
        }

        /// <summary>
        /// 4画面
        /// </summary>
        private void DisplaySplit_PANEL_4_Click(object sender, RoutedEventArgs e)
        {
            // 2×2 with layout and count 4. New Group and SetLayout also use this as the default.
            this.ChangeDisplaySplit(2, 2, 4, 4, Visibility.Collapsed);
        }

        /// <summary>
        /// マルチセンサー4画面（4A）
        /// </summary>
        private void DisplaySplit_PANEL_4A_Click(object sender, RoutedEventArgs e)
        {
            // The same 2×2 drawing as layout 4, stored as screen count 401.
            this.ChangeDisplaySplit(2, 2, 4, 401, Visibility.Collapsed);
        }

        /// <summary>
        /// マルチセンサー4画面（4B）
        /// </summary>
        private void DisplaySplit_PANEL_4B_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 2, 4, 402, Visibility.Collapsed);
        }

        /// <summary>
        /// マルチセンサー4画面（4C）
        /// </summary>
        private void DisplaySplit_PANEL_4C_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 2, 4, 403, Visibility.Collapsed);
        }

        /// <summary>
        /// マルチセンサー4画面（4D）
        /// </summary>
        private void DisplaySplit_PANEL_4D_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 2, 4, 404, Visibility.Collapsed);
        }

        /// <summary>
        /// マルチセンサー4画面（4E）
        /// </summary>
        private void DisplaySplit_PANEL_4E_Click(object sender, RoutedEventArgs e)
        {
            // Four equal frames in a single row.
            this.ChangeDisplaySplit(1, 4, 405, 405, Visibility.Collapsed);
        }

        /// <summary>
        /// 5画面
        /// </summary>
        private void DisplaySplit_PANEL_5_Click(object sender, RoutedEventArgs e)
        {
            // A 3×3 grid holding five frames: two full-height columns and three small frames in
            // the right column.
            this.ChangeDisplaySplit(3, 3, 5, 5, Visibility.Collapsed);
        }

        /// <summary>
        /// 6画面
        /// </summary>
        private void DisplaySplit_PANEL_6_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(2, 3, 6, 6, Visibility.Collapsed);
        }

        /// <summary>
        /// 6画面（6A）
        /// </summary>
        private void DisplaySplit_PANEL_6A_Click(object sender, RoutedEventArgs e)
        {
            // Three rows by four columns, holding three tall frames and three small ones.
            this.ChangeDisplaySplit(3, 4, 603, 603, Visibility.Collapsed);
        }

        /// <summary>
        /// 7画面
        /// </summary>
        private void DisplaySplit_PANEL_7_Click(object sender, RoutedEventArgs e)
        {
            // A 4×4 grid holding seven frames: three 2×2 blocks and four small cells.
            this.ChangeDisplaySplit(4, 4, 7, 7, Visibility.Collapsed);
        }

        /// <summary>
        /// 7画面（7A）
        /// </summary>
        private void DisplaySplit_PANEL_7A_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(3, 3, 701, 701, Visibility.Collapsed);
        }

        /// <summary>
        /// 9画面
        /// </summary>
        private void DisplaySplit_PANEL_9_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(3, 3, 9, 9, Visibility.Collapsed);
        }

        /// <summary>
        /// 10画面
        /// </summary>
        private void DisplaySplit_PANEL_10_Click(object sender, RoutedEventArgs e)
        {
            // A 4×4 grid holding ten frames: two 2×2 blocks on top and eight small cells below.
            this.ChangeDisplaySplit(4, 4, 10, 10, Visibility.Collapsed);
        }

        /// <summary>
        /// 13画面
        /// </summary>
        private void DisplaySplit_PANEL_13_Click(object sender, RoutedEventArgs e)
        {
            // A 4×4 grid holding thirteen frames: one 2×2 block and twelve small cells.
            this.ChangeDisplaySplit(4, 4, 13, 13, Visibility.Collapsed);
        }

        /// <summary>
        /// 16画面
        /// </summary>
        private void DisplaySplit_PANEL_16_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(4, 4, 16, 16, Visibility.Collapsed);
        }

        /// <summary>
        /// 25画面
        /// </summary>
        private void DisplaySplit_PANEL_25_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(5, 5, 25, 25, Visibility.Collapsed);
        }

        /// <summary>
        /// 36画面
        /// </summary>
        private void DisplaySplit_PANEL_36_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(6, 6, 36, 36, Visibility.Collapsed);
        }

        /// <summary>
        /// 49画面
        /// </summary>
        private void DisplaySplit_PANEL_49_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(7, 7, 49, 49, Visibility.Collapsed);
        }

        /// <summary>
        /// 64画面
        /// </summary>
        private void DisplaySplit_PANEL_64_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeDisplaySplit(8, 8, 64, 64, Visibility.Collapsed);
        }

        /// <summary>
        /// マルチセンサー4画面＋ワイド
        /// </summary>
        private void DisplaySplit_PANEL_4M_Click(object sender, RoutedEventArgs e)
        {
            // A 2×3 grid holding four frames. While _screenCount is 406, OnDragEnterAndOver
            // refuses nodes that are not multi-sensor cameras.
            this.ChangeDisplaySplit(2, 3, 406, 406, Visibility.Visible);
        }

        /// <summary>
        /// レイアウト消去制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void LayoutDelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Only the frame stored in _selectedGrid is cleared. LayoutGrid_MouseRightButtonDown
            // sets that field only for frames that hold a camera. Clearing the Tag is what removes
            // the camera from the list that SetCameraGroupInfo saves.
            foreach (Grid grid in LayoutGrid.Children)
            {
                if (grid == _selectedGrid)
                {
                    Image cameraImageGrid = null;
                    Viewbox cameraImageText = null;
                    Border border = null;

                    GetGridItem(grid, out border, out cameraImageGrid, out cameraImageText);

                    // An empty frame only has its border reset. A filled one loses its camera and
                    // snapshot, its placeholder is hidden, and the preview is cleared.
                    if (cameraImageGrid.Tag != null)
                    {
                        cameraImageGrid.Tag = null;
                        cameraImageGrid.Source = null;
                        cameraImageText.Visibility = Visibility.Hidden;

                        // プレビューのイメージ消去
                        ClearPreview();
                    }
                    // The yellow highlight from the right-click goes back to the normal border
                    // colour.
                    border.BorderBrush = _baseBrush;
                    return;
                }
            }
        }

        #endregion

        #region #REGION#＜階層名称表示テキスト＞
        #region #REGION#＜カメラ機種表示テキスト＞

        /// <summary>
        /// 選択しているカメラ機種表示アイテム
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right-click selects the node under the pointer, so the context menu acts on it. A
            // right-click on empty space deselects, which makes new items go to root level.
            var item = TreeViewItemAssistant.GetTreeViewItemFromPoint(GroupTreeView, e.GetPosition(GroupTreeView));
            if (item != null)
            {
                item.IsSelected = true;
            }
            else
            {
                // 親ノードを含む全アイテムを非選択化
                var unselectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                // Clearing the single selected node clears the whole selection, because
                // GetSelectedItem returns that node from anywhere in the tree.
                if (unselectedItem != null)
                {
                    unselectedItem.IsSelected = false;
                }
            }

            // 行追加ボタン切り替え
            ContextAddButton.IsEnabled = NewFolderBtn.IsEnabled;
        }

        /// <summary>
        /// 選択しているカメラ機種表示アイテム
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing on a node selects it and hooks MouseMove, so moving with the button held
            // starts a drag in GroupTreeViewItem_MouseMove. The hook is removed on button up or
            // once the drag ends.
            var item = TreeViewItemAssistant.GetTreeViewItemFromPoint(GroupTreeView, e.GetPosition(GroupTreeView));
            if (item != null)
            {
                item.IsSelected = true;
                GroupTreeView.MouseMove += GroupTreeViewItem_MouseMove;
            }
            else
            {
                // 親ノードを含む全アイテムを非選択化
                var unselectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                if (unselectedItem != null)
                {
                    unselectedItem.IsSelected = false;
                }
                // Clicking empty space deselects and returns before ClearPreview, so the preview
                // is left as it was.
                return;
            }

            // Pressing on a node clears the preview pane.
            this.ClearPreview();
        }

        /// <summary>
        /// 選択しているカメラ機種表示アイテム
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // アイテム選択中の場合、ドラッグ処理を解除
            if (TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>) != null)
            {
                // Releasing the button over a selected node removes the drag hook, so a plain
                // click never starts a drag.
                GroupTreeView.MouseMove -= GroupTreeViewItem_MouseMove;
            }
        }

        /// <summary>
        /// カメラ階層アイテムのドラッグ処理
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeViewItem_MouseMove(object sender, MouseEventArgs e)
        {
            // sender is the TreeView that the MouseMove hook was added to.
            var treeView = sender as TreeView;

            var draggedItem = TreeViewItemAssistant.GetSelectedItem(treeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            if (draggedItem != null && draggedItem.IsSelected)
            {
                // While DoDragDrop runs, GroupTreeViewItem_DragEnterAndOver selects each node
                // under the pointer. Clearing this flag stops those passing selections from
                // reloading the layout in GroupTreeView_SelectedItemChanged.
                _isSelectedChangedUpdateImageFlg = false;

                // DoDragDrop blocks until the drop or cancel, then returns the effect chosen at
                // the drop.
                var finalDropEffect = DragDrop.DoDragDrop(treeView, draggedItem, DragDropEffects.All);

                _isSelectedChangedUpdateImageFlg = true;

                // ドロップ失敗の場合は、ドラッグ開始前の状態に戻す
                if (finalDropEffect == DragDropEffects.None)
                {
                    // With None (dropped outside, cancelled or refused), the dragged node is
                    // selected again, because hovering moved the selection elsewhere.
                    draggedItem.IsSelected = true;
                }

                this.Cursor = Cursors.Arrow;
                // The hook is removed so later mouse moves without a fresh press do not start
                // another drag. The MouseLeftButtonUp call posted next runs at Render priority
                // after the drop has finished.
                treeView.MouseMove -= GroupTreeViewItem_MouseMove;

                // ドラッグ完了処理をUIスレッドで実行
                treeView.Dispatcher.BeginInvoke(DispatcherPriority.Render, (ThreadStart)(() => GroupTreeView_PreviewMouseLeftButtonUp(null, null)));
            }
        }

        /// <summary>
        /// ビデオ階層アイテムのドラッグオーバー時に実行される処理
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeViewItem_DragEnterAndOver(object sender, DragEventArgs e)
        {
            // The effect decides both whether a drop is allowed and, through
            // GroupTreeView_PreviewGiveFeedback, which cursor shows: All means into a folder, Move
            // means beside a node or to root level, and None means refused.
            var dragDropEffects = DragDropEffects.None;
            if (e.Data.GetDataPresent(typeof(AsmTreeViewModel)))
            {
                var dragedItem = e.Data.GetData(typeof(AsmTreeViewModel)) as AsmTreeViewModel;

                if (dragedItem != null)
                {
                    var treeView = sender as TreeView;

                    // Only nodes of this tree are accepted. Device-tree nodes dragged here keep
                    // None.
                    if (TreeViewItemAssistant.Contains(dragedItem, treeView.ItemsSource as ObservableCollection<AsmTreeViewModel>))
                    {
                        var item = TreeViewItemAssistant.GetTreeViewItemFromPoint(GroupTreeView, e.GetPosition(GroupTreeView));
                        if (item != null)
                        {
                            // The hovered node is selected, because GroupTreeViewItem_Drop only
                            // moves a node onto a target that IsSelected.
                            item.IsSelected = true;

                            // CheckDropAllowsNode refuses the node itself, its own descendants, a
                            // folder dropped onto a group, and any result deeper than
                            // MAX_HIERARCHY.
                            if (this.CheckDropAllowsNode(item, dragedItem))
                            {
                                // Folder over folder: with the pointer in the top or bottom 20% of
                                // the row, the folder becomes a sibling; otherwise it becomes a
                                // child. For a 20-pixel row, Y below 4 or above 16 gives Move, and
                                // Y from 4 to 16 gives All.
                                if (item.GroupInfo == null && dragedItem.GroupInfo == null)
                                {
                                    // 上下端にかかる場合は同一階層への移動、中央にかかる場合は子要素としての移動
                                    if (item.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MIN > item.MousePoint.Y ||
                                        item.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MAX < item.MousePoint.Y)
                                    {
                                        dragDropEffects = DragDropEffects.Move;
                                    }
                                    else
                                    {
                                        dragDropEffects = DragDropEffects.All;
                                    }
                                }
                                else if (item.GroupInfo == null)
                                {
                                    // A group over a folder always goes inside it.
                                    dragDropEffects = DragDropEffects.All;
                                }
                                // 階層関係外に出す
                                else
                                {
                                    // Anything over a group is placed beside it on the group's
                                    // level.
                                    dragDropEffects = DragDropEffects.Move;
                                }
                            }
                        }
                        // ItemsSource外へのドラッグ・ドロップ処理
                        else if (treeView != null)
                        {
                            // Over empty space the selection is cleared, so Drop takes its
                            // no-target path and moves the node to root level.
                            var unselectedItem = TreeViewItemAssistant.GetSelectedItem(treeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                            if (unselectedItem != null)
                            {
                                unselectedItem.IsSelected = false;
                            }

                            dragDropEffects = DragDropEffects.Move;
                        }
                    }

                    // ドラック中はマウスの位置に応じてTreeViewをスクロールさせる
                    TreeViewItemAssistant.SetScrollOffset(e.GetPosition(GroupTreeView), GroupTreeView);
                }
            }

            // Marking the event handled makes the effect set here the one WPF uses. It stays None
            // whenever none of the branches above set it.
            e.Effects = dragDropEffects;
            e.Handled = true;
        }

        /// <summary>
        /// ビデオ階層アイテムのドロップ時に実行される処理
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeViewItem_Drop(object sender, DragEventArgs e)
        {
            // The dragged node comes from the drag data. A drop that is not an AsmTreeViewModel
            // does nothing.
            var draggedItem = e.Data.GetData(typeof(AsmTreeViewModel)) as AsmTreeViewModel;
            if (draggedItem != null)
            {
                var droppedItem = TreeViewItemAssistant.GetTreeViewItemFromPoint(GroupTreeView, e.GetPosition(GroupTreeView));
                if (droppedItem != null)
                {
                    // siblingParent and siblings are the level that receives the node when it goes
                    // into a folder's centre or next to a group. The case of a folder dropped on a
                    // folder's edge is worked out later.
                    AsmTreeViewModel siblingParent = null;
                    ObservableCollection<AsmTreeViewModel> siblings = null;

                    // どちらもグループ情報を保有していない場合
                    if (droppedItem.GroupInfo == null && draggedItem.GroupInfo == null)
                    {
                        siblingParent = droppedItem;
                        siblings = droppedItem.Items;
                    }
                    // ドロップ先がグループ情報を保有していない場合
                    else if (droppedItem.GroupInfo == null)
                    {
                        siblingParent = droppedItem;
                        siblings = droppedItem.Items;
                    }
                    else
                    {
                        // Onto a group, the receiving level is that group's parent's Items, or the
                        // root collection when it has no parent.
                        siblingParent = droppedItem.Parent != null ? droppedItem.Parent : null;
                        siblings = droppedItem.Parent != null ? droppedItem.Parent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                    }

                    // フォルダのドラッグであれば、ドロップ先の階層で重複しない名称に変更
                    if (draggedItem.GroupInfo == null)
                    {
                        // A moved folder is renamed if another folder on the receiving level
                        // already has its name. A folder dropped at a folder's edge joins that
                        // folder's level, so its name is checked there rather than inside the
                        // target.
                        var nameSiblings = siblings;
                        if (droppedItem.GroupInfo == null &&
                            (droppedItem.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MIN > droppedItem.MousePoint.Y ||
                             droppedItem.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MAX < droppedItem.MousePoint.Y))
                        {
                            nameSiblings = droppedItem.Parent != null ? droppedItem.Parent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                        }

                        // GetNewFolderName keeps the title or appends " (n)" so that it is unique
                        // among the folders of that level.
                        draggedItem.Title = this.GetNewFolderName(draggedItem, nameSiblings);
                    }

                    // ドロップ先が選択状態の場合
                    if (droppedItem.IsSelected)
                    {
                        // どちらもグループ情報を保有していない場合
                        if (droppedItem.GroupInfo == null && draggedItem.GroupInfo == null)
                        {
                            // The dragged node is first removed from its current level, either its
                            // parent's Items or the root collection.
                            var dragParent = draggedItem.Parent;
                            var groups = dragParent != null ? dragParent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                            if (groups != null)
                            {
                                groups.Remove(draggedItem);
                            }

                            // 上下端にドロップした場合は、ドロップ先と同じ階層に並べる
                            if (droppedItem.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MIN > droppedItem.MousePoint.Y ||
                                droppedItem.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MAX < droppedItem.MousePoint.Y)
                            {
                                // Edge drop: the node is inserted beside the target on the
                                // target's level. The target's index is found by matching titles.
                                // The top edge inserts at that index, before the target, and the
                                // bottom edge at index + 1, after it; the first title match
                                // decides.
                                var newParent = droppedItem.Parent != null ? droppedItem.Parent : null;
                                var siblings2 = droppedItem.Parent != null ? droppedItem.Parent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;

                                for (int i = 0; i < siblings2.Count; i++)
                                {
                                    if (siblings2[i].Title == droppedItem.Title)
                                    {
                                        draggedItem.Parent = newParent;
                                        draggedItem.FontSize = droppedItem.FontSize;
                                        draggedItem.FontWeight = droppedItem.FontWeight;
                                        int order = droppedItem.ItemSize.Height * ITEM_AREA_RANGE_HEIGHT_MIN > droppedItem.MousePoint.Y ? i : i + 1;
                                        siblings2.Insert(order, draggedItem);
                                        draggedItem.IsSelected = true;
                                        return;
                                    }
                                }

                                // If no sibling has the target's title, nothing is inserted and
                                // the handler returns.
                                return;
                            }

                            // 中央にドロップした場合は、ドロップ先の子要素とする
                            draggedItem.FontSize = this.FONT_SIZE_S;
                            // Centre drop: the folder becomes a child with the small normal font
                            // and is placed after the target's last child folder, so folders stay
                            // ahead of groups.
                            draggedItem.FontWeight = FontWeights.Normal;

                            draggedItem.Parent = siblingParent;

                            siblings.Insert(this.GetLastFolderNodeIndex(siblings) + 1, draggedItem);
                            draggedItem.IsSelected = true;
                        }
                        else
                        {
                            // ドロップ先がフォルダの場合
                            if (droppedItem.GroupInfo == null)
                            {
                                // Onto a folder, a dragged group is removed from its level,
                                // appended at the end of the folder, and the folder is expanded to
                                // show it.
                                var dragParent = draggedItem.Parent;
                                var collectio = dragParent != null ? dragParent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                                if (collectio != null)
                                {
                                    collectio.Remove(draggedItem);
                                }

                                draggedItem.FontSize = this.FONT_SIZE_S;
                                draggedItem.FontWeight = FontWeights.Normal;

                                draggedItem.Parent = siblingParent;

                                siblings.Add(draggedItem);
                                droppedItem.IsExpanded = true;
                                draggedItem.IsSelected = true;
                                return;
                            }

                            // ドロップ先がグループの場合
                            int insertIndex = (droppedItem.Parent != null ? droppedItem.Parent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>).IndexOf(droppedItem);
                            // Onto a group: the target's index in its level is read before the
                            // dragged node is removed. The node then takes the target's font and
                            // is inserted at that index on the target's level.
                            draggedItem.FontSize = droppedItem.FontSize;
                            draggedItem.FontWeight = droppedItem.FontWeight;

                            ObservableCollection<AsmTreeViewModel> collection = draggedItem.Parent != null ? draggedItem.Parent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                            if (collection != null)
                            {
                                collection.Remove(draggedItem);
                            }

                            draggedItem.Parent = siblingParent;

                            siblings.Insert(insertIndex, draggedItem);
                            draggedItem.IsSelected = true;
                        }
                    }
                }
                else
                {
                    // With no node under the pointer, the drop acts only when nothing is selected,
                    // which DragEnterAndOver ensured when hovering over empty space.
                    var treeView = sender as TreeView;
                    if (treeView != null && TreeViewItemAssistant.GetSelectedItem(treeView.ItemsSource as ObservableCollection<AsmTreeViewModel>) == null)
                    {
                        // フォルダを最上位階層へ移動する場合は、移動先の階層で被らない名称に変更し、フォルダの末尾に配置する
                        if (draggedItem.GroupInfo == null)
                        {
                            // A folder moved to root is renamed against the root folders, placed
                            // after the last root folder, and given the root's medium bold font.
                            draggedItem.Title = this.GetNewFolderName(draggedItem, GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

                            var folderParent = draggedItem.Parent;
                            var folderCollection = folderParent != null ? folderParent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                            if (folderCollection != null)
                            {
                                folderCollection.Remove(draggedItem);
                            }

                            draggedItem.Parent = null;
                            (GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>)?.Insert(this.GetLastFolderNodeIndex(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>) + 1, draggedItem);
                            draggedItem.FontSize = this.FONT_SIZE_M;
                            draggedItem.FontWeight = FontWeights.Bold;

                            draggedItem.IsSelected = true;
                            return;
                        }

                        // A group moved to root is appended at the end of the root collection with
                        // the root font.
                        var dragParent = draggedItem.Parent;
                        var collection = dragParent != null ? dragParent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                        if (collection != null)
                        {
                            collection.Remove(draggedItem);
                        }

                        draggedItem.Parent = null;
                        (GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>)?.Add(draggedItem);
                        draggedItem.FontSize = this.FONT_SIZE_M;
                        draggedItem.FontWeight = FontWeights.Bold;

                        draggedItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// ドラッグアンドドロップ時の制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeView_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // For All, which means dropping into a folder, the cursor comes from the
            // DataBinding.cur resource. Other effects keep the default cursors, because the event
            // is left unhandled.
            if (e.Effects == DragDropEffects.All)
            {
                using (var stream = Application.GetResourceStream(new Uri("/asm300ope;component/Resources/DataBinding.cur", UriKind.RelativeOrAbsolute)).Stream)
                {
                    // マウスのカーソルを「DataBinding.cur」にする
                    Mouse.SetCursor(new Cursor(stream, true));
                }

                e.UseDefaultCursors = false;
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// 選択中の階層
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void GroupTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Skipped while a drag runs (the flag is cleared then) and during new-item mode, so
            // the edit area is only refilled when a selection is made on purpose.
            if (_isSelectedChangedUpdateImageFlg && !_newItemEditFlg)
            {
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

                // 選択アイテム存在
                if (selectedItem != null)
                {
                    // フォルダ追加可能であれば、ボタン活性
                    if (this.IsAddFolder(selectedItem))
                    {
                        // New Folder and the context add entry follow IsAddFolder. They are
                        // disabled once 1000 folders exist or when the selected node is at level
                        // 10 or deeper.
                        NewFolderBtn.IsEnabled = true;
                        this.ContextAddButton.IsEnabled = true;
                    }
                    else
                    {
                        NewFolderBtn.IsEnabled = false;
                        this.ContextAddButton.IsEnabled = false;
                    }

                    // 入力項目を活性
                    textItemName.IsEnabled = true;
                    textItemDetail.IsEnabled = true;
                    // Delete is enabled for administrators only, and the user record is read from
                    // the database on every selection.
                    UserDataModel userData = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
                    if (userData.AdminFlag == 0)
                    {
                        DeleteBtn.IsEnabled = false;
                    }
                    else
                    {
                        DeleteBtn.IsEnabled = true;
                    }
                    CancelBtn.IsEnabled = true;

                    // A non-null GroupInfo means a group with a stored layout. Folders go to
                    // InitializeSelectedItemChanged further down.
                    CameraGroupModel group = selectedItem.GroupInfo;

                    // データベースの登録情報表示
                    if (group != null)
                    {
                        // 複数変更中抑制
                        if (!this._procFlg)
                        {
                            return;
                        }

                        // _procFlg is cleared while the layout is rebuilt and set again at the
                        // end. A selection change nested inside that time returns at the check
                        // above without doing anything.
                        this._procFlg = false;

                        // カメラ機種選択
                        CamRbtn.IsEnabled = true;
                        CamRbtn.IsChecked = true;

                        // フォルダ選択
                        FolderRbtn.IsEnabled = true;

                        // カメラ機種ツリー表示
                        if (!this._dispDeviceTree)
                        {
                            // The camera-model tree is loaded only when it is not already showing,
                            // so moving between groups does not reload it.
                            this.SetDeviceTree();
                        }

                        // 名称表示
                        textItemName.Text = selectedItem.Title;

                        // 詳細表示
                        textItemDetail.Text = selectedItem.TitleDetail;

                        // レイアウト表示
                        this._screenCount = group.ScreenCount;

                        // レイアウト選択
                        LayoutToolBar.IsEnabled = true;
                        LayoutIconnStatus(true);
                        // SetLayout calls the button handler for the stored screen count.
                        // ChangeDisplaySplit then rebuilds the frames and sets _screenCount again.
                        // A count SetLayout does not know falls back to 2×2.
                        this.SetLayout(this._screenCount);

                        UIElementCollection layoutControls = LayoutGrid.Children;

                        // カメラリスト取得
                        Collection<CameraGroupDataModel> camMap = group.CameraGroupData;

                        // グリッド情報に画像とカメラ情報設定
                        if (group.CameraGroupData != null)
                        {
                            // camList maps camera IDs to frames, and the background loader uses it
                            // to know where each snapshot goes.
                            Dictionary<int, Grid> camList = new Dictionary<int, Grid>();

                            foreach (Grid control in layoutControls)
                            {
                                // Frames are matched to stored entries by position: entry.AreaNo
                                // is 1-based and the child index is 0-based, so AreaNo 3 lands in
                                // the third frame CreateImage created. Entries whose area number
                                // has no frame in this layout are not shown.
                                int currentCameraAreaNo = LayoutGrid.Children.IndexOf(control);
                                foreach (CameraGroupDataModel entry in camMap)
                                {
                                    if (currentCameraAreaNo == entry.AreaNo - 1)
                                    {
                                        Image cameraImageGrid = null;
                                        Viewbox cameraImageText = null;
                                        Border border = null;

                                        this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                                        // Each frame gets a fresh node rebuilt from the stored
                                        // entry. Its Tag is what SetCameraGroupInfo reads back on
                                        // Apply.
                                        var cameraInfo = new AsmTreeViewModel
                                        {
                                            Icon = ResourceAssistant.GetCameraIcon(entry.PanTiltType),
                                            IconSelected = ResourceAssistant.GetCameraSelectedIcon(entry.PanTiltType),
                                            IconExpanded = ResourceAssistant.GetCameraIcon(entry.PanTiltType),
                                            IconSelectionExpanded = ResourceAssistant.GetCameraSelectedIcon(entry.PanTiltType),
                                            Title = entry.CameraName,
                                            EquipmentID = entry.EquipmentId,
                                            CameraID = entry.CameraId
                                        };

                                        cameraImageGrid.Tag = cameraInfo;
                                        // An entry with CameraId 0 is placed in its frame but has
                                        // no snapshot to fetch.
                                        if (entry.CameraId != 0)
                                        {
                                            camList.Add(entry.CameraId, control);
                                        }
                                    }
                                }
                            }

                            // 画像設定
                            if (this._thread != null)
                            {
                                // A loader thread from an earlier selection is aborted and dropped
                                // before a new one starts. The new thread fetches each camera's
                                // snapshot in turn through GroupListImageSet.
                                this._thread.Abort();
                                this._thread = null;
                            }
                            ThreadStart ts = new ThreadStart(
                                () =>
                                {
                                    foreach (var camId in camList.Keys)
                                    {
                                        this.GroupListImageSet(camId, camList);
                                    }
                                });
                            this._thread = new Thread(ts);
                            this._thread.Start();
                        }

                        // The group's sequence number is kept so that SetCameraGroupInfo sends it
                        // with an update.
                        this._groupInfo.CameraGroupSeq = group.GroupSeq;

                        this._procFlg = true;
                    }
                    else
                    {
                        // For a folder, the name and detail are shown, and the device tree and
                        // layout are cleared and disabled.
                        this.InitializeSelectedItemChanged(selectedItem.Title, selectedItem.TitleDetail);
                    }
                }
                else
                {
                    // 階層表示ツリー
                    if (GroupTreeView.ItemsSource != null)
                    {
                        // With nothing selected, new folders go to root level, so only the total
                        // folder limit decides whether adding is allowed.
                        int folderCountSelI = this.GetHierarchyNodeCount(GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>);
                        if (folderCountSelI >= MAX_FOLDER_NUM)
                        {
                            NewFolderBtn.IsEnabled = false;
                            this.ContextAddButton.IsEnabled = false;
                        }
                        else
                        {
                            NewFolderBtn.IsEnabled = true;
                            this.ContextAddButton.IsEnabled = true;
                        }
                    }

                    // 削除を非活性
                    DeleteBtn.IsEnabled = false;

                    // 画像・名称を消去、初期表示に
                    textItemName.IsEnabled = false;
                    textItemDetail.IsEnabled = false;
                    // Clears the name and detail and the whole layout area.
                    this.InitializeSelectedItemChanged(null, null);
                }
            }
        }

        /// <summary>
        /// カメラ機種・フォルダ表示セレクター
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void DeviceTreeViewItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // sender is treated as the pressed node's AsmTreeViewModel, not as a control.
            // DoDragDrop blocks until the drag ends, and only then is the node selected and
            // previewed.
            var draggedItem = sender as AsmTreeViewModel;
            DragDrop.DoDragDrop(DeviceTreeView, draggedItem, DragDropEffects.Move);
            draggedItem.IsSelected = true;

            // A preview is shown only for a node that has both a camera ID and an equipment ID;
            // folders and model groups clear it.
            textCameraName.Text = string.Empty;
            if (draggedItem.CameraID != 0 && draggedItem.EquipmentID != 0)
            {
                CameraModel cameraInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(draggedItem.CameraID, ref cameraInfo);

                EquipmentModel equipInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(draggedItem.EquipmentID, ref equipInfo);

                // The label format depends on the values read from the database: EquipmentType 0
                // or 2 shows the equipment name before the camera name; otherwise FourStreamMode 1
                // shows the stream channel name before it, and any other value shows the camera
                // name alone.
                if (equipInfo.EquipmentType == 0 || equipInfo.EquipmentType == 2)
                {
                    textCameraName.Text = SettingResource.GROUP_SETTING_PART_0010 + " : " + equipInfo.EquipmentName + "－" + cameraInfo.CameraName;
                }
                else
                {
                    if (cameraInfo.FourStreamMode == 1)
                    {
                        textCameraName.Text = SettingResource.GROUP_SETTING_PART_0010 + " : " + cameraInfo.FourStreamChName + "－" + cameraInfo.CameraName;
                    }
                    else
                    {
                        textCameraName.Text = SettingResource.GROUP_SETTING_PART_0010 + " : " + cameraInfo.CameraName;
                    }
                }

                // cameraImageGrid here is the preview pane's Image. LastDrawPreviewControl and
                // LastDrawPreviewCamera record this request, so PreviewImageSet draws only if it
                // is still the latest one when its fetch completes.
                cameraImageGrid.Tag = draggedItem;
                LastDrawPreviewControl = ControlId.DeviceTree;
                LastDrawPreviewCamera = draggedItem.CameraID;

                this.PreviewImageSet(draggedItem.CameraID, ControlId.DeviceTree, cameraImageGrid);
            }
            else
            {
                // イメージ消去
                cameraImageGrid.Tag = null;
                // A node without IDs clears the preview image and hides the no-camera text.
                cameraImageGrid.Source = null;
                NoCameraText.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// フォルダ表示、カメラ機種表示階層アイテムのMouseLeftButtonUp時に実行される処理
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void DeviceTreeViewItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion
        #region #REGION#＜ディスプレイフレーム表示処理＞

        /// <summary>
        /// レイアウト領域選択制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void LayoutGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left click on a frame makes it _selectedGrid and resets every frame's border to
            // the normal colour.
            var grid = sender as Grid;
            this._selectedGrid = grid;

            foreach (Grid control in LayoutGrid.Children)
            {
                Image cameraImageGrid = null;
                Viewbox cameraImageText = null;
                Border border = null;

                this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                border.BorderBrush = this._baseBrush;
            }

            // camera and cameraText belong to the clicked frame, while cameraImageGrid is the
            // preview pane's Image field.
            Image camera = null;
            Viewbox cameraText = null;
            Border borderArea = null;

            this.GetGridItem(grid, out borderArea, out camera, out cameraText);

            //カメラ名称領域へ「カメラ情報がありません」を非表示化
            NoCameraText.Visibility = Visibility.Collapsed;

            // カメラ情報がある場合は、カメラ情報プレビュー。カメラ情報がない場合はプレビュー消去
            if (camera.Tag != null)
            {
                AsmTreeViewModel draggedItem = (AsmTreeViewModel)camera.Tag;

                GroupSettingInfoModel cameraInfo = new GroupSettingInfoModel();
                // The frame's already-loaded snapshot is copied to the preview instead of being
                // fetched again. Setting LastDrawPreviewControl to PreviewGrid stops a device-tree
                // preview fetch that is still running from overwriting it.
                LastDrawPreviewControl = ControlId.PreviewGrid;
                cameraImageGrid.Tag = (AsmTreeViewModel)camera.Tag;
                cameraImageGrid.Source = camera.Source;
                NoCameraText.Visibility = cameraText.Visibility;
                cameraInfo.CameraId = draggedItem.CameraID;

                // カメラ変数の初期化
                CameraModel cameraData = null;

                // データベースからカメラ情報取得
                if (cameraInfo.CameraId != 0)
                {
                    // Only the name label needs the database: the camera record, then its
                    // equipment record, formatted the same way as in
                    // DeviceTreeViewItem_MouseLeftButtonDown.
                    ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraInfo.CameraId, ref cameraData);

                    EquipmentModel equipInfo = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(cameraData.EquipmentId, ref equipInfo);

                    if (equipInfo.EquipmentType == 0 || equipInfo.EquipmentType == 2)
                    {
                        textCameraName.Text = SettingResource.GROUP_SETTING_PART_0010 + " : " + equipInfo.EquipmentName + "－" + cameraData.CameraName;
                    }
                    else
                    {
                        if (cameraData.FourStreamMode == 1)
                        {
                            textCameraName.Text = SettingResource.GROUP_SETTING_PART_0010 + " : " + cameraData.FourStreamChName + "－" + cameraData.CameraName;
                        }
                        else
                        {
                            textCameraName.Text = SettingResource.GROUP_SETTING_PART_0010 + " : " + cameraData.CameraName;
                        }
                    }
                }
            }
            else
            {
                // カメラ情報がない場合はプレビュー消去
                this.ClearPreview();
            }
        }

        /// <summary>
        /// レイアウト領域選択制御
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void LayoutGrid_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right-click resets all borders and highlights this frame in yellow. An empty frame
            // disables the context delete entry and leaves _selectedGrid as it was. A frame
            // holding a camera becomes _selectedGrid, which enables delete.
            var grid = sender as Grid;

            Image size = null;
            Viewbox message = null;
            Border frame = null;

            this.GetGridItem(grid, out frame, out size, out message);

            foreach (Grid control in LayoutGrid.Children)
            {
                Image cameraImageGrid = null;
                Viewbox cameraImageText = null;
                Border border = null;

                this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                border.BorderBrush = this._baseBrush;
            }

            // 対象枠にカメラ情報が無い場合
            if (size.Tag == null)
            {
                ContextDeleteButton.IsEnabled = false;
                frame.BorderBrush = this._yellowBrush;
                return;
            }

            this._selectedGrid = grid;
            ContextDeleteButton.IsEnabled = true;
            frame.BorderBrush = this._yellowBrush;
        }

        /// <summary>
        /// ディスプレイレイアウトドラッグアンドドロップ
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void OnDragEnterAndOver(object sender, DragEventArgs e)
        {
            // Frames accept only nodes from the device tree, so group-tree nodes get None.
            if (e.Data.GetDataPresent(typeof(AsmTreeViewModel)))
            {
                var draggedItem = e.Data.GetData(typeof(AsmTreeViewModel)) as AsmTreeViewModel;
                if (!TreeViewItemAssistant.Contains(draggedItem, DeviceTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>))
                {
                    e.Effects = DragDropEffects.None;
                }
                else if (e.Effects != e.AllowedEffects)
                {
                    // When the proposed effects differ from the allowed ones, the handler returns
                    // without changing them or marking the event handled.
                    return;
                }

                // マルチセンサー＋ワイド表示の場合、マルチセンサーカメラ以外はドロップ不可
                if (this._screenCount == 406 && !draggedItem.CatalogName.Contains("MULTISENSOR_CAMERA"))
                {
                    // In layout 406, only nodes whose CatalogName contains "MULTISENSOR_CAMERA"
                    // may be dropped.
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        /// <summary>
        /// レイアウト領域にドロップ
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void OnDrop(object sender, DragEventArgs e)
        {
            // There are three cases, decided by the dragged node: a leaf with no children, a
            // folder with children and both IDs 0, or a device with children and IDs set.
            var draggedItem = e.Data.GetData(typeof(AsmTreeViewModel)) as AsmTreeViewModel;

            var items = draggedItem.Items;
            int dragitemCount = items.Count;

            // ドロップしたものが「カメラ素材（末端）」の場合
            if (dragitemCount.Equals(0))
            {
                // 機器IDかカメラIDを保有していない場合は処理なし
                if (draggedItem.EquipmentID == 0 && draggedItem.CameraID == 0)
                {
                    // A leaf with neither an equipment ID nor a camera ID is ignored.
                    return;
                }

                // 同一カメラを登録している場合は登録済みのものを削除する
                foreach (Grid control in LayoutGrid.Children)
                {
                    // A camera may sit in only one frame, so the first frame holding the same
                    // equipment and camera IDs is emptied before the target frame takes it.
                    Image cameraImageGrid = null;
                    Viewbox cameraImageText = null;
                    Border border = null;

                    this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                    if (cameraImageGrid.Tag != null)
                    {
                        var frameCamItem = (AsmTreeViewModel)cameraImageGrid.Tag;

                        if (frameCamItem.EquipmentID == draggedItem.EquipmentID && frameCamItem.CameraID == draggedItem.CameraID)
                        {
                            cameraImageGrid.Tag = null;
                            cameraImageGrid.Source = null;
                            cameraImageText.Visibility = Visibility.Hidden;
                            break;
                        }
                    }
                }

                // ドロップした枠にカメラ情報を設定
                Image camera = null;
                Viewbox cameraText = null;
                Border frame = null;

                // Any camera already in the target frame is replaced. Source is cleared until
                // ImageSet fills it.
                this.GetGridItem(sender as Grid, out frame, out camera, out cameraText);

                camera.Tag = draggedItem;
                camera.Source = null;
                cameraText.Visibility = Visibility.Hidden;

                // 画像描画対象の枠を登録
                Dictionary<int, Grid> camList = new Dictionary<int, Grid>();
                // camList holds at most this one entry, and a node with CameraID 0 gets no
                // snapshot.
                if (draggedItem.CameraID != 0)
                {
                    camList.Add(draggedItem.CameraID, sender as Grid);
                }

                // 画像設定
                if ((camList != null) && camList.Keys.Any())
                {
                    foreach (var item in camList.Keys)
                    {
                        this.ImageSet(item, camList);
                    }
                }
            }
            else
            {
                // ドロップしたものがフォルダの場合は、配下のカメラを再帰的に登録
                if (draggedItem.EquipmentID == 0 && draggedItem.CameraID == 0)
                {
                    // ディスプレイ枠状態リセット
                    foreach (Grid control in LayoutGrid.Children)
                    {
                        // Folder drop: every frame is emptied, then SetCameraInfo fills free
                        // frames with each camera found under the folder, depth first. Cameras
                        // beyond the number of frames are not placed.
                        Image cameraImageGrid = null;
                        Viewbox cameraImageText = null;
                        Border border = null;

                        this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                        // カメラ情報登録有の場合は消去
                        if (cameraImageGrid.Tag != null)
                        {
                            cameraImageGrid.Tag = null;
                            cameraImageGrid.Source = null;
                            cameraImageText.Visibility = Visibility.Hidden;
                        }
                    }

                    foreach (var item in items)
                    {
                        this.SetCameraInfo(item);
                    }
                }
                else
                {
                    // ディスプレイ枠状態リセット
                    UIElementCollection layoutControls = LayoutGrid.Children;
                    // Device with children: every frame is emptied, then each child takes the next
                    // empty frame. layoutCount ends the loop once there are more children than
                    // frames: with 4 frames and 6 children, children 1 to 4 are placed and the
                    // fifth ends the loop.
                    Dictionary<int, Grid> camList = new Dictionary<int, Grid>();
                    foreach (Grid control in LayoutGrid.Children)
                    {
                        Image cameraImageGrid = null;
                        Viewbox cameraImageText = null;
                        Border border = null;

                        this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                        // カメラ情報登録有の場合は消去
                        if (cameraImageGrid.Tag != null)
                        {
                            cameraImageGrid.Tag = null;
                            cameraImageGrid.Source = null;
                            cameraImageText.Visibility = Visibility.Hidden;
                        }
                    }

                    int layoutCount = 1;
                    var layoutCamerasCount = layoutControls.Count;
                    foreach (var item in items)
                    {
                        if (layoutCount > layoutCamerasCount)
                        {
                            break;
                        }

                        foreach (Grid control in layoutControls)
                        {
                            Image cameraImageGrid = null;
                            Viewbox cameraImageText = null;
                            Border border = null;

                            this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                            if (cameraImageGrid.Tag == null)
                            {
                                // A child with CameraID 0 still takes a frame but is not added to
                                // camList, so no snapshot is fetched for it.
                                cameraImageGrid.Tag = item;

                                // カメラ情報が無であれば、画像描画対象としない
                                if (item.CameraID == 0)
                                {
                                    break;
                                }
                                camList.Add(item.CameraID, control);
                                break;
                            }
                        }

                        layoutCount++;
                    }

                    if ((camList != null) && 0 < camList.Keys.Count)
                    {
                        foreach (var item in camList.Keys)
                        {
                            this.ImageSet(item, camList);
                        }
                    }
                }
            }

            // Any drop re-enables Apply for administrators.
            this.ApplyBtn.IsEnabled = this.UpdateButtonCheck();
        }

        #endregion

        /// <summary>
        /// 名称取消文字列変更、反映ボタン活性処理
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void textGroupName_TextChanged(object sender, RoutedEventArgs e)
        {
            // Apply stays off for a new, unstored node while its name equals the default group or
            // folder name, so the default name cannot be saved by pressing Apply straight away. In
            // every other case it follows the administrator check. With nothing selected, the
            // button is left as it was.
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

            if (selectedItem != null)
            {
                // 登録済みでない場合、規定の「グループ」か「フォルダ」の名称だったらボタン非活性化のまま
                if (selectedItem.RegistFlg == 0)
                {
                    if (selectedItem.GroupInfo == null && textItemName.Text == this.DEFAULT_FOLDER_NAME)
                    {
                        ApplyBtn.IsEnabled = false;
                        return;
                    }

                    if (selectedItem.GroupInfo != null && textItemName.Text == this.DEFAULT_GROUP_NAME)
                    {
                        ApplyBtn.IsEnabled = false;
                        return;
                    }

                    ApplyBtn.IsEnabled = this.UpdateButtonCheck();
                    return;
                }

                ApplyBtn.IsEnabled = this.UpdateButtonCheck();
                return;
            }
        }

        #region #REGION#＜ソートボタン＞

        /// <summary>
        /// フォルダ階層内ソートボタン処理
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void SortBtn_Click(object sender, RoutedEventArgs e)
        {
            // Sorts one level only: the root when nothing is selected, the selected folder's
            // children, or the level holding the selected group. Sort returns a new collection,
            // which replaces the old one on the tree or on the node.
            ObservableCollection<AsmTreeViewModel> destination = null;
            ObservableCollection<AsmTreeViewModel> collection = new ObservableCollection<AsmTreeViewModel>();

            // 選択中のノード取得
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
            // 選択アイテムなし
            if (selectedItem == null)
            {
                destination = GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
                // After InitDisplay _isOrderBy is false, so the first click passes true and sorts
                // ascending. The flag then flips, so the next click sorts descending.
                collection = this.Sort(false, !this._isOrderBy, destination);

                GroupTreeView.ItemsSource = collection;
            }
            else if (selectedItem.GroupInfo == null)
            {
                destination = selectedItem.Items;
                selectedItem.IsExpanded = true;
                collection = this.Sort(false, !this._isOrderBy, destination);

                selectedItem.Items = collection;
            }
            else
            {
                var selectedParent = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>).Parent;
                destination = (selectedParent != null) ? selectedParent.Items : GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;

                // When a group is selected, it and its parent are deselected before the collection
                // they live in is replaced.
                selectedItem.IsSelected = false;
                if (selectedParent != null)
                {
                    selectedParent.IsSelected = false;
                }

                collection = this.Sort(false, !this._isOrderBy, destination);

                if (selectedParent != null)
                {
                    selectedParent.Items = collection;
                }
                else
                {
                    GroupTreeView.ItemsSource = collection;
                }
            }

            // 押下でソートアイコンを切替・ソート昇降切替・ツールチップ切替
            if (this._isOrderBy)
            {
                // The icon and tooltip announce the order that the next click will use.
                this._isOrderBy = false;
                this.SortBtn.Content = new PackIconMaterial() { Kind = (PackIconMaterialKind)117 };
                this.SortBtn.ToolTip = SettingResource.ASCENDING_ORDER_TOOLTIP;
            }
            else
            {
                this._isOrderBy = true;
                this.SortBtn.Content = new PackIconMaterial() { Kind = (PackIconMaterialKind)162 };
                this.SortBtn.ToolTip = SettingResource.DESCENDING_ORDER_TOOLTIP;
            }

            // 反映可能に
            this.CancelBtn.IsEnabled = true;
            // Sorting is in memory only. Apply saves the new order through the hierarchy, and
            // Cancel reloads the old one.
            this.ApplyBtn.IsEnabled = this.UpdateButtonCheck();
        }

        /// <summary>
        /// 全ノード昇順降順一括ソート
        /// </summary>
        /// <param name="sender">イベント通知オブジェクト</param>
        /// <param name="e">イベント情報</param>
        private void AllSortButton_Click(object sender, RoutedEventArgs e)
        {
            // Handles the context menu items. The item named "ContextAscendingButton" sorts
            // ascending, and any other sender that is a MenuItem sorts descending.
            MenuItem sortBtn = sender as MenuItem;
            if (sortBtn != null)
            {
                // ソート昇降切替
                bool isOrderBy = true;
                if (sortBtn.Name == "ContextAscendingButton")
                {
                    isOrderBy = true;
                }
                else
                {
                    isOrderBy = false;
                }
                // 選択中のノード取得
                var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                // 選択解除
                if (selectedItem != null)
                {
                    // The selection and its parent are cleared before the whole tree is replaced.
                    if (selectedItem.Parent != null)
                    {
                        selectedItem.Parent.IsSelected = false;
                    }
                    // Sort with allSort true sorts every folder's children first, depth first,
                    // then the root, and the new root collection becomes ItemsSource.
                    selectedItem.IsSelected = false;
                }

                // 階層表示ツリー
                GroupTreeView.ItemsSource = this.Sort(true, isOrderBy, GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);
                // 反映可能に
                this.CancelBtn.IsEnabled = true;
                this.ApplyBtn.IsEnabled = this.UpdateButtonCheck();
            }
        }
        #endregion

        /// <summary>
        /// 画面情報の初期化処理
        /// </summary>
        private void InitializeSetting()
        {
            // The folder-name limit is 16, or 64 with the ASE202 option, the same rule that Apply,
            // Delete and Cancel use when reloading.
            int maxLength = 0;

            // 品種特定するライセンスでない場合
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202))
            {
                maxLength = MAX_FOLDER_NAME_LENGTH;
            }
            else
            {
                maxLength = 64;
            }

            GroupTreeView.ItemsSource = null;
            // Root nodes get the medium bold font, and deeper nodes keep FONT_SIZE_S from the
            // loader.
            GroupTreeView.ItemsSource = TreeViewItemAssistant.GetGroupTreeViewItems(maxLength, FONT_SIZE_S, null, true);
            foreach (AsmTreeViewModel groupInfo in GroupTreeView.ItemsSource)
            {
                groupInfo.FontSize = FONT_SIZE_M;
                groupInfo.FontWeight = FontWeights.Bold;
            }

            // グループツリーにドラッグアンドドロップ設定
            GroupTreeView.AllowDrop = true;
            // Enter and over use the tunnelling Preview events, feedback uses the Preview event
            // too, and Drop uses the bubbling event. GroupTreeViewItem_DragEnterAndOver marks the
            // events it receives handled.
            GroupTreeView.PreviewDragEnter += this.GroupTreeViewItem_DragEnterAndOver;
            GroupTreeView.PreviewDragOver += this.GroupTreeViewItem_DragEnterAndOver;
            GroupTreeView.PreviewGiveFeedback += this.GroupTreeView_PreviewGiveFeedback;
            GroupTreeView.Drop += this.GroupTreeViewItem_Drop;

            // Puts every button and field into the idle state and shows the group and folder
            // counts.
            this.InitDisplay();
        }

        #region #REGION#＜仕様処理用記述＞

        /// <summary>
        /// 選択項目変更時の画面初期化
        /// </summary>
        /// <param name="name">階層名称</param>
        /// <param name="detail">項目詳細</param>
        private void InitializeSelectedItemChanged(string name, string detail)
        {
            // 画像・名称を消去、初期表示に
            textItemName.Text = name;
            // Clears the device tree and the layout. _dispDeviceTree is reset so that the next
            // group selection reloads the camera-model tree.
            textItemDetail.Text = detail;

            CamRbtn.IsEnabled = false;
            CamRbtn.IsChecked = false;
            FolderRbtn.IsEnabled = false;
            FolderRbtn.IsChecked = false;
            textCamFolFilter.IsEnabled = false;
            textCamFolFilter.Text = null;
            DeviceTreeView.ItemsSource = null;
            this._dispDeviceTree = false;

            LayoutToolBar.IsEnabled = false;
            LayoutIconnStatus(false);

            LayoutGrid.Children.Clear();
            LayoutGrid.RowDefinitions.Clear();
            LayoutGrid.ColumnDefinitions.Clear();
        }

        #endregion

        #region #REGION#＜反映ボタン活性判定処理＞

        /// <summary>
        /// 反映ボタン制御実施判定
        /// </summary>
        /// <returns></returns>
        private bool UpdateButtonCheck()
        {
            // ログインユーザの権限が「管理者」以外なら、変更不可
            UserDataModel userData = null;
            // Only administrators may apply. Each call reads the user record from the database
            // again.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
            if (userData.AdminFlag == 0)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region #REGION#＜カメラ出力エリアボタン処理＞

        /// <summary>
        /// レイアウト領域の作成
        /// </summary>
        /// <param name="row">行数</param>
        /// <param name="column">列数</param>
        private void CreateLayout(int row, int column)
        {
            // レイアウトをクリア
            LayoutGrid.RowDefinitions.Clear();
            // Star sizing gives every row and column an equal share. Children are not touched
            // here; CreateImage clears and recreates them.
            LayoutGrid.ColumnDefinitions.Clear();

            // 行追加
            for (int rowCount = 0; rowCount < row; rowCount++)
            {
                RowDefinition rd = new RowDefinition();
                rd.Height = new GridLength(1, GridUnitType.Star);
                LayoutGrid.RowDefinitions.Add(rd);
            }

            // 列追加
            for (int columnCount = 0; columnCount < column; columnCount++)
            {
                ColumnDefinition cd = new ColumnDefinition();
                cd.Width = new GridLength(1, GridUnitType.Star);
                LayoutGrid.ColumnDefinitions.Add(cd);
            }

            // オーバーフローメニューを閉じる
            LayoutToolBar.IsOverflowOpen = false;

            // Closes the toolbar's overflow menu and clears the preview after a layout is picked.
            ClearPreview();
        }

        /// <summary>
        /// レイアウト領域の描き込みと枠線、イベント設定
        /// </summary>
        /// <param name="layout">レイアウト</param>
        private void CreateImage(int layout)
        {
            // レイアウトを消去
            LayoutGrid.Children.Clear();

            // レイアウト再生成
            switch (layout)
            {
                // 均等分割
                case 1:
                case 4:
                case 6:
                case 9:
                case 16:
                case 25:
                case 36:
                case 49:
                case 64:
                case 201:
                case 202:
                case 303:
                case 401:
                case 402:
                case 403:
                case 404:
                case 405:
                    // Equal splits add one frame per cell, row by row, so in a 2×2 grid area 1 is
                    // top-left, 2 is top-right, 3 is bottom-left and 4 is bottom-right.
                    for (int row = 0; row < LayoutGrid.RowDefinitions.Count; row++)
                    {
                        for (int column = 0; column < LayoutGrid.ColumnDefinitions.Count; column++)
                        {
                            LayoutGrid.Children.Add(this.GetImageControl(column, row, 1, 1));
                        }
                    }
                    break;

                // 大画面1（左）＋小画面2（右）
                case 301:
                    // 301: the left frame spans both rows (area 1), then the right column's top
                    // (2) and bottom (3). GetImageControl's argument order is column, row,
                    // columnSpan, rowSpan.
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 1, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 1, 1, 1));
                    break;

                // 小画面2（左）＋大画面1（右）
                case 302:
                    // 302 mirrors 301: two small frames on the left (areas 1 and 2) and the tall
                    // frame on the right (3).
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 0, 1, 2));
                    break;

                // 大画面2＋小画面3
                case 5:
                    // 5 uses a 3×3 grid: two full-height columns (areas 1 and 2), then three small
                    // frames in the right column (3 to 5).
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 1, 3));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 0, 1, 3));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 2, 1, 1));
                    break;

                // 大画面3＋小画面4
                case 7:
                    // 7 uses a 4×4 grid: 2×2 blocks at top-left, top-right and bottom-left (areas
                    // 1 to 3), then the four cells of the bottom-right quadrant row by row (4 to
                    // 7).
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 2, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 2, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 2, 2, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 3, 1, 1));
                    break;

                // 大画面2＋小画面8
                case 10:
                    // 10 uses two 2×2 blocks across the top half (areas 1 and 2) and eight small
                    // frames in the bottom two rows (3 to 10).
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 2, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 2, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 3, 1, 1));
                    break;

                // 大画面1＋小画面12
                case 13:
                    // 13 uses one 2×2 block at top-left, four small frames in the top-right
                    // quadrant, then eight across the bottom two rows.
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 2, 2));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 3, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 3, 1, 1));
                    break;

                // 大画面3＋小画面3
                case 603:
                    // 603 uses 3 rows by 4 columns: three full-height frames in columns 0 to 2,
                    // then three small frames down column 3.
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 1, 3));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 0, 1, 3));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 1, 3));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(3, 2, 1, 1));
                    break;

                // 小画面3＋大画面1＋小画面3
                case 701:
                    // 701 uses a 3×3 grid: three small frames in the left column (areas 1 to 3), a
                    // full-height centre frame (4), and three small frames on the right (5 to 7).
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(0, 2, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 0, 1, 3));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 1, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 2, 1, 1));
                    break;

                // マルチセンサー＋ワイド（上段3画面＋下段中央1画面）
                case 406:
                    // 406 uses 2 rows by 3 columns: three frames across the top (areas 1 to 3) and
                    // one in the bottom centre (4). The other two bottom cells have no frame.
                    LayoutGrid.Children.Add(this.GetImageControl(0, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(2, 0, 1, 1));
                    LayoutGrid.Children.Add(this.GetImageControl(1, 1, 1, 1));
                    break;

                // A layout value not listed here leaves LayoutGrid with no frames.
                default:
                    break;
            }
        }

        /// <summary>
        /// レイアウト枠線・カメラ取得グリッド作成
        /// </summary>
        /// <param name="column">列　※０始まり</param>
        /// <param name="row">行　※０始まり</param>
        /// <param name="columnSpan">列範囲　※１始まり</param>
        /// <param name="rowSpan">行範囲　※１始まり</param>
        /// <returns>設定済みのグリッド枠</returns>
        private Grid GetImageControl(int column, int row, int columnSpan, int rowSpan)
        {
            // Each frame is a Grid holding a placeholder Viewbox and a Border that wraps the
            // Image. GetGridItem finds these parts by exact type, so another Border or Viewbox
            // child would be picked up in their place.
            Grid controlGrid = new Grid();

            // グリッド情報を格納
            Grid.SetColumn(controlGrid, column);
            Grid.SetColumnSpan(controlGrid, columnSpan);
            Grid.SetRow(controlGrid, row);
            Grid.SetRowSpan(controlGrid, rowSpan);

            // CamIcon配置グリッドへイベントを設定する
            controlGrid.AllowDrop = true;
            // Every frame gets its own drop and mouse handlers, and in each of them sender is this
            // Grid.
            controlGrid.DragEnter += this.OnDragEnterAndOver;
            controlGrid.DragOver += this.OnDragEnterAndOver;
            controlGrid.Drop += this.OnDrop;
            controlGrid.MouseLeftButtonDown += this.LayoutGrid_MouseLeftButtonDown;
            controlGrid.MouseRightButtonDown += this.LayoutGrid_MouseRightButtonDown;

            // CamIconへカメラ無しテキストを設定
            Viewbox textGridView = new Viewbox();
            Thickness displayMargin = new Thickness();
            TextBlock cameraNoneTextFour = new TextBlock();
            cameraNoneTextFour.VerticalAlignment = VerticalAlignment.Center;
            cameraNoneTextFour.HorizontalAlignment = HorizontalAlignment.Center;
            cameraNoneTextFour.Text = SettingResource.GROUP_SETTING_PART_0019;
            displayMargin.Left = 5;
            displayMargin.Right = 5;
            cameraNoneTextFour.Margin = displayMargin;
            textGridView.VerticalAlignment = VerticalAlignment.Center;
            textGridView.HorizontalAlignment = HorizontalAlignment.Center;
            textGridView.Child = cameraNoneTextFour;
            // The placeholder text stays hidden until a snapshot fetch for this frame fails.
            textGridView.Visibility = Visibility.Hidden;
            textGridView.MaxWidth = 640;
            textGridView.MaxHeight = 480;

            // カメラ情報枠線を設定
            Border borderLine = new Border
            {
                BorderThickness = new Thickness(1, 1, 1, 1),
                BorderBrush = this._baseBrush,
                Background = Brushes.Transparent
            };

            // The Transparent background makes the whole frame respond to clicks and drops, not
            // only its outline. The Border is added after the Viewbox, so it is drawn on top.
            Image cameraImage = new Image();
            RenderOptions.SetBitmapScalingMode(cameraImage, BitmapScalingMode.HighQuality);
            borderLine.Child = cameraImage;

            // カメラグリッドへカメラ無しテキストと枠線を配置
            controlGrid.Children.Add(textGridView);
            controlGrid.Children.Add(borderLine);

            return controlGrid;
        }

        #endregion

        #region #REGION#＜階層描画＞

        /// <summary>
        /// カメラツリー表示制御
        /// </summary>
        private void SetDeviceTree()
        {
            // Loads the device tree as a flat camera-model list (isHierarchy false) and passes the
            // mouse handlers to the loader. _dispDeviceTree is true only for this view.
            this.SetTreeView(this.DeviceTreeView, false, new MouseButtonEventHandler(this.DeviceTreeViewItem_MouseLeftButtonDown), new MouseButtonEventHandler(this.DeviceTreeViewItem_MouseLeftButtonUp));

            // パラメータ変更
            this._dispDeviceTree = true;

            // フォルダフィルター変更
            textCamFolFilter.IsEnabled = true;
            textCamFolFilter.Text = null;
        }

        /// <summary>
        /// カメラフォルダツリー表示制御
        /// </summary>
        private void SetFolderTree()
        {
            // Loads the same device tree grouped by folders (isHierarchy true), with the same
            // mouse handlers.
            this.SetTreeView(this.DeviceTreeView, true, new MouseButtonEventHandler(this.DeviceTreeViewItem_MouseLeftButtonDown), new MouseButtonEventHandler(this.DeviceTreeViewItem_MouseLeftButtonUp));

            // パラメータ変更
            this._dispDeviceTree = false;

            // フォルダフィルター変更
            textCamFolFilter.IsEnabled = true;
            textCamFolFilter.Text = null;
        }

        #region #REGION#＜共通処理＞

        /// <summary>
        /// ツリー作成
        /// </summary>
        /// <param name="treeView">対象ツリービュー</param>
        /// <param name="isHierarchy">フォルダ階層表示判定</param>
        /// <param name="mouseDown">MouseLeftButtonDown処理</param>
        /// <param name="mouseUp">MouseLeftButtonUp処理</param>
        private void SetTreeView(
            TreeView treeView,
            bool isHierarchy,
            MouseButtonEventHandler mouseDown,
            MouseButtonEventHandler mouseUp)
        {
            // The old collection is emptied before a new one from the loader replaces it.
            ObservableCollection<AsmTreeViewModel> tree = treeView.ItemsSource as ObservableCollection<AsmTreeViewModel>;
            tree?.Clear();

            // カメラ・機器入力
            List<DBEquipmentType> equipmentList = new List<DBEquipmentType>();
            // Only cameras, universal devices and video encoders are listed.
            equipmentList.Add(DBEquipmentType.Camera);
            equipmentList.Add(DBEquipmentType.UnivarsalDevice);
            equipmentList.Add(DBEquipmentType.VideoEncoder);

            // フォントサイズ出力
            double smallFont = ResourceAssistant.GetSmallFontSize();
            double middleFont = ResourceAssistant.GetMiddleFontSize();

            treeView.ItemsSource = TreeViewItemAssistant.GetDeviceTreeViewItems(equipmentList, isHierarchy, smallFont, mouseDown, mouseUp, null, null, true);
            // Root nodes of the device tree get the middle font size in bold.
            foreach (AsmTreeViewModel group in treeView.ItemsSource)
            {
                group.FontSize = middleFont;
                group.FontWeight = FontWeights.Bold;
            }
        }

        /// <summary>
        /// プレビュー消去
        /// </summary>
        private void ClearPreview()
        {
            // cameraImageGrid, textCameraName and NoCameraText here are the preview pane's XAML
            // controls. Locals with the same name elsewhere in this class refer to frame images
            // instead. Clearing Tag also stops a running PreviewImageSet from drawing.
            cameraImageGrid.Source = null;
            cameraImageGrid.Tag = null;
            textCameraName.Text = null;
            NoCameraText.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// フォルダ追加可能判定
        /// </summary>
        /// <param name="item">追加可能判定対象ノード</param>
        /// <returns>追加可能判定結果（true = 追加可能、false = 追加不可）</returns>
        private bool IsAddFolder(AsmTreeViewModel item)
        {
            // 格納可能フォルダ上限数判定
            int folderCount = this.GetHierarchyNodeCount(GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>);
            // Both limits apply: the total folder count across the tree, and depth. GetNodeLevel
            // returns 1 for root nodes, so a selected node at level 10 or deeper disables adding.
            if (folderCount >= MAX_FOLDER_NUM)
            {
                return false;
            }

            // ノードレベル判定
            int nodeLevel = this.GetNodeLevel(item);
            if (nodeLevel >= MAX_HIERARCHY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// シーケンスタイマー停止
        /// </summary>
        /// <param name="ope">運用用画像シーケンス制御停止判定</param>
        /// <param name="tab1">視聴1用画像シーケンス制御停止判定</param>
        /// <param name="tab2">視聴2用画像シーケンス制御停止判定</param>
        /// <param name="tab3">視聴3用画像シーケンス制御停止判定</param>
        /// <param name="tab4">視聴4用画像シーケンス制御停止判定</param>
        private void StopSequenceTimer(ref bool ope, ref bool tab1, ref bool tab2, ref bool tab3, ref bool tab4)
        {
            // 運用のシーケンス制御が生きているものを一度停止する
            if (_masterWindow.OpeItem != null && _masterWindow.OpeItem.OperationTabItemContent.displayControl.SequenceTimer != null && _masterWindow.OpeItem.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
            {
                // Each tab is checked for existence, for a timer and for being enabled. Only
                // running timers are stopped, and each one stopped sets its flag.
                _masterWindow.OpeItem.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled = false;
                ope = true;
            }
            if (_masterWindow.Live1TabItem != null && _masterWindow.Live1TabItem.LiveTabItemContent.displayControl.SequenceTimer != null && _masterWindow.Live1TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled)
            {
                _masterWindow.Live1TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = false;
                tab1 = true;
            }
            if (_masterWindow.Live2TabItem != null && _masterWindow.Live2TabItem.LiveTabItemContent.displayControl.SequenceTimer != null && _masterWindow.Live2TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled)
            {
                _masterWindow.Live2TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = false;
                tab2 = true;
            }
            if (_masterWindow.Live3TabItem != null && _masterWindow.Live3TabItem.LiveTabItemContent.displayControl.SequenceTimer != null && _masterWindow.Live3TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled)
            {
                _masterWindow.Live3TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = false;
                tab3 = true;
            }
            if (_masterWindow.Live4TabItem != null && _masterWindow.Live4TabItem.LiveTabItemContent.displayControl.SequenceTimer != null && _masterWindow.Live4TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled)
            {
                _masterWindow.Live4TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = false;
                tab4 = true;
            }
        }

        /// <summary>
        /// シーケンスタイマー再開
        /// </summary>
        /// <param name="ope">運用用画像シーケンス制御判定</param>
        /// <param name="tab1">視聴1用画像シーケンス制御判定</param>
        /// <param name="tab2">視聴2用画像シーケンス制御判定</param>
        /// <param name="tab3">視聴3用画像シーケンス制御判定</param>
        /// <param name="tab4">視聴4用画像シーケンス制御判定</param>
        private void StartSequenceTimer(bool ope, bool tab1, bool tab2, bool tab3, bool tab4)
        {
            // 停止したシーケンス制御を再開する
            if (ope)
            {
                // Only the timers flagged by StopSequenceTimer are restarted. Timers that were
                // already stopped stay stopped.
                _masterWindow.OpeItem.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled = true;
            }
            if (tab1)
            {
                _masterWindow.Live1TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = true;
            }
            if (tab2)
            {
                _masterWindow.Live2TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = true;
            }
            if (tab3)
            {
                _masterWindow.Live3TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = true;
            }
            if (tab4)
            {
                _masterWindow.Live4TabItem.LiveTabItemContent.displayControl.SequenceTimer.IsEnabled = true;
            }
        }

        /// <summary>
        /// 名称によるソート（フォルダを先、グループを後に並べる）
        /// </summary>
        /// <param name="allSort">下位階層もソートするか</param>
        /// <param name="orderBy">昇順であればtrue</param>
        /// <param name="collection">ソート対象</param>
        /// <returns>ソート結果</returns>
        private ObservableCollection<AsmTreeViewModel> Sort(bool allSort, bool orderBy, ObservableCollection<AsmTreeViewModel> collection)
        {
            // 先にソート対象の下位要素を列挙、内部でソートする
            if (allSort)
            {
                // With allSort set, each node's children are sorted first by recursion, and the
                // node's Items are replaced with the sorted copy.
                foreach (AsmTreeViewModel destination in collection)
                {
                    // 子要素が存在するかチェック
                    if (destination.Items.Count > 0)
                    {
                        // 子ノードの階層をソート
                        destination.Items = this.Sort(allSort, orderBy, destination.Items);
                    }
                }
            }

            // Nodes with GroupID 0 come first, then the rest, each part ordered by Title with the
            // default string comparer. Ascending, GroupID-0 titles "Z" and "C" and non-zero titles
            // "B" and "A" give C, Z, A, B.
            ObservableCollection<AsmTreeViewModel> newNodeItems = new ObservableCollection<AsmTreeViewModel>();
            foreach (AsmTreeViewModel item in orderBy ? collection.Where(x => x.GroupID == 0).OrderBy(x => x.Title) : collection.Where(x => x.GroupID == 0).OrderByDescending(x => x.Title))
            {
                newNodeItems.Add(item);
            }
            foreach (AsmTreeViewModel item in orderBy ? collection.Where(x => x.GroupID != 0).OrderBy(x => x.Title) : collection.Where(x => x.GroupID != 0).OrderByDescending(x => x.Title))
            {
                newNodeItems.Add(item);
            }

            return newNodeItems;
        }
        #endregion
        #endregion

        #region #REGION#＜他要素の処理＞

        /// <summary>
        /// ディスプレイ割合ボタンステータス変更
        /// </summary>
        /// <param name="status">ディスプレイ割合ボタンのステータス</param>
        private void LayoutIconnStatus(bool status)
        {
            // Switches every split button on or off together.
            DisplaySplit_1.IsEnabled = status;
            DisplaySplit_2A.IsEnabled = status;
            DisplaySplit_2B.IsEnabled = status;
            DisplaySplit_3A.IsEnabled = status;
            DisplaySplit_3B.IsEnabled = status;
            DisplaySplit_3C.IsEnabled = status;
            DisplaySplit_PANEL_1.IsEnabled = status;
            DisplaySplit_PANEL_2A.IsEnabled = status;
            DisplaySplit_PANEL_2B.IsEnabled = status;
            DisplaySplit_PANEL_3A.IsEnabled = status;
            DisplaySplit_PANEL_3B.IsEnabled = status;
            DisplaySplit_PANEL_3C.IsEnabled = status;
            DisplaySplit_PANEL_4.IsEnabled = status;
            DisplaySplit_PANEL_4E.IsEnabled = status;
            DisplaySplit_PANEL_5.IsEnabled = status;
            DisplaySplit_PANEL_6.IsEnabled = status;
            DisplaySplit_PANEL_6A.IsEnabled = status;
            DisplaySplit_PANEL_7.IsEnabled = status;
            DisplaySplit_PANEL_7A.IsEnabled = status;
            DisplaySplit_PANEL_9.IsEnabled = status;
            DisplaySplit_PANEL_10.IsEnabled = status;
            DisplaySplit_PANEL_13.IsEnabled = status;
            DisplaySplit_PANEL_16.IsEnabled = status;

            // Without the ASE202 option, or when the line-up value is 290, the 25, 36, 49 and 64
            // buttons stay disabled whatever status is passed.
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202) || (int)ConstantManager.Lineup == 290)
            {
                DisplaySplit_PANEL_25.IsEnabled = false;
                DisplaySplit_PANEL_36.IsEnabled = false;
                DisplaySplit_PANEL_49.IsEnabled = false;
                DisplaySplit_PANEL_64.IsEnabled = false;
            }
            else
            {
                DisplaySplit_PANEL_25.IsEnabled = status;
                DisplaySplit_PANEL_36.IsEnabled = status;
                DisplaySplit_PANEL_49.IsEnabled = status;
                DisplaySplit_PANEL_64.IsEnabled = status;
            }
        }

        /// <summary>
        /// 表示レイアウト枠数決定
        /// </summary>
        /// <param name="screenCount">レイアウト分割情報</param>
        private void SetLayout(int screenCount)
        {
            // The buttons are enabled before the handler runs. Each stored screen count maps to
            // the button handler that stores the same count. Anything unknown falls back to the
            // 2×2 layout.
            this.LayoutIconnStatus(true);

            switch (screenCount)
            {
                case 1:
                    this.DisplaySplit_PANEL_1_Click(null, null);
                    break;
                case 201:
                    this.DisplaySplit_PANEL_2A_Click(null, null);
                    break;
                case 202:
                    this.DisplaySplit_PANEL_2B_Click(null, null);
                    break;
                case 301:
                    this.DisplaySplit_PANEL_3A_Click(null, null);
                    break;
                case 302:
                    this.DisplaySplit_PANEL_3B_Click(null, null);
                    break;
                case 303:
                    this.DisplaySplit_PANEL_3C_Click(null, null);
                    break;
                case 4:
                    this.DisplaySplit_PANEL_4_Click(null, null);
                    break;
                case 401:
                    this.DisplaySplit_PANEL_4A_Click(null, null);
                    break;
                case 402:
                    this.DisplaySplit_PANEL_4B_Click(null, null);
                    break;
                case 403:
                    this.DisplaySplit_PANEL_4C_Click(null, null);
                    break;
                case 404:
                    this.DisplaySplit_PANEL_4D_Click(null, null);
                    break;
                case 405:
                    this.DisplaySplit_PANEL_4E_Click(null, null);
                    break;
                case 406:
                    this.DisplaySplit_PANEL_4M_Click(null, null);
                    break;
                case 5:
                    this.DisplaySplit_PANEL_5_Click(null, null);
                    break;
                case 6:
                    this.DisplaySplit_PANEL_6_Click(null, null);
                    break;
                case 603:
                    this.DisplaySplit_PANEL_6A_Click(null, null);
                    break;
                case 7:
                    this.DisplaySplit_PANEL_7_Click(null, null);
                    break;
                case 701:
                    this.DisplaySplit_PANEL_7A_Click(null, null);
                    break;
                case 9:
                    this.DisplaySplit_PANEL_9_Click(null, null);
                    break;
                case 10:
                    this.DisplaySplit_PANEL_10_Click(null, null);
                    break;
                case 13:
                    this.DisplaySplit_PANEL_13_Click(null, null);
                    break;
                case 16:
                    this.DisplaySplit_PANEL_16_Click(null, null);
                    break;
                case 25:
                    this.DisplaySplit_PANEL_25_Click(null, null);
                    break;
                case 36:
                    this.DisplaySplit_PANEL_36_Click(null, null);
                    break;
                case 49:
                    this.DisplaySplit_PANEL_49_Click(null, null);
                    break;
                case 64:
                    this.DisplaySplit_PANEL_64_Click(null, null);
                    break;
                default:
                    this.DisplaySplit_PANEL_4_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// 画面項目の初期化処理
        /// </summary>
        private void InitDisplay()
        {
            // 階層表示ツリー
            GroupTreeView.IsEnabled = true;
            // 名称入力フィルター有効化
            textGroupListFilter.IsEnabled = true;
            // The filter is cleared when the idle state is restored.
            textGroupListFilter.Text = null;

            // New Group, New Folder and the context add entry start enabled here and are disabled
            // further down if their limits have been reached.
            NewGroupBtn.IsEnabled = true;
            NewFolderBtn.IsEnabled = true;
            ContextAddButton.IsEnabled = true;
            DeleteBtn.IsEnabled = false;
            textItemName.IsEnabled = false;
            textItemName.Text = null;
            textItemName.Background = this._baseBrush;
            textItemDetail.IsEnabled = false;
            textItemDetail.Text = null;
            textItemDetail.Background = this._baseBrush;

            // カメラ・機器
            CamRbtn.IsEnabled = false;
            CamRbtn.IsChecked = false;

            // フォルダ
            FolderRbtn.IsEnabled = false;
            FolderRbtn.IsChecked = false;

            // カメラ機種表示ツリーフィルター無効化
            textCamFolFilter.IsEnabled = false;
            textCamFolFilter.Text = null;

            // カメラ機種表示ツリー消去
            DeviceTreeView.ItemsSource = null;
            // The device tree is unloaded, and the flag is reset so a later group selection loads
            // it again.
            this._dispDeviceTree = false;


            LayoutToolBar.IsEnabled = false;
            LayoutIconnStatus(false);

            // 品種特定ライセンスでない場合、または対象ラインナップの場合は大分割数ボタンを非表示
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202) || (int)ConstantManager.Lineup == 290)
            {
                // Under the same licence and line-up rule as LayoutIconnStatus, the large split
                // buttons are hidden as well as disabled.
                this.DisplaySplit_PANEL_25.Visibility = Visibility.Collapsed;
                this.DisplaySplit_PANEL_36.Visibility = Visibility.Collapsed;
                this.DisplaySplit_PANEL_49.Visibility = Visibility.Collapsed;
                this.DisplaySplit_PANEL_64.Visibility = Visibility.Collapsed;
            }

            // カメラレイアウトグリッド クリア
            LayoutGrid.Children.Clear();
            LayoutGrid.RowDefinitions.Clear();
            LayoutGrid.ColumnDefinitions.Clear();

            // Nothing is selected in the idle state, so Apply and Cancel are off and the preview
            // is empty.
            ApplyBtn.IsEnabled = false;
            this.CancelBtn.IsEnabled = false;
            this.ClearPreview();

            // グループ件数、フォルダ件数
            int groupCount = this.GetGroupNodeCount((GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>));
            // Counts are taken from the current tree. With the default limits, 400 groups disable
            // New Group, and 1000 folders disable New Folder and the context add entry.
            if (groupCount >= this.MAX_GROUP_NUM)
            {
                this.NewGroupBtn.IsEnabled = false;
            }

            int folderCount = this.GetHierarchyNodeCount((GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>));
            if (folderCount >= MAX_FOLDER_NUM)
            {
                this.NewFolderBtn.IsEnabled = false;
                this.ContextAddButton.IsEnabled = false;
            }

            this.textGroupNum.Text = groupCount.ToString() + "/" + this.MAX_GROUP_NUM.ToString();
            this.textFolderNum.Text = folderCount.ToString() + "/" + MAX_FOLDER_NUM.ToString();

            // 並び順昇順ボタン活性
            this.SortBtn.IsEnabled = true;

            this.SortBtn.Content = new PackIconMaterial() { Kind = (PackIconMaterialKind)117 };
            this.SortBtn.ToolTip = SettingResource.ASCENDING_ORDER_TOOLTIP;

            // _isOrderBy false means the next SortBtn click sorts ascending. The tooltip delay and
            // duration are the configured values multiplied by MAX_FOLDER_NUM (1000), so a
            // configured 2 gives 2000.
            this._isOrderBy = false;

            // ツールチップの表示タイミング
            ToolTipService.SetInitialShowDelay(
                SortBtn,
                ConstantManager.Instance.GetAsInt("SystemTooltipInitialShowDelay") * MAX_FOLDER_NUM
            );
            // ツールチップの表示期間
            ToolTipService.SetShowDuration(
                SortBtn,
                ConstantManager.Instance.GetAsInt("SystemTooltipShowDuration") * MAX_FOLDER_NUM
            );

            // Selection changes refill the edit area again after any drag that ended here.
            _isSelectedChangedUpdateImageFlg = true;
        }
        #endregion

        #region #REGION#＜削除処理＞

        /// <summary>
        /// 削除対象のグループリスト
        /// </summary>
        /// <returns>削除対象のグループリスト</returns>
        private Collection<GroupSettingModel> GetSelectedGroups()
        {
            // Builds a one-item list for the selected group. DeleteBtn calls this only when the
            // selected node has GroupInfo. The sequence number is 0 for a group never stored.
            var selectedItem = TreeViewItemAssistant.GetSelectedItem(GroupTreeView.ItemsSource as ObservableCollection<AsmTreeViewModel>);

            var info = new Collection<GroupSettingModel>();
            var group = new GroupSettingModel();
            group.CameraGroupSeq = selectedItem.GroupInfo.GroupSeq;
            group.GroupName = selectedItem.Title;
            group.ScreenCount = this._screenCount;
            info.Add(group);

            return info;
        }

        /// <summary>
        /// 選択中のノードから、削除対象を抽出
        /// </summary>
        /// <param name="sourceNode">制御対象ノード</param>
        /// <param name="groupInfoList">存在確認対象グループ情報リスト</param>
        private void GetALlDeleteGroupInfo(AsmTreeViewModel sourceNode, ref Collection<GroupSettingModel> groupInfoList)
        {
            // Depth first, every group under the node is collected, including nodes nested below a
            // group.
            if (sourceNode.GroupInfo != null)
            {
                var group1 = new GroupSettingModel();
                group1.CameraGroupSeq = sourceNode.GroupInfo.GroupSeq;
                group1.GroupName = sourceNode.Title;
                groupInfoList.Add(group1);
            }

            foreach (AsmTreeViewModel childItem in sourceNode.Items)
            {
                this.GetALlDeleteGroupInfo(childItem, ref groupInfoList);
            }
        }

        /// <summary>
        /// 対象のグループ情報を削除
        /// </summary>
        /// <param name="selectedGroups">選択中のグループ情報(複数)</param>
        /// <param name="selectedNode">選択中のノード</param>
        /// <returns>削除処理判定結果</returns>
        private bool DeleteGroupInfo(Collection<GroupSettingModel> selectedGroups, AsmTreeViewModel selectedNode)
        {
            // Only non-zero sequence numbers are sent to the database. A lone unstored group gets
            // only the confirmation and returns true without any database call, and the caller
            // then removes its node from the tree.
            var idList = new Collection<int>();
            foreach (GroupSettingModel item in selectedGroups)
            {
                if (item.CameraGroupSeq != 0)
                {
                    idList.Add(item.CameraGroupSeq);
                }

                // 未登録グループのみの場合は確認のみ
                if (item.CameraGroupSeq == 0 && selectedGroups.Count == 1)
                {
                    if (MessageBox.Show(Properties.Resources.TAB_SET_0005_0003, Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return false;
                    }

                    return true;
                }
            }

            //// 運用者の使用グループを調べる
            //// シーケンスタブの使用グループを調べる
            if (ASDBRemoteObjectManager.Instance.ASDB.ConfirmUserUsage(idList) != 0 ||
                ASDBRemoteObjectManager.Instance.ASDB.ConfirmSequenceUsage(idList) != 0)
            {
                // If the groups are used by users or by sequences, a warning offers Cancel.
                // Otherwise, with ALARMCONTROLLER licensed, system-setting and alarm-linkage usage
                // is checked, and if neither applies and ASE202 is licensed, ASE202 usage is
                // checked. Every path that is not cancelled reaches the final confirmation.
                if (MessageBox.Show(Properties.Resources.TAB_SET_0005_0002, Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }
            else if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ALARMCONTROLLER))
            {
                //// アラーム連動の使用グループを調べる
                //// システム設定の使用グループを調べる
                if (ASDBRemoteObjectManager.Instance.ASDB.ConfirmSystemSettingUsage(idList) != 0 || ASDBRemoteObjectManager.Instance.ASDB.ConfirmAlarmLinkageUsage(idList) != 0)
                {
                    if (MessageBox.Show(Properties.Resources.TAB_SET_0005_0002, Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                }
                else if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASE202))
                {
                    //// 品種特定の場合、アラーム出力を含む
                    //// アラーム出力の使用グループを調べる
                    if (ASDBRemoteObjectManager.Instance.ASDB.ConfirmSystemSettingASE202Usage(idList) != 0)
                    {
                        if (MessageBox.Show(Properties.Resources.TAB_SET_0005_0002, Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                        {
                            return false;
                        }
                    }
                }
            }

            // 削除確認
            if (MessageBox.Show(Properties.Resources.TAB_SET_0005_0003, Properties.Resources.COMMON_0005, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
            {
                // Cancelling the final confirmation returns false, and the caller leaves the tree
                // untouched.
                return false;
            }

            // シーケンス停止
            bool ope = false;
            bool tab1 = false;
            bool tab2 = false;
            bool tab3 = false;
            bool tab4 = false;
            // Sequence timers are paused while the group records and their related extraction
            // audio information are deleted.
            this.StopSequenceTimer(ref ope, ref tab1, ref tab2, ref tab3, ref tab4);

            //// 選択したグループを削除
            ASDBRemoteObjectManager.Instance.ASDB.DeleteGroupSetting(idList);
            //// 関連する抽出音声情報を削除
            ASDBRemoteObjectManager.Instance.ASDB.DeleteExtractionAudioInfo(selectedGroups);
            // シーケンス再開
            this.StartSequenceTimer(ope, tab1, tab2, tab3, tab4);

            return true;
        }

        /// <summary>
        /// 最後のフォルダのインデックスを取得
        /// </summary>
        /// <param name="items">取得対象フォルダリスト</param>
        /// <returns>最後のフォルダのインデックス（フォルダが無い場合は-1）</returns>
        private int GetLastFolderNodeIndex(ObservableCollection<AsmTreeViewModel> items)
        {
            // The whole list is scanned, so the last folder wins. The result is -1 when there is
            // no folder at all.
            int lastNodeIndex = -1;

            foreach (AsmTreeViewModel item in items)
            {
                if (item.GroupInfo == null)
                {
                    lastNodeIndex = items.IndexOf(item);
                }
            }

            return lastNodeIndex;
        }

        /// <summary>
        /// 選択中のノード、またはグループツリーに存在する格納済みフォルダ件数
        /// </summary>
        /// <param name="items">取得対象のフォルダ列挙オブジェクト</param>
        /// <returns>対象ノード下での格納済みフォルダ件数</returns>
        private int GetHierarchyNodeCount(IEnumerable<AsmTreeViewModel> items)
        {
            // Counts folders and descends only into folders, so groups and anything below them are
            // not counted. For root [F1[F2, G1], G2] the result is 2.
            int folderCount = 0;

            foreach (AsmTreeViewModel item in items)
            {
                if (item.GroupInfo == null)
                {
                    folderCount += this.GetHierarchyNodeCount(item.Items);
                    ++folderCount;
                }
            }

            return folderCount;
        }

        /// <summary>
        /// グループツリーに存在する登録済みグループ件数
        /// </summary>
        /// <param name="items">取得対象のフォルダ列挙オブジェクト</param>
        /// <returns>ノード下における登録済みグループ件数</returns>
        private int GetGroupNodeCount(IEnumerable<AsmTreeViewModel> items)
        {
            // Counts group nodes at any depth and descends into both folders and groups. For root
            // [F1[G1, F2[G2]], G3] the result is 3.
            int folderCount = 0;

            foreach (AsmTreeViewModel item in items)
            {
                if (item.GroupInfo != null)
                {
                    folderCount += this.GetGroupNodeCount(item.Items);
                    ++folderCount;
                }
                else
                {
                    folderCount += this.GetGroupNodeCount(item.Items);
                }
            }

            return folderCount;
        }
        #endregion

        #region #REGION#＜入力文字列判定処理＞

        #region #REGION#＜名称被り判定処理＞

        /// <summary>
        /// グループ名称被り判定処理
        /// </summary>
        /// <param name="items">被り判定列挙対象のノードリスト</param>
        /// <param name="selectedNode">新規登録判定対象のノード</param>
        /// <returns>入力済みの名称と被ったグループ件数</returns>
        private int GetGroupNameList(IEnumerable<AsmTreeViewModel> items, AsmTreeViewModel selectedNode)
        {
            // Recurses into folders and counts groups, other than the selected node, whose Title
            // equals the name box text exactly. The children of group nodes are not searched.
            int titleCount = 0;
            foreach (AsmTreeViewModel item in items)
            {
                // 選択中のノード以外で、入力済みの名称と登録済みグループの名称を比較
                if (selectedNode != item)
                {
                    if (item.GroupInfo == null)
                    {
                        titleCount += this.GetGroupNameList(item.Items, selectedNode);
                    }
                    else if (item.Title == textItemName.Text)
                    {
                        titleCount++;
                    }
                }
            }

            return titleCount;
        }

        /// <summary>
        /// 入力済みの名称をフォルダ名で被り判定処理
        /// </summary>
        /// <param name="items">登録済みフォルダ情報リスト</param>
        /// <param name="selectedNode">選択中のノード要素</param>
        /// <returns>入力済みの名称と同一階層のフォルダの名称が被った件数</returns>
        private int GetFolderNameList(IEnumerable<AsmTreeViewModel> items, AsmTreeViewModel selectedNode)
        {
            // Checks one level only: sibling folders, other than the selected node, whose title
            // equals the name box text.
            int titleCount = 0;

            foreach (AsmTreeViewModel item in items)
            {
                // 選択中のノード以外のフォルダで、名称が一致する場合
                if (selectedNode != item && item.GroupInfo == null && item.Title == textItemName.Text)
                {
                    titleCount++;
                }
            }

            return titleCount;
        }

        #endregion

        #region #REGION#＜新規名称取得処理＞

        /// <summary>
        /// ドロップノードの新名称を、移動先の階層で名称が被らないように生成
        /// </summary>
        /// <param name="droppedFolder">移設対象のノード</param>
        /// <param name="destination">移設先の階層に属する既存情報の列挙対象</param>
        /// <returns>ドロップノードの名称が他アイテムと被らない名称</returns>
        private string GetNewFolderName(AsmTreeViewModel droppedFolder, ObservableCollection<AsmTreeViewModel> destination)
        {
            // The debug log records the title before and after renaming.
            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, "GetNewFolderName() CurrentName = " + droppedFolder.Title);

            // The title is kept when no other folder on the destination level has it. Otherwise "
            // (n)" is appended with the smallest n, starting at 2, that is not already taken.
            string newName = droppedFolder.Title;

            // 名称重複判定リスト
            List<string> newNames = new List<string>();
            foreach (AsmTreeViewModel item in destination)
            {
                // ドロップ対象以外のフォルダの名称を収集
                if (droppedFolder != item && item.GroupInfo == null)
                {
                    newNames.Add(item.Title);
                }
            }

            // ドロップしたフォルダの名称が被っていた場合のみ、連番を付与する
            if (newNames.Contains(newName))
            {
                // 連番のフォーマット
                string noNameCounterFormat = " ({0})";

                // 最大長超過状態
                if (droppedFolder.Title.Length > MAX_FOLDER_NAME_LENGTH)
                {
                    // 末尾に存在するカッコ書きカウントを除く
                    newName = droppedFolder.Title.Remove(droppedFolder.Title.LastIndexOf(' '));
                }

                // カッコ書き除去後の名称リスト
                List<string> newNamesRemovedDataQuantity = new List<string>();

                // Titles longer than MAX_FOLDER_NAME_LENGTH are cut at their last space, which
                // drops a " (n)" suffix before the names are compared.
                foreach (string item in newNames)
                {
                    string renewalName = item;
                    if (renewalName.Length > MAX_FOLDER_NAME_LENGTH)
                    {
                        // 末尾に存在するカッコ書きカウントを除く
                        renewalName = renewalName.Remove(renewalName.LastIndexOf(' '));
                    }

                    newNamesRemovedDataQuantity.Add(renewalName);
                }

                // 2から順に被りが存在するかを判定していき、被っていない連番を採用
                var counter = 2;
                // Siblings ["A"] give "A (2)". With siblings ["A", "A (2)"], the first pass builds
                // "A (2)", which is taken, so counter moves to 3; the next pass builds "A (3)",
                // which is free and is returned.
                string tmpValue;
                while (true)
                {
                    tmpValue = newName;
                    if (newNamesRemovedDataQuantity.Contains(newName))
                    {
                        tmpValue = newName + string.Format(noNameCounterFormat, counter);
                    }
                    counter++;

                    // 被っていなければループを抜ける
                    if (newNames.Contains(tmpValue))
                    {
                        tmpValue = newName + string.Format(noNameCounterFormat, counter);
                    }
                    else
                    {
                        break;
                    }
                }

                newName = tmpValue;
            }

            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, "GetNewFolderName() NewName = " + newName);
            return newName;
        }

        #endregion

        #region #REGION#＜ツリー構造判定処理＞

        /// <summary>
        /// ノードの階層数判定処理
        /// </summary>
        /// <param name="node">対象ノード</param>
        /// <returns>階層レベル</returns>
        private int GetNodeLevel(AsmTreeViewModel node)
        {
            // 親ノードを辿り、自分のレベルを足す
            var level = 1;

            // A root node is level 1 and each parent adds one, so a child of a root folder is
            // level 2.
            if (node.Parent != null)
            {
                level += this.GetNodeLevel(node.Parent);
            }

            return level;
        }

        /// <summary>
        /// ドロップアイテムの複製を作成
        /// </summary>
        /// <param name="droppedItem">複製元のアイテム</param>
        /// <param name="fontSize">フォントサイズ</param>
        /// <param name="fontWeight">フォントの太さ</param>
        /// <returns>複製したアイテム</returns>
        private AsmTreeViewModel GetDropItemCopy(AsmTreeViewModel droppedItem, double fontSize, FontWeight fontWeight)
        {
            // Builds a fresh node with the dragged node's title, icons, GroupInfo and RegistFlg
            // and the given font. Children, Parent and selection are not carried over.
            return new AsmTreeViewModel
            {
                Title = droppedItem.Title,
                Icon = droppedItem.Icon,
                IconSelected = droppedItem.IconSelected,
                IconExpanded = droppedItem.IconExpanded,
                IconSelectionExpanded = droppedItem.IconSelectionExpanded,
                GroupInfo = droppedItem.GroupInfo,
                RegistFlg = droppedItem.RegistFlg,
                FontSize = fontSize,
                FontWeight = fontWeight
            };
        }

        /// <summary>
        /// ドロップ可否判定
        /// </summary>
        /// <param name="destination">ドロップ先のノード</param>
        /// <param name="droppedItem">ドロップするノード</param>
        /// <returns>ドロップ可能であればtrue</returns>
        private bool CheckDropAllowsNode(AsmTreeViewModel destination, AsmTreeViewModel droppedItem)
        {
            // A null destination counts as allowed.
            if (destination != null)
            {
                // 自身へのドロップは不可
                if (destination == droppedItem)
                {
                    return false;
                }

                // 自身の子孫へのドロップは不可
                if (destination.Parent != null && !this.CheckDropAllowsNode(destination.Parent, droppedItem))
                {
                    // Walks up through the destination's ancestors, so a node cannot be dropped
                    // anywhere inside its own subtree.
                    return false;
                }

                // フォルダをドロップする場合
                if (droppedItem.GroupInfo == null)
                {
                    // グループへのドロップは不可
                    if (destination.GroupInfo != null)
                    {
                        return false;
                    }

                    // 最大階層数を超える場合は不可
                    int destinationLevel = this.GetNodeLevel(destination);
                    // The target's level plus the dragged folder's depth may not exceed 10. A
                    // target at level 8 with a dragged depth of 3 gives 11 and is refused; at
                    // level 7 it gives 10 and is allowed.
                    int childLevel = this.GetChildNodeLevel(droppedItem);
                    if (destinationLevel + childLevel > MAX_HIERARCHY)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// ノード配下の階層数取得
        /// </summary>
        /// <param name="node">対象ノード</param>
        /// <returns>自身を含む配下の階層数</returns>
        private int GetChildNodeLevel(AsmTreeViewModel node)
        {
            // Returns 1 plus the deepest result among children that have children of their own. A
            // child with no children adds nothing. For F→G→H with H empty, G gives 1 and F gives
            // 2.
            int level = 1;
            int maxChildLevel = 0;

            foreach (AsmTreeViewModel child in node.Items)
            {
                int childLevel = 0;
                if (child.Items.Count > 0)
                {
                    childLevel = this.GetChildNodeLevel(child);
                }

                if (childLevel > maxChildLevel)
                {
                    maxChildLevel = childLevel;
                }
            }

            level += maxChildLevel;
            return level;
        }
        #endregion
        #endregion
        #region #REGION#＜レイアウト領域描画＞

        /// <summary>
        /// レイアウト領域へカメラ情報登録
        /// </summary>
        /// <param name="deviceItem">登録アイテム</param>
        private void SetCameraInfo(AsmTreeViewModel deviceItem)
        {
            // カメラ素材の場合
            if (deviceItem.Items.Count.Equals(0))
            {
                // 機器IDかカメラIDを保有していない場合は処理なし
                if (deviceItem.EquipmentID == 0 && deviceItem.CameraID == 0)
                {
                    // A leaf with neither ID is skipped.
                    return;
                }

                // 空き枠にカメラ情報を登録する
                Dictionary<int, Grid> camList = new Dictionary<int, Grid>();
                // The leaf goes into the first empty frame in child order. If no frame is empty,
                // it is not placed.
                foreach (Grid control in LayoutGrid.Children)
                {
                    Image cameraImageGrid = null;
                    Viewbox cameraImageText = null;
                    Border border = null;

                    this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                    if (cameraImageGrid.Tag == null)
                    {
                        cameraImageGrid.Tag = deviceItem;

                        // カメラ情報が無であれば、処理終了。
                        if (deviceItem.CameraID == 0)
                        {
                            break;
                        }
                        camList.Add(deviceItem.CameraID, control);
                        break;
                    }
                }

                // 画像設定
                foreach (var cameraId in camList.Keys)
                {
                    this.ImageSet(cameraId, camList);
                }
            }
            // フォルダの場合、配下のカメラを再帰的に登録する
            else
            {
                // Children are handled in order, depth first, so frames fill in tree order.
                foreach (AsmTreeViewModel item in deviceItem.Items)
                {
                    this.SetCameraInfo(item);
                }
            }
        }

        /// <summary>
        /// プレビュー画像の描画
        /// </summary>
        /// <param name="camId">カメラID</param>
        /// <param name="execControl">描画要求元のコントロール</param>
        /// <param name="cam">カメラ情報表示枠</param>
        private async void PreviewImageSet(int camId, ControlId execControl, Image cam)
        {
            // The old image is cleared immediately, so it disappears while the fetch runs.
            cam.Source = null;

            // Database lookups and the snapshot run on a pool thread. UI changes are posted back
            // through the Dispatcher.
            await Task.Run(() =>
            {
                Console.WriteLine("awaitstart_camID:" + camId);
                CameraModel camera = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(camId, ref camera);

                EquipmentModel device = null;
                if (camera != null)
                {
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, ref device);
                }

                // 静止画取得
                Bitmap bmp = null;
                if ((device != null) && (camera != null))
                {
                    bmp = ImageAssistant.GetSnapshot(device, camera);
                }
                if (bmp != null)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NoCameraText.Visibility = Visibility.Collapsed;
                        try
                        {
                            if (cam.Tag != null)
                            {
                                // 直近の描画要求と一致する場合のみ描画
                                if (this.LastDrawPreviewControl == execControl && this.LastDrawPreviewCamera == camId)
                                {
                                    // The image is drawn only if the preview still has a Tag
                                    // (ClearPreview removes it) and this request is still the
                                    // latest recorded one.
                                    cam.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp, ImageAssistant.ConvertImageFormat.JPG);
                                }
                            }
                        }
                        finally
                        {
                            // The bitmap is disposed after conversion, whether or not it was
                            // drawn.
                            bmp?.Dispose();
                        }
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // With no snapshot, the no-camera text is shown only for the latest
                        // request.
                        if (this.LastDrawPreviewControl == execControl && this.LastDrawPreviewCamera == camId)
                        {
                            NoCameraText.Visibility = Visibility.Visible;
                        }
                    }));
                }

                Console.WriteLine("awaitend_camID:" + camId);
            });
        }

        /// <summary>
        /// ディスプレイ画像枠の描画
        /// </summary>
        /// <param name="camId">カメラID</param>
        /// <param name="camList">グリッド属性情報</param>
        private async void ImageSet(int camId, Dictionary<int, Grid> camList)
        {
            // The frame's parts are looked up on the UI thread before Task.Run, and the posted
            // callbacks reuse them.
            Image image = null;
            Viewbox vbox = null;
            Border border = null;

            this.GetGridItem(camList[camId], out border, out image, out vbox);

            await Task.Run(() =>
            {
                Console.WriteLine("awaitstart_camID:" + camId);
                // カメラ変数の初期化
                CameraModel camera = null;

                // データベースからカメラ情報取得
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(camId, ref camera);

                EquipmentModel device = null;
                if (camera != null)
                {
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, ref device);
                }

                // 静止画取得
                Bitmap bmp = null;
                if ((device != null) && (camera != null))
                {
                    bmp = ImageAssistant.GetSnapshot(device, camera);
                }
                if (bmp != null)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // On success the placeholder is hidden. A frame emptied while the fetch
                        // ran has no Tag and is not drawn.
                        vbox.Visibility = Visibility.Hidden;
                        try
                        {
                            if (image.Tag != null)
                            {
                                // 登録済みのカメラレイアウトデータに画像を描画する
                                image.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp, ImageAssistant.ConvertImageFormat.JPG);
                            }
                        }
                        finally
                        {
                            bmp?.Dispose();
                        }
                    }));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // With no snapshot, the frame shows its placeholder text.
                        vbox.Visibility = Visibility.Visible;
                    }));
                }
                Console.WriteLine("awaitend_camID:" + camId);
            });

        }

        /// <summary>
        /// グループリストディスプレイ画像枠の描画
        /// </summary>
        /// <param name="camId">カメラID</param>
        /// <param name="camList">グリッド属性情報</param>
        private void GroupListImageSet(int camId, Dictionary<int, Grid> camList)
        {
            // Runs synchronously on the loader thread started in
            // GroupTreeView_SelectedItemChanged. The frame lookups happen inside the posted
            // callbacks, on the UI thread that owns the controls.
            Console.WriteLine("awaitstart_camID:" + camId);
            // カメラ変数の初期化
            CameraModel camera = null;

            // データベースからカメラ情報取得
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(camId, ref camera);
            EquipmentModel device = null;
            if (camera != null)
            {
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, ref device);
            }

            // 静止画取得
            Bitmap bmp = null;
            if ((device != null) && (camera != null))
            {
                bmp = ImageAssistant.GetSnapshot(device, camera);
            }
            if (bmp != null)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Image image = null;
                    Viewbox vbox = null;
                    Border border = null;

                    this.GetGridItem(camList[camId], out border, out image, out vbox);

                    // The source is cleared first, so a frame never keeps an older picture.
                    image.Source = null;
                    vbox.Visibility = Visibility.Hidden;
                    try
                    {
                        if (image.Tag != null)
                        {
                            // 登録済みのカメラレイアウトデータに画像を描画する
                            image.Source = ImageAssistant.ConvertBitmapToBitmapImage(bmp, ImageAssistant.ConvertImageFormat.JPG);
                        }
                    }
                    finally
                    {
                        bmp?.Dispose();
                    }
                }));
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Image image = null;
                    Viewbox vbox = null;
                    Border border = null;

                    this.GetGridItem(camList[camId], out border, out image, out vbox);

                    image.Source = null;
                    // With no snapshot, the frame is emptied and shows its placeholder text.
                    vbox.Visibility = Visibility.Visible;
                }));
            }
            Console.WriteLine("awaitend_camID:" + camId);
        }

        /// <summary>
        /// レイアウトグリッドの区別要素（枠線要素、カメラ出力要素）の取得
        /// </summary>
        /// <param name="basegrid">ビデオ出力の基本要素のGrid</param>
        /// <param name="bdr">枠線要素</param>
        /// <param name="image">カメラ出力要素</param>
        /// <param name="vbox">簡易表示するための枠領域</param>
        private void GetGridItem(Grid basegrid, out Border bdr, out Image image, out Viewbox vbox)
        {
            // The outputs start as null and stay null if a part is missing. The Image is the
            // Border's Child, as GetImageControl builds it.
            image = null;
            vbox = null;
            bdr = null;
            foreach (var control in basegrid.Children)
            {
                if (control.GetType() == typeof(Border))
                {
                    bdr = control as Border;
                    image = (control as Border).Child as Image;
                }
                if (control.GetType() == typeof(Viewbox))
                {
                    vbox = control as Viewbox;
                }
            }
        }

        #endregion

        /// <summary>
        /// リロード前のフォルダ展開状態を引き継ぐ
        /// </summary>
        /// <param name="prevGroupList">リロード前のツリー</param>
        /// <param name="groupList">リロード後のツリー</param>
        private void SetPrevIsExpandedGroupList(
            IEnumerable<AsmTreeViewModel> prevGroupList,
            IEnumerable<AsmTreeViewModel> groupList)
        {
            // Nodes are matched by ID level by level, recursing where both have children. New
            // nodes with no match keep the loader's expansion state.
            foreach (AsmTreeViewModel prevItem in prevGroupList)
            {
                foreach (AsmTreeViewModel item in groupList)
                {
                    if (prevItem.ID == item.ID)
                    {
                        if (prevItem.Items.Count != 0 && item.Items.Count != 0)
                        {
                            this.SetPrevIsExpandedGroupList(prevItem.Items, item.Items);
                        }

                        item.IsExpanded = prevItem.IsExpanded;
                        break;
                    }
                }
            }
        }

        #region #REGION#＜反映処理＞

        /// <summary>
        /// 反映時の画面情報確認処理
        /// </summary>
        /// <returns>入力値が正しければtrue</returns>
        private bool CheckCameraGroupInfo()
        {
            // Both fields are checked, so both can turn red at once. The name must be 1 to
            // MAX_FOLDER_NAME_LENGTH (16) characters. The detail is optional and may be up to 64.
            bool result = true;

            // 名称
            if (!((CheckInputString)new CheckStringName(textItemName.Text, 1, MAX_FOLDER_NAME_LENGTH)).CheckInputData())
            {
                result = false;
                textItemName.Background = this._redBrush;
            }
            else if (textItemName.Background.Equals(this._redBrush))
            {
                textItemName.Background = this._baseBrush;
            }

            // 詳細
            if (string.IsNullOrEmpty(textItemDetail.Text))
            {
                if (textItemDetail.Background.Equals(this._redBrush))
                {
                    textItemDetail.Background = this._baseBrush;
                }
            }
            else if (!((CheckInputString)new CheckStringName(textItemDetail.Text, 1, 64)).CheckInputData())
            {
                result = false;
                textItemDetail.Background = this._redBrush;
            }
            else if (textItemDetail.Background.Equals(this._redBrush))
            {
                textItemDetail.Background = this._baseBrush;
            }

            return result;
        }

        /// <summary>
        /// 画面情報をGroupSettingModel情報に変換
        /// </summary>
        /// <returns>登録・更新情報モデル</returns>
        private GroupSettingModel SetCameraGroupInfo()
        {
            // The sequence number comes from _groupInfo, which GroupTreeView_SelectedItemChanged
            // sets.
            GroupSettingModel groupSettingInfo = new GroupSettingModel();

            groupSettingInfo.CameraGroupSeq = this._groupInfo.CameraGroupSeq;
            groupSettingInfo.GroupName = textItemName.Text;
            groupSettingInfo.ScreenCount = this._screenCount;
            groupSettingInfo.GroupDetail = textItemDetail.Text;

            // 表示されているGridを移し替えていく
            foreach (Grid control in LayoutGrid.Children)
            {
                Image cameraImageGrid = null;
                Viewbox cameraImageText = null;
                Border border = null;

                this.GetGridItem(control, out border, out cameraImageGrid, out cameraImageText);

                if (cameraImageGrid.Tag != null)
                {
                    var camara = (AsmTreeViewModel)cameraImageGrid.Tag;

                    GroupSettingInfoModel cameraSetting = new GroupSettingInfoModel();
                    cameraSetting.CameraId = camara.CameraID;
                    // AreaNo is the frame's index plus 1, the reverse of the AreaNo - 1 match done
                    // on selection, so the third frame is stored as 3. Empty frames produce no
                    // entry.
                    cameraSetting.AreaNo = LayoutGrid.Children.IndexOf(control) + 1;
                    cameraSetting.EquipmentId = camara.EquipmentID;

                    groupSettingInfo.SettingInfoCollection.Add(cameraSetting);
                }
            }

            return groupSettingInfo;
        }

        #region #REGION#＜同期化フォルダ情報＞

        /// <summary>
        /// グループ階層情報の作成
        /// </summary>
        /// <param name="hierarList">フォルダ情報リスト</param>
        /// <param name="hieGroupList">グループ配置情報リスト</param>
        private void GetHierarchyInfo(out List<HierarchySettingModel> hierarList, out List<HierarchyGroupModel> hieGroupList)
        {
            // ida is the folder-ID counter shared by every recursive call, so IDs are numbered 1,
            // 2, 3 in depth-first order across the whole tree.
            int ida = 0;

            hierarList = new List<HierarchySettingModel>();
            hieGroupList = new List<HierarchyGroupModel>();

            // 該当のグループ情報を列挙
            Collection<CameraGroupModel> groups = null;
            // The stored group list lets CreateHierarchyInfo turn each group's name into its
            // database ID.
            ASDBRemoteObjectManager.Instance.ASDB.GetGroupList(ref groups);

            // Only registered nodes are written, and order counts only those. An unstored node is
            // skipped together with its subtree.
            var listOfOrder = 0;
            foreach (AsmTreeViewModel item in GroupTreeView.ItemsSource)
            {
                if (item.RegistFlg != 0)
                {
                    this.CreateHierarchyInfo(item, 0, listOfOrder, ref ida, ref hierarList, ref hieGroupList, groups);
                    listOfOrder++;
                }
            }
        }

        /// <summary>
        /// ノードの階層情報を再帰的に作成
        /// </summary>
        /// <param name="sourceNode">制御対象のノード情報</param>
        /// <param name="parentID">制御対象の親ノードID</param>
        /// <param name="order">制御対象要素のリスト上の順番</param>
        /// <param name="id">採番済みのフォルダID</param>
        /// <param name="hierarList">フォルダ情報リスト</param>
        /// <param name="hieGroupList">グループ配置情報リスト</param>
        /// <param name="groups">登録済みグループ一覧</param>
        private void CreateHierarchyInfo(
            AsmTreeViewModel sourceNode,
            int parentID,
            int order,
            ref int id,
            ref List<HierarchySettingModel> hierarList,
            ref List<HierarchyGroupModel> hieGroupList,
            Collection<CameraGroupModel> groups)
        {
            // Example: root [A[g1, B[g2]], g3]. A gets ID 1 with parent 0 and order 0; g1 gets
            // folder 1, order 0; B gets ID 2 with parent 1 and order 1; g2 gets folder 2, order 0;
            // g3 gets folder 0, order 1.
            var recentNodeID = parentID;

            if (sourceNode.GroupInfo == null)
            {
                // フォルダのリストに自ノードをリストに追加
                HierarchySettingModel newHier = new HierarchySettingModel()
                {
                    ParentID = parentID,
                    HierarchyID = ++id,
                    ListOfOrder = order,
                    NodeName = sourceNode.Title,
                    NodeDetail = sourceNode.TitleDetail,
                };

                hierarList.Add(newHier);
                recentNodeID = newHier.HierarchyID;
            }
            else
            {
                // グループの場合は、グループ配置リストに登録
                HierarchyGroupModel newGroup = new HierarchyGroupModel()
                {
                    ListOfOrder = order,
                    HierarchyID = parentID,
                    GroupName = sourceNode.Title,
                    GroupDetail = sourceNode.TitleDetail,
                };

                // 登録済みグループから名称が一致するものを検索し、グループIDを設定
                foreach (CameraGroupModel item in groups)
                {
                    // The first stored group with an equal name supplies GroupID. Apply keeps
                    // group names unique, so there is at most one match.
                    if (item.GroupName == newGroup.GroupName)
                    {
                        newGroup.GroupID = item.GroupSeq;
                        break;
                    }
                }

                hieGroupList.Add(newGroup);
            }

            // Children get the folder's new ID as their parent, or for a group, the same parent
            // the group had. Order counts only registered children.
            int childOrder = 0;
            foreach (AsmTreeViewModel childItem in sourceNode.Items)
            {
                if (childItem.RegistFlg != 0)
                {
                    this.CreateHierarchyInfo(childItem, recentNodeID, childOrder, ref id, ref hierarList, ref hieGroupList, groups);
                    childOrder++;
                }
            }
        }
        #endregion
        #endregion
    }
}
