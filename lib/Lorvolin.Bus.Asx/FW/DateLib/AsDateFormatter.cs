using System.Globalization;

namespace Lorvolin.Bus.Asx.FW.DateLib
{
    /// <summary>Writes moments in the date order and clock the user chose.</summary>
    public class AsDateFormatter
    {
        /// <summary>Time notation: 24-hour clock.</summary>
        public const int TIME_NOTATION_24H = 0;

        /// <summary>Time notation: 12-hour clock with AM / PM.</summary>
        public const int TIME_NOTATION_12H = 1;

        private readonly AsDateFormat _dateFormat;
        private readonly int _timeNotation;

        /// <param name="dateFormat">order of year, month and day</param>
        /// <param name="timeNotation">0: 24-hour clock, 1: 12-hour clock</param>
        public AsDateFormatter(AsDateFormat dateFormat, int timeNotation)
        {
            _dateFormat = dateFormat;
            _timeNotation = timeNotation;
        }

        /// <summary>The local time of the moment, e.g. "2024/01/31 13:05:09" or "31/01/2024 PM 01:05:09".</summary>
        /// <param name="dateSeparator">between year, month and day (the hyphen format always uses "-")</param>
        /// <param name="timeSeparator">between hours, minutes and seconds</param>
        public string FormatDateTime(AsDateTime time, string dateSeparator, string timeSeparator)
        {
            return FormatDate(time, dateSeparator) + " " + FormatTime(time, timeSeparator);
        }

        /// <summary>The local date of the moment.</summary>
        private string FormatDate(AsDateTime time, string dateSeparator)
        {
            var local = time.LocalTime;
            string y = local.Year.ToString("0000", CultureInfo.InvariantCulture);
            string m = local.Month.ToString("00", CultureInfo.InvariantCulture);
            string d = local.Day.ToString("00", CultureInfo.InvariantCulture);
            switch (_dateFormat)
            {
                case AsDateFormat.DateMonthYear:
                    return d + dateSeparator + m + dateSeparator + y;
                case AsDateFormat.MonthDateYear:
                    return m + dateSeparator + d + dateSeparator + y;
                case AsDateFormat.DateMonthYearHyphen:
                    return d + "-" + m + "-" + y;
                default:
                    return y + dateSeparator + m + dateSeparator + d;
            }
        }

        /// <summary>The local time of day of the moment.</summary>
        internal string FormatTime(AsDateTime time, string timeSeparator)
        {
            var local = time.LocalTime;
            string rest = local.Minute.ToString("00", CultureInfo.InvariantCulture) + timeSeparator + local.Second.ToString("00", CultureInfo.InvariantCulture);
            if (_timeNotation == TIME_NOTATION_12H)
            {
                int hour = local.Hour % 12 == 0 ? 12 : local.Hour % 12;
                return (local.Hour < 12 ? "AM " : "PM ") + hour.ToString("00", CultureInfo.InvariantCulture) + timeSeparator + rest;
            }
            return local.Hour.ToString("00", CultureInfo.InvariantCulture) + timeSeparator + rest;
        }
    }
}
