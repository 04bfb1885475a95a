using System;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.Setting.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// Keeps the handlers of errors and alarms the main window's alarm control connects, and hands them the
    /// hardware errors the health check finds (cameras that stop or start answering); nothing in the program
    /// raises the network error, system error or alarm events.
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

        private static readonly ErrorEventManager _instance = new ErrorEventManager();
        private readonly object _lock = new object();
        private NetworkErrorHandler _networkError;
        private SystemErrorHandler _systemError;
        private AlarmHandler _alarm;
        private HardwareErrorHandler _hardwareError;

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
            lock (_lock) { _alarm -= handler; _alarm += handler; }
        }

        public void DisconnectAlarmEventHandler(AlarmHandler handler)
        {
            lock (_lock) { _alarm -= handler; }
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
    }
}
