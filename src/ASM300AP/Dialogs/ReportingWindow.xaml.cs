/*
 * Implements a WPF window for reviewing recorded alarm events. It lists alarm log rows from the
 * database, filters them, lets the operator fill in and save report fields for one row, and
 * replays, snapshots or downloads the video around that row. The constructor reads settings
 * through ReadXML, builds the filter lists and prepares a single-image playback area with a 500 ms
 * timer; ContentRendered then loads every row. Selecting a row goes through ShowLogInfo, which
 * fills the entry area (ShowEntryItem) and starts playback (SetAlarmPlayImageInfo). Playback state
 * lives in the bit flags of _playSts, in _flgSelectedPlay and in the play range fields, which
 * TmrPlayTime_Tick keeps in step with the seek bar.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using DataGrid = System.Windows.Controls.DataGrid;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;

using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Commands;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;

using Lorvolin.Bus.Asx.Gui.GuiLib;

using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;
using static Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC2;

using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.LogicMain;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;

/// <summary>
/// ReportingWindowクラスの名前空間
/// </summary>
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// 再生ウィンドウです。
    /// </summary>
    public partial class ReportingWindow : MahApps.Metro.Controls.MetroWindow, IDisposable
    {
        #region 定数宣言

        /// <summary>
        /// 最小ウィンドウ幅を設定します。
        /// </summary>
        public const double MIN_WIDTH = 1280;

        /// <summary>
        /// 最小ウィンドウ高さを設定します。
        /// </summary>
        public const double MIN_HEIGHT = 800;

        /// <summary>
        /// 通信種別(スレーブ生存監視開始要求送信)定義
        /// </summary>
        private const string COMMAND_TYPE_LIVE = "NW";

        /// <summary>
        /// 操作権限基準情報取得定義
        /// </summary>
        private const string COMMAND_TYPE_EQUIPMENTINFO = "EquipmentInfo";

        /// <summary>
        /// 操作権限(カメラ基準情報取得)定義
        /// </summary>
        private const string COMMAND_TYPE_CAMERAINFO = "CameraInfo";

        /// <summary>
        /// 操作権限(端末CD-R書込要求)定義
        /// </summary>
        private const string COMMAND_TYPE_DOWNLOAD = "Download";

        /// <summary>
        /// 操作権限(イベント情報取得要求)定義
        /// </summary>
        private const string COMMAND_TYPE_ALARMLOG = "AlarmLog";

        /// <summary>
        /// 通信種別(機能ボタンの使用不可)定義
        /// </summary>
        private const string CATEGORY_TYPE_DEFAULT = "default";

        /// <summary>
        /// 通信種別(再生)定義
        /// </summary>
        private const string CATEGORY_TYPE_PLAY = "play";

        /// <summary>
        /// 通信種別(ダウンロード)定義
        /// </summary>
        private const string CATEGORY_TYPE_DOWNLOAD = "download";

        /// <summary>
        /// 通信種別(印刷)定義
        /// </summary>
        private const string CATEGORY_TYPE_PRINT = "print";

        /// <summary>
        /// 通信種別(アラームログの削除)定義
        /// </summary>
        private const string CATEGORY_TYPE_ALARMLOGDELETE = "alarmLogDelete";

        /// <summary>
        /// 空白定義
        /// </summary>
        private const string SPACE = " ";

        /// <summary>
        /// 日付区切り定義
        /// </summary>
        private const string DATE_SEPARATOR = "/";

        /// <summary>
        /// 時刻区切り定義
        /// </summary>
        private const string TIME_SEPARATOR = ":";

        /// <summary>
        /// フォーム名
        /// </summary>
        private const string FORM_NAME = "OPE_LOG_FORMNAME_REPORTING";

        /// <summary>
        /// 報告ダイアログの表示時間範囲の最大値
        /// （初期値）
        /// </summary>
        private readonly DateTime MAX_DATE = new DateTime(2034, 12, 31);

        /// <summary>
        /// 報告ダイアログの表示時間範囲の最小値
        /// （初期値）
        /// </summary>
        private readonly DateTime MIN_DATE = new DateTime(2005, 1, 1);

        /// <summary>
        /// 表示時間範囲最小値
        /// （初期値）
        /// </summary>
        private const String FROM_DATETIME_RANGE = "2005/01/01";

        /// <summary>
        /// 表示時間範囲最大値
        /// （初期値）
        /// </summary>
        private const String TO_DATETIME_RANGE = "2034/12/31";

        /// <summary>
        /// 再生ステータス(停止中)定義
        /// </summary>
        private const int PLAY_SPEED_STOP = 0;

        /// <summary>
        /// 再生ステータス(再生)定義
        /// </summary>
        private const int PLAY_SPEED_PLAY = 1;

        /// <summary>
        /// 再生ステータス(高速再生)定義
        /// </summary>
        private const int PLAY_SPEED_HIGH = 2;

        /// <summary>
        /// 再生ステータス(停止)状態定義
        /// </summary>
        private const int PLAY_DIR_STOP = 0;

        /// <summary>
        /// 再生ステータス(再生(正転))状態定義
        /// </summary>
        private const int PLAY_DIR_NORMAL = 256;

        /// <summary>
        /// 再生ステータス(再生(逆転))状態定義
        /// </summary>
        private const int PLAY_DIR_REVERSE = 512;

        /// <summary>
        /// 再生ステータス(一時停止なし)状態定義
        /// </summary>
        private const int PLAY_PAUSE_NONE = 0x00000000;

        /// <summary>
        /// 再生ステータス(一時停止)状態定義
        /// </summary>
        private const int PLAY_PAUSE = 0x00010000;

        /// <summary>
        /// 再生ステータス(停止)定義
        /// </summary>
        private const int PLAY_STATUS_STOP = 0;

        /// <summary>
        /// 再生ステータス(一時停止)定義
        /// </summary>
        private const int PLAY_STATUS_PAUSE = PLAY_PAUSE;

        /// <summary>
        /// 再生ステータス(コマ送り(正転))定義
        /// </summary>
        private const int PLAY_STATUS_SCENE = (PLAY_PAUSE + PLAY_DIR_NORMAL + PLAY_SPEED_PLAY);

        /// <summary>
        /// 再生ステータス(コマ送り(逆転))定義
        /// </summary>
        private const int PLAY_STATUS_R_SCENE = (PLAY_PAUSE + PLAY_DIR_REVERSE + PLAY_SPEED_PLAY);

        /// <summary>
        /// 再生ステータス(再生(正転通常))定義
        /// </summary>
        private const int PLAY_STATUS_PLAY = (PLAY_DIR_NORMAL + PLAY_SPEED_PLAY);

        /// <summary>
        /// 再生ステータス(早送り再生(高速))定義
        /// </summary>
        private const int PLAY_STATUS_HSPLAY = (PLAY_DIR_NORMAL + PLAY_SPEED_HIGH);

        /// <summary>
        /// 再生ステータス(逆転再生(通常))定義
        /// </summary>
        private const int PLAY_STATUS_R_PLAY = (PLAY_DIR_REVERSE + PLAY_SPEED_PLAY);

        /// <summary>
        /// 再生ステータス(逆転再生(高速))定義
        /// </summary>
        private const int PLAY_STATUS_R_HSPLAY = (PLAY_DIR_REVERSE + PLAY_SPEED_HIGH);

        /// <summary>
        ///  検索条件(日曜日)定義
        /// </summary>
        private const int CONDITION_SUNDAY = 0x1;

        /// <summary>
        ///  検索条件(月曜日)定義
        /// </summary>
        private const int CONDITION_MONDAY = 0x2;

        /// <summary>
        ///  検索条件(火曜日)定義
        /// </summary>
        private const int CONDITION_TUESDAY = 0x4;

        /// <summary>
        ///  検索条件(水曜日)定義
        /// </summary>
        private const int CONDITION_WEDNESDAY = 0x8;

        /// <summary>
        ///  検索条件(木曜日)定義
        /// </summary>
        private const int CONDITION_THURSDAY = 0x10;

        /// <summary>
        ///  検索条件(金曜日)定義
        /// </summary>
        private const int CONDITION_FRIDAY = 0x20;

        /// <summary>
        ///  検索条件(土曜日)定義
        /// </summary>
        private const int CONDITION_SATURDAY = 0x40;

        /// <summary>
        /// 再生報告へ渡すパラメータデフォルト定義
        /// </summary>
        private const int DEF_RPTID = 0;

        /// <summary>
        /// 再生報告へ渡すパラメータデフォルト定義
        /// </summary>
        private const int DEF_SEXID = 0;

        /// <summary>
        /// 再生報告へ渡すパラメータデフォルト定義
        /// </summary>
        private const int DEF_AGEID = 0;

        /// <summary>
        /// 再生報告へ渡すパラメータデフォルト定義
        /// </summary>
        private const int DEF_GRPID = 0;

        /// <summary>
        /// 再生報告へ渡すパラメータデフォルト定義
        /// </summary>
        private const int DEF_COUNTRYID = 0;

        /// <summary>
        /// 再生報告へ渡すパラメータデフォルト定義
        /// </summary>
        private const int DEF_RESULTID = 0;

        /// <summary>
        /// ログ削除の分割件数
        /// </summary>
        private const int SPLIT_LOG_NUM = 10000;
        #endregion

        #region 定数宣言

        /// <summary>
        /// ImageAreaUC2クラス
        /// </summary>
        private ImageAreaUC2 _uiaImageArea = new ImageAreaUC2();

        /// <summary>
        /// AsDateFormatterクラス
        /// </summary>
        private AsDateFormatter _asDateformatter = new AsDateFormatter(RegistryAssistant.Instance.DateFormat, RegistryAssistant.Instance.TimeNotation);

        /// <summary>
        /// 報告元
        /// </summary>
        private OperationContent _parent;

        /// <summary>
        /// 再生時間タイマー
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _tmrPlayTime;
        #endregion

        #region フィールド
        /// <summary>
        /// 報告対象の取得種別(0:全て, 1:事象種別ごと)
        /// </summary>
        private int _dispReportType;

        /// <summary>
        /// 報告対象の最大表示数（初期値に使用）
        /// </summary>
        private int _displayMaxAlarmLog;

        /// <summary>
        /// アラーム境界線 表示開始位置
        /// </summary>
        private int _alarmBorderDisplayTime;

        /// <summary>
        /// 開始時間
        /// </summary>
        private int _playRangeStart;

        /// <summary>
        /// 終了時間
        /// </summary>
        private int _playRangeEnd;

        /// <summary>
        /// 表示開始時間
        /// </summary>
        private DateTime _datePlayStart;

        /// <summary>
        /// 表示終了時間
        /// </summary>
        private DateTime _datePlayEnd;

        /// <summary>
        /// 再生対象のタイムゾーン
        /// </summary>
        private int _iTimeZone;

        /// <summary>
        /// 再生対象のサマータイム
        /// </summary>
        private bool _bSummerFlag;

        /// <summary>
        /// 再生情報
        /// </summary>
        private ImageInfo _imgInfo;

        /// <summary>
        /// 選択が再生可能か
        /// </summary>
        private int _flgSelectedPlay;

        /// <summary>
        /// 選択がダウンロード可能か
        /// </summary>
        private bool _flgSelectedDL;

        /// <summary>
        /// 装置ID
        /// </summary>
        private int _equipmentID;

        /// <summary>
        /// 装置内カメラ番号
        /// </summary>
        private int _cameraCH;

        /// <summary>
        /// カメラID
        /// </summary>
        private int _cameraID;

        /// <summary>
        /// カメラ名称
        /// </summary>
        private string _cameraname;

        /// <summary>
        /// 装置名
        /// </summary>
        private string _equipmentName;

        /// <summary>
        /// ログ採番
        /// </summary>
        private int _logSeq;

        /// <summary>
        /// アラーム時刻
        /// </summary>
        private AsDateTime _alarmTime;

        /// <summary>
        /// 再生状態
        /// </summary>
        private int _playSts;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 再生報告クラスのコンストラクタです。
        /// </summary>
        /// <param name="parent">報告元</param>
        public ReportingWindow(OperationContent parent)
        {
            // The parent is kept for later calls back into it: it stops its own image area before
            // playback starts here, it remembers the folders last used for CSV, snapshot and
            // download output, and its DownloadCommonControl carries out the actual download.
            _parent = parent;

            //画面行列の初期化を行います。
            InitializeComponent();

            //最小ウィンドウサイズの設定をします
            this.MinWidth = MIN_WIDTH;
            // The window cannot be resized below the MIN_WIDTH by MIN_HEIGHT constants. The
            // playback control layout and the PostMark position computed at the end of the
            // constructor assume this size floor.
            this.MinHeight = MIN_HEIGHT;

            //再生報告の初期化を行います。
            this.Loaded += ReportingWindow_Loaded;
            // The first full load runs on ContentRendered rather than Loaded, so the window is
            // already drawn when the modal progress box opens with it as owner. Closed releases
            // the image control.
            this.ContentRendered += ReportingWindow_ContentRendered;
            this.Closed += ReportingWindow_Closed;

            // Both date pickers share one handler, which enables SearchButton only when both dates
            // are set and From is not after To. The handler is wired before InitDefaultSearchTime
            // assigns the defaults, so those assignments already set the button's state.
            this.SearchFromDate.SelectedDateChanged += SearchDate_SelectedDateChanged;
            this.SearchToDate.SelectedDateChanged += SearchDate_SelectedDateChanged;

            // The calendars of both pickers only offer days between MIN_DATE and MAX_DATE, the
            // same span that InitDefaultSearchTime checks through the string constants.
            this.SearchFromDate.DisplayDateStart = MIN_DATE;
            this.SearchFromDate.DisplayDateEnd = MAX_DATE;
            this.SearchToDate.DisplayDateStart = MIN_DATE;
            this.SearchToDate.DisplayDateEnd = MAX_DATE;
            // The image control is configured first and only then placed as the child of the
            // ImageArea host.
            this.SetImageArea();
            this.ImageArea.Child = _uiaImageArea;

            // Order matters here. ReadXML sets _dispReportType, the play range and the display
            // limits, and reloads the report type definitions. InitSearchCondition reads all of
            // these to fill the filter lists, and the code after it reads them to lay out the seek
            // bar.
            this.ReadXML();
            this.InitSearchCondition();
            this.InitDefaultSearchTime();

            // Hides the playback, download, snapshot and delete controls that the logged-in user
            // has no category permission for. Only visibility changes here; the handlers repeat
            // their own checks.
            this.InitOperationAuthority();

            // With report type 0 every log row shares one set of report fields. The alarm type
            // column, the type field in the entry area and the type filter are hidden, and the
            // filter column shrinks to its content.
            if (_dispReportType == 0)
            {
                this.ColumnAlarmType.Visibility = System.Windows.Visibility.Hidden;
                this.ColumnSearchAlarmType.Width = GridLength.Auto;

                this.SelectedAlarmType.Visibility = System.Windows.Visibility.Hidden;
                this.SearchAlarmType.Visibility = System.Windows.Visibility.Hidden;
            }

            // The timer only drives the seek bar: each 500 ms tick calls SetPlayPosition(true).
            // Playback handlers start and stop it, and the seek-bar mouse handlers stop it while
            // the user drags.
            this._tmrPlayTime = new System.Windows.Threading.DispatcherTimer();
            this._tmrPlayTime.Interval = new TimeSpan(0, 0, 0, 0, 500);
            this._tmrPlayTime.Tick += TmrPlayTime_Tick;

            // Playback controls stay disabled until SetAlarmPlayImageInfo starts playback for a
            // selected row. StopPlay disables them again.
            this.ControlArea.IsEnabled = false;

            // The seek bar runs in whole seconds across the playback window. For example, with
            // PreAlarmTime 10 and PostAlarmTime 30, _playRangeStart is -10, so allTime = 10 + 30 =
            // 40, Maximum is 40 and the alarm moment sits at ratio 10/40 = 0.25. ReadXML clamps
            // both values to at least 5, so allTime is never zero.
            int allTime = Math.Abs(_playRangeStart) + _playRangeEnd;
            double startTimeRatio = (double)Math.Abs(_playRangeStart) / allTime;
            this.SeekBar.Maximum = allTime;
            // A border display time of 0 turns off both the red-outline period in SetPlayPosition
            // and this marker. Otherwise the marker is centred over the alarm moment: with a seek
            // bar 400 wide, ratio 0.25 and a marker 10 wide, Left = 400 × 0.25 − 5 = 95.
            if (_alarmBorderDisplayTime == 0)
            {
                this.PostMark.IsEnabled = false;
                this.PostMark.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                Canvas.SetTop(PostMark, 2);
                Canvas.SetLeft(PostMark, this.SeekBar.Width * startTimeRatio - this.PostMark.Width / 2.0);
            }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 画面を再描画します。
        /// </summary>
        public void Refresh()
        {
            // Growing the image control by one unit and shrinking it back forces a new layout
            // pass. Queuing it at Render priority lets the call come from any thread and run when
            // the dispatcher next renders.
            this.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    this._uiaImageArea.Width += 1;
                    this._uiaImageArea.Width -= 1;
                }), System.Windows.Threading.DispatcherPriority.Render);
        }

        /// <summary>
        /// イメージエリアを停止します。
        /// </summary>
        public void StopImageArea()
        {
            // Stopping the timer first keeps a pending tick from moving the seek bar after the
            // area is cleared. Unlike StopPlay, this leaves the zoom buttons and ControlArea as
            // they are, and it uses Clear instead of StopAllArea.
            this._tmrPlayTime.Stop();

            this._uiaImageArea.Clear();

            this.SeekBar.Value = 0;
            // The outline returns to the normal colour that SetPlayPosition and StopPlay also use.
            // _playSts becomes STOP, so the playback handlers ignore clicks until a new row is
            // played.
            this._uiaImageArea.ColorOutLine = 0xFF5F5F5Fu;
            this._playSts = PLAY_STATUS_STOP;

            this._uiaImageArea.Refresh();
        }
        
        #region Dispose

        /// <summary>
        /// リソースを開放します
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern: the work is in Dispose(bool), and the finalizer call is
            // suppressed because the managed image control is released here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">明示呼出フラグ</param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The null check is needed because the Closed handler disposes the image control
                // and sets the field to null. IsDisposed keeps a second call from disposing the
                // control again.
                if ((_uiaImageArea != null) && (!_uiaImageArea.IsDisposed))
                {
                    _uiaImageArea.Dispose();
                }
            }
        }
        #endregion
        #endregion

        #region イベント

        private void ReportingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces software-only rendering for this window's composition target when it is not
            // already set. The change only affects this window's HwndSource, not other windows of
            // the application.
            Window window = sender as Window;
            if (window != null)
            {
                System.Windows.Interop.HwndTarget hwndTarget = (PresentationSource.FromVisual(window) as System.Windows.Interop.HwndSource).CompositionTarget;
                if (hwndTarget.RenderMode != System.Windows.Interop.RenderMode.SoftwareOnly)
                {
                    hwndTarget.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }
        }

        /// <summary>
        /// 画面表示処理
        /// </summary>
        /// <param name="sender">呼出元</param>
        /// <param name="e">イベント内容</param>
        private void ReportingWindow_ContentRendered(object sender, EventArgs e)
        {
            // Progress box pattern used throughout: a modal message box is created, its
            // ContentRendered handler does the work and then closes the box, so ShowDialog returns
            // only after the work is done and the message stays visible meanwhile.
            ASMMessageBox asmMsg = new ASMMessageBox(Properties.Resources.REPORTING_MESSAGE_0001, string.Empty, this);
            asmMsg.ContentRendered += (sender2, e2) =>
            {
                try
                {
                    this.ShowAllLog();
                }
                catch (System.Exception ex)
                {
                    // Load failures are logged and swallowed, so the progress box is still closed
                    // and the window stays usable, possibly with an empty grid.
                    APLog.Print("ASM300", APLog.LogLevel.Detail, "ReportingWindow() ex=" + ex.Message);
                }

                // ForcedClose ends the ShowDialog call below. Without it the box would stay open
                // and block this method.
                asmMsg.ForcedClose();
            };
            asmMsg.ShowDialog();

            // Definition files that ReportTypeManager failed to read are listed one per line under
            // the message. The return means the default-path notice below is not also shown in
            // that case.
            if (ReportTypeManager.Instance.ReadErrorFiles.Count > 0){
                string msg = Properties.Resources.REPORTING_MESSAGE_0002;
                foreach (string readfile in ReportTypeManager.Instance.ReadErrorFiles)
                {
                    msg += "\r\n" + readfile;
                }

                asmMsg = new ASMMessageBox(msg, Properties.Resources.COMMON_0005, (MessageBoxButton.OK), MessageBoxImage.Asterisk, (MessageBoxResult.OK), this);
                asmMsg.ShowDialog();
                return;
            }

            // Shown when ReportTypeManager reports that it is using its default path for the
            // definitions.
            if (ReportTypeManager.Instance.IsDefaultPath)
            {
                asmMsg = new ASMMessageBox(Properties.Resources.REPORTING_MESSAGE_0003, Properties.Resources.COMMON_0005, (MessageBoxButton.OK), MessageBoxImage.Asterisk, (MessageBoxResult.OK), this);
                asmMsg.ShowDialog();
            }
        }

        /// <summary>
        /// 画面クローズ処理
        /// </summary>
        /// <param name="sender">呼出元</param>
        /// <param name="e">イベント内容</param>
        private void ReportingWindow_Closed(object sender, EventArgs e)
        {
            // Playback is stopped before the control is disposed. Setting the field to null makes
            // any later Dispose() call skip the control through its null check.
            this.StopImageArea();
            _uiaImageArea.Dispose();
            _uiaImageArea = null;
        }

        /// <summary>
        /// イベント 履歴ダブルクリック
        /// </summary>
        /// <param name="sender">呼出元</param>
        /// <param name="e">ボタンの情報</param>
        private void AlarmLog_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double click with the left button pressed opens a row. A null argument skips
            // the check, but the hit test below still reads e.
            if (e != null && e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "AlarmLog_MouseDoubleClick()");

            try
            {
                this.Cursor = Cursors.Wait;
                // The parent can veto switching rows. The early return still passes through
                // finally, so the cursor is restored.
                if (this._parent != null)
                {
                    if (this._parent.CheckPosNotesState() == false)
                    {
                        return;
                    }
                }

                DataGrid dg = (DataGrid)sender;
                if (dg.SelectedItem != null)
                {
                    // The hit test on the row container makes sure the click landed on the
                    // selected row itself, not on the header or the blank area below the rows,
                    // before the row is shown.
                    DataGridRow dgr = dg.ItemContainerGenerator.ContainerFromItem(dg.SelectedItem) as DataGridRow;
                    if (dgr.InputHitTest(e.GetPosition(dgr)) != null)
                    {
                        LogInfoViewModel tmpvo = dg.SelectedItem as LogInfoViewModel;
                        // ShowLogInfo fills the entry area and starts playback of the video around
                        // this row's alarm time.
                        ShowLogInfo(tmpvo);
                    }
                }

            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Detail, "Error : " + ex);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// AlarmLogキー押しイベントイベント
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">キー押下時のイベント引数</param>
        private void AlarmLog_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Delete and Enter are handled; other keys keep the DataGrid's default behaviour.
            System.Windows.Input.KeyEventArgs keyEvent = (System.Windows.Input.KeyEventArgs)e;
            switch (keyEvent.Key)
            {
                case Key.Delete:
                    // Deleteキー押下
                    if (Lorvolin.Bus.Asx.FW.Account.PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_ALARMLOGDELETE))
                    {
                        APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "AlarmLog_KeyDown() KeyCode = Delete");
                        this.DeleteLog_Click(sender, null);
                    }
                    break;

                case Key.Enter:
                    // Enterキー押下
                    APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "AlarmLog_KeyDown() KeyCode = Enter");
                    DataGrid dg = (DataGrid)sender;
                    // Enter opens a row only when exactly one is selected. Marking the key handled
                    // stops the DataGrid from also moving the selection down a row.
                    if (dg.SelectedItems.Count == 1)
                    {
                        LogInfoViewModel tmpvo = dg.SelectedItem as LogInfoViewModel;
                        ShowLogInfo(tmpvo);
                    }

                    e.Handled = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// クリアボタンを押下します。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void SearchConditionClearButton_MouseClick(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "SearchConditionClearButton_MouseClick()");

            // Dates go back to their defaults, and every weekday box and every filter list item is
            // unchecked. ShowAlarmLog needs at least one weekday and one item in each list, so a
            // search right after clearing returns no rows until the user checks some again.
            this.InitDefaultSearchTime();
            this.SearchSun.IsChecked = false;
            this.SearchMon.IsChecked = false;
            this.SearchTue.IsChecked = false;
            this.SearchWed.IsChecked = false;
            this.SearchThu.IsChecked = false;
            this.SearchFri.IsChecked = false;
            this.SearchSat.IsChecked = false;

            foreach (ReportingCheckListViewModel data in this.SearchAlarmPlace.ItemsSource)
            {
                data.IsChecked = false;
            }
            foreach (ReportingCheckListViewModel data in this.SearchCountry.ItemsSource)
            {
                data.IsChecked = false;
            }
            foreach (ReportingCheckListViewModel data in this.SearchReport.ItemsSource)
            {
                data.IsChecked = false;
            }
            foreach (ReportingCheckListViewModel data in this.SearchAge.ItemsSource)
            {
                data.IsChecked = false;
            }
            foreach (ReportingCheckListViewModel data in this.SearchGroup.ItemsSource)
            {
                data.IsChecked = false;
            }
            foreach (ReportingCheckListViewModel data in this.SearchResult.ItemsSource)
            {
                data.IsChecked = false;
            }
        }

        /// <summary>
        /// 検索ボタンを押下します。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "SearchButton_Click()");

            // Same progress box pattern as ContentRendered. ItemsSource is set to null first, so a
            // search that stops early (no weekday, nothing checked) leaves an empty grid rather
            // than the previous results.
            ASMMessageBox asmMsg = new ASMMessageBox(Properties.Resources.REPORTING_MESSAGE_0001, string.Empty, this);
            asmMsg.ContentRendered += (sender2, e2) =>
            {
                try
                {
                    this.AlarmLog.ItemsSource = null;
                    this.ShowAlarmLog();
                    // The operation log entry is written only when ShowAlarmLog returns without
                    // throwing, including when it returned early without querying.
                    this.OperationLogWriterLap("OPE_LOG_SEARCH_ALARMLOG", false, false, false);
                }
                catch (System.Exception ex)
                {
                    APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "SearchButton_Click ex=" + ex.Message);
                }

                asmMsg.ForcedClose();
            };
            asmMsg.ShowDialog();
        }

        /// <summary>
        /// 全表示ボタンを押下します。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ShowAllButton_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "ShowAllButton_Click()");

            ASMMessageBox asmMsg = new ASMMessageBox(Properties.Resources.REPORTING_MESSAGE_0001, string.Empty, this);
            asmMsg.ContentRendered += (sender2, e2) =>
            {
                try
                {
                    // Clears the grid and reloads every row without filters, then records the
                    // action in the operation log.
                    this.AlarmLog.ItemsSource = null;
                    this.ShowAllLog();
                    this.OperationLogWriterLap("OPE_LOG_SEARCH_ALL_ALARMLOG", false, false, false);
                }
                catch (System.Exception ex)
                {
                    APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "ShowAllButton_Click ex=" + ex.Message);
                }

                asmMsg.ForcedClose();
            };
            asmMsg.ShowDialog();
        }

        /// <summary>
        /// 事象選択の変更時に選択項目を切り替えます。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void SearchAlarmType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //事象の中に存在するカメラを取得し、検索項目として表示します。
            Dictionary<String, Collection<int>> camList = ReportTypeManager.Instance.GetReportPlaceList((string)this.SearchAlarmType.SelectedItem);

            // A new alarm type invalidates every filter list, so all of them are rebuilt from the
            // definitions of that type. The order of places matters: ShowAlarmLog passes the
            // indices of checked places to GetIdList, so it must match the key order
            // GetReportPlaceList returns.
            ObservableCollection<ReportingCheckListViewModel> places = new ObservableCollection<ReportingCheckListViewModel>();
            foreach (string camname in camList.Keys)
            {
                places.Add(new ReportingCheckListViewModel(camname, true));
            }
            this.SearchAlarmPlace.ItemsSource = places;

            //選択された事象の検索項目を取得します。
            Collection<String> reportList = ReportTypeManager.Instance.GetReportContentList((string)this.SearchAlarmType.SelectedItem);
            Collection<String> countryList = ReportTypeManager.Instance.GetReportCountryList((string)this.SearchAlarmType.SelectedItem);
            Collection<String> ageList = ReportTypeManager.Instance.GetReportAgeList((string)this.SearchAlarmType.SelectedItem);
            Collection<String> grpList = ReportTypeManager.Instance.GetReportGroupList((string)this.SearchAlarmType.SelectedItem);
            Collection<String> resultList = ReportTypeManager.Instance.GetReportResultList((string)this.SearchAlarmType.SelectedItem);


            // One ReportingCheckListViewModel is built per definition entry, with the same true
            // argument as in InitSearchCondition, so the lists look the same whether they come
            // from startup or from a type change.
            ObservableCollection<ReportingCheckListViewModel> reports = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> countries = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> ages = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> groups = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> results = new ObservableCollection<ReportingCheckListViewModel>();

            for (int i = 0; i < reportList.Count; i++)
            {
                reports.Add(new ReportingCheckListViewModel(reportList[i], true));
            }
            this.SearchReport.ItemsSource = reports;

            for (int i = 0; i < countryList.Count; i++)
            {
                countries.Add(new ReportingCheckListViewModel(countryList[i], true));
            }
            this.SearchCountry.ItemsSource = countries;

            for (int i = 0; i < ageList.Count; i++)
            {
                ages.Add(new ReportingCheckListViewModel(ageList[i], true));
            }
            this.SearchAge.ItemsSource = ages;

            for (int i = 0; i < grpList.Count; i++)
            {
                groups.Add(new ReportingCheckListViewModel(grpList[i], true));
            }
            this.SearchGroup.ItemsSource = groups;

            for (int i = 0; i < resultList.Count; i++)
            {
                results.Add(new ReportingCheckListViewModel(resultList[i], true));
            }
            this.SearchResult.ItemsSource = results;
        }

        /// <summary>
        /// 検索対象年月日の変更時に発生するイベント
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void SearchDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The search button starts disabled and is enabled only when both dates are present
            // and ordered. Any exception while reading them also leaves it disabled.
            bool isEnable = false;

            try
            {
                if (this.SearchFromDate.SelectedDate.HasValue && this.SearchToDate.SelectedDate.HasValue)
                {
                    // Only the date parts are compared, so the same day in both pickers is allowed
                    // however the pickers' time parts differ.
                    DateTime from = new DateTime(SearchFromDate.SelectedDate.Value.Year, SearchFromDate.SelectedDate.Value.Month, SearchFromDate.SelectedDate.Value.Day, 0, 0, 0);
                    DateTime to = new DateTime(SearchToDate.SelectedDate.Value.Year, SearchToDate.SelectedDate.Value.Month, SearchToDate.SelectedDate.Value.Day, 0, 0, 0);
                    if (from > to)
                    {
                        isEnable = false;
                    }
                    else
                    {
                        isEnable = true;
                    }
                }
            }
            catch
            {
                isEnable = false;
            }

            this.SearchButton.IsEnabled = isEnable;
        }

        /// <summary>
        ///  登録ボタンを押下します。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void RegisteredLogButton_Click(object sender, RoutedEventArgs e)
        {
            // Saves the report fields of the row last shown by ShowEntryItem. Every displayed text
            // is turned back into an id through the lookup tables, then the database row and the
            // grid row are updated.
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "RegisteredLogButton_Click()");
            try
            {
                this.Cursor = Cursors.Wait;

                int logSeq;
                logSeq = _logSeq;
                // _logSeq is set only by ShowEntryItem, so 0 means no row has been opened yet. The
                // return still passes through finally.
                if (_logSeq == 0) return;

                // The tables are rebuilt from ReportTypeManager on each click, so they match the
                // definitions the lists in the entry area were built from.
                Hashtable dayOfWeekDict = this.GetDayOfWeekTable();
                Hashtable alarmTypeDict = this.GetAlarmTypeTable();
                Hashtable reportDict = this.GetReportTable();
                Hashtable sexDict = this.GetSexTable();
                Hashtable countryDict = this.GetCountryTable();
                Hashtable ageDict = this.GetAgeTable();
                Hashtable grpDict = this.GetGroupTable();
                Hashtable resultDict = this.GetResultTable();

                int reportId = 0;
                try
                {
                    if (this._dispReportType == 0)
                    {
                        // Reverse lookup from display text to id. If two entries share a name, the
                        // last one met in the Hashtable's enumeration wins. A null SelectedItem
                        // throws inside the try, and the catch turns that into id 0.
                        foreach (DictionaryEntry dDict in reportDict)
                        {
                            if ((string)dDict.Value == this.SelectedReport.SelectedItem.ToString())
                            {
                                reportId = (int)dDict.Key;
                            }
                        }
                    }
                    else
                    {
                        // In per-type mode, the blank entry maps to key 0 and is stored without
                        // type bits, so clearing the report field always saves 0.
                        if (this.SelectedReport.SelectedItem.Equals(SPACE))
                        {
                            foreach (DictionaryEntry dDict in reportDict)
                            {
                                if ((string)dDict.Value == this.SelectedReport.SelectedItem.ToString())
                                {
                                    reportId = (int)dDict.Key;
                                }
                            }
                        }
                        else
                        {
                            int repId = 0;
                            foreach (DictionaryEntry dDict in reportDict)
                            {
                                if ((string)dDict.Value == this.SelectedReport.SelectedItem.ToString())
                                {
                                    repId = (int)dDict.Key;
                                }
                            }
                            int typId = 0;
                            foreach (DictionaryEntry dDict in alarmTypeDict)
                            {
                                if ((string)dDict.Value == this.SelectedAlarmType.Text)
                                {
                                    typId = (int)dDict.Key;
                                }
                            }

                            // The alarm type id goes in the top byte and the report id in the low
                            // 24 bits. For example, repId 3 with typId 2 gives 3 | (2 << 24) =
                            // 0x02000003. DispReportId masks with 0x00FFFFFF to get 3 back, and
                            // ShowLog in all-types mode uses the top byte to tell such ids apart.
                            reportId = repId | (typId << 24);
                        }
                    }
                }
                catch
                {
                    reportId = 0;
                }

                // Sex, country, age, group and result all follow the same pattern: reverse lookup
                // of the selected text, and 0 (the blank entry's key) when nothing matches or
                // nothing is selected.
                int sex = 0;
                try
                {
                    foreach (DictionaryEntry Dict in sexDict)
                    {
                        if ((string)Dict.Value == this.SelectedSex.SelectedItem.ToString())
                        {
                            sex = (int)Dict.Key;
                        }
                    }
                }
                catch
                {
                    sex = 0;
                }

                int country = 0;
                try
                {
                    foreach (DictionaryEntry Dict in countryDict)
                    {
                        if ((string)Dict.Value == this.SelectedCountry.SelectedItem.ToString())
                        {
                            country = (int)Dict.Key;
                        }
                    }
                }
                catch
                {
                    country = 0;
                }

                int age = 0;
                try
                {
                    foreach (DictionaryEntry Dict in ageDict)
                    {
                        if ((string)Dict.Value == this.SelectedAge.SelectedItem.ToString())
                        {
                            age = (int)Dict.Key;
                        }
                    }
                }
                catch
                {
                    age = 0;
                }

                int grp = 0;
                try
                {
                    foreach (DictionaryEntry Dict in grpDict)
                    {
                        if ((string)Dict.Value == this.SelectedGroup.SelectedItem.ToString())
                        {
                            grp = (int)Dict.Key;
                        }
                    }
                }
                catch
                {
                    grp = 0;
                }

                int result = 0;
                try
                {
                    foreach (DictionaryEntry Dict in resultDict)
                    {
                        if ((string)Dict.Value == this.SelectedResult.SelectedItem.ToString())
                        {
                            result = (int)Dict.Key;
                        }
                    }
                }
                catch
                {
                    result = 0;
                }

                string note;
                try
                {
                    // A failure reading the note stores an empty string rather than stopping the
                    // save.
                    note = this.SelectedNote.Text;
                }
                catch
                {
                    note = string.Empty;
                }

                int weekId;
                weekId = 0;
                try
                {
                    // The weekday text shown in the entry area is mapped back to 1..7
                    // (Sunday..Saturday) through GetDayOfWeekTable. The blank entry maps to 0.
                    foreach (DictionaryEntry wd in dayOfWeekDict)
                    {
                        if ((string)wd.Value == this.SelectedDayOfWeek.Text)
                        {
                            weekId = (int)wd.Key;
                        }
                    }
                }
                catch
                {
                    weekId = 0;
                }
                // When the weekday is blank or unknown, it is taken from the alarm time. .NET
                // numbers Sunday 0 to Saturday 6, so adding 1 matches the table: a Wednesday alarm
                // gives 3 + 1 = 4.
                if (weekId == 0)
                {
                    if (_alarmTime != null)
                    {
                        weekId = (int)_alarmTime.LocalTime.DayOfWeek + 1;
                    }
                }

                CommandInfo commandInfo;
                // The update runs only if the permission controller returns Success for the alarm
                // log command. Otherwise nothing is saved and no operation log entry is written.
                PermissionController.Instance.QueryCommand(COMMAND_TYPE_ALARMLOG, null, out commandInfo);

                if (commandInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
                {
                    // After the database call, the matching rows in the grid's collection get the
                    // new texts and ids, so the grid shows the change without reloading. The cast
                    // assumes ItemsSource was set by ShowLog.
                    ASDBRemoteObjectManager.Instance.ASDB.UpdateAlarmLog(logSeq, reportId, sex, age, grp, note, country, weekId,result);

                    foreach (LogInfoViewModel item in (AlarmLog.ItemsSource as ObservableCollection<LogInfoViewModel>))
                    {
                        if (item.LogSeq == logSeq)
                        {
                            item.ViewDayOfWeek = SelectedDayOfWeek.Text;
                            item.ViewCameraName = SelectedAlarmPlace.Text;
                            item.ViewReport = SelectedReport.Text;
                            item.ViewSex = SelectedSex.Text;
                            item.ViewAge = SelectedAge.Text;
                            item.ViewGroup = SelectedGroup.Text;
                            item.ViewCountry = SelectedCountry.Text;
                            item.ViewResult = SelectedResult.Text;
                            item.ReportId = reportId;
                            item.SexId = sex;
                            item.AgeId = age;
                            item.GroupId = grp;
                            item.CountryId = country;
                            item.ResultId = result;
                            item.Note = note;

                            // Called after all ids, texts and the note are assigned, so whatever
                            // the view model publishes is based on the new values.
                            item.RaisedIsForgetResultRegisterationPropertyChanged();
                        }
                    }

                    // Logged only after a successful update.
                    this.OperationLogWriterLap("OPE_LOG_UPDATE_ALARMLOG", false, false, false);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 表示中のログを出力します。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void OutputLog_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "OutputGraph_Click()");

            // An empty grid has nothing to export, so no dialog is shown.
            if (AlarmLog.Items.Count <= 0)
            {
                return;
            }

            AsDateTime time = new AsDateTime(DateTime.Now);
            if (time == null)
            {
                time = AsDateTime.FromNow();
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = _parent.GraphPath;
            // The default file name is the current local time as 14 digits (four-digit year, then
            // two digits each for month, day, hour, minute and second) plus ".csv", so repeated
            // exports in different seconds suggest different names.
            saveFileDialog.FileName = time.LocalTime.Year.ToString("0000") + time.LocalTime.Month.ToString("00")
                                    + time.LocalTime.Day.ToString("00") + time.LocalTime.Hour.ToString("00")
                                    + time.LocalTime.Minute.ToString("00") + time.LocalTime.Second.ToString("00") + ".csv";
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = "csv";
            // The filter shows only CSV files, and AddExtension with DefaultExt appends ".csv"
            // when the user types a bare name.
            saveFileDialog.Filter = MainAPResource.REP_ETC_CSVFILETYPE + "|*.csv";
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.CheckPathExists = true;

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Cursor = Cursors.Wait;
                Boolean isExist = false;
                try
                {
                    // The chosen folder is remembered on the parent before writing, so it is kept
                    // even if the export then fails.
                    _parent.GraphPath = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);

                    // Records whether the file already existed, so a failed export removes only a
                    // file this call created and never one the user chose to overwrite.
                    isExist = System.IO.File.Exists(saveFileDialog.FileName);

                    this.OutputCsv(saveFileDialog.FileName);

                    this.OperationLogWriterLap("OPE_LOG_GRAPH_SAVE", false, false, false);
                }
                catch (Exception ex)
                {
                    APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "OutputGraph_Click ex=" + ex.Message);

                    try
                    {
                        if (isExist == false){
                            // Errors while deleting the partial file are ignored, so the
                            // save-error message is always shown.
                            System.IO.File.Delete(saveFileDialog.FileName);
                        }
                    }
                    catch { }

                    System.Windows.MessageBox.Show(MainAPResource.MF_MSG_SAVE_ERR, MainAPResource.REP_MSG_CSV_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                finally
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
            // The dialog is disposed whether the user saved or cancelled.
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// ログを削除します。
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void DeleteLog_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "DeleteLog_Click()");

            // Nothing is selected, so there is nothing to delete and no confirmation is shown.
            if (AlarmLog.SelectedItems.Count <= 0)
            {
                return;
            }

            // The confirmation defaults to Cancel. Only OK continues.
            MessageBoxResult mbr =
            System.Windows.MessageBox.Show(
                    MainAPResource.MF_MSG_ALARMLOG_DELETE,
                    MainAPResource.MF_MSG_CONFIRMATION_TITLE,
                    MessageBoxButton.OKCancel,
                    MessageBoxImage.Question,
                    MessageBoxResult.Cancel
                );
            if (mbr == MessageBoxResult.OK)
            {
                this.Cursor = Cursors.Wait;
                Boolean Comp_Flag = false;

                ASMMessageBox asmMsg = new ASMMessageBox(Properties.Resources.REPORTING_MESSAGE_0004, Properties.Resources.REPORTING_MESSAGE_0005, this);
                asmMsg.ContentRendered += (sender2, e2) =>
                {
                    // The entry area is cleared first, because the row it shows may be one of
                    // those about to be deleted.
                    InitEntryItem();
                    List<string> logSeqArray = new List<string>();
                    string logSeqArrayBuffer = "";
                    int count = 0;
                    int deleteCount = 0;
                    bool hasError = false;

                    // Selected sequence numbers are joined with ", " into strings of at most
                    // SPLIT_LOG_NUM numbers each. For example, 25,000 selected rows give three
                    // strings of 10,000, 10,000 and 5,000. The deleteCount check flushes the last,
                    // shorter batch.
                    foreach (LogInfoViewModel item in AlarmLog.SelectedItems)
                    {
                        if (!string.IsNullOrEmpty(logSeqArrayBuffer))
                        {
                            logSeqArrayBuffer += ", ";
                        }
                        logSeqArrayBuffer += item.LogSeq.ToString();
                        // ログ削除用配列作成
                        count++;
                        deleteCount++;

                        // 分割件数に達したか、選択された全件を処理したとき
                        if (count >= SPLIT_LOG_NUM || deleteCount >= AlarmLog.SelectedItems.Count)
                        {
                            // 全ログの配列に追加
                            logSeqArray.Add(logSeqArrayBuffer);
                            logSeqArrayBuffer = "";
                            count = 0;
                        }
                    }

                    // ログ削除処理
                    foreach (string logSeqItem in logSeqArray)
                    {
                        // Each batch is deleted with its own database call. A failure is logged
                        // and marks hasError, but the remaining batches still run.
                        try
                        {
                            // 指定ログ情報削除
                            ASDBRemoteObjectManager.Instance.ASDB.DeleteSpecificLogInfo(logSeqItem);
                        }
                        catch (Exception ex)
                        {
                            // プロセスエラー
                            hasError = true;
                            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "DeleteLog_Click ex=" + ex.Message);
                        }
                        finally
                        {
                            this.Cursor = Cursors.Arrow;
                        }
                    }


                    // 処理完了
                    Comp_Flag = !hasError;
                    // The grid is reloaded in full whatever happened, so rows that were deleted
                    // disappear and rows that failed stay visible.
                    this.ShowAllLog();

                    asmMsg.ForcedClose();
                };
                asmMsg.ShowDialog();
                // Comp_Flag is set inside the progress box handler and read here after ShowDialog
                // returns. The completion message and operation log entry appear only when every
                // batch succeeded.
                if (Comp_Flag)
                {
                    System.Windows.MessageBox.Show(
                        MainAPResource.MF_MSG_PROCESS_COMPLETED,
                        MainAPResource.MF_MSG_FINISHED_TITLE,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);

                    this.OperationLogWriterLap("OPE_LOG_ALARM_DELETE", false, false, false);
                }
            }
        }

        /// <summary>
        /// 閉じるボタン押下時に発生するイベント
        /// </summary>
        /// <param name="sender">呼出し元のオブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "CloseButton_Click()");
            
            try
            {
                this.Cursor = Cursors.Wait;

                // Close raises Closed, whose handler stops playback and disposes the image
                // control.
                this.Close();
            }
            catch (Exception ex)
            {
                APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "CloseButton_Click ex=" + ex.Message);
                // The exception is logged and then rethrown to the caller. finally still resets
                // the cursor.
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region 操作
        /// <summary>
        /// 再生時間タイマーTick処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void TmrPlayTime_Tick(object sender, EventArgs e)
        {
            // On every timer tick the seek bar follows the current play time. true lets
            // SetPlayPosition pause playback when it reaches either end of the window.
            this.SetPlayPosition(true);
        }

        /// <summary>
        /// 再生制御 再生位置シークバー
        /// マウスダウン時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void SeekBar_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 再生位置移動処理
            this._tmrPlayTime.Stop();
        }

        /// <summary>
        /// 再生制御 再生位置シークバー
        /// マウスアップ時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void SeekBar_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 再生位置移動処理
            if (this._tmrPlayTime.IsEnabled)
            {
                // The mouse-down handler stops the timer, so it normally is not running here. If
                // it is, the position is not changed.
                return;
            }

            // Seeking needs _flgSelectedPlay at 2, which SetPlayPosition sets once the play time
            // has been confirmed inside the window.
            if (2 != _flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                // The target time is the window start plus the seek value in seconds. For example,
                // with a 10 s pre-alarm window, seek value 12 plays from 2 s after the alarm.
                AsDateTime playTime = new AsDateTime(_datePlayStart.AddSeconds(this.SeekBar.Value), _iTimeZone, _bSummerFlag);
                // Seeking always resumes normal forward play, even from pause, reverse or fast
                // play, because playback restarts through OneStrokePlay.
                this._playSts = PLAY_STATUS_PLAY;
                this.OneStrokePlay(_imgInfo, playTime, SdSearchStatus.Normal);
                this._tmrPlayTime.Start();

                // OneStrokePlay clears the image area before starting, so the zoom chosen with the
                // radio buttons is applied again afterwards. E1 is the fallback when none is
                // checked.
                ElectronicZoomType elezm = ElectronicZoomType.E1;
                if (this.Elezoom1.IsChecked == true)
                {
                    elezm = ElectronicZoomType.E1;
                }
                else if (this.Elezoom2.IsChecked == true)
                {
                    elezm = ElectronicZoomType.E2;
                }
                else if (this.Elezoom4.IsChecked == true)
                {
                    elezm = ElectronicZoomType.E4;
                }
                this._uiaImageArea.OperatesCameraElectronicZoom(this._uiaImageArea.SelectPositon, elezm);

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                // On failure, playback is reset to the stopped state before the exception is
                // rethrown, so the controls do not show a state that no longer matches the image.
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 再生制御 再生ボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picPlay_MouseClick(object sender, RoutedEventArgs e)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picPlay_MouseClick()");

            if (2 != _flgSelectedPlay)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                if (this._parent != null)
                {
                    // The parent's own image area is stopped before playback starts here.
                    this._parent.StopImageArea();
                }

                // Playback restarts from the window start when the play time or the seek bar has
                // reached the end, or when playback was stopped. Otherwise it resumes from the
                // current position.
                if (_uiaImageArea.Playtime.Gmt >= this._datePlayEnd || SeekBar.Value >= SeekBar.Maximum || this._playSts == PLAY_STATUS_STOP)
                {
                    // 終端に達している時、停止の時
                    AsDateTime playTime = new AsDateTime(_datePlayStart, _iTimeZone, _bSummerFlag);
                    this.SeekBar.Value = 0;
                    this._playSts = PLAY_STATUS_PLAY;
                    this.OneStrokePlay(_imgInfo, playTime, SdSearchStatus.Normal);
                    this._tmrPlayTime.Start();

                    this.OperationLogWriterLap("OPE_LOG_REP_CLICK_PLAY", true, true, true);
                }
                else
                {
                    // 再生途中の時
                    this._playSts = PLAY_STATUS_PLAY;
                    // The paused or other-mode playback continues from where it is. The status
                    // becomes plain forward play, which clears any pause or reverse bits.
                    this._uiaImageArea.StartPlay();
                    this._tmrPlayTime.Start();

                    this.OperationLogWriterLap("OPE_LOG_REP_CLICK_PLAY", true, true, true);
                }
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }


        /// <summary>
        /// 再生制御 停止ボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picStop_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (this._uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picStop_MouseClick()");

            // Unlike the other controls, stop is allowed while _flgSelectedPlay is still 1, the
            // unconfirmed state, so a playback that has just started can be stopped.
            if (this._flgSelectedPlay == 0)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                // StopPlay resets the timer, the image area, the seek bar, the outline, the zoom
                // buttons and ControlArea in one place.
                this.StopPlay();

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_PLAY_STOP", true, true, true);
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 再生制御 一時停止ボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picTemporaryStop_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (_uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picTemporaryStop_MouseClick()");

            if (2 != _flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                // Pause toggles on the PLAY_PAUSE bit, which keeps the current direction and speed
                // bits. For example, fast play 258 (256 + 2) becomes 65794 when paused.
                // SetPlayPosition(false) moves the seek bar once without pausing again at the
                // window edges.
                if ((this._playSts & PLAY_PAUSE) != PLAY_PAUSE)
                {
                    // 一時停止のフラグが立っていない場合は一時停止する
                    this._tmrPlayTime.Stop();
                    this._uiaImageArea.Pause();
                    this.SetPlayPosition(false);
                    this._playSts |= PLAY_PAUSE;
                }
                else
                {
                    // Resuming is only allowed while the play time is strictly inside the window.
                    // Resuming reverse play at seek 0, or forward play at the maximum, is refused,
                    // because the next tick would only pause again at that edge.
                    if (this._datePlayStart < _uiaImageArea.Playtime.Gmt &&
                        _uiaImageArea.Playtime.Gmt < this._datePlayEnd)
                    {
                        if ((0 != this.SeekBar.Value) ||
                            ((this._playSts & PLAY_DIR_REVERSE) != PLAY_DIR_REVERSE))
                        {
                            if ((this.SeekBar.Maximum != this.SeekBar.Value) ||
                                ((this._playSts & PLAY_DIR_NORMAL) != PLAY_DIR_NORMAL))
                            {
                                // Removing the pause bit restores the earlier mode: 65794 & ~65536
                                // = 258, fast forward again. The same Pause call used for pausing
                                // is issued here, and the timer restarts.
                                this._playSts &= ~PLAY_PAUSE;
                                this._uiaImageArea.Pause();
                                this._tmrPlayTime.Start();
                            }
                        }
                    }
                }
                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 再生制御 早送り再生ボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picHighSpeedPlay_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (this._uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picHighSpeedPlay_MouseClick()");

            if (2 != this._flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            // Fast forward is refused once the play time or the seek bar has reached the end of
            // the window.
            if (_uiaImageArea.Playtime.Gmt >= this._datePlayEnd || SeekBar.Value >= SeekBar.Maximum)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                // Assigning the status replaces any pause bit, so fast play works from pause as
                // well as from normal play.
                this._playSts = PLAY_STATUS_HSPLAY;
                this._uiaImageArea.FastPlay();
                this._tmrPlayTime.Start();

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 再生制御 コマ送りボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picSceneSending_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (this._uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picSceneSending_MouseClick()");

            if (2 != this._flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            if (_uiaImageArea.Playtime.Gmt >= this._datePlayEnd || SeekBar.Value >= SeekBar.Maximum)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;
                // Frame stepping stops the timer and steps one frame. The seek bar is moved once
                // by hand. PLAY_STATUS_SCENE = 65536 + 256 + 1 = 65793, which carries the pause
                // bit, so the pause button treats the next press as a resume.
                this._tmrPlayTime.Stop();
                this._uiaImageArea.FramePlay();
                this.SetPlayPosition(false);
                this._playSts = PLAY_STATUS_SCENE;

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }


        /// <summary>
        /// 再生制御 逆転再生ボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picReversePlay_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (this._uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picReversePlay_MouseClick()");

            if (2 != this._flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            // Reverse play is refused at the window start, the mirror of the end check used by the
            // forward controls.
            if (_uiaImageArea.Playtime.Gmt <= this._datePlayStart || SeekBar.Value <= 0)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                // R_PLAY is 512 + 1 = 513. Its reverse bit makes SetPlayPosition pause at the
                // window start instead of the end.
                this._playSts = PLAY_STATUS_R_PLAY;
                this._uiaImageArea.BackPlay();
                this._tmrPlayTime.Start();

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 再生制御 逆転早送り再生ボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picReverseHighSpeedPlay_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (this._uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picReverseHighSpeedPlay_MouseClick()");

            if (2 != this._flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            if (_uiaImageArea.Playtime.Gmt <= this._datePlayStart || SeekBar.Value <= 0)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;

                // R_HSPLAY is 512 + 2 = 514, reverse direction at high speed.
                this._playSts = PLAY_STATUS_R_HSPLAY;
                this._uiaImageArea.BackFastPlay();
                this._tmrPlayTime.Start();

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 再生制御 逆転コマ送りボタン押下時処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void picReverseSceneSending_MouseClick(object sender, RoutedEventArgs e)
        {
            // 停止中は処理を行わない
            if (this._uiaImageArea.PlayState == PlayStateType.None)
            {
                return;
            }

            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "picReverseSceneSending_MouseClick()");

            if (2 != this._flgSelectedPlay)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            if (_uiaImageArea.Playtime.Gmt <= this._datePlayStart || SeekBar.Value <= 0)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.Wait;
                // Reverse frame stepping works like forward stepping. R_SCENE = 65536 + 512 + 1 =
                // 66049 carries both the pause and reverse bits.
                this._tmrPlayTime.Stop();
                this._uiaImageArea.BackFramePlay();
                this.SetPlayPosition(false);
                this._playSts = PLAY_STATUS_R_SCENE;

                this.OperationLogWriterLap("OPE_LOG_REP_CLICK_CONTROL", true, true, true);
            }
            catch
            {
                this.StopPlay();
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// ダウンロードボタン押下処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void Download_MouseClick(object sender, RoutedEventArgs e)
        {
            bool isCDRmear = true;
            AsDateTime sdt;
            AsDateTime edt;
            // Download needs a row selected while the user held download permission;
            // SetAlarmPlayImageInfo sets that flag.
            if (this.IsEnabledDownload() == false)
            {
                return;
            }
            // false is passed to the duplicate check, so files are written fresh rather than added
            // to existing ones.
            bool isAddFile = false; // ファイルを追加するか、新規に書くか

            // The download covers the same window as playback, built from the range and time zone
            // fields set in SetAlarmPlayImageInfo.
            sdt = new AsDateTime(_datePlayStart, _iTimeZone, _bSummerFlag);
            edt = new AsDateTime(_datePlayEnd, _iTimeZone, _bSummerFlag);

            // The flag is cleared for equipment whose IconType info equals the string compared
            // here, and passed as the fourth argument of GetDownloadFileNames.
            if (isCDRmear)
            {
                // 装置がND300の場合はフラグを落とします
                if (EquipmentManager.Instance.GetInfo(this._equipmentID, "IconType") == "ND300")
                {
                    isCDRmear = false;
                }
            }
            bool loop = true;
            // The folder dialog reopens until the user cancels it or a branch below breaks out. A
            // cancelled duplicate prompt, or a download command that is not Success, brings the
            // dialog back.
            while (loop)
            {
                FolderBrowserDialog saveFolder = new FolderBrowserDialog();
                saveFolder.Description = MainAPResource.MF_ETC_DOWNLOAD_FOLDER;
                saveFolder.SelectedPath = this._parent.DownloadPath;
                if (saveFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Collection<string> fileNew = new Collection<string>();
                    // ダウンロードファイル名を取得
                    CommandInfo cmdInfo = EquipmentManager.Instance.QueryCommand(this._equipmentID, COMMAND_TYPE_DOWNLOAD, null);
                    if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
                    {
                        IFtpDownload ftpDownload = (IFtpDownload)cmdInfo.Command;
                        int[] cameraCh = new int[] { _cameraCH };

                        // File names cover the one camera channel of the selected row within the
                        // play window, limited to JPG.
                        Collection<string> readArray = ftpDownload.GetDownloadFileNames(cameraCh, sdt, edt, isCDRmear, EXTENSION.JPG);

                        for (int j = 0; j < readArray.Count; j++)
                        {
                            fileNew.Add(readArray[j]);
                        }

                        try
                        {
                            //保存先フォルダ内のファイル重複を確認
                            int duplication = 0;
                            // The duplicate check result picks the branch: 1 asks before writing
                            // into the folder, -1 shows an error and stops, and any other value
                            // starts the download straight away.
                            duplication = ftpDownload.CheckFileNameINFolder(readArray, saveFolder.SelectedPath, isAddFile);
                            if (duplication == 1)
                            {
                                System.Windows.MessageBoxResult mbr =
                                System.Windows.MessageBox.Show(
                                        MainAPResource.MF_MSG_DOWNLOAD_REPETITION_ERR,
                                        MainAPResource.MF_MSG_CONFIRMATION_TITLE,
                                        MessageBoxButton.OKCancel,
                                        MessageBoxImage.Question,
                                        MessageBoxResult.Cancel
                                    );
                                // Only OK continues with the download. Cancel leaves the loop
                                // running, so the folder dialog opens again for another choice.
                                if (mbr == MessageBoxResult.OK)
                                {
                                    this.OperationLogWriterLap("OPE_LOG_DOWNLOAD", this._equipmentID, this._cameraID);
                                    // The operation log entry comes first, then the parent's
                                    // download control takes over the file list. The folder is
                                    // remembered only on this successful path.
                                    this._parent.DownloadCommonControl.DownloadProcessReport(fileNew, this._equipmentID, this._equipmentName, this._cameraname, false, false, false, 0, false, saveFolder.SelectedPath);
                                    this._parent.DownloadPath = saveFolder.SelectedPath;
                                    break;
                                }
                            }
                            else if (duplication == -1)
                            {
                                System.Windows.MessageBox.Show(MainAPResource.BURN_FAILES,
                                    MainAPResource.MF_MSG_CONFIRMATION_TITLE,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error,
                                    MessageBoxResult.OK);
                                break;
                            }
                            else
                            {
                                this.OperationLogWriterLap("OPE_LOG_DOWNLOAD", this._equipmentID, this._cameraID);
                                this._parent.DownloadCommonControl.DownloadProcessReport(fileNew, this._equipmentID, this._equipmentName, this._cameraname, false, false, false, 0, false, saveFolder.SelectedPath);
                                this._parent.DownloadPath = saveFolder.SelectedPath;
                                break;

                            }
                        }
                        catch
                        {
                            // Any exception from the check or from starting the download shows a
                            // save error and ends the loop.
                            System.Windows.MessageBox.Show(
                                MainAPResource.MF_MSG_SAVE_ERR,
                                MainAPResource.DL_MSG_TITLE,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
                            break;
                        }
                    }
                }
                else
                {
                    // キャンセル時はループを抜けます
                    loop = false;
                }
                // Each pass of the loop creates and disposes its own folder dialog.
                saveFolder.Dispose();
                saveFolder = null;
            }
        }

        /// <summary>
        /// 静止画ボタン押下処理
        /// </summary>
        /// <param name="sender">呼出し元</param>
        /// <param name="e">イベント内容</param>
        private void Snapshot_MouseClick(object sender, RoutedEventArgs e)
        {
            // A snapshot needs confirmed playback (_flgSelectedPlay 2) that is not stopped.
            if (this._flgSelectedPlay != 2)
            {
                return;
            }

            if (this._playSts == PLAY_STATUS_STOP)
            {
                return;
            }

            // The decoded image of the currently selected position is taken, so the snapshot
            // matches the frame on screen.
            Lorvolin.Bus.Asx.Logic.Equipments.VideoImage videoPrint = _uiaImageArea.GetVideoDecodeImage(_uiaImageArea.SelectPositon);

            if (videoPrint != null)
            {
                // The default file name uses the frame's own print time, falling back to the
                // current time when the frame has none, in the same 14-digit format as the CSV
                // export.
                AsDateTime time = videoPrint.PrintDateTime;
                if (time == null)
                {
                    time = AsDateTime.FromNow();
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = _parent.StillPicturePath;
                saveFileDialog.FileName = time.LocalTime.Year.ToString("0000") + time.LocalTime.Month.ToString("00")
                                        + time.LocalTime.Day.ToString("00") + time.LocalTime.Hour.ToString("00")
                                        + time.LocalTime.Minute.ToString("00") + time.LocalTime.Second.ToString("00") + ".bmp";

                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = "bmp";
                saveFileDialog.Filter = Properties.Resources.REPORTING_MESSAGE_0006 + " (*.bmp)|*.bmp";
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.CheckPathExists = true;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen folder is remembered before saving, even if the save then fails.
                    _parent.StillPicturePath = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);

                    Boolean isExist = false;

                    try
                    {
                        isExist = System.IO.File.Exists(saveFileDialog.FileName);
                        // The frame is written as a bitmap. The extension from the dialog does not
                        // change the format.
                        videoPrint.Image.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);

                        this.OperationLogWriterLap("OPE_LOG_IMG_SAVE", true, true, false);
                    }
                    catch (Exception ex)
                    {
                        APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "Snapshot_MouseClick ex=" + ex.Message);

                        try
                        {
                            if (isExist == false){
                                System.IO.File.Delete(saveFileDialog.FileName);
                            }
                        }
                        catch { }

                        System.Windows.MessageBox.Show(
                            MainAPResource.MF_MSG_SAVE_ERR,
                            MainAPResource.MF_MSG_SAVE_TITLE,
                            MessageBoxButton.OK,
                            MessageBoxImage.Exclamation);
                    }
                }
                saveFileDialog.Dispose();
                // The frame image is disposed after use whether it was saved or the dialog was
                // cancelled.
                if (videoPrint.Image != null)
                {
                    videoPrint.Image.Dispose();
                }
            }
            else
            {
                // No decoded image was available for the selected position.
                System.Windows.MessageBox.Show(
                    MainAPResource.MF_MSG_IMAGE_GET_ERR,
                    MainAPResource.MF_MSG_SAVE_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }
        #endregion

        #region
        /// <summary>
        /// 電子ズーム　電子ズーム1ボタンが押された場合
        /// </summary>
        private void Elezoom1_Checked(object sender, RoutedEventArgs e)
        {
            // Each zoom button first writes its operation log entry, then applies its zoom to the
            // selected position. Seeking reapplies the checked zoom because restarting playback
            // clears it.
            this.OperationLogWriterLap("OPE_LOG_ZOOM_1", true, true, false);
            this._uiaImageArea.OperatesCameraElectronicZoom(this._uiaImageArea.SelectPositon, ElectronicZoomType.E1);
        }

        /// <summary>
        /// 電子ズーム　電子ズーム2ボタンが押された場合
        /// </summary>
        private void Elezoom2_Checked(object sender, RoutedEventArgs e)
        {
            this.OperationLogWriterLap("OPE_LOG_ZOOM_2", true, true, false);
            this._uiaImageArea.OperatesCameraElectronicZoom(this._uiaImageArea.SelectPositon, ElectronicZoomType.E2);
        }

        /// <summary>
        /// 電子ズーム　電子ズーム4ボタンが押された場合
        /// </summary>
        private void Elezoom4_Checked(object sender, RoutedEventArgs e)
        {
            this.OperationLogWriterLap("OPE_LOG_ZOOM_4", true, true, false);
            this._uiaImageArea.OperatesCameraElectronicZoom(this._uiaImageArea.SelectPositon, ElectronicZoomType.E4);
        }
        #endregion

        #region 内部メソッド
        /// <summary>
        /// 再生報告の設定値を読み込みます。
        /// </summary>
        private void ReadXML()
        {
            try
            {
                //報告対象の取得種別(0:全て, 1:事象種別ごと)
                this._dispReportType = ConstantManager.Instance.GetAsInt("IsViewAlarmKind");
                // Any non-zero setting becomes 1 (per-type mode). A missing or unreadable setting
                // also gives 1.
                if (this._dispReportType != 0)
                {
                    this._dispReportType = 1;
                }
            }
            catch
            {
                this._dispReportType = 1;
            }
            try
            {
                // 再生開始時間
                this._playRangeStart = ConstantManager.Instance.GetAsInt("PreAlarmTime");
                // The pre-alarm time is clamped to 5..30 and stored negative, as an offset before
                // the alarm. For example, 3 becomes -5 and 45 becomes -30. A read failure gives
                // -5.
                if (this._playRangeStart < 5)
                {
                    this._playRangeStart = 5;
                }
                else if (30 < this._playRangeStart)
                {
                    this._playRangeStart = 30;
                }
                this._playRangeStart *= -1;                 // 起点は負の値
            }
            catch
            {
                this._playRangeStart = -5;
            }
            try
            {
                // 再生終了時間
                this._playRangeEnd = ConstantManager.Instance.GetAsInt("PostAlarmTime");
                // The post-alarm time is clamped to 5..60. A read failure gives 30. Together with
                // the pre-alarm time this sets the length of the seek bar.
                if (this._playRangeEnd < 5)
                {
                    this._playRangeEnd = 5;
                }
                else if (60 < this._playRangeEnd)
                {
                    this._playRangeEnd = 60;
                }
            }
            catch
            {
                this._playRangeEnd = 30;
            }

            try
            {
                // 取得するアラーム件数
                this._displayMaxAlarmLog = ConstantManager.Instance.GetAsInt("MaxDispReportAlarmLog");
            }
            catch
            {
                // Used only when the setting cannot be read. The value read is not clamped, and
                // ShowLog stops adding rows once this count is reached.
                this._displayMaxAlarmLog = 3000;
            }

            try
            {
                // アラーム境界線 表示時間
                this._alarmBorderDisplayTime = ConstantManager.Instance.GetAsInt("AlarmBorderDisplayTime");
                // Clamped to 0..5 seconds. 0 turns off both the alarm marker on the seek bar and
                // the outline change in SetPlayPosition. A read failure gives 2.
                if (this._alarmBorderDisplayTime < 0)
                {
                    this._alarmBorderDisplayTime = 0;
                }
                else if (5 < this._alarmBorderDisplayTime)
                {
                    this._alarmBorderDisplayTime = 5;
                }
            }
            catch
            {
                this._alarmBorderDisplayTime = 2;
            }

            try
            {
                // 仮想化対応項目
                if (ConstantManager.Instance.GetAsInt("Virtualizing_Report_DataList") == 0)
                {
                    // Row virtualisation of the log grid is turned off only when the setting is 0.
                    // Read errors keep the grid's default.
                    VirtualizingPanel.SetIsVirtualizing(this.AlarmLog, false);
                }
            }
            catch
            {
            }

            //起動時にファイルの再読み込み（初期化）を行う。
            ReportTypeManager.Instance.Load2();
            // The report type definitions are reloaded both locally and on the database side each
            // time the window opens, so lists and ids reflect the current files.
            ASDBRemoteObjectManager.Instance.ASDB.ReportTypeLoad();
        }

        /// <summary>
        /// 曜日のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetDayOfWeekTable()
        {
            // Keys 1..7 are Sunday..Saturday, the same numbering as DispDayOfWeek and as DayOfWeek
            // + 1 in the register handler. Key 0 is the blank entry.
            return new Hashtable()
            {
                {0, SPACE},
                {1, MainAPResource.REP_ETC_SUNDAY},
                {2, MainAPResource.REP_ETC_MONDAY},
                {3, MainAPResource.REP_ETC_TUESDAY},
                {4, MainAPResource.REP_ETC_WEDNESDAY},
                {5, MainAPResource.REP_ETC_THURSDAY},
                {6, MainAPResource.REP_ETC_FRIDAY},
                {7, MainAPResource.REP_ETC_SATURDAY},
            };

        }

        /// <summary>
        /// 事象のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetAlarmTypeTable()
        {
            // The alarm type table has no blank entry. Hashtable.Add throws on a duplicate id.
            Hashtable retTable = new Hashtable();

            var list = ReportTypeManager.Instance.AlarmTypeList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }


            return retTable;
        }

        /// <summary>
        /// 報告内容のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetReportTable()
        {
            // Key 0 is reserved for the blank entry, which is what a cleared selection saves. A
            // definition with id 0, or a repeated id, makes Add throw ArgumentException.
            Hashtable retTable = new Hashtable();

            retTable.Add(0, SPACE);

            var list = ReportTypeManager.Instance.AlarmContentList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }


            return retTable;
        }

        /// <summary>
        /// 性別のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetSexTable()
        {
            // Built like the report table: blank under 0, then the sex definitions by id.
            Hashtable retTable = new Hashtable();

            retTable.Add(0, SPACE);

            var list = ReportTypeManager.Instance.SexList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }
            return retTable;
        }

        /// <summary>
        /// 年齢のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetAgeTable()
        {
            // Built like the report table: blank under 0, then the age definitions by id.
            Hashtable retTable = new Hashtable();

            retTable.Add(0, SPACE);

            var list = ReportTypeManager.Instance.AgeList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }

            return retTable;
        }

        /// <summary>
        /// 団体のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetGroupTable()
        {
            // Built like the report table: blank under 0, then the group definitions by id.
            Hashtable retTable = new Hashtable();

            retTable.Add(0, SPACE);

            var list = ReportTypeManager.Instance.GroupList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }

            return retTable;
        }

        /// <summary>
        /// 国籍のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetCountryTable()
        {
            // Built like the report table: blank under 0, then the country definitions by id.
            Hashtable retTable = new Hashtable();

            retTable.Add(0, SPACE);

            var list = ReportTypeManager.Instance.CountryList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }


            return retTable;
        }

        /// <summary>
        /// 結果のハッシュテーブルを返します。
        /// </summary>
        /// <returns>Hashtable</returns>
        private Hashtable GetResultTable()
        {
            // Built like the report table: blank under 0, then the result definitions by id.
            Hashtable retTable = new Hashtable();

            retTable.Add(0, SPACE);

            var list = ReportTypeManager.Instance.ResultList;
            for (int i = 0; i < list.Count; i++)
            {
                retTable.Add(list[i].Id, list[i].Name);
            }

            return retTable;
        }

        /// <summary>
        /// 曜日名を返します。
        /// </summary>
        /// <param name="weekId">曜日インデックス</param>
        /// <returns>string</returns>
        private string DispDayOfWeek(int weekId)
        {
            string retDayOfWeek = "";

            // Turns the stored weekday number (1 = Sunday .. 7 = Saturday) into its display name.
            // 0 or any value outside 1..7 gives the blank SPACE.
            switch (weekId)
            {
                case 1:
                    //日曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_SUNDAY;
                    break;
                case 2:
                    //月曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_MONDAY;
                    break;
                case 3:
                    //火曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_TUESDAY;
                    break;
                case 4:
                    //水曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_WEDNESDAY;
                    break;
                case 5:
                    //木曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_THURSDAY;
                    break;
                case 6:
                    //金曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_FRIDAY;
                    break;
                case 7:
                    //土曜日の場合
                    retDayOfWeek = MainAPResource.REP_ETC_SATURDAY;
                    break;
                default:
                    retDayOfWeek = SPACE;
                    break;
            }

            return retDayOfWeek;
        }

        /// <summary>
        /// 報告内容名を返します。
        /// </summary>
        /// <param name="reportId">報告インデックス</param>
        /// <returns>string</returns>
        private string DispReportId(int reportId)
        {
            // Only the low 24 bits are looked up, so a type-tagged id resolves to its report name:
            // 0x02000003 & 0x00FFFFFF = 3. Unknown ids give the blank.
            Hashtable reportDict = this.GetReportTable();
            string retReport = SPACE;

            if (reportDict.ContainsKey((reportId & 0x00FFFFFF)))
            {
                retReport = (string)reportDict[(reportId & 0x00FFFFFF)];
                if (!(reportDict.ContainsValue(retReport)))
                {
                    retReport = SPACE;
                }
            }
            return retReport;
        }

        /// <summary>
        /// 性別名を返します。
        /// </summary>
        /// <param name="sexId">性別インデックス</param>
        /// <returns>string</returns>
        private string DispSexId(int sexId)
        {
            // Unknown ids, and 0, give the blank SPACE, which the CSV writer turns into an empty
            // cell.
            string retResult = SPACE;
            Hashtable sexDict = this.GetSexTable();

            if (sexDict.ContainsKey(sexId))
            {
                retResult = (string)sexDict[sexId];
            }
            return retResult;
        }

        /// <summary>
        /// 年齢名を返します。
        /// </summary>
        /// <param name="ageId">年齢インデックス</param>
        /// <returns>string</returns>
        private string DispAgeId(int ageId)
        {
            // Same lookup as DispSexId, against the age table.
            string retResult = SPACE;
            Hashtable ageDict = this.GetAgeTable();

            if (ageDict.ContainsKey(ageId))
            {
                retResult = (string)ageDict[ageId];
            }

            return retResult;
        }

        /// <summary>
        /// 団体名を返します。
        /// </summary>
        /// <param name="grpId">団体インデックス</param>
        /// <returns>string</returns>
        private string DispGroupId(int grpId)
        {
            // Same lookup as DispSexId, against the group table.
            string retResult = SPACE;
            Hashtable grpDict = this.GetGroupTable();

            if (grpDict.ContainsKey(grpId))
            {
                retResult = (string)grpDict[grpId];
            }

            return retResult;
        }

        /// <summary>
        /// 国籍名を返します。
        /// </summary>
        /// <param name="countryId">国籍インデックス</param>
        /// <returns>string</returns>
        private string DispCountryId(int countryId)
        {
            // Same lookup as DispSexId, against the country table.
            string retResult = SPACE;
            Hashtable countryDict = this.GetCountryTable();

            if (countryDict.ContainsKey(countryId))
            {
                retResult = (string)countryDict[countryId];
            }

            return retResult;
        }

        /// <summary>
        /// 結果名を返します。
        /// </summary>
        /// <param name="resuleId">結果インデックス</param>
        /// <returns>string</returns>
        private string DispResultId(int resuleId)
        {
            // Same lookup as DispSexId, against the result table.
            string retResult = SPACE;
            Hashtable resultDict = this.GetResultTable();

            if (resultDict.ContainsKey(resuleId))
            {
                retResult = (string)resultDict[resuleId];
            }

            return retResult;
        }

        /// <summary>
        /// 検索条件の選択項目を初期化します。
        /// </summary>
        private void InitSearchCondition()
        {
            // Fills the filter lists at startup. Per-type mode uses the first alarm type's
            // definitions; all-types mode uses the camera list from the database and the
            // type-independent definitions.
            Collection<String> reportList = null;
            Collection<String> ageList = null;
            Collection<String> grpList = null;
            Collection<String> countryList = null;
            Collection<String> resultList = null;

            if (_dispReportType == 1)
            {
                Hashtable htType = GetAlarmTypeTable();
                ObservableCollection<String> types = new ObservableCollection<String>();
                int max = 0;

                // The highest id sets the range of the ordering loop below.
                foreach (int key in htType.Keys)
                {
                    if (max < key)
                    {
                        max = key;
                    }
                }

                // Lists type names in ascending id order, skipping gaps. For example, ids 3, 1 and
                // 7 give max 7 and the order 1, 3, 7. Each id scans the whole table, so the cost
                // grows with max × count.
                for (int i = 0; i <= max; i++)
                {
                    foreach (DictionaryEntry temp in htType)
                    {
                        if (i == (int)temp.Key)
                        {
                            types.Add((string)temp.Value);
                        }
                    }
                }

                SearchAlarmType.ItemsSource = types;
                // The first type is selected up front, and the lists below are built for it.
                SearchAlarmType.SelectedIndex = 0;

                //事象の中に存在するカメラを取得し、検索項目として表示します。
                Dictionary<String, Collection<int>> camList = ReportTypeManager.Instance.GetReportPlaceList((string)this.SearchAlarmType.SelectedItem);

                ObservableCollection<ReportingCheckListViewModel> places = new ObservableCollection<ReportingCheckListViewModel>();
                foreach (string camname in camList.Keys)
                {
                    places.Add(new ReportingCheckListViewModel(camname, true));
                }
                // As in SearchAlarmType_SelectionChanged, place order must match what GetIdList
                // expects for the indices sent by ShowAlarmLog.
                this.SearchAlarmPlace.ItemsSource = places;

                //起動時にまだ何も選択されていないので、０番目を指定する。
                reportList = ReportTypeManager.Instance.GetReportContentList(types[0]);
                // types[0] is read unconditionally, so per-type mode needs at least one alarm type
                // definition.
                countryList = ReportTypeManager.Instance.GetReportCountryList(types[0]);
                ageList = ReportTypeManager.Instance.GetReportAgeList(types[0]);
                grpList = ReportTypeManager.Instance.GetReportGroupList(types[0]);
                resultList = ReportTypeManager.Instance.GetReportResultList(types[0]);
            }
            else
            {
                // In all-types mode the type filter is hidden, and places are real camera names
                // that ShowAlarmLog sends as names.
                this.SearchAlarmType.Visibility = System.Windows.Visibility.Hidden;

                // 装置毎にカメラ名のリストを作成し設定
                ObservableCollection<ReportingCheckListViewModel> camList = new ObservableCollection<ReportingCheckListViewModel>();
                CommandInfo cmdInfo;   
                PermissionController.Instance.QueryCommand(COMMAND_TYPE_CAMERAINFO, null, out cmdInfo);

                if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
                {
                    Collection<CameraModel> tmpCameraModel = new Collection<CameraModel>();
                    // A return value of 0 means the camera list was read. Otherwise the place
                    // filter is left without items.
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraList(ref tmpCameraModel) == 0)
                    {
                        foreach (CameraModel item in tmpCameraModel)
                        {
                            camList.Add(new ReportingCheckListViewModel(item.CameraName, true));
                        }
                        this.SearchAlarmPlace.ItemsSource = camList;
                    }
                }

                // The overloads without an argument return the lists shared by all types.
                reportList = ReportTypeManager.Instance.GetReportContentList();
                countryList = ReportTypeManager.Instance.GetReportCountryList();
                ageList = ReportTypeManager.Instance.GetReportAgeList();
                grpList = ReportTypeManager.Instance.GetReportGroupList();
                resultList = ReportTypeManager.Instance.GetReportResultList();
            }

            // One check item is built per definition entry, in definition order, for each filter
            // list.
            ObservableCollection<ReportingCheckListViewModel> reports = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> countries = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> ages = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> groups = new ObservableCollection<ReportingCheckListViewModel>();
            ObservableCollection<ReportingCheckListViewModel> results = new ObservableCollection<ReportingCheckListViewModel>();

            for (int i = 0; i < reportList.Count; i++)
            {
                reports.Add(new ReportingCheckListViewModel(reportList[i], true));
            }
            this.SearchReport.ItemsSource = reports;

            for (int i = 0; i < countryList.Count; i++)
            {
                countries.Add(new ReportingCheckListViewModel(countryList[i], true));
            }
            this.SearchCountry.ItemsSource = countries;

            for (int i = 0; i < ageList.Count; i++)
            {
                ages.Add(new ReportingCheckListViewModel(ageList[i], true));
            }
            this.SearchAge.ItemsSource = ages;

            for (int i = 0; i < grpList.Count; i++)
            {
                groups.Add(new ReportingCheckListViewModel(grpList[i], true));
            }
            this.SearchGroup.ItemsSource = groups;

            for (int i = 0; i < resultList.Count; i++)
            {
                results.Add(new ReportingCheckListViewModel(resultList[i], true));
            }
            this.SearchResult.ItemsSource = results;
        }

        /// <summary>
        /// 日付選択ボックスの初期値を設定します。
        /// </summary>
        private void InitDefaultSearchTime()
        {

            // Today is used for both dates when it lies within the range of the two string
            // constants. Otherwise both dates fall back to the start of that range. Both dates
            // being equal keeps SearchButton enabled.
            if ((DateTime.Now >= DateTime.Parse(FROM_DATETIME_RANGE, CultureInfo.InvariantCulture)) &&
               (DateTime.Now <= DateTime.Parse(TO_DATETIME_RANGE, CultureInfo.InvariantCulture)))
            {
                this.SearchFromDate.SelectedDate = DateTime.Now.Date;
                this.SearchToDate.SelectedDate = DateTime.Now.Date;
            }
            else
            {
                this.SearchFromDate.SelectedDate = new DateTime(2005, 1, 1, 0, 0, 0);
                this.SearchToDate.SelectedDate = new DateTime(2005, 1, 1, 0, 0, 0);
            }
        }

        /// <summary>
        ///  入力内容エリアの情報を初期化します。
        /// </summary>
        private void InitEntryItem()
        {
            // Texts are cleared before the item sources, then the lists themselves are removed.
            // ShowEntryItem rebuilds them for the next row.
            this.SelectedAge.Text = null;
            this.SelectedAlarmDateTime.Text = null;
            this.SelectedAlarmPlace.Text = null;
            this.SelectedAlarmType.Text = null;
            this.SelectedCountry.Text = null;
            this.SelectedDayOfWeek.Text = null;
            this.SelectedGroup.Text = null;
            this.SelectedNote.Text = null;
            this.SelectedReport.Text = null;
            this.SelectedResult.Text = null;
            this.SelectedSex.Text = null;

            this.SelectedAge.ItemsSource = null;
            this.SelectedCountry.ItemsSource = null;
            this.SelectedGroup.ItemsSource = null;
            this.SelectedReport.ItemsSource = null;
            this.SelectedResult.ItemsSource = null;
            this.SelectedSex.ItemsSource = null;
        }

        /// <summary>
        /// ログインしたユーザが操作権限を持つ機能のみを初期化します。
        /// </summary>
        private void InitOperationAuthority()
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "InitOperationAuthority()");

            // Without the play category, the whole playback control area is hidden.
            if (!PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_PLAY))
            {
                this.ControlArea.Visibility = System.Windows.Visibility.Hidden;
            }

            if (!PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_DOWNLOAD))
            {
                this.DownloadButton.Visibility = System.Windows.Visibility.Hidden;
            }

            // A snapshot is taken from playback, so the button needs both the print and play
            // categories.
            if (!PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_PRINT) ||
                !PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_PLAY))
            {
                this.SnapshotButton.Visibility = System.Windows.Visibility.Hidden;
            }

            if (!PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_ALARMLOGDELETE))
            {
                this.DeleteLogButton.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// ログ情報を表示します。
        /// </summary>
        /// <param name="targetData">履歴情報</param>
        private void ShowLogInfo(LogInfoViewModel targetData)
        {
            //入力エリアの情報を変更します。
            this.ShowEntryItem(targetData);

            //イメージエリアの情報を変更します。
            this.SetAlarmPlayImageInfo(targetData);
        }

        /// <summary>
        /// 事象履歴を検索結果を表示します。
        /// </summary>
        private void ShowAlarmLog()
        {
            // Runs a filtered query. Any empty condition returns early without querying, which
            // leaves the grid empty because the caller cleared it.
            int sdSearchDayOfWeek = 0;
            Collection<int> alarmTypeList = new Collection<int>();
            Collection<int> searchCounryList = new Collection<int>();
            Collection<int> searchAgeList = new Collection<int>();
            Collection<int> searchGroupList = new Collection<int>();
            Collection<int> searchResultList = new Collection<int>();

            this.Cursor = Cursors.Wait;
            try
            {
                // .Value assumes both dates are set. SearchButton is enabled only in that case.
                DateTime fromMonth = new DateTime(SearchFromDate.SelectedDate.Value.Year, SearchFromDate.SelectedDate.Value.Month, SearchFromDate.SelectedDate.Value.Day, 0, 0, 0);
                DateTime toMonth = new DateTime(SearchToDate.SelectedDate.Value.Year, SearchToDate.SelectedDate.Value.Month, SearchToDate.SelectedDate.Value.Day, 0, 0, 0);

                //不正入力チェック
                if (fromMonth > toMonth)
                {
                    return;
                }

                // Each checked weekday adds its bit, Sunday 0x1 up to Saturday 0x40.
                if (this.SearchSun.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_SUNDAY;
                }
                if (this.SearchMon.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_MONDAY;
                }
                if (this.SearchTue.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_TUESDAY;
                }
                if (this.SearchWed.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_WEDNESDAY;
                }
                if (this.SearchThu.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_THURSDAY;
                }
                if (this.SearchFri.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_FRIDAY;
                }
                if (this.SearchSat.IsChecked == true)
                {
                    sdSearchDayOfWeek |= CONDITION_SATURDAY;
                }

                //条件が何も選択されていないので、処理を中止します。
                if (sdSearchDayOfWeek == 0)
                {
                    return;
                }

                //全選択になったので、検索条件なしで検索を行います。
                if (sdSearchDayOfWeek == 0x7F)
                {
                    // All seven days give 0x1 + 0x2 + ... + 0x40 = 0x7F, which is sent to the
                    // query as 0 instead.
                    sdSearchDayOfWeek = 0;
                }

                // All-types mode fills cameraList with names; per-type mode fills conditionList.
                // The other one is passed empty.
                Collection<string> cameraList = new Collection<string>();
                Dictionary<int, Collection<int>> conditionList = new Dictionary<int, Collection<int>>();

                if (this._dispReportType == 0)
                {
                    #region カメラIDの検索条件
                    //選択されているカメラを検索条件とします。
                    List<ReportingCheckListViewModel> camList = (this.SearchAlarmPlace.ItemsSource as ObservableCollection<ReportingCheckListViewModel>).Where(data => data.IsChecked).ToList();

                    //全て選択されているときは、検索条件から省く。
                    if (camList.Count < SearchAlarmPlace.Items.Count)
                    {
                        // When every place is checked, no names are added, so the query gets an
                        // empty camera list. Otherwise the checked names are sent, and none
                        // checked stops the search.
                        foreach (ReportingCheckListViewModel camname in camList)
                        {
                            cameraList.Add(camname.Content);
                        }

                        //選択項目がない場合は検索条件が不一致となるため、検索処理を中止します。
                        if (cameraList.Count == 0)
                        {
                            return;
                        }
                    }
                    #endregion
                }else{
                
                #region カメラIDの検索条件
                // 条件種別毎にインデックスを取得
                Collection<int> temp = new Collection<int>();
                // Per-type mode sends positions rather than names: the index of each checked place
                // in list order, which GetIdList turns into id conditions for the selected type.
                int i = 0;
                foreach (ReportingCheckListViewModel camname in SearchAlarmPlace.ItemsSource)
                {
                    if (camname.IsChecked)
                    {
                        temp.Add(i);
                    }
                    i++;
                }
                conditionList = ReportTypeManager.Instance.GetIdList((string)this.SearchAlarmType.SelectedItem, temp);

                //選択項目がない場合は検索条件が不一致となるため、検索処理を中止します。
                if (conditionList.Count == 0)
                {
                    return;
                }
                #endregion
                }

                #region 国籍、性別．．．の検索条件
                //国籍の取得には、国籍名が必要のため、国籍名リストを取得します。
                List<ReportingCheckListViewModel> countryList = (this.SearchCountry.ItemsSource as ObservableCollection<ReportingCheckListViewModel>).Where(data => data.IsChecked).ToList();
                // Each list is reduced to its checked items. If any list ends up empty, the search
                // stops below.
                List<ReportingCheckListViewModel> ageList = (this.SearchAge.ItemsSource as ObservableCollection<ReportingCheckListViewModel>).Where(data => data.IsChecked).ToList();
                List<ReportingCheckListViewModel> groupList = (this.SearchGroup.ItemsSource as ObservableCollection<ReportingCheckListViewModel>).Where(data => data.IsChecked).ToList();
                List<ReportingCheckListViewModel> reportList = (this.SearchReport.ItemsSource as ObservableCollection<ReportingCheckListViewModel>).Where(data => data.IsChecked).ToList();
                List<ReportingCheckListViewModel> resultList = (this.SearchResult.ItemsSource as ObservableCollection<ReportingCheckListViewModel>).Where(data => data.IsChecked).ToList();

                if (countryList.Count == 0 || ageList.Count == 0 || groupList.Count == 0 || reportList.Count == 0 || resultList.Count == 0)
                {
                    // 条件指定に漏れがある場合は何も検索しない
                    return;
                }

                // Checked names are turned back into ids by scanning the table. The blank entry
                // maps to key 0.
                Hashtable countryDict = this.GetCountryTable();
                foreach (ReportingCheckListViewModel country in countryList)
                {
                    foreach (DictionaryEntry Dict in countryDict)
                    {
                        if ((string)Dict.Value == country.Content)
                        {
                            searchCounryList.Add((int)Dict.Key);
                        }
                    }
                }
                // When the first checked country is the blank one, 0 is added once more to the
                // country ids.
                if (countryList[0].Content == SPACE)
                {
                    searchCounryList.Add(0);
                }

                // Same name-to-id scan for ages.
                Hashtable ageDict = this.GetAgeTable();
                foreach (ReportingCheckListViewModel age in ageList)
                {
                    foreach (DictionaryEntry Dict in ageDict)
                    {
                        if ((string)Dict.Value == age.Content)
                        {
                            searchAgeList.Add((int)Dict.Key);
                        }
                    }
                }

                // Same name-to-id scan for groups.
                Hashtable grpDict = this.GetGroupTable();
                foreach (ReportingCheckListViewModel grp in groupList)
                {
                    foreach (DictionaryEntry Dict in grpDict)
                    {
                        if ((string)Dict.Value == grp.Content)
                        {
                            searchGroupList.Add((int)Dict.Key);
                        }
                    }
                }

                // Same name-to-id scan for results.
                Hashtable resultDict = this.GetResultTable();
                foreach (ReportingCheckListViewModel result in resultList)
                {
                    foreach (DictionaryEntry Dict in resultDict)
                    {
                        if ((string)Dict.Value == result.Content)
                        {
                            searchResultList.Add((int)Dict.Key);
                        }
                    }
                }

                #endregion
                #region 再生報告の検索条件
                // In all-types mode report ids are sent as they are. In per-type mode each one
                // gets the selected type id in its top byte, the same packing the register handler
                // saves, so stored ids match.
                Hashtable reportDict = this.GetReportTable();
                Hashtable alarmTypeDict = this.GetAlarmTypeTable();
                foreach (ReportingCheckListViewModel report in reportList)
                {
                    foreach (DictionaryEntry Dict in reportDict)
                    {
                        if ((string)Dict.Value == report.Content)
                        {
                            if (_dispReportType == 0)
                            {
                                alarmTypeList.Add((int)Dict.Key);
                            }
                            else
                            {
                                // 報告IDに選択中の事象IDを上位ビットとして付加する
                                foreach (DictionaryEntry add in alarmTypeDict)
                                {
                                    if ((string)add.Value == (string)this.SearchAlarmType.SelectedItem)
                                    {
                                        // Example: report 3 under type 2 becomes 0x02000003. The
                                        // break stops at the first type whose name matches.
                                        alarmTypeList.Add((int)Dict.Key | ((int)add.Key << 24));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                //操作権限の検索
                CommandInfo cmdInfo;
                // The query runs only when the permission controller both answers and returns
                // Success. Otherwise the grid stays empty.
                if (PermissionController.Instance.QueryCommand(COMMAND_TYPE_ALARMLOG, null, out cmdInfo))
                {
                    if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
                    {
                        Collection<LogInfoModel> alarmLogInfoModels = new Collection<LogInfoModel>();
                        if (ASDBRemoteObjectManager.Instance.ASDB.GetAlarmLogForReporting(false, fromMonth, toMonth, sdSearchDayOfWeek, cameraList, alarmTypeList, searchCounryList,
                                        searchAgeList, searchGroupList, searchResultList, conditionList, ref alarmLogInfoModels) == 0)
                        {
                            // false makes ShowLog also drop rows whose resolved type differs from
                            // the selected one in per-type mode.
                            this.ShowLog(alarmLogInfoModels, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged at Error level and rethrown. The search button handler catches it.
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Error : " + ex);
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 事象履歴のすべてを検索結果を表示します。
        /// </summary>
        private void ShowAllLog()
        {
            CommandInfo cmdInfo;
            // The previous cursor is restored instead of Arrow, so a caller that set the wait
            // cursor keeps it.
            Cursor temp = this.Cursor;

            this.Cursor = Cursors.Wait;
            try
            {
                if (PermissionController.Instance.QueryCommand(COMMAND_TYPE_ALARMLOG, null, out cmdInfo))
                {
                    if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
                    {
                        Collection<LogInfoModel> alarmLogInfoModels = new Collection<LogInfoModel>();
                        // An unfiltered query. A non-zero return leaves the grid as the caller
                        // left it.
                        if (ASDBRemoteObjectManager.Instance.ASDB.GetAlarmLog2(false, ref alarmLogInfoModels) == 0)
                        {
                            this.ShowLog(alarmLogInfoModels);
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = temp;
            }
        }

        /// <summary>
        /// 事象履歴を表示します。
        /// </summary>
        /// <param name="alarmLogInfoModels">イベント情報</param>
        private void ShowLog(Collection<LogInfoModel> alarmLogInfoModels, bool allDisp = true)
        {
            // A new formatter is built on each call from the current date and time settings in the
            // registry, so the grid follows changes to those settings.
            AsDateFormatter asDateformatter = new AsDateFormatter(RegistryAssistant.Instance.DateFormat, RegistryAssistant.Instance.TimeNotation);
            ObservableCollection<LogInfoViewModel> viewAlarmLogInfoModels = new ObservableCollection<LogInfoViewModel>();

            foreach (LogInfoModel item in alarmLogInfoModels)
            {
                LogInfoViewModel tmpLogInfoViewModels = new LogInfoViewModel(item);
                AsDateTime tmpAsDateTime = new AsDateTime(tmpLogInfoViewModels.OutbreakTime,
                                                                        tmpLogInfoViewModels.TimeZone,
                                                                        tmpLogInfoViewModels.SummerTimeFlag);

                // The alarm time is shown in its own time zone and summer time, not the PC's.
                tmpLogInfoViewModels.ViewAlarmDateTime = asDateformatter.FormatDateTime(tmpAsDateTime, DATE_SEPARATOR, TIME_SEPARATOR);
                tmpLogInfoViewModels.ViewDayOfWeek = this.DispDayOfWeek(tmpLogInfoViewModels.SearchDayOfWeek);
                tmpLogInfoViewModels.ViewCameraName = tmpLogInfoViewModels.DispCameraName;
                if (this._dispReportType == 0)
                {
                    // In all-types mode, a type-tagged id (non-zero top byte) is shown as blank.
                    // For example, 0x02000003 >> 24 = 2 gives blank, while 3 >> 24 = 0 shows
                    // report 3.
                    tmpLogInfoViewModels.ViewReport = ((tmpLogInfoViewModels.ReportId >> 24) == 0) ? this.DispReportId(tmpLogInfoViewModels.ReportId) : SPACE;
                    tmpLogInfoViewModels.ViewSex = this.DispSexId(tmpLogInfoViewModels.SexId);
                    tmpLogInfoViewModels.ViewAge = this.DispAgeId(tmpLogInfoViewModels.AgeId);
                    tmpLogInfoViewModels.ViewGroup = this.DispGroupId(tmpLogInfoViewModels.GroupId);
                    tmpLogInfoViewModels.ViewCountry = this.DispCountryId(tmpLogInfoViewModels.CountryId);
                    tmpLogInfoViewModels.ViewResult = this.DispResultId(tmpLogInfoViewModels.ResultId);
                }
                else
                {
                    // Filtered searches keep only rows whose resolved type name equals the
                    // selected type. Show-all keeps every row.
                    if (!allDisp)
                    {
                        // 全て表示以外は、事象の検索条件と一致するものだけにする
                        if (!(SearchAlarmType.SelectedItem.Equals(ReportTypeManager.Instance.GetReportTypeName(item.ReportId, DispReportId(item.ReportId),
                                                                                                 item.EquipmentId, item.CameraId, item.CategoryDiv,
                                                                                                 item.MessageId, item.AlarmType))))
                        {
                            continue;
                        }
                    }
                    // The type name is resolved from the report id together with the equipment,
                    // camera, category, message and alarm type of the row.
                    tmpLogInfoViewModels.ViewAlarmType = ReportTypeManager.Instance.GetReportTypeName(tmpLogInfoViewModels.ReportId,
                                                                                                       DispReportId(tmpLogInfoViewModels.ReportId),
                                                                                                       tmpLogInfoViewModels.EquipmentId,
                                                                                                       tmpLogInfoViewModels.CameraId,
                                                                                                       tmpLogInfoViewModels.CategoryDiv,
                                                                                                       tmpLogInfoViewModels.MessageId,
                                                                                                       tmpLogInfoViewModels.AlarmType);

                    // A row without a resolvable type gets blank report fields, since the per-type
                    // lists cannot be chosen.
                    if (tmpLogInfoViewModels.ViewAlarmType == SPACE)
                    {
                        tmpLogInfoViewModels.ViewReport = SPACE;
                        tmpLogInfoViewModels.ViewSex = SPACE;
                        tmpLogInfoViewModels.ViewAge = SPACE;
                        tmpLogInfoViewModels.ViewGroup = SPACE;
                        tmpLogInfoViewModels.ViewCountry = SPACE;
                        tmpLogInfoViewModels.ViewResult = SPACE;
                    }
                    else
                    {
                        // Each id name is checked against the lists of the row's own type. Names
                        // that do not belong to that type are shown blank, so the grid never shows
                        // an option the entry area cannot select.
                        Collection<string> reportList = ReportTypeManager.Instance.GetReportContentList(tmpLogInfoViewModels.ViewAlarmType);
                        Collection<string> sexList = ReportTypeManager.Instance.GetReportSexList(tmpLogInfoViewModels.ViewAlarmType);
                        Collection<string> ageList = ReportTypeManager.Instance.GetReportAgeList(tmpLogInfoViewModels.ViewAlarmType);
                        Collection<string> grpList = ReportTypeManager.Instance.GetReportGroupList(tmpLogInfoViewModels.ViewAlarmType);
                        Collection<string> countryList = ReportTypeManager.Instance.GetReportCountryList(tmpLogInfoViewModels.ViewAlarmType);
                        Collection<string> resultList = ReportTypeManager.Instance.GetReportResultList(tmpLogInfoViewModels.ViewAlarmType);

                        tmpLogInfoViewModels.ViewReport = this.DispReportId(tmpLogInfoViewModels.ReportId);
                        if (!reportList.Contains(tmpLogInfoViewModels.ViewReport))
                        {
                            tmpLogInfoViewModels.ViewReport = SPACE;
                        }
                        tmpLogInfoViewModels.ViewSex = this.DispSexId(tmpLogInfoViewModels.SexId);
                        if (!sexList.Contains(tmpLogInfoViewModels.ViewSex))
                        {
                            tmpLogInfoViewModels.ViewSex = SPACE;
                        }
                        tmpLogInfoViewModels.ViewAge = this.DispAgeId(tmpLogInfoViewModels.AgeId);
                        if (!ageList.Contains(tmpLogInfoViewModels.ViewAge))
                        {
                            tmpLogInfoViewModels.ViewAge = SPACE;
                        }
                        tmpLogInfoViewModels.ViewGroup = this.DispGroupId(tmpLogInfoViewModels.GroupId);
                        if (!grpList.Contains(tmpLogInfoViewModels.ViewGroup))
                        {
                            tmpLogInfoViewModels.ViewGroup = SPACE;
                        }
                        tmpLogInfoViewModels.ViewCountry = this.DispCountryId(tmpLogInfoViewModels.CountryId);
                        if (!countryList.Contains(tmpLogInfoViewModels.ViewCountry))
                        {
                            tmpLogInfoViewModels.ViewCountry = SPACE;
                        }
                        tmpLogInfoViewModels.ViewResult = this.DispResultId(tmpLogInfoViewModels.ResultId);
                        if (!resultList.Contains(tmpLogInfoViewModels.ViewResult))
                        {
                            tmpLogInfoViewModels.ViewResult = SPACE;
                        }
                    }
                }

                // The row limit is checked after adding, so at most _displayMaxAlarmLog rows are
                // shown. A limit of 0 or below still shows one row.
                viewAlarmLogInfoModels.Add(tmpLogInfoViewModels);

                //表示件数が設定上限数に達した場合に、ループ処理を抜ける。
                if (_displayMaxAlarmLog <= viewAlarmLogInfoModels.Count)
                {
                    break;
                }
            }
            // Always an ObservableCollection of LogInfoViewModel, which the register handler and
            // OutputCsv cast ItemsSource to.
            AlarmLog.ItemsSource = viewAlarmLogInfoModels;
        }

        /// <summary>
        /// 選択された事象履歴の内容を入力エリアに表示します。
        /// </summary>
        /// <param name="lvi">対象の事象履歴データ</param>
        private void ShowEntryItem(LogInfoViewModel lvi)
        {
            // Fills the entry area with the row's values. The combo lists come from either the
            // shared definitions or the row's own type, matching the lists ShowLog checked the
            // names against.
            Collection<string> reportList = null;
            Collection<string> sexList = null;
            Collection<string> ageList = null;
            Collection<string> grpList = null;
            Collection<string> countryList = null;
            Collection<string> resultList = null;

            if (this._dispReportType == 0)
            {
                reportList = ReportTypeManager.Instance.GetReportContentList();
                sexList = ReportTypeManager.Instance.GetReportSexList();
                countryList = ReportTypeManager.Instance.GetReportCountryList();
                ageList = ReportTypeManager.Instance.GetReportAgeList();
                grpList = ReportTypeManager.Instance.GetReportGroupList();
                resultList = ReportTypeManager.Instance.GetReportResultList();
            }
            else
            {
                reportList = ReportTypeManager.Instance.GetReportContentList(lvi.ViewAlarmType);
                sexList = ReportTypeManager.Instance.GetReportSexList(lvi.ViewAlarmType);
                countryList = ReportTypeManager.Instance.GetReportCountryList(lvi.ViewAlarmType);
                ageList = ReportTypeManager.Instance.GetReportAgeList(lvi.ViewAlarmType);
                grpList = ReportTypeManager.Instance.GetReportGroupList(lvi.ViewAlarmType);
                resultList = ReportTypeManager.Instance.GetReportResultList(lvi.ViewAlarmType);
            }

            // Each list starts with the blank entry, so a field can be cleared. Saving it maps
            // back to id 0 through the lookup tables.
            ObservableCollection<string> reports = new ObservableCollection<string>();
            reports.Add(SPACE);
            foreach (string item in reportList)
            {
                reports.Add(item);
            }
            this.SelectedReport.ItemsSource = reports;

            ObservableCollection<string> sexs = new ObservableCollection<string>();
            sexs.Add(SPACE);
            foreach (string item in sexList)
            {
                sexs.Add(item);
            }
            this.SelectedSex.ItemsSource = sexs;

            ObservableCollection<string> countrys = new ObservableCollection<string>();
            countrys.Add(SPACE);
            foreach (string item in countryList)
            {
                countrys.Add(item);
            }
            this.SelectedCountry.ItemsSource = countrys;

            ObservableCollection<string> ages = new ObservableCollection<string>();
            ages.Add(SPACE);
            foreach (string item in ageList)
            {
                ages.Add(item);
            }
            this.SelectedAge.ItemsSource = ages;

            ObservableCollection<string> groups = new ObservableCollection<string>();
            groups.Add(SPACE);
            foreach (string item in grpList)
            {
                groups.Add(item);
            }
            this.SelectedGroup.ItemsSource = groups;

            ObservableCollection<string> results = new ObservableCollection<string>();
            results.Add(SPACE);
            foreach (string item in resultList)
            {
                results.Add(item);
            }
            this.SelectedResult.ItemsSource = results;

            // Date, weekday, type and place are display-only texts. Report fields are selected by
            // their display names, which must match list entries exactly.
            this.SelectedAlarmDateTime.Text = lvi.ViewAlarmDateTime;
            this.SelectedDayOfWeek.Text = lvi.ViewDayOfWeek;
            this.SelectedAlarmType.Text = lvi.ViewAlarmType;
            this.SelectedAlarmPlace.Text = lvi.ViewCameraName;
            this.SelectedReport.SelectedItem = lvi.ViewReport;
            this.SelectedSex.SelectedItem = lvi.ViewSex;
            this.SelectedCountry.SelectedItem = lvi.ViewCountry;
            this.SelectedAge.SelectedItem = lvi.ViewAge;
            this.SelectedGroup.SelectedItem = lvi.ViewGroup;
            this.SelectedResult.SelectedItem = lvi.ViewResult;
            this.SelectedNote.Text = lvi.Note;

            // _logSeq marks which row the register button will update. _alarmTime, set just below,
            // supplies the fallback weekday there.
            _logSeq = lvi.LogSeq;

            // 国籍が未設定の場合は先頭の国籍を選択する
            if ((string.IsNullOrEmpty(lvi.ViewCountry)) || (lvi.ViewCountry == SPACE))
            {
                // A blank country preselects the first real country (index 1, after the blank), so
                // saving without touching the field stores that country's id.
                if (countrys.Count >= 2)
                {
                    this.SelectedCountry.SelectedItem = countrys[1];
                }
            }

            // 再生報告に渡す時刻
            _alarmTime = new AsDateTime(lvi.OutbreakTime, lvi.TimeZone, lvi.SummerTimeFlag);
        }

        /// <summary>
        /// イメージエリアの初期設定を行います。
        /// </summary>
        private void SetImageArea()
        {
            // Single-image mode without sequence switching, no sound (volume 0 and muted), and the
            // date and time formats from the registry.
            this._uiaImageArea.AreaMode = AreaModeType.OnlyOneImageMode;
            this._uiaImageArea.ImageDisplayMethod = (int)RegistryAssistant.Instance.ImageDisplayMethod;
            this._uiaImageArea.SmoothFastPlayModeReg = RegistryAssistant.Instance.SmoothFastPlay;
            this._uiaImageArea.FishEyeDecodeMode = RegistryAssistant.Instance.FishEyeDecodeMode;
            this._uiaImageArea.Monitor = AsLogicMain.AppType.AsASM300;
            this._uiaImageArea.Sequence = false;
            this._uiaImageArea.Volume = 0;
            this._uiaImageArea.Mute = 1;
            this._uiaImageArea.DateFormat = RegistryAssistant.Instance.DateFormat;
            this._uiaImageArea.TimeNotation = RegistryAssistant.Instance.TimeNotation;

            // AM拡張機能が無効の場合
            if (!ConstantManager.OptionList.Contains(Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage.OptionFunction.AM))
            {
                //AM対象機能で利用していないプロパティは、OFFで初期化
                this._uiaImageArea.AvmdFrameValid = 0;
                // With the option off, frame and trace line overlays are turned off. Only the area
                // mode is still read from settings.
                this._uiaImageArea.TraceLineValid = 0;
                this._uiaImageArea.AvmdAreaMode = ConstantManager.Instance.GetAsInt("Operation_AvmdAreaMode");
            }
            else
            {
                //AM対象機能で利用するプロパティのON/OFFを画面設定値によって変更
                this._uiaImageArea.AvmdFrameValid = RegistryAssistant.Instance.OpeData.OpeFrameDisplay;
                // With the option on, overlay visibility follows the operator's screen settings
                // and the colours and sizes follow the shared constants.
                this._uiaImageArea.TraceLineValid = RegistryAssistant.Instance.OpeData.OpeTraceDisplay;

                //AM対象機能で利用するプロパティを共通設定値によって変更
                this._uiaImageArea.AvmdAreaMode = ConstantManager.Instance.GetAsInt("Operation_AvmdAreaMode");
                this._uiaImageArea.AvmdFrameColorBefore = ConstantManager.Instance.GetAsInt("AvmdFrameColorBefore");
                this._uiaImageArea.AvmdFrameColorAfter = ConstantManager.Instance.GetAsInt("AvmdFrameColorAfter");
                this._uiaImageArea.AvmdFrameSize = ConstantManager.Instance.GetAsInt("AvmdFrameSize");
                this._uiaImageArea.AvmdTraceLineColor = ConstantManager.Instance.GetAsInt("AvmdTraceLineColor");
                // Integer division by 1000: a setting of 2500 gives 2.
                this._uiaImageArea.TraceLineTime = ConstantManager.Instance.GetAsInt("AvmdTraceLineTime") / 1000;
                this._uiaImageArea.AvmdTraceLineSize = ConstantManager.Instance.GetAsInt("AvmdTraceLineSize");
                // 枠の種別と枠IDから枠設定を決定する
                if (ConstantManager.Instance.GetAsInt("AvmdFrameCategory") == 1)
                {
                    // Category and id pick one of four configurations: category 1 with id 1 gives
                    // 0, category 1 with another id gives 1, another category with id 1 gives 2,
                    // anything else gives 3.
                    if (ConstantManager.Instance.GetAsInt("AvmdFrameId") == 1)
                    {
                        this._uiaImageArea.AvmdFrameConfigIdCategory = 0;
                    }
                    else
                    {
                        this._uiaImageArea.AvmdFrameConfigIdCategory = 1;
                    }
                }
                else
                {
                    if (ConstantManager.Instance.GetAsInt("AvmdFrameId") == 1)
                    {
                        this._uiaImageArea.AvmdFrameConfigIdCategory = 2;
                    }
                    else
                    {
                        this._uiaImageArea.AvmdFrameConfigIdCategory = 3;
                    }
                }
            }
        }

        /// <summary>
        /// 画面に表示されている事象の再生イメージ情報を設定します。
        /// </summary>
        /// <param name="targetData">履歴情報</param>
        private void SetAlarmPlayImageInfo(LogInfoViewModel targetData)
        {
            APLog.Print("ReportingWindow", APLog.LogLevel.Detail, "SetAlarmPlayImageInfo()");

            // Rows without the icon flag have no video. Playback is stopped and both play and
            // download are turned off.
            if (targetData.ViewIcon == true)
            {
                AsDateTime pickupTime = new AsDateTime(targetData.OutbreakTime, targetData.TimeZone, targetData.SummerTimeFlag);

                //カメラデータの取得
                CameraModel camModel = this.GetCamera(targetData.CameraId);
                // An unknown camera, or a camera lookup without permission, also turns off play
                // and download for this row.
                if (camModel == null)
                {
                    this.StopPlay();
                    _flgSelectedPlay = 0;
                    this._flgSelectedDL = false;
                    return;
                }

                //再生用の情報を作成する。
                //画面に表示されていない情報を、選択した履歴の情報で更新します。
                if (PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_PLAY))
                {
                    // The image info for playback is filled from the camera record and the
                    // equipment info. Its type is the command type defined for live watching.
                    this._imgInfo.equipmentID = camModel.EquipmentId;
                    this._imgInfo.equipmentName = this.GetEquipmentName(camModel.EquipmentId);
                    this._imgInfo.equipmentType = this.GetEquipmentType(camModel.EquipmentId);
                    this._imgInfo.cameraID = camModel.CameraId;
                    this._imgInfo.cameraCH = camModel.ChannelId;
                    this._imgInfo.cameraName = camModel.CameraName;
                    this._imgInfo.type = COMMAND_TYPE_LIVE;
                    this._imgInfo.iconType = EquipmentManager.Instance.GetInfo(camModel.EquipmentId, "IconType");
                    this._imgInfo.additionImageInfo.alarmMessage = "";
                    this._imgInfo.getTarget = 0;

                    // The window is the alarm time plus the negative start offset up to the alarm
                    // time plus the end offset. For example, with -10 and 30 it runs from 10 s
                    // before to 30 s after, 40 s in all, matching SeekBar.Maximum.
                    AsDateTime playStartRange = new AsDateTime(pickupTime.Gmt.AddSeconds(_playRangeStart),
                                                                pickupTime.TimeZone, pickupTime.Summertime);
                    _datePlayStart = playStartRange.Gmt;
                    AsDateTime playEndRange = new AsDateTime(pickupTime.Gmt.AddSeconds(_playRangeEnd),
                                                                pickupTime.TimeZone, pickupTime.Summertime);
                    _datePlayEnd = playEndRange.Gmt;
                    this._iTimeZone = pickupTime.TimeZone;
                    this._bSummerFlag = pickupTime.Summertime;

                    this.SeekBar.Value = 0;
                    // 1 marks playback as started but unconfirmed. The first tick of
                    // SetPlayPosition either confirms it as 2 or stops it.
                    this._flgSelectedPlay = 1;
                    this._playSts = PLAY_STATUS_PLAY;
                    if (this._parent != null)
                    {
                        this._parent.StopImageArea();
                    }

                    // Playback starts at the window start with the seek bar at 0 and zoom E1
                    // checked. The timer then keeps the seek bar moving.
                    this.OneStrokePlay(this._imgInfo, playStartRange, SdSearchStatus.Normal);
                    this.ControlArea.IsEnabled = true;
                    this.Elezoom1.IsChecked = true;
                    this._tmrPlayTime.Start();
                }
                else
                {
                    this.StopPlay();
                    _flgSelectedPlay = 0;
                }

                //ダウンロード用の情報を作成する。
                //画面に表示されていない情報を、選択した履歴の情報で更新します。
                if (PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_DOWNLOAD))
                {
                    // The same window is computed again here, so download works even when the user
                    // has no play permission.
                    AsDateTime playStartRange = new AsDateTime(pickupTime.Gmt.AddSeconds(_playRangeStart),
                                                                pickupTime.TimeZone, pickupTime.Summertime);
                    _datePlayStart = playStartRange.Gmt;
                    AsDateTime playEndRange = new AsDateTime(pickupTime.Gmt.AddSeconds(_playRangeEnd),
                                                                pickupTime.TimeZone, pickupTime.Summertime);
                    _datePlayEnd = playEndRange.Gmt;
                    this._iTimeZone = pickupTime.TimeZone;
                    this._bSummerFlag = pickupTime.Summertime;

                    this._equipmentID = camModel.EquipmentId;
                    this._cameraCH = camModel.ChannelId;
                    this._cameraID = camModel.CameraId;
                    this._cameraname = camModel.CameraName;
                    this._equipmentName = this.GetEquipmentName(camModel.EquipmentId);
                    this._flgSelectedDL = true;
                }
                else
                {
                    this._flgSelectedDL = false;
                }

                // One operation log entry per opened row, with the row's equipment and camera ids.
                this.OperationLogWriterLap("OPE_LOG_NOTICE_PLAY_ALARM_LOG", targetData.EquipmentId, targetData.CameraId);
            }
            else
            {
                // A row without video turns off both play and download.
                this.StopPlay();
                _flgSelectedPlay = 0;
                this._flgSelectedDL = false;
            }
        }

        /// <summary>
        ///再生します。
        /// </summary>
        private void OneStrokePlay(ImageInfo imageInfo, AsDateTime playTime, SdSearchStatus sdSearchStatus)
        {
            // Playback starts only with play permission. The area is cleared and reset to position
            // 0 in single-image mode before drawing starts.
            if (PermissionController.Instance.QueryCommandCategory(CATEGORY_TYPE_PLAY))
            {
                this._uiaImageArea.Clear();
                this._uiaImageArea.SelectPositon = 0;
                this._uiaImageArea.AreaMode = AreaModeType.OnlyOneImageMode;

                //イメージ描画開始
                this._uiaImageArea.StartPlaySingularImage(imageInfo, playTime, sdSearchStatus, 0);
            }
        }

        /// <summary>
        /// 再生を停止します。
        /// </summary>
        private void StopPlay()
        {
            // Full reset: timer, image area, seek bar, outline, status, zoom buttons and controls.
            // Every playback failure path calls this.
            this._tmrPlayTime.Stop();
            this._uiaImageArea.StopAllArea();

            this.SeekBar.Value = 0;
            this._uiaImageArea.ColorOutLine = 0xFF5F5F5Fu;
            this._playSts = PLAY_STATUS_STOP;

            this.Elezoom1.IsChecked = false;
            this.Elezoom2.IsChecked = false;
            this.Elezoom4.IsChecked = false;

            this.ControlArea.IsEnabled = false;
            this._uiaImageArea.Refresh();
        }

        /// <summary>
        /// 再生位置をセットします。
        /// </summary>
        /// <param name="act">true:再生中 false:手動変更</param>
        private void SetPlayPosition(bool act)
        {
            // The seek value is the whole number of seconds since the window start, never below 0.
            DateTime now = _uiaImageArea.Playtime.Gmt;
            double val = (now - this._datePlayStart).TotalSeconds;
            if (val < 0)
            {
                val = 0;
            }

            // The outline is highlighted from the alarm moment for _alarmBorderDisplayTime
            // seconds. With a start offset of -10 and 2 s, that is seek seconds 10 to 12. Refresh
            // runs only when the colour actually changes.
            if (_alarmBorderDisplayTime != 0)
            {
                // 画面に指定された表示時間だけ境界線を表示する
                if (now >= this._datePlayStart.AddSeconds(_playRangeStart * -1) &&
                    now < this._datePlayStart.AddSeconds((_playRangeStart * -1) + _alarmBorderDisplayTime))
                {
                    if (_uiaImageArea.ColorOutLine != 0xFFFF0000u)
                    {
                        _uiaImageArea.ColorOutLine = 0xFFFF0000u;
                        _uiaImageArea.Refresh();
                    }
                }
                else
                {
                    if (_uiaImageArea.ColorOutLine != 0xFF5F5F5Fu)
                    {
                        _uiaImageArea.ColorOutLine = 0xFF5F5F5Fu;
                        _uiaImageArea.Refresh();
                    }
                }
            }

            // Playback is confirmed only if the first reported play time lies within 10 s of the
            // window on either side. Otherwise it is stopped and marked unplayable.
            if (this._flgSelectedPlay == 1)
            {
                if (this._datePlayStart.AddSeconds(-10) <= now &&
                    now <= this._datePlayEnd.AddSeconds(10))
                {
                    this._flgSelectedPlay = 2;
                }
                else
                {
                    this.StopPlay();
                    this._flgSelectedPlay = 0;
                    return;
                }
            }

            // Reverse play that reaches the window start, or forward play that reaches the end,
            // pauses there and pins the seek bar to that edge. When called by hand (act false),
            // only the seek bar is pinned.
            if ((this._playSts & PLAY_DIR_REVERSE) == PLAY_DIR_REVERSE && now.Ticks <= this._datePlayStart.Ticks)
            {
                if (act)
                {
                    this._tmrPlayTime.Stop();
                    this._uiaImageArea.Pause();
                    this._playSts |= PLAY_PAUSE;
                }
                this.SeekBar.Value = 0;
                return;
            }
            else if ((this._playSts & PLAY_DIR_NORMAL) == PLAY_DIR_NORMAL && this._datePlayEnd.Ticks <= now.Ticks)
            {
                if (act)
                {
                    this._tmrPlayTime.Stop();
                    this._uiaImageArea.Pause();
                    this._playSts |= PLAY_PAUSE;
                }
                this.SeekBar.Value = SeekBar.Maximum;
                return;
            }

            try
            {
                // The value is truncated to whole seconds. Any failure while setting it stops
                // playback.
                this.SeekBar.Value = (int)val;   // int固定
            }
            catch
            {
                this.StopPlay();
            }
        }

        /// <summary>
        /// ダウンロードが実行出来るかチェックする
        /// </summary>
        /// <returns>
        /// ダウンロードの可否
        /// </returns>
        private bool IsEnabledDownload()
        {
            // Returns the flag set by SetAlarmPlayImageInfo; false until a row with video was
            // opened with download permission.
            if (this._flgSelectedDL == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定されたパスにCSVファイルを出力します。
        /// </summary>
        /// <param name="filePath">CSV出力先ファイルパス</param>
        private void OutputCsv(string filePath)
        {
            // The file is written in Shift_JIS and replaces any existing content.
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            StreamWriter sw = new StreamWriter(filePath, false, enc);

            // 日時
            sw.Write(MainAPResource.REP_ETC_CSV_DATESTRING);
            // Every header cell and every data cell is followed by a comma, including the last
            // one, and each line ends with CRLF. The type column appears only in per-type mode, in
            // both header and rows, so the columns stay aligned.
            sw.Write(",");
            sw.Write(MainAPResource.REP_ETC_CSV_MONTH);
            sw.Write(",");
            sw.Write(MainAPResource.REP_ETC_CSV_HOUR);
            sw.Write(",");
            sw.Write(MainAPResource.REP_ETC_CSV_DATE);
            sw.Write(",");

            // 曜日
            sw.Write(MainAPResource.REP_ETC_CSV_WEEK_DAY);
            sw.Write(",");

            // 事象の種別
            if (this._dispReportType == 1)
            {
                sw.Write(MainAPResource.REP_ETC_CSV_REPORTTYPE);
                sw.Write(",");
            }

            // カメラ名
            sw.Write(MainAPResource.REP_ETC_CSV_PLACE);
            sw.Write(",");

            // 報告内容
            sw.Write(MainAPResource.REP_ETC_CSV_CONTENTS);
            sw.Write(",");

            // 性別
            sw.Write(MainAPResource.REP_ETC_CSV_SEX);
            sw.Write(",");

            // 国籍
            sw.Write(MainAPResource.REP_ETC_CSV_COUNTRY);
            sw.Write(",");

            // 年齢
            sw.Write(MainAPResource.REP_ETC_CSV_AGE);
            sw.Write(",");

            // 団体
            sw.Write(MainAPResource.REP_ETC_CSV_GROUP);
            sw.Write(",");

            // 備考
            sw.Write(MainAPResource.REP_ETC_CSV_NOTE);
            sw.Write(",");

            // 結果
            sw.Write(MainAPResource.REP_ETC_CSV_RESULT);
            sw.Write(",");
            sw.Write("\r\n");

            // Exports the rows currently shown in the grid, so filters and the row limit apply.
            // Names are resolved again from the ids rather than taken from the grid texts.
            foreach (LogInfoModel alarmLog in (AlarmLog.ItemsSource as ObservableCollection<LogInfoViewModel>))
            {
                AsDateTime tmpSearchDatetime = new AsDateTime(alarmLog.OutbreakTime, alarmLog.TimeZone,
                                                    alarmLog.SummerTimeFlag);
                string vtmpSearchDatetime = _asDateformatter.FormatDateTime(tmpSearchDatetime, DATE_SEPARATOR, TIME_SEPARATOR);

                // The 14-digit search time YYYYMMDDhhmmss is cut into month (characters 4–5), hour
                // (8–9) and month/day (4–5 and 6–7) columns.
                string d = alarmLog.SearchDateTime.ToString("yyyyMMddHHmmss");
                // 日時
                sw.Write(GetStringForCell(vtmpSearchDatetime));
                sw.Write(",");
                sw.Write(GetStringForCell(d.Substring(4, 2)));
                sw.Write(",");//月
                sw.Write(GetStringForCell(d.Substring(8, 2)));
                sw.Write(",");//時
                sw.Write(GetStringForCell(d.Substring(4, 2) + "/" + d.Substring(6, 2)));
                sw.Write(",");//日

                // 曜日
                sw.Write(GetStringForCell(this.DispDayOfWeek(alarmLog.SearchDayOfWeek)));
                sw.Write(",");

                // 事象の種別
                if (this._dispReportType == 1)
                {
                    // The type name is resolved the same way as in ShowLog.
                    sw.Write(GetStringForCell(ReportTypeManager.Instance.GetReportTypeName(alarmLog.ReportId, DispReportId(alarmLog.ReportId),
                                                                                            alarmLog.EquipmentId, alarmLog.CameraId, alarmLog.CategoryDiv,
                                                                                            alarmLog.MessageId, alarmLog.AlarmType)));
                    sw.Write(",");
                }

                // カメラ名
                sw.Write(GetStringForCell(alarmLog.DispCameraName));
                sw.Write(",");

                // 報告内容を出力
                sw.Write(GetStringForCell(this.DispReportId(alarmLog.ReportId)));
                sw.Write(",");

                // 性別を出力
                sw.Write(GetStringForCell(this.DispSexId(alarmLog.SexId)));
                sw.Write(",");

                // 国籍を出力
                sw.Write(GetStringForCell(this.DispCountryId(alarmLog.CountryId)));
                sw.Write(",");

                // 年齢を出力
                sw.Write(GetStringForCell(this.DispAgeId(alarmLog.AgeId)));
                sw.Write(",");

                // 団体を出力
                sw.Write(GetStringForCell(this.DispGroupId(alarmLog.GroupId)));
                sw.Write(",");

                // 備考内容を出力
                sw.Write(GetStringForCell(alarmLog.Note));
                sw.Write(",");

                // 結果表示
                sw.Write(GetStringForCell(this.DispResultId(alarmLog.ResultId)));
                sw.Write(",");
                sw.Write("\r\n");

            }
            // Closing flushes the buffered text into the file.
            sw.Close();
        }

        /// <summary>
        /// CSV出力用の文字列へ文字列をエンコードします。
        /// </summary>
        /// <param name="str">エンコードする対象の文字列</param>
        /// <returns>エンコードした文字列</returns>
        static private string GetStringForCell(string str)
        {
            // 半角スペースは、CSVセルにはつけない
            if (str == SPACE)
            {
                // Blank values become empty cells.
                return "";
            }

            // カンマ、ダブルクォート、改行コードを含むか、先頭または末尾に空白を含む場合は
            // ダブルクォートで括る必要がある
            if ((-1 != str.IndexOf('"')) ||
                (-1 != str.IndexOf(',')) ||
                (-1 != str.IndexOf('\r')) ||
                (-1 != str.IndexOf('\n')) ||
                str.StartsWith(" ", StringComparison.Ordinal) ||
                str.StartsWith("\t", StringComparison.Ordinal) ||
                str.EndsWith(" ", StringComparison.Ordinal) ||
                str.EndsWith("\t", StringComparison.Ordinal))
            {
                // ダブルクォートが存在する場合は、重複して出力
                if (-1 != str.IndexOf('"'))
                {
                    // Quotes are doubled and the cell is wrapped in quotes. For example, a"b,c
                    // becomes "a""b,c".
                    str = str.Replace("\"", "\"\"");
                }
                // 文字列をダブルクォートで括る
                str = "\"" + str + "\"";
            }
            return str;
        }

        /// <summary>
        /// 装置情報を取得します。
        /// </summary>
        /// <param name="equipmentId">装置ID</param>
        /// <returns>装置名</returns>
        private string GetEquipmentName(int equipmentId)
        {
            // Returns an empty string when the permission check fails, the id is 0 or the database
            // lookup does not return 0.
            EquipmentModel equipModel = null;

            CommandInfo cmdInfo;
            PermissionController.Instance.QueryCommand(COMMAND_TYPE_EQUIPMENTINFO, null, out cmdInfo);

            if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
            {
                // 装置情報取得処理
                if (equipmentId != 0)
                {
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipModel) == 0)
                    {
                        return equipModel.EquipmentName;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 装置情報を取得します。
        /// </summary>
        /// <param name="equipmentId">装置ID</param>
        /// <returns>機種</returns>
        private int GetEquipmentType(int equipmentId)
        {
            // Same lookup as GetEquipmentName, returning the equipment type, or -1 on any failure.
            EquipmentModel equipModel = null;

            CommandInfo cmdInfo;
            PermissionController.Instance.QueryCommand(COMMAND_TYPE_EQUIPMENTINFO, null, out cmdInfo);

            if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
            {
                // 装置情報取得処理
                if (equipmentId != 0)
                {
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentId, ref equipModel) == 0)
                    {
                        return equipModel.EquipmentType;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定されたIDのカメラIDのカメラ情報を返します。
        /// </summary>
        /// <param name="cameraID">カメラID</param>
        /// <returns>カメラ情報</returns>
        private CameraModel GetCamera(int cameraID)
        {
            // Returns null when permission is missing or the database lookup does not return 0.
            // SetAlarmPlayImageInfo treats null as "no video".
            CommandInfo cmdInfo;
            PermissionController.Instance.QueryCommand(COMMAND_TYPE_CAMERAINFO, null, out cmdInfo);

            if (cmdInfo.CommandStatus == Lorvolin.Bus.Asx.FW.Common.CommandStatus.Success)
            {
                CameraModel cameraModel = null;
                if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraID, ref cameraModel) == 0)
                {
                    return cameraModel;
                }
            }

            return null;
        }

        /// <summary>
        /// 操作ログ書き込み
        /// </summary>
        /// <param name="logMasseg">操作内容メッセージ</param>
        /// <param name="equipmentID">装置ID</param>
        /// <param name="cameraID">カメラID</param>
        private void OperationLogWriterLap(string logMasseg, int equipmentID, int cameraID)
        {
            // Writes the entry with explicit ids, used where the ids come from the selected row
            // rather than the image area.
            OperationLogWriter.Write(logMasseg, equipmentID, cameraID, FORM_NAME);
        }

        /// <summary>
        /// 操作ログ書き込み
        /// </summary>
        /// <param name="logMasseg">操作内容メッセージ</param>
        /// <param name="equipment">装置情報が必要かどうか</param>
        /// <param name="camera">カメラ情報が必要かどうか</param>
        /// <param name="allInfo">操作対象の全情報が必要かどうか</param>
        private void OperationLogWriterLap(string logMasseg, bool equipment, bool camera, bool allInfo)
        {
            // With allInfo, one entry is written per image shown in the area. Otherwise one entry
            // is written for the selected area. Ids not requested are written as 0.
            int equipmentID = 0;
            int cameraID = 0;
            if (allInfo)
            {
                foreach (ImageInfo info in _uiaImageArea.DisplayedImageInfoInfo)
                {
                    equipmentID = 0;
                    cameraID = 0;
                    if (equipment)
                    {
                        equipmentID = info.equipmentID;
                    }
                    if (camera)
                    {
                        cameraID = info.cameraID;
                    }
                    OperationLogWriter.Write(logMasseg, equipmentID, cameraID, FORM_NAME);
                }
            }
            else
            {
                if (equipment)
                {
                    equipmentID = _uiaImageArea.SelectAreaInfo.equipmentID;
                }
                // 未選択時は書き込まない
                if (camera)
                {
                    cameraID = _uiaImageArea.SelectAreaInfo.cameraID;
                    // When a camera is requested but the selected area has camera id 0, no entry
                    // is written.
                    if (cameraID == 0)
                    {
                        return;
                    }
                }
                OperationLogWriter.Write(logMasseg, equipmentID, cameraID, FORM_NAME);
            }
        }
        #endregion
    }
}
