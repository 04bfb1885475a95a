/*
 * Holds one row of a sequence list table: a display number and name, the numeric sequence ID and
 * number, the sequence's setting model, and an IsNotEdit flag that the view can use to lock the
 * row. The display properties, SequenceID and IsNotEdit raise PropertyChanged on every assignment,
 * even when the value is the same. SequenceNum and SequenceData are plain auto-properties, so
 * changing them does not refresh bound controls.
 */
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// シーケンス一覧表が行を操作する要素
    /// </summary>
    public class ExternalSequenceListViewModel : INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// シーケンス番号
        /// </summary>
        private string _dispSequenceNum = string.Empty;
        /// <summary>
        /// Text for display only. SequenceNum holds the numeric value separately, and nothing here
        /// keeps the two consistent.
        /// </summary>
        public string DispSequenceNum
        {
            get { return _dispSequenceNum; }
            set
            {
                _dispSequenceNum = value;
                OnPropertyChanged("DispSequenceNum");
            }
        }

        /// <summary>
        /// シーケンス名
        /// </summary>
        private string _sequenceName = string.Empty;
        public string SequenceName
        {
            get { return _sequenceName; }
            set
            {
                _sequenceName = value;
                OnPropertyChanged("SequenceName");
            }
        }

        /// <summary>
        /// シーケンスDateID
        /// </summary>
        private int _sequenceID;
        public int SequenceID
        {
            get { return _sequenceID; }
            set
            {
                _sequenceID = value;
                OnPropertyChanged("SequenceID");
            }
        }

        /// <summary>
        /// シーケンス番号（値）
        /// </summary>
        public int SequenceNum { get; set; }

        /// <summary>
        /// シーケンス情報
        /// </summary>
        public ExternalSequenceNumberSettingModel SequenceData { get; set; }
        #endregion

        #region 編集ロック機能

        /// <summary>
        /// 編集OK/NG機能
        /// </summary>
        private bool _isNotEdit;

        public bool IsNotEdit
        {
            get { return _isNotEdit; }
            set
            {
                _isNotEdit = value;
                OnPropertyChanged("IsNotEdit");
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Rows start editable. The field is written directly, so construction raises no
        /// notification.
        /// </summary>
        public ExternalSequenceListViewModel()
        {
            this._isNotEdit = false;
        }
        #endregion

        #region イベント
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ更新
        /// </summary>
        /// <param name="propertyName">名前</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The event is raised only when some binding has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
