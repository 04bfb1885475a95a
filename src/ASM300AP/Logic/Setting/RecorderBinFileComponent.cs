using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Logic.Setting
{
    /// <summary>
    /// Reads and writes a recorder's recording settings file (the key=value properties of a
    /// <see cref="RecorderBinModel"/>): the cameras of its channels, the schedule, the
    /// administrator, the time synchronisation and the region; uploads it to the recorder.
    /// </summary>
    /// <remarks>
    /// Keys of a channel n (1 to the recorder's channels): CAMn_MODELID (0: channel unused),
    /// CAMn_IP, CAMn_NAME, CAMn_HOMELINK, CAMn_PORT, CAMn_USER, CAMn_PASS, CAMn_MODEL, CAMn_LINK,
    /// CAMn_RESOLUTION, CAMn_RATE, CAMn_QUALITY, CAMn_AUDIO, CAMn_SMARTCODING, CAMn_TYPE,
    /// CAMn_PATTERN, CAMn_DEST. Schedule: SCH_REC1..3 and SCH_EVT1..3 as "HH:MM-HH:MM" (empty: unset, -1),
    /// SCH_PREREC, SCH_EVTREC, SCH_RECONOFF (the NX series' range flags as bits), SCH_DAYS (bit 0
    /// Sunday to bit 6 Saturday), CAMn_SCHEDULE (1: the channel records on the
    /// schedule). ADMIN_USER, ADMIN_PASS; TIMESYNC_MODE, TIMESYNC_AUTO, TIMESYNC_PRIMARY,
    /// TIMESYNC_SECONDARY, TIMESYNC_PORT; REGION (0 Japan, 1 PAL, 2 global, 3 China); HTTPS_PORT
    /// (of a recorder that can be switched to HTTPS only).
    /// </remarks>
    public class RecorderBinFileComponent
    {
        /// <summary>Model IDs of the NX series recorders (the models of NxSeriesCommon that have one).</summary>
        private static readonly int[] NxSeriesModelIds =
        {
            (int)DeviceEditorDefine.RecModelCode.NX122, (int)DeviceEditorDefine.RecModelCode.NX224,
            (int)DeviceEditorDefine.RecModelCode.NX323, (int)DeviceEditorDefine.RecModelCode.NX484,
            (int)RecorderModelIDManager.RecorderModelID.WJNXL204, (int)RecorderModelIDManager.RecorderModelID.WJNXL208,
            (int)RecorderModelIDManager.RecorderModelID.WJNXL304, (int)RecorderModelIDManager.RecorderModelID.WJNXL308,
        };

        private static string Key(int channel, string name)
        {
            return "CAM" + channel.ToString(CultureInfo.InvariantCulture) + "_" + name;
        }

        private static string Text(RecProperties properties, string key)
        {
            return properties.Contains(key) ? properties[key] : string.Empty;
        }

        /// <summary>Keeps the changed settings in their file beside the program (the file UploadBinFile sends).</summary>
        private static void Save(RecorderBinModel bin)
        {
            if (!string.IsNullOrEmpty(bin.BinFilePath))
            {
                RecorderBinFile.Write(bin);
            }
        }

        private static void Set(RecProperties properties, string key, object value)
        {
            properties[key] = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        #region reading

        /// <summary>
        /// The camera of a channel: model ID (0 when unused), address, name, home link, port,
        /// account, model name, linked channel, recording resolution, rate, quality, sound and
        /// smart coding. <paramref name="audioChannels"/> gets whether the channel records sound.
        /// </summary>
        public static void GetCameraData(int recorderModelID, string recorderVersion, RecProperties properties, int channel,
            out int modelID, out string ipAddress, out string deviceName, out string homeLink, out int portNumber,
            out string userName, out string password, out string modelName, out int linkedChannel,
            out int resolution, out int rate, out int quality, out int audioRecording, out int smartCoding,
            Dictionary<int, bool> audioChannels)
        {
            modelID = properties.GetInt(Key(channel, "MODELID"), 0);
            ipAddress = Text(properties, Key(channel, "IP"));
            deviceName = Text(properties, Key(channel, "NAME"));
            homeLink = Text(properties, Key(channel, "HOMELINK"));
            portNumber = properties.GetInt(Key(channel, "PORT"), 80);
            userName = Text(properties, Key(channel, "USER"));
            password = Text(properties, Key(channel, "PASS"));
            modelName = Text(properties, Key(channel, "MODEL"));
            linkedChannel = properties.GetInt(Key(channel, "LINK"), 0);
            resolution = properties.GetInt(Key(channel, "RESOLUTION"), 0);
            rate = properties.GetInt(Key(channel, "RATE"), 0);
            quality = properties.GetInt(Key(channel, "QUALITY"), 0);
            audioRecording = properties.GetInt(Key(channel, "AUDIO"), 0);
            smartCoding = properties.GetInt(Key(channel, "SMARTCODING"), 0);
            if (audioChannels != null)
            {
                audioChannels[channel] = audioRecording != 0;
            }
        }

        /// <summary>
        /// Reads a settings file kept beside the program; <paramref name="needDownload"/> tells that
        /// there is none yet (an empty model comes back) and it must be downloaded from the recorder.
        /// </summary>
        public RecorderBinModel ReadBinFile(string dispCatalogName, string version, string path, out bool needDownload)
        {
            needDownload = string.IsNullOrEmpty(path) || !File.Exists(path);
            if (needDownload)
            {
                return new RecorderBinModel { BinFilePath = path ?? string.Empty };
            }
            return RecorderBinFile.Read(path);
        }

        /// <summary>Region of the recorder (0 Japan, 1 PAL, 2 global, 3 China).</summary>
        public int GetRegion(int recorderModelID, RecProperties properties)
        {
            return properties.GetInt("REGION", 0);
        }

        /// <summary>
        /// The schedule of the settings file; <paramref name="scheduledChannels"/> gets, for each
        /// channel in use, whether it records on the schedule. The schedule is entered
        /// (IsScheInput) when each of its ranges is unset or reads as HH:MM-HH:MM.
        /// </summary>
        public void GetSchedule(int recorderModelID, ref ScheduleDataModel schedule, RecProperties properties, ref Dictionary<int, bool> scheduledChannels)
        {
            if (schedule == null)
            {
                schedule = new ScheduleDataModel();
            }
            int[] range;
            range = ReadRange(properties, "SCH_REC1");
            schedule.ScheduleRecordRange1StartHour = range[0]; schedule.ScheduleRecordRange1StartMinute = range[1];
            schedule.ScheduleRecordRange1EndHour = range[2]; schedule.ScheduleRecordRange1EndMinute = range[3];
            range = ReadRange(properties, "SCH_REC2");
            schedule.ScheduleRecordRange2StartHour = range[0]; schedule.ScheduleRecordRange2StartMinute = range[1];
            schedule.ScheduleRecordRange2EndHour = range[2]; schedule.ScheduleRecordRange2EndMinute = range[3];
            range = ReadRange(properties, "SCH_REC3");
            schedule.ScheduleRecordRange3StartHour = range[0]; schedule.ScheduleRecordRange3StartMinute = range[1];
            schedule.ScheduleRecordRange3EndHour = range[2]; schedule.ScheduleRecordRange3EndMinute = range[3];
            range = ReadRange(properties, "SCH_EVT1");
            schedule.EventRecordRange1StartHour = range[0]; schedule.EventRecordRange1StartMinute = range[1];
            schedule.EventRecordRange1EndHour = range[2]; schedule.EventRecordRange1EndMinute = range[3];
            range = ReadRange(properties, "SCH_EVT2");
            schedule.EventRecordRange2StartHour = range[0]; schedule.EventRecordRange2StartMinute = range[1];
            schedule.EventRecordRange2EndHour = range[2]; schedule.EventRecordRange2EndMinute = range[3];
            range = ReadRange(properties, "SCH_EVT3");
            schedule.EventRecordRange3StartHour = range[0]; schedule.EventRecordRange3StartMinute = range[1];
            schedule.EventRecordRange3EndHour = range[2]; schedule.EventRecordRange3EndMinute = range[3];
            schedule.PreRecordingTime = properties.GetInt("SCH_PREREC", 0);
            schedule.EventRecordingTime = properties.GetInt("SCH_EVTREC", 0);
            schedule.RecOnOff = properties.GetInt("SCH_RECONOFF", 0);
            schedule.RecDays = properties.GetInt("SCH_DAYS", ScheduleDataModel.ALL_DAYS);
            schedule.IsScheInput = new[] { "SCH_REC1", "SCH_REC2", "SCH_REC3", "SCH_EVT1", "SCH_EVT2", "SCH_EVT3" }
                .All(key => Text(properties, key).Length == 0 || ReadRange(properties, key)[0] >= 0);
            schedule.IsNXSeries = Array.IndexOf(NxSeriesModelIds, recorderModelID) >= 0;
            if (scheduledChannels == null)
            {
                scheduledChannels = new Dictionary<int, bool>();
            }
            foreach (int channel in UsedChannels(properties))
            {
                scheduledChannels[channel] = properties.GetInt(Key(channel, "SCHEDULE"), 0) != 0;
            }
        }

        /// <summary>The time synchronisation of the settings file.</summary>
        public void GetTimeSync(int recorderModelID, RecProperties properties, ref int syncSettingFlag, ref bool autoTimeSyncFlag,
            ref string primarySyncAddress, ref string secondarySyncAddress)
        {
            syncSettingFlag = properties.GetInt("TIMESYNC_MODE", 0);
            autoTimeSyncFlag = properties.GetInt("TIMESYNC_AUTO", 0) != 0;
            primarySyncAddress = Text(properties, "TIMESYNC_PRIMARY");
            secondarySyncAddress = Text(properties, "TIMESYNC_SECONDARY");
        }

        private static int[] ReadRange(RecProperties properties, string key)
        {
            int[] range = { -1, -1, -1, -1 };
            string text = Text(properties, key);
            string[] parts = text.Split(new[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
            int[] read = new int[4];
            if (parts.Length != 4)
            {
                return range;
            }
            for (int i = 0; i < 4; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out read[i]))
                {
                    return range;
                }
            }
            return read;
        }

        private static IEnumerable<int> UsedChannels(RecProperties properties)
        {
            foreach (string key in properties.Keys)
            {
                int channel;
                if (key.StartsWith("CAM", StringComparison.Ordinal) && key.EndsWith("_MODELID", StringComparison.Ordinal)
                    && int.TryParse(key.Substring(3, key.Length - 3 - "_MODELID".Length), NumberStyles.None, CultureInfo.InvariantCulture, out channel)
                    && properties.GetInt(key, 0) != 0)
                {
                    yield return channel;
                }
            }
        }

        #endregion

        #region cameras

        private static readonly string[] CameraKeys =
        {
            "MODELID", "IP", "NAME", "HOMELINK", "PORT", "USER", "PASS", "MODEL", "LINK", "RESOLUTION", "RATE",
            "QUALITY", "AUDIO", "SMARTCODING", "TYPE", "PATTERN", "DEST", "SCHEDULE",
        };

        private static void DeleteCamera(int index, RecorderBinModel bin)
        {
            int channel = index + 1;
            foreach (string name in CameraKeys)
            {
                bin.BinProperties.Remove(Key(channel, name));
            }
            Save(bin);
        }

        /// <summary>Empties the channel of a 0-based index in the settings of an ND400 series recorder.</summary>
        public void DeleteCamera_ND4(int index, RecorderBinModel bin)
        {
            DeleteCamera(index, bin);
        }

        /// <summary>Empties the channel of a 0-based index in the settings of an NV300/NV500 series recorder.</summary>
        public void DeleteCamera_NV3(int index, RecorderBinModel bin)
        {
            DeleteCamera(index, bin);
        }

        /// <summary>Empties the channel of a 0-based index in the settings of an NX series recorder of <paramref name="maxChannel"/> channels; an index beyond them is left.</summary>
        public void DeleteCamera_NX4(int index, RecorderBinModel bin, int maxChannel)
        {
            if (index < maxChannel)
            {
                DeleteCamera(index, bin);
            }
        }

        private static void EntryCamera(EquipmentSettingType equipmentType, string title, int recorderModelID, CameraModel camera, RecorderBinModel bin,
            ConstantManager.DestinationType destination, int linkedChannel, AdvancedSettingViewModel.ImagePatternType imagePattern)
        {
            RecProperties properties = bin.BinProperties;
            int channel = camera.ChannelId;
            int modelID = CameraSettingManager.Instance.GetCategory(camera.DispCatalogName);
            Set(properties, Key(channel, "MODELID"), modelID == 0 ? 1 : modelID);
            Set(properties, Key(channel, "IP"), camera.IPAddress);
            Set(properties, Key(channel, "NAME"), string.IsNullOrEmpty(title) ? camera.CameraName : title);
            Set(properties, Key(channel, "PORT"), camera.HttpPortNo);
            Set(properties, Key(channel, "USER"), camera.CameraLogId);
            Set(properties, Key(channel, "PASS"), camera.CameraLogPass);
            Set(properties, Key(channel, "MODEL"), camera.DispCatalogName);
            Set(properties, Key(channel, "LINK"), linkedChannel);
            Set(properties, Key(channel, "TYPE"), (int)equipmentType);
            Set(properties, Key(channel, "PATTERN"), (int)imagePattern);
            Set(properties, Key(channel, "DEST"), (int)destination);
            Save(bin);
        }

        /// <summary>Writes a camera to its channel (CameraModel.ChannelId) in the settings of an ND400 series recorder.</summary>
        public void EntryCamera_ND4(EquipmentSettingType equipmentType, string title, CameraModel camera, RecorderBinModel bin,
            ConstantManager.DestinationType destination, int linkedChannel, AdvancedSettingViewModel.ImagePatternType imagePattern, string recorderVersion)
        {
            EntryCamera(equipmentType, title, 0, camera, bin, destination, linkedChannel, imagePattern);
        }

        /// <summary>Writes a camera and its recording settings to its channel in the settings of an NV300/NV500 series recorder.</summary>
        public void EntryCamera_NV3(EquipmentSettingType equipmentType, string title, int recorderModelID, CameraModel camera, AdvancedSettingTreeNodeViewModel node,
            RecorderBinModel bin, ConstantManager.DestinationType destination, int resolution, int rate, int quality, int audioRecording, int linkedChannel,
            AdvancedSettingViewModel.ImagePatternType imagePattern, string recorderVersion)
        {
            EntryCamera(equipmentType, title, recorderModelID, camera, bin, destination, linkedChannel, imagePattern);
            WriteRecording(bin.BinProperties, camera.ChannelId, resolution, rate, quality, audioRecording, 0);
            Save(bin);
        }

        /// <summary>
        /// Writes a camera and its recording settings to its channel in the settings of an NX series
        /// recorder; when the settings are only kept (not sent), the camera's home link is left.
        /// </summary>
        public void EntryCamera_NX4(EquipmentSettingType equipmentType, string title, int recorderModelID, CameraModel camera, AdvancedSettingTreeNodeViewModel node,
            RecorderBinModel bin, ConstantManager.DestinationType destination, int resolution, int rate, int quality, int audioRecording, int linkedChannel,
            AdvancedSettingViewModel.ImagePatternType imagePattern, int smartCoding, string recorderVersion, bool isSending)
        {
            EntryCamera(equipmentType, title, recorderModelID, camera, bin, destination, linkedChannel, imagePattern);
            WriteRecording(bin.BinProperties, camera.ChannelId, resolution, rate, quality, audioRecording, smartCoding);
            if (isSending && node != null)
            {
                Set(bin.BinProperties, Key(camera.ChannelId, "HOMELINK"), node.IpAddress);
            }
            Save(bin);
        }

        private static void WriteRecording(RecProperties properties, int channel, int resolution, int rate, int quality, int audioRecording, int smartCoding)
        {
            Set(properties, Key(channel, "RESOLUTION"), resolution);
            Set(properties, Key(channel, "RATE"), rate);
            Set(properties, Key(channel, "QUALITY"), quality);
            Set(properties, Key(channel, "AUDIO"), audioRecording);
            Set(properties, Key(channel, "SMARTCODING"), smartCoding);
        }

        #endregion

        #region recorder

        /// <summary>
        /// Writes the schedule, and for each camera channel of <paramref name="cameras"/> whether
        /// it records on it: a channel listed in <paramref name="scheduledChannels"/> takes the
        /// value there, the others keep theirs.
        /// </summary>
        public void WriteShedule(string modelName, ScheduleDataModel schedule, Dictionary<int, AdvancedSettingViewModel> cameras,
            Dictionary<int, bool> scheduledChannels, RecorderBinModel bin)
        {
            RecProperties properties = bin.BinProperties;
            if (schedule != null)
            {
                WriteRange(properties, "SCH_REC1", schedule.ScheduleRecordRange1StartHour, schedule.ScheduleRecordRange1StartMinute, schedule.ScheduleRecordRange1EndHour, schedule.ScheduleRecordRange1EndMinute);
                WriteRange(properties, "SCH_REC2", schedule.ScheduleRecordRange2StartHour, schedule.ScheduleRecordRange2StartMinute, schedule.ScheduleRecordRange2EndHour, schedule.ScheduleRecordRange2EndMinute);
                WriteRange(properties, "SCH_REC3", schedule.ScheduleRecordRange3StartHour, schedule.ScheduleRecordRange3StartMinute, schedule.ScheduleRecordRange3EndHour, schedule.ScheduleRecordRange3EndMinute);
                WriteRange(properties, "SCH_EVT1", schedule.EventRecordRange1StartHour, schedule.EventRecordRange1StartMinute, schedule.EventRecordRange1EndHour, schedule.EventRecordRange1EndMinute);
                WriteRange(properties, "SCH_EVT2", schedule.EventRecordRange2StartHour, schedule.EventRecordRange2StartMinute, schedule.EventRecordRange2EndHour, schedule.EventRecordRange2EndMinute);
                WriteRange(properties, "SCH_EVT3", schedule.EventRecordRange3StartHour, schedule.EventRecordRange3StartMinute, schedule.EventRecordRange3EndHour, schedule.EventRecordRange3EndMinute);
                Set(properties, "SCH_PREREC", schedule.PreRecordingTime);
                Set(properties, "SCH_EVTREC", schedule.EventRecordingTime);
                Set(properties, "SCH_RECONOFF", schedule.RecOnOff);
                Set(properties, "SCH_DAYS", schedule.RecDays);
            }
            if (cameras != null)
            {
                foreach (int channel in cameras.Keys)
                {
                    bool scheduled;
                    if (scheduledChannels != null && scheduledChannels.TryGetValue(channel, out scheduled))
                    {
                        Set(properties, Key(channel, "SCHEDULE"), scheduled ? 1 : 0);
                    }
                }
            }
            Save(bin);
        }

        private static void WriteRange(RecProperties properties, string key, int startHour, int startMinute, int endHour, int endMinute)
        {
            if (startHour < 0 || startMinute < 0 || endHour < 0 || endMinute < 0)
            {
                // an unset range (-1) is kept empty
                properties[key] = string.Empty;
                return;
            }
            properties[key] = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}-{2:00}:{3:00}", startHour, startMinute, endHour, endMinute);
        }

        /// <summary>Writes the recorder's administrator account.</summary>
        public void setRecorderAdminuser(string userName, string password, string modelName, ref RecorderBinModel bin)
        {
            Set(bin.BinProperties, "ADMIN_USER", userName ?? string.Empty);
            Set(bin.BinProperties, "ADMIN_PASS", password ?? string.Empty);
            Save(bin);
        }

        /// <summary>Writes the time synchronisation of an ND400 series recorder (mode, automatic, server, port).</summary>
        public void setTimeSync_ND4(int mode, bool autoTimeSync, string server, string port, ref RecorderBinModel bin)
        {
            WriteTimeSync(mode, autoTimeSync, server, port, bin);
        }

        /// <summary>Writes the time synchronisation of an NV or NX series recorder (mode, automatic, server, port).</summary>
        public void setTimeSync_NV(int mode, bool autoTimeSync, string server, string port, ref RecorderBinModel bin)
        {
            WriteTimeSync(mode, autoTimeSync, server, port, bin);
        }

        private static void WriteTimeSync(int mode, bool autoTimeSync, string server, string port, RecorderBinModel bin)
        {
            Set(bin.BinProperties, "TIMESYNC_MODE", mode);
            Set(bin.BinProperties, "TIMESYNC_AUTO", autoTimeSync ? 1 : 0);
            Set(bin.BinProperties, "TIMESYNC_PRIMARY", server ?? string.Empty);
            Set(bin.BinProperties, "TIMESYNC_PORT", port ?? string.Empty);
            Save(bin);
        }

        /// <summary>
        /// Uploads the settings file kept beside the program to the recorder; the name of the
        /// file on the recorder (for the CGI that applies it), or null when the upload failed.
        /// </summary>
        public string UploadBinFile(string ipAddress, int port, string loginId, SecureString password, bool useProxy,
            string proxyAddress, int proxyPort, string binFilePath, int recorderModelID, bool ssl, int ftpPort)
        {
            if (string.IsNullOrEmpty(binFilePath) || !File.Exists(binFilePath))
            {
                return null;
            }
            RecorderBinModel bin = RecorderBinFile.Read(binFilePath);
            HttpConnection connection = new HttpConnection(ipAddress, port, proxyAddress, proxyPort, useProxy, loginId, password, ssl,
                HttpConnection.AuthenticationType.Digest);
            return RecorderBinFile.Upload(connection, bin) ? Path.GetFileName(binFilePath) : null;
        }

        #endregion
    }
}
