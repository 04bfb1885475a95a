// Stand-in for the server PC's services: the state of the services its service manager starts and stops.
using System;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>Which services of the server PC run, and what was asked of them.</summary>
    public sealed class ServerState
    {
        private readonly object _lock = new object();

        /// <summary>Whether the timeline server service runs.</summary>
        public bool TimeLineServiceRunning { get; set; }

        /// <summary>How often the ASM services were restarted.</summary>
        public int AsmServicesRestarts { get; private set; }

        /// <summary>How often the control service re-initialized its alarm receiver.</summary>
        public int AlarmReceiverInitializations { get; private set; }

        /// <summary>Whether a save of the master data was cancelled since the last save began.</summary>
        public bool SaveCancelled { get; set; }

        /// <summary>Whether a synchronization of the master data was cancelled since the last one began.</summary>
        public bool SyncCancelled { get; set; }

        /// <summary>Stops and starts the ASM services.</summary>
        public void RestartAsmServices()
        {
            lock (_lock)
            {
                AsmServicesRestarts++;
                Console.WriteLine("{0:HH:mm:ss} ASM services restarted ({1})", DateTime.Now, AsmServicesRestarts);
            }
        }

        /// <summary>The control service reads the equipments and licences again.</summary>
        public void InitializeAlarmReceiver()
        {
            lock (_lock)
            {
                AlarmReceiverInitializations++;
                Console.WriteLine("{0:HH:mm:ss} alarm receiver initialized ({1})", DateTime.Now, AlarmReceiverInitializations);
            }
        }
    }
}
