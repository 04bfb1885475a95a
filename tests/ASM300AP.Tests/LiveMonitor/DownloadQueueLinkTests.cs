using System.Collections.ObjectModel;
using System.ServiceModel;
using DownloadQueue;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Manager;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;
using Xunit;

namespace ASM300AP.Tests.LiveMonitor
{
    /// <summary>
    /// The program's download-queue client as DownloadCommonControl uses it, against the
    /// download-queue stand-in hosted in-process at the address of the program's setting.
    /// </summary>
    public class DownloadQueueLinkTests
    {
        private static readonly string Address = ConstantManager.Instance.GetAsString(DownloadQueueClientWcfCtrl.ADDRESS_KEY);

        [Fact]
        public void QueuedDownloadsAreCountedByTheQueue()
        {
            var host = new ServiceHost(new DownloadQueueService(3));
            host.AddServiceEndpoint(typeof(IDownloadQueueServer), new NetTcpBinding(), Address);
            host.Open();
            try
            {
                DownloadQueueClientWcfCtrl queue = DownloadQueueClientWcfCtrl.Instance;
                Assert.True(queue.IsExistServer);
                queue.Connect(100);
                Assert.False(queue.IsNeedConnect);

                queue.SvDownloadInformationNty(1, "C:\\Download", "rec1.n3r", false, false, false, false, "rec1.n3r", "Recorder", "Camera 1", 0,
                    null, string.Empty, string.Empty, false, 0, 0);
                var sd = new Collection<SDDownloadInfo> { new SDDownloadInfo { type = "alarm", sDate = "20240101120000", sdslot = 1 } };
                queue.SvDownloadInformationNty(2, "C:\\Download", "sd1.jpg", false, false, false, false, "sd1.jpg", string.Empty, "Camera 2", 2,
                    sd, "uid", "1", false, 0, -1);
                int count;
                int max;
                queue.SvQueueingCountReq(out count, out max);

                Assert.Equal(2, count);
                Assert.Equal(3, max);
            }
            finally
            {
                host.Abort();
            }
        }

        [Fact]
        public void WithoutTheQueueProcessNothingIsQueued()
        {
            DownloadQueueClientWcfCtrl queue = DownloadQueueClientWcfCtrl.Instance;

            queue.Connect(100);
            int count;
            int max;
            queue.SvQueueingCountReq(out count, out max);

            Assert.True(queue.IsNeedConnect);
            Assert.Equal(0, count);
            Assert.Equal(0, max);
        }
    }
}
