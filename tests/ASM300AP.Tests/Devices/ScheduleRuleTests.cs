/*
 * Checks the schedule rules of DeviceSettingAssistant.CheckSchedule, which returns false for a bad
 * schedule and sets an error flag (IsSch1Error to IsSch3Error, IsEve1Error to IsEve3Error) on each
 * offending range. A schedule has three recording ranges and three event ranges, each with start
 * and end hours and minutes, and -1 marks an unset value. Unset builds a schedule with every value
 * at -1, and Schedule and Event fill one numbered range in it. The last test builds its schedule
 * through RecorderBinFileComponent.GetSchedule with an NX model code, the path the setup takes for
 * NX recorders, whose rules also refuse schedules that overlap events.
 */
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>The recording schedule check of the recording setup (DeviceSettingAssistant.CheckSchedule).</summary>
    public class ScheduleRuleTests
    {
        /// <summary>A schedule with every range unset (-1).</summary>
        private static ScheduleViewModel Unset()
        {
            // Every range is set to -1 explicitly, so a test sees only the ranges it sets.
            var s = new ScheduleViewModel();
            Schedule(s, 1, -1, -1, -1, -1);
            Schedule(s, 2, -1, -1, -1, -1);
            Schedule(s, 3, -1, -1, -1, -1);
            Event(s, 1, -1, -1, -1, -1);
            Event(s, 2, -1, -1, -1, -1);
            Event(s, 3, -1, -1, -1, -1);
            return s;
        }

        private static void Schedule(ScheduleViewModel s, int n, int sh, int sm, int eh, int em)
        {
            // Any n other than 1 or 2 falls through to range 3.
            switch (n)
            {
                case 1: s.ScheduleRecordRange1StartHour = sh; s.ScheduleRecordRange1StartMinute = sm; s.ScheduleRecordRange1EndHour = eh; s.ScheduleRecordRange1EndMinute = em; break;
                case 2: s.ScheduleRecordRange2StartHour = sh; s.ScheduleRecordRange2StartMinute = sm; s.ScheduleRecordRange2EndHour = eh; s.ScheduleRecordRange2EndMinute = em; break;
                default: s.ScheduleRecordRange3StartHour = sh; s.ScheduleRecordRange3StartMinute = sm; s.ScheduleRecordRange3EndHour = eh; s.ScheduleRecordRange3EndMinute = em; break;
            }
        }

        private static void Event(ScheduleViewModel s, int n, int sh, int sm, int eh, int em)
        {
            switch (n)
            {
                case 1: s.EventRecordRange1StartHour = sh; s.EventRecordRange1StartMinute = sm; s.EventRecordRange1EndHour = eh; s.EventRecordRange1EndMinute = em; break;
                case 2: s.EventRecordRange2StartHour = sh; s.EventRecordRange2StartMinute = sm; s.EventRecordRange2EndHour = eh; s.EventRecordRange2EndMinute = em; break;
                default: s.EventRecordRange3StartHour = sh; s.EventRecordRange3StartMinute = sm; s.EventRecordRange3EndHour = eh; s.EventRecordRange3EndMinute = em; break;
            }
        }

        [Fact]
        public void SeparateRangesUpToMidnightPass()
        {
            ScheduleViewModel s = Unset();
            Schedule(s, 1, 8, 0, 12, 0);
            // 24:00 is accepted as the end of a range; range 1 ends at 12:00 and range 2 starts at
            // 13:30, so they do not touch.
            Schedule(s, 2, 13, 30, 24, 0);
            // An event range over the whole day may coexist with the schedule ranges here.
            Event(s, 1, 0, 0, 23, 59);

            Assert.True(DeviceSettingAssistant.CheckSchedule(s));
            Assert.False(s.IsSch1Error || s.IsSch2Error || s.IsEve1Error);
        }

        /// <summary>
        /// Cases: the end minute unset while the rest is set; start equal to end (8:00–8:00); end
        /// before start (12:00–8:00); and an end past 24:00 (24:01).
        /// </summary>
        [Theory]
        [InlineData(8, 0, 8, -1)]
        [InlineData(8, 0, 8, 0)]
        [InlineData(12, 0, 8, 0)]
        [InlineData(23, 0, 24, 1)]
        public void AHalfSetEmptyReversedOrLateRangeIsRefusedAndMarked(int sh, int sm, int eh, int em)
        {
            ScheduleViewModel s = Unset();
            Schedule(s, 2, sh, sm, eh, em);

            Assert.False(DeviceSettingAssistant.CheckSchedule(s));
            // Only the faulty range 2 is marked; range 1, all unset, stays clear.
            Assert.True(s.IsSch2Error);
            Assert.False(s.IsSch1Error);
        }

        [Fact]
        public void OverlappingSchedulesAreBothMarked()
        {
            ScheduleViewModel s = Unset();
            Schedule(s, 1, 8, 0, 12, 0);
            // Ranges 1 and 3 share 11:00–12:00, so both are refused, not only the later one.
            Schedule(s, 3, 11, 0, 14, 0);

            Assert.False(DeviceSettingAssistant.CheckSchedule(s));
            Assert.True(s.IsSch1Error);
            Assert.True(s.IsSch3Error);
        }

        [Fact]
        public void AScheduleMayOverlapAnEventRangeExceptOnTheNxSeries()
        {
            ScheduleViewModel s = Unset();
            Schedule(s, 1, 8, 0, 12, 0);
            Event(s, 1, 10, 0, 18, 0);
            // A view model built directly is not marked as NX series, so the 10:00–12:00 overlap
            // with the event range passes.
            Assert.True(DeviceSettingAssistant.CheckSchedule(s));

            // an NX400's schedule as the recording setup reads it from the recorder's settings file
            ScheduleDataModel read = null;
            Dictionary<int, bool> channels = null;
            // GetSchedule parses the two ranges with the NX model code, so the view model below
            // carries that series' rules.
            new RecorderBinFileComponent().GetSchedule((int)DeviceEditorDefine.RecModelCode.NX484, ref read,
                RecProperties.Parse("SCH_REC1=08:00-12:00\nSCH_EVT1=10:00-18:00"), ref channels);
            ScheduleViewModel nx = read.GetScheduleViewModel();
            Assert.False(DeviceSettingAssistant.CheckSchedule(nx));
            Assert.True(nx.IsSch1Error);
            // Under the NX rules the schedule range and the event range it overlaps are both
            // marked.
            Assert.True(nx.IsEve1Error);
        }
    }
}
