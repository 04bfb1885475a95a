using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ASM300AP.Tests.Equipment;
using DeviceSimulator;
using Lorvolin.Bus.AdminConsole.PSSSDK;
using Lorvolin.Bus.Asx.FW.CgiLib;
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
            /// <summary>
            /// Post only queues the callback and never runs it inline, so everything the search
            /// posts waits until PumpUntil runs it on the test's own thread.
            /// </summary>
            private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _posted.Add(() => d(state));
            }

            public void PumpUntil(Func<bool> done)
            {
                Action work;
                // The pump stops once done() holds, or after 15 seconds with nothing posted. A
                // search that never completes therefore ends the pump instead of hanging, and the
                // test fails on Assert.NotNull.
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
            EquipmentDetection detection = EquipmentDetection.Instance;
            using (var responder = new DetectionResponder(new HttpDevice[] { _site.Camera, _site.Recorder }, detection.Destination.Port))
            {
                responder.Start();
                int window = Thread.CurrentThread.ManagedThreadId;
                var elsewhere = new List<int>();
                DeviceDetectionCompletedEventArgs completed = null;
                // Any progress raised on a thread other than the window's is recorded here, and
                // the test expects none.
                EquipmentDetection.ChangeEvent = (sender, e) => { if (Thread.CurrentThread.ManagedThreadId != window) elsewhere.Add(e.ProgressPercentage); };
                EquipmentDetection.CompEvent = (sender, e) => { if (Thread.CurrentThread.ManagedThreadId == window) completed = e; };
                var context = new PumpedContext();
                SynchronizationContext previous = SynchronizationContext.Current;
                // The context is current only while startDeviceDetection runs, so the search has
                // to pick it up there. The finally block restores the previous one so later code
                // on this thread does not post into a queue nobody pumps.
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
                // Both port lists are sorted before comparing, because the order in which the two
                // devices answer is not fixed.
                Assert.Equal(new[] { _site.Camera.Port, _site.Recorder.Port }.OrderBy(p => p), completed.Devices.Select(d => d.HTTPPort).OrderBy(p => p));
            }
        }
    }
}
