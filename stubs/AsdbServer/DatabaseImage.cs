// Stand-in for the database service of the server PC: a saved copy of all its tables (a database backup).
using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>Every table of the database as one serializable object.</summary>
    [Serializable]
    public sealed class DatabaseImage
    {
        public List<UserRecord> Users;
        public Dictionary<int, List<string>> Levels;
        public Dictionary<Type, object> Settings;
        public List<EquipmentModel> Equipments;
        public List<EquipmentModel> OffLineEquipments;
        public Dictionary<int, OffLineSettings> OffLineExtras;
        public List<GroupSettingModel> Groups;
        public List<HierarchySettingModel> HierarchyFolders;
        public List<HierarchyGroupModel> HierarchyGroups;
        public List<SequenceRecord> Sequences;
        public List<MapSettingModel> Maps;
        public Dictionary<int, int> ControllerCameras;
        public Dictionary<int, int> ControllerGroups;
        public Dictionary<int, int> ControllerSequences;
        public Dictionary<int, int> ExternalCameras;
        public Dictionary<int, int> ExternalGroups;
        public Dictionary<int, int> ExternalSequences;
        public List<AlarmLinkageModel> AlarmLinkages;
        public List<ExDeviceLinkageModel> ExDeviceLinkages;
        public Dictionary<int, Dictionary<int, POSLinkageCameraModel>> PosLinkages;
        public Dictionary<int, FMServerInfoModel> FMServers;
        public Dictionary<int, ServerNodeInfoData> FMServerNodes;
        public List<NetworkMicModel> NetworkMics;
        public Dictionary<int, PCMORSettingModel> PcMorSettings;
        public Dictionary<int, List<PresetInfoModel>> Presets;
        public HashSet<int> AuxNamedCameras;
        public Dictionary<int, int> FishEyeCrops;
        public Dictionary<int, SortedDictionary<int, FishEyeChannel>> FishEyeChannels;
        public List<CalServerSettingModel> CalServers;
        public List<MailSettingData> Mails;
        public List<LogInfoModel> Logs;
        public Dictionary<string, string> ReportTypes;

        /// <summary>The values of the server's registry section ASM300_Setting (filled by the service manager).</summary>
        public Dictionary<string, string> Registry;
    }
}
