using System;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// An alarm of a camera (sensor, motion detection, external input).
    /// </summary>
    public class AlarmEventArgs : EventArgs
    {
        public AlarmEventArgs(int equipmentId, int cameraId, string title, string message, DateTime occurTime, int alarmType = 0)
        {
            AlarmType = alarmType;
            EquipmentId = equipmentId;
            CameraId = cameraId;
            Title = title;
            Message = message;
            OccurTime = occurTime;
        }

        public int EquipmentId { get; }

        public int CameraId { get; }

        public string Title { get; }

        public string Message { get; }

        public DateTime OccurTime { get; }

        /// <summary>Kind of the alarm (the ID of AlarmLinkage.xml).</summary>
        public int AlarmType { get; }
    }
}
