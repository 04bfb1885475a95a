namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// Image settings of a camera: where its live picture is taken from.
    /// </summary>
    public class CameraImageSettingsDataModel
    {
        /// <summary>Where the live picture is taken from (CameraModel.GetTarget; 1 and 2 are the camera port and the recorder).</summary>
        public enum GetTargetKind
        {
            /// <summary>The recorder's REST interface.</summary>
            RestApi = 3,
        }
    }
}
