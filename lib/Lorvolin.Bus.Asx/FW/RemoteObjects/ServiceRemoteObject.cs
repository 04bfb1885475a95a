using System;

namespace Lorvolin.Bus.Asx.FW.RemoteObjects
{
    /// <summary>
    /// The control service of the server PC (receives the equipments' alarms and runs the linkages),
    /// reached through RemoteObjectManager.GetRemoteObjectClient("ServiceRemoteObject").
    /// </summary>
    public abstract class ServiceRemoteObject : MarshalByRefObject
    {
        /// <summary>Makes the service read the equipments and licences again and restart its alarm receiver.</summary>
        public abstract void InitializeLorvolinAlarmReceiver();
    }
}
