/*
 * Runs the thumbnail search for one ThumbnailSearchPart. Init must run first, since every handler
 * reads the part it stores. The OK handler builds a SearchCondition from the start time, the
 * interval and the checked cameras in GetCondition, then fills Thumbnails with one entry per time
 * from GetThumbnailTimes and loads each picture on a background task. It then saves the condition
 * in SearchInfo, which SetDisplaySearchCondition and the double-click handler read back later. A
 * double-click turns a thumbnail's shown time back into a result row for the first target and
 * plays it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Carries out the thumbnail search of its part.
    /// </summary>
    public class ThumbnailSearchControl
    {
        /// <summary>Thumbnails a search shows.</summary>
        public const int THUMBNAIL_COUNT = 24;

        /// <summary>
        /// The same format writes each thumbnail's time and parses it back on double-click, so both
        /// must match; seconds are not kept.
        /// </summary>
        private const string THUMBNAIL_TIME_FORMAT = "yyyy/MM/dd HH:mm";

        private ThumbnailSearchPart _part;

        /// <summary>
        /// The last search.
        /// </summary>
        public SearchCommonControl.SearchInfoData SearchInfo { get; set; }

        /// <summary>
        /// The thumbnails shown.
        /// </summary>
        public ObservableCollection<ThumbnailListPartViewModel> Thumbnails { get; } = new ObservableCollection<ThumbnailListPartViewModel>();

        /// <summary>
        /// Connects the control to its part.
        /// </summary>
        public void Init(ThumbnailSearchPart part)
        {
            _part = part;
            // Binding the live collection makes each later Clear or Add appear in the list at
            // once.
            part.ThumbnailListBox.ItemsSource = Thumbnails;
            part.OkButton.Click += OkButton_Click;
            part.CancelButton.Click += (s, e) =>
            {
                // Cancel empties the list and stops play but leaves SearchInfo as it was.
                Thumbnails.Clear();
                _part.StopPlay?.Invoke();
            };
            part.ThumbnailListBox.MouseDoubleClick += ThumbnailListBox_MouseDoubleClick;
        }

        /// <summary>
        /// Times of the thumbnails from a start at an interval.
        /// </summary>
        public static List<DateTime> GetThumbnailTimes(DateTime start, int intervalMinutes, int count)
        {
            var times = new List<DateTime>();
            for (int i = 0; i < count; i++)
            {
                // The product is taken in double, not int. For example, a start of 10:00 with a
                // 5-minute interval and a count of 24 gives 10:00, 10:05 and so on up to 11:55.
                DateTime time = start.AddMinutes(intervalMinutes * (double)i);
                // Stops at the first time past SearchCondition.MAX_DATE, so the list can hold
                // fewer than count times.
                if (time > SearchCondition.MAX_DATE)
                {
                    break;
                }
                times.Add(time);
            }
            return times;
        }

        /// <summary>
        /// A camera was checked or unchecked.
        /// </summary>
        public void thumbnailTreeViewItem_CheckChanged(object sender, RoutedEventArgs e)
        {
            _part.OkButton.IsEnabled = GetCondition().Check(false) == SearchCondition.CheckResult.Ok;
        }

        /// <summary>
        /// Shows the condition of the last thumbnail search.
        /// </summary>
        public void SetDisplaySearchCondition()
        {
            SearchCondition condition = SearchInfo.thumbnailSearchCondition;
            // With no earlier thumbnail search, the start shown is one hour before now.
            DateTime start = condition == null ? DateTime.Now.AddHours(-1) : condition.StartTime;
            _part._commonCtrl.SetDisplayDateTime(_part.StartDatePicker, _part.StartHourCmbBox, _part.StartTimeCmbBox, start);
        }

        /// <summary>
        /// The condition on the screen (the end is the time of the last thumbnail).
        /// </summary>
        public SearchCondition GetCondition()
        {
            var condition = new SearchCondition();
            // When GetDateTime gives no value, the start is DateTime.MinValue.
            condition.StartTime = SearchCommonControl.GetDateTime(_part.StartDatePicker.SelectedDate, _part.StartHourCmbBox.SelectedIndex, _part.StartTimeCmbBox.Text) ?? DateTime.MinValue;
            // If the selected value is not an int, for example when nothing is chosen, the first
            // offered interval of 1 minute is used.
            int interval = _part.IntervalCmbBox.SelectedValue is int ? (int)_part.IntervalCmbBox.SelectedValue : ThumbnailSearchPart.INTERVAL_MINUTES[0];
            condition.MaskInterval = interval;
            // The end is the time of the 24th thumbnail, for example a 10:00 start at 10 minutes
            // gives 13:50. MaskInterval carries the interval in minutes here.
            condition.EndTime = condition.StartTime.AddMinutes(interval * (double)(THUMBNAIL_COUNT - 1));
            // Every checked camera in the tree is collected depth-first, and AddTarget drops
            // repeats and id 0.
            condition.Targets = SearchTargetEquipmentInfoCollection.FromTree(_part.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, RECEventSearchControl.ReadTarget);
            return condition;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            SearchCondition condition = GetCondition();
            // An invalid condition only shows a message, and the current thumbnails stay.
            SearchCondition.CheckResult check = condition.Check(false);
            if (check != SearchCondition.CheckResult.Ok)
            {
                RECEventSearchControl.ShowCheckMessage(check);
                return;
            }
            _part.StopElseImageArea?.Invoke();
            _part.ClearOperationMonitorImageArea?.Invoke();
            Thumbnails.Clear();
            // Only the first checked camera in tree order is pictured; any others are ignored.
            SearchTargetEquipmentInfo target = condition.Targets[0];
            // Each thumbnail gets its own Image, and its continuation sets only that Image's
            // Source, so pictures may arrive in any order.
            foreach (DateTime time in GetThumbnailTimes(condition.StartTime, condition.MaskInterval, THUMBNAIL_COUNT))
            {
                var view = new Image { Stretch = Stretch.Uniform };
                Thumbnails.Add(new ThumbnailListPartViewModel
                {
                    ThumbnailTime = time.ToString(THUMBNAIL_TIME_FORMAT, CultureInfo.InvariantCulture),
                    ActiveXForThumbNailImage = view,
                    View = view,
                });
                // The recorder's picture of the camera's recording at that time (none where nothing was recorded),
                // asked off the window's thread.
                Task.Run(() => SearchCommonControl.GetCameraImage(target.EquipmentId, target.CameraId, time)).ContinueWith(
                    picture => view.Source = Assistants.ImageAssistant.ConvertBitmapToBitmapImage(picture.Result, Assistants.ImageAssistant.ConvertImageFormat.JPG),
                    TaskScheduler.FromCurrentSynchronizationContext());
            }
            // Copying SearchInfo out, changing it and assigning it back makes the change stick
            // even if SearchInfoData is a value type; the double-click handler relies on this
            // saved condition.
            var info = SearchInfo;
            info.searchType = SearchCommonControl.KindOfSearch.Thum;
            info.thumbnailSearchCondition = condition;
            SearchInfo = info;
        }

        private void ThumbnailListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var thumbnail = _part.ThumbnailListBox.SelectedItem as ThumbnailListPartViewModel;
            SearchCondition condition = SearchInfo.thumbnailSearchCondition;
            // Nothing plays without a selection, a saved search with a target, or a StartPlay
            // handler.
            if (thumbnail == null || condition == null || condition.Targets.Count == 0 || _part.StartPlay == null)
            {
                return;
            }
            SearchTargetEquipmentInfo target = condition.Targets[0];
            // The shown time is parsed back to the minute, then converted for the recorder to the
            // local time, GMT, time zone and summertime flag the row needs.
            var time = FW.Equipments.EquipmentManager.ToAsDateTime(target.EquipmentId,
                DateTime.ParseExact(thumbnail.ThumbnailTime, THUMBNAIL_TIME_FORMAT, CultureInfo.InvariantCulture));
            // The row has the same shape as a list search result, so the shared PlayResult path
            // can play it.
            var row = new SearchListViewItemViewModel(time.LocalTime, time.Gmt, thumbnail.ThumbnailTime, time.TimeZone, time.Summertime,
                target.EquipmentName, target.CameraName, string.Empty, target.EquipmentId, target.CameraId, target.ChannelId);
            RECEventSearchControl.PlayResult(row, _part.StartPlay);
        }
    }
}
