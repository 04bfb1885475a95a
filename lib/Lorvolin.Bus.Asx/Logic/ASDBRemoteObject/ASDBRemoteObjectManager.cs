using System;
using Lorvolin.Bus.Asx.FW.RemoteObjects;

namespace Lorvolin.Bus.Asx.Logic.ASDBRemoteObject
{
    /// <summary>
    /// The program's link to the database service of the server PC: ASDB is a .NET Remoting client
    /// of the object "ASDBRemoteObject" at the address RemoteObjectManager gives.
    /// </summary>
    public sealed class ASDBRemoteObjectManager
    {
        /// <summary>Name (URI) under which the database service publishes its object.</summary>
        public const string OBJECT_NAME = "ASDBRemoteObject";

        private static readonly Lazy<ASDBRemoteObjectManager> _instance =
            new Lazy<ASDBRemoteObjectManager>(() => new ASDBRemoteObjectManager());

        private readonly object _lock = new object();
        private IASDB _asdb;

        private ASDBRemoteObjectManager()
        {
        }

        public static ASDBRemoteObjectManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>The database service (each call goes over the network; it throws when the service cannot be reached).</summary>
        public IASDB ASDB
        {
            get
            {
                lock (_lock)
                {
                    if (_asdb == null)
                    {
                        _asdb = RemoteObjectManager.Instance.GetRemoteObject<IASDB>(OBJECT_NAME);
                    }
                    return _asdb;
                }
            }
        }

    }
}
