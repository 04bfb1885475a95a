/*
 * Checks AsDateTime's local time and AsDateFormatter's date order, separators and 12-hour clock.
 */
using System;
using Lorvolin.Bus.Asx.FW.DateLib;
using Xunit;

namespace ASM300AP.Tests.Framework
{
    /// <summary>Moments of the recorders: GMT, time zone and summer time, and how they are written.</summary>
    public class DateLibTests
    {
        [Fact]
        public void LocalTimeAddsTimeZoneAndSummerTime()
        {
            // The last half hour of March, so any offset pushes the local time into April.
            var gmt = new DateTime(2024, 3, 31, 23, 30, 0);

            // 23:30 plus 540 minutes is 08:30 on 1 April; 23:30 plus 60 minutes plus the summer
            // hour is 01:30.
            Assert.Equal(new DateTime(2024, 4, 1, 8, 30, 0), new AsDateTime(gmt, 9 * 60, false).LocalTime);
            Assert.Equal(new DateTime(2024, 4, 1, 1, 30, 0), new AsDateTime(gmt, 60, true).LocalTime);
        }

        [Fact]
        public void DatesAreWrittenInTheChosenOrder()
        {
            var time = new AsDateTime(new DateTime(2024, 1, 31, 4, 5, 9), 0, false);

            Assert.Equal("2024/01/31 04:05:09", new AsDateFormatter(AsDateFormat.YearMonthDate, 0).FormatDateTime(time, "/", ":"));
            Assert.Equal("31/01/2024 04:05:09", new AsDateFormatter(AsDateFormat.DateMonthYear, 0).FormatDateTime(time, "/", ":"));
            Assert.Equal("01.31.2024 04:05:09", new AsDateFormatter(AsDateFormat.MonthDateYear, 0).FormatDateTime(time, ".", ":"));
            // The hyphen order writes "-" even though "/" is passed as the date separator.
            Assert.Equal("31-01-2024 04:05:09", new AsDateFormatter(AsDateFormat.DateMonthYearHyphen, 0).FormatDateTime(time, "/", ":"));
        }

        [Fact]
        public void TwelveHourClockMarksMorningAndAfternoon()
        {
            var formatter = new AsDateFormatter(AsDateFormat.YearMonthDate, AsDateFormatter.TIME_NOTATION_12H);

            // The AM/PM mark comes before the time; midnight shows as 12 AM and 12:30 as 12:30 PM,
            // so hour 0 and hour 12 both print as 12.
            Assert.Equal("AM 12:00:00", formatter.FormatTime(new AsDateTime(new DateTime(2024, 1, 1, 0, 0, 0), 0, false), ":"));
            Assert.Equal("PM 12:30:00", formatter.FormatTime(new AsDateTime(new DateTime(2024, 1, 1, 12, 30, 0), 0, false), ":"));
            Assert.Equal("PM 11:59:59", formatter.FormatTime(new AsDateTime(new DateTime(2024, 1, 1, 23, 59, 59), 0, false), ":"));
        }
    }
}
