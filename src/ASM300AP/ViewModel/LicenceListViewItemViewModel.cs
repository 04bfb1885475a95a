/*
 * Holds one row of a licence application list as three display strings: model, type and status.
 * The constructor writes the fields directly, so building a row raises no notifications. Later
 * assignments through the properties raise PropertyChanged each time, even when the value is the
 * same.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// ライセンス一覧表(アプリケーションリスト)の要素ViewModel
    /// </summary>
    public class LicenceListViewItemViewModel : INotifyPropertyChanged
    {
        #region イベント
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 製品型番表示情報
        /// </summary>
        private string _model = string.Empty;
        /// <summary>
        /// Any later assignment replaces the constructor value and notifies the binding.
        /// </summary>
        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                OnPropertyChanged("Model");
            }
        }

        /// <summary>
        /// 製品区分表示情報
        /// </summary>
        private string _type = string.Empty;
        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// ライセンス状態表示情報
        /// </summary>
        private string _status = string.Empty;
        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The arguments are stored as given; a null argument replaces the empty-string default
        /// with null.
        /// </summary>
        public LicenceListViewItemViewModel(string model, string type, string status)
        {
            this._model = model;
            this._type = type;
            this._status = status;
        }
        #endregion
    }
}
