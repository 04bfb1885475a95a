using System;
using System.ServiceModel;
using System.Threading;
using ASM300AP.Tests.Equipment;
using LiveMonitor;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using Xunit;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// The program's side of the live-monitor link (the service contract and the callback object
    /// ClientImpl over a duplex net.tcp channel, as ClientWcfCtrl opens it) against the live-monitor
    /// stand-in hosted in-process on a free loopback port.
    /// </summary>
    public sealed class LiveMonitorLinkTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private readonly string _address = "net.tcp://127.0.0.1:" + DeviceSite.ClosedPort() + "/LiveIP";
        private readonly LiveMonitorHost _host;
        private readonly ClientImpl _client = new ClientImpl();
        private DuplexChannelFactory<IServer> _channel;

        public LiveMonitorLinkTests()
        {
            _host = new LiveMonitorHost(_address);
            _host.Open();
        }

        public void Dispose()
        {
            if (_channel != null)
            {
                _channel.Abort();
            }
            _host.Dispose();
        }

        [Fact]
        public void GroupStartComesBackAsGroupChangeNotification()
        {
            ClGroupChangeNtyData received = null;
            using (var arrived = new ManualResetEventSlim())
            {
                _client.ClGroupChangeNtyEvent += data =>
                {
                    received = data;
                    arrived.Set();
                };
                IServer service = Connect(_address);

                service.SvSetStartGroupNty(new SvSetStartGroupNtyData { groupId = 5, callControl = ConstantManager.CallControls.CMD_CONTROLLER_ASM30 });

                Assert.True(arrived.Wait(Wait));
            }
            Assert.Equal(5, received.GroupNo);
            Assert.Equal(ConstantManager.CallControls.CMD_CONTROLLER_ASM30, received.callControl);
        }

        /// <summary>Opens the duplex channel with ClientImpl as the callback and initializes the session.</summary>
        private IServer Connect(string address)
        {
            _channel = new DuplexChannelFactory<IServer>(_client, new NetTcpBinding(), new EndpointAddress(address));
            IServer service = _channel.CreateChannel();
            service.Initialize();
            return service;
        }
    }
}
