// Stand-in for the download-queue process (behind Logic.WcfDownloadQueue): keeps the downloads the
// program queues, up to its capacity. It downloads nothing.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server.Data;

namespace DownloadQueue
{
    /// <summary>
    /// The download queue: the queued downloads and the most it takes.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DownloadQueueService : IDownloadQueueServer
    {
        private readonly object _lock = new object();
        private readonly List<DownloadInformationData> _queue = new List<DownloadInformationData>();
        private readonly int _maxCount;

        public DownloadQueueService(int maxCount)
        {
            _maxCount = maxCount;
        }

        public void Initialize(int displaySize) { }

        public void SvDisplaySizeNty(int displaySize) { }

        public void SvQueueingCountReq(out int countQueueing, out int maxCountQueueing)
        {
            lock (_lock)
            {
                countQueueing = _queue.Count;
                maxCountQueueing = _maxCount;
            }
        }

        public void SvDownloadInformationNty(DownloadInformationData data)
        {
            lock (_lock)
            {
                if (_queue.Count >= _maxCount)
                {
                    Console.WriteLine("queue full, refused: " + data.downloadFileName);
                    return;
                }
                _queue.Add(data);
            }
            Console.WriteLine("queued: equipment " + data.equipmentID + " " + data.downloadFileName + " -> " + data.dirPath);
        }
    }
}
