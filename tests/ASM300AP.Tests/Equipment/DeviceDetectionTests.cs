/*
 * Runs device detection against a responder that answers for the site's camera and recorder on the
 * detection port the EquipmentDetection singleton is set to. Progress and completion come back
 * through the static ChangeEvent and CompEvent delegates. The test waits on the completion and
 * calls DeviceDetectionCompleted before reading results or starting again. It then gives the found
 * camera a new address through IPSetting, detects again and expects the new address to be
 * reported. Because the static delegates and the singleton are shared, the class runs in the
 * device-site collection.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using DeviceSimulator;
using Lorvolin.Bus.AdminConsole.PSSSDK;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Xunit;

namespace ASM300AP.Tests.Equipment
{
    /// <summary>
    /// The device detection and the network setting of found devices, as the add-device part runs them,
    /// against the detection answer of the device stand-ins on the settings' detection address and port.
    /// </summary>
    [Collection(DeviceSiteCollection.Name)]
    public class DeviceDetectionTests
    {
        /// <summary>
        /// Shared timeout for both the detection runs and the address change.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        private readonly DeviceSite _site;

        public DeviceDetectionTests(DeviceSite site)
        {
            _site = site;
        }

        [Fact]
        public void DevicesAreFoundAndGivenTheirNetworkSettings()
        {
            EquipmentDetection detection = EquipmentDetection.Instance;
            // The responder is told the detection port from the singleton's Destination, so it
            // answers wherever the program sends its requests.
            using (var responder = new DetectionResponder(new HttpDevice[] { _site.Camera, _site.Recorder }, detection.Destination.Port))
            {
                responder.Start();
                DeviceDetectionCompletedEventArgs completed = null;
                int progress = 0;
                var done = new ManualResetEventSlim();
                // Keeps the highest percentage seen, so the check for 100 holds even if progress
                // reports arrive out of order.
                EquipmentDetection.ChangeEvent = (sender, e) => progress = Math.Max(progress, e.ProgressPercentage);
                EquipmentDetection.CompEvent = (sender, e) => { completed = e; done.Set(); };

                Assert.Equal(ErrorCode.Success, detection.startDeviceDetection(1));
                // A second start while the first run is still going is refused with Unknown.
                Assert.Equal(ErrorCode.Unknown, detection.startDeviceDetection(1));
                Assert.True(done.Wait(Wait));
                detection.DeviceDetectionCompleted();

                Assert.Equal(ErrorCode.Success, completed.Result);
                Assert.Equal(100, progress);
                // Devices are matched by HTTP port because the camera and recorder share the
                // loopback address.
                DeviceData camera = completed.Devices.Single(d => d.HTTPPort == _site.Camera.Port);
                Assert.Equal("WV-S1131", camera.ModelName);
                Assert.Equal(System.Net.NetworkInformation.PhysicalAddress.Parse(_site.Camera.Mac), camera.MACAddress);
                Assert.Equal(UserAuthState.RegistUser, camera.UserAuthState);
                Assert.Equal(IPAddressChangeStatus.NonChangeSuccess, camera.IPAddressChangeStatus);

                camera.IPAddress = IPAddress.Parse("192.168.1.20");
                camera.SubnetMask = IPAddress.Parse("255.255.255.0");
                camera.Gateway = IPAddress.Parse("192.168.1.1");
                var set = new ManualResetEventSlim();
                // The callback only signals; the outcome is read from the DeviceData object itself
                // (Result and IPAddressChangeStatus) after the wait.
                Assert.Equal(ErrorCode.Success, new IPSetting().SetupIPAddress(new[] { camera }, null, (sender, e) => set.Set()));
                Assert.True(set.Wait(Wait));

                Assert.Equal(0, camera.Result);
                Assert.Equal(IPAddressChangeStatus.ChangeSuccess, camera.IPAddressChangeStatus);
                // Without the reset the wait below would return at once on the first run's signal
                // and read stale results.
                done.Reset();
                Assert.Equal(ErrorCode.Success, detection.startDeviceDetection(1));
                Assert.True(done.Wait(Wait));
                detection.DeviceDetectionCompleted();
                Assert.Equal(IPAddress.Parse("192.168.1.20"), completed.Devices.Single(d => d.HTTPPort == _site.Camera.Port).IPAddress);
                // An empty device list is refused with Unknown before any callback is needed.
                Assert.Equal(ErrorCode.Unknown, new IPSetting().SetupIPAddress(new DeviceData[0], null, null));
            }
        }
    }
}
