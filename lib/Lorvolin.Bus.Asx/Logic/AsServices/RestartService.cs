using System;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;

namespace Lorvolin.Bus.Asx.Logic.AsServices
{
    /// <summary>
    /// Restarts the ASM services of the server PC through its service manager, when a service the
    /// program needs (the control service) did not answer.
    /// </summary>
    public static class RestartService
    {
        /// <summary>Asks the service manager to restart the services: true when they came up again.</summary>
        public static bool restart()
        {
            try
            {
                bool restarted = SMRemoteObjectManager.Instance.DBMaintenance.RestartASMServices();
                APLog.Print("RestartService", APLog.LogLevel.INFO, "restart: " + restarted);
                return restarted;
            }
            catch (Exception ex)
            {
                APLog.Print("RestartService", APLog.LogLevel.ERROR, "restart failed: " + ex.Message);
                return false;
            }
        }
    }
}
