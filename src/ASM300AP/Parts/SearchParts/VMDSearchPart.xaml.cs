/*
 * Drives a WPF panel where the user checks a device in a tree, sets a start and end date and time,
 * and picks mask-interval and sensitivity options for a VMD search. The constructor creates a
 * VMDSearchControl bound to this panel and marks no search as run. InitializeSetting refills the
 * combo boxes, resets visibility, rebuilds the device tree, and then either restores the previous
 * search's display or shows the current time. SetDeviceTreeItem and SetVMDTarget collapse devices
 * whose IconType is outside a fixed list and reveal the controls the remaining types use.
 * CheckVmdSearchCondition gates the OK button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using System.Data;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
	/// <summary>
	/// VMDSearchPart.xaml の相互作用ロジック
	/// </summary>
	public partial class VMDSearchPart : Grid, IDisposable
	{
		//===================================== プロパティ・デリゲート宣言 ====================================

        /// <summary>
        /// 機器名称Dictionary
        /// </summary>
        public Dictionary<int, string> EquipmentNameDictionary
        {
            get { return _equipmentNameDictionary; }
            set { _equipmentNameDictionary = value; }
        }


	    /// <summary>
		/// カメラ名Dictionary
		/// </summary>
		public Dictionary<int, string> CameraNameDictionary
		{
			get { return _cameraNameDictionary; }
			set { _cameraNameDictionary = value; }
		}

	    /// <summary>
		/// VMD検索条件
		/// </summary>
		public SearchCondition VmdSearchCondition
		{
			get { return _vmdSearchCondition; }
			set { _vmdSearchCondition = value; }
		}

		/// <summary>
		/// VMD検索対象機器情報コレクション
		/// </summary>
		public SearchTargetEquipmentInfoCollection VmdSearchTargetInfoCollection
		{
			get { return _vmdSearchTargetInfoCollection; }
			set { _vmdSearchTargetInfoCollection = value; }
		}

        /// <summary>
        /// ActiveX
        /// </summary>
        public IVideoActiveX ActiveX
        {
            get { return _activeX; }
            set { _activeX = value; }
        }

        /// <summary>
        /// VMD マスク間隔 Index配列（NV200表示時）
        /// </summary>
        private readonly int[] MASK_INTERVAL_INDEX_NV200 = new int[] { 0, 1, 2, 3, 4, 5, 6 };

        /// <summary>
        /// VMD マスク間隔 Index配列（HD600表示時）
        /// </summary>
        private readonly int[] MASK_INTERVAL_INDEX_HD600 = new int[] { 0, 4, 7, 8 };

        /// <summary>
        /// Holds the text of cboMaskInterval entries 0 to 6, copied by InitializeSetting; it stays
        /// empty until that method has run.
        /// </summary>
        public List<string> MaskIntervalListForNV200
        {
            get { return _maskIntervalListForNV200; }
            set { _maskIntervalListForNV200 = value; }
        }

        /// <summary>
        /// Holds the text of cboMaskInterval entries 0, 4, 7 and 8, a subset of the nine entries,
        /// copied by InitializeSetting.
        /// </summary>
        public List<string> MaskIntervalListForHD600
        {
            get { return _maskIntervalListForHD600; }
            set { _maskIntervalListForHD600 = value; }
        }

        /// <summary>
        /// VMD
        /// </summary>
        public SearchManager searchManager = new SearchManager();

		/// <summary>
		/// テンポラリ検索結果
		/// </summary>
		public SearchResultCollection TempSearchResultItems
		{
			get { return _tempSearchResultItems; }
			set { _tempSearchResultItems = value; }
		}

		/// <summary>
		/// 検索共通コントロール
		/// </summary>
		public SearchCommonControl _commonCtrl = new SearchCommonControl();

        /// <summary>
        /// VMD検索コントロール
        /// </summary>
        public VMDSearchControl vmdSearchControl
        {
            get { return _vmdSearchControl; }
            set { _vmdSearchControl = value; }
        }

        private const string AM = "AM";
        private const string PM = "PM";

        //VMD検索エリアの数
        private const int VMD_AREA_COUNT = 4;
        //White
        private const int WHITE = 0;
        //Blue
        private const int BLUE = 1;
        //Green
        private const int GREEN = 2;
        //Red
        private const int RED = 3;

        /// <summary>
        /// Lower bound for both date pickers: InitializeSetting sets it as DisplayDateStart and
        /// InputDateCheck snaps an earlier display date back to it.
        /// </summary>
        private readonly DateTime MIN_DATE = new DateTime(2005, 1, 1, 0, 0, 0);
        /// <summary>
        /// Upper bound used the same way; SetDisplayDateTimeNow repeats both bounds as local
        /// values.
        /// </summary>
        private readonly DateTime MAX_DATE = new DateTime(2034, 12, 31, 23, 59, 59);

    	private Dictionary<int, string> _equipmentNameDictionary = new Dictionary<int, string>(); // 機器ID、機器名Dictionary
		private Dictionary<int, string> _cameraNameDictionary = new Dictionary<int, string>();		// カメラID、カメラ名Dictionary

        private SearchCondition _vmdSearchCondition;						// VMD検索条件
		private SearchTargetEquipmentInfoCollection _vmdSearchTargetInfoCollection;	// VMD検索対象機器情報コレクション

        /// <summary>
        /// Video surface from the last image display; InitializeSetting detaches its MouseUp
        /// handler, clears it and drops the reference.
        /// </summary>
        private IVideoActiveX _activeX;

        /// <summary>
        /// VMD検索コントロール
        /// </summary>
        private VMDSearchControl _vmdSearchControl;

        /// <summary>
        /// VMDマスク区間情報リスト(NV200,NX100シリーズ)
        /// </summary>
        private List<string> _maskIntervalListForNV200 = new List<string>();

        /// <summary>
        /// VMDマスク区間情報リスト(HD600)
        /// </summary>
        private List<string> _maskIntervalListForHD600 = new List<string>();

	    /// <summary>
		/// テンポラリ検索結果
		/// </summary>
		private SearchResultCollection _tempSearchResultItems = new SearchResultCollection();


        /// <summary>
        /// Callback types for the owner; of the callback fields below, this class itself invokes
        /// only TabView, and always through ?. so an unset callback is skipped.
        /// </summary>
        public delegate void ClearOperationMonitorImageAreaEvent();
        public delegate void StopPlayEvent();

        public delegate void TabViewEvent(bool run);
        /*
           <=====    =========CALLBACK====================== >
        */
        public SearchCommonControl.StartPlayEvent StartPlay;
        public StopPlayEvent StopPlay;
        public ClearOperationMonitorImageAreaEvent ClearOperationMonitorImageArea;
        public SearchCommonControl.StopElseImageAreaEvent StopElseImageArea;
        public TabViewEvent TabView;

        //==================================================== メソッド ====================================================

        #region VMDSearchPart Guiコントロール生成

        /// <summary>
		/// VMDSearchPart Guiコントロール生成
		/// </summary>
		public VMDSearchPart() : base()
		{
			// Must come first: it creates the named controls, such as the date pickers hooked up
			// below.
			this.InitializeComponent();

            this._vmdSearchControl = new VMDSearchControl();
            this._vmdSearchControl.Init(this);

            // SearchInfo is read, its searchType set to None and assigned back, so a fresh panel
            // counts as not having searched and InitializeSetting takes the branch that shows the
            // current date and time.
            var info = this._vmdSearchControl.SearchInfo;
            info.searchType = SearchCommonControl.KindOfSearch.None;
            this._vmdSearchControl.SearchInfo = info;

            // Both pickers share one handler that keeps the date inside MIN_DATE..MAX_DATE.
            this.StartDatePicker.SelectedDateChanged += InputDateCheck;
            this.EndDatePicker.SelectedDateChanged += InputDateCheck;

            // Stays disabled until InitializeSetting finds a restored search target in the tree.
            this.btnImageDisplay.IsEnabled = false;
        }

        /// <summary>
        /// 入力日付を指定範囲内に補正
        /// </summary>
        private void InputDateCheck(object sender, SelectionChangedEventArgs arg)
        {
            // The cast relies on this handler being attached only to DatePicker controls, as the
            // constructor does.
            var datePicker = (DatePicker)sender;

            // Tests DisplayDate, not SelectedDate, and writes Text: a display date before MIN_DATE
            // is replaced by MIN_DATE's short-date text in the current culture's format.
            if (datePicker.DisplayDate < MIN_DATE)
            {
                datePicker.Text = MIN_DATE.ToShortDateString();
            }

            if (datePicker.DisplayDate > MAX_DATE)
            {
                datePicker.Text = MAX_DATE.ToShortDateString();
            }
        }

        #endregion

        #region 初期設定

        /// <summary>
        /// 初期設定
        /// </summary>
        public void InitializeSetting()
        {
            // Captured once; its searchType and conditions decide below whether a previous search
            // is restored.
            var info = this._vmdSearchControl.SearchInfo;

            //ComboBox部初期表示設定
            this.SettingComboBoxResource();

            //マスク区間
            this._maskIntervalListForNV200.Clear();
            // Depends on SettingComboBoxResource above having refilled cboMaskInterval. Text is
            // copied by index, so with nine items indices 0 to 8 are valid and this list gets
            // seven entries.
            for (int i = 0; i < MASK_INTERVAL_INDEX_NV200.Length; i++)
            {
                this._maskIntervalListForNV200.Add(this.cboMaskInterval.Items[MASK_INTERVAL_INDEX_NV200[i]].ToString());
            }

            // Clearing first keeps repeated InitializeSetting calls from appending duplicates;
            // this list gets four entries (indices 0, 4, 7, 8).
            this._maskIntervalListForHD600.Clear();
            for (int i = 0; i < MASK_INTERVAL_INDEX_HD600.Length; i++)
            {
                this._maskIntervalListForHD600.Add(this.cboMaskInterval.Items[MASK_INTERVAL_INDEX_HD600[i]].ToString());
            }

            //マスク区間表示
            this.cboMaskInterval.Visibility = Visibility.Hidden;
            // Starts hidden and disabled; SetDeviceTreeItem below makes it visible again only if a
            // qualifying device type is in the tree.
            this.cboMaskInterval.IsEnabled = false;
            this.cboMaskInterval.SelectedIndex = 0; //[15分]を選択

            this.lblMaskInterval.Visibility = Visibility.Hidden;

            // The handler is detached before the surface is cleared and the reference dropped, so
            // a released surface no longer sends mouse-up events to the search control.
            if (this._activeX != null)
            {
                _activeX.MouseUp -= _vmdSearchControl.ImageArea_MouseUp;

                this._activeX.ClearVideoImage();
                this._activeX = null;
            }

            this.lblImageInfomation.Text = "";
            // Reset to hidden here because SetVMDTarget only ever sets these controls Visible;
            // without this they would stay shown after a rebuild with no HD600 device.
            this.lblSensitive.Visibility = Visibility.Hidden;
            this.cboSensitive1.IsEnabled = false;
            this.cboSensitive1.Visibility = Visibility.Hidden;
            this.cboSensitive1.SelectedIndex = 0;   //[]レベル1を選択

            this.cboSensitive2.IsEnabled = false;
            this.cboSensitive2.Visibility = Visibility.Hidden;
            this.cboSensitive2.SelectedIndex = 0;   //[]レベル1を選択

            this.cboSensitive3.IsEnabled = false;
            this.cboSensitive3.Visibility = Visibility.Hidden;
            this.cboSensitive3.SelectedIndex = 0;   //[]レベル1を選択

            this.cboSensitive4.IsEnabled = false;
            this.cboSensitive4.Visibility = Visibility.Hidden;
            this.cboSensitive4.SelectedIndex = 0;   //[]レベル1を選択


            //検索の日時指定部を設定
            this._commonCtrl.SetMarkAtDateTime(
                StartHourCmbBox,
                EndHourCmbBox,
                StartTimeCmbBox,
                EndTimeCmbBox);


            //日付指定範囲
            this.StartDatePicker.DisplayDateStart = MIN_DATE;
            // Limits the calendars to MIN_DATE..MAX_DATE; dates outside the range are handled by
            // InputDateCheck.
            this.StartDatePicker.DisplayDateEnd = MAX_DATE;
            this.EndDatePicker.DisplayDateStart = MIN_DATE;
            this.EndDatePicker.DisplayDateEnd = MAX_DATE;

            // Off by default; the branch below turns it on only when a stored VMD search target is
            // found in the tree.
            this.btnImageDisplay.IsEnabled = false;

            //機器ツリー 子階層ある項目のみ機器を表示。
            this.SetDeviceTreeItem();

			// 常時Rec追加 V2.0.0  №036対応 
			if(SearchCommonControl.KindOfSearch.None != info.searchType)
			{
				//検索時間をつける
				this._vmdSearchControl.SetDisplaySearchTime();

				//ツリーに検索対象機器をつける
				if(null != info.eventSearchCondition)
				{
					// The return value is ignored in the event-condition case; only the
					// VMD-condition branch below uses it to enable or disable buttons.
					this._vmdSearchControl.SetDisplayVmdSearchEquipmentTree();
				}
				if (null != info.vmdSearchCondition)
				{
					// ツリーにセットできないときは、画像表示部はスキップ V2.0.0  №030対応
					if (this._vmdSearchControl.SetDisplayVmdSearchEquipmentTree())
                    {
                        // The target was placed in the tree, so image display is offered and the
                        // image area is redrawn from the stored condition.
                        this.btnImageDisplay.IsEnabled = true;

                        if (SearchCommonControl.KindOfSearch.None != info.searchType)
                        {
                            // 画像表示欄を検索条件で上書き
                            this._vmdSearchControl.SetDisplayImageArea();
                        }
                    }
					else
					{
						// With the target missing, image display and every area button are turned
						// off, which also makes CheckVmdSearchCondition return false.
						this.btnImageDisplay.IsEnabled = false;

						//ターゲットが見つからない場合はメニュー無効化
						this.btnDeleteWhite.IsEnabled = false;
						this.btnDeleteBlue.IsEnabled = false;
						this.btnDeleteGreen.IsEnabled = false;
						this.btnDeleteRed.IsEnabled = false;
						this.btnAllArea.IsEnabled = false;
					}
				}
			}
			else
			{
				//検索直後じゃない場合は、現在日時を表示。
				this.SetDisplayDateTimeNow();

				// With all four colour buttons disabled, CheckVmdSearchCondition returns false, so
				// OK stays disabled until a colour button is enabled again.
				this.btnDeleteWhite.IsEnabled = false;
				this.btnDeleteBlue.IsEnabled = false;
				this.btnDeleteGreen.IsEnabled = false;
				this.btnDeleteRed.IsEnabled = false;
				this.btnAllArea.IsEnabled = false;
			}
			// The grid is emptied, so ResultCount always shows 0 after this method.
			this.SearchListDataGrid.Items.Clear();
            this.ResultCount.Text = this.SearchListDataGrid.Items.Count.ToString();

            // OK is enabled only if a colour button is active, a leaf device is checked, and the
            // start time is not after the end time.
            if (this.CheckVmdSearchCondition())
			{
				this.OkButton.IsEnabled = true;
			}
			else
			{
				this.OkButton.IsEnabled = false;
			}

            ((MasterWindow)(System.Windows.Application.Current.MainWindow)).MergeSearchDeviceTreeError(this.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>);
            // An empty tree reports false to TabView, after SetDeviceTreeItem has already reported
            // from its qualifying-device count.
            if (this.vmdTreeView.Items.Count == 0)
            {
                TabView?.Invoke(false);
            }
		}

        /// <summary>
		/// 検索条件が正しいかどうかをチェックして返します。
		/// </summary>
		/// <returns>true:条件が正しい, false:条件が間違っている</returns>
		public bool CheckVmdSearchCondition()
		{
			//いずれかの色選択が有効でなければfalse
			if(this.btnDeleteWhite.IsEnabled == false &&
				this.btnDeleteBlue.IsEnabled == false &&
				this.btnDeleteGreen.IsEnabled == false &&
				this.btnDeleteRed.IsEnabled == false)
			{
				return false;
			}

			// Takes the last checked leaf in tree order; a null result or an EquipmentID of 0
			// fails the test below.
			var selectedEquipment = this.GetLastCheckTreeViewItemViewModel(this.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>);
            if (selectedEquipment != null && selectedEquipment.EquipmentID != 0 &&
				this.StartDatePicker.Text != "" &&
                this.StartHourCmbBox.Text != "" &&
				this.StartTimeCmbBox.Text != "" &&
				this.EndDatePicker.Text != "" &&
                this.EndHourCmbBox.Text != "" &&
                this.EndTimeCmbBox.Text != "")
			{
                // The hour comes from the combo's SelectedIndex, so index n means hour n. Minutes
                // are parsed from the combo text and seconds are always zero; for example index 10
                // with text "30" gives 10:30:00.
                var startDateTime = new DateTime(
                    this.StartDatePicker.SelectedDate.Value.Year,
                    this.StartDatePicker.SelectedDate.Value.Month,
                    this.StartDatePicker.SelectedDate.Value.Day,
                    Convert.ToInt32(this.StartHourCmbBox.SelectedIndex),
                    Convert.ToInt32(this.StartTimeCmbBox.Text),
                    Convert.ToInt32("0"));

                var endDateTime = new DateTime(
                    this.EndDatePicker.SelectedDate.Value.Year,
                    this.EndDatePicker.SelectedDate.Value.Month,
                    this.EndDatePicker.SelectedDate.Value.Day,
                    Convert.ToInt32(this.EndHourCmbBox.SelectedIndex),
                    Convert.ToInt32(this.EndTimeCmbBox.Text),
                    Convert.ToInt32("0"));

				// Equal times pass. Example: on the same day, start index 10 / "30" is 10:30 and
				// end index 9 / "00" is 09:00, so start is later and the method returns false.
				if (startDateTime <= endDateTime)
				{
                    return true;
				}
			}

			return false;
		}

        /// <summary>
        /// ViewModelから末尾のノードを取得
        /// </summary>
        /// <param name="checkTreeViewItems"></param>
        /// <returns></returns>
        private CheckTreeViewModel GetLastCheckTreeViewItemViewModel(IEnumerable<CheckTreeViewModel> checkTreeViewItems)
		{
			CheckTreeViewModel lastItem = null;

            // A null source, such as a tree without ItemsSource, yields null.
            if (checkTreeViewItems != null)
			{
				// Walks the whole list so the last checked item wins. A checked node with children
				// is replaced by the last checked leaf beneath it, which is null if none is
				// checked, so such a later node resets the result to null.
				foreach (var item in checkTreeViewItems)
				{
					if (item.IsChecked)
					{
                        if (item.Items.Count > 0)
						{
							lastItem = this.GetLastCheckTreeViewItemViewModel(item.Items);
						}
						else
						{
							lastItem = item;
						}
					}
				}
			}

			return lastItem;
		}


        /// <summary>
        /// 今日の日時を表示（過去検索結果表示中に検索タブを選択した場合の対応）
        /// </summary>
        public void SetDisplayDateTimeNow()
        {
            // Same bounds as MIN_DATE and MAX_DATE. If the clock lies outside them, both pickers
            // get a fixed fallback day with hour and minute index 0 instead of the current time.
            var tmpMinDate = new DateTime(2005, 1, 1, 0, 0, 0);
            var tmpMaxDate = new DateTime(2034, 12, 31, 23, 59, 59);

            if (DateTime.Now < tmpMinDate || DateTime.Now > tmpMaxDate)
            {
                StartHourCmbBox.SelectedIndex = 0;
                EndHourCmbBox.SelectedIndex = 0;
                StartTimeCmbBox.SelectedIndex = 0;
                EndTimeCmbBox.SelectedIndex = 0;
                var defaultDatetime = new DateTime(2008, 1, 1);
                this.StartDatePicker.Text = defaultDatetime.ToString();
                this.EndDatePicker.Text = defaultDatetime.ToString();
                this.StartDatePicker.SelectedDate = defaultDatetime.Date;
                this.EndDatePicker.SelectedDate = defaultDatetime.Date;
                return;
            }

            this._commonCtrl.SetDisplaySearchHour(this.StartHourCmbBox, DateTime.Now);
            this._commonCtrl.SetDisplaySearchHour(this.EndHourCmbBox, DateTime.Now);

            // Minutes below 10 get a leading zero, so minute 5 is written as "05" while minute 42
            // stays "42".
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

            // Both Text and SelectedDate are set because CheckVmdSearchCondition tests Text for
            // emptiness but reads the date parts from SelectedDate.
            this.StartDatePicker.Text = DateTime.Now.Date.ToString();
            this.EndDatePicker.Text = DateTime.Now.Date.ToString();
            this.StartDatePicker.SelectedDate = DateTime.Now.Date;
            this.EndDatePicker.SelectedDate = DateTime.Now.Date;
        }


        /// <summary>
        /// ComboBoxの表示内容の設定をまとめて行う
        /// </summary>
        private void SettingComboBoxResource()
        {
            // マスク間隔
            this.cboMaskInterval.Items.Clear();
            // Items were cleared first, so repeated calls rebuild the list instead of growing it.
            // These nine entries are what the MASK_INTERVAL_INDEX arrays point into, so their
            // order matters.
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0001);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0002);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0003);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0004);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0005);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0006);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0007);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0008);
            this.cboMaskInterval.Items.Add(MainAPResource.VMD_SEARCH_PART_0009);
            // 感度検知
            DataTable dt = new DataTable("SensitivityTable");

            // The column is named by a resource string, and the same string is used as
            // DisplayMemberPath below, so each combo shows that column of its row items.
            dt.Columns.Add(MainAPResource.VMD_SEARCH_PART_0010, typeof(string));

            // Four rows, listed in this order; index 0, the first row, is the default selection.
            dt.Rows.Add(MainAPResource.VMD_SEARCH_PART_0011);
            dt.Rows.Add(MainAPResource.VMD_SEARCH_PART_0012);
            dt.Rows.Add(MainAPResource.VMD_SEARCH_PART_0013);
            dt.Rows.Add(MainAPResource.VMD_SEARCH_PART_0014);

            // All four sensitivity combos take the same DefaultView, so they list the same four
            // rows; each starts at index 0.
            this.cboSensitive1.ItemsSource = dt.DefaultView;
            this.cboSensitive1.DisplayMemberPath = MainAPResource.VMD_SEARCH_PART_0010;
            this.cboSensitive1.SelectedIndex = 0;   // レベル1

            this.cboSensitive2.ItemsSource = dt.DefaultView;
            this.cboSensitive2.DisplayMemberPath = MainAPResource.VMD_SEARCH_PART_0010;
            this.cboSensitive2.SelectedIndex = 0;   // レベル1

            this.cboSensitive3.ItemsSource = dt.DefaultView;
            this.cboSensitive3.DisplayMemberPath = MainAPResource.VMD_SEARCH_PART_0010;
            this.cboSensitive3.SelectedIndex = 0;   // レベル1

            this.cboSensitive4.ItemsSource = dt.DefaultView;
            this.cboSensitive4.DisplayMemberPath = MainAPResource.VMD_SEARCH_PART_0010;
            this.cboSensitive4.SelectedIndex = 0;   // レベル1
        }

        /// <summary>
		/// 検索機器ツリー作成＆カメラ特定機能用
		/// </summary>
        private void SetDeviceTreeItem()
        {
            // Returns without building anything or calling TabView if the tree control is missing.
            if (null == this.vmdTreeView)
            {
                return;
            }

            // The old source is detached before the new one is built.
            this.vmdTreeView.ItemsSource = null;

        	// A single DBEquipmentType.None entry is passed to the tree builder as the category
        	// filter.
        	List<DBEquipmentType> categoryIds = new List<DBEquipmentType>
        	{
        		DBEquipmentType.None
        	};

            bool hierarchyTree = true;
            // A flat tree is used when the registry setting turns hierarchy off or the HSMode
            // constant equals 1; otherwise the tree is hierarchical.
            if (RegistryAssistant.Instance.IsHierarchyTree == false || 1 == ConstantManager.Instance.GetAsInt("HSMode"))
            {
                hierarchyTree = false;
            }

            var smallFontSize = ResourceAssistant.GetSmallFontSize();
            var middleFontSize = ResourceAssistant.GetMiddleFontSize();
            // Every checkbox change in the tree goes to the search control's
            // vmdTreeViewItem_CheckChanged handler.
            this.vmdTreeView.ItemsSource = CheckTreeViewItemAssistant.GetDeviceTreeViewItems(categoryIds, hierarchyTree, middleFontSize, new RoutedEventHandler(vmdSearchControl.vmdTreeViewItem_CheckChanged), null, false, true);

            // Only top-level nodes are set to bold middle size here; deeper nodes keep what the
            // builder gave them.
            foreach (CheckTreeViewModel model in this.vmdTreeView.ItemsSource)
            {
                model.FontSize = middleFontSize;
                model.FontWeight = FontWeights.Bold;
            }

            // 【VMD設定】の画面設定 V2.0.0 №031対応
            if (this.SetVMDTarget(this.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>) == 0)
            {
                // A count of zero tells the owner through TabView that no device qualifies; any
                // positive count sends true.
                TabView?.Invoke(false);
            }
            else
            {
                TabView?.Invoke(true);
            }
		}

        /// <summary>
        /// VMD対象機種設定（VMD対象外の機器は非表示にする）
        /// </summary>
        /// <param name="sourceItems"></param>
        /// <returns>VMD対象機器数</returns>
        private int SetVMDTarget(IEnumerable<CheckTreeViewModel> sourceItems)
        {
            // Counts qualifying devices and collapses the rest, adding the counts returned by
            // recursion into deeper levels.
            int vmdTargetTotal = 0;

            if (sourceItems != null)
            {
                foreach (CheckTreeViewModel item in sourceItems)
                {
                    //カテゴリだったら
                    if(item.EquipmentID == 0 && item.CameraID == 0){
                        //カテゴリは他にも子いるかもしれない能性あり
                        if (item.Items.Count != 0)
                        {
                            // Among a category's children, only those with both IDs nonzero are
                            // tested. A child with either ID at 0 is neither counted nor hidden,
                            // but its own children are still searched.
                            foreach (CheckTreeViewModel deviceItem in item.Items)
                            {
                                //デバイスだったら
                                if (deviceItem.EquipmentID != 0 && deviceItem.CameraID != 0)
                                {
                                    //機器分類を調べる
                                    string strItemNVKind = EquipmentManager.Instance.GetInfo(deviceItem.EquipmentID, "IconType", null);

                                    // Seven IconType values qualify. For example, a category
                                    // holding two NV200 cameras and one device of another type
                                    // returns 2 and collapses the third.
                                    if (strItemNVKind == "ND400" ||
                                        strItemNVKind == "HD600" ||
                                        strItemNVKind == "NV200" ||
                                        strItemNVKind == "NX400"||
                                        strItemNVKind == "NX200"||
                                        strItemNVKind == "NX300"||
                                        strItemNVKind == "NX100")
                                    {
                                        vmdTargetTotal++;

                                        //HD600であれば感度設定を表示
                                        if (strItemNVKind == "HD600")
                                        {
                                            // HD600 shows both sensitivity and mask interval, the
                                            // other qualifying types except ND400 show only mask
                                            // interval, and ND400 shows neither while still being
                                            // counted.
                                            this.lblSensitive.Visibility = Visibility.Visible;
                                            this.cboSensitive1.Visibility = Visibility.Visible;
                                            this.cboSensitive2.Visibility = Visibility.Visible;
                                            this.cboSensitive3.Visibility = Visibility.Visible;
                                            this.cboSensitive4.Visibility = Visibility.Visible;

                                            //マスク間隔も表示
                                            this.lblMaskInterval.Visibility = Visibility.Visible;
                                            this.cboMaskInterval.Visibility = Visibility.Visible;
                                        }
                                        else
                                        {
                                            if (strItemNVKind == "NV200" ||
                                                strItemNVKind == "NX400" ||
                                                strItemNVKind == "NX200" ||
                                                strItemNVKind == "NX300" ||
                                                strItemNVKind == "NX100")
                                            {
                                                //マスク間隔を表示
                                                this.lblMaskInterval.Visibility = Visibility.Visible;
                                                this.cboMaskInterval.Visibility = Visibility.Visible;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Collapsed rather than removed, so the node stays in the
                                        // source but takes no space in the tree.
                                        deviceItem.Visibility = Visibility.Collapsed;
                                    }
                                }
                                //子階層があれば再帰的に設定
                                if (deviceItem.Items.Count != 0)
                                {
                                    // The recursive call treats these children as a new top-level
                                    // list, so a nested node with both IDs at 0 is handled as a
                                    // category again.
                                    vmdTargetTotal += this.SetVMDTarget(deviceItem.Items);
                                }
                            }
                        }
                    }
                    else
                    {
                        //機器分類を調べる
                        string strItemNVKind = EquipmentManager.Instance.GetInfo(item.EquipmentID, "IconType", null);

                        // A top-level node that is not a category is tested on EquipmentID alone,
                        // without the CameraID check used for category children, and its children
                        // are not visited.
                        if (strItemNVKind == "ND400" ||
                            strItemNVKind == "HD600" ||
                            strItemNVKind == "NV200" ||
                            strItemNVKind == "NX400" ||
                            strItemNVKind == "NX200" ||
                            strItemNVKind == "NX300" ||
                            strItemNVKind == "NX100")
                        {
                            vmdTargetTotal++;

                            //HD600であれば感度設定を表示
                            if (strItemNVKind == "HD600")
                            {
                                this.lblSensitive.Visibility = Visibility.Visible;
                                this.cboSensitive1.Visibility = Visibility.Visible;
                                this.cboSensitive2.Visibility = Visibility.Visible;
                                this.cboSensitive3.Visibility = Visibility.Visible;
                                this.cboSensitive4.Visibility = Visibility.Visible;

                                //マスク間隔も表示
                                this.lblMaskInterval.Visibility = Visibility.Visible;
                                this.cboMaskInterval.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                //その他のVMD機器
                                if (strItemNVKind == "NV200" ||
                                    strItemNVKind == "NX400" ||
                                    strItemNVKind == "NX200" ||
                                    strItemNVKind == "NX300" ||
                                    strItemNVKind =="NX100" )
                                {
                                    //マスク間隔を表示
                                    this.lblMaskInterval.Visibility = Visibility.Visible;
                                    // Only Visible is ever assigned to the mask and sensitivity
                                    // controls here; hiding them again depends on the reset in
                                    // InitializeSetting.
                                    this.cboMaskInterval.Visibility = Visibility.Visible;
                                }
                            }
                        }
                        else
                        {
                            item.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            return vmdTargetTotal;
        }

        #endregion

        #region Dispose

        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only for a call from Dispose(); nulling searchManager
            // afterwards makes a second call skip it.
            if (disposing)
            {
                if (this.searchManager != null)
                {
                    this.searchManager.Dispose();
					this.searchManager = null;
                }
            }
        }

		// Dispose(bool disposing) 上で、マネージ リソースを解放します。 
		public void Dispose()
		{
			// このインスタンスの Dispose() が呼び出されたことをランタイム以外のオブジェクトに通知
			this.Dispose(true);
			// Tells the runtime not to run a finalizer for this instance, since cleanup has
			// already been done.
			GC.SuppressFinalize(this); 
		} 

        #endregion Dispose
    }
}
