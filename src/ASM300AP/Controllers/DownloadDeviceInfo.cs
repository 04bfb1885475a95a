namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// A camera of a recorder chosen for a download.
    /// </summary>
    public class DownloadDeviceInfo
    {
        /// <summary>Number of the recorder among the recorders of the download.</summary>
        public int Index { get; set; }

        /// <summary>Model of the recorder.</summary>
        public string CatalogName { get; set; }

        /// <summary>Recorder.</summary>
        public int EquipmentID { get; set; }

        /// <summary>Name of the recorder.</summary>
        public string RecorderName { get; set; }

        /// <summary>Camera.</summary>
        public int CameraID { get; set; }

        /// <summary>Channel of the camera on the recorder.</summary>
        public int CameraCH { get; set; }

        /// <summary>Name of the camera.</summary>
        public string CameraName { get; set; }

        /// <summary>True when the audio of an ASR500 cannot be downloaded.</summary>
        public bool ASR500AudioError { get; set; }
    }
}
