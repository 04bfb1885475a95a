using System.Collections.Generic;
using System.Runtime.Serialization;
using Lorvolin.Bus.Asx.FW.Equipments;

namespace Lorvolin.Bus.Asx.Logic.WcfDownloadQueue.Server.Data
{
    /// <summary>
    /// One download the program queues: which recording of which equipment, and where and how it is saved.
    /// </summary>
    [DataContract]
    public class DownloadInformationData
    {
        /// <summary>Equipment the recording is downloaded from.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Folder the file is saved in.</summary>
        [DataMember]
        public string dirPath;

        /// <summary>Name of the recording on the equipment.</summary>
        [DataMember]
        public string downloadFileName;

        /// <summary>Whether the viewer is saved with the file.</summary>
        [DataMember]
        public bool isViewer;

        /// <summary>Whether the audio is downloaded.</summary>
        [DataMember]
        public bool isAudio;

        /// <summary>Whether the recording is taken from the reserved SD card.</summary>
        [DataMember]
        public bool isReservedSD;

        /// <summary>Whether the ASR500 reported an audio error.</summary>
        [DataMember]
        public bool asr500AudioError;

        /// <summary>Name the file is saved under.</summary>
        [DataMember]
        public string saveFileName;

        /// <summary>Recorder name.</summary>
        [DataMember]
        public string recorderName;

        /// <summary>Camera name.</summary>
        [DataMember]
        public string cameraName;

        /// <summary>File format (EXTENSION).</summary>
        [DataMember]
        public int formatType;

        /// <summary>SD-card recordings to download (null: a recorder download).</summary>
        [DataMember]
        public List<SDDownloadInfo> sdDownloadList;

        /// <summary>Identifier of the camera for SD downloads.</summary>
        [DataMember]
        public string uid;

        /// <summary>Channel for SD downloads.</summary>
        [DataMember]
        public string channel;

        /// <summary>Whether the file name was changed by the operator.</summary>
        [DataMember]
        public bool nameChanged;

        /// <summary>Camera channel of a multi-sensor camera (0: none).</summary>
        [DataMember]
        public int cameraCH;

        /// <summary>Download method (-1: SD card).</summary>
        [DataMember]
        public int downloadType;
    }
}
