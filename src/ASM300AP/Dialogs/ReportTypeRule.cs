namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// A row of ReportType.csv: the alarm logs of a place that belong to an alarm type.
    /// A log matches when its equipment, camera, category, message and alarm kind are those of the row (0 or empty: any).
    /// </summary>
    public class ReportTypeRule
    {
        /// <summary>Alarm type (ReportIdAlarmType.csv).</summary>
        public int AlarmTypeId { get; set; }

        /// <summary>Name of the place shown as a search condition.</summary>
        public string PlaceName { get; set; }

        /// <summary>Equipment of the logs (0: any).</summary>
        public int EquipmentId { get; set; }

        /// <summary>Camera of the logs (0: any).</summary>
        public int CameraId { get; set; }

        /// <summary>Category of the logs (0: any).</summary>
        public int CategoryDiv { get; set; }

        /// <summary>Message id of the logs (empty: any).</summary>
        public string MessageId { get; set; }

        /// <summary>Alarm kind of the logs (0: any).</summary>
        public int AlarmType { get; set; }

        /// <summary>
        /// True when a log of these values belongs to the row's alarm type.
        /// </summary>
        public bool Matches(int equipmentId, int cameraId, int categoryDiv, string messageId, int alarmType)
        {
            return (EquipmentId == 0 || EquipmentId == equipmentId)
                && (CameraId == 0 || CameraId == cameraId)
                && (CategoryDiv == 0 || CategoryDiv == categoryDiv)
                && (string.IsNullOrEmpty(MessageId) || MessageId == messageId)
                && (AlarmType == 0 || AlarmType == alarmType);
        }
    }
}
