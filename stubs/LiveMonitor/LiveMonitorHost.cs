// Stand-in for the live-monitor process: hosts one LiveMonitorService on a net.tcp loopback address
// and writes each request it takes to the console.
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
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
            ServiceEndpoint endpoint = _host.AddServiceEndpoint(typeof(IServer), new NetTcpBinding(), address);
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                operation.Behaviors.Add(new RequestTrace(operation.SyncMethod));
            }
        }

        /// <summary>The service object: the state of this live monitor.</summary>
        public LiveMonitorService Service { get; }

        public void Open()
        {
            _host.Open();
        }

        public void Dispose()
        {
            Service.Dispose();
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
