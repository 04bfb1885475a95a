using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>A network microphone linked to a camera channel.</summary>
    [Serializable]
    public class NetworkMicModel
    {
        /// <summary>Camera ID of the microphone.</summary>
        public int NetworkMicId { get; set; }

        /// <summary>Camera the microphone is linked to.</summary>
        public int LinkageCameraId { get; set; }

        /// <summary>Whether audio and video timing are corrected.</summary>
        public bool AVTimingRevision { get; set; }
    }
}
