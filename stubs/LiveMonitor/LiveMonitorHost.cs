// Stand-in for the live-monitor process: hosts one LiveMonitorService on a net.tcp loopback address.
using System;
using System.ServiceModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server;

namespace LiveMonitor
{
    /// <summary>
    /// Hosts the live-monitor service (IServer with its callback contract) at one address.
    /// </summary>
    public sealed class LiveMonitorHost : IDisposable
    {
        private readonly ServiceHost _host;

        public LiveMonitorHost(string address)
        {
            Service = new LiveMonitorService();
            _host = new ServiceHost(Service);
            _host.AddServiceEndpoint(typeof(IServer), new NetTcpBinding(), address);
        }

        /// <summary>The service object: the state of this live monitor.</summary>
        public LiveMonitorService Service { get; }

        public void Open()
        {
            _host.Open();
        }

        public void Dispose()
        {
            try
            {
                _host.Close();
            }
            catch (CommunicationException)
            {
                _host.Abort();
            }
            catch (TimeoutException)
            {
                _host.Abort();
            }
        }
    }
}
