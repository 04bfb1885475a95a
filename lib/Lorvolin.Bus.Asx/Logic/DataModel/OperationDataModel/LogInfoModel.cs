using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>One entry of the alarm (event) log.</summary>
    [Serializable]
    public class LogInfoModel
    {
        /// <summary>Log entry number.</summary>
        public int LogSeq { get; set; }

        /// <summary>When the event happened (GMT).</summary>
        public DateTime OutbreakTime { get; set; }

        /// <summary>Time zone of the source.</summary>
        public int TimeZone { get; set; }

        /// <summary>Whether summer time was in force.</summary>
        public bool SummerTimeFlag { get; set; }

        /// <summary>Local time of the event used for searching.</summary>
        public DateTime SearchDateTime { get; set; }

        /// <summary>Day of week of the event.</summary>
        public int SearchDayOfWeek { get; set; }

        /// <summary>Kind of report.</summary>
        public int ReportId { get; set; }

        /// <summary>Source equipment.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Source camera.</summary>
        public int CameraId { get; set; }

        /// <summary>Category of the event.</summary>
        public int CategoryDiv { get; set; }

        /// <summary>Message of the event.</summary>
        public string MessageId { get; set; } = string.Empty;

        /// <summary>Alarm kind.</summary>
        public int AlarmType { get; set; }

        /// <summary>Camera name as shown.</summary>
        public string DispCameraName { get; set; } = string.Empty;

        /// <summary>Sex estimated by face matching.</summary>
        public int SexId { get; set; }

        /// <summary>Age estimated by face matching.</summary>
        public int AgeId { get; set; }

        /// <summary>Face group.</summary>
        public int GroupId { get; set; }

        /// <summary>Country.</summary>
        public int CountryId { get; set; }

        /// <summary>Result of the check.</summary>
        public int ResultId { get; set; }

        /// <summary>Note.</summary>
        public string Note { get; set; } = string.Empty;

        /// <summary>Whether a recording exists for the event.</summary>
        public bool RepFlag { get; set; }
    }
}
