using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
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

        private readonly string _address = "net.tcp://127.0.0.1:" + FreePort() + "/LiveIP";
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
        public void ImageJudgementIsAnsweredFromTheLayoutTheProgramSent()
        {
            IServer service = Connect(_address);
            var areas = new List<ImageAreaInfoData>();
            for (int i = 0; i < 64; i++)
            {
                areas.Add(new ImageAreaInfoData { type = string.Empty, alarmMessage = string.Empty });
            }
            areas[3] = new ImageAreaInfoData { equipmentID = 2, cameraID = 7, type = "NW", alarmMessage = string.Empty };
            service.SvImageInfoNty(new SvImageInfoNtyData { areaMode = 20, selectArea = 3, area = areas });

            SvJudgeImaegReqDataRes shown = service.SvJudgeImaegReq(new SvJudgeImaegReqData { areaMode = 20, selectArea = 3 });
            SvJudgeImaegReqDataRes empty = service.SvJudgeImaegReq(new SvJudgeImaegReqData { areaMode = 20, selectArea = 4 });
            SvJudgeImaegReqDataRes outside = service.SvJudgeImaegReq(new SvJudgeImaegReqData { areaMode = 20, selectArea = 64 });

            Assert.True(shown.result);
            Assert.True(shown.judgeImage);
            Assert.Equal(7, shown.cameraID);
            Assert.True(empty.result);
            Assert.False(empty.judgeImage);
            Assert.False(outside.result);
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

        [Fact]
        public void OpeningTheLinkFailsWhenNoLiveMonitorListens()
        {
            string nobody = "net.tcp://127.0.0.1:" + FreePort() + "/LiveIP";

            Assert.ThrowsAny<Exception>(() => Connect(nobody));
        }

        /// <summary>Opens the duplex channel with ClientImpl as the callback and initializes the session.</summary>
        private IServer Connect(string address)
        {
            _channel = new DuplexChannelFactory<IServer>(_client, new NetTcpBinding(), new EndpointAddress(address));
            IServer service = _channel.CreateChannel();
            service.Initialize();
            return service;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
