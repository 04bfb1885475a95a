/*
 * Publishes one AsmExternalRemoteObject over a TCP remoting channel and withdraws it again,
 * through a single process-wide instance. Start and Stop share the channel and object fields under
 * one lock. A non-null object field marks the published state, so a repeated Start or Stop does
 * nothing. Stop undoes Start's steps in turn: it disconnects the object, then stops and
 * unregisters the channel.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Logic.AsmExternalRemoteObject
{
    /// <summary>
    /// Publishes the program's AsmExternalRemoteObject over .NET Remoting (TCP) on the port of the setting
    /// "AsmExternalRemoteObjectPort", and withdraws it.
    /// </summary>
    public sealed class AsmExternalRemoteObjectServer
    {
        /// <summary>Settings key of the port.</summary>
        public const string PORT_KEY = "AsmExternalRemoteObjectPort";

        /// <summary>
        /// Given to the channel as its name, so it can be told apart from the process's other
        /// remoting channels.
        /// </summary>
        private const string CHANNEL_NAME = "ASM300AP.AsmExternalRemoteObject";

        private static readonly Lazy<AsmExternalRemoteObjectServer> _instance =
            new Lazy<AsmExternalRemoteObjectServer>(() => new AsmExternalRemoteObjectServer());

        private readonly object _lock = new object();
        private TcpServerChannel _channel;
        private AsmExternalRemoteObject _object;

        private AsmExternalRemoteObjectServer()
        {
        }

        public static AsmExternalRemoteObjectServer Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>Publishes the object (nothing happens when it already is).</summary>
        public void Start()
        {
            lock (_lock)
            {
                if (_object != null)
                {
                    return;
                }
                int port = ConstantManager.Instance.GetAsInt(PORT_KEY);
                IDictionary properties = new Hashtable();
                properties["name"] = CHANNEL_NAME;
                properties["port"] = port;
                TcpServerChannel channel = new TcpServerChannel(properties, new BinaryServerFormatterSinkProvider());
                ChannelServices.RegisterChannel(channel, false);
                AsmExternalRemoteObject published = new AsmExternalRemoteObject();
                // Publishes this one instance under OBJECT_NAME, so every client call reaches the
                // same object; its lifetime override keeps it until Disconnect.
                RemotingServices.Marshal(published, AsmExternalRemoteObject.OBJECT_NAME);
                // Set only after both calls above have returned, so _object marks a finished
                // publication.
                _channel = channel;
                _object = published;
                APLog.Print("AsmExternalRemoteObject", APLog.LogLevel.INFO, "Published on port " + port);
            }
        }

        /// <summary>Withdraws the object (nothing happens when it is not published).</summary>
        public void Stop()
        {
            lock (_lock)
            {
                if (_object == null)
                {
                    return;
                }
                RemotingServices.Disconnect(_object);
                // Stopping and unregistering the channel frees the port, so a later Start can
                // listen on it again.
                _channel.StopListening(null);
                ChannelServices.UnregisterChannel(_channel);
                // Clearing both fields returns to the unpublished state, so the next Start
                // publishes a new object.
                _object = null;
                _channel = null;
                APLog.Print("AsmExternalRemoteObject", APLog.LogLevel.INFO, "Withdrawn");
            }
        }
    }
}
