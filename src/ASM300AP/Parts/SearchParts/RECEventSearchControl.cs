/*
 * Links the part's event boxes, target radio buttons and tree, time pickers, text and stream
 * boxes, and buttons to a REC event search, and restores them from the last search. Every
 * condition change asks the part whether the OK button may be enabled. OK builds a SearchCondition
 * from the screen and checks it. It then runs SearchManager.SearchEvents, shows the rows and each
 * recorder's answer, and stores the condition in SearchInfo and on the part. The SetDisplay
 * methods read that stored condition back onto the screen. Init must run before any other instance
 * member, since they all use _part and the box lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using ImageInfo = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.ImageInfo;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Carries out the REC event search of its part: condition from the screen, search on the recorders, results, play.
    /// </summary>
    public class RECEventSearchControl
    {
        private RECEventSearchPart _part;
        /// <summary>
        /// Pairs each general event box with the event kind code sent to the recorders; the IVMD
        /// pairs are kept apart so they can be ignored while the IVMD panel is disabled.
        /// </summary>
        private readonly List<KeyValuePair<CheckBox, string>> _eventBoxes = new List<KeyValuePair<CheckBox, string>>();
        private readonly List<KeyValuePair<CheckBox, string>> _ivmdBoxes = new List<KeyValuePair<CheckBox, string>>();

        /// <summary>
        /// The last search.
        /// </summary>
        public SearchCommonControl.SearchInfoData SearchInfo { get; set; }

        /// <summary>
        /// Connects the control to its part.
        /// </summary>
        public void Init(RECEventSearchPart part)
        {
            _part = part;
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.ManualChkBox, "MANUAL"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.ScheduleChkBox, "SCHEDULE"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.EmergencyChkBox, "EMERGENCY"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.SiteAlarmChkBox, "SITE"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.PinAlarmChkBox, "PIN"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.CommandAlarmChkBox, "COMMAND"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.VMDChkBox, "VMD"));
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.VideoLosChkBox, "VIDEOLOSS"));
            // SD backup uses the shared constant because ToRow renames it to the SD event name,
            // and PlayResult relies on that name to play from the SD card.
            _eventBoxes.Add(new KeyValuePair<CheckBox, string>(part.SDMemoryBkChkBox, SearchManager.EVENT_SD_BACKUP));
            _ivmdBoxes.Add(new KeyValuePair<CheckBox, string>(part.SiteAlarmChkBox2, "IVMD_SITE"));
            _ivmdBoxes.Add(new KeyValuePair<CheckBox, string>(part.LeftDetectionChkBox, "IVMD_LEFT"));
            _ivmdBoxes.Add(new KeyValuePair<CheckBox, string>(part.DirectionDetectionChkBox, "IVMD_DIRECTION"));
            _ivmdBoxes.Add(new KeyValuePair<CheckBox, string>(part.PrejudiceDetectionChkBox, "IVMD_PREJUDICE"));
            _ivmdBoxes.Add(new KeyValuePair<CheckBox, string>(part.MovementDetectionChkBox, "IVMD_MOVEMENT"));
            _ivmdBoxes.Add(new KeyValuePair<CheckBox, string>(part.StrandedDetectionChkBox, "IVMD_STRANDED"));
            // Click is used rather than Checked, so setting IsChecked from
            // SetDisplayEventSearchEvent does not recheck the OK button once per box.
            foreach (var box in _eventBoxes.Concat(_ivmdBoxes))
            {
                box.Key.Click += ConditionChanged;
            }

            // Each unit radio button swaps the tree's source; setting IsChecked from code raises
            // Checked too, which SetDisplayEventSearchUnit depends on before it marks targets.
            part.Recorder.Checked += (s, e) => ShowTree(part.DeviceItems);
            part.Group.Checked += (s, e) => ShowTree(part.GroupItems);
            part.Map.Checked += (s, e) => ShowTree(part.MapItems);
            foreach (ComboBox box in new[] { part.StartHourCmbBox, part.StartTimeCmbBox, part.EndHourCmbBox, part.EndTimeCmbBox })
            {
                box.SelectionChanged += ConditionChanged;
            }
            part.StartDatePicker.SelectedDateChanged += ConditionChanged;
            part.EndDatePicker.SelectedDateChanged += ConditionChanged;
            // Editable so any text can be typed; item 0 is the "all" entry, which
            // GetSearchCondition turns into an empty filter.
            part.TextCmbBox.IsEditable = true;
            part.TextCmbBox.Items.Add(Properties.MainAPResource.SEARCH_TEXT_ALL);
            // The order of these three items gives StreamIndex its meaning: 0 all streams, 1
            // stream 1, 2 stream 2, as MatchesStream expects.
            part.StreamCmbBox.Items.Add(Properties.MainAPResource.SEARCH_STREAM_ALL);
            part.StreamCmbBox.Items.Add(Properties.MainAPResource.REC_SEARCH_STREAM1);
            part.StreamCmbBox.Items.Add(Properties.MainAPResource.REC_SEARCH_STREAM2);
            part.OkButton.Click += OkButton_Click;
            part.CancelButton.Click += CancelButton_Click;
            part.SearchListDataGrid.IsReadOnly = true;
            part.SearchListDataGrid.MouseDoubleClick += SearchListDataGrid_MouseDoubleClick;
        }

        /// <summary>
        /// A tree item was checked or unchecked.
        /// </summary>
        public void recEventTreeViewItem_CheckChanged(object sender, RoutedEventArgs e)
        {
            ConditionChanged(sender, e);
        }

        /// <summary>
        /// Event kinds checked on the screen (the IVMD kinds only while their panel is enabled).
        /// </summary>
        public List<string> GetCheckedEventKinds()
        {
            // IsChecked is a nullable bool, so only a definite true counts; an indeterminate box
            // is left out.
            var kinds = _eventBoxes.Where(b => b.Key.IsChecked == true).Select(b => b.Value).ToList();
            if (_part.IVMDPanel.IsEnabled)
            {
                // IVMD kinds are added after the general kinds, so the list keeps the order of the
                // box lists.
                kinds.AddRange(_ivmdBoxes.Where(b => b.Key.IsChecked == true).Select(b => b.Value));
            }
            return kinds;
        }

        /// <summary>
        /// The condition on the screen.
        /// </summary>
        public SearchCondition GetSearchCondition()
        {
            var condition = new SearchCondition();
            // An unset date or hour, or a minute that does not parse, gives DateTime.MinValue.
            // That is earlier than MIN_DATE, so Check returns BadTimeRange rather than searching
            // an open range. For EndTime, a valid start is then after the end, with the same
            // result.
            condition.StartTime = SearchCommonControl.GetDateTime(_part.StartDatePicker.SelectedDate, _part.StartHourCmbBox.SelectedIndex, _part.StartTimeCmbBox.Text) ?? DateTime.MinValue;
            condition.EndTime = SearchCommonControl.GetDateTime(_part.EndDatePicker.SelectedDate, _part.EndHourCmbBox.SelectedIndex, _part.EndTimeCmbBox.Text) ?? DateTime.MinValue;
            condition.EventKinds = GetCheckedEventKinds();
            string text = (_part.TextCmbBox.Text ?? string.Empty).Trim();
            // Text equal to the "all" entry becomes empty, which MatchesText treats as matching
            // any event text.
            condition.Text = text == Properties.MainAPResource.SEARCH_TEXT_ALL ? string.Empty : text;
            // SelectedIndex is -1 when nothing is chosen; clamping makes that 0, all streams.
            condition.StreamIndex = Math.Max(0, _part.StreamCmbBox.SelectedIndex);
            // ReadTarget is passed so each checked camera in the tree can be resolved to its
            // recorder, names and channel.
            condition.Targets = SearchTargetEquipmentInfoCollection.FromTree(_part.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, ReadTarget);
            return condition;
        }

        /// <summary>
        /// Unit the targets are chosen by on the screen.
        /// </summary>
        public RECEventSearchPart.EventSearchUnit GetSearchUnit()
        {
            // Group wins over Map, and Recorder is the fallback even when no radio button is
            // checked.
            if (_part.Group.IsChecked == true)
            {
                return RECEventSearchPart.EventSearchUnit.Group;
            }
            return _part.Map.IsChecked == true ? RECEventSearchPart.EventSearchUnit.Map : RECEventSearchPart.EventSearchUnit.Recorder;
        }

        /// <summary>
        /// Shows the time range of the last search.
        /// </summary>
        public void SetDisplaySearchTime()
        {
            SearchCondition condition = SearchInfo.eventSearchCondition;
            // With no stored condition, as before any search, the pickers show the current time
            // instead.
            if (condition == null)
            {
                _part.SetDisplayDateTimeNow();
                return;
            }
            _part._commonCtrl.SetDisplayDateTime(_part.StartDatePicker, _part.StartHourCmbBox, _part.StartTimeCmbBox, condition.StartTime);
            _part._commonCtrl.SetDisplayDateTime(_part.EndDatePicker, _part.EndHourCmbBox, _part.EndTimeCmbBox, condition.EndTime);
        }

        /// <summary>
        /// Shows the unit and the targets of the last search.
        /// </summary>
        public void SetDisplayEventSearchUnit()
        {
            SearchCondition condition = SearchInfo.eventSearchCondition;
            // The default branch covers Recorder as well as a SearchInfo that was never set.
            switch (SearchInfo.eventSearchUnit)
            {
                case RECEventSearchPart.EventSearchUnit.Group:
                    _part.Group.IsChecked = true;
                    break;
                case RECEventSearchPart.EventSearchUnit.Map:
                    _part.Map.IsChecked = true;
                    break;
                default:
                    _part.Recorder.IsChecked = true;
                    break;
            }
            if (condition != null)
            {
                // Targets are matched by camera id against whatever tree is shown after the radio
                // button above has swapped it in.
                CheckTargets(_part.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, new HashSet<int>(condition.Targets.Select(t => t.CameraId)));
            }
        }

        /// <summary>
        /// Shows the event kinds of the last search.
        /// </summary>
        public void SetDisplayEventSearchEvent()
        {
            SearchCondition condition = SearchInfo.eventSearchCondition;
            foreach (var box in _eventBoxes.Concat(_ivmdBoxes))
            {
                // IVMD boxes are restored even while their panel is disabled; GetCheckedEventKinds
                // ignores them then. With no condition, every box is cleared.
                box.Key.IsChecked = condition != null && condition.EventKinds.Contains(box.Value);
            }
        }

        /// <summary>
        /// Shows the text and stream choices of the last search.
        /// </summary>
        public void SetDisplayEventSearchText()
        {
            SearchCondition condition = SearchInfo.eventSearchCondition;
            // No condition or an empty text selects item 0, the "all" entry, instead of writing an
            // empty text.
            if (condition == null || condition.Text.Length == 0)
            {
                _part.TextCmbBox.SelectedIndex = 0;
            }
            else
            {
                _part.TextCmbBox.Text = condition.Text;
            }
            _part.StreamCmbBox.SelectedIndex = condition == null ? 0 : condition.StreamIndex;
        }

        /// <summary>
        /// True when a recorder among the targets of the last search is of one of the given kinds.
        /// </summary>
        /// <param name="iconTypes">Kinds of recorder (icon types).</param>
        public bool CheckFindRecorderEventSearch(string[] iconTypes)
        {
            SearchCondition condition = SearchInfo.eventSearchCondition;
            if (condition == null)
            {
                return false;
            }
            // Looks up the icon type of each distinct recorder in the stored targets; no stored
            // condition or no targets gives false.
            return condition.Targets.EquipmentIds.Any(id => iconTypes.Contains(EquipmentManager.Instance.GetInfo(id, "IconType")));
        }

        private void ShowTree(IEnumerable<CheckTreeViewModel> items)
        {
            // A new collection is built so the tree sees a fresh source each time the unit
            // changes.
            _part.recEventTreeView.ItemsSource = new ObservableCollection<CheckTreeViewModel>(items);
            // The targets shown have changed, so the OK button's state is worked out again.
            ConditionChanged(null, null);
        }

        private void ConditionChanged(object sender, RoutedEventArgs e)
        {
            // Does nothing until Init has connected a part with an OK button.
            if (_part != null && _part.OkButton != null)
            {
                _part.OkButton.IsEnabled = _part.CheckEventSearchCondition();
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            SearchCondition condition = GetSearchCondition();
            // Check(true) requires at least one event kind. It tests the time range first, then
            // event kinds, then targets, so only the first problem is reported.
            SearchCondition.CheckResult check = condition.Check(true);
            if (check != SearchCondition.CheckResult.Ok)
            {
                ShowCheckMessage(check);
                return;
            }

            // Other image areas are stopped before the recorders are queried.
            _part.StopElseImageArea?.Invoke();
            // The finally restores the cursor even when the search throws, so the wait cursor is
            // never left on.
            Mouse.OverrideCursor = Cursors.Wait;
            SearchResultCollection results;
            try
            {
                results = _part.searchManager.SearchEvents(condition);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            _part.TempSearchResultItems = results;
            ShowResults(_part.SearchListDataGrid, _part.ResultCount, results);
            // Opens the per-recorder dialog only when some recorder could not be searched.
            ShowRecorderResults(_part, _part.searchManager);

            // SearchInfo is a struct, so the property gives a copy; it is changed and assigned
            // back, or the changes would be lost.
            var info = SearchInfo;
            info.searchType = SearchCommonControl.KindOfSearch.Event;
            info.eventSearchUnit = GetSearchUnit();
            info.eventSearchCondition = condition;
            SearchInfo = info;
            _part.EventSearchCondition = condition;
            _part.EventSearchTargetInfoCollection = condition.Targets;

            // The condition is stored before this message, so a search with no results is still
            // remembered and shown again.
            if (results.IsEmpty)
            {
                MessageBox.Show(Window.GetWindow(_part), Properties.MainAPResource.SEARCH_MSG_NO_RESULT,
                    Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            APLog.Print("RECEventSearchControl", APLog.LogLevel.Debug, "Search() results=" + results.Count);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Clears the list and sets the count to 0 by showing an empty collection, then stops
            // playback.
            ShowResults(_part.SearchListDataGrid, _part.ResultCount, new SearchResultCollection());
            _part.StopPlay?.Invoke();
        }

        private void SearchListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = _part.SearchListDataGrid.SelectedItem as SearchListViewItemViewModel;
            // Nothing happens on a double-click with no selected row or with no play callback set.
            if (row != null && _part.StartPlay != null)
            {
                PlayResult(row, _part.StartPlay);
            }
        }

        /// <summary>
        /// Shows results in a result list and their number (the list's items are set one by one: the parts clear them).
        /// </summary>
        public static void ShowResults(DataGrid list, TextBlock count, SearchResultCollection results)
        {
            // Rows are added to Items directly, so the grid's ItemsSource must stay unset: WPF
            // refuses changes to Items while ItemsSource is in use.
            list.Items.Clear();
            foreach (SearchListViewItemViewModel row in results)
            {
                list.Items.Add(row);
            }
            // The count is taken from the list after filling, so it always matches the rows shown.
            count.Text = list.Items.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shows what each recorder of the search answered when one of them could not be searched.
        /// </summary>
        public static void ShowRecorderResults(FrameworkElement part, SearchManager manager)
        {
            if (manager.FailedEquipments.Count > 0)
            {
                // When shown, the dialog lists every recorder's answer, including those that
                // succeeded, and blocks until it is closed.
                new SearchResultWindow(manager.RecorderResults) { Owner = Window.GetWindow(part) }.ShowDialog();
            }
        }

        /// <summary>
        /// Plays a result through the main window's callback.
        /// </summary>
        public static void PlayResult(SearchListViewItemViewModel row, SearchCommonControl.StartPlayEvent startPlay)
        {
            var image = new ImageInfo();
            image.equipmentID = row.EquipmentID;
            image.equipmentName = row.RecorderName;
            image.cameraID = row.CameraID;
            image.cameraCH = row.ChannelId;
            image.cameraName = row.CameraName;
            image.type = "NW";
            image.iconType = EquipmentManager.Instance.GetInfo(row.EquipmentID, "IconType");
            // Only the stream 2 text maps to stream type 1; stream 1 and any other text map to 0.
            image.streamType = row.Stream == Properties.MainAPResource.REC_SEARCH_STREAM2 ? 1 : 0;
            // ToRow names SD backup events with EVENT_NAME_SD, so those rows are played from the
            // SD card and all others normally.
            SdSearchStatus status = row.EventName == SearchManager.EVENT_NAME_SD ? SdSearchStatus.SD : SdSearchStatus.NONE;
            // The play time is rebuilt from the row's GMT, time zone and summer time, not its
            // local display text.
            startPlay(image, new FW.DateLib.AsDateTime(row.Gmt, row.TimeZone, row.SummerTime), status, true, ConstantManager.CallControls.SearchModeControl);
        }

        /// <summary>
        /// Tells the user what is wrong with the condition.
        /// </summary>
        public static void ShowCheckMessage(SearchCondition.CheckResult check)
        {
            string message;
            // Any result not listed, including NoTarget, gets the no-target message.
            switch (check)
            {
                case SearchCondition.CheckResult.BadTimeRange:
                    message = Properties.MainAPResource.SEARCH_MSG_BAD_TIME_RANGE;
                    break;
                case SearchCondition.CheckResult.NoEvent:
                    message = Properties.MainAPResource.SEARCH_MSG_NO_EVENT;
                    break;
                default:
                    message = Properties.MainAPResource.SEARCH_MSG_NO_TARGET;
                    break;
            }
            MessageBox.Show(message, Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Recorder, names and channel of a camera (null when the camera is unknown).
        /// </summary>
        public static SearchTargetEquipmentInfo ReadTarget(int cameraId)
        {
            CameraModel camera = null;
            // A nonzero return from the camera query, or no camera, makes the camera unknown and
            // gives null.
            if (ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraId, ref camera) != 0 || camera == null)
            {
                return null;
            }
            EquipmentModel equipment = null;
            // The recorder query's result is not checked; if no recorder comes back, the name is
            // left empty but the target is still returned.
            ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(camera.EquipmentId, ref equipment);
            return new SearchTargetEquipmentInfo
            {
                EquipmentId = camera.EquipmentId,
                EquipmentName = equipment == null ? string.Empty : equipment.EquipmentName,
                CameraId = camera.CameraId,
                CameraName = camera.CameraName,
                ChannelId = camera.ChannelId,
            };
        }

        private static void CheckTargets(IEnumerable<CheckTreeViewModel> items, HashSet<int> cameraIds)
        {
            if (items == null)
            {
                return;
            }
            foreach (CheckTreeViewModel item in items)
            {
                // Nodes with CameraID 0 are not cameras, so only their children are looked at.
                // Matching nodes are only ever checked, never unchecked, so earlier checks stay.
                if (item.CameraID != 0 && cameraIds.Contains(item.CameraID))
                {
                    item.IsChecked = true;
                }
                // Recurses into every node's children, so cameras at any depth of the group or map
                // tree are found.
                CheckTargets(item.Items, cameraIds);
            }
        }
    }
}
