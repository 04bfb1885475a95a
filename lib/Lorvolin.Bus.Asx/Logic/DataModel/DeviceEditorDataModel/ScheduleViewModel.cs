using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>The recording schedule of a recorder as the device editor edits it.</summary>
    public class ScheduleViewModel : INotifyPropertyChanged
    {
        private int _scheduleRecordRange1StartHour = -1;
        private int _scheduleRecordRange1StartMinute = -1;
        private int _scheduleRecordRange1EndHour = -1;
        private int _scheduleRecordRange1EndMinute = -1;
        private int _scheduleRecordRange2StartHour = -1;
        private int _scheduleRecordRange2StartMinute = -1;
        private int _scheduleRecordRange2EndHour = -1;
        private int _scheduleRecordRange2EndMinute = -1;
        private int _scheduleRecordRange3StartHour = -1;
        private int _scheduleRecordRange3StartMinute = -1;
        private int _scheduleRecordRange3EndHour = -1;
        private int _scheduleRecordRange3EndMinute = -1;
        private int _eventRecordRange1StartHour = -1;
        private int _eventRecordRange1StartMinute = -1;
        private int _eventRecordRange1EndHour = -1;
        private int _eventRecordRange1EndMinute = -1;
        private int _eventRecordRange2StartHour = -1;
        private int _eventRecordRange2StartMinute = -1;
        private int _eventRecordRange2EndHour = -1;
        private int _eventRecordRange2EndMinute = -1;
        private int _eventRecordRange3StartHour = -1;
        private int _eventRecordRange3StartMinute = -1;
        private int _eventRecordRange3EndHour = -1;
        private int _eventRecordRange3EndMinute = -1;
        private bool _isSch1Error;
        private bool _isSch2Error;
        private bool _isSch3Error;
        private bool _isEve1Error;
        private bool _isEve2Error;
        private bool _isEve3Error;
        private bool _isScheInput;
        private bool _isNXSeries;
        private int _preRecordingTime;
        private int _eventRecordingTime;
        private int _recOnOff;
        private int _recDays = ScheduleDataModel.ALL_DAYS;
        private DataTable _eventRecordingTimeList;
        private DataTable _preRecordingTimeList;
        private DataTable _recOnOffTable;

        /// <summary>Raised when a property changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Start hour of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1StartHour
        {
            get { return this._scheduleRecordRange1StartHour; }
            set { this.SetProperty(ref this._scheduleRecordRange1StartHour, value); }
        }

        /// <summary>Start minute of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1StartMinute
        {
            get { return this._scheduleRecordRange1StartMinute; }
            set { this.SetProperty(ref this._scheduleRecordRange1StartMinute, value); }
        }

        /// <summary>End hour of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1EndHour
        {
            get { return this._scheduleRecordRange1EndHour; }
            set { this.SetProperty(ref this._scheduleRecordRange1EndHour, value); }
        }

        /// <summary>End minute of schedule recording range 1 (-1 when not set).</summary>
        public int ScheduleRecordRange1EndMinute
        {
            get { return this._scheduleRecordRange1EndMinute; }
            set { this.SetProperty(ref this._scheduleRecordRange1EndMinute, value); }
        }

        /// <summary>Start hour of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2StartHour
        {
            get { return this._scheduleRecordRange2StartHour; }
            set { this.SetProperty(ref this._scheduleRecordRange2StartHour, value); }
        }

        /// <summary>Start minute of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2StartMinute
        {
            get { return this._scheduleRecordRange2StartMinute; }
            set { this.SetProperty(ref this._scheduleRecordRange2StartMinute, value); }
        }

        /// <summary>End hour of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2EndHour
        {
            get { return this._scheduleRecordRange2EndHour; }
            set { this.SetProperty(ref this._scheduleRecordRange2EndHour, value); }
        }

        /// <summary>End minute of schedule recording range 2 (-1 when not set).</summary>
        public int ScheduleRecordRange2EndMinute
        {
            get { return this._scheduleRecordRange2EndMinute; }
            set { this.SetProperty(ref this._scheduleRecordRange2EndMinute, value); }
        }

        /// <summary>Start hour of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3StartHour
        {
            get { return this._scheduleRecordRange3StartHour; }
            set { this.SetProperty(ref this._scheduleRecordRange3StartHour, value); }
        }

        /// <summary>Start minute of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3StartMinute
        {
            get { return this._scheduleRecordRange3StartMinute; }
            set { this.SetProperty(ref this._scheduleRecordRange3StartMinute, value); }
        }

        /// <summary>End hour of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3EndHour
        {
            get { return this._scheduleRecordRange3EndHour; }
            set { this.SetProperty(ref this._scheduleRecordRange3EndHour, value); }
        }

        /// <summary>End minute of schedule recording range 3 (-1 when not set).</summary>
        public int ScheduleRecordRange3EndMinute
        {
            get { return this._scheduleRecordRange3EndMinute; }
            set { this.SetProperty(ref this._scheduleRecordRange3EndMinute, value); }
        }

        /// <summary>Start hour of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1StartHour
        {
            get { return this._eventRecordRange1StartHour; }
            set { this.SetProperty(ref this._eventRecordRange1StartHour, value); }
        }

        /// <summary>Start minute of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1StartMinute
        {
            get { return this._eventRecordRange1StartMinute; }
            set { this.SetProperty(ref this._eventRecordRange1StartMinute, value); }
        }

        /// <summary>End hour of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1EndHour
        {
            get { return this._eventRecordRange1EndHour; }
            set { this.SetProperty(ref this._eventRecordRange1EndHour, value); }
        }

        /// <summary>End minute of event recording range 1 (-1 when not set).</summary>
        public int EventRecordRange1EndMinute
        {
            get { return this._eventRecordRange1EndMinute; }
            set { this.SetProperty(ref this._eventRecordRange1EndMinute, value); }
        }

        /// <summary>Start hour of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2StartHour
        {
            get { return this._eventRecordRange2StartHour; }
            set { this.SetProperty(ref this._eventRecordRange2StartHour, value); }
        }

        /// <summary>Start minute of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2StartMinute
        {
            get { return this._eventRecordRange2StartMinute; }
            set { this.SetProperty(ref this._eventRecordRange2StartMinute, value); }
        }

        /// <summary>End hour of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2EndHour
        {
            get { return this._eventRecordRange2EndHour; }
            set { this.SetProperty(ref this._eventRecordRange2EndHour, value); }
        }

        /// <summary>End minute of event recording range 2 (-1 when not set).</summary>
        public int EventRecordRange2EndMinute
        {
            get { return this._eventRecordRange2EndMinute; }
            set { this.SetProperty(ref this._eventRecordRange2EndMinute, value); }
        }

        /// <summary>Start hour of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3StartHour
        {
            get { return this._eventRecordRange3StartHour; }
            set { this.SetProperty(ref this._eventRecordRange3StartHour, value); }
        }

        /// <summary>Start minute of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3StartMinute
        {
            get { return this._eventRecordRange3StartMinute; }
            set { this.SetProperty(ref this._eventRecordRange3StartMinute, value); }
        }

        /// <summary>End hour of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3EndHour
        {
            get { return this._eventRecordRange3EndHour; }
            set { this.SetProperty(ref this._eventRecordRange3EndHour, value); }
        }

        /// <summary>End minute of event recording range 3 (-1 when not set).</summary>
        public int EventRecordRange3EndMinute
        {
            get { return this._eventRecordRange3EndMinute; }
            set { this.SetProperty(ref this._eventRecordRange3EndMinute, value); }
        }

        /// <summary>Whether schedule range 1 is wrong.</summary>
        public bool IsSch1Error
        {
            get { return this._isSch1Error; }
            set { this.SetProperty(ref this._isSch1Error, value); }
        }

        /// <summary>Whether schedule range 2 is wrong.</summary>
        public bool IsSch2Error
        {
            get { return this._isSch2Error; }
            set { this.SetProperty(ref this._isSch2Error, value); }
        }

        /// <summary>Whether schedule range 3 is wrong.</summary>
        public bool IsSch3Error
        {
            get { return this._isSch3Error; }
            set { this.SetProperty(ref this._isSch3Error, value); }
        }

        /// <summary>Whether event range 1 is wrong.</summary>
        public bool IsEve1Error
        {
            get { return this._isEve1Error; }
            set { this.SetProperty(ref this._isEve1Error, value); }
        }

        /// <summary>Whether event range 2 is wrong.</summary>
        public bool IsEve2Error
        {
            get { return this._isEve2Error; }
            set { this.SetProperty(ref this._isEve2Error, value); }
        }

        /// <summary>Whether event range 3 is wrong.</summary>
        public bool IsEve3Error
        {
            get { return this._isEve3Error; }
            set { this.SetProperty(ref this._isEve3Error, value); }
        }

        /// <summary>Whether the schedule has been entered.</summary>
        public bool IsScheInput
        {
            get { return this._isScheInput; }
            set { this.SetProperty(ref this._isScheInput, value); }
        }

        /// <summary>Whether the recorder is of the NX series.</summary>
        public bool IsNXSeries
        {
            get { return this._isNXSeries; }
            set { this.SetProperty(ref this._isNXSeries, value); }
        }

        /// <summary>Pre-event recording time.</summary>
        public int PreRecordingTime
        {
            get { return this._preRecordingTime; }
            set { this.SetProperty(ref this._preRecordingTime, value); }
        }

        /// <summary>Event recording time.</summary>
        public int EventRecordingTime
        {
            get { return this._eventRecordingTime; }
            set { this.SetProperty(ref this._eventRecordingTime, value); }
        }

        /// <summary>Recording on (1) or off (0); on the NX series, the flags of its ranges (SchRecNFlag, EvtRecNFlag).</summary>
        public int RecOnOff
        {
            get { return this._recOnOff; }
            set { this.SetProperty(ref this._recOnOff, value); }
        }

        /// <summary>Days of the week recorded on: bit 0 Sunday to bit 6 Saturday.</summary>
        public int RecDays
        {
            get { return this._recDays; }
            set { this.SetProperty(ref this._recDays, value); }
        }

        /// <summary>NX schedule ranges 1-6 recording on (1) or off (0): bits 0-5 of RecOnOff.</summary>
        public int SchRec1Flag { get { return this.RecFlag(0); } set { this.SetRecFlag(0, value); } }
        public int SchRec2Flag { get { return this.RecFlag(1); } set { this.SetRecFlag(1, value); } }
        public int SchRec3Flag { get { return this.RecFlag(2); } set { this.SetRecFlag(2, value); } }
        public int SchRec4Flag { get { return this.RecFlag(3); } set { this.SetRecFlag(3, value); } }
        public int SchRec5Flag { get { return this.RecFlag(4); } set { this.SetRecFlag(4, value); } }
        public int SchRec6Flag { get { return this.RecFlag(5); } set { this.SetRecFlag(5, value); } }

        /// <summary>NX event ranges 1-6 recording on (1) or off (0): bits 6-11 of RecOnOff.</summary>
        public int EvtRec1Flag { get { return this.RecFlag(6); } set { this.SetRecFlag(6, value); } }
        public int EvtRec2Flag { get { return this.RecFlag(7); } set { this.SetRecFlag(7, value); } }
        public int EvtRec3Flag { get { return this.RecFlag(8); } set { this.SetRecFlag(8, value); } }
        public int EvtRec4Flag { get { return this.RecFlag(9); } set { this.SetRecFlag(9, value); } }
        public int EvtRec5Flag { get { return this.RecFlag(10); } set { this.SetRecFlag(10, value); } }
        public int EvtRec6Flag { get { return this.RecFlag(11); } set { this.SetRecFlag(11, value); } }

        /// <summary>Whether the schedule records on each day of the week: the bits of RecDays.</summary>
        public bool RecSunday { get { return this.RecDay(DayOfWeek.Sunday); } set { this.SetRecDay(DayOfWeek.Sunday, value); } }
        public bool RecMonday { get { return this.RecDay(DayOfWeek.Monday); } set { this.SetRecDay(DayOfWeek.Monday, value); } }
        public bool RecTuesday { get { return this.RecDay(DayOfWeek.Tuesday); } set { this.SetRecDay(DayOfWeek.Tuesday, value); } }
        public bool RecWednesday { get { return this.RecDay(DayOfWeek.Wednesday); } set { this.SetRecDay(DayOfWeek.Wednesday, value); } }
        public bool RecThursday { get { return this.RecDay(DayOfWeek.Thursday); } set { this.SetRecDay(DayOfWeek.Thursday, value); } }
        public bool RecFriday { get { return this.RecDay(DayOfWeek.Friday); } set { this.SetRecDay(DayOfWeek.Friday, value); } }
        public bool RecSaturday { get { return this.RecDay(DayOfWeek.Saturday); } set { this.SetRecDay(DayOfWeek.Saturday, value); } }

        private int RecFlag(int bit)
        {
            return (this.RecOnOff >> bit) & 1;
        }

        private void SetRecFlag(int bit, int value)
        {
            this.RecOnOff = value == 1 ? this.RecOnOff | (1 << bit) : this.RecOnOff & ~(1 << bit);
        }

        private bool RecDay(DayOfWeek day)
        {
            return (this.RecDays & (1 << (int)day)) != 0;
        }

        private void SetRecDay(DayOfWeek day, bool on)
        {
            this.RecDays = on ? this.RecDays | (1 << (int)day) : this.RecDays & ~(1 << (int)day);
        }

        /// <summary>Event recording times offered.</summary>
        public DataTable EventRecordingTimeList
        {
            get { return this._eventRecordingTimeList; }
            set { this.SetProperty(ref this._eventRecordingTimeList, value); }
        }

        /// <summary>Pre-event recording times offered.</summary>
        public DataTable PreRecordingTimeList
        {
            get { return this._preRecordingTimeList; }
            set { this.SetProperty(ref this._preRecordingTimeList, value); }
        }

        /// <summary>Recording on/off values offered.</summary>
        public DataTable RecOnOffTable
        {
            get { return this._recOnOffTable; }
            set { this.SetProperty(ref this._recOnOffTable, value); }
        }

        /// <summary>Sets a property and tells the bindings when its value changed.</summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>Tells the bindings that a property changed.</summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>The schedule in the form the database and the recorder take.</summary>
        public ScheduleDataModel GetScheduleDataModel()
        {
            ScheduleDataModel model = new ScheduleDataModel();
            model.ScheduleRecordRange1StartHour = this.ScheduleRecordRange1StartHour;
            model.ScheduleRecordRange1StartMinute = this.ScheduleRecordRange1StartMinute;
            model.ScheduleRecordRange1EndHour = this.ScheduleRecordRange1EndHour;
            model.ScheduleRecordRange1EndMinute = this.ScheduleRecordRange1EndMinute;
            model.ScheduleRecordRange2StartHour = this.ScheduleRecordRange2StartHour;
            model.ScheduleRecordRange2StartMinute = this.ScheduleRecordRange2StartMinute;
            model.ScheduleRecordRange2EndHour = this.ScheduleRecordRange2EndHour;
            model.ScheduleRecordRange2EndMinute = this.ScheduleRecordRange2EndMinute;
            model.ScheduleRecordRange3StartHour = this.ScheduleRecordRange3StartHour;
            model.ScheduleRecordRange3StartMinute = this.ScheduleRecordRange3StartMinute;
            model.ScheduleRecordRange3EndHour = this.ScheduleRecordRange3EndHour;
            model.ScheduleRecordRange3EndMinute = this.ScheduleRecordRange3EndMinute;
            model.EventRecordRange1StartHour = this.EventRecordRange1StartHour;
            model.EventRecordRange1StartMinute = this.EventRecordRange1StartMinute;
            model.EventRecordRange1EndHour = this.EventRecordRange1EndHour;
            model.EventRecordRange1EndMinute = this.EventRecordRange1EndMinute;
            model.EventRecordRange2StartHour = this.EventRecordRange2StartHour;
            model.EventRecordRange2StartMinute = this.EventRecordRange2StartMinute;
            model.EventRecordRange2EndHour = this.EventRecordRange2EndHour;
            model.EventRecordRange2EndMinute = this.EventRecordRange2EndMinute;
            model.EventRecordRange3StartHour = this.EventRecordRange3StartHour;
            model.EventRecordRange3StartMinute = this.EventRecordRange3StartMinute;
            model.EventRecordRange3EndHour = this.EventRecordRange3EndHour;
            model.EventRecordRange3EndMinute = this.EventRecordRange3EndMinute;
            model.IsScheInput = this.IsScheInput;
            model.PreRecordingTime = this.PreRecordingTime;
            model.EventRecordingTime = this.EventRecordingTime;
            model.RecOnOff = this.RecOnOff;
            model.RecDays = this.RecDays;
            return model;
        }
    }
}
