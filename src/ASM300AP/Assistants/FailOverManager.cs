/*
 * Polls the database every ten seconds on a timer thread and compares each equipment's
 * FailoverMode with the last value seen. The changes are then posted to the main window's
 * dispatcher, so the tree icons are updated on the UI thread. Stop also forgets the seen values,
 * so after the next Start every equipment is reported again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Follows the fail-over state of the redundant recorders in the database and changes their icons in the
    /// trees of the main window when it changes.
    /// </summary>
    public sealed class FailOverManager
    {
        /// <summary>Interval of the reads (milliseconds).</summary>
        public const int CHECK_INTERVAL = 10000;

        private static readonly FailOverManager _instance = new FailOverManager();
        private readonly object _lock = new object();
        /// <summary>
        /// Holds the last status seen for each EquipmentId. An id absent here counts as changed, so
        /// an equipment's first read always produces an icon update.
        /// </summary>
        private readonly Dictionary<int, FailOverStatus> _states = new Dictionary<int, FailOverStatus>();
        private System.Threading.Timer _timer;

        private FailOverManager()
        {
        }

        public static FailOverManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Starts following the states (the first read at once).</summary>
        public void Start()
        {
            lock (_lock)
            {
                if (_timer == null)
                {
                    // A due time of 0 runs Update at once on a thread-pool thread, then every
                    // CHECK_INTERVAL. The null check under the lock keeps a second Start from
                    // creating a second timer.
                    _timer = new System.Threading.Timer(state => Update(), null, 0, CHECK_INTERVAL);
                }
            }
        }

        /// <summary>Stops following.</summary>
        public void Stop()
        {
            lock (_lock)
            {
                _timer?.Dispose();
                _timer = null;
                _states.Clear();
            }
        }

        /// <summary>Reads the states now and changes the icons of the equipments whose state changed.</summary>
        public void Update()
        {
            try
            {
                Collection<EquipmentModel> equipments = null;
                // The database read happens outside the lock, so a slow read does not hold up
                // Start or Stop. A null list is treated as empty below.
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipments);
                var changed = new List<KeyValuePair<int, FailOverStatus>>();
                lock (_lock)
                {
                    foreach (EquipmentModel equipment in equipments ?? new Collection<EquipmentModel>())
                    {
                        var status = (FailOverStatus)equipment.FailoverMode;
                        FailOverStatus before;
                        if (!_states.TryGetValue(equipment.EquipmentId, out before) || before != status)
                        {
                            _states[equipment.EquipmentId] = status;
                            changed.Add(new KeyValuePair<int, FailOverStatus>(equipment.EquipmentId, status));
                        }
                    }
                }
                MasterWindow master = App.MasterWindow;
                if (master == null || changed.Count == 0)
                {
                    return;
                }
                // The timer thread is not the window's thread, so the icon changes are posted to
                // the window's dispatcher. The list captured here belongs to this call alone.
                master.Dispatcher.BeginInvoke(new Action(() =>
                {
                    foreach (KeyValuePair<int, FailOverStatus> change in changed)
                    {
                        master.UpdateEquipmentIcon(change.Key, change.Value);
                    }
                }));
            }
            catch (Exception ex)
            {
                // A failed read is only logged. The timer keeps running, and the next tick tries
                // again.
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Fail-over state not read: " + ex.Message);
            }
        }
    }
}
