using System;
using Lorvolin.Bus.Asx.FW.RemoteObjects;

namespace Lorvolin.Bus.Asx.Logic.RegistryRemoteObject
{
    /// <summary>
    /// The program's link to the registry of the server PC's services: ASDB is a .NET Remoting client
    /// of the object "RegistryRemoteObject" at the address RemoteObjectManager gives.
    /// </summary>
    public sealed class RegistryRemoteObjectManager
    {
        /// <summary>Name (URI) under which the registry object is published.</summary>
        public const string OBJECT_NAME = "RegistryRemoteObject";

        private static readonly Lazy<RegistryRemoteObjectManager> _instance =
            new Lazy<RegistryRemoteObjectManager>(() => new RegistryRemoteObjectManager());

        private readonly object _lock = new object();
        private IRegistryRemoteObject _registry;

        private RegistryRemoteObjectManager()
        {
        }

        public static RegistryRemoteObjectManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The registry object (each call goes over the network).</summary>
        public IRegistryRemoteObject ASDB
        {
            get
            {
                lock (_lock)
                {
                    if (_registry == null)
                    {
                        _registry = RemoteObjectManager.Instance.GetRemoteObject<IRegistryRemoteObject>(OBJECT_NAME);
                    }
                    return _registry;
                }
            }
        }

    }
}
