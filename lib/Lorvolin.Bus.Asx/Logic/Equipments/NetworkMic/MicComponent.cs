using System;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Logic.Equipments.NetworkMic
{
    /// <summary>
    /// The network microphone side of a camera: whether a microphone is linked to it.
    /// </summary>
    public class MicComponent
    {
        /// <summary>Creates the component of a camera.</summary>
        /// <param name="cameraId">The camera.</param>
        /// <param name="viaRecorder">Whether the camera's images come through its recorder; then only a microphone whose audio
        /// timing is corrected (to the recorder's delay) is linked.</param>
        public MicComponent(int cameraId, bool viaRecorder)
        {
            this.CameraId = cameraId;
            this.ViaRecorder = viaRecorder;
        }

        /// <summary>The camera.</summary>
        public int CameraId { get; private set; }

        /// <summary>Whether the camera's images come through its recorder.</summary>
        private bool ViaRecorder { get; set; }

        /// <summary>Whether a network microphone is linked to the camera.</summary>
        public bool CheckNetworkMicLinkageCamera()
        {
            NetworkMicModel mic = null;
            try
            {
                return ASDBRemoteObjectManager.Instance.ASDB.GetMicLinkageInfo(this.CameraId, ref mic, true) == 0
                    && mic != null
                    && mic.NetworkMicId != 0
                    && (!this.ViaRecorder || mic.AVTimingRevision);
            }
            catch (Exception ex)
            {
                APLog.Print("MicComponent", APLog.LogLevel.Error, "CheckNetworkMicLinkageCamera() " + ex.Message);
                return false;
            }
        }
    }
}
