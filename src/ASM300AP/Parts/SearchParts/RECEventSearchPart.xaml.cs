/*
 * Provides the recorder event search panel as a WPF user control. It builds three alternative
 * checkbox trees (recorder, group and map) and shows one of them, chosen by the radio buttons or
 * by the unit of the previous search. It fills the date and time inputs either from that previous
 * search or from the current clock, and enables the OK button only when CheckEventSearchCondition
 * finds a complete condition. Saved search state and tree check handling are delegated to a
 * RECEventSearchControl created in the constructor, so InitializeSetting must run after
 * construction before the trees exist. Dispose releases the SearchManager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Gui.ASM300AP;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// RECEventSearchPart.xaml の相互作用ロジック
    /// </summary>
    public partial class RECEventSearchPart : UserControl, IDisposable
    {
        #region delegate

        public delegate void StopPlayEvent();
        /// <summary>
        /// These public callback slots start as null, so whoever invokes them has to check for null
        /// first.
        /// </summary>
        public SearchCommonControl.StartPlayEvent StartPlay = null;
        public StopPlayEvent StopPlay = null;
        public SearchCommonControl.StopElseImageAreaEvent StopElseImageArea = null;
        public delegate void TabViewEvent(bool run);
        public TabViewEvent TabView=null;

      
        #endregion

        #region Property
        /// <summary>
        /// InputDateCheck clamps the date pickers to these bounds. SetDisplayDateTimeNow repeats
        /// the same two values as literals, so a change to the range has to be made in both places.
        /// </summary>
        private readonly DateTime MIN_DATE = new DateTime(2005, 1, 1, 0, 0, 0);
        private readonly DateTime MAX_DATE = new DateTime(2034, 12, 31, 23, 59, 59);

        /// <summary>
        /// Holds the root nodes of the recorder tree. SetTreeViewItem copies these same objects
        /// into the visible tree, so check states set in the view are kept on them until
        /// SetDeviceTreeItem rebuilds the list.
        /// </summary>
        private List<CheckTreeViewModel> _deviceItems = new List<CheckTreeViewModel>();
        /// <summary>
        /// Disposed and set to null in Dispose(bool).
        /// </summary>
        public SearchManager searchManager = new SearchManager();
        private List<CheckTreeViewModel> _groupItems = new List<CheckTreeViewModel>();
        private List<CheckTreeViewModel> _mapItems = new List<CheckTreeViewModel>();
        private Dictionary<int, string> _equipmentNameDictionary = new Dictionary<int, string>();
        private Dictionary<int, string> _cameraNameDictionary = new Dictionary<int, string>();
        private SearchResultCollection _tempSearchResultItems = new SearchResultCollection();
        private RECEventSearchControl _recEventSearchControl;

        /// <summary>
        /// A list assigned through this setter becomes the list that SetDeviceTreeItem later clears
        /// and refills in place. The same applies to GroupItems and MapItems.
        /// </summary>
        public List<CheckTreeViewModel> DeviceItems
        {
            get { return _deviceItems; }
            set { this._deviceItems = value; }
        }
        public List<CheckTreeViewModel> GroupItems
        {
            get { return _groupItems; }
            set { this._groupItems = value; }
        }
        public List<CheckTreeViewModel> MapItems
        {
            get { return _mapItems; }
            set { this._mapItems = value; }
        }
        public Dictionary<int, string> EquipmentNameDictionary
        {
            get { return _equipmentNameDictionary; }
            set { this._equipmentNameDictionary = value; }
        }
        public Dictionary<int, string> CameraNameDictionary
        {
            get { return _cameraNameDictionary; }
            set { this._cameraNameDictionary = value; }
        }
        /// <summary>
        /// The backing fields for this property and the next one are declared further down, just
        /// above InitializeSetting.
        /// </summary>
        public SearchCondition EventSearchCondition
        {
            get { return _eventSearchCondition; }
            set { this._eventSearchCondition = value; }
        }
        public SearchTargetEquipmentInfoCollection EventSearchTargetInfoCollection
        {
            get { return _eventSearchTargetInfoCollection; }
            set { this._eventSearchTargetInfoCollection = value; }
        }
        public SearchResultCollection TempSearchResultItems
        {
            get { return _tempSearchResultItems; }
            set { this._tempSearchResultItems = value; }
        }


        /// <summary>
        /// The tree builders bind each node's check handler to the instance that is current at
        /// build time. A control assigned here after InitializeSetting will only receive check
        /// events once the trees are rebuilt.
        /// </summary>
        public RECEventSearchControl recEventSearchControl
        {
            get { return _recEventSearchControl; }
            set { this._recEventSearchControl = value; }
        }

        /// <summary>
        /// Shared helper used to set up and display the hour and minute combo boxes.
        /// </summary>
        public SearchCommonControl _commonCtrl = new SearchCommonControl();

        #endregion
        /// <summary>
        /// Event検索対象単位種別
        /// </summary>
        public enum EventSearchUnit
        {
            /// <summary>
            /// SetTreeViewItem maps each value to one of the three root lists. The unit of the
            /// previous search is read back from SearchInfo.eventSearchUnit.
            /// </summary>
            Recorder,
            Group,
            Map
        }

        #region constructor

        public RECEventSearchPart()
        {
            // Must run first, because the date pickers wired below are created by the XAML.
            InitializeComponent();

            this._recEventSearchControl = new RECEventSearchControl();
            // Init receives this part, so the helper can reach the panel's controls and trees.
            this._recEventSearchControl.Init(this);

            // Reads SearchInfo, changes it and writes it back, so the change holds even if the
            // property returns a copy. With None set, InitializeSetting treats the panel as having
            // no previous search and defaults to the radio buttons and the current time.
            var rnfo = this._recEventSearchControl.SearchInfo;
            rnfo.searchType = SearchCommonControl.KindOfSearch.None;
            this._recEventSearchControl.SearchInfo = rnfo;

            // Both pickers share one handler that clamps the chosen date into MIN_DATE to
            // MAX_DATE.
            this.StartDatePicker.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(InputDateCheck);
            this.EndDatePicker.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(InputDateCheck);
        }

        /// <summary>
        /// 日時の入力チェック
        /// </summary>
        /// <param name="sender">DatePicker</param>
        /// <param name="arg"></param>
        private void InputDateCheck(Object sender, SelectionChangedEventArgs arg)
        {
            // The cast relies on this handler being attached only to the two DatePickers.
            DatePicker datePicker = (DatePicker)sender;

            // Clamps by rewriting Text, so a date in 2004 becomes the short date string of 1
            // January 2005. Setting Text can raise SelectedDateChanged again, but on that second
            // pass the date is inside the range and nothing changes.
            if (datePicker.DisplayDate < MIN_DATE)
            {
                datePicker.Text = MIN_DATE.ToShortDateString();
            }

            if (datePicker.DisplayDate > MAX_DATE)
            {
                datePicker.Text = MAX_DATE.ToShortDateString();
            }
        }

        #endregion constructor

        #region Public method
        private SearchCondition _eventSearchCondition;
        private SearchTargetEquipmentInfoCollection _eventSearchTargetInfoCollection;

        /// <summary>
        /// イベント検索画面初期化
        /// </summary>
        public void InitializeSetting()
        {
            // 時間の切り替え（開始時・終了時）
            this._commonCtrl.SetMarkAtDateTime(this.StartHourCmbBox, this.EndHourCmbBox, this.StartTimeCmbBox, this.EndTimeCmbBox);
            // ツリーアイテムセット
            this.SetDeviceTreeItem();
            // All three trees are rebuilt on every call, which drops any earlier checks. Only
            // after that can SetTreeViewItem pick one of them to show.
            this.SetGroupTreeItem();
            this.SetMapTreeItem();
            // ラジオボタン部分、選択された対象方法の取得
            bool? first = this.Recorder.IsChecked;
            bool? second = this.Group.IsChecked;
            bool? third = this.Map.IsChecked;

            var ri = this._recEventSearchControl.SearchInfo;

            if (ri.searchType != SearchCommonControl.KindOfSearch.None)
            {
                // With a previous search, all three flags are cleared and only its saved unit is
                // set. For example, a saved Group search shows the group tree even if the Recorder
                // radio button is checked.
                first = false;
                second = false;
                third = false;

                switch (ri.eventSearchUnit)
                {
                    case EventSearchUnit.Recorder:
                        first = true;
                        break;
                    case EventSearchUnit.Group:
                        second = true;
                        break;
                    case EventSearchUnit.Map:
                        third = true;
                        break;
                }
            }

            // The three checks are independent. If more than one flag is true, each call replaces
            // the tree source, so Map wins over Group and Group wins over Recorder.
            if (first == true)
            {
                this.SetTreeViewItem(EventSearchUnit.Recorder);
            }
            if (second == true)
            {
                this.SetTreeViewItem(EventSearchUnit.Group);
            }
            if (third == true)
            {
                this.SetTreeViewItem(EventSearchUnit.Map);
            }

            // A previous search restores its time range. Unit, event and text settings are
            // restored only when a saved condition exists.
            if (ri.searchType != SearchCommonControl.KindOfSearch.None)
            {
                this._recEventSearchControl.SetDisplaySearchTime();
                if (ri.eventSearchCondition != null)
                {
                    this._recEventSearchControl.SetDisplayEventSearchUnit();
                    this._recEventSearchControl.SetDisplayEventSearchEvent();
                    this._recEventSearchControl.SetDisplayEventSearchText();
                    // The IVMD checkboxes count in CheckEventSearchCondition only while this panel
                    // is enabled, so this result decides whether they can satisfy the event-type
                    // requirement.
                    if (this._recEventSearchControl.CheckFindRecorderEventSearch(new string[] {"HD600"}))
                    {
                        this.IVMDPanel.IsEnabled = true;
                    }
                    else
                    {
                        this.IVMDPanel.IsEnabled = false;
                    }
                }
                else
                {
                    // A previous search without a saved condition falls back to the first text and
                    // stream entries.
                    this.TextCmbBox.SelectedIndex = 0;
                    this.StreamCmbBox.SelectedIndex = 0;
                }
            }
            else
            {
                // No previous search: the start and end inputs are set to the current date and
                // time.
                this.SetDisplayDateTimeNow();
                //条件が直前ではない場合は、テキストコンボBOXの値を全文にする
                this.TextCmbBox.SelectedIndex = 0;
                this.StreamCmbBox.SelectedIndex = 0;
            }

            // The results grid is emptied on each initialization, so the count shows "0".
            this.SearchListDataGrid.Items.Clear();

            this.ResultCount.Text = this.SearchListDataGrid.Items.Count.ToString();

            // Sets the OK button's starting state from the restored or default inputs and the tree
            // that is now shown.
            if (CheckEventSearchCondition())
            {
                this.OkButton.IsEnabled = true;
            }
            else
            {
                this.OkButton.IsEnabled = false;
            }

            // Without the HeatMap option in the licence list, the Map radio button is hidden and
            // cannot be clicked.
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.HeatMap))
            {
                this.Map.Visibility = Visibility.Hidden;
                this.Map.IsEnabled = false;
            }

            //エラー状態の機器のチェックを外す
            var v = (MasterWindow)System.Windows.Application.Current.MainWindow;
            // Acts on whichever tree SetTreeViewItem has just installed. The hard cast requires
            // the application's main window to be a MasterWindow.
            v.MergeSearchDeviceTreeError(recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>);
        }

        /// <summary>
        /// Returns true only when all six date and time inputs have text, at least one event type
        /// is checked, the start is not after the end, and the shown tree has a qualifying checked
        /// item for a checked unit radio button.
        /// </summary>
        public bool CheckEventSearchCondition()
        {
            // This early exit is taken only when every one of the six controls is null.
            if (StartDatePicker == null
                && StartHourCmbBox == null
                && StartTimeCmbBox == null
                && EndDatePicker == null
                && EndHourCmbBox == null
                && EndTimeCmbBox == null)
            {
                return false;
            }

            // 検索開始時刻
            DateTime fromTime;
            DateTime endTime;
            if (this.StartDatePicker.Text != "" 
                && this.StartHourCmbBox.Text != "" 
                && this.StartTimeCmbBox.Text != "" 
                && this.EndDatePicker.Text != "" 
                && this.EndHourCmbBox.Text != "" 
                && this.EndTimeCmbBox.Text != "" 
                )
            {
                // The hour comes from the combo's SelectedIndex and the minute from its Text;
                // seconds are always 0. For example, index 14 with text "05" gives 14:05:00, so
                // the hour list's index order must match the hour. The minute text must parse as
                // an integer.
                fromTime = new DateTime(
                    this.StartDatePicker.SelectedDate.Value.Year,
                    this.StartDatePicker.SelectedDate.Value.Month,
                    this.StartDatePicker.SelectedDate.Value.Day,
                        Convert.ToInt32(this.StartHourCmbBox.SelectedIndex),
                        Convert.ToInt32(this.StartTimeCmbBox.Text),
                        Convert.ToInt32("0"));

                endTime = new DateTime(
                        this.EndDatePicker.SelectedDate.Value.Year,
                        this.EndDatePicker.SelectedDate.Value.Month,
                        this.EndDatePicker.SelectedDate.Value.Day,
                        Convert.ToInt32(this.EndHourCmbBox.SelectedIndex),
                        Convert.ToInt32(this.EndTimeCmbBox.Text),
                        Convert.ToInt32("0"));



                // At least one event type must be checked. The six IVMD detection checkboxes count
                // only when IVMDPanel is enabled.
                if (checkBoxChgbool(this.CommandAlarmChkBox.IsChecked) || checkBoxChgbool(this.EmergencyChkBox.IsChecked)
                    || checkBoxChgbool(this.ManualChkBox.IsChecked) || checkBoxChgbool(this.ScheduleChkBox.IsChecked)
                    || checkBoxChgbool(this.SDMemoryBkChkBox.IsChecked) || checkBoxChgbool(this.SiteAlarmChkBox.IsChecked)
                    || checkBoxChgbool(this.PinAlarmChkBox.IsChecked) || checkBoxChgbool(this.VMDChkBox.IsChecked)
                    || checkBoxChgbool(this.VideoLosChkBox.IsChecked) || ((this.IVMDPanel.IsEnabled) && (checkBoxChgbool(this.SiteAlarmChkBox2.IsChecked)
                        || checkBoxChgbool(this.LeftDetectionChkBox.IsChecked) || checkBoxChgbool(this.DirectionDetectionChkBox.IsChecked) || checkBoxChgbool(this.PrejudiceDetectionChkBox.IsChecked)
                        || checkBoxChgbool(this.MovementDetectionChkBox.IsChecked)
                        || checkBoxChgbool(this.StrandedDetectionChkBox.IsChecked)))
                )
                {
                    // Equal start and end times pass; for example, 10:00 to 10:00 is accepted.
                    if (fromTime <= endTime)
                    {
                        //単位
                        if (checkBoxChgbool(this.Recorder.IsChecked))
                        {
                            // Recorder unit. A checked root with an EquipmentID goes to the
                            // branches below. A checked root with EquipmentID 0 acts as a folder
                            // and is searched recursively.
                            foreach (CheckTreeViewModel rtv in this.recEventTreeView.ItemsSource)//ListBoxItemの数だcheckBox繰り返し
                            {
                                if (rtv.IsChecked)//①選択されたアイテムが
                                {
                                    if (rtv.EquipmentID != 0)//②機器IDを持っている
                                    {
                                        // A recorder node with CameraID 0 qualifies only through a
                                        // direct child that is checked and has both IDs nonzero.
                                        // Deeper levels are not looked at.
                                        if (rtv.EquipmentID != 0 //①選択されたアイテムが
                                            && rtv.CameraID == 0) //②機器IDが0でカメラIDを持っていた
                                        {
                                            foreach (CheckTreeViewModel chktv in rtv.Items) // ③下にぶら下がったカメラが
                                            {
                                                if (chktv.IsChecked && chktv.EquipmentID != 0 && chktv.CameraID != 0)
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                        else if(rtv.IsChecked//①選択されたアイテムが
                                            && rtv.EquipmentID != 0 //②機器IDを持っている
                                            && rtv.CameraID != 0) //③カメラIDを持っていた
                                        {
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        //descendant
                                        Collection<CheckTreeViewModel> checkedItems = new Collection<CheckTreeViewModel>();
                                        // Unlike the direct branch above, this counts any checked
                                        // descendant with a nonzero EquipmentID, even one whose
                                        // CameraID is 0.
                                        this.GetCheckedHierarchyCameraItem(rtv, ref checkedItems);
                                        if (checkedItems.Count > 0)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        //グループ単位
                        if (checkBoxChgbool(this.Group.IsChecked))
                        {
                            // For the group unit, any checked root is enough and its children are
                            // not inspected. The map unit below works the same way.
                            foreach (CheckTreeViewModel rtv in this.recEventTreeView.ItemsSource)//ListBoxItemの数だけ繰り返し
                            {
                                if (rtv.IsChecked)//①選択されたアイテムが
                                {
                                    return true;
                                }
                            }
                        }
                        //地図単位
                        if (checkBoxChgbool(this.Map.IsChecked))
                        {
                            foreach (CheckTreeViewModel rtv in this.recEventTreeView.ItemsSource)//ListBoxItemの数だけ繰り返し
                            {
                                if (rtv.IsChecked)//①選択されたアイテムが
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            // Also reached when no event type is checked, when the start is after the end, or when
            // no tree item qualifies.
            return false; //text,from,toにデータがなかったら false
        }

        /// <summary>
        /// Call recursively and gets all checked camera(TreeViewItem)
        /// </summary>
        /// <param name="prtv"></param>
        /// <param name="checkedItems"></param>
        private void GetCheckedHierarchyCameraItem(CheckTreeViewModel prtv, ref Collection<CheckTreeViewModel> checkedItems)
        {
            // The recursion stops at an unchecked node, so checked items below an unchecked parent
            // are never collected. A node with a nonzero EquipmentID is added without descending
            // into its children.
            if (prtv.IsChecked)//①選択されたアイテムが
            {
                //カメラ？
                if (prtv.EquipmentID != 0)
                {
                    checkedItems.Add(prtv);
                }
                else
                {
                    foreach (CheckTreeViewModel chktv in prtv.Items)// ②下にぶら下がったchildの数だけ繰り返し
                    {
                        this.GetCheckedHierarchyCameraItem(chktv, ref checkedItems);
                    }
                }
            }
        }


        /// <summary>
        /// 日時を確定させます
        /// </summary>
        public void SetDisplayDateTimeNow()
        {
            // The current clock is outside the same 2005 to 2034 range. Every combo is set to its
            // first entry and both dates to 1 January 2005, giving 00:00 when index 0 is hour 0.
            if (DateTime.Now < new DateTime(2005, 1, 1, 0, 0, 0) 
             || DateTime.Now > new DateTime(2034, 12, 31, 23, 59, 59))
            {
                StartHourCmbBox.SelectedIndex = 0;
                EndHourCmbBox.SelectedIndex = 0;

                StartTimeCmbBox.SelectedIndex = 0;
                EndTimeCmbBox.SelectedIndex = 0;

                var time = new DateTime(2005, 1, 1);
                StartDatePicker.Text = time.ToString();
                EndDatePicker.Text = time.ToString();
                StartDatePicker.SelectedDate = time.Date;
                EndDatePicker.SelectedDate = time.Date;
                return;
            }

            // Both hour combos show the current hour through the shared helper.
            this._commonCtrl.SetDisplaySearchHour(this.StartHourCmbBox, DateTime.Now);
            this._commonCtrl.SetDisplaySearchHour(this.EndHourCmbBox, DateTime.Now);

            // Pads minutes to two digits: minute 7 becomes "07", while 42 stays "42".
            if (DateTime.Now.Minute < 10)
            {
                this.StartTimeCmbBox.Text = Convert.ToString("0" + DateTime.Now.Minute);
                this.EndTimeCmbBox.Text = Convert.ToString("0" + DateTime.Now.Minute);
            }
            else
            {
                this.StartTimeCmbBox.Text = Convert.ToString(DateTime.Now.Minute);
                this.EndTimeCmbBox.Text = Convert.ToString(DateTime.Now.Minute);
            }

            // Text is set before SelectedDate. Each assignment can raise InputDateCheck, which
            // leaves in-range dates unchanged.
            this.StartDatePicker.Text = DateTime.Now.Date.ToString();
            this.EndDatePicker.Text = DateTime.Now.Date.ToString();

            this.StartDatePicker.SelectedDate = DateTime.Now.Date;
            this.EndDatePicker.SelectedDate = DateTime.Now.Date;
        }

        /// <summary>
        /// 機器単位のツリーアイテムを作成する
        /// </summary>
        private void SetDeviceTreeItem()
        {
            // The list is cleared and refilled in place. The visible tree uses a separate
            // collection, so it does not change until SetTreeViewItem runs again.
            this._deviceItems.Clear();
            // The ItemsControl only holds the enumerable returned by the builder while it is
            // copied into the list.
            ItemsControl items = new ItemsControl();
            List<DBEquipmentType> supportedEquipments = new List<DBEquipmentType>()
            {
                DBEquipmentType.Recorder
            };
            bool isGroup = true;
            // A hierarchical tree is built only when the registry setting enables it and the
            // HSMode value is not 1.
            if (RegistryAssistant.Instance.IsHierarchyTree == false || 1 ==FW.Common.ConstantManager.Instance.GetAsInt("HSMode"))
            {
                isGroup = false;
            }
            double smallFontSize = ResourceAssistant.GetSmallFontSize();
            double middleFontSize = ResourceAssistant.GetMiddleFontSize();
            // Every node's check change is routed to the search control's handler. Roots are then
            // set to the middle font size in bold.
            items.ItemsSource = CheckTreeViewItemAssistant.GetDeviceTreeViewItems(supportedEquipments, isGroup, middleFontSize, this._recEventSearchControl.recEventTreeViewItem_CheckChanged, null, false, true);
            foreach (CheckTreeViewModel item in items.ItemsSource)
            {
                item.FontSize = middleFontSize;
                item.FontWeight = FontWeights.Bold;
                this._deviceItems.Add(item);
            }
        }

        private void SetGroupTreeItem()
        {
            this._groupItems.Clear();
            ItemsControl items = new ItemsControl();
            var maxMonitorSetting = new MaxMonitorSettingModel();
            // The group builder needs the maximum number of operating monitors, which is read from
            // the database into the model passed by ref.
            ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref maxMonitorSetting);
            int _opeMonitorMax = maxMonitorSetting.OpeMonitorMax;
            double smallFontSize = ResourceAssistant.GetSmallFontSize();
            double middleFontSize = ResourceAssistant.GetMiddleFontSize();
            // Children are built with the small font; the loop below raises only the roots to the
            // middle size in bold.
            items.ItemsSource = CheckTreeViewItemAssistant.GetGroupTreeViewItems(_opeMonitorMax, smallFontSize, this._recEventSearchControl.recEventTreeViewItem_CheckChanged, true, false, null);
            foreach (CheckTreeViewModel item in items.ItemsSource)
            {
                item.FontSize = middleFontSize;
                item.FontWeight = FontWeights.Bold;
                this._groupItems.Add(item);
            }
        }

        private void SetMapTreeItem()
        {
            this._mapItems.Clear();
            ItemsControl items = new ItemsControl();
            double smallFontSize = ResourceAssistant.GetSmallFontSize();
            double middleFontSize = ResourceAssistant.GetMiddleFontSize();
            // Built like the group tree: the small font for children, with roots raised to the
            // middle size in bold.
            items.ItemsSource = CheckTreeViewItemAssistant.GetMapTreeViewItems(smallFontSize, this._recEventSearchControl.recEventTreeViewItem_CheckChanged, true, null, true, false);
            foreach (CheckTreeViewModel item in items.ItemsSource)
            {
                item.FontSize = middleFontSize;
                item.FontWeight = FontWeights.Bold;
                this._mapItems.Add(item);
            }
        }

        /// <summary>
        /// 選ばれた検索方法でチェックボックスアイテムを切り替える
        /// </summary>
        /// <param name="type"></param>
        private void SetTreeViewItem(EventSearchUnit type)
        {
            // Nothing is done when the tree view does not exist yet.
            if(this.recEventTreeView == null)
            {
                return;
            }

            // A new collection replaces the whole source on each call. It holds the same node
            // objects as the root lists, so checks survive switching between units.
            var treeItems = new System.Collections.ObjectModel.ObservableCollection<CheckTreeViewModel>();
            switch (type)
            {
                case EventSearchUnit.Recorder:
                    foreach(var tmp in _deviceItems)
                    {
                        treeItems.Add(tmp);
                    }
                    break;
                case EventSearchUnit.Group:
                    foreach (var tmp in this._groupItems)
                    {
                        treeItems.Add(tmp);
                    }
                    break;
                case EventSearchUnit.Map:
                    foreach (var tmp in this._mapItems)
                    {
                        treeItems.Add(tmp);
                    }
                    break;
            }
            this.recEventTreeView.ItemsSource = treeItems;
        }
        #endregion Public method


        #region Private method
        /// <summary>
        /// チェックボックスの３状態列挙型をbool型に変換
        /// </summary>
        /// <param name="check"></param>
        /// <returns></returns>
        public bool checkBoxChgbool(bool? check)
        {
            // Null (indeterminate) and false both map to false, so only an explicit check counts.
            if (check != true)
            {
                return false;
            }
            return true;
        }

        #endregion Private method


        #region IDispose Support

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Setting the field to null makes a second call to Dispose skip this block.
                if (this.searchManager != null)
                {
                    this.searchManager.Dispose();
                    this.searchManager = null;
                }

            }
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            this.Dispose(true);
            // Completes the standard dispose pattern after the managed cleanup in Dispose(bool).
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
