using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Timer
{
    /// <summary>
    /// Restarts the PC every day at the time the settings give (key PcAutoRebootTime, "HH:mm"; no restart
    /// without it): the window state is saved, then Windows is asked to restart.
    /// </summary>
    public class PcAutoRebootTimer
    {
        /// <summary>Settings key of the restart time.</summary>
        public const string TIME_KEY = "PcAutoRebootTime";

        private readonly MasterWindow _master;
        private readonly DispatcherTimer _timer;

        public PcAutoRebootTimer(MasterWindow master)
        {
            _master = master;
            RebootTime = ReadRebootTime();
            _timer = new DispatcherTimer(DispatcherPriority.Background, master.Dispatcher);
            _timer.Tick += Timer_Tick;
            if (RebootTime.HasValue)
            {
                _timer.Interval = NextDelay(DateTime.Now, RebootTime.Value);
                _timer.Start();
            }
        }

        /// <summary>The time of day of the restart; null when the PC is not restarted.</summary>
        public TimeSpan? RebootTime { get; }

        /// <summary>Stops the timer.</summary>
        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>The time from now to the next restart time (tomorrow when today's has passed).</summary>
        public static TimeSpan NextDelay(DateTime now, TimeSpan rebootTime)
        {
            DateTime next = now.Date + rebootTime;
            if (next <= now)
            {
                next = next.AddDays(1);
            }
            return next - now;
        }

        private static TimeSpan? ReadRebootTime()
        {
            if (!ConstantManager.Instance.CheckKey(TIME_KEY))
            {
                return null;
            }
            TimeSpan time;
            if (TimeSpan.TryParseExact(ConstantManager.Instance.GetAsString(TIME_KEY).Trim(), @"hh\:mm", CultureInfo.InvariantCulture, out time)
                && time < TimeSpan.FromDays(1))
            {
                return time;
            }
            return null;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Automatic restart of the PC");
            try
            {
                WindowStateAssistant.WriteWindowStateInfo();
                RegistryAssistant.Instance.WriteAllMaintenance();
                Process.Start(new ProcessStartInfo("shutdown", "/r /t 30") { UseShellExecute = false, CreateNoWindow = true });
                _master.FrmClosingFlg = true;
                _master.Close();
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Automatic restart failed: " + ex.Message);
            }
        }
    }
}
