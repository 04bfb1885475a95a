/*
 * Holds one row of a per-recorder result grid: recorder name, status text and count, all stored as
 * strings. The class does not implement INotifyPropertyChanged, so values changed after binding
 * are not pushed to the grid.
 */
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// 検索一覧表(レコーダ単位のタイムゾーン取得結果表示)の要素
    /// </summary>
    internal class SearchResultDataGridViewModel
    {
        /// <summary>
        /// レコーダ名
        /// </summary>
        private string _recorderName;
        public string Recorder
        {
            get { return _recorderName; }
            set { _recorderName = value; }
        }

        /// <summary>
        /// 結果
        /// </summary>
        private string _resultStatus;
        public string Status
        {
            get { return _resultStatus; }
            set { _resultStatus = value; }
        }

        /// <summary>
        /// 件数
        /// </summary>
        private string _dataCount;
        /// <summary>
        /// Kept as text exactly as supplied; the class never parses it as a number.
        /// </summary>
        public string Count
        {
            get { return _dataCount; }
            set { _dataCount = value; }
        }

        /// <summary>
        /// Stores the three values as given, including null.
        /// </summary>
        public SearchResultDataGridViewModel(string recorderName, string resultStatus, string dataCount)
        {
            this._recorderName = recorderName;
            this._resultStatus = resultStatus;
            this._dataCount = dataCount;
        }
    }
}
