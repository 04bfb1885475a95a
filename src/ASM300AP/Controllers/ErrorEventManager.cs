using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.Setting.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers of errors and alarms the main window's alarm control connects, and hands them the
    /// hardware errors the health check finds (cameras that stop or start answering) and, while an alarm handler is
    /// connected, the alarms the server writes to the alarm log (read every second); nothing in the program raises the
    /// network error or system error events.
    /// </summary>
    public sealed class ErrorEventManager
    {
        /// <summary>A camera's network error or its end.</summary>
        public delegate void NetworkErrorHandler(NetworkErrorEventArgs e);

        /// <summary>An error of the system.</summary>
        public delegate void SystemErrorHandler(SystemErrorEventArgs e);

        /// <summary>An alarm of a camera.</summary>
        public delegate void AlarmHandler(AlarmEventArgs e);

        /// <summary>A camera that stopped or started answering.</summary>
        public delegate void HardwareErrorHandler(int equipmentId, int cameraId, HardwareErrorEventArgs.CameraConnectionState state);

        /// <summary>Interval at which the alarm log is read for new alarms (milliseconds).</summary>
        public const int ALARM_CHECK_INTERVAL = 1000;

        private static readonly ErrorEventManager _instance = new ErrorEventManager();
        private readonly object _lock = new object();
        private NetworkErrorHandler _networkError;
        private SystemErrorHandler _systemError;
        private AlarmHandler _alarm;
        private HardwareErrorHandler _hardwareError;
        private System.Threading.Timer _alarmTimer;
        private int _lastAlarmLogSeq = -1;
        private int _checkingAlarms;

        private ErrorEventManager()
        {
        }

        public static ErrorEventManager Instance
        {
            get { return _instance; }
        }

        public void ConnectNetworkErrorEventHandler(NetworkErrorHandler handler)
        {
            lock (_lock) { _networkError -= handler; _networkError += handler; }
        }

        public void DisconnectNetworkErrorEventHandler(NetworkErrorHandler handler)
        {
            lock (_lock) { _networkError -= handler; }
        }

        public void ConnectSystemErrorEventHandler(SystemErrorHandler handler)
        {
            lock (_lock) { _systemError -= handler; _systemError += handler; }
        }

        public void DisconnectSystemErrorEventHandler(SystemErrorHandler handler)
        {
            lock (_lock) { _systemError -= handler; }
        }

        public void ConnectAlarmEventHandler(AlarmHandler handler)
        {
            lock (_lock)
            {
                _alarm -= handler;
                _alarm += handler;
                if (_alarmTimer == null)
                {
                    _alarmTimer = new System.Threading.Timer(state => CheckAlarms(), null, 0, ALARM_CHECK_INTERVAL);
                }
            }
        }

        public void DisconnectAlarmEventHandler(AlarmHandler handler)
        {
            lock (_lock)
            {
                _alarm -= handler;
                if (_alarm == null && _alarmTimer != null)
                {
                    _alarmTimer.Dispose();
                    _alarmTimer = null;
                    _lastAlarmLogSeq = -1;
                }
            }
        }

        public void ConnectHardwareErrorEventHandler(HardwareErrorHandler handler)
        {
            lock (_lock) { _hardwareError -= handler; _hardwareError += handler; }
        }

        public void DisconnectHardwareErrorEventHandler(HardwareErrorHandler handler)
        {
            lock (_lock) { _hardwareError -= handler; }
        }

        /// <summary>Hands a change of a camera's connection to the connected handlers.</summary>
        public void RaiseHardwareError(int equipmentId, int cameraId, HardwareErrorEventArgs.CameraConnectionState state)
        {
            HardwareErrorHandler handlers;
            lock (_lock) { handlers = _hardwareError; }
            handlers?.Invoke(equipmentId, cameraId, state);
        }

        /// <summary>
        /// Raises the alarms written to the alarm log since the last check, oldest first: titled with their kind
        /// (AlarmLinkage.xml), with the text the equipment sent. The first check only notes where the log stands.
        /// </summary>
        public void CheckAlarms()
        {
            if (Interlocked.Exchange(ref _checkingAlarms, 1) == 1)
            {
                return;
            }
            try
            {
                Collection<LogInfoModel> logs = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetAlarmLog2(false, ref logs);
                logs = logs ?? new Collection<LogInfoModel>();
                AlarmHandler handlers;
                int last;
                lock (_lock)
                {
                    handlers = _alarm;
                    last = _lastAlarmLogSeq;
                    _lastAlarmLogSeq = Math.Max(last, logs.Select(l => l.LogSeq).DefaultIfEmpty(0).Max());
                }
                foreach (LogInfoModel log in logs.Where(l => last >= 0 && l.LogSeq > last).OrderBy(l => l.LogSeq))
                {
                    AlarmInfo kind;
                    string title = AlarmLinkageManager.Instance.AlrarmLinkageInfoList.TryGetValue(log.AlarmType, out kind) ? kind.AlarmName : log.MessageId;
                    handlers?.Invoke(new AlarmEventArgs(log.EquipmentId, log.CameraId, title, log.Note, log.SearchDateTime, log.AlarmType));
                }
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Alarm log not read: " + ex.Message);
            }
            finally
            {
                Interlocked.Exchange(ref _checkingAlarms, 0);
            }
        }
    }
}
