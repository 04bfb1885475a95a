
namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The background jobs of the operation monitor.
    /// </summary>
    public static class OperationAssistants
    {
        /// <summary>Interval of the automatic import of the external link (milliseconds).</summary>
        public const double AUTO_IMPORT_INTERVAL = 10000;

        /// <summary>
        /// Looks at the folder of the external link at regular intervals (with the second external interface
        /// option), so that files written while nothing watched are read too.
        /// </summary>
        public static readonly System.Timers.Timer _autoImportTimer = CreateAutoImportTimer();

        private static System.Timers.Timer CreateAutoImportTimer()
        {
            var timer = new System.Timers.Timer(AUTO_IMPORT_INTERVAL) { AutoReset = true };
            timer.Elapsed += (sender, e) =>
            {
                if (FileMonitoring.FileScheduler == null || !FileMonitoring.FileScheduler.IsRunning)
                {
                    FileMonitoring.StartScheduler();
                    FileMonitoring.FileScheduler.Start();
                }
                if (MonitoringProcess.WatchedFolder == null)
                {
                    FileMonitoring.FileScheduler.PostTask(MonitoringProcess.StartResetSetting);
                }
            };
            return timer;
        }
    }
}
