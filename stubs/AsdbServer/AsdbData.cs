// Stand-in for the database service of the server PC: its tables, kept in memory and seeded from AsdbSeed.xml.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// The stand-in's database: every table the database service keeps, one lock for all of them.
    /// </summary>
    public sealed class AsdbData
    {
        /// <summary>Kinds of log entries (LogInfoModel.CategoryDiv).</summary>
        public const int LOG_ALARM = 0;

        /// <summary>Namespaces of the settings models a seed element may name.</summary>
        private static readonly string[] SettingNamespaces =
        {
            "Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel",
            "Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel",
            "Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel",
            "Lorvolin.Bus.Asx.Logic.Setting",
            "Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel",
        };

        private readonly string _seedPath;

        public AsdbData(string seedPath)
        {
            _seedPath = seedPath;
            Lock = new object();
            Reset();
        }

        public object Lock { get; private set; }

        /// <summary>When a table was last changed (IASDB.GetDBSyncDt).</summary>
        public DateTime LastUpdate { get; private set; }

        public Table<UserRecord> Users { get; private set; }
        public Dictionary<int, List<string>> Levels { get; private set; }
        public Dictionary<Type, object> Settings { get; private set; }
        public Table<EquipmentModel> Equipments { get; private set; }
        public Table<EquipmentModel> OffLineEquipments { get; private set; }
        public Dictionary<int, OffLineSettings> OffLineExtras { get; private set; }
        public Table<GroupSettingModel> Groups { get; private set; }
        public List<HierarchySettingModel> HierarchyFolders { get; set; }
        public List<HierarchyGroupModel> HierarchyGroups { get; set; }
        public Table<SequenceRecord> Sequences { get; private set; }
        public Table<MapSettingModel> Maps { get; private set; }
        public Dictionary<int, int> ControllerCameras { get; private set; }
        public Dictionary<int, int> ControllerGroups { get; private set; }
        public Dictionary<int, int> ControllerSequences { get; private set; }
        public Dictionary<int, int> ExternalCameras { get; private set; }
        public Dictionary<int, int> ExternalGroups { get; private set; }
        public Dictionary<int, int> ExternalSequences { get; private set; }
        public Table<AlarmLinkageModel> AlarmLinkages { get; private set; }
        public Table<ExDeviceLinkageModel> ExDeviceLinkages { get; private set; }
        public Dictionary<int, Dictionary<int, POSLinkageCameraModel>> PosLinkages { get; private set; }
        public Dictionary<int, FMServerInfoModel> FMServers { get; private set; }
        public Dictionary<int, ServerNodeInfoData> FMServerNodes { get; private set; }
        public Table<NetworkMicModel> NetworkMics { get; private set; }
        public Dictionary<int, PCMORSettingModel> PcMorSettings { get; private set; }
        public Dictionary<int, List<PresetInfoModel>> Presets { get; private set; }
        public HashSet<int> AuxNamedCameras { get; private set; }
        public Dictionary<int, int> FishEyeCrops { get; private set; }
        public Table<CalServerSettingModel> CalServers { get; private set; }
        public Table<MailSettingData> Mails { get; private set; }
        public Table<LogInfoModel> Logs { get; private set; }
        public Dictionary<int, SortedDictionary<int, FishEyeChannel>> FishEyeChannels { get; private set; }
        public Dictionary<string, int> TimeLineRows { get; private set; }
        public Dictionary<string, string> ReportTypes { get; private set; }

        /// <summary>Marks the database changed.</summary>
        public void Touch()
        {
            LastUpdate = DateTime.Now;
        }

        /// <summary>Empties every table and reads the seed file again.</summary>
        public void Reset()
        {
            Users = new Table<UserRecord>(u => u.User.UserSeq, (u, k) => u.User.UserSeq = k);
            Levels = new Dictionary<int, List<string>>();
            Settings = new Dictionary<Type, object>();
            Equipments = new Table<EquipmentModel>(e => e.EquipmentId, (e, k) => e.EquipmentId = k);
            OffLineEquipments = new Table<EquipmentModel>(e => e.EquipmentId, (e, k) => e.EquipmentId = k);
            OffLineExtras = new Dictionary<int, OffLineSettings>();
            Groups = new Table<GroupSettingModel>(g => g.CameraGroupSeq, (g, k) => g.CameraGroupSeq = k);
            HierarchyFolders = new List<HierarchySettingModel>();
            HierarchyGroups = new List<HierarchyGroupModel>();
            Sequences = new Table<SequenceRecord>(s => s.Sequence.SequenceSeq, (s, k) => s.Sequence.SequenceSeq = k);
            Maps = new Table<MapSettingModel>(m => m.MapSeq, (m, k) => m.MapSeq = k);
            ControllerCameras = new Dictionary<int, int>();
            ControllerGroups = new Dictionary<int, int>();
            ControllerSequences = new Dictionary<int, int>();
            ExternalCameras = new Dictionary<int, int>();
            ExternalGroups = new Dictionary<int, int>();
            ExternalSequences = new Dictionary<int, int>();
            AlarmLinkages = new Table<AlarmLinkageModel>(a => a.AlarmLinkageID, (a, k) => a.AlarmLinkageID = k);
            ExDeviceLinkages = new Table<ExDeviceLinkageModel>(a => a.ExDeviceLinkageID, (a, k) => a.ExDeviceLinkageID = k);
            PosLinkages = new Dictionary<int, Dictionary<int, POSLinkageCameraModel>>();
            FMServers = new Dictionary<int, FMServerInfoModel>();
            FMServerNodes = new Dictionary<int, ServerNodeInfoData>();
            NetworkMics = new Table<NetworkMicModel>(m => m.NetworkMicId, (m, k) => m.NetworkMicId = k);
            PcMorSettings = new Dictionary<int, PCMORSettingModel>();
            Presets = new Dictionary<int, List<PresetInfoModel>>();
            AuxNamedCameras = new HashSet<int>();
            FishEyeCrops = new Dictionary<int, int>();
            CalServers = new Table<CalServerSettingModel>(c => c.CalServerID, (c, k) => c.CalServerID = k);
            Mails = new Table<MailSettingData>(m => m.MailID, (m, k) => m.MailID = k);
            Logs = new Table<LogInfoModel>(l => l.LogSeq, (l, k) => l.LogSeq = k);
            FishEyeChannels = new Dictionary<int, SortedDictionary<int, FishEyeChannel>>();
            TimeLineRows = new Dictionary<string, int> { { "TimeLineInfo", 0 }, { "TimeLineColRangeInfo", 0 }, { "TimeLineColError", 0 } };
            ReportTypes = new Dictionary<string, string>();
            if (_seedPath != null && File.Exists(_seedPath))
            {
                Seed(XDocument.Load(_seedPath).Root);
            }
            Touch();
        }

        /// <summary>A copy of every table (the timeline tables aside).</summary>
        public DatabaseImage TakeImage()
        {
            return Copy(new DatabaseImage
            {
                Users = Users.All(), Levels = Levels, Settings = Settings,
                Equipments = Equipments.All(), OffLineEquipments = OffLineEquipments.All(),
                OffLineExtras = OffLineExtras,
                Groups = Groups.All(), HierarchyFolders = HierarchyFolders, HierarchyGroups = HierarchyGroups, Sequences = Sequences.All(), Maps = Maps.All(),
                ControllerCameras = ControllerCameras, ControllerGroups = ControllerGroups, ControllerSequences = ControllerSequences,
                ExternalCameras = ExternalCameras, ExternalGroups = ExternalGroups, ExternalSequences = ExternalSequences,
                AlarmLinkages = AlarmLinkages.All(), ExDeviceLinkages = ExDeviceLinkages.All(), PosLinkages = PosLinkages,
                FMServers = FMServers, FMServerNodes = FMServerNodes, NetworkMics = NetworkMics.All(), PcMorSettings = PcMorSettings,
                Presets = Presets, AuxNamedCameras = AuxNamedCameras, FishEyeCrops = FishEyeCrops, FishEyeChannels = FishEyeChannels,
                CalServers = CalServers.All(), Mails = Mails.All(), Logs = Logs.All(), ReportTypes = ReportTypes,
            });
        }

        /// <summary>Replaces every table (the timeline tables aside) with the copy's.</summary>
        public void RestoreImage(DatabaseImage image)
        {
            image = Copy(image);
            Refill(Users, image.Users);
            Levels = image.Levels;
            Settings = image.Settings;
            Refill(Equipments, image.Equipments);
            Refill(OffLineEquipments, image.OffLineEquipments);
            OffLineExtras = image.OffLineExtras;
            Refill(Groups, image.Groups);
            HierarchyFolders = image.HierarchyFolders;
            HierarchyGroups = image.HierarchyGroups;
            Refill(Sequences, image.Sequences);
            Refill(Maps, image.Maps);
            ControllerCameras = image.ControllerCameras;
            ControllerGroups = image.ControllerGroups;
            ControllerSequences = image.ControllerSequences;
            ExternalCameras = image.ExternalCameras;
            ExternalGroups = image.ExternalGroups;
            ExternalSequences = image.ExternalSequences;
            Refill(AlarmLinkages, image.AlarmLinkages);
            Refill(ExDeviceLinkages, image.ExDeviceLinkages);
            PosLinkages = image.PosLinkages;
            FMServers = image.FMServers;
            FMServerNodes = image.FMServerNodes;
            Refill(NetworkMics, image.NetworkMics);
            PcMorSettings = image.PcMorSettings;
            Presets = image.Presets;
            AuxNamedCameras = image.AuxNamedCameras;
            FishEyeCrops = image.FishEyeCrops;
            FishEyeChannels = image.FishEyeChannels;
            Refill(CalServers, image.CalServers);
            Refill(Mails, image.Mails);
            Refill(Logs, image.Logs);
            ReportTypes = image.ReportTypes;
            Touch();
        }

        private static void Refill<T>(Table<T> table, List<T> rows) where T : class
        {
            table.Clear();
            rows.ForEach(row => table.Insert(row));
        }

        /// <summary>Reads the report types of the seed file again.</summary>
        public void ReloadReportTypes()
        {
            ReportTypes.Clear();
            if (_seedPath != null && File.Exists(_seedPath))
            {
                foreach (XElement element in XDocument.Load(_seedPath).Root.Elements("ReportType"))
                {
                    ReportTypes[(string)element.Attribute("Id")] = (string)element.Attribute("Name");
                }
            }
        }

        /// <summary>The stored setting of the kind (a new one when none is stored), as a copy.</summary>
        public T GetSetting<T>() where T : class, new()
        {
            object value;
            return Settings.TryGetValue(typeof(T), out value) ? Copy((T)value) : new T();
        }

        /// <summary>Stores the setting of the kind.</summary>
        public void SetSetting<T>(T value) where T : class
        {
            Settings[typeof(T)] = Copy(value);
            Touch();
        }

        /// <summary>Every camera of the on-line equipments (copies).</summary>
        public List<CameraModel> AllCameras()
        {
            return Equipments.All().SelectMany(e => e.CameraList.Values).ToList();
        }

        /// <summary>The camera with the id among the on-line equipments (a copy); null when there is none.</summary>
        public CameraModel FindCamera(int cameraId)
        {
            return AllCameras().FirstOrDefault(c => c.CameraId == cameraId);
        }

        /// <summary>A camera id no camera of an on-line or off-line equipment has.</summary>
        public int NextCameraId()
        {
            IEnumerable<int> ids = Equipments.All().Concat(OffLineEquipments.All()).SelectMany(e => e.CameraList.Values).Select(c => c.CameraId);
            return ids.DefaultIfEmpty(0).Max() + 1;
        }

        /// <summary>A deep copy (through serialization, as the remote call would make).</summary>
        public static T Copy<T>(T value) where T : class
        {
            if (value == null)
            {
                return null;
            }
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, value);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        #region Seed

        private void Seed(XElement root)
        {
            foreach (XElement element in root.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "Level":
                        Levels[Int(element, "No")] = element.Elements("Category").Select(c => c.Value.Trim()).ToList();
                        break;
                    case "User":
                        SeedUser(element);
                        break;
                    case "Equipment":
                        SeedEquipment(element);
                        break;
                    case "Sequence":
                        SequenceRecord sequence = new SequenceRecord { Sequence = Fill(new SequenceListModel(), element) };
                        sequence.GroupSeqs.AddRange(element.Elements("Group").Select(g => Int(g, "Seq")));
                        Sequences.Insert(sequence);
                        break;
                    case "Group":
                        GroupSettingModel group = Fill(new GroupSettingModel(), element);
                        foreach (XElement area in element.Elements("Area"))
                        {
                            group.SettingInfoCollection.Add(Fill(new GroupSettingInfoModel(), area));
                        }
                        Groups.Insert(group);
                        break;
                    case "ControllerCameraNumber":
                        ControllerCameras[Int(element, "Number")] = Int(element, "CameraId");
                        break;
                    case "ControllerGroupNumber":
                        ControllerGroups[Int(element, "Number")] = Int(element, "GroupSeq");
                        break;
                    case "ControllerSequenceNumber":
                        ControllerSequences[Int(element, "Number")] = Int(element, "SequenceSeq");
                        break;
                    case "ExternalCameraNumber":
                        ExternalCameras[Int(element, "Number")] = Int(element, "CameraId");
                        break;
                    case "ExternalGroupNumber":
                        ExternalGroups[Int(element, "Number")] = Int(element, "GroupSeq");
                        break;
                    case "ExternalSequenceNumber":
                        ExternalSequences[Int(element, "Number")] = Int(element, "SequenceSeq");
                        break;
                    case "Preset":
                        int presetCamera = Int(element, "CameraId");
                        if (!Presets.ContainsKey(presetCamera))
                        {
                            Presets[presetCamera] = new List<PresetInfoModel>();
                        }
                        Presets[presetCamera].Add(Fill(new PresetInfoModel(), element));
                        break;
                    case "FishEyeCrop":
                        FishEyeCrops[Int(element, "CameraId")] = Int(element, "Type");
                        break;
                    case "AuxName":
                        AuxNamedCameras.Add(Int(element, "CameraId"));
                        break;
                    case "CalServer":
                        CalServers.Insert(Fill(new CalServerSettingModel(), element));
                        break;
                    case "Mail":
                        Mails.Insert(Fill(new MailSettingData(), element));
                        break;
                    case "AlarmLog":
                        LogInfoModel log = Fill(new LogInfoModel(), element);
                        log.CategoryDiv = LOG_ALARM;
                        // the local time and day of week (1: Sunday) of the event, as the report searches and shows them
                        log.SearchDateTime = new AsDateTime(log.OutbreakTime, log.TimeZone, log.SummerTimeFlag).LocalTime;
                        log.SearchDayOfWeek = (int)log.SearchDateTime.DayOfWeek + 1;
                        Logs.Insert(log);
                        break;
                    case "TimeLine":
                        TimeLineRows[(string)element.Attribute("Table")] = Int(element, "Rows");
                        break;
                    case "ReportType":
                        ReportTypes[(string)element.Attribute("Id")] = (string)element.Attribute("Name");
                        break;
                    default:
                        SeedSetting(element);
                        break;
                }
            }
        }

        private void SeedUser(XElement element)
        {
            UserRecord user = new UserRecord { User = Fill(new UserDataModel(), element) };
            user.Password = (string)element.Attribute("Password") ?? string.Empty;
            user.PasswordValidDays = Int(element, "PasswordValidDays");
            string limit = (string)element.Attribute("PasswordLimit");
            user.PasswordLimit = string.IsNullOrEmpty(limit) ? (DateTime?)null : DateTime.Parse(limit, CultureInfo.InvariantCulture);
            user.EnableEquipments.AddRange(element.Elements("EnableEquipment").Select(e => Int(e, "Id")));
            user.EnableCameras.AddRange(element.Elements("EnableCamera").Select(e => Int(e, "Id")));
            Users.Insert(user);
        }

        private void SeedEquipment(XElement element)
        {
            EquipmentModel equipment = Fill(new EquipmentModel(), element);
            foreach (XElement cameraElement in element.Elements("Camera"))
            {
                CameraModel camera = Fill(new CameraModel(), cameraElement);
                camera.EquipmentId = equipment.EquipmentId;
                equipment.CameraList[camera.ChannelId] = camera;
            }
            bool offLine = (bool?)element.Attribute("OffLine") ?? false;
            (offLine ? OffLineEquipments : Equipments).Insert(equipment);
        }

        /// <summary>An element named after a model of the database contract is the stored setting of that kind.</summary>
        private void SeedSetting(XElement element)
        {
            Type type = SettingNamespaces
                .Select(ns => typeof(UserDataModel).Assembly.GetType(ns + "." + element.Name.LocalName))
                .FirstOrDefault(t => t != null && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null);
            if (type == null)
            {
                throw new InvalidDataException("Unknown seed element: " + element.Name.LocalName);
            }
            Settings[type] = Fill(Activator.CreateInstance(type), element);
        }

        /// <summary>Sets the properties the element's attributes name.</summary>
        private static T Fill<T>(T target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                PropertyInfo[] properties = target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo property = properties.FirstOrDefault(p => p.Name == name)
                    ?? properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (property == null || !property.CanWrite)
                {
                    continue;
                }
                property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
            return target;
        }

        private static object Convert(string text, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string))
            {
                return text;
            }
            if (string.IsNullOrEmpty(text) && target != type)
            {
                return null;
            }
            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }
            if (target == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        private static int Int(XElement element, string name)
        {
            return int.Parse((string)element.Attribute(name) ?? "0", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
