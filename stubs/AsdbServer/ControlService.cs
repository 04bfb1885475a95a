// Stand-in for the control service of the server PC (ServiceRemoteObject): receives the equipments' alarms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// The control service: its alarm receiver reads the registered recorders when it starts and each time it is
    /// re-initialized, asks each of them every second for the input events (SITE, VMD, COMMAND) since then, and writes
    /// each as an alarm log entry, which the connected programs read from the database service.
    /// </summary>
    public sealed class ControlService : ServiceRemoteObject
    {
        private const int POLL_INTERVAL = 1000;

        /// <summary>Alarm type (AlarmLinkage.xml) and message of each event kind a recorder reports.</summary>
        private static readonly Dictionary<string, Tuple<int, string>> Kinds = new Dictionary<string, Tuple<int, string>>
        {
            { "SITE", Tuple.Create(1, "ALARM_TERMINAL") },
            { "VMD", Tuple.Create(2, "ALARM_VMD") },
            { "COMMAND", Tuple.Create(3, "ALARM_COMMAND") },
        };

        private readonly ServerState _state;
        private readonly AsdbData _data;
        private readonly object _lock = new object();
        private List<EquipmentModel> _recorders = new List<EquipmentModel>();
        private readonly Dictionary<int, int> _taken = new Dictionary<int, int>();
        private AsDateTime _since;
        private Timer _timer;

        public ControlService(ServerState state, AsdbData data)
        {
            _state = state;
            _data = data;
            StartReceiver();
        }

        public override void InitializeLorvolinAlarmReceiver()
        {
            _state.InitializeAlarmReceiver();
            StartReceiver();
        }

        /// <summary>Lives as long as the stand-in runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Stops taking alarms.</summary>
        public void StopReceiver()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        private void StartReceiver()
        {
            lock (_lock)
            {
                lock (_data.Lock)
                {
                    _recorders = _data.Equipments.Where(e => e.EquipmentType == 0).ToList();
                }
                _taken.Clear();
                _since = new AsDateTime(DateTime.UtcNow, 0, false);
                _timer?.Dispose();
                _timer = new Timer(state => Poll(), null, POLL_INTERVAL, POLL_INTERVAL);
            }
        }

        /// <summary>Takes the recorders' events not taken yet (each search runs from the receiver's start) into the alarm log.</summary>
        private void Poll()
        {
            if (!Monitor.TryEnter(_lock))
            {
                return;
            }
            try
            {
                foreach (EquipmentModel recorder in _recorders)
                {
                    List<RecEventInfo> events;
                    try
                    {
                        events = new RecorderEventSearchComponent(recorder).SearchEvents(recorder.CameraList.Values.Select(c => c.ChannelId).ToArray(),
                            _since, new AsDateTime(DateTime.UtcNow, 0, false), Kinds.Keys.ToArray(), string.Empty).ToList();
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }
                    int taken;
                    _taken.TryGetValue(recorder.EquipmentId, out taken);
                    foreach (RecEventInfo e in events.Skip(taken))
                    {
                        WriteAlarmLog(recorder, e);
                    }
                    _taken[recorder.EquipmentId] = Math.Max(taken, events.Count);
                }
            }
            finally
            {
                Monitor.Exit(_lock);
            }
        }

        private void WriteAlarmLog(EquipmentModel recorder, RecEventInfo e)
        {
            CameraModel camera = recorder.CameraList.Values.FirstOrDefault(c => c.ChannelId == e.CameraCh);
            Tuple<int, string> kind = Kinds[e.EventKind];
            var log = new LogInfoModel
            {
                OutbreakTime = e.Time.Gmt,
                TimeZone = recorder.TimeZone,
                SearchDateTime = e.Time.LocalTime,
                SearchDayOfWeek = (int)e.Time.LocalTime.DayOfWeek + 1,
                EquipmentId = recorder.EquipmentId,
                CameraId = camera != null ? camera.CameraId : 0,
                CategoryDiv = AsdbData.LOG_ALARM,
                MessageId = kind.Item2,
                AlarmType = kind.Item1,
                DispCameraName = camera != null ? camera.CameraName : string.Empty,
                Note = e.Text ?? string.Empty,
                RepFlag = true,
            };
            lock (_data.Lock)
            {
                _data.Logs.Insert(log);
                _data.Touch();
            }
            Console.WriteLine("{0:HH:mm:ss} alarm log {1}: {2} equipment {3} camera {4} {5}", DateTime.Now, log.LogSeq, log.MessageId,
                log.EquipmentId, log.CameraId, log.Note);
        }
    }
}
