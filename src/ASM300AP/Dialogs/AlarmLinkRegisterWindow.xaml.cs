using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// AlarmLinkRegisterWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class AlarmLinkRegisterWindow : MahApps.Metro.Controls.MetroWindow, IDisposable
    {
        #region 情報を保持するインスタンス
        /// <summary>
        /// アラームリンク情報
        /// </summary>
        private AlarmLinkageModel _groupLinkageInfo = new AlarmLinkageModel();
        /// <summary>
        /// 外部デバイスリンクモデル種別
        /// </summary>
        private ExDeviceLinkageModel.ActionType _actType;
        /// <summary>
        /// 設定画面のモード
        /// </summary>
        private SetupEditType _editType;
        /// <summary>
        /// 外部デバイスリンク情報
        /// </summary>
        private ExDeviceLinkageModel _exdLinkageInfo;
        /// <summary>
        /// 外部デバイスリンクシーケンス番号
        /// </summary>
        private int _exdLinkageID;
        /// <summary>
        /// バックアップ用装置ID
        /// </summary>
        private int _eqID;
        /// <summary>
        /// バックアップ用カメラID
        /// </summary>
        private int _camID;
        /// <summary>
        /// カテゴリID
        /// </summary>
        private int _ctgID;
        /// <summary>
        /// エリアID
        /// </summary>
        private int _areaID;
        /// <summary>
        /// バックアップ用の動作対象ID
        /// </summary>
        private int _actTgtID;
        /// <summary>
        /// DataTable(アラーム一覧)
        /// </summary>
        private DataTable _alartTypeItems = new DataTable();
        /// <summary>
        /// DataTable(動作種別)
        /// </summary>
        private DataTable _actionTypeItems = new DataTable();
        /// <summary>
        /// ツリー抽出対象
        /// </summary>
        private string _filteringTree;
        /// <summary>
        /// 音声ファイル選択ダイアログ
        /// </summary>
        private OpenFileDialog _ofdSoundFileSelect = new OpenFileDialog();
        /// <summary>
        /// バックアップ用の音声ファイルパス
        /// </summary>
        private string _filePath;
        /// <summary>
        /// 外部デバイスリンクモデル-送信先カメラIDリストのバックアップ
        /// </summary>
        private Dictionary<int, Collection<LinkageCamData>> _camIDList;
        #endregion

        #region 設定値
        /// <summary>
        /// 表示名
        /// </summary>
        private const string DISPLAY_NAME = "Text";
        /// <summary>
        /// 値Name
        /// </summary>
        private const string VALUE_NAME = "Value";
        /// <summary>
        /// アラーム一覧
        /// </summary>
        private const string TABLE_NAME_ALARM_TYPE = "AlarmTypeTable";
        /// <summary>
        /// 動作種別
        /// </summary>
        private const string TABLE_NAME_ACTION_TYPE = "ActionTypeTable";
        /// <summary>
        /// 装置ツリー
        /// </summary>
        private const string FILTERING_TREE_EQUIPMENT = "treeEquipment";
        /// <summary>
        /// チェックツリー
        /// </summary>
        private const string FILTERING_TREE_CHK_EQUIPMENT = "treeChkEquipment";
        /// <summary>
        /// カテゴリ ツリー
        /// </summary>
        private const string FILTERING_TREE_CATEGORY = "treeCategory";
        /// <summary>
        /// エリアツリー
        /// </summary>
        private const string FILTERING_TREE_AREA = "treeArea";
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AlarmLinkRegisterWindow()
        {
            // InitializeComponent must run first so the named controls exist before
            // InitializeSetting binds their item sources.
            InitializeComponent();
            // btnSet_Click reads this mode to choose between the add and update database calls;
            // the other constructor starts in UpdateType instead.
            _editType = SetupEditType.AddType;
            // 画面初期化
            InitializeSetting();

            //メール設定を取得して画面に表示させる。
            innerMail.DispMailSettings();
            // イベントを初期化する
            SetEvent();

            // With null, DispExDeviceLinkage only applies defaults. It selects the first alarm
            // type and the first action type, which is always Group because GetActionType adds it
            // first, sets lighting and buzzer patterns 0 with times 10, and selects the first
            // preset row. SetEvent has already run here, so these selections raise the handlers it
            // attached, and those handlers build the tree and panels.
            DispExDeviceLinkage(null);
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataObj">画面表示情報</param>
        public AlarmLinkRegisterWindow(Object dataObj)
        {
            InitializeComponent();
            // Update mode is assumed up front and is reverted to AddType below when the argument
            // is neither model type.
            _editType = SetupEditType.UpdateType;
            // 画面初期化
            InitializeSetting();

            // The handlers are not attached yet on this path, so this constructor calls
            // DispAlarmType and DispActionType itself after loading the model, and it calls
            // SetEvent only once loading is finished.
            if (dataObj is AlarmLinkageModel)
            {
                // Returns the AlarmInfo whose AlarmID matches the record, or null when none
                // matches; with null, DispAlarmType leaves the tree unbuilt.
                var alarmInfo = DispCameraAlarmLinkage((AlarmLinkageModel)dataObj);
                DispAlarmType(alarmInfo);
                // Group is passed directly because an alarm linkage record carries no action type;
                // _actType is then set so the handlers' null-selection fallbacks resolve to Group.
                DispActionType(ExDeviceLinkageModel.ActionType.Group);
                _actType = ExDeviceLinkageModel.ActionType.Group;
            }
            else if (dataObj is ExDeviceLinkageModel)
            {
                var exD = (ExDeviceLinkageModel)dataObj;
                // Copies the record into the backup fields, including _actType, which the
                // DispActionType call below reads.
                var alarmInfo = DispExDeviceLinkage(exD);
                // Builds the source tree; SetTreeView consumes the backed-up equipment, camera,
                // category or checked-camera values to preselect the saved source.
                DispAlarmType(alarmInfo);
                // For PTZPreset this hands the saved action target to the camera tree, and for
                // Buzzer it shows the saved sound file; each backup is consumed once.
                DispActionType(_actType);

                // Lighting and buzzer patterns are selected only after DispActionType, which for
                // EXDevice calls SetLightingPattern on the inner panel; the enum values are cast
                // to int to match the combo values.
                innerExDeviceDisplay.cboLighting.SelectedValue = (int)exD.LightingType;
                innerExDeviceDisplay.cboBuzzer.SelectedValue = (int)exD.BuzzerType;
                // The panel's buzzer handler is invoked directly, with the combo as sender and no
                // event arguments, so its reaction to the loaded buzzer pattern is applied.
                innerExDeviceDisplay.cboBuzzer_SelectionChanged(innerExDeviceDisplay.cboBuzzer, null);
            }
            else
            {
                // Any other argument, including null, falls back to add mode, with the controls
                // left as InitializeSetting filled them.
                _editType = SetupEditType.AddType;
            }
            // イベントを初期化する
            SetEvent();
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }

        #region イベント

        /// <summary>
        /// アラーム種別選択済変更イベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void cboAlarmType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is the AlarmInfo object itself, because the alarm table's value column
            // holds AlarmInfo instances.
            AlarmInfo alarmInfo = (AlarmInfo)((ComboBox)sender).SelectedValue;
            // The action list is rebuilt on each alarm change because GetActionType offers Mail
            // only when the selected alarm is a face-matching one.
            _actionTypeItems = GetActionType();

            // Replacing the item source clears the current selection, which raises
            // cboActionType_SelectionChanged with a null value; that handler then falls back to
            // _actType.
            cboActionType.ItemsSource = ((IListSource)_actionTypeItems).GetList();
            // Reselects the previous action. If that action is not in the new list, for example
            // Mail after switching to a non-face alarm, the combo is left with no selection.
            cboActionType.SelectedValue = (int)_actType;
            // Rebuilds the source tree and the threshold display for the new alarm.
            DispAlarmType(alarmInfo);
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }

        /// <summary>
        /// 動作種別選択変更イベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void cboActionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 再生中を止める
            NativeMethods.PlaySound(null, IntPtr.Zero, PlaySoundFlags.SND_PURGE);
            //動作実施対象初期化
            ExDeviceLinkageModel.ActionType actionType = _actType;

            // The value is null while the list is being replaced; in that case the last known
            // action in _actType is kept.
            if (((ComboBox)sender).SelectedValue != null)
            {
                actionType = (ExDeviceLinkageModel.ActionType)((ComboBox)sender).SelectedValue;
            }

            // Shows only the panel for the new action; _actType is updated next so later
            // null-selection fallbacks use it.
            DispActionType(actionType);
            _actType = actionType;

            // The tree depends on the action (Group, Mail and face alarms each get a different
            // tree), so it is rebuilt with isHierarchy false, which also clears the chosen alarm
            // source.
            SetTreeView(false);
            btnSet.IsEnabled = CheckCurrentSetting();
            // Resets the preset combo for camera 0 with value 1 selected, dropping preset names
            // loaded for a previously chosen PTZ camera.
            SetcPTZPresetNo(0, 1);
        }

        /// <summary>
        /// ツリー フィルタ 検索クリックイベント
        /// </summary>
        /// <param name="sender">イベント引数</param>
        /// <param name="e">イベント引数</param>
        private async void TreeFilter_FilterButtonClick(object sender, FilterButtonClickEventArgs e)
        {
            // A null search string does nothing.
            if (e.InputString != null)
            {
                // ItemsSource is read here on the UI thread, because WPF controls may only be
                // touched from their own thread; the worker below receives only the collection.
                var itemsSource = tvwAlarmSrc.ItemsSource;
                // The search runs on a thread-pool thread and the handler awaits it, so the window
                // stays responsive during the search.
                await Task.Run(() =>
                {
                    // _filteringTree, set by SetTreeView, tells which kind of tree is shown, and
                    // so which search helper and item type apply.
                    if (_filteringTree == FILTERING_TREE_EQUIPMENT && itemsSource != null)
                    {
                        TreeViewItemAssistant.SearchTreeViewModel(e.InputString, itemsSource as ObservableCollection<AsmTreeViewModel>);
                    }
                    else if (_filteringTree == FILTERING_TREE_CHK_EQUIPMENT && itemsSource != null)
                    {
                        // The check tree holds CheckTreeViewModel items, so it needs the
                        // check-tree search helper.
                        CheckTreeViewItemAssistant.SearchCheckTreeViewItem(e.InputString, itemsSource as ObservableCollection<CheckTreeViewModel>);
                    }
                    else if (_filteringTree == FILTERING_TREE_CATEGORY && itemsSource != null)
                    {
                        // Category trees also hold AsmTreeViewModel items and use the same helper
                        // as the equipment tree.
                        TreeViewItemAssistant.SearchTreeViewModel(e.InputString, itemsSource as ObservableCollection<AsmTreeViewModel>);
                    }
                });
            }
        }

        /// <summary>
        /// カメラ選択クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void CameraRbtn_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the tree with isHierarchy false; the rebuild also clears the current alarm
            // source and the filter text.
            SetTreeView(false);
        }

        /// <summary>
        /// 装置選択クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void FolderRbtn_Click(object sender, RoutedEventArgs e)
        {
            // Same rebuild as CameraRbtn_Click but with isHierarchy true.
            SetTreeView(true);
        }
        /// <summary>
        /// アラーム発生元 装置左マウスダウンイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">マウスボタンイベント引数</param>
        private void TreeViewItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // sender is expected to be the clicked AsmTreeViewModel, since this handler is passed
            // to the tree helpers in SetTreeView; for any other sender only the set button is
            // re-evaluated.
            if (sender.GetType() == typeof(AsmTreeViewModel))
            {
                AsmTreeViewModel model = sender as AsmTreeViewModel;
                // Nodes with neither a category nor an area are equipment or camera nodes;
                // category and area nodes take the else branch.
                if (model.CategoryID == 0 && model.AreaID == 0)
                {
                    // アラームタイプ判定変数
                    string alarmType = "";
                    // With no alarm selected the name stays empty, so none of the Contains checks
                    // below match.
                    if (cboAlarmType.SelectedValue != null)
                    {
                        alarmType = ((AlarmInfo)cboAlarmType.SelectedValue).AlarmName;
                    }
                    // アクション種別
                    ExDeviceLinkageModel.ActionType actType = _actType;
                    // The combo's current action is preferred over the cached _actType when it has
                    // a value.
                    if (cboActionType.SelectedValue != null)
                    {
                        actType = (ExDeviceLinkageModel.ActionType)cboActionType.SelectedValue;
                    }
                    // In these cases only camera nodes are accepted, and a click on an equipment
                    // node (CameraID 0) keeps the previous source. The checks are substring
                    // matches, so any alarm name containing "ALL" qualifies.
                    if (((actType == ExDeviceLinkageModel.ActionType.Group)
                      || (alarmType.Contains("EMERGENCY REC")))
                      || (alarmType.Contains("ASR500"))
                      || (alarmType.Contains("ALL")))
                    {
                        // アクションがグループの場合
                        // または、アラームタイプにEMERGENCY RECまたはASR500またはALLが含まれる場合
                        // カメラのみ選択可能
                        if (model.CameraID != 0)
                        {
                            // アラーム発生元に選択した内容を表示
                            lblAlarmSrc.Text = model.Title;
                            // The Tag keeps the whole model, from which GetAlarmLinkageInfo and
                            // GetSelectData read EquipmentID and CameraID.
                            lblAlarmSrc.Tag = model;
                        }
                    }
                    else
                    {
                        // 装置選択可能
                        // アラーム発生元に選択した内容を表示
                        lblAlarmSrc.Text = model.Title;
                        // Other alarm and action combinations also accept equipment nodes, which
                        // carry CameraID 0.
                        lblAlarmSrc.Tag = model;
                    }
                }
                else
                {
                    // カテゴリー/エリア選択可能
                    // アラーム発生元に選択した内容を表示
                    lblAlarmSrc.Text = model.Title;
                    // Category and area nodes put a plain int in Tag instead of the model;
                    // GetSelectData treats any non-model Tag as that int and writes it to
                    // Category.
                    if (model.CategoryID == 0)
                    {
                        // Example: an area node with CategoryID 0 and AreaID 5 stores 5.
                        lblAlarmSrc.Tag = model.AreaID;
                    }
                    else
                    {
                        // Example: a category node with CategoryID 3 stores 3, so GetSelectData
                        // saves Category 3 with EquipmentID and CameraID 0.
                        lblAlarmSrc.Tag = model.CategoryID;
                    }
                }
            }
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }

        /// <summary>
        /// 外部デバイスリンク設定画面のツリーのクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">マウスボタンイベント引数</param>
        private void TreeViewItem_CheckChanged(object sender, RoutedEventArgs e)
        {
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }

        /// <summary>
        /// PTZ プリセットNoの表示を設定する
        /// </summary>
        /// <param name="cameraID">カメラ番号</param>
        /// <param name="index">カメラに該当するプリセット番号</param>
        private void SetcPTZPresetNo(int cameraID, int index)
        {
            // Resets the inner preset panel first, so its combo holds its default rows, which the
            // loop below reads as (text, value) pairs.
            innerPTZPreset.InitializeSetting();

            // A new table is built instead of editing the bound rows, because the loop is
            // enumerating the combo's current items.
            DataTable items = new DataTable();
            items.Columns.Add(DISPLAY_NAME, typeof(string));
            items.Columns.Add(VALUE_NAME, typeof(int));

            // カメラ別プリセット情報一覧の取得
            List<PresetInfoModel> list = new List<PresetInfoModel>();
            // Fills list with this camera's saved presets; if none come back, every default text
            // is kept.
            ASDBRemoteObjectManager.Instance.ASDB.GetPresetInfoList(cameraID, ref list);

            // アイテムソースの取得
            foreach (DataRowView item in innerPTZPreset.cboPTZPresetNo.Items)
            {
                string presetName = string.Empty;
                // プリセット名を取得する
                foreach (PresetInfoModel preset in list)
                {
                    // Preset IDs count from 0 while the combo values start at 1, so PresetID is
                    // shifted by one and compared as text. For example, a preset with PresetID 2
                    // renames the row whose value is 3.
                    if ((preset.PresetID + 1).ToString() == item.Row[1].ToString())
                    {
                        presetName = preset.PresetName;
                        break;
                    }
                }

                // プリセット名が取得できなかった場合のみ、そのまま登録する
                if (presetName == string.Empty)
                {
                    // Column 0 holds the display text and column 1 the value, in the DISPLAY_NAME
                    // and VALUE_NAME order used for the new table.
                    items.Rows.Add(new object[] { item.Row[0], item.Row[1] });
                }
                // 上記以外は、プリセット名を登録する
                else
                {
                    items.Rows.Add(new object[] { presetName, item.Row[1] });
                }
            }

            // 設定内容の更新
            innerPTZPreset.cboPTZPresetNo.ItemsSource = null;
            // With ItemsSource cleared, the display and value paths are set before the new rows
            // are bound.
            innerPTZPreset.cboPTZPresetNo.DisplayMemberPath = DISPLAY_NAME;
            innerPTZPreset.cboPTZPresetNo.SelectedValuePath = VALUE_NAME;
            innerPTZPreset.cboPTZPresetNo.ItemsSource = ((IListSource)items).GetList();
            // The index argument is a preset value, not a position, so 1 selects the first preset.
            innerPTZPreset.cboPTZPresetNo.SelectedValue = index;
        }
        /// <summary>
        /// アクション カメラ装置マウスダウンイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">マウスボタンイベント引数</param>
        private void tvwActionCamTree_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // As in TreeViewItem_MouseLeftButtonDown, sender is the clicked tree model; other
            // senders and equipment nodes (CameraID 0) change nothing.
            AsmTreeViewModel model = sender as AsmTreeViewModel;

            if ((model != null) && (model.CameraID != 0))
            {
                // アクション対象に選択した内容を表示
                innerPTZPreset.lblActionTargetIP.Text = model.Title;
                // Tag holds the camera ID as an int; GetSelectData casts it for ActionTargetID,
                // and CheckCurrentSetting requires it for PTZPreset.
                innerPTZPreset.lblActionTargetIP.Tag = model.CameraID;

                // Loads that camera's preset names and selects preset value 1.
                SetcPTZPresetNo(model.CameraID, 1);
            }

            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }

        /// <summary>
        /// ヘッダーのメーリングリスト選択ボタン 選択イベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MailList_Header_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Passes the header state to the inner mail control, then re-evaluates the set button;
            // the Unchecked handler below does the same with false.
            innerMail.chkMailingList_CheckedChanged(true);
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }

        /// <summary>
        /// ヘッダーのメーリングリスト選択ボタン 選択解除イベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void MailList_Header_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            innerMail.chkMailingList_CheckedChanged(false);
            //設定ボタン有効化
            btnSet.IsEnabled = CheckCurrentSetting();
        }
        /// <summary>
        /// 設定ボタン クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private async void btnSet_Click(object sender, RoutedEventArgs e)
        {
            // Access guarded by NotifySettingsAssistant.SemaphoreDataBaseAccess is serialized.
            // Waiting asynchronously keeps the UI thread free, and the finally block releases the
            // semaphore on every exit, including the early returns.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                // ユーザー情報取得
                UserDataModel model = null;
                // Admin rights are checked again at save time, not only when the button state is
                // computed.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref model);
                if (model.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    return;
                }
                // The saved record kind follows the action combo: Group writes an alarm linkage,
                // and every other action writes an external-device linkage.
                if ((ExDeviceLinkageModel.ActionType)cboActionType.SelectedValue == ExDeviceLinkageModel.ActionType.Group)
                {
                    AlarmLinkageModel glmSetInfo = new AlarmLinkageModel();
                    //DB保存用の情報を装置から取得する
                    if (GetAlarmLinkageInfo(ref glmSetInfo) == false)
                    {
                        // GetAlarmLinkageInfo returns false when the source, the alarm type or the
                        // group is missing.
                        MessageBox.Show(SettingMessageResource.COM_MSG_GROUP_LINKAGE_REG_DATA_ERR, MainAPResource.COM_MSG_CAPTION_INPUTERR, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                        return;
                    }

                    // 外部デバイス連動情報が存在すれば、追加モードにする
                    if (_exdLinkageInfo != null)
                    {
                        // The dialog was opened on an external-device linkage and the user
                        // switched to Group, so the record changes kind: a new alarm linkage is
                        // added and the old external-device linkage is deleted below.
                        if (_exdLinkageInfo.ExDeviceLinkageID > 0)
                        {
                            _editType = SetupEditType.AddType;
                        }
                    }

                    int ret = 0;
                    int id = 0;
                    // 登録
                    if (_editType == SetupEditType.AddType)
                    {
                        // id is filled by the call; on a duplicate result it becomes the ID that
                        // the overwrite below targets.
                        ret = (int)ASDBRemoteObjectManager.Instance.ASDB.AddAlarmLinkageSetting(glmSetInfo, ref id);
                        if (_exdLinkageInfo != null)
                        {
                            if (_exdLinkageInfo.ExDeviceLinkageID > 0)
                            {
                                Collection<int> exdList = new Collection<int>();
                                exdList.Add(_exdLinkageInfo.ExDeviceLinkageID);
                                // The old external-device record is deleted right after the add
                                // call, before the duplicate check below.
                                ASDBRemoteObjectManager.Instance.ASDB.DeleteExDeviceLinkage(exdList);
                            }
                        }
                    }
                    else
                    {
                        // Update mode reaches here when the dialog was opened on an alarm linkage,
                        // so glmSetInfo carries that record's AlarmLinkageID from
                        // GetAlarmLinkageInfo.
                        ret = (int)ASDBRemoteObjectManager.Instance.ASDB.UpdateAlarmLinkageSetting(glmSetInfo, ref id);
                    }

                    // DB状態判別
                    if (ret == 2)
                    {
                        // 重複エラーが発生した場合
                        MessageBoxResult result = ShowDuplication();
                        // Cancel returns with nothing overwritten and the dialog still open;
                        // finally still releases the semaphore.
                        if (result == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                        else
                        {
                            // On OK, the ID returned by the first call is copied into the model so
                            // the update targets that record.
                            glmSetInfo.AlarmLinkageID = id;
                            ASDBRemoteObjectManager.Instance.ASDB.UpdateAlarmLinkageSetting(glmSetInfo, ref id);
                        }
                    }
                }
                else
                {
                    ExDeviceLinkageModel exDevMod = new ExDeviceLinkageModel();
                    // GetSelectData returns false only when a non-Mail action has no alarm source;
                    // in that case no record is written.
                    if (GetSelectData(out exDevMod))
                    {
                        // アラーム連動情報が存在すれば、追加モードにする
                        if (_groupLinkageInfo != null)
                        {
                            // The reverse change of kind: a dialog opened on an alarm linkage now
                            // saves an external-device action, so the action is added as new and
                            // the alarm linkage is deleted afterwards.
                            if (_groupLinkageInfo.AlarmLinkageID > 0)
                            {
                                _editType = SetupEditType.AddType;
                            }
                        }

                        // bUpdFlg tells SetExDeviceLinkage to update the record named by
                        // exDevMod.ExDeviceLinkageID, which comes from _exdLinkageID, instead of
                        // adding one.
                        bool bUpdFlg = false;
                        // 登録
                        if (_editType == SetupEditType.UpdateType)
                        {
                            bUpdFlg = true;
                        }

                        int id = 0;
                        // 更新
                        var ret = (int)ASDBRemoteObjectManager.Instance.ASDB.SetExDeviceLinkage(exDevMod, bUpdFlg, ref id);

                        // DB状態判別
                        if (ret == 2)
                        {
                            // 重複エラーが発生した場合
                            MessageBoxResult result = ShowDuplication();
                            if (result == MessageBoxResult.Cancel)
                            {
                                return;
                            }
                            else
                            {
                                // On OK, the save is repeated with the update flag set to true,
                                // passing the id filled by the first call.
                                ASDBRemoteObjectManager.Instance.ASDB.SetExDeviceLinkage(exDevMod, true , ref id);
                            }
                        }

                        // The old alarm linkage is deleted only after the external-device record
                        // has been written.
                        if (_groupLinkageInfo != null)
                        {
                            if (_groupLinkageInfo.AlarmLinkageID > 0)
                            {
                                // アラーム連動情報を削除
                                Collection<int> glmList = new Collection<int>();
                                glmList.Add(_groupLinkageInfo.AlarmLinkageID);
                                ASDBRemoteObjectManager.Instance.ASDB.DeleteAlarmLinkageSetting(glmList);
                            }
                        }
                    }
                }

                // Flags that settings changed while the system may be running, for MasterWindow to
                // act on.
                MasterWindow._dbUnsyncFlg = true; // システム稼働中でDB不整合が発生する場合、true設定

                // 再生中を止める
                NativeMethods.PlaySound(null, IntPtr.Zero, PlaySoundFlags.SND_PURGE);
                // Any test sound was stopped just before; DialogResult true reports success to the
                // code that opened this dialog.
                DialogResult = true;
                Close();
            }
            finally
            {
                // Released on every path, including returns and exceptions, so later saves are not
                // blocked.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
        /// <summary>
        /// 音声ファイル選択ボタンを押下した場合のイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnSoundFileSelect_Click(object sender, EventArgs e)
        {
            // Restricts the picker to .wav files, the files the buzzer test plays through
            // PlaySound.
            _ofdSoundFileSelect.Filter = "wav files (*.wav)|*.wav";

            // ShowDialog returns a nullable bool, and only an explicit true (the user confirmed a
            // file) is handled.
            if (_ofdSoundFileSelect.ShowDialog() == true)
            {
                // ファイル名のみ表示
                string[] splitFilePath = _ofdSoundFileSelect.FileName.Split('\\');
                // 音声ファイル名
                innerBuzzerRumbling.lblActionTargetIP.Text = splitFilePath[splitFilePath.Length - 1];
                // 参照先フォルダを選択したファイルがあるフォルダに設定
                _ofdSoundFileSelect.InitialDirectory = _ofdSoundFileSelect.FileName.Replace("\\" + splitFilePath[splitFilePath.Length - 1], "");
                // 音声ファイルパス
                innerBuzzerRumbling.lblActionTargetIP.Tag = _ofdSoundFileSelect.FileName;
                // ブザーテストボタンを有効にする。
                innerBuzzerRumbling.btnBuzzerTest.IsEnabled = true;
                //設定ボタン有効化
                btnSet.IsEnabled = CheckCurrentSetting();
            }
        }

        /// <summary>
        /// ブザーテストボタンを押下した場合のイベント
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnBuzzerTest_Click(object sender, EventArgs e)
        {
            // SND_ASYNC makes PlaySound return at once while the sound keeps playing, and
            // SND_FILENAME makes the Tag's full path the sound name. A later PlaySound call with
            // SND_PURGE, as in the action-change and save handlers, stops it.
            try
            {
                // 音声ファイル再生
                NativeMethods.PlaySound((string)innerBuzzerRumbling.lblActionTargetIP.Tag, IntPtr.Zero, PlaySoundFlags.SND_ASYNC | PlaySoundFlags.SND_FILENAME);
            }
            catch (FileNotFoundException fna)
            {
                // Logs the message and stack trace under this window's name before telling the
                // user the file was not found.
                APLog.Print("AlarmLinkRegisterWindow", APLog.LogLevel.Error, "btnBuzzerTest_Click() ERROR Message = " + fna.Message + ", StackTrace = " + fna.StackTrace);
                // 音声ファイルが見つからないエラー
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_FILE_NOT_FOUND, SettingMessageResource.COM_MSG_CAPTION_MUSIC_ERROR, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }
            catch (Exception ex)
            {
                // Any other exception is reported to the user as an invalid sound file format.
                APLog.Print("AlarmLinkRegisterWindow", APLog.LogLevel.Error, "btnBuzzerTest_Click() ERROR Message = " + ex.Message + ", StackTrace = " + ex.StackTrace);
                // 無効な形式の音声ファイルエラー
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_INVALID_FORMAT, SettingMessageResource.COM_MSG_CAPTION_MUSIC_ERROR, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 画面初期化
        /// </summary>
        public void InitializeSetting()
        {
            // The alarm table's value column holds AlarmInfo objects. Code that sets
            // cboAlarmType.SelectedValue, such as DispCameraAlarmLinkage, therefore passes an
            // instance taken from _alartTypeItems.
            _alartTypeItems = GetAlarmType();
            cboAlarmType.ItemsSource = ((IListSource)_alartTypeItems).GetList();
            cboAlarmType.DisplayMemberPath = DISPLAY_NAME;
            cboAlarmType.SelectedValuePath = VALUE_NAME;

            // This action list is replaced again whenever the alarm type changes.
            _actionTypeItems = GetActionType();
            cboActionType.ItemsSource = ((IListSource)_actionTypeItems).GetList();
            cboActionType.DisplayMemberPath = DISPLAY_NAME;
            cboActionType.SelectedValuePath = VALUE_NAME;

            // The sound picker starts in the wav folder under the application's assembly path,
            // until a file is chosen or a saved path is loaded.
            _ofdSoundFileSelect.InitialDirectory = ConstantManager.GetAssemblyPath() + @"\wav";
            _ofdSoundFileSelect.FileName = "";

            // Starts in camera mode; the tree itself is built when an alarm type is first
            // displayed.
            CameraRbtn.IsChecked = true;
        }

        /// <summary>
        /// イベント初期化
        /// </summary>
        private void SetEvent()
        {
            // In the update constructor these handlers are attached only after the record is
            // loaded, so loading does not trigger them; in the add constructor the defaults are
            // selected after this call and do trigger them.
            cboAlarmType.SelectionChanged += cboAlarmType_SelectionChanged;
            cboActionType.SelectionChanged += cboActionType_SelectionChanged;
            // The sound-file and test buttons live in the inner buzzer panel but are handled here,
            // because the chosen path is kept in that panel's label Tag.
            innerBuzzerRumbling.btnSoundFileSelect.Click += btnSoundFileSelect_Click;
            innerBuzzerRumbling.btnBuzzerTest.Click += btnBuzzerTest_Click;
            innerMail.MailListHeaderChkBox.Checked += MailList_Header_CheckBox_Checked;
            innerMail.MailListHeaderChkBox.Unchecked += MailList_Header_CheckBox_Unchecked;
        }

        /// <summary>
        /// アラーム一覧取得
        /// </summary>
        /// <returns>表示対象一覧データ</returns>
        private DataTable GetAlarmType()
        {
            DataTable lstResult = new DataTable(TABLE_NAME_ALARM_TYPE);
            lstResult.Columns.Add(DISPLAY_NAME, typeof(string));
            lstResult.Columns.Add(VALUE_NAME, typeof(AlarmInfo));
            // One row per entry of the alarm linkage dictionary, in its enumeration order, with
            // the alarm name as the row text.
            foreach (KeyValuePair<int, AlarmInfo> item in AlarmLinkageManager.Instance.AlrarmLinkageInfoList)
            {
                // The "ALL" alarm is left out only when the ExDevice setting is 0; any other
                // value, for example 2, keeps it.
                if (!((item.Value.AlarmName == "ALL") && (ConstantManager.Instance.GetAsInt("ExDevice") == 0)))
                {
                    // The value cell stores the AlarmInfo itself, not its ID.
                    lstResult.Rows.Add(new object[] { item.Value.AlarmName, item.Value });
                }
            }
            return lstResult;
        }

        /// <summary>
        /// 動作種別取得
        /// </summary>
        /// <returns>表示対象一覧データ</returns>
        private DataTable GetActionType()
        {
            // 動作種別一覧生成
            DataTable lstResult = new DataTable(TABLE_NAME_ACTION_TYPE);
            lstResult.Columns.Add(DISPLAY_NAME, typeof(string));
            // Action values are stored as int, so code that selects an action assigns
            // SelectedValue with an (int) cast to match the column.
            lstResult.Columns.Add(VALUE_NAME, typeof(int));

            // Group is always the first row, so SelectedIndex 0 selects Group.
            lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_GROUP, ExDeviceLinkageModel.ActionType.Group });

            // Only the value 1 adds EXDevice (and Mail); any other value offers Group, PTZPreset
            // and Buzzer only.
            if (ConstantManager.Instance.GetAsInt("ExDevice") == 1)
            {
                lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_EX_DEVICE, ExDeviceLinkageModel.ActionType.EXDevice });
                lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_PTZ_PRESET, ExDeviceLinkageModel.ActionType.PTZPreset });
                lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_BUZZER, ExDeviceLinkageModel.ActionType.Buzzer });

                // Mail depends on the currently selected alarm, which is why
                // cboAlarmType_SelectionChanged rebuilds this list.
                if (CheckTypeFaceMatching())
                    lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_MAIL, ExDeviceLinkageModel.ActionType.Mail });
            }
            else
            {
                lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_PTZ_PRESET, ExDeviceLinkageModel.ActionType.PTZPreset });
                lstResult.Rows.Add(new object[] { SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_BUZZER, ExDeviceLinkageModel.ActionType.Buzzer });
            }

            return lstResult;
        }

        /// <summary>
        /// アラーム連動画面に情報を表示する。
        /// </summary>
        /// <param name="group">グループ連動情報</param>
        /// <returns>対象のアラーム情報</returns>
        private AlarmInfo DispCameraAlarmLinkage(AlarmLinkageModel group)
        {
            // Null is returned when no alarm row has the record's AlarmType.
            AlarmInfo alarm = null;
            // Keeps the loaded record; btnSet_Click reads its AlarmLinkageID to decide on add mode
            // and to delete it when the kind changes.
            _groupLinkageInfo = group;
            // Backed up for SetDeviceTreeView, which selects the saved camera or equipment and
            // then resets both to 0.
            _eqID = group.EquipmentID;
            _camID = group.CameraID;

            // Selects the record's monitoring group in the inner group panel.
            innerGroupDisplay.SetGroupComboBox(_groupLinkageInfo.GroupSeq);

            foreach (DataRow item in _alartTypeItems.Rows)
            {
                AlarmInfo alarmInfo = (AlarmInfo)item[VALUE_NAME];
                if (alarmInfo.AlarmID == _groupLinkageInfo.AlarmType)
                {
                    // The alarm is selected before the action list is rebuilt, so GetActionType
                    // decides on the Mail entry for this alarm.
                    cboAlarmType.SelectedValue = alarmInfo;
                    alarm = alarmInfo;
                    break;
                }
            }
            _actionTypeItems = GetActionType();

            cboActionType.ItemsSource = ((IListSource)_actionTypeItems).GetList();
            // Selects Group by its int value, matching the table's value column.
            cboActionType.SelectedValue = (int)ExDeviceLinkageModel.ActionType.Group;
            return alarm;
        }

        /// <summary>
        /// 外部デバイスリンク情報を画面に表示する。
        /// </summary>
        /// <param name="exD">外部デバイスリンク情報</param>
        /// <returns>表示対象アラーム情報</returns>
        private AlarmInfo DispExDeviceLinkage(ExDeviceLinkageModel exD)
        {
            // Null is returned when exD is null or its alarm type is not in the list.
            AlarmInfo alarm = null;

            if (exD != null)
            {
                _exdLinkageInfo = exD;
                // GetSelectData uses this as the ID of the record to update; it stays 0 when no
                // external-device record was loaded.
                _exdLinkageID = exD.ExDeviceLinkageID;
                // The equipment and camera backups are consumed by SetDeviceTreeView, and the
                // category backup by SetCategoryTreeView.
                _eqID = exD.EquipmentID;
                _camID = exD.CameraID;
                _ctgID = exD.Category;
                _areaID = exD.Category;
                // DispActionType and the handlers read _actType as the fallback action.
                _actType = exD.Action;
                // Consumed once by DispActionType when it builds the PTZ camera tree, then reset
                // to 0.
                _actTgtID = exD.ActionTargetID;
                // Consumed once by DispActionType for the Buzzer panel, then set to null.
                _filePath = exD.BuzzerFilePath;

                var colmMailSettingList = exD.MailSettingList;
                // Consumed by SetDeviceCheckTreeView to re-check the saved mail cameras.
                _camIDList = exD.CamIDList;

                foreach (DataRow item in _alartTypeItems.Rows)
                {
                    AlarmInfo alarmInfo = (AlarmInfo)item[VALUE_NAME];
                    if (alarmInfo.AlarmID == exD.AlarmType)
                    {
                        cboAlarmType.SelectedValue = alarmInfo;
                        alarm = alarmInfo;
                        break;
                    }
                }

                _actionTypeItems = GetActionType();

                cboActionType.ItemsSource = ((IListSource)_actionTypeItems).GetList();
                // Matches the int value column of the action table.
                cboActionType.SelectedValue = (int)exD.Action;

                innerExDeviceDisplay.cboLightingTime.SelectedValue = exD.LightingTime;
                innerExDeviceDisplay.cboBuzzerTime.SelectedValue = exD.BuzzerTime;
                // Loads preset names for the saved PTZ target camera and selects the saved preset
                // value.
                SetcPTZPresetNo(exD.ActionTargetID, exD.PTZPreset);
                // Face-matching thresholds and per-level buzzer patterns are copied to the
                // external-device panel whatever the action is.
                innerExDeviceDisplay.Threshold1 = exD.Threshold1;
                innerExDeviceDisplay.Threshold2 = exD.Threshold2;
                innerExDeviceDisplay.Threshold3 = exD.Threshold3;
                innerExDeviceDisplay.Threshold4 = exD.Threshold4;
                innerExDeviceDisplay.B_Time1 = exD.BuzzerType1;
                innerExDeviceDisplay.B_Time2 = exD.BuzzerType2;
                innerExDeviceDisplay.B_Time3 = exD.BuzzerType3;
                innerExDeviceDisplay.B_Time4 = exD.BuzzerType4;
                // The thresholds are shown only for an external-device action on a face-matching
                // alarm.
                if ((_actType == ExDeviceLinkageModel.ActionType.EXDevice) && (CheckTypeFaceMatching()))
                {
                    innerExDeviceDisplay.ChangeThresholdDisp(true);
                }
                else
                {
                    innerExDeviceDisplay.ChangeThresholdDisp(false);
                }

                // The mail panel receives the saved setting list before DispMailSettings redraws
                // it.
                innerMail.MailIDList = colmMailSettingList;
                innerMail.txtMailTitle.Text = exD.Title;
                innerMail.txtMailMessage.Text = exD.Message;
                innerMail.DispMailSettings();

                // The saved sound path is split on backslashes: the last part becomes the picker's
                // file name and the part before it the starting folder, so a path ending in
                // \wav\alarm.wav starts in that wav folder with alarm.wav.
                string[] splitFilePath = exD.BuzzerFilePath.Split('\\');

                _ofdSoundFileSelect.InitialDirectory = exD.BuzzerFilePath.Replace("\\" + splitFilePath[splitFilePath.Length - 1], "");
                _ofdSoundFileSelect.FileName = splitFilePath[splitFilePath.Length - 1];
            }
            else
            {
                // A new record starts from the first alarm and the first action (Group), lighting
                // and buzzer pattern 0, lighting and buzzer time 10, and the first preset row.
                cboAlarmType.SelectedIndex = 0;
                cboActionType.SelectedIndex = 0;
                innerExDeviceDisplay.cboLighting.SelectedValue = 0;
                innerExDeviceDisplay.cboLightingTime.SelectedValue = 10;
                innerExDeviceDisplay.cboBuzzer.SelectedValue = 0;
                innerExDeviceDisplay.cboBuzzerTime.SelectedValue = 10;
                innerPTZPreset.cboPTZPresetNo.SelectedIndex = 0;
            }

            return alarm;
        }

        /// <summary>
        /// 新規グループリンク情報を取得する
        /// </summary>
        /// <param name="glm">新規アラーム連動情報</param>
        /// <returns>false:接続先カメラ未設定</returns>
        private bool GetAlarmLinkageInfo(ref AlarmLinkageModel glm)
        {
            // A group linkage needs all three inputs: a source, an alarm type and a group.
            if (lblAlarmSrc.Tag == null
              || cboAlarmType.SelectedIndex == -1
              || innerGroupDisplay.cboGroup.SelectedIndex == -1)
            {
                return false;
            }

            int eqId = 0;
            // A non-model Tag (a category or area ID) leaves the equipment and camera IDs at 0.
            if (lblAlarmSrc.Tag.GetType() == typeof(AsmTreeViewModel))
            {
                eqId = ((AsmTreeViewModel)lblAlarmSrc.Tag).EquipmentID;
            }
            int camId = 0;
            if (lblAlarmSrc.Tag.GetType() == typeof(AsmTreeViewModel))
            {
                camId = ((AsmTreeViewModel)lblAlarmSrc.Tag).CameraID;
            }
            AlarmInfo alarmInfo = (AlarmInfo)cboAlarmType.SelectedValue;

            // The group combo's value is a GroupSettingModel, and only its CameraGroupSeq is
            // stored.
            int groupSeq = ((GroupSettingModel)innerGroupDisplay.cboGroup.SelectedValue).CameraGroupSeq;
            glm.EquipmentID = eqId;                         // 送信元装置ID
            glm.CameraID = camId;                           // 送信元カメラID
            glm.AlarmType = alarmInfo.AlarmID;              // アラーム種別
            glm.GroupSeq = groupSeq;                        // グループ連動対象の場合、監視グループシーケンス番号
            // In add mode AlarmLinkageID keeps the new model's default.
            if (_editType == SetupEditType.UpdateType)
            {
                glm.AlarmLinkageID = _groupLinkageInfo.AlarmLinkageID;  // アラームのシーケンス番号
            }

            // Returns true with the caller's model filled in place.
            return true;
        }

        /// <summary>
        /// 外部デバイスリンク情報を取得する。
        /// </summary>
        /// <param name="exDevMod">out外部デバイスリンク情報</param>
        /// <returns>false:接続先カメラ未設定</returns>
        private bool GetSelectData(out ExDeviceLinkageModel exDevMod)
        {
            // A fresh model is created, so any field not set below keeps the model's default.
            exDevMod = new ExDeviceLinkageModel();

            // 外部デバイスリンクシーケンス番号
            exDevMod.ExDeviceLinkageID = _exdLinkageID;

            // An alarm type is expected here; CheckCurrentSetting enables the set button only when
            // one is selected.
            AlarmInfo alarm = (AlarmInfo)cboAlarmType.SelectedValue;

            // アラーム種別
            exDevMod.AlarmType = alarm.AlarmID;
            // 動作種別
            exDevMod.Action = (ExDeviceLinkageModel.ActionType)cboActionType.SelectedValue;

            // Mail takes its cameras from the check tree instead, so it needs no single alarm
            // source.
            if (exDevMod.Action != ExDeviceLinkageModel.ActionType.Mail)
            {
                if (lblAlarmSrc.Tag == null)
                {
                    return false;
                }

                // A tree model supplies equipment and camera with Category 0; otherwise the Tag is
                // the int ID of a category or area node and goes to Category.
                if (lblAlarmSrc.Tag.GetType() == typeof(AsmTreeViewModel))
                {
                    exDevMod.EquipmentID = ((AsmTreeViewModel)lblAlarmSrc.Tag).EquipmentID;
                    exDevMod.CameraID = ((AsmTreeViewModel)lblAlarmSrc.Tag).CameraID;
                    exDevMod.Category = 0;
                }
                else
                {
                    exDevMod.EquipmentID = 0;
                    exDevMod.CameraID = 0;
                    exDevMod.Category = (int)lblAlarmSrc.Tag;
                }
            }
            // Each action fills its own fields and writes fixed values into the other actions'
            // fields: patterns 0, times 10, thresholds 0.5, 1.0, 1.5 and 2.0, preset 1, and empty
            // strings.
            switch (exDevMod.Action)
            {
                // グループ連動は設定項目なし
                case ExDeviceLinkageModel.ActionType.Group:
                    // Group needs only the common fields set above.
                    break;
                // 外部機器動作
                case ExDeviceLinkageModel.ActionType.EXDevice:
                    // 動作対象名称 
                    exDevMod.ActionTargetID = (int)innerExDeviceDisplay.lblActionTargetIP.Tag;
                    // ライティングパターン
                    if (innerExDeviceDisplay.cboLighting.SelectedValue != null)
                    {
                        // The action target just above is the ExDeviceID that DispActionType
                        // stored in the label Tag; each combo is read only when it has a
                        // selection, so an empty one keeps the model's default.
                        exDevMod.LightingType = (ExDeviceLinkageModel.LightingPattern)innerExDeviceDisplay.cboLighting.SelectedValue;
                    }
                    // ライティング時間
                    if (innerExDeviceDisplay.cboLightingTime.SelectedValue != null)
                    {
                        exDevMod.LightingTime = (int)innerExDeviceDisplay.cboLightingTime.SelectedValue;
                    }
                    // ブザーパターン
                    if (innerExDeviceDisplay.cboBuzzer.SelectedValue != null)
                    {
                        exDevMod.BuzzerType = (ExDeviceLinkageModel.BuzzerPattern)innerExDeviceDisplay.cboBuzzer.SelectedValue;
                    }
                    // ブザー時間
                    if (innerExDeviceDisplay.cboBuzzerTime.SelectedValue != null)
                    {
                        exDevMod.BuzzerTime = (int)innerExDeviceDisplay.cboBuzzerTime.SelectedValue;
                    }
                    // ブザーパターンHigh
                    exDevMod.BuzzerType1 = (ExDeviceLinkageModel.BuzzerPattern)innerExDeviceDisplay.B_Time1;
                    // ブザーパターンMid
                    exDevMod.BuzzerType2 = (ExDeviceLinkageModel.BuzzerPattern)innerExDeviceDisplay.B_Time2;
                    // ブザーパターンLow
                    exDevMod.BuzzerType3 = (ExDeviceLinkageModel.BuzzerPattern)innerExDeviceDisplay.B_Time3;
                    // ブザーパターンLow-Low
                    exDevMod.BuzzerType4 = (ExDeviceLinkageModel.BuzzerPattern)innerExDeviceDisplay.B_Time4;
                    //（顔照合用）閾値1
                    exDevMod.Threshold1 = innerExDeviceDisplay.Threshold1;
                    //（顔照合用）閾値2
                    exDevMod.Threshold2 = innerExDeviceDisplay.Threshold2;
                    //（顔照合用）閾値3
                    exDevMod.Threshold3 = innerExDeviceDisplay.Threshold3;
                    //（顔照合用）閾値4
                    exDevMod.Threshold4 = innerExDeviceDisplay.Threshold4;
                    // プリセット
                    exDevMod.PTZPreset = 1;
                    // 音声ファイルパス
                    exDevMod.BuzzerFilePath = "";
                    // メール件名
                    exDevMod.Title = "";
                    // メール本文
                    exDevMod.Message = "";

                    break;
                case ExDeviceLinkageModel.ActionType.PTZPreset:
                    // The target is the camera ID stored by tvwActionCamTree_MouseLeftButtonDown,
                    // and the preset is the selected value, counting from 1.
                    exDevMod.ActionTargetID = (int)innerPTZPreset.lblActionTargetIP.Tag;
                    exDevMod.PTZPreset = (int)innerPTZPreset.cboPTZPresetNo.SelectedValue;

                    exDevMod.LightingType = 0;
                    exDevMod.LightingTime = 10;
                    exDevMod.BuzzerType = 0;
                    exDevMod.BuzzerTime = 10;
                    exDevMod.BuzzerType1 = 0;
                    exDevMod.BuzzerType2 = 0;
                    exDevMod.BuzzerType3 = 0;
                    exDevMod.BuzzerType4 = 0;
                    exDevMod.Threshold1 = 0.5;
                    exDevMod.Threshold2 = 1.0;
                    exDevMod.Threshold3 = 1.5;
                    exDevMod.Threshold4 = 2.0;
                    exDevMod.BuzzerFilePath = "";
                    exDevMod.Title = "";
                    exDevMod.Message = "";
                    break;
                case ExDeviceLinkageModel.ActionType.Buzzer:
                    exDevMod.ActionTargetID = 0;
                    // The full path kept by the file picker or restored by DispActionType.
                    exDevMod.BuzzerFilePath = innerBuzzerRumbling.lblActionTargetIP.Tag.ToString();

                    exDevMod.LightingType = 0;
                    exDevMod.LightingTime = 10;
                    exDevMod.BuzzerType = 0;
                    exDevMod.BuzzerTime = 10;
                    exDevMod.BuzzerType1 = 0;
                    exDevMod.BuzzerType2 = 0;
                    exDevMod.BuzzerType3 = 0;
                    exDevMod.BuzzerType4 = 0;
                    exDevMod.Threshold1 = 0.5;
                    exDevMod.Threshold2 = 1.0;
                    exDevMod.Threshold3 = 1.5;
                    exDevMod.Threshold4 = 2.0;
                    exDevMod.PTZPreset = 1;
                    exDevMod.Title = "";
                    exDevMod.Message = "";

                    break;
                case ExDeviceLinkageModel.ActionType.Mail:
                    // The check tree built by SetDeviceCheckTreeView; its top level is read as
                    // equipment nodes.
                    Collection<CheckTreeViewModel> checkModels = (Collection<CheckTreeViewModel>)tvwAlarmSrc.ItemsSource;

                    foreach (CheckTreeViewModel equipmentModel in checkModels)
                    {
                        // Top-level items with CameraID 0 are equipment, and only their direct
                        // children are scanned.
                        if (equipmentModel.CameraID == 0)
                        {
                            foreach (CheckTreeViewModel cameraModel in equipmentModel.Items)
                            {

                                // Checked cameras are grouped by equipment ID. For example,
                                // cameras 4 and 7 checked under equipment 2 give CamIDList[2] with
                                // two LinkageCamData entries holding their camera IDs and GUIDs.
                                if (cameraModel.IsChecked && cameraModel.CameraID != 0)// チェックが入ったカメラのみを保持する
                                {
                                    // A collection is added the first time an equipment ID is met,
                                    // so later cameras of that equipment append to it.
                                    if (exDevMod.CamIDList.ContainsKey(cameraModel.EquipmentID) == false)
                                    {
                                        // EquipmentIDが無い場合、Collectionを生成
                                        exDevMod.CamIDList.Add(cameraModel.EquipmentID, new Collection<LinkageCamData>());
                                    }

                                    // 装置ID単位のCollectionにデータを設定
                                    exDevMod.CamIDList[cameraModel.EquipmentID].Add(new LinkageCamData(cameraModel.CameraID, cameraModel.GUID));

                                }
                            }
                        }
                    }

                    // メールタイトル
                    exDevMod.Title = innerMail.txtMailTitle.Text;
                    // メール本文
                    exDevMod.Message = innerMail.txtMailMessage.Text;
                    // メールの所属するメール番号のリストを取得して保存する。
                    exDevMod.MailSettingList = innerMail.GetCheckedSettings();

                    exDevMod.ActionTargetID = 0;
                    exDevMod.LightingType = 0;
                    exDevMod.LightingTime = 10;
                    exDevMod.BuzzerType = 0;
                    exDevMod.BuzzerTime = 10;
                    exDevMod.BuzzerType1 = 0;
                    exDevMod.BuzzerType2 = 0;
                    exDevMod.BuzzerType3 = 0;
                    exDevMod.BuzzerType4 = 0;
                    exDevMod.Threshold1 = 0.5;
                    exDevMod.Threshold2 = 1.0;
                    exDevMod.Threshold3 = 1.5;
                    exDevMod.Threshold4 = 2.0;
                    exDevMod.PTZPreset = 1;
                    exDevMod.BuzzerFilePath = "";
                    break;
            }
            // Every path past the source check returns true.
            return true;
        }

        /// <summary>
        /// 現在の接続先カメラを反映するかをチェックする
        /// </summary>
        /// <returns>接続先カメラを反映するか、反映しないか</returns>
        private bool CheckCurrentSetting()
        {
            bool buttonFlag = false;

            // ユーザー情報取得
            UserDataModel model = null;
            // The user record is fetched from the database on every call, and this method runs
            // after most selection changes.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref model);
            if (model.AdminFlag == 0)
            {
                // Also writes the button state directly; callers then assign the same false
                // result.
                btnSet.IsEnabled = false;
                return buttonFlag;
            }
            // チェック対象の情報がなければ処理しない
            if (cboActionType.SelectedValue != null && cboAlarmType.SelectedValue != null)
            {

                // Group and EXDevice need only an alarm source; PTZPreset also needs the chosen
                // camera and Buzzer the chosen sound file.
                switch ((ExDeviceLinkageModel.ActionType)cboActionType.SelectedValue)
                {
                    case ExDeviceLinkageModel.ActionType.Group:
                        if (lblAlarmSrc.Tag != null)
                            buttonFlag = true;
                        break;

                    case ExDeviceLinkageModel.ActionType.EXDevice:
                        if (lblAlarmSrc.Tag != null)
                            buttonFlag = true;
                        break;

                    case ExDeviceLinkageModel.ActionType.PTZPreset:
                        if (lblAlarmSrc.Tag != null && innerPTZPreset.lblActionTargetIP.Tag != null)
                            buttonFlag = true;
                        break;

                    case ExDeviceLinkageModel.ActionType.Buzzer:
                        if (lblAlarmSrc.Tag != null && innerBuzzerRumbling.lblActionTargetIP.Tag != null)
                            buttonFlag = true;
                        break;

                    // For face alarms, Mail needs at least one checked camera in the check tree;
                    // for other alarms it needs an alarm source picked in the equipment tree.
                    case ExDeviceLinkageModel.ActionType.Mail:
                        // メール入力が必須の場合の処理。(専用アラームのみで使用想定）
                        if (CheckTypeFace())
                        {
                            if (cboActionType.SelectedValue != null
                             && (ExDeviceLinkageModel.ActionType)cboActionType.SelectedValue == ExDeviceLinkageModel.ActionType.Mail)
                            {
                                Collection<CheckTreeViewModel> checkModels = (Collection<CheckTreeViewModel>)tvwAlarmSrc.ItemsSource;

                                foreach (CheckTreeViewModel equipmentModel in checkModels)
                                {
                                    // Only equipment nodes with children are scanned; the break
                                    // below leaves only the inner loop, but the flag is already
                                    // true by then.
                                    if (equipmentModel.CameraID == 0 && equipmentModel.Items.Count > 0)
                                    {
                                        foreach (CheckTreeViewModel cameraModel in equipmentModel.Items)
                                        {

                                            if (cameraModel.IsChecked)// チェックが入ったカメラのみを保持する
                                            {
                                                buttonFlag = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // メール入力が必須でない場合の処理。
                        else if (lblAlarmSrc.Tag != null)
                        {
                            buttonFlag = true;
                        }

                        break;

                    // Any other action value leaves the button disabled.
                    default:
                        break;
                }
            }

            return buttonFlag;
        }

        /// <summary>
        /// アラーム種別表示操作
        /// </summary>
        private void DispAlarmType(AlarmInfo alarm)
        {
            // Null means the record's alarm was not found, so the tree is not rebuilt.
            if (alarm == null)
            {
                return;
            }

            // Rebuilding with isHierarchy false also clears the selected alarm source and the
            // filter text.
            SetTreeView(false);

            // The external-device panel shows thresholds only for face-matching alarms.
            if (CheckTypeFaceMatching() == true)
            {
                innerExDeviceDisplay.ChangeThresholdDisp(true);
            }
            else
            {
                innerExDeviceDisplay.ChangeThresholdDisp(false);
            }
        }

        /// <summary>
        /// 動作種別表示操作 
        /// </summary>
        /// <param name="actionType">アクションタイプ</param>
        private void DispActionType(ExDeviceLinkageModel.ActionType actionType)
        {
            // All five inner panels are hidden first, so at most one is visible afterwards.
            innerGroupDisplay.Visibility = Visibility.Collapsed;
            innerExDeviceDisplay.Visibility = Visibility.Collapsed;
            innerPTZPreset.Visibility = Visibility.Collapsed;
            innerBuzzerRumbling.Visibility = Visibility.Collapsed;
            innerMail.Visibility = Visibility.Collapsed;
            switch (actionType)
            {
                case ExDeviceLinkageModel.ActionType.Group:
                    innerGroupDisplay.Visibility = Visibility.Visible;
                    break;

                case ExDeviceLinkageModel.ActionType.EXDevice:

                    innerExDeviceDisplay.Visibility = Visibility.Visible;

                    // Reads the external-device setting from the database and looks up its device
                    // type's capability level.
                    ExDeviceSetting info = new ExDeviceSetting();
                    // DBから外部デバイス設定を取得する
                    ASDBRemoteObjectManager.Instance.ASDB.GetExDeviceSetting(ref info);
                    // 外部デバイス種別から外部デバイス情報を取得する
                    var exDeviceInfo = ExDeviceInfoManager.Instance.GetAsExDeviceInfo(info.ExDeviceType);
                    // Level1 to Level5 map to lighting pattern arguments 1 to 5; any other level
                    // leaves the lighting patterns as they were.
                    switch (exDeviceInfo.Level)
                    {
                        case ExDeviceInfoManager.ExDeviceLevel.Level1:
                            innerExDeviceDisplay.SetLightingPattern(1);
                            break;
                        case ExDeviceInfoManager.ExDeviceLevel.Level2:
                            innerExDeviceDisplay.SetLightingPattern(2);
                            break;
                        case ExDeviceInfoManager.ExDeviceLevel.Level3:
                            innerExDeviceDisplay.SetLightingPattern(3);
                            break;
                        case ExDeviceInfoManager.ExDeviceLevel.Level4:
                            innerExDeviceDisplay.SetLightingPattern(4);
                            break;
                        case ExDeviceInfoManager.ExDeviceLevel.Level5:
                            innerExDeviceDisplay.SetLightingPattern(5);
                            break;
                        default:
                            break;
                    }

                    // 動作対象名称
                    innerExDeviceDisplay.lblActionTargetIP.Text = info.IPAddress;
                    // 動作対象名称Tag
                    innerExDeviceDisplay.lblActionTargetIP.Tag = info.ExDeviceID;

                    // The source label is shown again in case Mail hid it.
                    lblAlarmSrc.Visibility = Visibility.Visible;
                    if (CheckTypeFaceMatching() == true)
                    {
                        innerExDeviceDisplay.ChangeThresholdDisp(true);
                    }
                    else
                    {
                        innerExDeviceDisplay.ChangeThresholdDisp(false);
                    }
                    break;

                case ExDeviceLinkageModel.ActionType.PTZPreset:

                    innerPTZPreset.Visibility = Visibility.Visible;

                    // 動作対象名称
                    innerPTZPreset.lblActionTargetIP.Text = "";
                    // 動作対象名称Tag
                    innerPTZPreset.lblActionTargetIP.Tag = null;
                    // The camera tree is built with the saved target _actTgtID and this window's
                    // click handler; the target label was emptied just before, so
                    // CheckCurrentSetting waits for a camera click.
                    innerPTZPreset.SetActionCamTree(tvwActionCamTree_MouseLeftButtonDown, null, _actTgtID);

                    //動作対象
                    _actTgtID = 0;

                    lblAlarmSrc.Visibility = Visibility.Visible;
                    break;
                case ExDeviceLinkageModel.ActionType.Buzzer:

                    innerBuzzerRumbling.Visibility = Visibility.Visible;

                    // The sound label is emptied, so a file must be chosen unless a saved path is
                    // pending.
                    innerBuzzerRumbling.lblActionTargetIP.Text = "";
                    innerBuzzerRumbling.lblActionTargetIP.Tag = null;
                    lblAlarmSrc.Visibility = Visibility.Visible;

                    // _filePath is non-null only after a record is loaded; it is applied once and
                    // set to null at the end of this block.
                    if (_filePath != null)
                    {
                        string[] splitFilePath = _filePath.Split('\\');
                        // 音声ファイル名
                        innerBuzzerRumbling.lblActionTargetIP.Text = splitFilePath[splitFilePath.Length - 1];
                        // 音声ファイルパス
                        innerBuzzerRumbling.lblActionTargetIP.Tag = _filePath;
                        // ブザーテストボタンを有効にする。
                        innerBuzzerRumbling.btnBuzzerTest.IsEnabled = true;
                        _filePath = null;
                    }
                    else
                    {
                        // ブザーテストボタンを無効にする。
                        innerBuzzerRumbling.btnBuzzerTest.IsEnabled = false;
                    }

                    break;
                case ExDeviceLinkageModel.ActionType.Mail:
                    innerMail.Visibility = Visibility.Visible;
                    // Mail hides the source label because its cameras are picked by check boxes in
                    // the tree.
                    lblAlarmSrc.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 重複が発生したことを通知する
        /// </summary>
        /// <returns>はい/いいえ</returns>
        private MessageBoxResult ShowDuplication()
        {
            // メッセージ表示
            MessageBoxResult result = MessageBox.Show(SettingMessageResource.COM_MSG_GROUP_LINKAGE_UPD_DIALOG,
                                                      Properties.Resources.COMMON_0005,
                                                      MessageBoxButton.OKCancel,
                                                      MessageBoxImage.Question,
                                                      MessageBoxResult.OK,
                                                      MessageBoxOptions.None);
            // OK means overwrite the duplicate; Cancel stops the save.
            return result;
        }

        /// <summary>
        /// 選択中のアラーム種別が顔照合対象かを確認
        /// </summary>
        /// <returns>表示成否</returns>
        private bool CheckTypeFace()
        {
            // True for either face alarm kind; CheckCurrentSetting and SetTreeView use it to give
            // Mail the check tree.
            return CheckTypeFaceMatching() || CheckTypeUnregistFace();
        }

        /// <summary>
        /// 選択中のアラーム種別が顔照合のMatching対象かを確認
        /// </summary>
        /// <returns>顔照合対象可否</returns>
        private bool CheckTypeFaceMatching()
        {
            // A substring test of the alarm name against the face-matching alarm text from
            // FMServerDataManager; false when no alarm is selected.
            bool ret = false;

            // 顔照合対象のアラームの場合
            if (cboAlarmType.SelectedValue != null
             && ((AlarmInfo)cboAlarmType.SelectedValue).AlarmName.Contains(FMServerDataManager.Instance.FaceSeachAlarmMsg))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 選択中のアラーム種別が顔照合のUnReged対象かを確認
        /// </summary>
        /// <returns>顔照合対象可否</returns>
        private bool CheckTypeUnregistFace()
        {
            // The same substring test against the unregistered-face alarm text.
            bool ret = false;

            // 顔照合対象のアラームの場合
            if (cboAlarmType.SelectedValue != null
             && ((AlarmInfo)cboAlarmType.SelectedValue).AlarmName.Contains(FMServerDataManager.Instance.FaceSeachAlarmMsg2))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 装置ツリーを設定する
        /// </summary>
        /// <param name="isHierarchy">装置表示可能か</param>
        private void SetTreeView(bool isHierarchy)
        {
            // With no alarm selected, the tree and source label are left untouched.
            if (cboAlarmType.SelectedValue == null)
            {
                return;
            }

            // ツリーに設定するフォントサイズを取得
            double fontSize_S = ResourceAssistant.GetSmallFontSize(); // ツリーは一番小さいサイズを適用する
            // Top-level items are later set to this size and to bold.
            double fontSize_M = ResourceAssistant.GetMiddleFontSize();   // カメラは標準サイズを適用する

            // The selected alarm's equipment types decide which devices appear.
            AlarmInfo setAlarm = ((AlarmInfo)cboAlarmType.SelectedValue);

            // アクション種別
            ExDeviceLinkageModel.ActionType actType = _actType;
            // The combo's action wins over _actType when it has a value.
            if (cboActionType.SelectedValue != null)
            {
                actType = (ExDeviceLinkageModel.ActionType)cboActionType.SelectedValue;
            }
            // Listに保持した対象のみ表示する
            List<DBEquipmentType> targetList = new List<DBEquipmentType>();

            // 対象装置を子装置まで展開するか
            Dictionary<DBEquipmentType, bool> childList = new Dictionary<DBEquipmentType, bool>();

            // 装置種別Catalog
            Dictionary<DBEquipmentType, string> catalogList = new Dictionary<DBEquipmentType, string>();

            // Group shows four fixed equipment types plus the alarm's own types, with no per-type
            // child or catalog settings.
            if (actType == ExDeviceLinkageModel.ActionType.Group)
            {
                targetList.Add(DBEquipmentType.Monitor);
                targetList.Add(DBEquipmentType.EtDevice);
                targetList.Add(DBEquipmentType.EZViewer);
                targetList.Add(DBEquipmentType.WVSView);
                targetList.AddRange(setAlarm.EquipmentTypeList.Select(t => (DBEquipmentType)t.EquipmentType)); // the equipment whose cameras raise the alarm
            }
            else
            {
                // Other actions take the alarm's equipment types with their DispChild and Catalog
                // values; a repeated equipment type in EquipmentTypeList would make Dictionary.Add
                // throw.
                foreach (AlarmEquipmentInfo equipmentInfo in setAlarm.EquipmentTypeList)
                {
                    targetList.Add((DBEquipmentType)equipmentInfo.EquipmentType);
                    childList.Add((DBEquipmentType)equipmentInfo.EquipmentType, equipmentInfo.DispChild);
                    catalogList.Add((DBEquipmentType)equipmentInfo.EquipmentType, equipmentInfo.Catalog);
                }
            }

            // The tree, source label and filter are cleared before rebuilding, so any previous
            // selection is lost here.
            TreeView treeView = tvwAlarmSrc;
            treeView.ItemsSource = null;
            lblAlarmSrc.Text = null;
            lblAlarmSrc.Tag = null;

            TreeFilter.Text = null;

            // Non-face alarms always get the equipment tree, and face alarms get it for Group and
            // PTZPreset. For face alarms, Mail gets the check tree and the other actions get a
            // category or area tree.
            if (!CheckTypeFace() || actType == ExDeviceLinkageModel.ActionType.Group || actType == ExDeviceLinkageModel.ActionType.PTZPreset)
            {
                // 装置ツリー
                treeView.ItemContainerStyle = ResourceAssistant.GetResources("AsmTreeViewItemStyle") as Style;
                // mouseUp is null, so only the left-button down event selects a source.
                SetDeviceTreeView(treeView, isHierarchy, fontSize_S, TreeViewItem_MouseLeftButtonDown, null, targetList, childList, catalogList);

                // Tells TreeFilter_FilterButtonClick which search to run.
                _filteringTree = FILTERING_TREE_EQUIPMENT;
            }
            else if (actType == ExDeviceLinkageModel.ActionType.Mail)
            {
                // 動作対象チェックツリー応用
                treeView.ItemContainerStyle = ResourceAssistant.GetResources("ASMCheckTreeViewItemStyle") as Style;
                // Check changes only re-evaluate the set button; GetSelectData reads the checked
                // cameras at save time.
                SetDeviceCheckTreeView(treeView, isHierarchy, fontSize_S, TreeViewItem_CheckChanged, targetList);

                _filteringTree = FILTERING_TREE_CHK_EQUIPMENT;
            }
            else
            {
                // 動作対象通常ツリー
                treeView.ItemContainerStyle = ResourceAssistant.GetResources("AsmTreeViewItemStyle") as Style;
                // Unregistered-face alarms get the area tree and other face alarms the category
                // tree; both trees store the clicked ID as an int Tag.
                if (CheckTypeUnregistFace())
                {
                    SetAreaTreeView(treeView, fontSize_S, TreeViewItem_MouseLeftButtonDown);
                    _filteringTree = FILTERING_TREE_AREA;
                }
                else
                {
                    SetCategoryTreeView(treeView, fontSize_S, TreeViewItem_MouseLeftButtonDown);
                    _filteringTree = FILTERING_TREE_CATEGORY;
                }

            }

            // 最上位項目のフォント設定
            foreach (var item in treeView.Items)
            {
                // Top-level items are of either model type, depending on the branch taken above.
                if (item.GetType() == typeof(AsmTreeViewModel))
                {
                    ((AsmTreeViewModel)item).FontSize = fontSize_M;
                    ((AsmTreeViewModel)item).FontWeight = System.Windows.FontWeights.Bold;
                }
                else
                {
                    ((CheckTreeViewModel)item).FontSize = fontSize_M;
                    ((CheckTreeViewModel)item).FontWeight = System.Windows.FontWeights.Bold;
                }
            }

            // The camera and folder switches are hidden for "ALL" and face alarms, and for
            // "EMERGENCY REC" unless the action is Group; the filter box is shown in both
            // branches.
            if (setAlarm.AlarmName.Contains("ALL") || CheckTypeFace() ||
                (setAlarm.AlarmName.Contains("EMERGENCY REC") && actType != ExDeviceLinkageModel.ActionType.Group))
            {
                CameraRbtn.Visibility = Visibility.Collapsed;
                FolderRbtn.Visibility = Visibility.Collapsed;

                TreeFilter.Visibility = Visibility.Visible;
            }
            else
            {
                CameraRbtn.Visibility = Visibility.Visible;
                FolderRbtn.Visibility = Visibility.Visible;

                TreeFilter.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// デバイスツリーの全体数お描画処理
        /// </summary>
        /// <param name="treeView">表示対象ツリーコントロール</param>
        /// <param name="isHierarchy">装置表示可能か</param>
        /// <param name="fontSize_S">ツリー表示フォントサイズ</param>
        /// <param name="mouseDown">マウス(左)押下イベント</param>
        /// <param name="mouseUp">マウス(左)押し上げイベント</param>
        /// <param name="targetList">表示装置リスト</param>
        /// <param name="childList">表装置一覧子装置・子カメラも覧可能か</param>
        /// <param name="catalogList">カタログ枠の状態</param>
        private void SetDeviceTreeView(TreeView treeView, bool isHierarchy, double fontSize_S,
           MouseButtonEventHandler mouseDown, MouseButtonEventHandler mouseUp, List<DBEquipmentType> targetList, Dictionary<DBEquipmentType, bool> childList, Dictionary<DBEquipmentType, string> catalogList)
        {
            // デバイスツリーを生成
            treeView.ItemsSource = TreeViewItemAssistant.GetDeviceTreeViewItems(targetList, isHierarchy, fontSize_S, mouseDown, mouseUp, childList, catalogList, true);

            // 選択状態にする
            if (_camID == 0 && _eqID == 0)
            {
                // Nothing to preselect, and the backups are already 0.
                return;
            }

            AsmTreeViewModel selectedItem = null;
            // Walks the top-level equipment and their cameras, looking for the backed-up camera.
            foreach (AsmTreeViewModel eq in treeView.ItemsSource)
            {
                // カメラの設定を走査
                foreach (AsmTreeViewModel cam in eq.Items)
                {
                    // On a match the camera is selected and its equipment expanded; the break
                    // leaves only the camera loop.
                    if (_camID == cam.CameraID)
                    {
                        cam.IsSelected = true;
                        selectedItem = cam;
                        // ツリーを展開する
                        eq.IsExpanded = true;
                        break;
                    }
                }
                // カメラではない装置に設定がされている場合
                if (_camID == eq.CameraID && (_camID != 0 || _eqID == eq.EquipmentID))
                {
                    // A top-level item matches when its CameraID equals the backup and either that
                    // ID is non-zero or the equipment IDs agree. For example, backups of equipment
                    // 5 and camera 0 select the equipment node with ID 5.
                    eq.IsSelected = true;
                    selectedItem = eq;
                    break;
                }
            }
            //対象装置を選択済みにする
            if (selectedItem != null)
            {
                lblAlarmSrc.Text = selectedItem.Title;
                lblAlarmSrc.Tag = selectedItem;
            }

            // Cleared so later rebuilds, such as switching the action or the radio buttons, do not
            // reselect the loaded record.
            _eqID = 0;
            _camID = 0;
        }

        /// <summary>
        /// デバイスのチェックツリーを設定する。
        /// </summary>
        /// <param name="treeView">表示対象ツリーコントロール</param>
        /// <param name="isHierarchy">装置表示可能か</param>
        /// <param name="fontSize_S">ツリー表示フォントサイズ</param>
        /// <param name="checkChanged">チェック状態変更イベント</param>
        /// <param name="targetList">表示装置リスト</param>
        private void SetDeviceCheckTreeView(TreeView treeView, bool isHierarchy, double fontSize_S, RoutedEventHandler checkChanged, List<DBEquipmentType> targetList)
        {
            // デバイスツリーを生成
            treeView.ItemsSource = CheckTreeViewItemAssistant.GetDeviceTreeViewItems(targetList, isHierarchy, fontSize_S, checkChanged, null, false, true);

            // Each saved (equipment, camera, GUID) triple is searched for in every top-level
            // subtree.
            foreach (CheckTreeViewModel eq in treeView.ItemsSource)
            {
                if (_camIDList != null)
                {
                    foreach (KeyValuePair<int, Collection<LinkageCamData>> idPair in _camIDList)
                    {
                        foreach (LinkageCamData camData in idPair.Value)
                        {
                            // 保持しているカメラにチェックが入っていた場合・関連付けされている場合
                            SetTreeNodeCheckState(eq, idPair.Key, camData.CameraID, camData.GUID);
                        }
                    }
                }
            }

            // Cleared so later rebuilds start with nothing checked.
            _camIDList = null;
        }

        /// <summary>
        /// 装置のチェックボックスをチェックする。
        /// </summary>
        /// <param name="item">装置情報</param>
        /// <param name="eqID">装置id</param>
        /// <param name="checkCameraID">カメラID</param>
        /// <param name="guid">カメラGUID</param>
        private void SetTreeNodeCheckState(CheckTreeViewModel item, int eqID, int checkCameraID, string guid)
        {
            if (item != null)
            {
                // A node is checked only when equipment ID, camera ID and GUID all match, and a
                // matching node's children are not searched.
                if (item.EquipmentID == eqID && item.CameraID == checkCameraID && item.GUID == guid)
                {
                    item.IsChecked = true;
                }
                else
                {
                    foreach (CheckTreeViewModel cam in item.Items)
                    {
                        // Recurses through the child items, so nodes at any depth can be checked.
                        SetTreeNodeCheckState(cam, eqID, checkCameraID, guid);
                    }
                }
            }
        }

        /// <summary>
        /// カテゴリーツリーを設定する
        /// </summary>
        /// <param name="treeView">表示対象ツリーコントロール</param>
        private void SetCategoryTreeView(TreeView treeView, double fontSize_S, MouseButtonEventHandler mouseDown)
        {
            // ツリーの初期化
            treeView.ItemsSource = null;
            // Repeats the clearing that SetTreeView does, so this method also works when called on
            // its own.
            lblAlarmSrc.Text = null;
            lblAlarmSrc.Tag = null;
            TreeFilter.Text = null;

            // カテゴリーツリーを生成
            treeView.ItemsSource = TreeViewItemAssistant.GetCategoryTreeViewItem(fontSize_S, mouseDown);

            AsmTreeViewModel selectedItem = null;
            // Only top-level categories are compared, and a _ctgID of 0 selects nothing.
            foreach (AsmTreeViewModel ctgr in treeView.Items)
            {
                // カテゴリーの選択処理
                if (_ctgID != 0 && _ctgID == ctgr.CategoryID)
                {
                    ctgr.IsSelected = true;
                    selectedItem = ctgr;
                    break;
                }
            }

            // デフォルト名称の取得と表示・選択解除
            if (selectedItem != null)
            {
                lblAlarmSrc.Text = selectedItem.Title;
                // The Tag is the plain category ID, which GetSelectData saves as Category.
                lblAlarmSrc.Tag = selectedItem.CategoryID;
            }

            // Cleared so the loaded category is applied only once.
            _ctgID = 0;
        }

        /// <summary>
        /// Areaツリーを設定する
        /// </summary>
        /// <param name="treeView">表示対象ツリーコントロール</param>
        private void SetAreaTreeView(TreeView treeView, double fontSize_S, MouseButtonEventHandler mouseDown)
        {
            // ツリーの初期化
            treeView.ItemsSource = null;
            lblAlarmSrc.Text = null;
            lblAlarmSrc.Tag = null;

            TreeFilter.Text = null;

            // Areaツリーを生成
            treeView.ItemsSource = TreeViewItemAssistant.GetAreaTreeViewItem(fontSize_S, mouseDown);

            AsmTreeViewModel selectedItem = null;
            // Only top-level areas are compared, and an _areaID of 0 selects nothing.
            foreach (AsmTreeViewModel ctgr in treeView.Items)
            {
                // Areaの選択処理
                if (_areaID != 0 && _areaID == ctgr.AreaID)
                {
                    ctgr.IsSelected = true;
                    selectedItem = ctgr;
                    break;
                }
            }

            // デフォルト名称の取得と表示・選択解除
            if (selectedItem != null)
            {
                lblAlarmSrc.Text = selectedItem.Title;
                // The area ID is stored as Tag, and GetSelectData later saves it into Category.
                lblAlarmSrc.Tag = selectedItem.AreaID;
            }

            // Cleared after one use.
            _areaID = 0;
        }
        #endregion

        /// <summary>
        /// 後始末(継承IDisposable)
        /// </summary>
        /// <param name="disposing">disposedフラグ</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the two DataTables are released, and only when disposing is true.
            if (disposing)
            {
                // 内部で保持しているテーブルを破棄するこでメモリリークを抑制する
                if (_alartTypeItems != null)
                {
                    // Setting the field to null after disposing makes a second Dispose call skip
                    // it.
                    _alartTypeItems.Dispose();
                    _alartTypeItems = null;
                }

                if (_actionTypeItems != null)
                {
                    _actionTypeItems.Dispose();
                    _actionTypeItems = null;
                }

            }
        }

        /// <summary>
        /// 後始末(継承IDisposable)
        /// </summary>
        public void Dispose()
        {
            // Runs the managed cleanup, then tells the runtime that no finalizer needs to run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 設定モードの列挙
        /// </summary>
        private enum SetupEditType
        {
            /// <summary>
            /// 新規登録モード
            /// </summary>
            AddType,
            /// <summary>
            /// 更新モード
            /// </summary>
            UpdateType
        }

        /// <summary>
        /// サウンドファイル再生時に使用する値
        /// </summary>
        [Flags]
        public enum PlaySoundFlags : int
        {
            /// <summary>
            /// 再生が完了するまで返らない。
            /// </summary>
            SND_SYNC = 0x0000,
            /// <summary>
            /// 即座に返る。
            /// </summary>
            SND_ASYNC = 0x0001,
            /// <summary>
            /// デフォルトの音で止まるのを止める。
            /// </summary>
            SND_NODEFAULT = 0x0002,
            SND_MEMORY = 0x0004,
            /// <summary>
            /// 終わらない永久ループにする。PlaySoundを止めるまで。
            /// </summary>
            SND_LOOP = 0x0008,
            /// <summary>
            /// 現在再生している音はとめない。
            /// </summary>
            SND_NOSTOP = 0x0010,
            /// <summary>
            /// ドライバが使用中の場合は待たずに返る。
            /// </summary>
            SND_NOWAIT = 0x00002000,
            SND_ALIAS = 0x00010000,
            SND_ALIAS_ID = 0x00110000,
            /// <summary>
            /// With this flag PlaySound treats pszSound as a file path; btnBuzzerTest_Click
            /// combines it with SND_ASYNC.
            /// </summary>
            SND_FILENAME = 0x00020000,
            SND_RESOURCE = 0x00040004,
            /// <summary>
            /// Passed with a null sound name to stop the sound started by the buzzer test.
            /// </summary>
            SND_PURGE = 0x0040,
            SND_APPLICATION = 0x0080
        }
        /// <summary>
        /// Win32 API
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// P/Invoke into winmm.dll; the Unicode char set marshals the path as UTF-16, and the
            /// bool result reports whether the sound was started.
            /// </summary>
            [DllImport("winmm.dll", CharSet = CharSet.Unicode)]
            internal static extern bool PlaySound(
                string pszSound,
                IntPtr hmod,
                PlaySoundFlags fdwSound);
        }
    }
}
