using System;
using System.Collections.ObjectModel;
using Lorvolin.Bus.Asx.FW.CgiLib;

namespace Lorvolin.Bus.Asx.Logic.Equipments
{
    /// <summary>
    /// The catalog information a device gives about itself: model, software version, time settings,
    /// the cameras each terminal records, the cameras it holds and, for a face-matching server, its server data.
    /// </summary>
    public class EquipmentCatalogInfo
    {
        /// <summary>Number of summer-time periods a device keeps.</summary>
        public const int SUMMERTIME_COUNT = 10;

        /// <summary>Number of recording terminals a device reports.</summary>
        public const int TERMINAL_COUNT = 32;

        private readonly DateTime?[] _summertimeOn = new DateTime?[SUMMERTIME_COUNT];
        private readonly DateTime?[] _summertimeOff = new DateTime?[SUMMERTIME_COUNT];
        private readonly long[] _terminalCameras = new long[TERMINAL_COUNT];

        /// <summary>Creates empty information.</summary>
        public EquipmentCatalogInfo()
        {
            this.CameraCatalogInfoCollection = new Collection<CameraCatalogInfo>();
        }

        /// <summary>Catalog (model) name.</summary>
        public string CatalogName { get; set; }

        /// <summary>Catalog name as shown.</summary>
        public string DispCatalogName { get; set; }

        /// <summary>Kind of equipment as the database stores it.</summary>
        public int EquipmentType { get; set; }

        /// <summary>MAC address.</summary>
        public string MacAddress { get; set; }

        /// <summary>Software version.</summary>
        public string Version { get; set; }

        /// <summary>Time zone number.</summary>
        public int TimeZone { get; set; }

        /// <summary>Summer-time setting (0: none, 1: by dates).</summary>
        public int SummertimeType { get; set; }

        /// <summary>Cameras the device holds.</summary>
        public Collection<CameraCatalogInfo> CameraCatalogInfoCollection { get; private set; }

        /// <summary>Server data of a face-matching server.</summary>
        public ServerNodeInfoData SvrInfo { get; set; }

        /// <summary>Start of each summer-time period (null where none).</summary>
        public DateTime?[] GetSummertimeOnDateTimes()
        {
            return (DateTime?[])this._summertimeOn.Clone();
        }

        /// <summary>End of each summer-time period (null where none).</summary>
        public DateTime?[] GetSummertimeOffDateTimes()
        {
            return (DateTime?[])this._summertimeOff.Clone();
        }

        /// <summary>Cameras 1 to 64 a recording terminal records, one bit a camera (bit 0: camera 1).</summary>
        /// <param name="terminal">Terminal number, from 1.</param>
        public long GetTerminalRecordingCamera(int terminal)
        {
            return (terminal < 1 || terminal > TERMINAL_COUNT) ? 0 : this._terminalCameras[terminal - 1];
        }

        /// <summary>Reads the catalog answer of a device.</summary>
        /// <returns>The information, or null when the answer names no model.</returns>
        public static EquipmentCatalogInfo FromAnswer(CgiAnswer answer)
        {
            if (string.IsNullOrEmpty(answer.GetString("MODEL")))
            {
                return null;
            }

            var info = new EquipmentCatalogInfo
            {
                CatalogName = answer.GetString("MODEL"),
                DispCatalogName = answer.GetString("DISP_MODEL", answer.GetString("MODEL")),
                EquipmentType = answer.GetInt("EQUIPMENT_TYPE"),
                MacAddress = answer.GetString("MAC", string.Empty),
                Version = answer.GetString("VERSION", string.Empty),
                TimeZone = answer.GetInt("TIMEZONE"),
                SummertimeType = answer.GetInt("SUMMERTIME"),
            };
            for (int i = 0; i < SUMMERTIME_COUNT; i++)
            {
                info._summertimeOn[i] = answer.GetDateTime("SUMMER_ON" + (i + 1));
                info._summertimeOff[i] = answer.GetDateTime("SUMMER_OFF" + (i + 1));
            }
            for (int i = 0; i < TERMINAL_COUNT; i++)
            {
                info._terminalCameras[i] = answer.GetLong("TERMINAL" + (i + 1));
            }
            int cameras = answer.GetInt("CAMERA_COUNT");
            for (int i = 1; i <= cameras; i++)
            {
                info.CameraCatalogInfoCollection.Add(CameraCatalogInfo.FromAnswer(answer, i));
            }
            if (answer.Contains("SERVER_VERSION"))
            {
                info.SvrInfo = ServerNodeInfoData.FromAnswer(answer);
            }
            return info;
        }
    }
}
