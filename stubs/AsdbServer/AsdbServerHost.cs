// Stand-in for the server PC's services: publishes the database service, the registry, the service manager
// and the control service over .NET Remoting TCP channels on the loopback address.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;

namespace Lorvolin.Bus.Asx.Stubs.AsdbServer
{
    /// <summary>
    /// Starts and stops the stand-in's remote objects. The data folder holds the seed (AsdbSeed.xml),
    /// the registry file the registry object saves (Registry.xml) and the CSV folder (Csv).
    /// </summary>
    public sealed class AsdbServerHost
    {
        public const string SEED_FILE = "AsdbSeed.xml";
        public const string REGISTRY_FILE = "Registry.xml";
        public const string CSV_FOLDER = "Csv";

        private readonly List<IChannel> _channels = new List<IChannel>();
        private readonly List<MarshalByRefObject> _objects = new List<MarshalByRefObject>();

        /// <summary>Publishes every object on each of the ports (loopback only).</summary>
        public void Start(string dataFolder, params int[] ports)
        {
            if (ports == null || ports.Length == 0)
            {
                throw new ArgumentException("No port given", "ports");
            }
            ServerState state = new ServerState();
            AsdbData data = new AsdbData(Path.Combine(dataFolder, SEED_FILE));
            foreach (int port in ports.Distinct())
            {
                IDictionary properties = new Hashtable();
                properties["name"] = "AsdbServer" + port;
                properties["port"] = port;
                properties["bindTo"] = "127.0.0.1";
                BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                TcpServerChannel channel = new TcpServerChannel(properties, provider);
                ChannelServices.RegisterChannel(channel, false);
                _channels.Add(channel);
            }
            Publish(new AsdbService(data, state, Path.Combine(dataFolder, CSV_FOLDER)), ASDBRemoteObjectManager.OBJECT_NAME);
            RegistryService registry = new RegistryService(Path.Combine(dataFolder, REGISTRY_FILE));
            Publish(registry, RegistryRemoteObjectManager.OBJECT_NAME);
            Publish(new ServiceManagerService(state, data, registry), SMRemoteObjectManager.OBJECT_NAME);
            Publish(new ControlService(state, data), "ServiceRemoteObject");
        }

        /// <summary>Withdraws the objects and closes the channels.</summary>
        public void Stop()
        {
            _objects.OfType<ControlService>().ToList().ForEach(c => c.StopReceiver());
            _objects.ForEach(o => RemotingServices.Disconnect(o));
            _objects.Clear();
            foreach (IChannel channel in _channels)
            {
                ((TcpServerChannel)channel).StopListening(null);
                ChannelServices.UnregisterChannel(channel);
            }
            _channels.Clear();
        }

        private void Publish(MarshalByRefObject target, string name)
        {
            RemotingServices.Marshal(target, name);
            _objects.Add(target);
        }
    }
}
