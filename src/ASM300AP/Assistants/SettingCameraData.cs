using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The camera models a recorder model knows by number (the camera model IDs of its recording
    /// settings), as the camera setting table lists them.
    /// </summary>
    public class SettingCameraData
    {
        private int _recorderModelID;
        private string _recorderVersion;

        /// <summary>The camera models of a recorder model at a firmware version.</summary>
        public SettingCameraData GetCameraData(int recorderModelID, string recorderVersion)
        {
            return new SettingCameraData { _recorderModelID = recorderModelID, _recorderVersion = recorderVersion };
        }

        /// <summary>The camera model of a number, or null when the recorder does not know it.</summary>
        public CameraData GetCameraCatalogNameFromModelID(int cameraModelID)
        {
            string model;
            string compression;
            if (!CameraSettingManager.Instance.GetRecorderCameraModel(_recorderModelID, _recorderVersion, cameraModelID, out model, out compression))
            {
                return null;
            }
            return new CameraData { ModelName = model, Compression = compression };
        }
    }
}
