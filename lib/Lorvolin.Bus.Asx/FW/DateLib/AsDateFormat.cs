namespace Lorvolin.Bus.Asx.FW.DateLib
{
    /// <summary>Order in which dates are shown.</summary>
    public enum AsDateFormat
    {
        /// <summary>2024/01/31</summary>
        YearMonthDate = 0,

        /// <summary>31/01/2024</summary>
        DateMonthYear = 1,

        /// <summary>01/31/2024</summary>
        MonthDateYear = 2,

        /// <summary>31-01-2024</summary>
        DateMonthYearHyphen = 3,
    }
}
