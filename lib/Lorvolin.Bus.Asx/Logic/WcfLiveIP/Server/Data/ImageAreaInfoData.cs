using System.Runtime.Serialization;

namespace Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data
{
    /// <summary>
    /// One area of the image area: its place and the camera shown in it.
    /// </summary>
    [DataContract]
    public class ImageAreaInfoData
    {
        /// <summary>Width.</summary>
        [DataMember]
        public int width;

        /// <summary>Height.</summary>
        [DataMember]
        public int height;

        /// <summary>Left.</summary>
        [DataMember]
        public int locationX;

        /// <summary>Top.</summary>
        [DataMember]
        public int locationY;

        /// <summary>Equipment identifier.</summary>
        [DataMember]
        public int equipmentID;

        /// <summary>Camera identifier.</summary>
        [DataMember]
        public int cameraID;

        /// <summary>Camera channel.</summary>
        [DataMember]
        public int cameraCH;

        /// <summary>Image source of the camera.</summary>
        [DataMember]
        public int getTarget;

        /// <summary>Image type ("NW").</summary>
        [DataMember]
        public string type;

        /// <summary>Alarm message shown with the image.</summary>
        [DataMember]
        public string alarmMessage;
    }
}
