/*
 * Check grades a SearchCondition before any recorder is asked: the start after the end or outside
 * the allowed years gives BadTimeRange, no event kind gives NoEvent when its argument is true, and
 * no target gives NoTarget. MatchesStream and MatchesText filter the answers, and a default
 * condition passes everything.
 */
using System;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts;
using Xunit;

namespace ASM300AP.Tests.Search
{
    /// <summary>The checks the search parts make before asking the recorders, and the filters of the answers.</summary>
    public class SearchConditionTests
    {
        /// <summary>
        /// Builds a condition with every part Check looks at: a time range, one event kind and one
        /// target with a channel.
        /// </summary>
        private static SearchCondition Condition(DateTime start, DateTime end)
        {
            var condition = new SearchCondition { StartTime = start, EndTime = end };
            condition.EventKinds.Add("VMD");
            condition.Targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 1, CameraId = 11, ChannelId = 1 });
            return condition;
        }

        [Fact]
        public void ACompleteConditionCanBeSearched()
        {
            var day = new DateTime(2024, 5, 1);
            Assert.Equal(SearchCondition.CheckResult.Ok, Condition(day, day.AddHours(1)).Check(true));
            // An equal start and end is still Ok.
            Assert.Equal(SearchCondition.CheckResult.Ok, Condition(day, day).Check(true));
        }

        [Fact]
        public void AStartAfterTheEndOrOutsideTheRecorderYearsIsABadTimeRange()
        {
            var day = new DateTime(2024, 5, 1);
            // A start one minute after the end is refused.
            Assert.Equal(SearchCondition.CheckResult.BadTimeRange, Condition(day.AddMinutes(1), day).Check(true));
            Assert.Equal(SearchCondition.CheckResult.BadTimeRange, Condition(new DateTime(2004, 12, 31), day).Check(true));
            // A start on the last day of 2004 and an end on the first day of 2035 both fall
            // outside the allowed years.
            Assert.Equal(SearchCondition.CheckResult.BadTimeRange, Condition(day, new DateTime(2035, 1, 1)).Check(true));
        }

        [Fact]
        public void NoEventKindOrNoCameraIsRefusedWhereTheSearchNeedsThem()
        {
            var day = new DateTime(2024, 5, 1);
            SearchCondition noEvent = Condition(day, day.AddHours(1));
            noEvent.EventKinds.Clear();
            SearchCondition noCamera = Condition(day, day.AddHours(1));
            noCamera.Targets.Clear();

            Assert.Equal(SearchCondition.CheckResult.NoEvent, noEvent.Check(true));
            // With false, Check does not require an event kind, but it still requires a target.
            Assert.Equal(SearchCondition.CheckResult.Ok, noEvent.Check(false));
            Assert.Equal(SearchCondition.CheckResult.NoTarget, noCamera.Check(false));
        }

        [Fact]
        public void StreamAndTextFiltersKeepOnlyTheChosenEvents()
        {
            var condition = new SearchCondition { StreamIndex = 2, Text = "door" };

            Assert.True(condition.MatchesStream(2));
            Assert.False(condition.MatchesStream(1));
            // The text filter matches part of the text and ignores case: "door" matches "Back DOOR
            // opened".
            Assert.True(condition.MatchesText("Back DOOR opened"));
            // Once a text filter is set, a null text does not match.
            Assert.False(condition.MatchesText(null));
            // A default condition has no filters, so null text and any stream pass.
            Assert.True(new SearchCondition().MatchesText(null));
            Assert.True(new SearchCondition().MatchesStream(1));
        }
    }
}
