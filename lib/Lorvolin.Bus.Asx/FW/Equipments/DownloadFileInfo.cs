namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// One file the download queue fetches from an equipment and saves.
    /// </summary>
    public class DownloadFileInfo
    {
        /// <summary>Equipment the file is fetched from.</summary>
        public int EquipmentID { get; set; }

        /// <summary>Folder the file is saved into.</summary>
        public string DirPath { get; set; }

        /// <summary>Name of the file on the equipment.</summary>
        public string DownloadFileName { get; set; }

        /// <summary>Name the file is saved as.</summary>
        public string SaveFileName { get; set; }

        /// <summary>Name of the recorder.</summary>
        public string RecorderName { get; set; }

        /// <summary>Name of the camera.</summary>
        public string CameraName { get; set; }

        /// <summary>Channel of the camera on a multi-sensor camera (0 otherwise).</summary>
        public int CameraCH { get; set; }

        /// <summary>File format (an <see cref="EXTENSION"/> number).</summary>
        public int FormatType { get; set; }

        /// <summary>Whether the audio of an ASR500 could not be taken.</summary>
        public bool ASR500AudioError { get; set; }

        /// <summary>Kind of download (-1: SD memory card).</summary>
        public int DownloadType { get; set; }
    }
}
