using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading;
using ASM300AP.Tests.Database;
using ASM300AP.Tests.Equipment;
using DeviceSimulator;
using Lorvolin.Bus.AdminConsole.PSSSDK;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsDB;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Devices
{
    /// <summary>
    /// The device search as the add-device list starts it from the window's thread, against the detection
    /// answer of the device site.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class DeviceSearchTests
    {
        /// <summary>A window's thread as the search sees it: what is posted to it runs where it is pumped.</summary>
        private sealed class PumpedContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _posted.Add(() => d(state));
            }

            public void PumpUntil(Func<bool> done)
            {
                Action work;
                while (!done() && _posted.TryTake(out work, TimeSpan.FromSeconds(15)))
                {
                    work();
                }
            }
        }

        private readonly DeviceSite _site;

        public DeviceSearchTests(DeviceSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheSearchResultReachesTheThreadThatStartedTheSearch()
        {
            using (var responder = new DetectionResponder(new HttpDevice[] { _site.Camera, _site.Recorder }, 0))
            {
                responder.Start();
                EquipmentDetection detection = EquipmentDetection.Instance;
                detection.Destination = new IPEndPoint(IPAddress.Loopback, responder.Port);
                int window = Thread.CurrentThread.ManagedThreadId;
                var elsewhere = new List<int>();
                DeviceDetectionCompletedEventArgs completed = null;
                EquipmentDetection.ChangeEvent = (sender, e) => { if (Thread.CurrentThread.ManagedThreadId != window) elsewhere.Add(e.ProgressPercentage); };
                EquipmentDetection.CompEvent = (sender, e) => { if (Thread.CurrentThread.ManagedThreadId == window) completed = e; };
                var context = new PumpedContext();
                SynchronizationContext previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(context);
                try
                {
                    Assert.Equal(ErrorCode.Success, detection.startDeviceDetection(1));
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                }

                context.PumpUntil(() => completed != null);
                detection.DeviceDetectionCompleted();

                Assert.NotNull(completed);
                Assert.Empty(elsewhere);
                Assert.Equal(new[] { _site.Camera.Port, _site.Recorder.Port }.OrderBy(p => p), completed.Devices.Select(d => d.HTTPPort).OrderBy(p => p));
            }
        }
    }

    /// <summary>
    /// The registration of devices at one address in the database stand-in, through the program's database link.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public class DeviceRegistrationTests
    {
        [Fact]
        public void DevicesAtOneAddressAreTwoWhenTheirPortsDiffer()
        {
            var first = new EquipmentModel { EquipmentName = "POS 1", IPAddress = "127.0.0.1", HttpPortNo = 8184 };
            var second = new EquipmentModel { EquipmentName = "POS 2", IPAddress = "127.0.0.1", HttpPortNo = 8185 };
            var again = new EquipmentModel { EquipmentName = "POS 3", IPAddress = "127.0.0.1", HttpPortNo = 8185 };
            IASDB asdb = ASDBRemoteObjectManager.Instance.ASDB;
            try
            {
                Assert.Equal(0, asdb.AddPOSInfo(first, new Dictionary<int, POSLinkageCameraModel>()));
                Assert.Equal(0, asdb.AddPOSInfo(second, new Dictionary<int, POSLinkageCameraModel>()));
                Assert.Equal((int)RetValue.DUPLICATE, asdb.AddPOSInfo(again, new Dictionary<int, POSLinkageCameraModel>()));
            }
            finally
            {
                var stored = new Collection<EquipmentModel>();
                asdb.GetEquipmentInfoAllList(ref stored);
                asdb.DeleteEquipmentsInfo(stored.Where(e => e.EquipmentName.StartsWith("POS ")).ToList());
            }
        }
    }
}
