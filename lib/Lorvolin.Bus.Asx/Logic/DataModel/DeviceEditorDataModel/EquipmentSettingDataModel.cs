using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Lorvolin.Bus.AdminConsole.PSSSDK;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>One piece of equipment as the device editor lists it (detected or registered).</summary>
    public class EquipmentSettingDataModel : INotifyPropertyChanged
    {
        private int _no;
        private string _serialNo = string.Empty;
        private string _modelName = string.Empty;
        private string _version = string.Empty;
        private string _cameraName = string.Empty;
        private EquipmentSettingType _equipmentType = EquipmentSettingType.Unknown;
        private string _ipAddress = string.Empty;
        private int _httpPort = 80;
        private int _ftpPort = 21;
        private string _macAddress = string.Empty;
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private string _viewPassword = string.Empty;
        private object _passBox;
        private int _authentication;
        private int _authenticationIsEnabled;
        private DataTable _authenticationItem;
        private bool _isChecked;
        private bool _isMaster;
        private bool _isBold;
        private bool _errorColor;
        private bool _isUserNameEmpty;
        private bool _isPasswordEmpty;
        private bool _noUserRegist;
        private bool _isRegistered;
        private bool _registExcess;
        private bool _offLineFlag;
        private bool _sslFlag;
        private bool _proxyFlag;
        private bool _interNetMode;
        private bool _timeSync;
        private bool _isChangedIPAddress;
        private bool _isChangeEquipment;
        private bool _isChangeImpactCamera;
        private Visibility _btnSyncSetting = Visibility.Collapsed;
        private Visibility _chkSyncTime = Visibility.Collapsed;
        private Brush _icon;
        private object _failoverIcon;
        private string _result = string.Empty;
        private string _dialogMessage = string.Empty;
        private MessageBoxImage _dialogimage = MessageBoxImage.None;
        private DeviceStatus _deviceStatus;
        private DeviceData _deviceData;
        private EquipmentModel _equipmentInfo;
        private EquipmentModel _recorderInfo;
        private int _onLineEquipmentId;
        private int _offLineEquipmentId;
        private EquipmentSettingDataModel _source;
        private TimeSyncSettingDataModel _timeSyncSettingInfo;
        private CipherInfoItem _cipherInfoData;
        private SecureInfoItem _secureInfoData;
        private NetworkMicInfoItem _networkMicInfoItemData;
        private Dictionary<int, Dictionary<string, string>> _setDataList = new Dictionary<int, Dictionary<string, string>>();
        private Dictionary<int, NetworkMicModel> _dicChMicModel = new Dictionary<int, NetworkMicModel>();
        private Dictionary<int, int> _dicMicChannelCh = new Dictionary<int, int>();
        private SortedList<int, List<PCMORSettingModel>> _pcMORInfoList = new SortedList<int, List<PCMORSettingModel>>();

        /// <summary>Raised when a property changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Row number.</summary>
        public int No
        {
            get { return this._no; }
            set { this.SetProperty(ref this._no, value); }
        }

        /// <summary>Serial number.</summary>
        public string SerialNo
        {
            get { return this._serialNo; }
            set { this.SetProperty(ref this._serialNo, value); }
        }

        /// <summary>Model name as shown.</summary>
        public string ModelName
        {
            get { return this._modelName; }
            set { this.SetProperty(ref this._modelName, value); }
        }

        /// <summary>Firmware version.</summary>
        public string Version
        {
            get { return this._version; }
            set { this.SetProperty(ref this._version, value); }
        }

        /// <summary>Camera or equipment title.</summary>
        public string CameraName
        {
            get { return this._cameraName; }
            set { this.SetProperty(ref this._cameraName, value); }
        }

        /// <summary>Kind of equipment.</summary>
        public EquipmentSettingType EquipmentType
        {
            get { return this._equipmentType; }
            set { this.SetProperty(ref this._equipmentType, value); }
        }

        /// <summary>IP address.</summary>
        public string IpAddress
        {
            get { return this._ipAddress; }
            set { this.SetProperty(ref this._ipAddress, value); }
        }

        /// <summary>HTTP port.</summary>
        public int HttpPort
        {
            get { return this._httpPort; }
            set { this.SetProperty(ref this._httpPort, value); }
        }

        /// <summary>FTP port.</summary>
        public int FtpPort
        {
            get { return this._ftpPort; }
            set { this.SetProperty(ref this._ftpPort, value); }
        }

        /// <summary>MAC address.</summary>
        public string MacAddress
        {
            get { return this._macAddress; }
            set { this.SetProperty(ref this._macAddress, value); }
        }

        /// <summary>Log-on user.</summary>
        public string UserName
        {
            get { return this._userName; }
            set { this.SetProperty(ref this._userName, value); }
        }

        /// <summary>Log-on password.</summary>
        public string Password
        {
            get { return this._password; }
            set { this.SetProperty(ref this._password, value); }
        }

        /// <summary>Password as shown (masked).</summary>
        public string ViewPassword
        {
            get { return this._viewPassword; }
            set { this.SetProperty(ref this._viewPassword, value); }
        }

        /// <summary>Password box of the row.</summary>
        public object PassBox
        {
            get { return this._passBox; }
            set { this.SetProperty(ref this._passBox, value); }
        }

        /// <summary>Authentication type (HttpConnection.AuthenticationType).</summary>
        public int Authentication
        {
            get { return this._authentication; }
            set
            {
                if (this.SetProperty(ref this._authentication, value))
                {
                    this.OnAuthenticationChanged();
                }
            }
        }

        /// <summary>Whether the authentication may be changed (1) or not (0).</summary>
        public int AuthenticationIsEnabled
        {
            get { return this._authenticationIsEnabled; }
            set { this.SetProperty(ref this._authenticationIsEnabled, value); }
        }

        /// <summary>Authentication types offered.</summary>
        public DataTable AuthenticationItem
        {
            get { return this._authenticationItem; }
            set { this.SetProperty(ref this._authenticationItem, value); }
        }

        /// <summary>Whether the row is checked.</summary>
        public bool IsChecked
        {
            get { return this._isChecked; }
            set { this.SetProperty(ref this._isChecked, value); }
        }

        /// <summary>Whether the row is the master row of the list.</summary>
        public bool IsMaster
        {
            get { return this._isMaster; }
            set { this.SetProperty(ref this._isMaster, value); }
        }

        /// <summary>Whether the row is shown bold.</summary>
        public bool IsBold
        {
            get { return this._isBold; }
            set { this.SetProperty(ref this._isBold, value); }
        }

        /// <summary>Whether the row is shown as an error.</summary>
        public bool ErrorColor
        {
            get { return this._errorColor; }
            set { this.SetProperty(ref this._errorColor, value); }
        }

        /// <summary>Whether the user name is empty.</summary>
        public bool IsUserNameEmpty
        {
            get { return this._isUserNameEmpty; }
            set { this.SetProperty(ref this._isUserNameEmpty, value); }
        }

        /// <summary>Whether the password is empty.</summary>
        public bool IsPasswordEmpty
        {
            get { return this._isPasswordEmpty; }
            set { this.SetProperty(ref this._isPasswordEmpty, value); }
        }

        /// <summary>Whether the equipment has no user registered.</summary>
        public bool NoUserRegist
        {
            get { return this._noUserRegist; }
            set { this.SetProperty(ref this._noUserRegist, value); }
        }

        /// <summary>Whether the equipment is registered in the database.</summary>
        public bool IsRegistered
        {
            get { return this._isRegistered; }
            set { this.SetProperty(ref this._isRegistered, value); }
        }

        /// <summary>Whether registering the equipment exceeds the licence.</summary>
        public bool RegistExcess
        {
            get { return this._registExcess; }
            set { this.SetProperty(ref this._registExcess, value); }
        }

        /// <summary>Whether the equipment is registered off line.</summary>
        public bool OffLineFlag
        {
            get { return this._offLineFlag; }
            set { this.SetProperty(ref this._offLineFlag, value); }
        }

        /// <summary>Whether HTTPS is used.</summary>
        public bool SslFlag
        {
            get { return this._sslFlag; }
            set { this.SetProperty(ref this._sslFlag, value); }
        }

        /// <summary>Whether the proxy is used.</summary>
        public bool ProxyFlag
        {
            get { return this._proxyFlag; }
            set { this.SetProperty(ref this._proxyFlag, value); }
        }

        /// <summary>Whether the internet mode is used.</summary>
        public bool InterNetMode
        {
            get { return this._interNetMode; }
            set { this.SetProperty(ref this._interNetMode, value); }
        }

        /// <summary>Whether the equipment is the time master.</summary>
        public bool TimeSync
        {
            get { return this._timeSync; }
            set { this.SetProperty(ref this._timeSync, value); }
        }

        /// <summary>Whether the IP address was changed.</summary>
        public bool IsChangedIPAddress
        {
            get { return this._isChangedIPAddress; }
            set { this.SetProperty(ref this._isChangedIPAddress, value); }
        }

        /// <summary>Whether the equipment was replaced.</summary>
        public bool IsChangeEquipment
        {
            get { return this._isChangeEquipment; }
            set { this.SetProperty(ref this._isChangeEquipment, value); }
        }

        /// <summary>Whether the replacement affects cameras.</summary>
        public bool IsChangeImpactCamera
        {
            get { return this._isChangeImpactCamera; }
            set { this.SetProperty(ref this._isChangeImpactCamera, value); }
        }

        /// <summary>Visibility of the time sync setting button.</summary>
        public Visibility BtnSyncSetting
        {
            get { return this._btnSyncSetting; }
            set { this.SetProperty(ref this._btnSyncSetting, value); }
        }

        /// <summary>Visibility of the time sync check box.</summary>
        public Visibility ChkSyncTime
        {
            get { return this._chkSyncTime; }
            set { this.SetProperty(ref this._chkSyncTime, value); }
        }

        /// <summary>State icon.</summary>
        public Brush Icon
        {
            get { return this._icon; }
            set { this.SetProperty(ref this._icon, value); }
        }

        /// <summary>Fail-over state icon.</summary>
        public object FailoverIcon
        {
            get { return this._failoverIcon; }
            set { this.SetProperty(ref this._failoverIcon, value); }
        }

        /// <summary>Result as shown.</summary>
        public string Result
        {
            get { return this._result; }
            set { this.SetProperty(ref this._result, value); }
        }

        /// <summary>Message shown for the result.</summary>
        public string DialogMessage
        {
            get { return this._dialogMessage; }
            set { this.SetProperty(ref this._dialogMessage, value); }
        }

        /// <summary>Image of the message.</summary>
        public MessageBoxImage Dialogimage
        {
            get { return this._dialogimage; }
            set { this.SetProperty(ref this._dialogimage, value); }
        }

        /// <summary>The device as the network detection found it.</summary>
        public DeviceData DeviceData
        {
            get { return this._deviceData; }
            set { this.SetProperty(ref this._deviceData, value); }
        }

        /// <summary>Connection state found by the detection.</summary>
        public DeviceStatus DeviceStatus
        {
            get { return this._deviceStatus; }
            set { this.SetProperty(ref this._deviceStatus, value); }
        }

        /// <summary>The equipment as registered.</summary>
        public EquipmentModel EquipmentInfo
        {
            get { return this._equipmentInfo; }
            set { this.SetProperty(ref this._equipmentInfo, value); }
        }

        /// <summary>The equipment with its cameras read from the device.</summary>
        public EquipmentModel RecorderInfo
        {
            get { return this._recorderInfo; }
            set { this.SetProperty(ref this._recorderInfo, value); }
        }

        /// <summary>Equipment ID of the on-line registration.</summary>
        public int OnLineEquipmentId
        {
            get { return this._onLineEquipmentId; }
            set { this.SetProperty(ref this._onLineEquipmentId, value); }
        }

        /// <summary>Equipment ID of the off-line registration.</summary>
        public int OffLineEquipmentId
        {
            get { return this._offLineEquipmentId; }
            set { this.SetProperty(ref this._offLineEquipmentId, value); }
        }

        /// <summary>The row this one was made from.</summary>
        public EquipmentSettingDataModel Source
        {
            get { return this._source; }
            set { this.SetProperty(ref this._source, value); }
        }

        /// <summary>Time synchronisation setting.</summary>
        public TimeSyncSettingDataModel TimeSyncSettingInfo
        {
            get { return this._timeSyncSettingInfo; }
            set { this.SetProperty(ref this._timeSyncSettingInfo, value); }
        }

        /// <summary>Stream encryption of the equipment.</summary>
        public CipherInfoItem CipherInfoData
        {
            get { return this._cipherInfoData; }
            set { this.SetProperty(ref this._cipherInfoData, value); }
        }

        /// <summary>Secure communication of the equipment.</summary>
        public SecureInfoItem SecureInfoData
        {
            get { return this._secureInfoData; }
            set { this.SetProperty(ref this._secureInfoData, value); }
        }

        /// <summary>Network microphone information.</summary>
        public NetworkMicInfoItem NetworkMicInfoItemData
        {
            get { return this._networkMicInfoItemData; }
            set { this.SetProperty(ref this._networkMicInfoItemData, value); }
        }

        /// <summary>CGI settings read from each channel.</summary>
        public Dictionary<int, Dictionary<string, string>> SetDataList
        {
            get { return this._setDataList; }
            set { this.SetProperty(ref this._setDataList, value); }
        }

        /// <summary>Microphones by channel.</summary>
        public Dictionary<int, NetworkMicModel> DicChMicModel
        {
            get { return this._dicChMicModel; }
            set { this.SetProperty(ref this._dicChMicModel, value); }
        }

        /// <summary>Channel of each microphone.</summary>
        public Dictionary<int, int> DicMicChannelCh
        {
            get { return this._dicMicChannelCh; }
            set { this.SetProperty(ref this._dicMicChannelCh, value); }
        }

        /// <summary>PC motion detection settings by channel.</summary>
        public SortedList<int, List<PCMORSettingModel>> PcMORInfoList
        {
            get { return this._pcMORInfoList; }
            set { this.SetProperty(ref this._pcMORInfoList, value); }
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

        /// <summary>A copy of the row to edit apart from it (the same equipment and lists, no listeners of its own).</summary>
        public EquipmentSettingDataModel Copy()
        {
            EquipmentSettingDataModel copy = (EquipmentSettingDataModel)this.MemberwiseClone();
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>Called with the row when the user changes <see cref="Authentication"/>.</summary>
        public Action<EquipmentSettingDataModel> Authentication_ValueChanged { get; set; }

        /// <summary>
        /// Tells the kind of equipment from its catalog (model) name, as the equipment catalog types it
        /// ("Recorder", "Camera", "Encoder", "Decoder", "NetworkMic"); a model the catalog does not know is a camera.
        /// </summary>
        /// <param name="catalogName">Model name as the device reports it.</param>
        public static EquipmentSettingType AnalyzeEquipmentTypeFromCatalogName(string catalogName)
        {
            EquipmentType model = EquipmentManager.Instance.GetEquipmentType(catalogName);
            return EquipmentTypeFromCatalogType(model == null ? null : model.GetInfo("Type"));
        }

        /// <summary>Maps the "Type" of the equipment catalog to the kind of node.</summary>
        private static EquipmentSettingType EquipmentTypeFromCatalogType(string catalogType)
        {
            switch (catalogType)
            {
                case "Recorder":
                    return EquipmentSettingType.Recorder;
                case "Encoder":
                    return EquipmentSettingType.Encoder;
                case "Decoder":
                    return EquipmentSettingType.Decoder;
                case "NetworkMic":
                    return EquipmentSettingType.NetworkMic;
                default:
                    return EquipmentSettingType.Camera;
            }
        }

        /// <summary>Tells <see cref="Authentication_ValueChanged"/> that the authentication changed.</summary>
        private void OnAuthenticationChanged()
        {
            Action<EquipmentSettingDataModel> handler = this.Authentication_ValueChanged;
            if (handler != null)
            {
                handler(this);
            }
        }
    }
}
