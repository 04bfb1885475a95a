using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using DownloadQueue;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Manager;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// Runs in the download-queue test's application domain: hosts the stand-in at the address of the
    /// setting and queues downloads the way DownloadCommonControl.DownloadQueueing does.
    /// </summary>
    public class DownloadQueueSite : MarshalByRefObject
    {
        private ServiceHost _host;

        public void OpenQueue(int capacity)
        {
            _host = new ServiceHost(new DownloadQueueService(capacity));
            _host.AddServiceEndpoint(typeof(IDownloadQueueServer), new NetTcpBinding(),
                ConstantManager.Instance.GetAsString(DownloadQueueClientWcfCtrl.ADDRESS_KEY));
            _host.Open();
        }

        public void CloseQueue()
        {
            if (_host != null)
            {
                _host.Abort();
            }
        }

        public Result QueueTwoDownloads()
        {
            DownloadQueueClientWcfCtrl queue = DownloadQueueClientWcfCtrl.Instance;
            if (queue.IsNeedConnect)
            {
                queue.Connect(100);
            }
            queue.SvDownloadInformationNty(1, "Download", "rec1.n3r", false, false, false, false, "rec1.n3r", "Recorder", "Camera 1", 0,
                null, string.Empty, string.Empty, false, 0, 0);
            var sd = new Collection<SDDownloadInfo> { new SDDownloadInfo { type = "alarm", sDate = "20240101120000", sdslot = 1 } };
            queue.SvDownloadInformationNty(2, "Download", "sd1.jpg", false, false, false, false, "sd1.jpg", string.Empty, "Camera 2", 2,
                sd, "uid", "1", false, 0, -1);
            int count;
            int max;
            queue.SvQueueingCountReq(out count, out max);
            return new Result { Connected = queue.IsConnected, Count = count, Max = max };
        }

        /// <summary>What the client saw after queueing.</summary>
        [Serializable]
        public class Result
        {
            public bool Connected;

            public int Count;

            public int Max;
        }
    }
}
