// Stand-in for the control service of the server PC (ServiceRemoteObject): receives the equipments' alarms.
using Lorvolin.Bus.Asx.FW.RemoteObjects;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>The control service: re-initializing its alarm receiver is recorded in the server state.</summary>
    public sealed class ControlService : ServiceRemoteObject
    {
        private readonly ServerState _state;

        public ControlService(ServerState state)
        {
            _state = state;
        }

        public override void InitializeLorvolinAlarmReceiver()
        {
            _state.InitializeAlarmReceiver();
        }

        /// <summary>Lives as long as the stand-in runs.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
