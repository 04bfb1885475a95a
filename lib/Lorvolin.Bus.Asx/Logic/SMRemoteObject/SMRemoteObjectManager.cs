using System;
using Lorvolin.Bus.Asx.FW.RemoteObjects;

namespace Lorvolin.Bus.Asx.Logic.SMRemoteObject
{
    /// <summary>
    /// The program's link to the service manager of the server PC: DBMaintenance is a .NET Remoting client
    /// of the object "SMRemoteObject" at the address RemoteObjectManager gives.
    /// </summary>
    public sealed class SMRemoteObjectManager
    {
        /// <summary>Name (URI) under which the service manager publishes its object.</summary>
        public const string OBJECT_NAME = "SMRemoteObject";

        private static readonly Lazy<SMRemoteObjectManager> _instance =
            new Lazy<SMRemoteObjectManager>(() => new SMRemoteObjectManager());

        private readonly object _lock = new object();
        private IDBMaintenance _maintenance;

        private SMRemoteObjectManager()
        {
        }

        public static SMRemoteObjectManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The service manager (each call goes over the network).</summary>
        public IDBMaintenance DBMaintenance
        {
            get
            {
                lock (_lock)
                {
                    if (_maintenance == null)
                    {
                        _maintenance = RemoteObjectManager.Instance.GetRemoteObject<IDBMaintenance>(OBJECT_NAME);
                    }
                    return _maintenance;
                }
            }
        }

    }
}
