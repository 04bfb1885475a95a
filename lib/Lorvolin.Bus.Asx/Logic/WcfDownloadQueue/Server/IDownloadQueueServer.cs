using System.ServiceModel;
using Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server.Data;

namespace Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server
{
    /// <summary>
    /// Service of the download-queue process, which downloads recordings from the equipment one
    /// after another into the folders the program asks for.
    /// </summary>
    [ServiceContract]
    public interface IDownloadQueueServer
    {
        /// <summary>Opens the queue's window at a display size (percent) and returns when it is ready.</summary>
        [OperationContract]
        void Initialize(int displaySize);

        /// <summary>Display size (percent) of the queue's window.</summary>
        [OperationContract(IsOneWay = true)]
        void SvDisplaySizeNty(int displaySize);

        /// <summary>Number of downloads queued and the most the queue takes.</summary>
        [OperationContract]
        void SvQueueingCountReq(out int countQueueing, out int maxCountQueueing);

        /// <summary>Queues one download.</summary>
        [OperationContract(IsOneWay = true)]
        void SvDownloadInformationNty(DownloadInformationData data);
    }
}
