/*
 * Bindable model for one camera's settings: IP address, model, title, and the message display
 * options. Each setter raises PropertyChanged on every assignment. The constructor fills
 * DisplayMessageFlags with the strings On, Off and --, a list of choices kept alongside the single
 * selected DisplayMessageFlag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// カメラ設定のビューモデル
    /// </summary>
    public class CameraSettingViewModel : INotifyPropertyChanged
    {
        #region プロパティ

        /// <summary>
        /// チェックフラグ
        /// </summary>
        private bool _isChecked = false;
        /// <summary>
        /// Raises PropertyChanged on each assignment, even for an unchanged value, like every
        /// setter in this class.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// IPアドレス
        /// </summary>
        private string _ipAddress = "";
        /// <summary>
        /// Starts as an empty string rather than null, as do CameraModel, CameraTitle and
        /// DisplayMessage. No format check is made on the address.
        /// </summary>
        public string IPAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                OnPropertyChanged("IPAddress");
            }
        }

        /// <summary>
        /// カメラモデル
        /// </summary>
        private string _cameraModel = "";
        public string CameraModel
        {
            get { return _cameraModel; }
            set
            {
                _cameraModel = value;
                OnPropertyChanged("CameraModel");
            }
        }

        /// <summary>
        /// カメラタイトル
        /// </summary>
        private string _cameraTitle = "";
        public string CameraTitle
        {
            get { return _cameraTitle; }
            set
            {
                _cameraTitle = value;
                OnPropertyChanged("CameraTitle");
            }
        }
        /// <summary>
        /// メッセージ表示設定リスト取得・設定
        /// </summary>
        private List<string> _displayMessageFlags;
        /// <summary>
        /// Replacing the list raises PropertyChanged. Adding or removing items does not, because
        /// List&lt;T&gt; has no change notification.
        /// </summary>
        public List<string> DisplayMessageFlags
        {
            get { return _displayMessageFlags; }
            set
            {
                _displayMessageFlags = value;
                OnPropertyChanged("DisplayMessageFlags");
            }
        }

        /// <summary>
        /// 接続先カメラのメッセージ表示設定フラグ（接続制限以外）
        /// </summary>
        private string _displayMessageFlag;
        /// <summary>
        /// Starts null, unlike the string fields above. Nothing here ties its value to the entries
        /// of DisplayMessageFlags.
        /// </summary>
        public string DisplayMessageFlag
        {
            get { return _displayMessageFlag; }
            set
            {
                _displayMessageFlag = value;
                OnPropertyChanged("DisplayMessageFlag");
            }
        }

        /// <summary>
        /// 接続先カメラに表示する接続制限メッセージ
        /// </summary>
        private string _displayMessage = "";
        public string DisplayMessage
        {
            get { return _displayMessage; }
            set
            {
                _displayMessage = value;
                OnPropertyChanged("DisplayMessage");
            }
        }
        #endregion

        /// <summary>
        /// Fills the list through the field, so construction raises no PropertyChanged.
        /// </summary>
        public CameraSettingViewModel()
        {
            //接続先カメラ-メッセージ表示設定 ON/OFF 追加
            _displayMessageFlags = new List<string>();
            // Items are added in the order On, Off, --, which is the order a control bound to the
            // list shows them.
            _displayMessageFlags.Add("On");
            _displayMessageFlags.Add("Off");
            _displayMessageFlags.Add("--");
        }

        #region プロパティ変更イベント

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Raising with no subscribers does nothing. Every setter passes its property name
            // explicitly rather than relying on CallerMemberName.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
