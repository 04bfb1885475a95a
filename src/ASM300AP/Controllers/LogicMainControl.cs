using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The watches the main window runs over the equipment during a session: the health check of the
    /// equipments and the fail-over state of the redundant recorders.
    /// </summary>
    public class LogicMainControl
    {
        private readonly MasterWindow _master;

        public LogicMainControl(MasterWindow master)
        {
            _master = master;
        }

        /// <summary>The user logged on: the watches of the session may start.</summary>
        public void AfterLogOn()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Session of " + _master.Title + " started");
        }

        public void StartHealthCheck()
        {
            HealthCheckManager.Instance.StartHealthCheck();
        }

        public void RestartHealthCheck()
        {
            HealthCheckManager.Instance.RestartHealthCheck();
        }

        public void StopHealthCheck()
        {
            HealthCheckManager.Instance.StopHealthCheck();
        }

        public void StartFailOver()
        {
            FailOverManager.Instance.Start();
        }

        public void StopFailOver()
        {
            FailOverManager.Instance.Stop();
        }

        public void UpdateFailOver()
        {
            FailOverManager.Instance.Update();
        }
    }
}
