using System;

namespace Lorvolin.Bus.Asx.FW.DateLib
{
    /// <summary>
    /// A moment as the recorders and cameras give it: the time in GMT with the time zone (minutes east of
    /// GMT) and summer time of the place it was recorded, from which the local time there follows.
    /// </summary>
    [Serializable]
    public class AsDateTime
    {
        /// <summary>Minutes summer time puts the clock forward.</summary>
        public const int SUMMER_TIME_MINUTES = 60;

        /// <summary>A moment of this PC's clock.</summary>
        /// <param name="localTime">the time on this PC</param>
        public AsDateTime(DateTime localTime)
        {
            DateTime local = DateTime.SpecifyKind(localTime, DateTimeKind.Local);
            Summertime = TimeZoneInfo.Local.IsDaylightSavingTime(local);
            TimeZone = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
            Gmt = DateTime.SpecifyKind(local.ToUniversalTime(), DateTimeKind.Unspecified);
        }

        /// <summary>A moment recorded at a place.</summary>
        /// <param name="gmt">the time in GMT</param>
        /// <param name="timeZone">the place's offset from GMT without summer time, in minutes</param>
        /// <param name="summertime">whether summer time was in force there</param>
        public AsDateTime(DateTime gmt, int timeZone, bool summertime)
        {
            Gmt = DateTime.SpecifyKind(gmt, DateTimeKind.Unspecified);
            TimeZone = timeZone;
            Summertime = summertime;
        }

        /// <summary>The time in GMT.</summary>
        public DateTime Gmt { get; }

        /// <summary>Offset of the place from GMT without summer time, in minutes.</summary>
        public int TimeZone { get; }

        /// <summary>Whether summer time was in force at the place.</summary>
        public bool Summertime { get; }

        /// <summary>The time on the clocks of the place.</summary>
        public DateTime LocalTime
        {
            get { return Gmt.AddMinutes(TimeZone + (Summertime ? SUMMER_TIME_MINUTES : 0)); }
        }

        /// <summary>Now, on this PC's clock.</summary>
        public static AsDateTime FromNow()
        {
            return new AsDateTime(DateTime.Now);
        }

        public override string ToString()
        {
            return LocalTime.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
