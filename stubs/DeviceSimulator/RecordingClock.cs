// Stand-in for the recording of a recorder or of a camera's SD memory card: from the moment the device is
// switched on it records every channel without a break, in segments of a fixed length.
using System;
using System.Collections.Generic;

namespace DeviceSimulator
{
    /// <summary>The recorded segments of a device.</summary>
    public class RecordingClock
    {
        public RecordingClock(Func<DateTime> started, int segmentMinutes)
        {
            Started = started;
            SegmentMinutes = segmentMinutes;
        }

        /// <summary>When recording began (UTC).</summary>
        public Func<DateTime> Started { get; private set; }

        /// <summary>Length of a segment.</summary>
        public int SegmentMinutes { get; private set; }

        /// <summary>The segments (UTC start and end) recorded so far that overlap a period.</summary>
        public List<Tuple<DateTime, DateTime>> Segments(DateTime from, DateTime to)
        {
            var segments = new List<Tuple<DateTime, DateTime>>();
            DateTime now = DateTime.UtcNow;
            DateTime start = Started();
            for (DateTime s = start; s < now && s <= to; s = s.AddMinutes(SegmentMinutes))
            {
                DateTime e = s.AddMinutes(SegmentMinutes);
                if (e > now)
                {
                    e = now;
                }
                if (e > from)
                {
                    segments.Add(Tuple.Create(TrimSeconds(s), TrimSeconds(e)));
                }
            }
            return segments;
        }

        /// <summary>Whether a segment was recorded.</summary>
        public bool Recorded(DateTime from, DateTime to)
        {
            return from >= TrimSeconds(Started()) && to <= DateTime.UtcNow && from < to;
        }

        private static DateTime TrimSeconds(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, DateTimeKind.Utc);
        }
    }
}
