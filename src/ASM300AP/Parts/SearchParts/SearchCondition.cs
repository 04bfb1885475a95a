using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Condition of a REC event, VMD or thumbnail search.
    /// </summary>
    [Serializable]
    public class SearchCondition
    {
        /// <summary>
        /// What is wrong with a condition.
        /// </summary>
        public enum CheckResult
        {
            /// <summary>The condition can be searched.</summary>
            Ok,
            /// <summary>No camera is chosen.</summary>
            NoTarget,
            /// <summary>No event kind is chosen.</summary>
            NoEvent,
            /// <summary>The start is after the end, or outside the dates the recorders keep.</summary>
            BadTimeRange,
        }

        /// <summary>Earliest time a recorder keeps.</summary>
        public static readonly DateTime MIN_DATE = new DateTime(2005, 1, 1, 0, 0, 0);

        /// <summary>Latest time a recorder keeps.</summary>
        public static readonly DateTime MAX_DATE = new DateTime(2034, 12, 31, 23, 59, 59);

        /// <summary>Start of the time range (local time).</summary>
        public DateTime StartTime { get; set; }

        /// <summary>End of the time range (local time).</summary>
        public DateTime EndTime { get; set; }

        /// <summary>Event kinds searched (REC event search).</summary>
        public List<string> EventKinds { get; set; } = new List<string>();

        /// <summary>Text the events must hold (empty: any).</summary>
        public string Text { get; set; } = string.Empty;

        /// <summary>Index of the stream choice (0: all streams, 1: stream 1, 2: stream 2).</summary>
        public int StreamIndex { get; set; }

        /// <summary>Cameras searched.</summary>
        public SearchTargetEquipmentInfoCollection Targets { get; set; } = new SearchTargetEquipmentInfoCollection();

        /// <summary>VMD sensitivity level of the four areas (VMD search, index of the level: 0 for Level 1 to 3 for Level 4).</summary>
        public int[] Sensitivity { get; set; } = new int[4];

        /// <summary>Which of the four VMD areas are searched.</summary>
        public bool[] VmdAreas { get; set; } = { true, true, true, true };

        /// <summary>Index of the VMD mask interval (0: 15 minutes to 8: 48 hours).</summary>
        public int MaskInterval { get; set; }

        /// <summary>
        /// Checks the condition as the search parts do before searching.
        /// </summary>
        /// <param name="needEvent">True when at least one event kind must be chosen.</param>
        public CheckResult Check(bool needEvent)
        {
            if (StartTime > EndTime || StartTime < MIN_DATE || EndTime > MAX_DATE)
            {
                return CheckResult.BadTimeRange;
            }
            if (needEvent && (EventKinds == null || EventKinds.Count == 0))
            {
                return CheckResult.NoEvent;
            }
            if (Targets == null || Targets.Count == 0)
            {
                return CheckResult.NoTarget;
            }
            return CheckResult.Ok;
        }

        /// <summary>
        /// True when an event with this stream number is wanted.
        /// </summary>
        public bool MatchesStream(int stream)
        {
            return StreamIndex == 0 || StreamIndex == stream;
        }

        /// <summary>
        /// True when an event with this text is wanted.
        /// </summary>
        public bool MatchesText(string text)
        {
            return string.IsNullOrEmpty(Text) || (text ?? string.Empty).IndexOf(Text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
