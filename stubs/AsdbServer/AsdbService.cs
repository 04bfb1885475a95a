// Stand-in for the database service of the server PC (ASDBRemoteObject): users, log-on and logs.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.IndividualSettingDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// The database service: each call reads or changes the in-memory tables of AsdbData.
    /// </summary>
    public sealed partial class AsdbService : MarshalByRefObject, IASDB
    {
        private const int OK = (int)RetValue.OK;
        private const int ERR = (int)RetValue.ERR;
        private const int DUPLICATE = (int)RetValue.DUPLICATE;

        /// <summary>UserAuthentication's answer when the name or password does not match.</summary>
        private const int AUTHENTICATION_FAILED = 1;

        private readonly AsdbData _data;
        private readonly ServerState _state;
        private readonly string _csvFolder;

        public AsdbService(AsdbData data, ServerState state, string csvFolder)
        {
            _data = data;
            _state = state;
            _csvFolder = csvFolder;
        }

        /// <summary>Lives as long as the stand-in runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region Users and log-on

        public int UserAuthentication(string userId, string password, ref int adminFlag, ref int startMonitorStatus,
            ref int startGroupSeq, ref int startSequenceSeq)
        {
            lock (_data.Lock)
            {
                UserRecord user = FindUser(userId);
                string stored;
                DBCommon.StringToTDes(password, out stored);
                if (user == null || string.IsNullOrEmpty(password) || user.Password != stored)
                {
                    return AUTHENTICATION_FAILED;
                }
                adminFlag = user.User.AdminFlag;
                startMonitorStatus = user.User.StartMonitorStatus;
                startGroupSeq = user.User.StartMonitorGroup;
                startSequenceSeq = user.User.StartMonitorSequence;
                return OK;
            }
        }

        public int GetUserCheckInfo(string userId)
        {
            lock (_data.Lock)
            {
                UserRecord user = FindUser(userId);
                return user != null ? user.User.UserSeq : 0;
            }
        }

        public int GetUserInfo(int userSeq, ref UserDataModel userData)
        {
            lock (_data.Lock)
            {
                UserRecord user = _data.Users.Get(userSeq);
                if (user == null)
                {
                    return ERR;
                }
                userData = user.User;
                userData.MaxMonitorInfo = _data.GetSetting<MaxMonitorSettingModel>();
                return OK;
            }
        }

        public int GetUserList(ref Collection<UserDataModel> users)
        {
            lock (_data.Lock)
            {
                MaxMonitorSettingModel maxMonitor = _data.GetSetting<MaxMonitorSettingModel>();
                users = new Collection<UserDataModel>(_data.Users.All().Select(u => u.User).ToList());
                foreach (UserDataModel user in users)
                {
                    user.MaxMonitorInfo = AsdbData.Copy(maxMonitor);
                }
                return OK;
            }
        }

        public int AddUserInfo(UserDataModel user, string password)
        {
            if (user == null || string.IsNullOrEmpty(user.UserId) || string.IsNullOrEmpty(password))
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                if (FindUser(user.UserId) != null)
                {
                    return ERR;
                }
                string stored;
                DBCommon.StringToTDes(password, out stored);
                user.UserSeq = 0;
                _data.Users.Insert(new UserRecord { User = user, Password = stored });
                _data.Touch();
                return OK;
            }
        }

        public int UpdateUserInfo(UserDataModel user, string password)
        {
            if (user == null || string.IsNullOrEmpty(user.UserId))
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                UserRecord other = FindUser(user.UserId);
                if (!_data.Users.Contains(user.UserSeq) || (other != null && other.User.UserSeq != user.UserSeq))
                {
                    return ERR;
                }
                string stored = null;
                if (!string.IsNullOrEmpty(password))
                {
                    DBCommon.StringToTDes(password, out stored);
                }
                _data.Users.Change(u => u.User.UserSeq == user.UserSeq, u =>
                {
                    u.User = AsdbData.Copy(user);
                    if (stored != null)
                    {
                        u.Password = stored;
                        u.PasswordLimit = u.PasswordValidDays > 0 ? DateTime.Now.AddDays(u.PasswordValidDays) : (DateTime?)null;
                    }
                });
                _data.Touch();
                return OK;
            }
        }

        public int DeleteUserInfo(Collection<int> userSeqList)
        {
            if (userSeqList == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                bool adminLeft = _data.Users.Where(u => !userSeqList.Contains(u.User.UserSeq)
                    && u.User.AdminFlag == (int)AsDbInterface.Enum.AdminFlagType.ADMIN).Count > 0;
                if (!adminLeft)
                {
                    return ERR;
                }
                _data.Users.DeleteWhere(u => userSeqList.Contains(u.User.UserSeq));
                _data.Touch();
                return OK;
            }
        }

        public int GetLevelSetting(int level, ref LevelSettingModel levelSetting)
        {
            lock (_data.Lock)
            {
                List<string> categories;
                if (!_data.Levels.TryGetValue(level, out categories))
                {
                    categories = new List<string> { PermissionController.DEFAULT_CATEGORY };
                }
                levelSetting = new LevelSettingModel { CategoryCollection = new Collection<string>(categories.ToList()) };
                return OK;
            }
        }

        public int UpdateLevelSetting(int level, LevelSettingModel levelSetting)
        {
            if (levelSetting == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                _data.Levels[level] = levelSetting.CategoryCollection.ToList();
                _data.Touch();
                return OK;
            }
        }

        public int GetLogOnUserInfo(string userId, ref LogOnUserInfo logOnUserInfo)
        {
            lock (_data.Lock)
            {
                UserRecord user = FindUser(userId);
                if (user == null)
                {
                    return ERR;
                }
                LogOnUserInfo info = new LogOnUserInfo
                {
                    UserSeq = user.User.UserSeq,
                    UserId = user.User.UserId,
                    Password = user.Password,
                    AdminFlag = user.User.AdminFlag,
                };
                info.OperateLevelInfo.OperateLevel = user.User.OperateLevel;
                List<string> categories;
                if (_data.Levels.TryGetValue(user.User.OperateLevel, out categories))
                {
                    categories.ForEach(info.OperateLevelInfo.Categories.Add);
                }
                EnableCameraCollection enabled = info.CameraPartition.EnableCameras;
                enabled.AllEnabled = user.EnableEquipments.Count == 0 && user.EnableCameras.Count == 0;
                user.EnableEquipments.ForEach(id => enabled.Add(EnumCameraPartitionType.EquipmentOfEquipmentWideScope, id));
                user.EnableCameras.ForEach(id => enabled.Add(EnumCameraPartitionType.InEquipmentCameraOfEquipmentNarrowScope, id));
                logOnUserInfo = info;
                return OK;
            }
        }

        public int ChangePassword(string userId, string currentPassword, string newPassword)
        {
            if (string.IsNullOrEmpty(newPassword))
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                UserRecord user = FindUser(userId);
                string current;
                DBCommon.StringToTDes(currentPassword, out current);
                if (user == null || user.Password != current)
                {
                    return AUTHENTICATION_FAILED;
                }
                string stored;
                DBCommon.StringToTDes(newPassword, out stored);
                _data.Users.Change(u => u.User.UserSeq == user.User.UserSeq, u =>
                {
                    u.Password = stored;
                    u.PasswordLimit = u.PasswordValidDays > 0 ? DateTime.Now.AddDays(u.PasswordValidDays) : (DateTime?)null;
                });
                _data.Touch();
                return OK;
            }
        }

        public bool CheckLimitDateTime(string userId)
        {
            lock (_data.Lock)
            {
                UserRecord user = FindUser(userId);
                return user != null && (user.PasswordLimit == null || user.PasswordLimit.Value >= DateTime.Now);
            }
        }

        public int GetADConnectInfo(ref ADConnectModel adConnectData)
        {
            lock (_data.Lock)
            {
                adConnectData = _data.GetSetting<ADConnectModel>();
                return OK;
            }
        }

        public int ConfirmUserUsage(Collection<int> idList)
        {
            lock (_data.Lock)
            {
                return _data.Users.Where(u => idList.Contains(u.User.StartMonitorGroup)).Count;
            }
        }

        private UserRecord FindUser(string userId)
        {
            return string.IsNullOrEmpty(userId) ? null : _data.Users.Where(u => u.User.UserId == userId).FirstOrDefault();
        }

        #endregion

        #region Logs

        public int AddSystemErrorLog(string messageId, int equipmentId, int cameraId, int userSeq)
        {
            return AddLog(false, messageId, equipmentId, cameraId, string.Empty, string.Empty, userSeq);
        }

        public int AddOperationLog(string messageId, int equipmentId, int cameraId, string formName, string detail, int userSeq)
        {
            return AddLog(true, messageId, equipmentId, cameraId, formName, detail, userSeq);
        }

        private int AddLog(bool operation, string messageId, int equipmentId, int cameraId, string formName, string detail, int userSeq)
        {
            if (string.IsNullOrEmpty(messageId))
            {
                return ERR;
            }
            Console.WriteLine("{0:HH:mm:ss} {1} log: {2} equipment {3} camera {4} user {5} {6} {7}",
                DateTime.Now, operation ? "operation" : "system", messageId, equipmentId, cameraId, userSeq, formName, detail);
            return OK;
        }

        public int GetAlarmLog2(bool reportedOnly, ref Collection<LogInfoModel> logInfoModels)
        {
            lock (_data.Lock)
            {
                logInfoModels = new Collection<LogInfoModel>(_data.Logs
                    .Where(l => l.CategoryDiv == AsdbData.LOG_ALARM && (!reportedOnly || l.ReportId != 0))
                    .OrderByDescending(l => l.OutbreakTime).ToList());
                return OK;
            }
        }

        public int GetAlarmLogForReporting(bool reportedOnly, DateTime fromMonth, DateTime toMonth, int dayOfWeek,
            Collection<string> cameraList, Collection<int> alarmTypeList, Collection<int> countryList,
            Collection<int> ageList, Collection<int> groupList, Collection<int> resultList,
            Dictionary<int, Collection<int>> conditionList, ref Collection<LogInfoModel> logInfoModels)
        {
            // the days from..to (whole days), on the local time of the events; day bits as SearchDayOfWeek (1: Sunday)
            DateTime from = fromMonth.Date;
            DateTime to = toMonth.Date.AddDays(1);
            lock (_data.Lock)
            {
                logInfoModels = new Collection<LogInfoModel>(_data.Logs.Where(l =>
                        l.CategoryDiv == AsdbData.LOG_ALARM && (!reportedOnly || l.ReportId != 0)
                        && l.SearchDateTime >= from && l.SearchDateTime < to
                        && (dayOfWeek == 0 || (dayOfWeek & (1 << (l.SearchDayOfWeek - 1))) != 0)
                        && AnyOf(cameraList, l.DispCameraName)
                        && (IsEmpty(alarmTypeList) || alarmTypeList.Contains(l.ReportId) || alarmTypeList.Contains(l.ReportId | (l.AlarmType << 24)))
                        && AnyOf(countryList, l.CountryId) && AnyOf(ageList, l.AgeId)
                        && AnyOf(groupList, l.GroupId) && AnyOf(resultList, l.ResultId)
                        && (conditionList == null || conditionList.Count == 0
                            || (conditionList.ContainsKey(l.EquipmentId) && AnyOf(conditionList[l.EquipmentId], l.CameraId))))
                    .OrderByDescending(l => l.OutbreakTime).ToList());
                return OK;
            }
        }

        public int UpdateAlarmLog(int logSeq, int reportId, int sexId, int ageId, int groupId, string note,
            int countryId, int dayOfWeek, int resultId)
        {
            lock (_data.Lock)
            {
                LogInfoModel log = _data.Logs.Get(logSeq);
                if (log == null)
                {
                    return ERR;
                }
                log.ReportId = reportId;
                log.SexId = sexId;
                log.AgeId = ageId;
                log.GroupId = groupId;
                log.Note = note ?? string.Empty;
                log.CountryId = countryId;
                log.SearchDayOfWeek = dayOfWeek;
                log.ResultId = resultId;
                _data.Logs.Update(log);
                _data.Touch();
                return OK;
            }
        }

        public int DeleteSpecificLogInfo(string logSeqList)
        {
            if (string.IsNullOrWhiteSpace(logSeqList))
            {
                return ERR;
            }
            List<int> seqs = logSeqList.Split(',').Select(s => int.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToList();
            lock (_data.Lock)
            {
                _data.Logs.DeleteWhere(l => seqs.Contains(l.LogSeq));
                _data.Touch();
                return OK;
            }
        }

        public bool DeleteAllLogInfo()
        {
            lock (_data.Lock)
            {
                _data.Logs.Clear();
                _data.Touch();
                return true;
            }
        }

        public int ReportTypeLoad()
        {
            lock (_data.Lock)
            {
                _data.ReloadReportTypes();
                return _data.ReportTypes.Count > 0 ? OK : ERR;
            }
        }

        public bool WriteCsvFiles(Dictionary<string, string> fileData)
        {
            if (fileData == null)
            {
                return false;
            }
            Directory.CreateDirectory(_csvFolder);
            foreach (KeyValuePair<string, string> file in fileData)
            {
                File.WriteAllText(Path.Combine(_csvFolder, Path.GetFileName(file.Key)), file.Value ?? string.Empty, System.Text.Encoding.UTF8);
            }
            return true;
        }

        public int GetExternalAccessLog(out ExternalAccessLogModel model)
        {
            lock (_data.Lock)
            {
                model = _data.GetSetting<ExternalAccessLogModel>();
                return OK;
            }
        }

        public int SetExternalAccessLog(ExternalAccessLogModel model)
        {
            return SetSetting(model);
        }

        public int DeleteAllTimeLineColRangeInfo()
        {
            return ClearTimeLine("TimeLineColRangeInfo");
        }

        public int DeleteAllTimeLineInfo()
        {
            return ClearTimeLine("TimeLineInfo");
        }

        public int DeleteAllTimeLineColError()
        {
            return ClearTimeLine("TimeLineColError");
        }

        private int ClearTimeLine(string table)
        {
            lock (_data.Lock)
            {
                _data.TimeLineRows[table] = 0;
                _data.Touch();
                return OK;
            }
        }

        private static bool IsEmpty<T>(ICollection<T> list)
        {
            return list == null || list.Count == 0;
        }

        private static bool AnyOf<T>(ICollection<T> list, T value)
        {
            return IsEmpty(list) || list.Contains(value);
        }

        #endregion

        #region Settings helpers

        private int GetSetting<T>(ref T value) where T : class, new()
        {
            lock (_data.Lock)
            {
                value = _data.GetSetting<T>();
                return OK;
            }
        }

        private int SetSetting<T>(T value) where T : class
        {
            if (value == null)
            {
                return ERR;
            }
            lock (_data.Lock)
            {
                _data.SetSetting(value);
                return OK;
            }
        }

        #endregion
    }
}
