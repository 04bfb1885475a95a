using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>
    /// Gets the catalog information of one device (a decoder or other external device, a POS terminal, a
    /// face-matching server) and checks it against what is being registered.
    /// </summary>
    public class EquipmentCatalogSetting
    {
        /// <summary>The result of a catalog acquisition or of a setting transmission.</summary>
        /// <remarks>Several names of one meaning share a value (the screens of each device name them their own way).</remarks>
        public enum ResultType
        {
            Success = 0,
            OK = Success,
            SUCCESS = Success,

            /// <summary>The device gave no answer.</summary>
            TCP_Error = 1,
            FailTimeout = TCP_Error,
            CouldNotGetDeviceInfo = TCP_Error,
            FAIL_CONNECTION = TCP_Error,

            /// <summary>The device refused the user.</summary>
            FailAuth = 2,
            ErrorAuth = FailAuth,
            AUTH_FAIL = FailAuth,

            /// <summary>The device is not of the kind being registered, or has no catalog.</summary>
            CheckFailed_CatalogNo = 3,
            NotExistCatalogInfo = CheckFailed_CatalogNo,
            ERROR_CATALOG = CheckFailed_CatalogNo,

            /// <summary>The device's MAC address is registered already, or is not the one being edited.</summary>
            CheckFailed_Mac = 4,

            /// <summary>The device answered without usable information.</summary>
            Failed = 5,
            Fail = Failed,
            NG_RESPONSE = Failed,

            /// <summary>The device's software version is not supported.</summary>
            FailVersion = 6,
            FailtureVersion = FailVersion,

            /// <summary>The device expects another authentication type.</summary>
            FailAuthenticationType = 7,
            AUTHTYPEERROR = FailAuthenticationType,

            /// <summary>The face-matching server did not give its server data.</summary>
            AuthenticationFailed_FMServer = 8,

            GetTransmissionFailed_Terminal = 9,
            GetTransmissionFailed_ServerSetting = 10,
            ERROR_ADDRESS = 11,
            CAMERA_LOCK = 12,
            SYSTEM_ACCOUNT_LOCK = 13,
            MULTI_CONNECTION = 14,
            LACK_OF_PTZ_INFORMATION = 15,
            DEMONSTRATION_VERSION_CAMERA_RESTRICTION = 16,
            DEMONSTRATION_VERSION_DISP_LENGTH_RESTRICTION = 17,
            DEMONSTRATION_VERSION_ENCODER_RESTRICTION = 18,
            EQUIPMENT_REPLACEMENT_FAILED = 19,
            OVERWRITE_RESULT_FAILED = 20,
            PARAM_ACQUISION = 21,
            FailureFileDownload = 22,
            FailureCheckSum = 23,
        }

        /// <summary>What an edit does to the equipment list.</summary>
        public enum EditType
        {
            New = 0,
            NEW = New,
            Add = New,
            ADD = New,
            ADD_EQUIPMENT = New,
            CREATE_NEW = New,
            Edit = 1,
            EDIT_RECORD = Edit,
            Modify = Edit,
            UPDATE = Edit,
            UPDATE_EQUIPMENT = Edit,
            OVERWRITE = 2,
        }

        /// <summary>What a catalog acquisition gets.</summary>
        public enum GetTarget
        {
            GetAll = 0,
            DeviceInfo = 1,
            Camera = 2,
            EquipmentSetting = 3,
        }

        /// <summary>Port used when the caller gives none.</summary>
        private const int DEFAULT_HTTP_PORT = 80;

        private EquipmentHardwareType _hardwareType;
        private string _address;
        private int _port;
        private bool _useProxy;
        private EquipmentModel _equipment;
        private GetTarget _target;
        private EditType _editType;
        private string _userName;
        private string _password;
        private bool _ssl;
        private HttpConnection.AuthenticationType _authentication;

        /// <summary>Creates the setting with no result yet.</summary>
        public EquipmentCatalogSetting()
        {
            this.Result = ResultType.Failed;
        }

        /// <summary>The result of the last acquisition.</summary>
        public ResultType Result { get; private set; }

        /// <summary>The catalog information got by the last acquisition, or null.</summary>
        public EquipmentCatalogInfo EquipmentCatalogInfo { get; private set; }

        /// <summary>
        /// Prepares the acquisition and hands it to the worker: it runs when the worker runs, and
        /// <see cref="Result"/> and <see cref="EquipmentCatalogInfo"/> hold its outcome when the worker completes.
        /// </summary>
        /// <param name="hardwareType">Kind of device expected.</param>
        /// <param name="worker">The worker (progress dialog) that runs the acquisition.</param>
        /// <param name="address">Address of the device.</param>
        /// <param name="port">HTTP port (0: the default port).</param>
        /// <param name="useProxy">Whether the system's HTTP proxy is used.</param>
        /// <param name="equipment">The equipment being registered or edited.</param>
        /// <param name="target">What to get.</param>
        /// <param name="editType">Whether the equipment is new or edited.</param>
        /// <param name="userName">User on the device (null: none).</param>
        /// <param name="password">Password on the device (null: none).</param>
        /// <param name="ssl">Whether HTTPS is used.</param>
        /// <param name="authentication">Authentication the device expects.</param>
        public void BeginGetEquipmentCatalogSetting(EquipmentHardwareType hardwareType, BackgroundWorker worker, string address, int port,
            bool useProxy, EquipmentModel equipment, GetTarget target, EditType editType, string userName, string password, bool? ssl,
            HttpConnection.AuthenticationType authentication)
        {
            this._hardwareType = hardwareType;
            this._address = address;
            this._port = port > 0 ? port : DEFAULT_HTTP_PORT;
            this._useProxy = useProxy;
            this._equipment = equipment;
            this._target = target;
            this._editType = editType;
            this._userName = userName;
            this._password = password;
            this._ssl = ssl == true;
            this._authentication = authentication;
            this.Result = ResultType.Failed;
            this.EquipmentCatalogInfo = null;
            if (worker != null)
            {
                worker.DoWork += this.Worker_DoWork;
            }
        }

        /// <summary>Runs the prepared acquisition now.</summary>
        /// <returns>The result, also kept in <see cref="Result"/>.</returns>
        private ResultType GetEquipmentCatalogSetting()
        {
            EquipmentCatalogInfo catalog;
            ResultType result = ToResult(CatalogInfoCgiSender.Send(this.CreateConnection(), out catalog));
            if (result == ResultType.Success)
            {
                result = Check(this._hardwareType, catalog, this._equipment, this._editType, this.RegisteredEquipment());
            }
            this.EquipmentCatalogInfo = catalog;
            this.Result = result;
            APLog.Print("EquipmentCatalogSetting", APLog.LogLevel.Info,
                string.Format("{0}:{1} {2} {3}", this._address, this._port, this._target, result));
            return result;
        }

        /// <summary>Maps the answer of the catalog request to a result.</summary>
        public static ResultType ToResult(CatalogInfoCallCgiResult answer)
        {
            switch (answer)
            {
                case CatalogInfoCallCgiResult.OK:
                    return ResultType.Success;
                case CatalogInfoCallCgiResult.Unknown:
                    return ResultType.TCP_Error;
                case CatalogInfoCallCgiResult.INVALID_PARAMETER:
                    return ResultType.FailAuth;
                case CatalogInfoCallCgiResult.IncompatibleModel:
                    return ResultType.CheckFailed_CatalogNo;
                default:
                    return ResultType.Failed;
            }
        }

        /// <summary>
        /// Checks the catalog a device gave: it must be of the kind expected; a new device must not be
        /// registered already (same MAC address); an edited device must still be the same device.
        /// </summary>
        /// <param name="hardwareType">Kind of device expected.</param>
        /// <param name="catalog">The device's catalog.</param>
        /// <param name="equipment">The equipment being registered or edited.</param>
        /// <param name="editType">Whether the equipment is new or edited.</param>
        /// <param name="registered">The equipment registered in the database.</param>
        private static ResultType Check(EquipmentHardwareType hardwareType, EquipmentCatalogInfo catalog, EquipmentModel equipment,
            EditType editType, Collection<EquipmentModel> registered)
        {
            if (catalog == null)
            {
                return ResultType.Failed;
            }
            EquipmentType model = EquipmentManager.Instance.GetEquipmentType(catalog.CatalogName);
            string kind = model == null ? null : model.GetInfo("Type");
            if (!IsExpectedKind(hardwareType, kind))
            {
                return ResultType.CheckFailed_CatalogNo;
            }
            if (hardwareType == EquipmentHardwareType.ASF900 && catalog.SvrInfo == null)
            {
                return ResultType.AuthenticationFailed_FMServer;
            }
            string mac = catalog.MacAddress ?? string.Empty;
            if (editType == EditType.New)
            {
                if (mac.Length > 0 && registered != null)
                {
                    foreach (EquipmentModel item in registered)
                    {
                        if (string.Equals(item.MacAddress, mac, StringComparison.OrdinalIgnoreCase))
                        {
                            return ResultType.CheckFailed_Mac;
                        }
                    }
                }
            }
            else if (equipment != null)
            {
                if (!string.IsNullOrEmpty(equipment.MacAddress) && !string.Equals(equipment.MacAddress, mac, StringComparison.OrdinalIgnoreCase))
                {
                    return ResultType.CheckFailed_Mac;
                }
                if (!string.IsNullOrEmpty(equipment.CatalogName) && !string.Equals(equipment.CatalogName, catalog.CatalogName, StringComparison.OrdinalIgnoreCase))
                {
                    return ResultType.CheckFailed_CatalogNo;
                }
            }
            return ResultType.Success;
        }

        /// <summary>Whether the equipment catalog's kind ("Type") is the kind of hardware expected.</summary>
        private static bool IsExpectedKind(EquipmentHardwareType hardwareType, string kind)
        {
            switch (hardwareType)
            {
                case EquipmentHardwareType.ASF900:
                    return kind == "FMServer";
                case EquipmentHardwareType.POS:
                    return kind == "POS";
                case EquipmentHardwareType.EXDEVICE:
                    return kind == "Decoder" || kind == "Encoder";
                default:
                    return false;
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker != null)
            {
                worker.DoWork -= this.Worker_DoWork;
            }
            e.Result = this.GetEquipmentCatalogSetting();
        }

        private HttpConnection CreateConnection()
        {
            string proxyAddress = null;
            int proxyPort = 0;
            if (this._useProxy)
            {
                SystemSettingModel system = new SystemSettingModel();
                if (ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref system) == 0 && system != null)
                {
                    proxyAddress = system.HttpProxyAddress;
                    proxyPort = system.HttpProxyPortNo;
                }
            }
            return new HttpConnection(this._address, this._port, proxyAddress, proxyPort, this._useProxy && !string.IsNullOrEmpty(proxyAddress),
                this._userName, SecureStringConverter.Encode(this._password), this._ssl, this._authentication);
        }

        private Collection<EquipmentModel> RegisteredEquipment()
        {
            Collection<EquipmentModel> list = new Collection<EquipmentModel>();
            if (this._editType == EditType.New)
            {
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref list);
            }
            return list;
        }
    }
}
