using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Lorvolin.Bus.AdminConsole.PSSSDK;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>
    /// Reads the catalog of each device of a list (the devices to be registered or checked), in a background worker:
    /// the equipment and its cameras as the device reports them, the capability list of each camera, and the setting
    /// file of each recorder. A new device whose MAC address another registered equipment has is refused.
    /// </summary>
    public class EquipmentCatalogListSetting
    {
        private readonly object _sync = new object();

        /// <summary>Creates an empty list.</summary>
        public EquipmentCatalogListSetting()
        {
            this.EqSettingInfoList = new List<EquipmentSettingDataInfo>();
            this.RecorderPropertieDic = new Dictionary<string, RecorderBinModel>();
        }

        /// <summary>The devices read by the last run, with what was read from them.</summary>
        public List<EquipmentSettingDataInfo> EqSettingInfoList { get; private set; }

        /// <summary>The setting files of the recorders read, by MAC address.</summary>
        public Dictionary<string, RecorderBinModel> RecorderPropertieDic { get; private set; }

        /// <summary>Set to stop the run before the next device.</summary>
        public bool IsProgressCanceled { get; set; }

        /// <summary>
        /// Reads each device of the list when the worker runs (the worker is started here).
        /// The worker's result is <see cref="EqSettingInfoList"/>.
        /// </summary>
        /// <param name="worker">The worker; its progress is the share of devices read, in percent.</param>
        /// <param name="targets">The devices.</param>
        /// <param name="isSave">Whether the devices are read to be saved (the progress text counts them).</param>
        /// <param name="editType">Whether the devices are new (checked against the registered MAC addresses) or edited.</param>
        /// <param name="readRecorderSetting">Whether the setting file of each recorder is read.</param>
        /// <param name="connectionCompleted">Told of each device's result, or null.</param>
        /// <param name="checkRecorder">Whether a device must be a recorder to be taken.</param>
        public void GetEquipmentCatalogListSetting(BackgroundWorker worker, List<EquipmentSettingDataModel> targets, bool isSave,
            EquipmentCatalogSetting.EditType editType, bool readRecorderSetting,
            Action<EquipmentSettingDataModel, EquipmentCatalogSetting.ResultType> connectionCompleted, bool checkRecorder)
        {
            List<EquipmentSettingDataModel> list = targets == null ? new List<EquipmentSettingDataModel>() : new List<EquipmentSettingDataModel>(targets);
            this.Start(worker, (sender, e) =>
            {
                e.Result = this.ReadAll((BackgroundWorker)sender, list, editType, readRecorderSetting, connectionCompleted, checkRecorder);
            });
        }

        /// <summary>Reads the devices of the set-up screen (see <see cref="GetEquipmentCatalogListSetting"/>).</summary>
        public void GetEquipmentCatalogListSettingForSetup(BackgroundWorker worker, List<EquipmentSettingDataModel> targets,
            EquipmentCatalogSetting.EditType editType, Action<EquipmentSettingDataModel, EquipmentCatalogSetting.ResultType> connectionCompleted,
            bool isSave, bool checkRecorder)
        {
            this.GetEquipmentCatalogListSetting(worker, targets, isSave, editType, true, connectionCompleted, checkRecorder);
        }

        /// <summary>
        /// Checks that each device answers, when the worker runs (the worker is started here); each device's
        /// <see cref="EquipmentSettingDataModel.DeviceStatus"/> tells the outcome, and the worker's result is the list.
        /// </summary>
        public void CheckDeviceConnection(BackgroundWorker worker, List<EquipmentSettingDataModel> targets)
        {
            List<EquipmentSettingDataModel> list = targets == null ? new List<EquipmentSettingDataModel>() : new List<EquipmentSettingDataModel>(targets);
            this.Start(worker, (sender, e) =>
            {
                BackgroundWorker bw = (BackgroundWorker)sender;
                for (int i = 0; i < list.Count; i++)
                {
                    EquipmentCatalogInfo catalog;
                    list[i].DeviceStatus = ToDeviceStatus(CatalogInfoCgiSender.Send(CreateConnection(list[i]), out catalog));
                    Report(bw, i + 1, list.Count);
                }
                e.Result = list;
            });
        }

        /// <summary>Tells the state of a device from the answer to the catalog request.</summary>
        private static DeviceStatus ToDeviceStatus(CatalogInfoCallCgiResult answer)
        {
            switch (answer)
            {
                case CatalogInfoCallCgiResult.OK:
                    return DeviceStatus.Connected;
                case CatalogInfoCallCgiResult.Unknown:
                    return DeviceStatus.Timeout;
                case CatalogInfoCallCgiResult.INVALID_PARAMETER:
                    return DeviceStatus.UserAuthenticationDisconnected;
                case CatalogInfoCallCgiResult.IncompatibleModel:
                    return DeviceStatus.HttpModelError;
                default:
                    return DeviceStatus.HttpTypeError;
            }
        }

        /// <summary>
        /// Makes the registration data of a device from its catalog: the equipment as the device reports it, with
        /// its address and credentials as entered, and one camera per channel (keyed by channel until the
        /// database gives the IDs).
        /// </summary>
        private static EquipmentSettingDataInfo CreateInfo(EquipmentSettingDataModel target, EquipmentCatalogInfo catalog)
        {
            EquipmentModel equipment = new EquipmentModel
            {
                CatalogName = catalog.CatalogName ?? string.Empty,
                DispCatalogName = catalog.DispCatalogName ?? string.Empty,
                EquipmentType = catalog.EquipmentType,
                EquipmentName = string.IsNullOrEmpty(target.CameraName) ? (catalog.DispCatalogName ?? string.Empty) : target.CameraName,
                MacAddress = catalog.MacAddress ?? string.Empty,
                VersionNo = catalog.Version ?? string.Empty,
                TimeZone = catalog.TimeZone,
                TimeZoneType = catalog.SummertimeType,
                IPAddress = target.IpAddress,
                HttpPortNo = target.HttpPort,
                FtpPortNo = target.FtpPort,
                EquipmentLoginId = target.UserName ?? string.Empty,
                EquipmentLoginPass = target.Password ?? string.Empty,
                Authentication = (HttpConnection.AuthenticationType)target.Authentication,
                SslFlag = target.SslFlag,
                UseHttpFlag = target.ProxyFlag,
                UseFtpFlag = target.InterNetMode,
                TimeSync = target.TimeSync,
            };
            DateTime?[] on = catalog.GetSummertimeOnDateTimes();
            DateTime?[] off = catalog.GetSummertimeOffDateTimes();
            for (int i = 0; i < EquipmentCatalogInfo.SUMMERTIME_COUNT; i++)
            {
                typeof(EquipmentModel).GetProperty("SummerOnDateTime" + (i + 1)).SetValue(equipment, i < on.Length ? on[i] : null, null);
                typeof(EquipmentModel).GetProperty("SummerOffDateTime" + (i + 1)).SetValue(equipment, i < off.Length ? off[i] : null, null);
            }
            for (int terminal = 1; terminal <= EquipmentCatalogInfo.TERMINAL_COUNT; terminal++)
            {
                typeof(EquipmentModel).GetProperty("Terminal" + terminal + "Camera164").SetValue(equipment, catalog.GetTerminalRecordingCamera(terminal), null);
            }
            // A registered device keeps its registered camera names; the device's own titles are offered to replace them.
            EquipmentModel registered = target.IsRegistered ? target.RecorderInfo : null;
            foreach (CameraCatalogInfo camera in catalog.CameraCatalogInfoCollection)
            {
                if (equipment.CameraList.ContainsKey(camera.Channel))
                {
                    continue;
                }
                CameraModel registeredCamera = null;
                if (registered != null)
                {
                    registered.CameraList.TryGetValue(camera.Channel, out registeredCamera);
                }
                equipment.CameraList.Add(camera.Channel, new CameraModel
                {
                    ChannelId = camera.Channel,
                    CameraName = registeredCamera == null ? (camera.CameraTitle ?? string.Empty) : registeredCamera.CameraName,
                    CameraNameGetInfo = camera.CameraTitle ?? string.Empty,
                    CatalogName = camera.CatalogName ?? string.Empty,
                    DispCatalogName = camera.DispCatalogName ?? string.Empty,
                    IPAddress = camera.IPAddress ?? string.Empty,
                    HttpPortNo = camera.Port,
                    CameraLogId = camera.UserId ?? string.Empty,
                    TimeZone = camera.TimeZone,
                    VersionNo = equipment.VersionNo,
                    Authentication = equipment.Authentication,
                });
            }

            EquipmentSettingDataInfo info = new EquipmentSettingDataInfo
            {
                Source = target,
                No = target.No,
                ModelName = equipment.DispCatalogName,
                Version = equipment.VersionNo,
                CameraName = equipment.EquipmentName,
                EquipmentType = EquipmentSettingDataModel.AnalyzeEquipmentTypeFromCatalogName(equipment.CatalogName),
                IpAddress = target.IpAddress,
                HttpPort = target.HttpPort,
                FtpPort = target.FtpPort,
                MacAddress = equipment.MacAddress,
                UserName = target.UserName,
                Password = target.Password,
                Authentication = target.Authentication,
                SslFlag = target.SslFlag,
                ProxyFlag = target.ProxyFlag,
                InterNetMode = target.InterNetMode,
                TimeSync = target.TimeSync,
                IsRegistered = target.IsRegistered,
                OffLineFlag = target.OffLineFlag,
                OnLineEquipmentId = target.OnLineEquipmentId,
                OffLineEquipmentId = target.OffLineEquipmentId,
                TimeSyncSettingInfo = target.TimeSyncSettingInfo,
                RecorderInfo = equipment,
                DeviceStatus = DeviceStatus.Connected,
            };
            info.IsChangeEquipment = !string.IsNullOrEmpty(target.MacAddress)
                && !string.Equals(target.MacAddress, equipment.MacAddress, StringComparison.OrdinalIgnoreCase);
            info.IsChangeImpactCamera = registered != null && !registered.CameraList.Keys.SequenceEqual(equipment.CameraList.Keys);
            if (info.EquipmentType == EquipmentSettingType.NetworkMicrophone && target.NetworkMicInfoItemData == null)
            {
                // The save links the microphone to its camera and AV timing as registered (none for a new one).
                NetworkMicModel mic = null;
                if (registered != null && registered.CameraList.Count > 0)
                {
                    ASDBRemoteObjectManager.Instance.ASDB.GetSelectNetworkMicSetting(registered.CameraList.Values[0].CameraId, ref mic);
                }
                target.NetworkMicInfoItemData = mic == null
                    ? new NetworkMicInfoItem()
                    : new NetworkMicInfoItem { CameraId = mic.LinkageCameraId, AvTiming = mic.AVTimingRevision };
            }
            return info;
        }

        private List<EquipmentSettingDataInfo> ReadAll(BackgroundWorker worker, List<EquipmentSettingDataModel> targets,
            EquipmentCatalogSetting.EditType editType, bool readRecorderSetting,
            Action<EquipmentSettingDataModel, EquipmentCatalogSetting.ResultType> connectionCompleted, bool checkRecorder)
        {
            List<EquipmentSettingDataInfo> result = new List<EquipmentSettingDataInfo>();
            Dictionary<string, RecorderBinModel> recorders = new Dictionary<string, RecorderBinModel>();
            Collection<EquipmentModel> registered = new Collection<EquipmentModel>();
            if (editType == EquipmentCatalogSetting.EditType.New)
            {
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref registered);
            }
            for (int i = 0; i < targets.Count; i++)
            {
                if (this.IsProgressCanceled)
                {
                    break;
                }
                EquipmentSettingDataModel target = targets[i];
                EquipmentSettingDataInfo info;
                EquipmentCatalogSetting.ResultType outcome = this.ReadOne(target, registered, readRecorderSetting, checkRecorder, recorders, out info);
                if (info != null)
                {
                    result.Add(info);
                }
                if (connectionCompleted != null)
                {
                    connectionCompleted(target, outcome);
                }
                Report(worker, i + 1, targets.Count);
            }
            lock (this._sync)
            {
                this.EqSettingInfoList = result;
                this.RecorderPropertieDic = recorders;
            }
            return result;
        }

        /// <summary>Reads one device; <paramref name="registered"/> holds the equipment a new device may not be (none for edited devices).</summary>
        private EquipmentCatalogSetting.ResultType ReadOne(EquipmentSettingDataModel target, Collection<EquipmentModel> registered, bool readRecorderSetting,
            bool checkRecorder, Dictionary<string, RecorderBinModel> recorders, out EquipmentSettingDataInfo info)
        {
            info = null;
            HttpConnection connection = CreateConnection(target);
            EquipmentCatalogInfo catalog;
            EquipmentCatalogSetting.ResultType outcome = EquipmentCatalogSetting.ToResult(CatalogInfoCgiSender.Send(connection, out catalog));
            if (outcome != EquipmentCatalogSetting.ResultType.Success)
            {
                APLog.Print("EquipmentCatalogListSetting", APLog.LogLevel.WARN, target.IpAddress + ":" + target.HttpPort + " " + outcome);
                return outcome;
            }
            info = CreateInfo(target, catalog);
            if (checkRecorder && info.EquipmentType != EquipmentSettingType.Recorder)
            {
                info = null;
                return EquipmentCatalogSetting.ResultType.ERROR_CATALOG;
            }
            string mac = info.MacAddress;
            if (mac.Length > 0 && registered != null && registered.Any(e => e.EquipmentId != target.OnLineEquipmentId
                && string.Equals(e.MacAddress, mac, StringComparison.OrdinalIgnoreCase)))
            {
                info = null;
                return EquipmentCatalogSetting.ResultType.CheckFailed_Mac;
            }
            if (info.EquipmentType == EquipmentSettingType.Camera && HasCapabilityList(info.RecorderInfo.CatalogName))
            {
                // The camera's list tells its pan/tilt type; the camera is taken without it when the list lacks it.
                CapabilityInfoItem capability = CapabilityCgiSender.Send(connection);
                if (capability == null || capability.Result != CapabilityCgiResult.OK || !CapabilityInfoCommon.CheckCamera(capability.ConvertedData)
                    || !CapabilityInfoCommon.CheckDefaultPanTiltType(capability.ConvertedData))
                {
                    return EquipmentCatalogSetting.ResultType.LACK_OF_PTZ_INFORMATION;
                }
                CapabilityInfoManager.Instance.AddTemp(info.ModelName, info.Version, capability.Data);
            }
            if (readRecorderSetting && info.EquipmentType == EquipmentSettingType.Recorder && !string.IsNullOrEmpty(info.MacAddress))
            {
                RecorderBinModel bin = RecorderBinFile.Download(connection, RecorderBinFile.LocalPath(info.MacAddress));
                if (bin == null)
                {
                    return EquipmentCatalogSetting.ResultType.FailureFileDownload;
                }
                recorders[info.MacAddress] = bin;
            }
            return outcome;
        }

        /// <summary>Whether the equipment catalog says the model gives a capability list.</summary>
        private static bool HasCapabilityList(string catalogName)
        {
            EquipmentType model = EquipmentManager.Instance.GetEquipmentType(catalogName);
            return model != null && string.Equals(model.GetInfo("CapabilityInfo"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        private void Start(BackgroundWorker worker, DoWorkEventHandler work)
        {
            this.IsProgressCanceled = false;
            worker.WorkerReportsProgress = true;
            worker.DoWork += work;
            worker.RunWorkerAsync();
        }

        private static void Report(BackgroundWorker worker, int done, int total)
        {
            if (worker != null && worker.WorkerReportsProgress)
            {
                worker.ReportProgress(total == 0 ? 100 : done * 100 / total);
            }
        }

        private static HttpConnection CreateConnection(EquipmentSettingDataModel target)
        {
            return new HttpConnection(target.IpAddress, target.HttpPort, null, 0, false, target.UserName, SecureStringConverter.Encode(target.Password), target.SslFlag,
                (HttpConnection.AuthenticationType)target.Authentication);
        }
    }
}
