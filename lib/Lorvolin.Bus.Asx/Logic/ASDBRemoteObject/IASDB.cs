using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>
    /// The database service of the server PC, reached over .NET Remoting as
    /// ASDBRemoteObjectManager.Instance.ASDB. Unless a member says otherwise, an int result is a
    /// RetValue: 0 when the call did its work, RetValue.ERR when the data was not found or not written.
    /// Models are passed by value (serialized): a change to a model is stored only by an update call.
    /// </summary>
    public interface IASDB
    {
        #region Users and log-on

        /// <summary>Checks a log-on: 0 when the user exists and the password matches, 1 otherwise.
        /// On success the user's admin flag and start-up monitor settings are returned.</summary>
        int UserAuthentication(string userId, string password, ref int adminFlag, ref int startMonitorStatus,
            ref int startGroupSeq, ref int startSequenceSeq);

        /// <summary>The sequence number of the user with the log-on name, 0 when there is none.</summary>
        int GetUserCheckInfo(string userId);

        /// <summary>Reads the user with the sequence number.</summary>
        int GetUserInfo(int userSeq, ref UserDataModel userData);

        /// <summary>Reads every user.</summary>
        int GetUserList(ref Collection<UserDataModel> users);

        /// <summary>Registers a user (a new UserSeq is given) with the password; RetValue.ERR when the UserId is in use.</summary>
        int AddUserInfo(UserDataModel user, string password);

        /// <summary>Rewrites the user with user.UserSeq, and the password unless it is empty;
        /// RetValue.ERR when the user is unknown or the UserId belongs to another user.</summary>
        int UpdateUserInfo(UserDataModel user, string password);

        /// <summary>Deletes the users; RetValue.ERR (nothing deleted) when no administrator would be left.</summary>
        int DeleteUserInfo(Collection<int> userSeqList);

        /// <summary>Reads the function categories the operation level grants (only "default" for an unknown level).</summary>
        int GetLevelSetting(int level, ref LevelSettingModel levelSetting);

        /// <summary>Replaces the function categories the operation level grants.</summary>
        int UpdateLevelSetting(int level, LevelSettingModel levelSetting);

        /// <summary>Reads the logged-on user's account, level, granted categories and camera partition.</summary>
        int GetLogOnUserInfo(string userId, ref LogOnUserInfo logOnUserInfo);

        /// <summary>Changes the user's password: 0 when changed (and its period of validity started again),
        /// 1 when the user is unknown or the current password is wrong.</summary>
        int ChangePassword(string userId, string currentPassword, string newPassword);

        /// <summary>Whether the user's password is still within its period of validity.</summary>
        bool CheckLimitDateTime(string userId);

        /// <summary>Reads the Active Directory connection settings.</summary>
        int GetADConnectInfo(ref ADConnectModel adConnectData);

        /// <summary>The number of users whose start-up group or sequence is one of the ids (0: none).</summary>
        int ConfirmUserUsage(Collection<int> idList);

        #endregion

        #region Logs

        /// <summary>Appends a system log entry (message id, equipment, camera, user sequence).</summary>
        int AddSystemErrorLog(string messageId, int equipmentId, int cameraId, int userSeq);

        /// <summary>Appends an operation log entry of the logged-on user.</summary>
        int AddOperationLog(string messageId, int equipmentId, int cameraId, string formName, string detail, int userSeq);

        /// <summary>Reads the alarm log (newest first); only the entries with a report (ReportId set) when reportedOnly.</summary>
        int GetAlarmLog2(bool reportedOnly, ref Collection<LogInfoModel> logInfoModels);

        /// <summary>Searches the alarm log for the report: days from..to on the events' local time (SearchDateTime),
        /// days of week (bit 0 Sunday..., 0: all),
        /// camera names, report ids (with the alarm type in the bits from 24), countries, ages, groups, results
        /// (empty: any) and the cameras by equipment (conditionList, empty: any).</summary>
        int GetAlarmLogForReporting(bool reportedOnly, DateTime fromMonth, DateTime toMonth, int dayOfWeek,
            Collection<string> cameraList, Collection<int> alarmTypeList, Collection<int> countryList,
            Collection<int> ageList, Collection<int> groupList, Collection<int> resultList,
            Dictionary<int, Collection<int>> conditionList, ref Collection<LogInfoModel> logInfoModels);

        /// <summary>Writes the report data of an alarm log entry.</summary>
        int UpdateAlarmLog(int logSeq, int reportId, int sexId, int ageId, int groupId, string note,
            int countryId, int dayOfWeek, int resultId);

        /// <summary>Deletes the alarm log entries whose sequence numbers the comma-separated text lists.</summary>
        int DeleteSpecificLogInfo(string logSeqList);

        /// <summary>Deletes every log entry.</summary>
        bool DeleteAllLogInfo();

        /// <summary>Loads the report type table (alarm types, countries, ages, groups, results) into the service.</summary>
        int ReportTypeLoad();

        /// <summary>Writes each file (name, CSV text) into the service's CSV folder.</summary>
        bool WriteCsvFiles(Dictionary<string, string> fileData);

        /// <summary>Reads the external access log settings.</summary>
        int GetExternalAccessLog(out ExternalAccessLogModel model);

        /// <summary>Writes the external access log settings.</summary>
        int SetExternalAccessLog(ExternalAccessLogModel model);

        /// <summary>Deletes the timeline collection ranges.</summary>
        int DeleteAllTimeLineColRangeInfo();

        /// <summary>Deletes the timeline data.</summary>
        int DeleteAllTimeLineInfo();

        /// <summary>Deletes the timeline collection errors.</summary>
        int DeleteAllTimeLineColError();

        #endregion

        #region Equipments and cameras

        /// <summary>Reads the (on-line) equipment with the id, with its cameras.</summary>
        int GetEquipmentInfo(int equipmentId, ref EquipmentModel equipment);

        /// <summary>Reads every on-line equipment.</summary>
        int GetEquipmentInfoList(ref Collection<EquipmentModel> equipmentList);

        /// <summary>Reads the on-line equipments of the equipment type.</summary>
        int GetEquipmentInfoList(int equipmentType, ref Collection<EquipmentModel> equipmentList);

        /// <summary>Reads every on-line equipment of every type.</summary>
        int GetEquipmentInfoAllList(ref Collection<EquipmentModel> equipmentList);

        /// <summary>Registers an equipment with its cameras; the new ids are written into it.</summary>
        int AddEquipmentInfo(ref EquipmentModel equipment);

        /// <summary>Rewrites an equipment and its cameras.</summary>
        int UpdateEquipmentInfo(ref EquipmentModel equipment);

        /// <summary>Deletes an equipment, its cameras and every reference to them.</summary>
        int DeleteEquipmentInfo(EquipmentModel equipment);

        /// <summary>Deletes the equipments.</summary>
        int DeleteEquipmentsInfo(List<EquipmentModel> equipmentList);

        /// <summary>Registers an independent camera (or microphone): the new equipment and camera ids are returned.</summary>
        int AddIndependentEquipmentInfo(EquipmentModel equipment, ref int equipmentId, ref int cameraId);

        /// <summary>Rewrites an independent camera.</summary>
        int UpdateIndependentEquipmentInfo(EquipmentModel equipment);

        /// <summary>Rewrites an independent camera (or microphone); its camera id is returned.</summary>
        int UpdateIndependentEquipmentInfo(EquipmentModel equipment, ref int cameraId);

        /// <summary>Reads the camera with the id.</summary>
        int GetCameraInfo(int cameraId, ref CameraModel camera);

        /// <summary>Reads every camera.</summary>
        int GetCameraList(ref Collection<CameraModel> cameraList);

        /// <summary>Reads the cameras of the equipment.</summary>
        int GetCameraList(int equipmentId, ref Collection<CameraModel> cameraList);

        /// <summary>The number of references (groups, sequences, maps, alarm linkages) to the camera id (0: unused).</summary>
        int CheckCamId(int cameraId);

        /// <summary>The number of microphone linkages referring to the camera id (0: unused).</summary>
        int CheckMicId(int cameraId);

        /// <summary>Removes every reference to the camera id (groups, sequences, maps, linkages, presets).</summary>
        int InitializeCameraIdSpecifiedCamera(int cameraId);

        /// <summary>Whether the camera has a preset or AUX name registered.</summary>
        bool CheckAuxOrPreset(int cameraId);

        /// <summary>Reads the presets of the camera.</summary>
        int GetPresetInfoList(int cameraId, ref List<PresetInfoModel> presetList);

        /// <summary>The number of references to the camera (0: unused).</summary>
        int ConfirmCameraInfoUsage(CameraModel camera);

        /// <summary>The number of references to the equipment's cameras (0: unused).</summary>
        int ConfirmEquipmentInfoUsage(EquipmentModel equipment);

        /// <summary>ASDB_DHM_RTN_STATUS.RTN_OK when none of the equipment's cameras that the model disables is in use.</summary>
        int ConfirmEquipmentInfoUsageFromEnableCamera(EquipmentModel equipment);

        /// <summary>Removes the channel cameras of a fisheye camera that are stored but not enabled in the model.</summary>
        int DeleteEnableFishEyeCameraFromTable(EquipmentModel equipment);

        /// <summary>Stores every channel camera of a fisheye camera that the model holds.</summary>
        int AddFishEyeCameraChannelAll(EquipmentModel equipment);

        /// <summary>Stores the first channel camera of a fisheye camera.</summary>
        int AddFishEyeCameraChannelOne(EquipmentModel equipment);

        /// <summary>Marks every camera of the equipment enabled.</summary>
        int CheckAllEnable(EquipmentModel equipment);

        /// <summary>Whether a fisheye cropping setting is stored for the camera.</summary>
        bool CheckFishEyeCropInfo(int cameraId);

        /// <summary>Deletes the fisheye cropping setting of the camera.</summary>
        int DeleteFishEyeCropInfo(int cameraId);

        /// <summary>Whether the camera is cropped; the cropping type is returned.</summary>
        bool JudgeAndGetCroppingType(int cameraId, out int croppingType);

        #endregion

        #region Off-line equipments

        /// <summary>Reads every off-line (prepared, not yet sent) equipment.</summary>
        int GetOffLineEquipmentInfoAllList(ref Collection<EquipmentModel> equipmentList);

        /// <summary>Registers an off-line recorder with its schedule, time synchronization and camera settings.</summary>
        int AddOffLineEquipmentInfo(ref EquipmentModel equipment, ScheduleDataModel schedule,
            TimeSyncSettingDataModel timeSyncSetting, Dictionary<int, AdvancedSettingDataModel> advancedSettings);

        /// <summary>Rewrites an off-line recorder; a null setting is left as stored.</summary>
        int UpdateOffLineEquipmentInfo(ref EquipmentModel equipment, ScheduleDataModel schedule,
            TimeSyncSettingDataModel timeSyncSetting, Dictionary<int, AdvancedSettingDataModel> advancedSettings);

        /// <summary>Registers an off-line independent camera: the new equipment and camera ids are returned.</summary>
        int AddOffLineIndependentEquipmentInfo(EquipmentModel equipment, Dictionary<int, AdvancedSettingDataModel> advancedSettings,
            ref int equipmentId, ref int cameraId);

        /// <summary>Rewrites an off-line independent camera.</summary>
        int UpdateOffLineIndependentEquipmentInfo(EquipmentModel equipment, Dictionary<int, AdvancedSettingDataModel> advancedSettings);

        /// <summary>Deletes an off-line equipment.</summary>
        int DeleteOffLineEquipmentInfo(EquipmentModel equipment);

        /// <summary>Reads the time synchronization setting of the equipment.</summary>
        int GetTimeSyncSetting(int equipmentId, ref TimeSyncSettingDataModel timeSyncSetting);

        #endregion

        #region Groups, sequences, maps

        /// <summary>Reads every camera group.</summary>
        int GetGroupList(ref Collection<CameraGroupModel> groups);

        /// <summary>Registers a camera group (a group name may be registered once).</summary>
        int AddGroupSetting(GroupSettingModel groupSetting);

        /// <summary>Rewrites a camera group.</summary>
        int UpdateGroupSetting(GroupSettingModel groupSetting);

        /// <summary>Deletes the camera groups.</summary>
        int DeleteGroupSetting(Collection<int> idList);

        /// <summary>Replaces the group hierarchy.</summary>
        int SetGroupHierarchyInfo(List<HierarchySettingModel> hierarchySettings, List<HierarchyGroupModel> hierarchyGroups);

        /// <summary>Reads the group hierarchy: its folders and the groups placed in them.</summary>
        int GetGroupHierarchyInfo(ref List<HierarchySettingModel> hierarchySettings, ref List<HierarchyGroupModel> hierarchyGroups);

        /// <summary>Deletes the audio extraction settings of the groups.</summary>
        int DeleteExtractionAudioInfo(Collection<GroupSettingModel> groups);

        /// <summary>The number of sequences using one of the groups (0: none).</summary>
        int ConfirmSequenceUsage(Collection<int> idList);

        /// <summary>The number of system settings (start-up groups) using one of the groups (0: none).</summary>
        int ConfirmSystemSettingUsage(Collection<int> idList);

        /// <summary>The number of ASE202 controller settings using one of the groups (0: none).</summary>
        int ConfirmSystemSettingASE202Usage(Collection<int> idList);

        /// <summary>The number of alarm linkages using one of the groups (0: none).</summary>
        int ConfirmAlarmLinkageUsage(Collection<int> idList);

        /// <summary>Reads every sequence.</summary>
        int GetSequenceList(ref Collection<SequenceListModel> sequenceList);

        /// <summary>Reads every map with the cameras and map links placed on it.</summary>
        int GetMapList(ref Collection<MapSettingModel> maps);

        /// <summary>Registers a map.</summary>
        int AddMapSetting(MapSettingModel mapSetting);

        /// <summary>Rewrites the maps.</summary>
        int UpdateMapSetting(List<MapSettingModel> mapSettings);

        /// <summary>Rewrites the display order of the maps.</summary>
        int UpdateMapOrder(List<MapSettingModel> mapSettings);

        /// <summary>Deletes the maps.</summary>
        int DeleteMapSetting(Collection<int> idList);

        /// <summary>Reads the image of the map.</summary>
        int GetMapImage(int mapSeq, out byte[] image);

        /// <summary>Reads the icon image of a camera placed on a map, by its number there (CameraArrangeSeq).</summary>
        int GetIconImage(int cameraId, out byte[] image);

        #endregion

        #region Controllers and external links

        /// <summary>Reads the camera with the controller camera number.</summary>
        int GetControllerCameraInfo(int cameraNo, out CameraModel camera);

        /// <summary>Reads the group with the controller group number.</summary>
        int GetControllerGroupInfo(int groupNo, out CameraGroupModel group);

        /// <summary>Reads the sequence with the controller sequence number.</summary>
        int GetControllerSequenceInfo(int sequenceNo, out SequenceListModel sequence);

        /// <summary>Reads the camera with the external camera number.</summary>
        int GetExternalCameraInfo(int cameraNo, ref CameraModel camera);

        /// <summary>Reads the group with the external group number.</summary>
        int GetExternalGroupInfo(int groupNo, ref CameraGroupModel group);

        /// <summary>Reads the sequence with the external sequence number.</summary>
        int GetExternalSequenceInfo(int sequenceNo, ref SequenceListModel sequence);

        /// <summary>Reads the camera numbers of the controllers.</summary>
        int GetControllerCameraNumberList(out List<ControllerCameraNumberSettingModel> numbers);

        /// <summary>Replaces the camera numbers of the controllers (RetValue.DUPLICATE: a number given twice).</summary>
        int SetControllerCameraNumberList(List<ControllerCameraNumberSettingModel> numbers);

        /// <summary>Reads the sequence numbers of the controllers.</summary>
        int GetControllerSequenceNumberList(out List<ControllerSequenceNumberSettingModel> numbers);

        /// <summary>Replaces the sequence numbers of the controllers (RetValue.DUPLICATE: a number given twice).</summary>
        int SetControllerSequenceNumberList(List<ControllerSequenceNumberSettingModel> numbers);

        /// <summary>Reads the camera numbers of the external systems.</summary>
        int GetExternalCameraNumberList(out List<ExternalCameraNumberSettingModel> numbers);

        /// <summary>Replaces the camera numbers of the external systems (RetValue.DUPLICATE: a number given twice).</summary>
        int SetExternalCameraNumberList(List<ExternalCameraNumberSettingModel> numbers);

        /// <summary>Reads the group numbers of the external systems.</summary>
        int GetExternalGroupNumberList(out List<ExternalGroupNumberSettingModel> numbers);

        /// <summary>Replaces the group numbers of the external systems (RetValue.DUPLICATE: a number given twice).</summary>
        int SetExternalGroupNumberList(List<ExternalGroupNumberSettingModel> numbers);

        /// <summary>Reads the sequence numbers of the external systems.</summary>
        int GetExternalSequenceNumberList(out List<ExternalSequenceNumberSettingModel> numbers);

        /// <summary>Replaces the sequence numbers of the external systems (RetValue.DUPLICATE: a number given twice).</summary>
        int SetExternalSequenceNumberList(List<ExternalSequenceNumberSettingModel> numbers);

        /// <summary>Reads the alarm input/output unit settings.</summary>
        int GetExDeviceSetting(ref ExDeviceSetting exDeviceSetting);

        /// <summary>
        /// Registers (update false) or rewrites an external device linkage (given an id: the one of id); its id is
        /// returned. RetValue.DUPLICATE: the same alarm of the same source already drives the same target (its id returned).
        /// </summary>
        int SetExDeviceLinkage(ExDeviceLinkageModel linkage, bool update, ref int id);

        /// <summary>Deletes the external device linkages.</summary>
        int DeleteExDeviceLinkage(Collection<int> idList);

        /// <summary>Deletes the external device linkages of equipments that no longer exist.</summary>
        int DeleteExDeviceLinkageFromEquipment();

        /// <summary>Registers an alarm linkage; its id is returned. RetValue.DUPLICATE: the alarm of the source has one (its id returned).</summary>
        int AddAlarmLinkageSetting(AlarmLinkageModel alarmLinkage, ref int id);

        /// <summary>Rewrites an alarm linkage; its id is returned. RetValue.DUPLICATE: another has the alarm of the source (its id returned).</summary>
        int UpdateAlarmLinkageSetting(AlarmLinkageModel alarmLinkage, ref int id);

        /// <summary>Deletes the alarm linkages.</summary>
        int DeleteAlarmLinkageSetting(Collection<int> idList);

        /// <summary>Reads the alarm linkages.</summary>
        int GetAlarmLinkageSettingList(ref Collection<AlarmLinkageModel> alarmLinkages);

        /// <summary>Reads the external device linkages.</summary>
        int GetExDeviceLinkageList(ref Collection<ExDeviceLinkageModel> exDeviceLinkages);

        /// <summary>Registers a POS terminal (an equipment) with its linked cameras.</summary>
        int AddPOSInfo(EquipmentModel equipment, Dictionary<int, POSLinkageCameraModel> linkageCameras);

        /// <summary>Rewrites a POS terminal with its linked cameras.</summary>
        int UpdatePOSInfo(EquipmentModel equipment, Dictionary<int, POSLinkageCameraModel> linkageCameras);

        /// <summary>Reads the cameras linked to the POS terminal.</summary>
        int GetPOSInfo(int equipmentId, ref Dictionary<int, POSLinkageCameraModel> linkageCameras);

        /// <summary>Registers a face-matching server (an equipment) with its server node information.</summary>
        int AddFMServerInfo(EquipmentModel equipment, ServerNodeInfoData serverNodeInfo);

        /// <summary>Rewrites a face-matching server and its server node information.</summary>
        int UpdateFMServerInfo(EquipmentModel equipment, ServerNodeInfoData serverNodeInfo);

        /// <summary>Reads the face-matching server (by the equipment's id) and its server node information.</summary>
        int GetFMServerCameraInfo(ref EquipmentModel equipment, ref ServerNodeInfoData serverNodeInfo);

        /// <summary>Reads the face-matching server node of the equipment.</summary>
        int GetFMServerNodeList(int equipmentId, ref FMServerInfoModel serverInfo);

        /// <summary>Reads the network microphone of the camera id.</summary>
        int GetSelectNetworkMicSetting(int cameraId, ref NetworkMicModel networkMic);

        /// <summary>Reads the network microphone linked to the camera; when none is and linkedOnly is false, the microphone whose id is cameraId.</summary>
        int GetMicLinkageInfo(int cameraId, ref NetworkMicModel networkMic, bool linkedOnly);

        /// <summary>Registers a network microphone.</summary>
        int SetNetworkMicSetting(NetworkMicModel networkMic);

        /// <summary>Rewrites a network microphone.</summary>
        int UpdateNetworkMicSetting(NetworkMicModel networkMic);

        #endregion

        #region System settings

        /// <summary>Reads the basic settings (log-on limits...).</summary>
        int GetSystemInfo(ref BasicSettingModel basicSetting);

        /// <summary>Writes the basic settings.</summary>
        int UpdateSystemInfo(BasicSettingModel basicSetting);

        /// <summary>Reads the system settings.</summary>
        int GetSystemSetting(ref SystemSettingModel systemSetting);

        /// <summary>Reads the CAL servers.</summary>
        int GetCalSetting(ref List<CalServerSettingModel> calServers);

        /// <summary>Registers or rewrites the CAL servers.</summary>
        int SetCalSetting(List<CalServerSettingModel> calServers);

        /// <summary>Deletes the CAL servers.</summary>
        int DeleteCalSetting(List<CalServerSettingModel> calServers);

        /// <summary>Stores the PC motion-detection (MOR) settings of the cameras.</summary>
        int SetPCMORSettingData(List<PCMORSettingModel> settings);

        /// <summary>Deletes the PC motion-detection (MOR) settings of the camera.</summary>
        int DeletePCMORSettingData(int cameraId);

        /// <summary>Reads the external connection (HTTP server) settings.</summary>
        int GetExternalConnectionInfo(ref ExternalConnInfoSettingModel externalConnection);

        /// <summary>Writes the external connection (HTTP server) settings.</summary>
        int SetExternalConnectionInfo(ExternalConnInfoSettingModel externalConnection);

        /// <summary>Reads the network settings.</summary>
        int GetNetworkInfoSetting(ref NetworkSettingModel networkSetting);

        /// <summary>Writes the network settings.</summary>
        int UpdateNetworkInfo(NetworkSettingModel networkSetting);

        /// <summary>Reads the maximum monitor settings.</summary>
        int GetMaxMonitorSetting(ref MaxMonitorSettingModel maxMonitorSetting);

        /// <summary>Reads the live monitor settings.</summary>
        int GetLiveMonitorInfo(ref LiveMonitorSettingModel liveMonitorSetting);

        /// <summary>Reads the display text settings.</summary>
        int GetDispTextSetting(ref DispTextSettingModel dispTextSetting);

        /// <summary>Writes the display text settings.</summary>
        int UpdateDispTextSetting(DispTextSettingModel dispTextSetting);

        /// <summary>Reads the performance settings.</summary>
        int GetPerformanceInfo(out PerformanceSettingModel performanceSetting);

        /// <summary>Writes the performance settings.</summary>
        int UpdatePerformanceInfo(PerformanceSettingModel performanceSetting);

        /// <summary>Reads the error notification settings.</summary>
        int GetErrorInfoSetting(out ErrorSettingModel errorSetting);

        /// <summary>Writes the error notification settings.</summary>
        int UpdateErrorInfo(ErrorSettingModel errorSetting);

        /// <summary>Reads the download settings.</summary>
        int GetDownLoadSetting(ref DownLoadSettingModel downloadSetting);

        /// <summary>Reads the timeline server settings.</summary>
        int GetTimelineServerSetting(ref TimelineServerSettingModel timelineServerSetting);

        /// <summary>Reads the mail settings.</summary>
        int GetMailSetting(ref Collection<MailSettingData> mailSettings);

        /// <summary>Registers a mail address (a new MailID is given); RetValue.ERR when the address is registered.</summary>
        int AddMailSetting(MailSettingData mail);

        /// <summary>Rewrites the name and address of mail.MailID; RetValue.ERR when it is unknown.</summary>
        int UpdateMailSetting(MailSettingData mail);

        /// <summary>Deletes the mail settings.</summary>
        int DeleteMailSetting(Collection<int> idList);

        /// <summary>Reads the time the database was last changed.</summary>
        int GetDBSyncDt(ref DateTime syncDateTime);

        /// <summary>Asks the service manager of the server PC to restart the ASM services.</summary>
        void ASMServiceManagerReboot();

        #endregion
    }
}
