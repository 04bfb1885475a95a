/*
 * Holds display rows for two camera lists, one class per list; ControllerCameraListViewModel and
 * ExternalCameraListViewModel have the same members and differ only in the type of CameraData.
 * Each notifying property stores its value in a backing field and then calls OnPropertyChanged.
 * That method raises PropertyChanged with the caller's property name, so a bound view refreshes
 * that one value. CameraNum and CameraData are plain auto-properties and raise nothing, so a view
 * bound to them is not told when they change after binding. No property validates or converts its
 * value; the strings start empty and the flag starts false.
 */
using Lorvolin.Bus.Asx.FW.WPFUtilities.MVVM;
using Lorvolin.Bus.Asx.Logic.DataModel;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// Controllerカメラリストの表示用ViewModelクラス。
    /// </summary>
    public class ControllerCameraListViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// メンバ変数：カメラID
        /// </summary>
        private int _cameraID = 0;
        /// <summary>
        /// メンバ変数：カメラ番号（番号が表示されている側）
        /// </summary>
        private string _dispCameraNum = string.Empty;
        /// <summary>
        /// メンバ変数：装置名（デフォルトは装置名＋チャンネル番号）
        /// </summary>
        private string _equipmentName = string.Empty;
        /// <summary>
        /// メンバ変数：カメラ名
        /// </summary>
        private string _cameraName = string.Empty;
        /// <summary>
        /// メンバ変数：編集不可フラグがONのカメラかどうかのフラグ
        /// </summary>
        private bool _isNotEdit = false;
        /// <summary>
        /// プロパティ：カメラID
        /// </summary>
        public int CameraID
        {
            get { return _cameraID; }
            // The setter raises PropertyChanged on every assignment, even when the new value
            // equals the old one; every other notifying setter in both classes behaves the same
            // way.
            set
            {
                _cameraID = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Auto-property with no change notification, so setting it after binding does not refresh
        /// a bound view, unlike CameraID.
        /// </summary>
        public int CameraNum { get; set; }

        /// <summary>
        /// プロパティ：カメラ番号
        /// </summary>
        public string DispCameraNum
        {
            get { return _dispCameraNum; }
            set
            {
                _dispCameraNum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// プロパティ：装置名
        /// </summary>
        public string EquipmentName
        {
            get { return _equipmentName; }
            set
            {
                _equipmentName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// プロパティ：カメラ名
        /// </summary>
        public string CameraName
        {
            get { return _cameraName; }
            set
            {
                _cameraName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// プロパティ：カメラのモデル
        /// </summary>
        public Logic.DataModel.SettingDataModel.ControllerCameraNumberSettingModel CameraData { get; set; }

        /// <summary>
        /// プロパティ：編集不可フラグがONのカメラかどうかのフラグ
        /// </summary>
        public bool IsNotEdit
        {
            get { return _isNotEdit; }
            set
            {
                _isNotEdit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ControllerCameraListViewModel()
        {
            // Repeats the field initializer, so the flag is already false here; assigning the
            // field directly raises no PropertyChanged during construction.
            _isNotEdit = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// [CallerMemberName] fills propertyName with the calling property's name, e.g.
        /// "CameraName" when called from that setter; the null-conditional invoke makes a change
        /// with no subscribers a no-op.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// FC150カメラ番号リストの表示用ViewModelクラス。
    /// </summary>
    public class ExternalCameraListViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// メンバ変数：カメラID
        /// </summary>
        private int _cameraID = 0;
        /// <summary>
        /// メンバ変数：カメラ番号（番号が表示されている側）
        /// </summary>
        private string _dispCameraNum = string.Empty;
        /// <summary>
        /// メンバ変数：装置名（デフォルトは装置名＋チャンネル番号）
        /// </summary>
        private string _equipmentName = string.Empty;
        /// <summary>
        /// メンバ変数：カメラ名
        /// </summary>
        private string _cameraName = string.Empty;
        /// <summary>
        /// メンバ変数：編集不可フラグがONのカメラかどうかのフラグ
        /// </summary>
        private bool _isNotEdit = false;
        /// <summary>
        /// プロパティ：カメラID
        /// </summary>
        public int CameraID
        {
            get { return _cameraID; }
            set
            {
                _cameraID = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// As in ControllerCameraListViewModel, this auto-property raises no notification when it
        /// changes.
        /// </summary>
        public int CameraNum { get; set; }

        /// <summary>
        /// プロパティ：カメラ番号
        /// </summary>
        public string DispCameraNum
        {
            get { return _dispCameraNum; }
            set
            {
                _dispCameraNum = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// プロパティ：装置名
        /// </summary>
        public string EquipmentName
        {
            get { return _equipmentName; }
            set
            {
                _equipmentName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// プロパティ：カメラ名
        /// </summary>
        public string CameraName
        {
            get { return _cameraName; }
            set
            {
                _cameraName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// プロパティ：カメラのモデル
        /// </summary>
        public Logic.DataModel.SettingDataModel.ExternalCameraNumberSettingModel CameraData { get; set; }

        /// <summary>
        /// プロパティ：編集不可フラグがONのカメラかどうかのフラグ
        /// </summary>
        public bool IsNotEdit
        {
            get { return _isNotEdit; }
            set
            {
                _isNotEdit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ExternalCameraListViewModel()
        {
            // Like the other class's constructor, it writes the field directly, so no
            // PropertyChanged is raised while the object is built.
            _isNotEdit = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same mechanism as ControllerCameraListViewModel.OnPropertyChanged; each instance keeps
        /// its own list of PropertyChanged subscribers.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
