namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// One line of a camera's SD memory card log: an alarm and the recording it started.
    /// </summary>
    public class LogListInfo
    {
        /// <summary>Time of the alarm as shown (yyyy/MM/dd HH:mm:ss).</summary>
        public string AlarmDate { get; set; }

        /// <summary>Kind of the alarm as the camera's CGI names it.</summary>
        public string SendCGIAlarmType { get; set; }

        /// <summary>Start of the recording (yyyyMMddHHmmss).</summary>
        public string RecStartDate { get; set; }

        /// <summary>End of the recording (yyyyMMddHHmmss).</summary>
        public string RecEndDate { get; set; }

        /// <summary>SD slot of the recording.</summary>
        public int sdDevice { get; set; }
    }
}
