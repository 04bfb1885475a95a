using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.FW.Equipments
{
    /// <summary>
    /// The commands an equipment carries out for the program, and its clock.
    /// </summary>
    public partial class EquipmentManager
    {
        /// <summary>Download of recordings from a recorder.</summary>
        private const string COMMAND_DOWNLOAD = "Download";

        /// <summary>Download of recordings from a recorder over HTTP.</summary>
        private const string COMMAND_HTTP_DOWNLOAD = "HttpDownload";

        /// <summary>Download from a camera's SD memory card.</summary>
        private const string COMMAND_SD_MEMORY_CARD = "SDMemoryCardOperation";

        /// <summary>Download from a camera's SD memory card through its CGI.</summary>
        private const string COMMAND_SD_MEMORY_CARD_CGI = "SDMemoryCardCgiOperation";

        /// <summary>Search of the events a recorder recorded.</summary>
        public const string COMMAND_EVENT_SEARCH = "EventSearch";

        /// <summary>Whether a registered equipment carries out a command.</summary>
        public bool IsQueryCommand(int equipmentId, string commandType)
        {
            EquipmentModel equipment = this.GetEquipment(equipmentId);
            if (equipment == null)
            {
                return false;
            }
            string type = this.GetInfo(equipmentId, "Type");
            switch (commandType)
            {
                case COMMAND_DOWNLOAD:
                case COMMAND_EVENT_SEARCH:
                    return type == "Recorder";
                case COMMAND_HTTP_DOWNLOAD:
                    return type == "Recorder" && equipment.UseHttpFlag;
                case COMMAND_SD_MEMORY_CARD:
                case COMMAND_SD_MEMORY_CARD_CGI:
                    return type == "Camera" && FirstCamera(equipment) != null;
                default:
                    return false;
            }
        }

        /// <summary>Asks a registered equipment for a command.</summary>
        /// <param name="equipmentId">The equipment.</param>
        /// <param name="commandType">The command (Download, HttpDownload, EventSearch, SDMemoryCardOperation, SDMemoryCardCgiOperation).</param>
        /// <param name="parameter">Parameter of the command (none of these commands takes one).</param>
        /// <returns>Success with the object that carries the command out (IFtpDownload, IEventSearch, ICameraFtpDownload);
        /// Failure when the equipment is unknown or does not carry the command out.</returns>
        public CommandInfo QueryCommand(int equipmentId, string commandType, object parameter = null)
        {
            var info = new CommandInfo();
            if (!this.IsQueryCommand(equipmentId, commandType))
            {
                return info;
            }
            EquipmentModel equipment = this.GetEquipment(equipmentId);
            switch (commandType)
            {
                case COMMAND_DOWNLOAD:
                case COMMAND_HTTP_DOWNLOAD:
                    info.Command = new RecorderDownloadComponent(equipment);
                    break;
                case COMMAND_EVENT_SEARCH:
                    info.Command = new RecorderEventSearchComponent(equipment);
                    break;
                default:
                    info.Command = new CameraSdDownloadComponent(FirstCamera(equipment));
                    break;
            }
            info.CommandStatus = CommandStatus.Success;
            return info;
        }

        /// <summary>
        /// A time on the clock of a registered equipment as a moment: the equipment's time zone (minutes east of GMT)
        /// and its summer-time periods apply. A time of an unknown equipment is taken on this PC's clock.
        /// </summary>
        public static AsDateTime ToAsDateTime(int equipmentId, DateTime localTime)
        {
            EquipmentModel equipment = Instance.GetEquipment(equipmentId);
            if (equipment == null)
            {
                return new AsDateTime(localTime);
            }
            bool summertime = equipment.TimeZoneType != 0 && InSummertime(equipment, localTime);
            DateTime gmt = localTime.AddMinutes(-equipment.TimeZone - (summertime ? AsDateTime.SUMMER_TIME_MINUTES : 0));
            return new AsDateTime(gmt, equipment.TimeZone, summertime);
        }

        /// <summary>
        /// What a camera of a registered recorder recorded between two times of the recorder's clock: the start and end of
        /// each recording file its search gives, on its clock. A file's period is in its name (..._CHnn_start_end.ext, GMT
        /// yyyyMMddHHmmss). None when the equipment is no recorder or gave no answer.
        /// </summary>
        /// <param name="equipmentId">The recorder.</param>
        /// <param name="cameraCh">Channel of the camera on the recorder.</param>
        /// <param name="from">Start of the period.</param>
        /// <param name="to">End of the period.</param>
        public List<Tuple<DateTime, DateTime>> GetRecordedPeriods(int equipmentId, int cameraCh, DateTime from, DateTime to)
        {
            var periods = new List<Tuple<DateTime, DateTime>>();
            CommandInfo info = this.QueryCommand(equipmentId, COMMAND_DOWNLOAD);
            if (info.CommandStatus != CommandStatus.Success)
            {
                return periods;
            }
            EquipmentModel equipment = this.GetEquipment(equipmentId);
            var files = ((IFtpDownload)info.Command).GetDownloadFileNames(new[] { cameraCh }, ToAsDateTime(equipmentId, from), ToAsDateTime(equipmentId, to), false, EXTENSION.N3R);
            foreach (string file in files)
            {
                string[] parts = Path.GetFileNameWithoutExtension(file).Split('_');
                DateTime start, end;
                if (parts.Length >= 3
                    && DateTime.TryParseExact(parts[parts.Length - 2], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
                    && DateTime.TryParseExact(parts[parts.Length - 1], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
                {
                    periods.Add(Tuple.Create(FromGmt(equipment, start).LocalTime, FromGmt(equipment, end).LocalTime));
                }
            }
            return periods;
        }

        /// <summary>A GMT time of a registered equipment as a moment with the equipment's time zone and summer time.</summary>
        internal static AsDateTime FromGmt(EquipmentModel equipment, DateTime gmt)
        {
            DateTime standard = gmt.AddMinutes(equipment.TimeZone);
            bool summertime = equipment.TimeZoneType != 0 && InSummertime(equipment, standard);
            return new AsDateTime(gmt, equipment.TimeZone, summertime);
        }

        private static bool InSummertime(EquipmentModel equipment, DateTime localTime)
        {
            var periods = new[]
            {
                Tuple.Create(equipment.SummerOnDateTime1, equipment.SummerOffDateTime1),
                Tuple.Create(equipment.SummerOnDateTime2, equipment.SummerOffDateTime2),
                Tuple.Create(equipment.SummerOnDateTime3, equipment.SummerOffDateTime3),
                Tuple.Create(equipment.SummerOnDateTime4, equipment.SummerOffDateTime4),
                Tuple.Create(equipment.SummerOnDateTime5, equipment.SummerOffDateTime5),
                Tuple.Create(equipment.SummerOnDateTime6, equipment.SummerOffDateTime6),
                Tuple.Create(equipment.SummerOnDateTime7, equipment.SummerOffDateTime7),
                Tuple.Create(equipment.SummerOnDateTime8, equipment.SummerOffDateTime8),
                Tuple.Create(equipment.SummerOnDateTime9, equipment.SummerOffDateTime9),
                Tuple.Create(equipment.SummerOnDateTime10, equipment.SummerOffDateTime10),
            };
            return periods.Any(p => p.Item1.HasValue && p.Item2.HasValue && localTime >= p.Item1.Value && localTime < p.Item2.Value);
        }

        private static CameraModel FirstCamera(EquipmentModel equipment)
        {
            return equipment.CameraList == null ? null : equipment.CameraList.Values.FirstOrDefault();
        }
    }
}
