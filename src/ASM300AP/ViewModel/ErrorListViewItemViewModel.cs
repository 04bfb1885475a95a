/*
 * Represents one row of an error list. The row holds a timestamp both as DateTime and as
 * AsDateTime, a preformatted display string, event, source and camera names, an icon flag, and
 * equipment, camera and log sequence identifiers. The constructor fills every field directly, so
 * no PropertyChanged fires while the row is built. After that, only DateTime, DateTimeDisplay,
 * EventName, SourceName, CameraName and IconVisible notify a bound view when set; AsDateTime,
 * EquipmentID, CameraID and LogSeq change silently.
 */
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.WPFUtilities.MVVM;
using Lorvolin.Bus.Asx.Logic.DataModel;
using System;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    public class ErrorListViewItemViewModel : INotifyPropertyChanged
    {
        private DateTime _dateTime = DateTime.MinValue;
        private string _dateTimeDisplay = string.Empty;
        private string _srcName = string.Empty;
        private string _cameraName = string.Empty;
        private string _eventName = string.Empty;
        private bool _iconVisible = false;
        /// <summary>
        /// Stays null until the constructor or the property assigns it; neither path checks the
        /// value.
        /// </summary>
        private AsDateTime _asDateTime = null;
        
        public AsDateTime AsDateTime
        {
            get
            {
                return _asDateTime;
            }
            // No OnPropertyChanged call here, so a view bound to AsDateTime keeps showing the old
            // value after reassignment.
            set
            {
                _asDateTime = value;
            }
        }
        
        public DateTime DateTime
        {
            get
            {
                return _dateTime;
            }
            set
            {
                // DateTimeDisplay is not recomputed from this value; the two are set separately
                // and can disagree.
                _dateTime = value;
                OnPropertyChanged();
            }
        }

        public string DateTimeDisplay
        {
            get
            {
                return this._dateTimeDisplay;
            }
            set
            {
                this._dateTimeDisplay = value;
                OnPropertyChanged();
            }
        }

        public string EventName
        {
            get
            {
                return this._eventName;
            }
            set
            {
                this._eventName = value;
                OnPropertyChanged();
            }
        }

        public string SourceName
        {
            get
            {
                return this._srcName;
            }
            set
            {
                this._srcName = value;
                OnPropertyChanged();
            }
        }

        public string CameraName
        {
            get
            {
                return this._cameraName;
            }
            set
            {
                this._cameraName = value;
                OnPropertyChanged();
            }
        }

        public bool IconVisible
        {
            get
            {
                return this._iconVisible;
            }
            set
            {
                this._iconVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// EquipmentID and CameraID are auto-properties without notification; the constructor
        /// assigns them through their setters.
        /// </summary>
        public int EquipmentID
        {
            get;
            set;
        }

        public int CameraID
        {
            get;
            set;
        }

        public int LogSeq
        {
            get
            {
                return this._logSeq;
            }
            set
            {
                this._logSeq = value;
            }
        }

        /// <summary>
        /// Defaults to -1, but the constructor always overwrites it with its logSeq argument, so -1
        /// remains only if the caller passes -1.
        /// </summary>
        private int _logSeq = -1;

        /// <summary>
        /// Writing the backing fields instead of the notifying properties keeps construction
        /// silent; iconVisible is false when the caller omits it.
        /// </summary>
        public ErrorListViewItemViewModel(AsDateTime asDateTime, DateTime dateTime, string dateTimeDisplay, string eventName, string srcName, string camName, int eqID, int camID, int logSeq, bool iconVisible = false)
        {
            this._dateTime = dateTime;
            this._dateTimeDisplay = dateTimeDisplay;
            this._srcName = srcName;
            this._cameraName = camName;
            this._eventName = eventName;
            this._iconVisible = iconVisible;
            this._asDateTime = asDateTime;
            this.EquipmentID = eqID;
            this.CameraID = camID;
            this._logSeq = logSeq;
        }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The property name comes from [CallerMemberName]; with no subscribers the
            // null-conditional skips the call.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
