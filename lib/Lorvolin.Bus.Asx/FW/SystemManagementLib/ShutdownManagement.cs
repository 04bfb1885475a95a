using System;
using System.ComponentModel;
using System.Diagnostics;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.FW.SystemManagementLib
{
    /// <summary>
    /// Remembers how the program is being closed; when the PC is to shut down or restart, it has Windows
    /// do so as the program's process ends.
    /// </summary>
    public class ShutdownManagement
    {
        private static readonly ShutdownManagement _instance = new ShutdownManagement();

        private ClosedOperationType _closedOperation = ClosedOperationType.None;
        private bool _hooked;

        private ShutdownManagement()
        {
        }

        public static ShutdownManagement Instance
        {
            get { return _instance; }
        }

        /// <summary>How the program is being closed.</summary>
        public ClosedOperationType ClosedOperation
        {
            get
            {
                return _closedOperation;
            }

            set
            {
                _closedOperation = value;
                if (!_hooked && (value == ClosedOperationType.SYSTEM_SHUTDOWN || value == ClosedOperationType.SYSTEM_RESTART))
                {
                    _hooked = true;
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => ShutDownSystem();
                }
            }
        }

        /// <summary>The arguments of Windows' shutdown command for the closing asked for; null when the PC stays on.</summary>
        internal static string ShutdownArguments(ClosedOperationType operation)
        {
            switch (operation)
            {
                case ClosedOperationType.SYSTEM_SHUTDOWN:
                    return "/s /t 0";
                case ClosedOperationType.SYSTEM_RESTART:
                    return "/r /t 0";
                default:
                    return null;
            }
        }

        private void ShutDownSystem()
        {
            string arguments = ShutdownArguments(_closedOperation);
            if (arguments == null)
            {
                return;
            }
            try
            {
                APLog.Print("ShutdownManagement", APLog.LogLevel.INFO, "shutdown " + arguments);
                Process.Start(new ProcessStartInfo("shutdown.exe", arguments) { CreateNoWindow = true, UseShellExecute = false });
            }
            catch (Win32Exception ex)
            {
                APLog.Print("ShutdownManagement", APLog.LogLevel.ERROR, "shutdown failed: " + ex.Message);
            }
        }
    }
}
