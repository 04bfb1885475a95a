/*
 * Builds a WPF time-line control entirely in code: a header with a setup area and the shown date
 * between previous/next buttons, above a band of 24 equal hour columns. DisplayDate is a
 * dependency property coerced to its date part, and each change runs ShowDate. ShowDate rewrites
 * the date text and redraws the recorded periods from _recordings. SetRecordings replaces that
 * list and redraws. Each period becomes a grid spanning the whole band whose star-sized columns
 * split one day in seconds, so the bars line up with the hour columns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Lorvolin.Bus.Asx.Gui.ASMWpfLibrary.TimeLineControl
{
    /// <summary>
    /// The time line of the operation screen: the day it shows (with buttons to the day before and after),
    /// an area of setup buttons, and the band of the day's 24 hours on which the recorded periods are drawn.
    /// </summary>
    public class TimeLine : UserControl
    {
        /// <summary>
        /// The coercion strips the time of day, so 14:30 on a day is stored as midnight of that
        /// day. The changed callback fires only when the coerced value differs, so setting another
        /// time on the same day does not redraw. The default is DateTime.Today as read when the
        /// property is registered.
        /// </summary>
        public static readonly DependencyProperty DisplayDateProperty =
            DependencyProperty.Register(nameof(DisplayDate), typeof(DateTime), typeof(TimeLine),
                new FrameworkPropertyMetadata(DateTime.Today, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((TimeLine)d).ShowDate(), (d, value) => ((DateTime)value).Date));

        private readonly Grid _setupGridA = new Grid { MinWidth = 24 };
        private readonly Grid _recordingGrid = new Grid { Height = 24 };
        private readonly TextBlock _dateText = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 8, 0) };
        /// <summary>
        /// Keeps the bars ShowDate added, so a redraw removes only those and leaves the hour ticks
        /// in _recordingGrid.
        /// </summary>
        private readonly List<UIElement> _recordingBars = new List<UIElement>();
        private List<Tuple<DateTime, DateTime>> _recordings = new List<Tuple<DateTime, DateTime>>();

        public TimeLine()
        {
            var previous = new Button { Content = "\u25C0", MinWidth = 24 };
            var next = new Button { Content = "\u25B6", MinWidth = 24 };
            // Assigning the property goes through coercion and the changed callback, so one click
            // both moves the day and redraws the bars.
            previous.Click += (s, e) => DisplayDate = DisplayDate.AddDays(-1);
            next.Click += (s, e) => DisplayDate = DisplayDate.AddDays(1);

            var header = new DockPanel();
            DockPanel.SetDock(_setupGridA, Dock.Left);
            header.Children.Add(_setupGridA);
            var date = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            date.Children.Add(previous);
            date.Children.Add(_dateText);
            date.Children.Add(next);
            header.Children.Add(date);

            for (int hour = 0; hour < 24; hour++)
            {
                _recordingGrid.ColumnDefinitions.Add(new ColumnDefinition());
                var tick = new Border
                {
                    BorderBrush = Brushes.Gray,
                    BorderThickness = new Thickness(hour == 0 ? 1 : 0, 1, 1, 1),
                    Child = new TextBlock { Text = hour.ToString(CultureInfo.InvariantCulture), FontSize = 9, Margin = new Thickness(2, 0, 0, 0) },
                };
                Grid.SetColumn(tick, hour);
                _recordingGrid.Children.Add(tick);
            }

            var root = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            root.Children.Add(header);
            root.Children.Add(_recordingGrid);
            Content = root;
            // The changed callback does not run for the default value, so this call is needed to
            // fill the date text at construction.
            ShowDate();
        }

        /// <summary>The day the time line shows (its date only).</summary>
        public DateTime DisplayDate
        {
            get { return (DateTime)GetValue(DisplayDateProperty); }
            set { SetValue(DisplayDateProperty, value); }
        }

        /// <summary>Shows or hides the area of setup buttons.</summary>
        public void SetBtnSetupGridAVisible(bool visible)
        {
            _setupGridA.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Shows or hides the band of the day's hours.</summary>
        public void SetRecordingGridVisible(bool visible)
        {
            _recordingGrid.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Shows what was recorded (start and end of each period) on the band of the day shown.</summary>
        public void SetRecordings(IEnumerable<Tuple<DateTime, DateTime>> periods)
        {
            // The periods are copied into a list at call time; later changes to the caller's
            // sequence show only after another SetRecordings.
            _recordings = periods.ToList();
            ShowDate();
        }

        private void ShowDate()
        {
            _dateText.Text = DisplayDate.ToString("d", CultureInfo.CurrentCulture);
            foreach (UIElement bar in _recordingBars)
            {
                _recordingGrid.Children.Remove(bar);
            }
            _recordingBars.Clear();
            DateTime day = DisplayDate;
            foreach (Tuple<DateTime, DateTime> period in _recordings)
            {
                // Each period is measured in seconds from midnight of the shown day and clipped to
                // 0..86400. From 22:00 the day before to 01:30 gives start 0 and end 5400. A
                // period wholly on another day ends up with end <= start and is skipped.
                double start = Math.Max(0, (period.Item1 - day).TotalSeconds);
                double end = Math.Min(TimeSpan.FromDays(1).TotalSeconds, (period.Item2 - day).TotalSeconds);
                if (end <= start)
                {
                    continue;
                }
                // the period over the whole band: the time before it, the period, the time after it
                var bar = new Grid { IsHitTestVisible = false };
                // The three star widths are start, end - start and 86400 - end. For 06:00 to 09:00
                // that is 21600 : 10800 : 54000, so the middle rectangle covers hours 6 to 8.
                bar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(start, GridUnitType.Star) });
                bar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(end - start, GridUnitType.Star) });
                bar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(TimeSpan.FromDays(1).TotalSeconds - end, GridUnitType.Star) });
                var recorded = new Rectangle { Fill = Brushes.SteelBlue, Height = 8, VerticalAlignment = VerticalAlignment.Bottom };
                Grid.SetColumn(recorded, 1);
                bar.Children.Add(recorded);
                // Spanning all 24 hour columns gives the bar the full band width, so its
                // proportions match the tick columns.
                Grid.SetColumnSpan(bar, 24);
                _recordingGrid.Children.Add(bar);
                _recordingBars.Add(bar);
            }
        }
    }
}
