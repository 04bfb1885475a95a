/*
 * Holds one row of a search result list: local and GMT timestamps, preformatted date text, time
 * zone and summer-time flag, recorder, camera and event names, text and stream strings, and the
 * equipment, camera and channel IDs of the source. DateTimeStr is supplied by the caller and is
 * not derived here from DateTime, TimeZone or SummerTime, so the caller must keep them consistent.
 * The strings, TimeZone and SummerTime notify on set. DateTime, Gmt and the three IDs do not, so
 * changing them later does not refresh bound controls.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// 検索一覧表の行VM
    /// </summary>
    public class SearchListViewItemViewModel : INotifyPropertyChanged
    {
        #region プロパティ
        /// <summary>
        /// 日時
        /// </summary>
        private DateTime _dateTime = DateTime.MinValue;
        /// <summary>
        /// Starts at DateTime.MinValue, but the only constructor always overwrites it, as it does
        /// every other field.
        /// </summary>
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        /// <summary>
        /// 日時(GMT)
        /// </summary>
        private DateTime _dateGmt = DateTime.MinValue;
        /// <summary>
        /// Kept beside the local time so the same row can be handled in either form; no conversion
        /// between them happens here.
        /// </summary>
        public DateTime Gmt
        {
            get { return _dateGmt; }
            set { _dateGmt = value; }
        }

        /// <summary>
        /// 日時文字列
        /// </summary>
        private string _dateTimeStr = string.Empty;
        public string DateTimeStr
        {
            get { return _dateTimeStr; }
            set 
            { 
                _dateTimeStr = value;
                OnPropertyChanged("DateTimeStr");
            }
        }

        /// <summary>
        /// タイムゾーン
        /// </summary>
        private int _timeZone = -1;
        /// <summary>
        /// Starts at -1, but the constructor always replaces it with the caller's value.
        /// </summary>
        public int TimeZone
        {
            get { return _timeZone; }
            set 
            { 
                _timeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }

        private bool _summerTime = false;
        /// <summary>
        /// Stored as given and never applied to DateTime or DateTimeStr in this class.
        /// </summary>
        public bool SummerTime
        {
            get { return _summerTime; }
            set
            {
                _summerTime = value;
                OnPropertyChanged("SummerTime");
            }
        }

        /// <summary>
        /// レコーダ名
        /// </summary>
        private string _recorderName = string.Empty;
        public string RecorderName
        {
            get { return _recorderName; }
            set
            {
                _recorderName = value;
                OnPropertyChanged("RecorderName");
            }
        }

        /// <summary>
        /// カメラ名
        /// </summary>
        private string _cameraName = string.Empty;
        public string CameraName
        {
            get { return _cameraName; }
            set
            {
                _cameraName = value;
                OnPropertyChanged("CameraName");
            }
        }

        /// <summary>
        /// イベント名
        /// </summary>
        private string _eventName = string.Empty;
        public string EventName
        {
            get { return _eventName; }
            set
            {
                _eventName = value;
                OnPropertyChanged("EventName");
            }
        }

        /// <summary>
        /// テキストデータ	
        /// </summary>
        private string _text = string.Empty;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// ストリーム。以前はフルパスとしていたが現状相対パスの為文字数制限無しへ変更。
        /// </summary>
        private string _stream = string.Empty;
        /// <summary>
        /// Any length is accepted; nothing here checks or trims the value.
        /// </summary>
        public string Stream
        {
            get { return _stream; }
            set
            {
                _stream = value;
                OnPropertyChanged("Stream");
            }
        }

        /// <summary>
        /// 機器ID
        /// </summary>
        public int EquipmentID { get; set; }

        /// <summary>
        /// カメラID
        /// </summary>
        public int CameraID { get; set; }

        /// <summary>
        /// チャンネルID
        /// </summary>
        public int ChannelId { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// text and stream are optional and default to empty strings. Fields are assigned directly,
        /// so building a row raises no PropertyChanged events.
        /// </summary>
        public SearchListViewItemViewModel(DateTime dateTime, DateTime dateGmt, string dateTimeStr, int timeZone, bool summerTime, string recName, string camName, string eventName, int eqID, int camID, int chaID, string text = "", string stream = "")
        {
            this._dateTime = dateTime;
            this._dateGmt = dateGmt;
            this._dateTimeStr = dateTimeStr;
            this._timeZone = timeZone;
            this._summerTime = summerTime;
            this._recorderName = recName;
            this._cameraName = camName;
            this._eventName = eventName;
            this._text = text;
            this._stream = stream;
            this.EquipmentID = eqID;
            this.CameraID = camID;
            this.ChannelId = chaID;
        }
        #endregion

        #region イベント
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Does nothing while no binding has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
