/*
 * Every thirty seconds, a timer thread reads the registered equipments from the database and tries
 * a TCP connection to each one's HTTP port, waiting at most three seconds. Each result is compared
 * with the last one kept for that EquipmentId. Only a change is logged and raised through
 * ErrorEventManager, as Connect or DisConnect. StopHealthCheck keeps the known results, while
 * ResetHealthCheck also clears them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Sockets;
using System.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Checks at regular intervals that the registered equipments answer on their HTTP port, and tells
    /// (through ErrorEventManager) when one stops or starts answering again.
    /// </summary>
    public sealed class HealthCheckManager
    {
        /// <summary>Interval of the checks (milliseconds).</summary>
        public const int CHECK_INTERVAL = 30000;

        /// <summary>How long an equipment may take to accept the connection (milliseconds).</summary>
        public const int CONNECT_TIMEOUT = 3000;

        private static readonly HealthCheckManager _instance = new HealthCheckManager();
        private readonly object _lock = new object();
        /// <summary>
        /// Holds the last connection result for each EquipmentId. An id missing here is taken as
        /// answering, so a first check reports only the equipments that do not answer.
        /// </summary>
        private readonly Dictionary<int, bool> _reachable = new Dictionary<int, bool>();
        private System.Threading.Timer _timer;
        /// <summary>
        /// Is 1 while CheckAll runs. It is set and cleared with Interlocked, so a tick that arrives
        /// during a long round skips instead of starting a second round.
        /// </summary>
        private int _running;

        private HealthCheckManager()
        {
        }

        public static HealthCheckManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Starts the checks (the first one at once).</summary>
        public void StartHealthCheck()
        {
            lock (_lock)
            {
                if (_timer != null)
                {
                    return;
                }
                _timer = new System.Threading.Timer(state => CheckAll(), null, 0, CHECK_INTERVAL);
            }
        }

        /// <summary>Stops the checks.</summary>
        public void StopHealthCheck()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>Starts the checks anew, forgetting what was known of the equipments.</summary>
        public void RestartHealthCheck()
        {
            // Reset clears the known results first, so the first round after a restart raises
            // DisConnect for each equipment that does not answer and nothing for the rest.
            ResetHealthCheck();
            StartHealthCheck();
        }

        /// <summary>Stops the checks and forgets what was known of the equipments (the session ended).</summary>
        public void ResetHealthCheck()
        {
            StopHealthCheck();
            lock (_lock)
            {
                _reachable.Clear();
            }
        }

        /// <summary>Checks every registered equipment once and tells the changes.</summary>
        public void CheckAll()
        {
            // A round can outlast the interval. For example, ten equipments that each time out
            // take about 3 s apiece, 30 s in all, so the next tick returns here.
            if (Interlocked.Exchange(ref _running, 1) == 1)
            {
                return;
            }
            try
            {
                Collection<EquipmentModel> equipments = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipments);
                foreach (EquipmentModel equipment in equipments ?? new Collection<EquipmentModel>())
                {
                    bool now = Answers(equipment.IPAddress, equipment.HttpPortNo);
                    bool before;
                    lock (_lock)
                    {
                        if (!_reachable.TryGetValue(equipment.EquipmentId, out before))
                        {
                            // Example: for a new equipment whose connection fails, before is true
                            // and now is false, so DisConnect is raised on its first check.
                            before = true;
                        }
                        _reachable[equipment.EquipmentId] = now;
                    }
                    if (now != before)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Info, string.Format("Equipment {0} {1}", equipment.EquipmentId, now ? "answers again" : "does not answer"));
                        ErrorEventManager.Instance.RaiseHardwareError(equipment.EquipmentId, 0,
                            now ? HardwareErrorEventArgs.CameraConnectionState.Connect : HardwareErrorEventArgs.CameraConnectionState.DisConnect);
                    }
                }
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Health check failed: " + ex.Message);
            }
            finally
            {
                // This is cleared in finally so that a round ending in an exception does not block
                // every later tick.
                Interlocked.Exchange(ref _running, 0);
            }
        }

        private static bool Answers(string address, int port)
        {
            if (string.IsNullOrEmpty(address) || port <= 0)
            {
                // An equipment with no address or port is counted as answering, so it is never
                // reported.
                return true;
            }
            try
            {
                using (var client = new TcpClient())
                {
                    IAsyncResult connect = client.BeginConnect(address, port, null, null);
                    // WaitOne also returns true when the attempt ends in failure, so Connected is
                    // checked as well. If 3000 ms pass with no result, this gives false.
                    bool answered = connect.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT) && client.Connected;
                    return answered;
                }
            }
            catch (SocketException)
            {
                // Only SocketException is caught here. Any other exception ends the whole round in
                // CheckAll's catch, so the remaining equipments wait for the next tick.
                return false;
            }
        }
    }
}
