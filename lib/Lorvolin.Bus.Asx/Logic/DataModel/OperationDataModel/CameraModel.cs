using System;
using System.Reflection;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>One camera channel of a piece of equipment as the database keeps it.</summary>
    [Serializable]
    public class CameraModel : ICloneable
    {
        /// <summary>Whether the four-stream mode is used.</summary>
        public enum FourStreamModeChoice
        {
            DisableFourStreaming,
            EnableFourStreaming,
        }

        /// <summary>Creates an empty camera.</summary>
        public CameraModel()
        {
            this.CameraName = string.Empty;
            this.CatalogName = string.Empty;
            this.DispCatalogName = string.Empty;
            this.VersionNo = string.Empty;
            this.IPAddress = string.Empty;
            this.CameraLogId = string.Empty;
            this.CameraLogPass = string.Empty;
            this.GUID = string.Empty;
        }

        /// <summary>Creates a copy of another camera.</summary>
        public CameraModel(CameraModel source)
            : this()
        {
            if (source != null)
            {
                foreach (PropertyInfo property in typeof(CameraModel).GetProperties())
                {
                    if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        property.SetValue(this, property.GetValue(source, null), null);
                    }
                }
            }
        }

        /// <summary>Camera ID given by the database.</summary>
        public int CameraId { get; set; }

        /// <summary>ID of the equipment the camera belongs to.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Channel of the camera on its equipment.</summary>
        public int ChannelId { get; set; }

        /// <summary>Channel on the encoder (0 when not behind an encoder).</summary>
        public int EncChannelId { get; set; }

        /// <summary>Camera title.</summary>
        public string CameraName { get; set; }

        /// <summary>Camera title read from the device.</summary>
        public string CameraNameGetInfo { get; set; }

        /// <summary>Name of the four-stream channel.</summary>
        public string FourStreamChName { get; set; }

        /// <summary>Catalog (model) name.</summary>
        public string CatalogName { get; set; }

        /// <summary>Catalog name as shown.</summary>
        public string DispCatalogName { get; set; }

        /// <summary>Firmware version.</summary>
        public string VersionNo { get; set; }

        /// <summary>IP address of the camera.</summary>
        public string IPAddress { get; set; }

        /// <summary>HTTP port.</summary>
        public int HttpPortNo { get; set; }

        /// <summary>FTP port.</summary>
        public int FtpPortNo { get; set; }

        /// <summary>Whether HTTPS is used (1) or not (0).</summary>
        public int Ssl { get; set; }

        /// <summary>Intranet or internet mode.</summary>
        public int InternetModeType { get; set; }

        /// <summary>Log-on user of the camera.</summary>
        public string CameraLogId { get; set; }

        /// <summary>Log-on password of the camera.</summary>
        public string CameraLogPass { get; set; }

        /// <summary>How the camera authenticates the user.</summary>
        public HttpConnection.AuthenticationType Authentication { get; set; }

        /// <summary>Key of the encrypted stream.</summary>
        public string CipherKey { get; set; }

        /// <summary>Unique ID of the camera.</summary>
        public string GUID { get; set; }

        /// <summary>Pan-tilt type (fixed, PTZ...).</summary>
        public int PanTiltType { get; set; }

        /// <summary>Compression (JPEG, MPEG-4, H.264...).</summary>
        public int CompressType { get; set; }

        /// <summary>Resolution type.</summary>
        public int ResolutionType { get; set; }

        /// <summary>Frame rate.</summary>
        public int FrameRate { get; set; }

        /// <summary>Stream type.</summary>
        public int StreamType { get; set; }

        /// <summary>Where the live image is taken from.</summary>
        public int GetTarget { get; set; }

        /// <summary>Four-stream mode (see FourStreamModeChoice).</summary>
        public int FourStreamMode { get; set; }

        /// <summary>Channel number of the camera within its four-stream camera.</summary>
        public int FourStreamCHNo { get; set; }

        /// <summary>Whether the stream is encrypted (1) or not (0).</summary>
        public int Cipher { get; set; }

        /// <summary>Auto tracking setting.</summary>
        public int AutoTracking { get; set; }

        /// <summary>Whether the camera has been saved to the database.</summary>
        public bool IsSavedDB { get; set; }

        /// <summary>Time zone of the camera.</summary>
        public int TimeZone { get; set; }

        /// <summary>Audio bit rate.</summary>
        public int AudioBitrate { get; set; }

        /// <summary>Audio transmission interval.</summary>
        public int AudionInterval { get; set; }

        /// <summary>Whether the camera's own function is used (1) or not (2).</summary>
        public int Mikami { get; set; }

        /// <summary>Whether the PC motion detection is enabled.</summary>
        public bool PCMOREnableFlag { get; set; }

        /// <summary>Initial learning time of the PC motion detection.</summary>
        public int PCMORInitialLearn { get; set; }

        /// <summary>Normal learning time of the PC motion detection.</summary>
        public int PCMORNormalLearn { get; set; }

        /// <summary>Same as <see cref="HttpPortNo"/>.</summary>
        public int HttpPort
        {
            get { return this.HttpPortNo; }
            set { this.HttpPortNo = value; }
        }

        /// <summary>Allocation of the camera to a live window (-1 when not allocated).</summary>
        public int AllocID { get; set; }

        /// <summary>Same as <see cref="CameraId"/>.</summary>
        public int CameraID
        {
            get { return this.CameraId; }
            set { this.CameraId = value; }
        }

        /// <summary>Same as <see cref="EquipmentId"/>.</summary>
        public int EquipmentID
        {
            get { return this.EquipmentId; }
            set { this.EquipmentId = value; }
        }

        /// <summary>Copies the camera.</summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
