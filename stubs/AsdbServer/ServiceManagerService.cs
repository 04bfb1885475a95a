// Stand-in for the service manager of the server PC (SMRemoteObject): starts, stops and restarts its services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Linq;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// Answers service state and start/stop/restart requests by changing the server state (the HTTP server
    /// service, HttpServerService, serves as the external connection and access log settings say); saves the
    /// database with the registry section ASM300_Setting into a file
    /// (&lt;AsdbData SyncDateTime=".."&gt;&lt;Image&gt;serialized tables&lt;/Image&gt;&lt;/AsdbData&gt;),
    /// restores both from one, and returns the database to its seed.
    /// </summary>
    public sealed class ServiceManagerService : MarshalByRefObject, IDBMaintenance
    {
        /// <summary>Attribute of a master data file's root element holding the time it was taken (yyyyMMddHHmmssfff).</summary>
        public const string SYNC_ATTRIBUTE = "SyncDateTime";

        private const int OK = (int)RetValue.OK;
        private const int ERR = (int)RetValue.ERR;

        /// <summary>The settings of the file could not be imported.</summary>
        private const int REGISTRY_ERROR = (int)StatusCheck.ResultValue.RegistryError;

        /// <summary>The registry section the saved file carries (System GUI, drawing and HD300 settings).</summary>
        private const string SETTING_SECTION = "ASM300_Setting";

        private readonly object _lock = new object();
        private readonly ServerState _state;
        private readonly AsdbData _data;
        private readonly RegistryService _registry;
        private RestoreReport _report = new RestoreReport();
        private HttpServerService _httpServer;

        public ServiceManagerService(ServerState state, AsdbData data, RegistryService registry)
        {
            _state = state;
            _data = data;
            _registry = registry;
        }

        public bool StopCheckTimeLineServerService()
        {
            return !_state.TimeLineServiceRunning;
        }

        public void StartTimeLineServerService()
        {
            _state.TimeLineServiceRunning = true;
        }

        public void StopTimeLineServerService()
        {
            _state.TimeLineServiceRunning = false;
        }

        public void ReStartTimeLineServerService()
        {
            _state.TimeLineServiceRunning = false;
            _state.TimeLineServiceRunning = true;
        }

        public bool StopCheckHttpServerService()
        {
            lock (_lock)
            {
                return _httpServer == null || !_httpServer.IsListening;
            }
        }

        public void StartHttpServerService()
        {
            lock (_lock)
            {
                if (_httpServer != null)
                {
                    return;
                }
                HttpServerService server;
                lock (_data.Lock)
                {
                    server = new HttpServerService(_data.GetSetting<ExternalConnInfoSettingModel>(), _data.GetSetting<ExternalAccessLogModel>());
                }
                try
                {
                    server.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("HTTP server service not started: " + ex.Message);
                    server.Dispose();
                    return;
                }
                _httpServer = server;
            }
        }

        public void StopHttpServerService()
        {
            lock (_lock)
            {
                if (_httpServer != null)
                {
                    _httpServer.Dispose();
                    _httpServer = null;
                }
            }
        }

        public void ReStartHttpServerService()
        {
            StopHttpServerService();
            StartHttpServerService();
        }

        public bool RestartASMServices()
        {
            _state.RestartAsmServices();
            return true; // the services are back after the restart: no call stops them
        }

        public int SaveDBData(string filePath)
        {
            _state.SaveCancelled = false;
            DatabaseImage image;
            DateTime taken;
            lock (_data.Lock)
            {
                image = _data.TakeImage();
                taken = _data.LastUpdate;
            }
            image.Registry = _registry.GetSection(SETTING_SECTION);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, image);
                    new XDocument(new XElement("AsdbData",
                        new XAttribute(SYNC_ATTRIBUTE, taken.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture)),
                        new XElement("Image", Convert.ToBase64String(stream.ToArray())))).Save(filePath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Save of the database failed: " + ex.Message);
                return ERR;
            }
            return _state.SaveCancelled ? ERR : OK;
        }

        public int LoadDBData(string filePath)
        {
            return Restore(filePath);
        }

        public int InitializeDBData()
        {
            lock (_data.Lock)
            {
                _data.Reset();
                _report = new RestoreReport();
            }
            return OK;
        }

        public int SyncDBData(string filePath)
        {
            _state.SyncCancelled = false;
            int result = Restore(filePath);
            return _state.SyncCancelled ? ERR : result;
        }

        public int SaveTLDBData(string filePath)
        {
            lock (_data.Lock)
            {
                try
                {
                    new XDocument(new XElement("TimeLine", _data.TimeLineRows.Select(pair =>
                        new XElement("Table", new XAttribute("Name", pair.Key), new XAttribute("Rows", pair.Value))))).Save(filePath);
                    return OK;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Save of the timeline data failed: " + ex.Message);
                    return ERR;
                }
            }
        }

        public int LoadTLDBData(string filePath)
        {
            try
            {
                List<XElement> tables = XDocument.Load(filePath).Root.Elements("Table").ToList();
                lock (_data.Lock)
                {
                    tables.ForEach(t => _data.TimeLineRows[(string)t.Attribute("Name")] = (int)t.Attribute("Rows"));
                    _data.Touch();
                }
                return OK;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Restore of the timeline data failed: " + ex.Message);
                return ERR;
            }
        }

        public RestoreReport GetRestoreReport()
        {
            return _report;
        }

        public bool CheckASMServices()
        {
            return true; // no call can stop the ASM services
        }

        public void SaveDBDataCancel()
        {
            _state.SaveCancelled = true;
        }

        public void SyncDBDataCancel()
        {
            _state.SyncCancelled = true;
        }

        public void InitDBDataForLite()
        {
            InitializeDBData();
        }

        public void GetSyncDBDt(string filePath, ref string syncDateTime)
        {
            syncDateTime = string.Empty;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return;
            }
            try
            {
                using (XmlReader reader = XmlReader.Create(filePath))
                {
                    if (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        syncDateTime = reader.GetAttribute(SYNC_ATTRIBUTE) ?? string.Empty;
                    }
                }
            }
            catch (XmlException)
            {
                // not a master data file: it holds no time
            }
        }

        /// <summary>Replaces the database with the file's, leaving out equipments of a kind it does not know.</summary>
        private int Restore(string filePath)
        {
            DatabaseImage image;
            try
            {
                byte[] bytes = Convert.FromBase64String(XDocument.Load(filePath).Root.Element("Image").Value);
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    image = (DatabaseImage)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Restore of the database failed: " + ex.Message);
                _report = new RestoreReport();
                _report.ErrorDataList.Add(Path.GetFileName(filePath));
                return ERR;
            }
            RestoreReport report = new RestoreReport();
            LeaveOutUnknownEquipments(image, report);
            lock (_data.Lock)
            {
                _data.RestoreImage(image);
                _report = report;
            }
            try
            {
                _registry.RestoreSection(SETTING_SECTION, image.Registry);
            }
            catch (Exception ex)
            {
                // a file without the section, or a registry file that can't be written
                Console.WriteLine("Restore of the settings failed: " + ex.Message);
                return REGISTRY_ERROR;
            }
            return OK;
        }

        private static void LeaveOutUnknownEquipments(DatabaseImage image, RestoreReport report)
        {
            foreach (EquipmentModel equipment in image.Equipments.Where(e => !Enum.IsDefined(typeof(DBEquipmentType), e.EquipmentType)).ToList())
            {
                image.Equipments.Remove(equipment);
                Dictionary<int, CameraModel> cameras = equipment.CameraList.Values.ToDictionary(c => c.CameraId);
                report.OtherEquipmentList.Add(Info(equipment, null, null, null));
                foreach (GroupSettingModel group in image.Groups)
                {
                    foreach (GroupSettingInfoModel info in group.SettingInfoCollection.Where(i => cameras.ContainsKey(i.CameraId)).ToList())
                    {
                        group.SettingInfoCollection.Remove(info);
                        report.OtherEquipmentGroupList.Add(Info(equipment, cameras[info.CameraId], group.GroupName, null));
                    }
                }
                foreach (MapSettingModel map in image.Maps)
                {
                    foreach (CameraSettingInfoModel info in map.CameraSettingInfoCollection.Where(i => cameras.ContainsKey(i.OriginCameraId)).ToList())
                    {
                        map.CameraSettingInfoCollection.Remove(info);
                        report.OtherEquipmentMapList.Add(Info(equipment, cameras[info.OriginCameraId], null, map.MapName));
                    }
                }
            }
        }

        private static SqlApplyOldDatabaseSetting.RecorderCameraInfo Info(EquipmentModel equipment, CameraModel camera, string groupName, string mapName)
        {
            return new SqlApplyOldDatabaseSetting.RecorderCameraInfo
            {
                recorderId = equipment.EquipmentId.ToString(CultureInfo.InvariantCulture),
                recorderName = equipment.EquipmentName ?? string.Empty,
                recorderCatalogName = equipment.CatalogName ?? string.Empty,
                cameraName = camera != null ? camera.CameraName ?? string.Empty : string.Empty,
                cameraCatalogName = camera != null ? camera.CatalogName ?? string.Empty : string.Empty,
                groupName = groupName ?? string.Empty,
                mapName = mapName ?? string.Empty,
            };
        }

        /// <summary>Lives as long as the stand-in runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
