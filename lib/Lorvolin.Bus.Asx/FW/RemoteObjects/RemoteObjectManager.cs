using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.FW.RemoteObjects
{
    /// <summary>
    /// Clients of the remote objects of the server PC (.NET Remoting over TCP).
    /// Each object is published by its name at tcp://host:port/name; the host is the setting
    /// "RemoteObjectServer" and the port the setting "&lt;name&gt;Port" (Constant.xml).
    /// </summary>
    public sealed class RemoteObjectManager
    {
        /// <summary>Settings key of the server PC's address.</summary>
        public const string SERVER_KEY = "RemoteObjectServer";

        /// <summary>Suffix of the settings key of an object's port.</summary>
        public const string PORT_KEY_SUFFIX = "Port";

        private const string DEFAULT_SERVER = "127.0.0.1";

        private const string CHANNEL_NAME = "ASM300AP.RemoteObjects";

        /// <summary>Port of each object when the settings lack it.</summary>
        private static readonly Dictionary<string, int> DefaultPorts = new Dictionary<string, int>(StringComparer.Ordinal)
        {
            { "ASDBRemoteObject", 50101 },
            { "RegistryRemoteObject", 50102 },
            { "SMRemoteObject", 50103 },
            { "ServiceRemoteObject", 50104 },
        };

        /// <summary>The contract type of each object a caller asks for by name.</summary>
        private static readonly Dictionary<string, Type> ContractTypes = new Dictionary<string, Type>(StringComparer.Ordinal)
        {
            { "ServiceRemoteObject", typeof(ServiceRemoteObject) },
        };

        private static readonly Lazy<RemoteObjectManager> _instance = new Lazy<RemoteObjectManager>(() => new RemoteObjectManager());

        private static readonly object _channelLock = new object();
        private static bool _channelRegistered;

        private RemoteObjectManager()
        {
        }

        public static RemoteObjectManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>A client (proxy) of the named remote object; the caller casts it to the object's contract.</summary>
        /// <exception cref="ArgumentException">the name is not a known remote object</exception>
        public object GetRemoteObjectClient(string name)
        {
            Type contract;
            if (name == null || !ContractTypes.TryGetValue(name, out contract))
            {
                throw new ArgumentException("Unknown remote object: " + name, "name");
            }
            return GetRemoteObject(contract, name);
        }

        /// <summary>A client (proxy) of the named remote object with the contract T.</summary>
        public T GetRemoteObject<T>(string name) where T : class
        {
            return (T)GetRemoteObject(typeof(T), name);
        }

        /// <summary>The address of the named remote object.</summary>
        public string GetUrl(string name)
        {
            return string.Format(CultureInfo.InvariantCulture, "tcp://{0}:{1}/{2}", GetServer(), GetPort(name), name);
        }

        private object GetRemoteObject(Type contract, string name)
        {
            EnsureChannel();
            return Activator.GetObject(contract, GetUrl(name));
        }

        private string GetServer()
        {
            ConstantManager settings = ConstantManager.Instance;
            return settings.CheckKey(SERVER_KEY) ? settings.GetAsString(SERVER_KEY).Trim() : DEFAULT_SERVER;
        }

        private int GetPort(string name)
        {
            ConstantManager settings = ConstantManager.Instance;
            string key = name + PORT_KEY_SUFFIX;
            if (settings.CheckKey(key))
            {
                return settings.GetAsInt(key);
            }
            int port;
            if (!DefaultPorts.TryGetValue(name, out port))
            {
                throw new ArgumentException("No port set for the remote object " + name, "name");
            }
            return port;
        }

        /// <summary>Registers the client channel once per process (under its own name, beside any other TCP channel).</summary>
        private static void EnsureChannel()
        {
            lock (_channelLock)
            {
                if (_channelRegistered)
                {
                    return;
                }
                IDictionary properties = new Hashtable();
                properties["name"] = CHANNEL_NAME;
                ChannelServices.RegisterChannel(new TcpClientChannel(properties, new BinaryClientFormatterSinkProvider()), false);
                _channelRegistered = true;
            }
        }
    }
}
