using System;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A recording schedule as the database and the recorder keep it.</summary>
    [Serializable]
    public class ScheduleDataModel
    {
        /// <summary>RecDays of a schedule recording on every day.</summary>
        public const int ALL_DAYS = 0x7F;

        /// <summary>Recorder the schedule belongs to.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Start hour of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1StartHour { get; set; } = -1;

        /// <summary>Start minute of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1StartMinute { get; set; } = -1;

        /// <summary>End hour of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1EndHour { get; set; } = -1;

        /// <summary>End minute of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1EndMinute { get; set; } = -1;

        /// <summary>Start hour of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2StartHour { get; set; } = -1;

        /// <summary>Start minute of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2StartMinute { get; set; } = -1;

        /// <summary>End hour of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2EndHour { get; set; } = -1;

        /// <summary>End minute of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2EndMinute { get; set; } = -1;

        /// <summary>Start hour of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3StartHour { get; set; } = -1;

        /// <summary>Start minute of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3StartMinute { get; set; } = -1;

        /// <summary>End hour of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3EndHour { get; set; } = -1;

        /// <summary>End minute of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3EndMinute { get; set; } = -1;

        /// <summary>Start hour of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1StartHour { get; set; } = -1;

        /// <summary>Start minute of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1StartMinute { get; set; } = -1;

        /// <summary>End hour of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1EndHour { get; set; } = -1;

        /// <summary>End minute of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1EndMinute { get; set; } = -1;

        /// <summary>Start hour of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2StartHour { get; set; } = -1;

        /// <summary>Start minute of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2StartMinute { get; set; } = -1;

        /// <summary>End hour of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2EndHour { get; set; } = -1;

        /// <summary>End minute of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2EndMinute { get; set; } = -1;

        /// <summary>Start hour of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3StartHour { get; set; } = -1;

        /// <summary>Start minute of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3StartMinute { get; set; } = -1;

        /// <summary>End hour of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3EndHour { get; set; } = -1;

        /// <summary>End minute of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3EndMinute { get; set; } = -1;

        /// <summary>Whether the schedule has been entered.</summary>
        public bool IsScheInput { get; set; }

        /// <summary>Pre-event recording time.</summary>
        public int PreRecordingTime { get; set; }

        /// <summary>Event recording time.</summary>
        public int EventRecordingTime { get; set; }

        /// <summary>Recording on (1) or off (0); on the NX series, bits 0-5 for schedule ranges 1-6 and 6-11 for event ranges 1-6.</summary>
        public int RecOnOff { get; set; }

        /// <summary>Days of the week recorded on: bit 0 Sunday to bit 6 Saturday.</summary>
        public int RecDays { get; set; } = ALL_DAYS;

        /// <summary>Whether the recorder is of the NX series.</summary>
        public bool IsNXSeries { get; set; }

        /// <summary>The schedule in the form the device editor edits.</summary>
        public ScheduleViewModel GetScheduleViewModel()
        {
            ScheduleViewModel view = new ScheduleViewModel();
            view.ScheduleRecordRange1StartHour = this.ScheduleRecordRange1StartHour;
            view.ScheduleRecordRange1StartMinute = this.ScheduleRecordRange1StartMinute;
            view.ScheduleRecordRange1EndHour = this.ScheduleRecordRange1EndHour;
            view.ScheduleRecordRange1EndMinute = this.ScheduleRecordRange1EndMinute;
            view.ScheduleRecordRange2StartHour = this.ScheduleRecordRange2StartHour;
            view.ScheduleRecordRange2StartMinute = this.ScheduleRecordRange2StartMinute;
            view.ScheduleRecordRange2EndHour = this.ScheduleRecordRange2EndHour;
            view.ScheduleRecordRange2EndMinute = this.ScheduleRecordRange2EndMinute;
            view.ScheduleRecordRange3StartHour = this.ScheduleRecordRange3StartHour;
            view.ScheduleRecordRange3StartMinute = this.ScheduleRecordRange3StartMinute;
            view.ScheduleRecordRange3EndHour = this.ScheduleRecordRange3EndHour;
            view.ScheduleRecordRange3EndMinute = this.ScheduleRecordRange3EndMinute;
            view.EventRecordRange1StartHour = this.EventRecordRange1StartHour;
            view.EventRecordRange1StartMinute = this.EventRecordRange1StartMinute;
            view.EventRecordRange1EndHour = this.EventRecordRange1EndHour;
            view.EventRecordRange1EndMinute = this.EventRecordRange1EndMinute;
            view.EventRecordRange2StartHour = this.EventRecordRange2StartHour;
            view.EventRecordRange2StartMinute = this.EventRecordRange2StartMinute;
            view.EventRecordRange2EndHour = this.EventRecordRange2EndHour;
            view.EventRecordRange2EndMinute = this.EventRecordRange2EndMinute;
            view.EventRecordRange3StartHour = this.EventRecordRange3StartHour;
            view.EventRecordRange3StartMinute = this.EventRecordRange3StartMinute;
            view.EventRecordRange3EndHour = this.EventRecordRange3EndHour;
            view.EventRecordRange3EndMinute = this.EventRecordRange3EndMinute;
            view.IsScheInput = this.IsScheInput;
            view.PreRecordingTime = this.PreRecordingTime;
            view.EventRecordingTime = this.EventRecordingTime;
            view.RecOnOff = this.RecOnOff;
            view.RecDays = this.RecDays;
            view.IsNXSeries = this.IsNXSeries;
            return view;
        }
    }
}
