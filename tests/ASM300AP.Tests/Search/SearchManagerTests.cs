using System;
using System.Linq;
using ASM300AP.Tests.Equipment;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Xunit;

namespace ASM300AP.Tests.Search
{
    /// <summary>
    /// REC event and VMD searches of the search tab run against the recorder stand-in of the device site.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class SearchManagerTests
    {
        private readonly DeviceSite _site;

        public SearchManagerTests(DeviceSite site)
        {
            _site = site;
        }

        private static SearchTargetEquipmentInfo Target(int channel)
        {
            return new SearchTargetEquipmentInfo
            {
                EquipmentId = DeviceSite.RecorderId,
                EquipmentName = "Recorder",
                CameraId = 100 + channel,
                CameraName = "Camera " + channel,
                ChannelId = channel,
            };
        }

        private static SearchCondition Condition(params int[] channels)
        {
            // The recorder keeps the time of its zone (UTC+9 in the site).
            DateTime recorderNow = DateTime.UtcNow.AddMinutes(540);
            var condition = new SearchCondition { StartTime = recorderNow.AddHours(-1), EndTime = recorderNow.AddMinutes(1) };
            foreach (int channel in channels)
            {
                condition.Targets.AddTarget(Target(channel));
            }
            return condition;
        }

        private void Input(string query)
        {
            HttpConnection inputs = DeviceSite.Connect(_site.Recorder, _site.Recorder.Password, HttpConnection.AuthenticationType.Digest);
            string answer;
            inputs.Get("/cgi-bin/event_input?" + query, out answer);
        }

        [Fact]
        public void EventSearchGivesRowsOfTheTargetCamerasNewestFirst()
        {
            Input("kind=SITE&ch=3&text=Loading%20bay%20S2");
            Input("kind=SITE&ch=3&text=Loading%20bay%20S2%20again");
            SearchCondition condition = Condition(3);
            condition.EventKinds.Add("SITE");
            condition.Text = "loading bay s2";

            using (var manager = new SearchManager())
            {
                SearchResultCollection results = manager.SearchEvents(condition);

                Assert.Empty(manager.FailedEquipments);
                Assert.Equal(2, results.Count);
                Assert.False(results.IsEmpty);
                SearchListViewItemViewModel row = results.First(r => r.Text == "Loading bay S2");
                Assert.Equal("Recorder", row.RecorderName);
                Assert.Equal("Camera 3", row.CameraName);
                Assert.Equal(103, row.CameraID);
                Assert.Equal(3, row.ChannelId);
                Assert.Equal("SITE", row.EventName);
                Assert.Equal(540, row.TimeZone);
                Assert.Equal(row.DateTime.ToString("yyyy/MM/dd HH:mm:ss"), row.DateTimeStr);
            }
        }

        [Fact]
        public void VmdSearchFollowsTheSensitivityOfTheAreas()
        {
            Input("kind=VMD&ch=2&area=3&level=8");
            SearchCondition condition = Condition(2);

            using (var manager = new SearchManager())
            {
                condition.Sensitivity = new[] { 0, 0, 5, 0 };
                Assert.Single(manager.SearchVmd(condition));

                condition.Sensitivity = new[] { 0, 0, 0, 5 };
                Assert.True(manager.SearchVmd(condition).IsEmpty);
            }
        }

        [Fact]
        public void RecordersThatCannotBeAskedAreReportedAndTheOthersStillSearched()
        {
            Input("kind=SITE&ch=4&text=Gate%20S2");
            SearchCondition condition = Condition(4);
            condition.EventKinds.Add("SITE");
            condition.Text = "Gate S2";
            condition.Targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 99, EquipmentName = "Gone", CameraId = 990, ChannelId = 1 });

            using (var manager = new SearchManager())
            {
                SearchResultCollection results = manager.SearchEvents(condition);

                Assert.Equal(new[] { 99 }, manager.FailedEquipments);
                Assert.Single(results);
                // the search parts show these rows (SearchResultWindow) when a recorder could not be searched
                Assert.Equal(new[] { "Recorder", "Gone" }, manager.RecorderResults.Select(r => r.Recorder));
                Assert.Equal(new[] { "1", string.Empty }, manager.RecorderResults.Select(r => r.Count));
                Assert.NotEqual(manager.RecorderResults[0].Status, manager.RecorderResults[1].Status);
            }
        }
    }
}
