using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Xunit;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// The live monitor's notifications reach the operation tab's handlers on the window's thread (the one that
    /// created the client), handed over without the channel's thread waiting for them.
    /// </summary>
    public class CallbackDeliveryTests
    {
        [Fact]
        public void ANetworkErrorOfTheLiveMonitorIsRaisedOnTheThreadThatCreatedTheClient()
        {
            var window = new QueueContext();
            SynchronizationContext before = SynchronizationContext.Current;
            // The context is set only around the constructor and restored in finally, so later
            // tests on this thread run without it.
            SynchronizationContext.SetSynchronizationContext(window);
            ClientImpl client;
            try
            {
                client = new ClientImpl();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
            var raisedOn = new List<int>();
            client.ClNetworkErrorNtyEvent += (data, type) => raisedOn.Add(Thread.CurrentThread.ManagedThreadId);

            // The notification comes from a pool thread, as the channel's would; Wait returns only
            // because delivery does not block on the handler.
            Task.Run(() => client.ClNetworkErrorNty(new ClNetworkErrorNtyData { equipmentID = 1, cameraId = 2 },
                ClNetworkErrorNtyData.NetworkErrorType.ERROR)).Wait();

            // The handler must not run before the window's thread takes the posted call.
            Assert.Empty(raisedOn);
            // Exactly one call is posted; running it here plays the part of the window's thread.
            window.Posted.Single()();
            Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, raisedOn);
        }

        /// <summary>A window's message queue: what is posted runs when the window's thread takes it.</summary>
        private sealed class QueueContext : SynchronizationContext
        {
            public readonly List<Action> Posted = new List<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                // Post is called from the pool thread while the test thread reads the list.
                lock (Posted)
                {
                    Posted.Add(() => d(state));
                }
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                // Throwing makes any synchronous delivery fail the test.
                throw new InvalidOperationException("the channel's thread would wait for the window's");
            }
        }
    }
}
