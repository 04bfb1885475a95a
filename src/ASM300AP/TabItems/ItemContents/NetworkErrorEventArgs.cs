using System;
using Lorvolin.Bus.Asx.FW.DateLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// A network state of a camera reported by a live-monitor process.
    /// </summary>
    public class NetworkErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the report.
        /// </summary>
        public NetworkErrorEventArgs(int equipmentId, int cameraId, string messageId, NetworkErrorStatus networkErrorInfo, AsDateTime occurTime, bool appExeState)
        {
            EquipmentId = equipmentId;
            CameraId = cameraId;
            MessageId = messageId;
            NetworkErrorInfo = networkErrorInfo;
            OccurTime = occurTime;
        }

        /// <summary>Equipment id.</summary>
        public int EquipmentId { get; private set; }

        /// <summary>Camera id.</summary>
        public int CameraId { get; private set; }

        /// <summary>Id of the log message of the state.</summary>
        public string MessageId { get; private set; }

        /// <summary>The state.</summary>
        public NetworkErrorStatus NetworkErrorInfo { get; private set; }

        /// <summary>When it happened.</summary>
        public AsDateTime OccurTime { get; private set; }
    }
}
