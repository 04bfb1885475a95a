/*
 * Runs SearchManager against the recorder of the DeviceSite fixture, after first posting events to
 * it through its event_input CGI. Condition builds a time window on the recorder's clock that
 * covers the events just posted, and Target builds targets on the site recorder. The event test
 * checks the row fields and text filtering, and the VMD test checks the default settings and an
 * area selection. The failure test temporarily adds recorders to EquipmentManager and restores the
 * site list in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASM300AP.Tests.Equipment;
using DeviceSimulator;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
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
        /// <summary>
        /// Supplied by xUnit from the DeviceSite collection fixture and shared with the other tests
        /// of the collection.
        /// </summary>
        private readonly DeviceSite _site;

        public SearchManagerTests(DeviceSite site)
        {
            _site = site;
        }

        /// <summary>
        /// Camera ids are 100 plus the channel, so channel 3 gives the 103 asserted in the event
        /// test.
        /// </summary>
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
            // The window runs from one hour before to one minute after the recorder's time, so
            // events posted just before the search fall inside it.
            var condition = new SearchCondition { StartTime = recorderNow.AddHours(-1), EndTime = recorderNow.AddMinutes(1) };
            foreach (int channel in channels)
            {
                condition.Targets.AddTarget(Target(channel));
            }
            return condition;
        }

        private void Input(string query)
        {
            // Connects to the fixture's recorder with its own password and Digest authentication.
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
            // The filter is written in lower case and still matches both posted texts.
            condition.Text = "loading bay s2";

            using (var manager = new SearchManager())
            {
                SearchResultCollection results = manager.SearchEvents(condition);

                Assert.Empty(manager.FailedEquipments);
                // Both events of channel 3 match, because the filter text is part of each.
                Assert.Equal(2, results.Count);
                Assert.False(results.IsEmpty);
                // Picks the row by its exact text instead of by position.
                SearchListViewItemViewModel row = results.First(r => r.Text == "Loading bay S2");
                Assert.Equal("Recorder", row.RecorderName);
                Assert.Equal("Camera 3", row.CameraName);
                Assert.Equal(103, row.CameraID);
                Assert.Equal(3, row.ChannelId);
                Assert.Equal("SITE", row.EventName);
                // The row carries the 540-minute offset (nine hours) of the recorder.
                Assert.Equal(540, row.TimeZone);
                // DateTimeStr is the row's DateTime formatted as yyyy/MM/dd HH:mm:ss.
                Assert.Equal(row.DateTime.ToString("yyyy/MM/dd HH:mm:ss"), row.DateTimeStr);
            }
        }

        [Fact]
        public void VmdSearchWithTheScreenDefaultsFindsTheDetectionsOfTheAreasSearched()
        {
            // two strong detections a moment apart in area 3 (level 10)
            Input("kind=VMD&ch=2&area=3");
            // Same channel and area as the input just above.
            Input("kind=VMD&ch=2&area=3");
            SearchCondition condition = Condition(2);

            using (var manager = new SearchManager())
            {
                // Level 1 in every area, 15 minutes' mask, no area drawn (the whole image): the second falls in the mask
                Assert.Single(manager.SearchVmd(condition));

                // Only the first of four areas is selected, and the detections in area 3 are no
                // longer found.
                condition.VmdAreas = new[] { true, false, false, false };
                Assert.True(manager.SearchVmd(condition).IsEmpty);
            }
        }

        [Fact]
        public void RecordersThatCannotBeAskedAreReportedAndTheOthersStillSearched()
        {
            // A second recorder, registered once with its account and once with a wrong password (it refuses: 401).
            List<EquipmentModel> site = EquipmentManager.Instance.GetEquipments().ToList();
            // The site list is read first so the finally block can restore it.
            using (var second = new RecorderDevice("WJ-NX400", 0, 2))
            {
                second.Start();
                // Load replaces the equipment list; ids 5 and 6 point at the same second recorder,
                // 6 with a wrong password.
                EquipmentManager.Instance.Load(site.Concat(new[] { Recorder(5, second, second.Password), Recorder(6, second, "wrong") }));
                try
                {
                    Input("kind=SITE&ch=4&text=Gate%20S2");
                    HttpConnection inputs = DeviceSite.Connect(second, second.Password, HttpConnection.AuthenticationType.Digest);
                    string answer;
                    // Posts on the second recorder's channel 1 a text that also contains "Gate
                    // S2".
                    inputs.Get("/cgi-bin/event_input?kind=SITE&ch=1&text=Gate%20S2%20north", out answer);
                    SearchCondition condition = Condition(4);
                    condition.EventKinds.Add("SITE");
                    condition.Text = "Gate S2";
                    condition.Targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 5, EquipmentName = "Second", CameraId = 501, CameraName = "North", ChannelId = 1 });
                    condition.Targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 6, EquipmentName = "Refusing", CameraId = 601, ChannelId = 1 });
                    // Id 99 is not in the loaded equipment list.
                    condition.Targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 99, EquipmentName = "Gone", CameraId = 990, ChannelId = 1 });

                    using (var manager = new SearchManager())
                    {
                        SearchResultCollection results = manager.SearchEvents(condition);

                        // Only id 6, which is refused, and id 99, which is unknown, fail; the site
                        // recorder and id 5 are still searched.
                        Assert.Equal(new[] { 6, 99 }, manager.FailedEquipments);
                        Assert.Equal(new[] { "Camera 4", "North" }, results.Select(r => r.CameraName).OrderBy(n => n));
                        // the search parts show these rows (SearchResultWindow) when a recorder could not be searched
                        Assert.Equal(new[] { "Recorder", "Second", "Refusing", "Gone" }, manager.RecorderResults.Select(r => r.Recorder));
                        // Each recorder that was searched reports a count of "1", and each
                        // recorder that failed reports an empty count.
                        Assert.Equal(new[] { "1", "1", string.Empty, string.Empty }, manager.RecorderResults.Select(r => r.Count));
                        // The two recorders that were searched share a status, and the two that
                        // failed share a status that differs from theirs.
                        Assert.Equal(manager.RecorderResults[0].Status, manager.RecorderResults[1].Status);
                        Assert.NotEqual(manager.RecorderResults[1].Status, manager.RecorderResults[2].Status);
                        Assert.Equal(manager.RecorderResults[2].Status, manager.RecorderResults[3].Status);
                    }
                }
                finally
                {
                    // Restoring in finally keeps the extra recorders out of later tests even when
                    // an assertion fails.
                    EquipmentManager.Instance.Load(site);
                }
            }
        }

        /// <summary>
        /// TimeZone 540 matches the site recorder's clock.
        /// </summary>
        private static EquipmentModel Recorder(int id, RecorderDevice device, string password)
        {
            return new EquipmentModel
            {
                EquipmentId = id, EquipmentType = 0, CatalogName = device.Model, IPAddress = "127.0.0.1", HttpPortNo = device.Port,
                EquipmentLoginId = device.User, EquipmentLoginPass = password, TimeZone = 540,
            };
        }
    }
}
