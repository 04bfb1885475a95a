using System;
using System.Collections.Generic;
using System.Reflection;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel
{
    /// <summary>One registered piece of equipment (recorder, camera, encoder...) as the database keeps it.</summary>
    [Serializable]
    public class EquipmentModel : ICloneable
    {
        /// <summary>Whether the four-stream mode is used.</summary>
        public enum FourStreamModeChoice
        {
            DisableFourStreaming,
            EnableFourStreaming,
        }

        /// <summary>Creates an empty model with an empty camera list.</summary>
        public EquipmentModel()
        {
            this.CameraList = new SortedList<int, CameraModel>();
            this.CatalogName = string.Empty;
            this.DispCatalogName = string.Empty;
            this.EquipmentName = string.Empty;
            this.IPAddress = string.Empty;
            this.MacAddress = string.Empty;
            this.EquipmentLoginId = string.Empty;
            this.EquipmentLoginPass = string.Empty;
            this.VersionNo = string.Empty;
        }

        /// <summary>Creates a copy of another equipment, with copies of its cameras.</summary>
        public EquipmentModel(EquipmentModel source)
            : this()
        {
            if (source == null)
            {
                return;
            }
            foreach (PropertyInfo property in typeof(EquipmentModel).GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(this, property.GetValue(source, null), null);
                }
            }
            this.CameraList = CopyCameras(source.CameraList);
        }

        /// <summary>Equipment ID given by the database.</summary>
        public int EquipmentId { get; set; }

        /// <summary>Same as <see cref="EquipmentId"/>.</summary>
        public int EquipmentID
        {
            get { return this.EquipmentId; }
            set { this.EquipmentId = value; }
        }

        /// <summary>Kind of equipment (database equipment type).</summary>
        public int EquipmentType { get; set; }

        /// <summary>Name given by the user.</summary>
        public string EquipmentName { get; set; }

        /// <summary>Catalog (model) name.</summary>
        public string CatalogName { get; set; }

        /// <summary>Catalog name as shown.</summary>
        public string DispCatalogName { get; set; }

        /// <summary>Firmware version.</summary>
        public string VersionNo { get; set; }

        /// <summary>IP address or host name.</summary>
        public string IPAddress { get; set; }

        /// <summary>MAC address.</summary>
        public string MacAddress { get; set; }

        /// <summary>HTTP port.</summary>
        public int HttpPortNo { get; set; }

        /// <summary>FTP port.</summary>
        public int FtpPortNo { get; set; }

        /// <summary>Whether HTTP is used.</summary>
        public bool UseHttpFlag { get; set; }

        /// <summary>Whether FTP is used.</summary>
        public bool UseFtpFlag { get; set; }

        /// <summary>Whether HTTPS is used.</summary>
        public bool SslFlag { get; set; }

        /// <summary>Log-on user of the equipment.</summary>
        public string EquipmentLoginId { get; set; }

        /// <summary>Log-on password of the equipment.</summary>
        public string EquipmentLoginPass { get; set; }

        /// <summary>How the equipment authenticates the user.</summary>
        public HttpConnection.AuthenticationType Authentication { get; set; }

        /// <summary>Whether the equipment is the time synchronisation master.</summary>
        public bool TimeSync { get; set; }

        /// <summary>Time zone of the equipment.</summary>
        public int TimeZone { get; set; }

        /// <summary>Summer time type of the equipment.</summary>
        public int TimeZoneType { get; set; }

        /// <summary>Four-stream mode (see <see cref="FourStreamModeChoice"/>).</summary>
        public int FourStreamMode { get; set; }

        /// <summary>Fail-over state of a recorder (FailOverStatus).</summary>
        public int FailoverMode { get; set; }

        /// <summary>Auto tracking setting.</summary>
        public int AutoTracking { get; set; }

        /// <summary>Live resolution of the 1-screen layout.</summary>
        public int LiveResolutionScreen1 { get; set; }

        /// <summary>Live resolution of the 4-screen layout.</summary>
        public int LiveResolutionScreen4 { get; set; }

        /// <summary>Start of summer time period 1, or null when not set.</summary>
        public DateTime? SummerOnDateTime1 { get; set; }

        /// <summary>End of summer time period 1, or null when not set.</summary>
        public DateTime? SummerOffDateTime1 { get; set; }

        /// <summary>Start of summer time period 2, or null when not set.</summary>
        public DateTime? SummerOnDateTime2 { get; set; }

        /// <summary>End of summer time period 2, or null when not set.</summary>
        public DateTime? SummerOffDateTime2 { get; set; }

        /// <summary>Start of summer time period 3, or null when not set.</summary>
        public DateTime? SummerOnDateTime3 { get; set; }

        /// <summary>End of summer time period 3, or null when not set.</summary>
        public DateTime? SummerOffDateTime3 { get; set; }

        /// <summary>Start of summer time period 4, or null when not set.</summary>
        public DateTime? SummerOnDateTime4 { get; set; }

        /// <summary>End of summer time period 4, or null when not set.</summary>
        public DateTime? SummerOffDateTime4 { get; set; }

        /// <summary>Start of summer time period 5, or null when not set.</summary>
        public DateTime? SummerOnDateTime5 { get; set; }

        /// <summary>End of summer time period 5, or null when not set.</summary>
        public DateTime? SummerOffDateTime5 { get; set; }

        /// <summary>Start of summer time period 6, or null when not set.</summary>
        public DateTime? SummerOnDateTime6 { get; set; }

        /// <summary>End of summer time period 6, or null when not set.</summary>
        public DateTime? SummerOffDateTime6 { get; set; }

        /// <summary>Start of summer time period 7, or null when not set.</summary>
        public DateTime? SummerOnDateTime7 { get; set; }

        /// <summary>End of summer time period 7, or null when not set.</summary>
        public DateTime? SummerOffDateTime7 { get; set; }

        /// <summary>Start of summer time period 8, or null when not set.</summary>
        public DateTime? SummerOnDateTime8 { get; set; }

        /// <summary>End of summer time period 8, or null when not set.</summary>
        public DateTime? SummerOffDateTime8 { get; set; }

        /// <summary>Start of summer time period 9, or null when not set.</summary>
        public DateTime? SummerOnDateTime9 { get; set; }

        /// <summary>End of summer time period 9, or null when not set.</summary>
        public DateTime? SummerOffDateTime9 { get; set; }

        /// <summary>Start of summer time period 10, or null when not set.</summary>
        public DateTime? SummerOnDateTime10 { get; set; }

        /// <summary>End of summer time period 10, or null when not set.</summary>
        public DateTime? SummerOffDateTime10 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 1, one bit each (bit 0 is camera 1).</summary>
        public long Terminal1Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 2, one bit each (bit 0 is camera 1).</summary>
        public long Terminal2Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 3, one bit each (bit 0 is camera 1).</summary>
        public long Terminal3Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 4, one bit each (bit 0 is camera 1).</summary>
        public long Terminal4Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 5, one bit each (bit 0 is camera 1).</summary>
        public long Terminal5Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 6, one bit each (bit 0 is camera 1).</summary>
        public long Terminal6Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 7, one bit each (bit 0 is camera 1).</summary>
        public long Terminal7Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 8, one bit each (bit 0 is camera 1).</summary>
        public long Terminal8Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 9, one bit each (bit 0 is camera 1).</summary>
        public long Terminal9Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 10, one bit each (bit 0 is camera 1).</summary>
        public long Terminal10Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 11, one bit each (bit 0 is camera 1).</summary>
        public long Terminal11Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 12, one bit each (bit 0 is camera 1).</summary>
        public long Terminal12Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 13, one bit each (bit 0 is camera 1).</summary>
        public long Terminal13Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 14, one bit each (bit 0 is camera 1).</summary>
        public long Terminal14Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 15, one bit each (bit 0 is camera 1).</summary>
        public long Terminal15Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 16, one bit each (bit 0 is camera 1).</summary>
        public long Terminal16Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 17, one bit each (bit 0 is camera 1).</summary>
        public long Terminal17Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 18, one bit each (bit 0 is camera 1).</summary>
        public long Terminal18Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 19, one bit each (bit 0 is camera 1).</summary>
        public long Terminal19Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 20, one bit each (bit 0 is camera 1).</summary>
        public long Terminal20Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 21, one bit each (bit 0 is camera 1).</summary>
        public long Terminal21Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 22, one bit each (bit 0 is camera 1).</summary>
        public long Terminal22Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 23, one bit each (bit 0 is camera 1).</summary>
        public long Terminal23Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 24, one bit each (bit 0 is camera 1).</summary>
        public long Terminal24Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 25, one bit each (bit 0 is camera 1).</summary>
        public long Terminal25Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 26, one bit each (bit 0 is camera 1).</summary>
        public long Terminal26Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 27, one bit each (bit 0 is camera 1).</summary>
        public long Terminal27Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 28, one bit each (bit 0 is camera 1).</summary>
        public long Terminal28Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 29, one bit each (bit 0 is camera 1).</summary>
        public long Terminal29Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 30, one bit each (bit 0 is camera 1).</summary>
        public long Terminal30Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 31, one bit each (bit 0 is camera 1).</summary>
        public long Terminal31Camera164 { get; set; }

        /// <summary>Cameras 1 to 64 recorded on alarm terminal 32, one bit each (bit 0 is camera 1).</summary>
        public long Terminal32Camera164 { get; set; }

        /// <summary>The camera channels of the equipment by camera ID.</summary>
        public SortedList<int, CameraModel> CameraList { get; set; }

        /// <summary>Copies the model and its camera list (each camera copied too).</summary>
        public object Clone()
        {
            EquipmentModel copy = (EquipmentModel)this.MemberwiseClone();
            copy.CameraList = CopyCameras(this.CameraList);
            return copy;
        }

        private static SortedList<int, CameraModel> CopyCameras(SortedList<int, CameraModel> cameras)
        {
            SortedList<int, CameraModel> copy = new SortedList<int, CameraModel>();
            if (cameras != null)
            {
                foreach (KeyValuePair<int, CameraModel> pair in cameras)
                {
                    copy.Add(pair.Key, pair.Value == null ? null : new CameraModel(pair.Value));
                }
            }
            return copy;
        }
    }
}
