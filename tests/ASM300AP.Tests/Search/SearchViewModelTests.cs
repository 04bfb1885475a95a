using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Xunit;

namespace ASM300AP.Tests.Search
{
    /// <summary>The rows of the search results, the thumbnails and the reporting check lists as their lists bind them.</summary>
    public class SearchViewModelTests
    {
        private static List<string> Watch(INotifyPropertyChanged model)
        {
            var changed = new List<string>();
            model.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            return changed;
        }

        [Fact]
        public void AResultRowKeepsWhatItWasMadeWithAndTellsTheShownColumnsChanging()
        {
            var time = new DateTime(2024, 5, 1, 10, 0, 0);
            var row = new SearchListViewItemViewModel(time, time.AddHours(-9), "2024/05/01 10:00:00", 540, true, "Rec", "Cam", "SITE", 1, 11, 3, "door", "Stream 1");

            Assert.Equal(time, row.DateTime);
            Assert.Equal(time.AddHours(-9), row.Gmt);
            Assert.Equal(540, row.TimeZone);
            Assert.True(row.SummerTime);
            Assert.Equal("Rec", row.RecorderName);
            Assert.Equal("Cam", row.CameraName);
            Assert.Equal("SITE", row.EventName);
            Assert.Equal(1, row.EquipmentID);
            Assert.Equal(11, row.CameraID);
            Assert.Equal(3, row.ChannelId);
            Assert.Equal("door", row.Text);
            Assert.Equal("Stream 1", row.Stream);

            List<string> changed = Watch(row);
            row.CameraName = "Gate";
            row.EventName = "VMD";
            row.Text = string.Empty;
            Assert.Equal(new[] { "CameraName", "EventName", "Text" }, changed);
        }

        [Fact]
        public void AResultRowWithoutTextOrStreamShowsThemEmpty()
        {
            var row = new SearchListViewItemViewModel(DateTime.MinValue, DateTime.MinValue, "-", 0, false, "Rec", "Cam", "VMD", 1, 11, 1);

            Assert.Equal(string.Empty, row.Text);
            Assert.Equal(string.Empty, row.Stream);
        }

        [Fact]
        public void ThumbnailsAndReportingChoicesTellTheirCheckChanging()
        {
            var thumbnail = new ThumbnailListPartViewModel();
            List<string> thumbnailChanges = Watch(thumbnail);
            thumbnail.IsChecked = true;
            Assert.True(thumbnail.IsChecked);
            Assert.Equal(new[] { "IsChecked" }, thumbnailChanges);

            var choice = new ReportingCheckListViewModel("Shoplifting", false);
            List<string> choiceChanges = Watch(choice);
            Assert.Equal("Shoplifting", choice.Content);
            Assert.False(choice.IsChecked);
            choice.IsChecked = true;
            choice.Content = "Fraud";
            Assert.Equal(new[] { "IsChecked", "Content" }, choiceChanges);
        }
    }
}
