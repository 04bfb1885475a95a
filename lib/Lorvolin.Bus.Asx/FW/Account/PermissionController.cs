using System;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.FW.Account
{
    /// <summary>
    /// Keeps the logged-on user and answers the authority checks of the program:
    /// which function categories the user's level grants and which equipments and cameras are given to the user.
    /// </summary>
    public sealed class PermissionController
    {
        /// <summary>The category every logged-on user is granted.</summary>
        public const string DEFAULT_CATEGORY = "default";

        /// <summary>The commands the program queries by name, and the function category each needs.</summary>
        private static readonly Dictionary<string, string> CommandCategories = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "CameraInfo", DEFAULT_CATEGORY },
            { "EquipmentInfo", DEFAULT_CATEGORY },
            { "AlarmLog", "alarmLog" },
        };

        private static readonly Lazy<PermissionController> _instance =
            new Lazy<PermissionController>(() => new PermissionController(ExceptionManager.TakeLogOnInfoFromRegistry()));

        private readonly object _lock = new object();
        private LogOnUserInfo _logOnUserInfo;

        /// <summary>Starts with the user whose log-on was kept across a restart of the program (null: none).</summary>
        internal PermissionController(LogOnUserInfo keptUser)
        {
            _logOnUserInfo = keptUser;
        }

        public static PermissionController Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The logged-on user; null before anyone logged on.</summary>
        public LogOnUserInfo LogOnUserInfo
        {
            get
            {
                lock (_lock)
                {
                    return _logOnUserInfo;
                }
            }
        }

        /// <summary>Makes the user the provider reads the logged-on user.</summary>
        public void LoadUserInfo(LogOnUserInfoProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            LogOnUserInfo info = provider.GetLogOnUserInfo();
            lock (_lock)
            {
                _logOnUserInfo = info;
            }
        }

        /// <summary>Whether the logged-on user's level grants the function category ("play", "download"...).
        /// "default" is granted to every logged-on user.</summary>
        public bool QueryCommandCategory(string category)
        {
            LogOnUserInfo user = LogOnUserInfo;
            if (user == null || string.IsNullOrEmpty(category) || user.UserSeq == 0)
            {
                return false;
            }
            if (category == DEFAULT_CATEGORY)
            {
                return true;
            }
            return user.OperateLevelInfo != null && user.OperateLevelInfo.Categories.Contains(category);
        }

        /// <summary>
        /// Whether the command is known (CameraInfo, EquipmentInfo, AlarmLog); the command info says whether the
        /// logged-on user may run it (CommandStatus.Success) or not (Failure).
        /// </summary>
        public bool QueryCommand(string commandType, object parameter, out CommandInfo commandInfo)
        {
            commandInfo = new CommandInfo { CommandStatus = CommandStatus.Failure };
            string category;
            if (commandType == null || !CommandCategories.TryGetValue(commandType, out category))
            {
                return false;
            }
            if (QueryCommandCategory(category))
            {
                commandInfo.CommandStatus = CommandStatus.Success;
                commandInfo.Command = parameter;
            }
            return true;
        }
    }
}
