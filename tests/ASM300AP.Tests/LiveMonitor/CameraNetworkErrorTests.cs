using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using ASM300AP.Tests.Database;
using ASM300AP.Tests.Equipment;
using LiveMonitor;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using Xunit;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// The network errors of the cameras shown, as the program's callback object (ClientImpl) gets them from the
    /// live-monitor stand-in, which finds the camera's address in the database stand-in.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class CameraNetworkErrorTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private readonly string _address = "net.tcp://127.0.0.1:" + DeviceSite.ClosedPort() + "/LiveIP";
        private readonly LiveMonitorHost _host;
        private readonly ClientImpl _client = new ClientImpl();
        private readonly DuplexChannelFactory<IServer> _channel;
        private EquipmentModel _camera;

        public CameraNetworkErrorTests(AsdbServerFixture server)
        {
            _host = new LiveMonitorHost(_address);
            _host.Open();
            _channel = new DuplexChannelFactory<IServer>(_client, new NetTcpBinding(), new EndpointAddress(_address));
        }

        public void Dispose()
        {
            _channel.Abort();
            _host.Dispose();
            if (_camera != null)
            {
                ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentInfo(_camera);
            }
        }

        [Fact]
        public void ACameraThatDoesNotAnswerIsReportedDisconnectedAndConnectedWhenItAnswersAgain()
        {
            int port = DeviceSite.ClosedPort();
            _camera = new EquipmentModel { EquipmentType = 1, EquipmentName = "Gate", CatalogName = "WV-S1131", IPAddress = "127.0.0.1", HttpPortNo = port };
            _camera.CameraList.Add(1, new CameraModel { ChannelId = 1, CameraName = "Gate" });
            ASDBRemoteObjectManager.Instance.ASDB.AddEquipmentInfo(ref _camera);
            int cameraId = _camera.CameraList.Values.First().CameraId;
            var received = new BlockingCollection<Tuple<ClNetworkErrorNtyData, ClNetworkErrorNtyData.NetworkErrorType>>();
            _client.ClNetworkErrorNtyEvent += (data, type) => received.Add(Tuple.Create(data, type));
            IServer service = _channel.CreateChannel();
            service.Initialize();
            var start = new SvLiveStartNtyData { selectArea = 2, equipmentID = _camera.EquipmentId, cameraID = cameraId };

            service.SvLiveStartNty(SvLiveStartNtyData.LiveType.START, start);
            Tuple<ClNetworkErrorNtyData, ClNetworkErrorNtyData.NetworkErrorType> error;
            Assert.True(received.TryTake(out error, Wait));
            var camera = new TcpListener(IPAddress.Loopback, port);
            camera.Start();
            Tuple<ClNetworkErrorNtyData, ClNetworkErrorNtyData.NetworkErrorType> recovery;
            try
            {
                service.SvLiveStartNty(SvLiveStartNtyData.LiveType.START, start);
                Assert.True(received.TryTake(out recovery, Wait));
            }
            finally
            {
                camera.Stop();
            }

            Assert.Equal(ClNetworkErrorNtyData.NetworkErrorType.ERROR, error.Item2);
            Assert.Equal(NetworkErrorStatus.Disconnect, (NetworkErrorStatus)error.Item1.networkErrorInfo);
            Assert.Equal(_camera.EquipmentId, error.Item1.equipmentID);
            Assert.Equal(cameraId, error.Item1.cameraId);
            Assert.Equal("NW_LOG_CAMERA_TIMEOUT_ERR", error.Item1.messageID);
            Assert.Equal(ClNetworkErrorNtyData.NetworkErrorType.RECOVER, recovery.Item2);
            Assert.Equal(NetworkErrorStatus.Connect, (NetworkErrorStatus)recovery.Item1.networkErrorInfo);
        }
    }
}
