using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The device setting rules the other pieces of the assistant rely on: recorder model IDs,
    /// the choices of the settings, the CGI names and parameters, model and address checks.
    /// </summary>
    public static partial class DeviceSettingAssistant
    {
        #region CGI names

        // Keys of the CGI lists (AdvancedSettingTreeNodeViewModel.Cgis); CameraAdvancedSetting
        // turns each key into the path of the camera's CGI.
        public const string Camera_Setting_Basic_Cgi = "Camera_Setting_Basic_Cgi";
        public const string Camera_Setting_Camfunc_Cgi = "Camera_Setting_Camfunc_Cgi";
        public const string Camera_Setting_Adjust_Cgi = "Camera_Setting_Adjust_Cgi";
        public const string Camera_Setting_CamCtrl_Cgi = "Camera_Setting_CamCtrl_Cgi";
        public const string Camera_Setting_H264_Cgi = "Camera_Setting_H264_Cgi";
        public const string Camera_Setting_H264_2_Cgi = "Camera_Setting_H264_2_Cgi";
        public const string Camera_Setting_H264_3_Cgi = "Camera_Setting_H264_3_Cgi";
        public const string Camera_Setting_H264_4_Cgi = "Camera_Setting_H264_4_Cgi";
        public const string Camera_Setting_Mpeg_Cgi = "Camera_Setting_Mpeg_Cgi";
        public const string Camera_Setting_Mpeg_2_Cgi = "Camera_Setting_Mpeg_2_Cgi";
        public const string Camera_Setting_Mpeg_3_Cgi = "Camera_Setting_Mpeg_3_Cgi";
        public const string Camera_Setting_Mpeg_4_Cgi = "Camera_Setting_Mpeg_4_Cgi";
        public const string Camera_Setting_Change_H264_Mpeg_Cgi = "Camera_Setting_Change_H264_Mpeg_Cgi";
        public const string Camera_Setting_Change_Langtxt_Cgi = "Camera_Setting_Change_Langtxt_Cgi";
        public const string Camera_Setting_Vmdarea_Cgi = "Camera_Setting_Vmdarea_Cgi";
        public const string Camera_Setting_Setdata_Cgi = "Camera_Setting_Setdata_Cgi";
        public const string Camera_Setting_RegAddr_Cgi = "Camera_Setting_RegAddr_Cgi";
        public const string Camera_Setting_ImagePattern_Cgi = "Camera_Setting_ImagePattern_Cgi";
        public const string Camera_Setting_ImageMode_Cgi = "Camera_Setting_ImageMode_Cgi";

        #endregion

        #region kinds of values

        /// <summary>Stream whose resolutions a list is made for.</summary>
        public enum ResolutionMpegH264context
        {
            STREAM_1 = 0,
        }

        /// <summary>Use the resolutions of a list are made for.</summary>
        public enum MpegH264context
        {
            RECORD = 0,
        }

        #endregion

        #region started tools

        /// <summary>The recorder property editor started by the recording setup, or null.</summary>
        public static Process PropEditor { get; set; }

        /// <summary>The certificate tool started by the external connection settings, or null.</summary>
        public static Process CertificateTool { get; set; }

        #endregion

        #region models

        /// <summary>Recorder model IDs by model name without the maker prefix.</summary>
        private static readonly Dictionary<string, int> RecorderModelIDs = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "ND100", CommonDefine.MODEL_WJ_ND100 },
            { "ND200", (int)DeviceEditorDefine.RecModelCode.ND222 },
            { "ND300", (int)DeviceEditorDefine.RecModelCode.ND325 },
            { "ND400", (int)DeviceEditorDefine.RecModelCode.ND244 },
            { "NS200", CommonDefine.MODEL_WJ_NS200 },
            { "NV300", 20001 },
            { "NV301", 20001 },
            { "NV500", 20002 },
            { "NV501", 20002 },
            { "NX100", (int)DeviceEditorDefine.RecModelCode.NX122 },
            { "NX200", (int)DeviceEditorDefine.RecModelCode.NX224 },
            { "NX300", (int)DeviceEditorDefine.RecModelCode.NX323 },
            { "NX400", (int)DeviceEditorDefine.RecModelCode.NX484 },
            { "NXL204", (int)RecorderModelIDManager.RecorderModelID.WJNXL204 },
            { "NXL208", (int)RecorderModelIDManager.RecorderModelID.WJNXL208 },
            { "NXL304", (int)RecorderModelIDManager.RecorderModelID.WJNXL304 },
            { "NXL308", (int)RecorderModelIDManager.RecorderModelID.WJNXL308 },
            { "JD400", 20013 },
            { "JV250", 20014 },
            { "NW1100", CommonDefine.MODEL_WV_NW1100 },
            { "NW1100/B3", CommonDefine.MODEL_WV_NW1100B3 },
            { "NW1200", CommonDefine.MODEL_WV_NW1200 },
            { "NW1200/B9", CommonDefine.MODEL_WV_NW1200B9 },
            { "NW1200R", CommonDefine.MODEL_WV_NW1200R },
            { "NW1200R/B9", CommonDefine.MODEL_WV_NW1200RB9 },
            { "NW1300", CommonDefine.MODEL_WV_NW1300 },
            { "NW2200", CommonDefine.MODEL_WV_NW2200 },
            { "NW2300", CommonDefine.MODEL_WV_NW2300 },
            { "NW3000", CommonDefine.MODEL_WV_NW3000 },
            { "NW3000/B3", CommonDefine.MODEL_WV_NW3000B3 },
            { "LW2000", CommonDefine.MODEL_WV_LW2000 },
            { "LW2000C", CommonDefine.MODEL_WV_LW2000C },
            { "LW2000S", CommonDefine.MODEL_WV_LW2000S },
            { "LW2000SC", CommonDefine.MODEL_WV_LW2000SC },
            { "LW3000", CommonDefine.MODEL_WV_LW3000 },
            { "LW3000C", CommonDefine.MODEL_WV_LW3000C },
            { "ATC300", CommonDefine.MODEL_WJ_ATC300 },
            { "ATC300/B3", CommonDefine.MODEL_WJ_ATC300B3 },
            { "HD600", (int)Constant.RecorderModelID.GeneralRecorder },
            { "HD300", (int)Constant.RecorderModelID.GeneralRecorder },
            { "NV200", (int)Constant.RecorderModelID.GeneralRecorder },
        };

        /// <summary>
        /// Model ID of a recorder, used for its recording settings file and the camera setting
        /// table; 0 when the model is no recorder (a camera records to nothing else). The name may
        /// carry the maker prefix and a parenthesised suffix.
        /// </summary>
        public static int GetRecorderModelIDForSetBin(string dispCatalogName)
        {
            // BareModelName drops the maker prefix; the parenthesised suffix is cut below.
            string name = CameraSettingManager.BareModelName(dispCatalogName);
            // Only a '(' after the first character cuts the name; one at index 0 leaves it whole.
            // For example "NX400 (K)" becomes "NX400" once the space is trimmed.
            int index = name.IndexOf('(');
            if (index > 0)
            {
                name = name.Substring(0, index).Trim();
            }
            int modelID;
            // The lookup ignores case. A name not in the table, such as a camera, gives the NONE
            // model code.
            return RecorderModelIDs.TryGetValue(name, out modelID) ? modelID : (int)ConnectedDeviceConstantInformation.ModelTypeCode.NONE;
        }

        /// <summary>Whether a model is a network microphone (its equipment type says so).</summary>
        public static bool IsNetworkMic(string dispCatalogName)
        {
            EquipmentType type = EquipmentManager.Instance.GetEquipmentType(dispCatalogName);
            // An unknown model has no equipment type and counts as no microphone. The type is
            // compared ignoring case.
            return type != null && string.Equals(type.GetInfo("Type"), "NetworkMic", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Whether a model is an i-PRO camera (one that answers the capability CGI).</summary>
        public static bool IsI_PRO(string dispCatalogName)
        {
            EquipmentType type = EquipmentManager.Instance.GetEquipmentType(dispCatalogName);
            // Both the type "Camera" and a capability flag of "True" (any case) are needed. A
            // missing flag means no.
            return type != null
                && string.Equals(type.GetInfo("Type"), "Camera", StringComparison.OrdinalIgnoreCase)
                && string.Equals(type.GetInfo("CapabilityInfo"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Whether a registered equipment delivers its recordings as MP4 files.</summary>
        public static bool IsMp4DownloadableDevice(int equipmentID)
        {
            // A missing Mp4Download entry compares unequal to "True", so the device counts as not
            // MP4.
            return string.Equals(EquipmentManager.Instance.GetInfo(equipmentID, "Mp4Download"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The camera models of the camera setting table, for completing the shortened names of offline devices.</summary>
        public static List<string> GetCameraModelNameList()
        {
            return CameraSettingManager.Instance.GetCameraModelNames();
        }

        /// <summary>
        /// Name to look a camera up in the camera setting table for an image pattern: the model,
        /// then "-MODE9", "-USER9" or the channel ("-n") for the patterns that split the picture.
        /// </summary>
        public static string GetSearchModelName(string searchModelName, CameraModel camera, AdvancedSettingViewModel.ImagePatternType imagePattern)
        {
            // A camera's own display name wins over the name passed in. With neither, the result
            // is just the suffix, such as "-MODE9".
            string model = camera != null && !string.IsNullOrEmpty(camera.DispCatalogName) ? camera.DispCatalogName : (searchModelName ?? string.Empty);
            switch (imagePattern)
            {
                case AdvancedSettingViewModel.ImagePatternType.MODE9:
                    return model + "-MODE9";
                case AdvancedSettingViewModel.ImagePatternType.USER9:
                    return model + "-USER9";
                case AdvancedSettingViewModel.ImagePatternType.CLIP:
                    // The channel is at least 1, so a missing camera or an encoder channel of 0
                    // gives "-1". For example channel 3 of a clipped pattern gives model + "-3".
                    // Digits are written with the invariant culture.
                    return model + "-" + (camera == null ? 1 : Math.Max(camera.EncChannelId, 1)).ToString(CultureInfo.InvariantCulture);
                default:
                    return model;
            }
        }

        #endregion

        #region addresses

        /// <summary>
        /// A MAC address as the device editor keeps it: twelve hexadecimal digits in upper case,
        /// in pairs joined by hyphens. Separators in the input (':', '-', '.') are left out; a
        /// value that is not twelve digits comes back unchanged.
        /// </summary>
        public static string ConvertMacAddr(string macAddress)
        {
            if (macAddress == null)
            {
                return null;
            }
            // Colons, hyphens, dots and spaces are removed and the rest is upper-cased with the
            // invariant culture. For example "00:1a:2b:3c:4d:5e" becomes "001A2B3C4D5E".
            string digits = Regex.Replace(macAddress, "[:\\-. ]", string.Empty).ToUpperInvariant();
            if (!Regex.IsMatch(digits, "^[0-9A-F]{12}$"))
            {
                // The original text is returned, separators and case included, not the stripped
                // digits.
                return macAddress;
            }
            // Six pairs of two digits, so "001A2B3C4D5E" becomes "00-1A-2B-3C-4D-5E".
            return string.Join("-", Enumerable.Range(0, 6).Select(i => digits.Substring(i * 2, 2)));
        }

        /// <summary>
        /// Whether a text is a host name: at most 253 characters, labels of 1 to 63 letters,
        /// digits and hyphens that neither start nor end with a hyphen, joined by dots (the rule of
        /// CheckProxyAddress), with a letter (not an IPv4 address).
        /// </summary>
        public static bool CheckHostName(string hostName)
        {
            return new Lorvolin.Bus.Asx.Gui.GuiLib.CheckProxyAddress(hostName, 1, 253).CheckInputData() && hostName.Any(char.IsLetter);
        }

        #endregion

        #region choices

        /// <summary>
        /// Every choice table has a "Text" column for the label and a typed "Value" column, so a
        /// selection compares with int or float values directly.
        /// </summary>
        private static DataTable NewItems(Type valueType)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", valueType);
            return table;
        }

        private static bool IsMovingPicture(CompressType compress)
        {
            // Only these codecs count as moving pictures. JPEG and M-JPEG go through the refresh
            // rate choices instead.
            return compress == CompressType.H264 || compress == CompressType.H265 || compress == CompressType.MPEG4;
        }

        /// <summary>
        /// Authentication choices (Digest, Basic) of a device. A device that is registered and
        /// reached online keeps the authentication it has (isEnabled 0); the rows of the common
        /// settings, new and offline devices may change it (isEnabled 1). An authentication not
        /// among the choices becomes Digest.
        /// </summary>
        public static DataTable GetAuthenticationItem(EquipmentSettingType equipmentType, string dispCatalogName, string catalogName,
            bool isRegistered, bool isOffline, ref int isEnabled, ref int authentication)
        {
            DataTable table = NewItems(typeof(int));
            table.Rows.Add("Digest", (int)HttpConnection.AuthenticationType.Digest);
            table.Rows.Add("Basic", (int)HttpConnection.AuthenticationType.Basic);
            // The value is brought onto a listed choice before returning, so the caller's
            // selection always matches a row.
            if (authentication != (int)HttpConnection.AuthenticationType.Digest && authentication != (int)HttpConnection.AuthenticationType.Basic)
            {
                authentication = (int)HttpConnection.AuthenticationType.Digest;
            }
            bool commonRow = equipmentType == EquipmentSettingType.Master || equipmentType == EquipmentSettingType.Unknown || equipmentType == EquipmentSettingType.EQUIPMENT;
            // The conditional operator binds looser than ||, so all three tests together pick 1;
            // only a registered device reached online that is no common row gets 0.
            isEnabled = commonRow || !isRegistered || isOffline ? 1 : 0;
            return table;
        }

        /// <summary>
        /// Stream type choices of a camera sending moving pictures from its own port; null for
        /// M-JPEG and for pictures taken from the recorder. A stream type not among the choices
        /// becomes 1.
        /// </summary>
        public static DataTable GetStreamType(string catalogName, string dispCatalogName, string version, EquipmentSettingType equipmentType,
            CompressType compress, AdvancedSettingViewModel.LiveTargetType liveTarget, ref int streamType)
        {
            // Pictures taken from the recorder get no stream choice, even for H.264.
            if (!IsMovingPicture(compress) || liveTarget == AdvancedSettingViewModel.LiveTargetType.Recorder)
            {
                return null;
            }
            DataTable table = NewItems(typeof(int));
            table.Rows.Add(SettingMessageResource.EQP_CTL_STREAM_MODE_1, 1);
            table.Rows.Add(SettingMessageResource.EQP_CTL_STREAM_MODE_2, 2);
            table.Rows.Add(SettingMessageResource.EQP_CTL_STREAM_MODE_3, 3);
            table.Rows.Add(SettingMessageResource.EQP_CTL_STREAM_MODE_4, 4);
            table.Rows.Add(SettingMessageResource.EQP_CTL_STREAM_MODE_5, 5);
            // The range 1 to 5 matches the five rows added above.
            if (streamType < 1 || streamType > 5)
            {
                streamType = 1;
            }
            return table;
        }

        private static readonly float[] JpegRefreshRates = { 0.1f, 0.2f, 0.5f, 1f, 2f, 3f, 5f, 6f, 10f, 15f, 30f };

        /// <summary>
        /// JPEG refresh choices (pictures per second) of a camera sending M-JPEG; null otherwise.
        /// A rate not among the choices becomes 5.
        /// </summary>
        public static DataTable GetJpegRefresh(string catalogName, string dispCatalogName, string version, EquipmentSettingType equipmentType,
            CompressType compress, AdvancedSettingViewModel.LiveTargetType liveTarget, ref float refreshRate)
        {
            if (compress != CompressType.JPEG && compress != CompressType.MJPEG)
            {
                return null;
            }
            DataTable table = NewItems(typeof(float));
            foreach (float rate in JpegRefreshRates)
            {
                // The "0.#" format with the invariant culture gives labels such as "0.1 ips" and
                // "10 ips", always with a dot.
                table.Rows.Add(rate.ToString("0.#", CultureInfo.InvariantCulture) + " ips", rate);
            }
            // A ref parameter cannot be used inside a lambda, so the rate is copied into a local
            // for the Any test below.
            float selected = refreshRate;
            // Floats are compared with a tolerance of 0.001 rather than with ==. A rate within it
            // is kept as it came in, not replaced by the listed value; only a rate far from every
            // choice falls back to 5.
            if (!JpegRefreshRates.Any(r => Math.Abs(r - selected) < 0.001f))
            {
                refreshRate = 5f;
            }
            return table;
        }

        /// <summary>
        /// Internet mode choices (not used: CGI, used: IP) of a camera sending H.264 or H.265 from
        /// its own port; null otherwise. A mode not among the choices becomes CGI.
        /// </summary>
        public static DataTable GetInternetModeItem(EquipmentSettingType equipmentType, CompressType compress,
            AdvancedSettingViewModel.LiveTargetType liveTarget, ref int internetMode)
        {
            // Only H.264 and H.265 are offered an internet mode; MPEG-4 is not, unlike for the
            // stream type.
            if ((compress != CompressType.H264 && compress != CompressType.H265) || liveTarget == AdvancedSettingViewModel.LiveTargetType.Recorder)
            {
                return null;
            }
            DataTable table = NewItems(typeof(int));
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, (int)AdvancedSettingViewModel.InternetModeType.CGI);
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, (int)AdvancedSettingViewModel.InternetModeType.IP);
            if (internetMode != (int)AdvancedSettingViewModel.InternetModeType.CGI && internetMode != (int)AdvancedSettingViewModel.InternetModeType.IP)
            {
                internetMode = (int)AdvancedSettingViewModel.InternetModeType.CGI;
            }
            return table;
        }

        /// <summary>
        /// Automatic tracking choices (off 2, on 1) of a camera that tracks (its equipment type
        /// says AutoTracking) and sends its live picture from its own port; null otherwise. A value
        /// not among the choices becomes off.
        /// </summary>
        public static DataTable GetAutoTracking(string catalogName, string dispCatalogName, string version, EquipmentSettingType equipmentType,
            AdvancedSettingViewModel.LiveTargetType liveTarget, ref int autoTracking)
        {
            // The display name is preferred, and the catalog name is used when it is empty. The
            // version is passed so the equipment type of that firmware is found.
            EquipmentType type = EquipmentManager.Instance.GetEquipmentType(string.IsNullOrEmpty(dispCatalogName) ? catalogName : dispCatalogName, version);
            // A missing equipment type or AutoTracking flag counts as no tracking. The flag is
            // compared with "True" ignoring case.
            bool tracks = type != null && string.Equals(type.GetInfo("AutoTracking"), bool.TrueString, StringComparison.OrdinalIgnoreCase);
            if (!tracks || liveTarget == AdvancedSettingViewModel.LiveTargetType.Recorder)
            {
                return null;
            }
            DataTable table = NewItems(typeof(int));
            // Here off is 2 and on is 1, unlike the 0/1 of the recording on/off table, so the
            // values cannot be swapped between these lists.
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2);
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
            if (autoTracking != 1 && autoTracking != 2)
            {
                autoTracking = 2;
            }
            return table;
        }

        /// <summary>Event recording time choices in seconds.</summary>
        public static DataTable MakeEventRecTimeList()
        {
            DataTable table = NewItems(typeof(int));
            foreach (int seconds in new[] { 5, 10, 20, 30, 60, 120, 180, 300 })
            {
                // Under a minute the label is in seconds, otherwise in whole minutes. For example
                // 30 gives "30 s" and 180 gives "3 min". Every listed value from 60 up is a
                // multiple of 60, so the division loses nothing.
                table.Rows.Add(seconds < 60 ? seconds + " s" : (seconds / 60) + " min", seconds);
            }
            return table;
        }

        /// <summary>Pre-recording time choices in seconds of the ND400 series (off, 1 to 10).</summary>
        public static DataTable MakePreRecTimeList_ND400()
        {
            return PreRecTimes(10);
        }

        /// <summary>Pre-recording time choices in seconds of the NV300 series and the others (off, 1 to 5).</summary>
        public static DataTable MakePreRecTimeList_NV300()
        {
            return PreRecTimes(5);
        }

        private static DataTable PreRecTimes(int maxSeconds)
        {
            DataTable table = NewItems(typeof(int));
            // "Off" is value 0 and comes first, so a maximum of 5 gives six rows (0 to 5).
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);
            for (int seconds = 1; seconds <= maxSeconds; seconds++)
            {
                table.Rows.Add(seconds + " s", seconds);
            }
            return table;
        }

        /// <summary>Recording on/off choices (off 0, on 1).</summary>
        public static DataTable MakeRecOnOffTable()
        {
            DataTable table = NewItems(typeof(int));
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);
            table.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
            return table;
        }

        /// <summary>
        /// The schedule of a recorder's settings file as the recording setup edits it, with the
        /// choices of its times and flags (the pre-recording times of the ND400 series or of the others).
        /// </summary>
        public static ScheduleViewModel GetScheduleViewModel(int recorderModelID, RecProperties properties)
        {
            ScheduleDataModel schedule = new ScheduleDataModel();
            Dictionary<int, bool> scheduledChannels = new Dictionary<int, bool>();
            // GetSchedule fills the schedule through ref. The channel map it also fills is not
            // used here.
            new RecorderBinFileComponent().GetSchedule(recorderModelID, ref schedule, properties, ref scheduledChannels);
            ScheduleViewModel view = schedule.GetScheduleViewModel();
            view.EventRecordingTimeList = MakeEventRecTimeList();
            // Only the ND244 code gets the ten-second list. "ND400" maps to that code in
            // RecorderModelIDs; every other ID, 0 included, gets one to five seconds.
            view.PreRecordingTimeList = recorderModelID == (int)DeviceEditorDefine.RecModelCode.ND244 ? MakePreRecTimeList_ND400() : MakePreRecTimeList_NV300();
            view.RecOnOffTable = MakeRecOnOffTable();
            return view;
        }

        #endregion

        #region recording settings

        /// <summary>
        /// Makes the resolution, frame rate and quality choices of a camera anew for its recorder,
        /// after its model name for the table (its image pattern) changed. A camera without a
        /// device node keeps its choices.
        /// </summary>
        public static void SetRecorderSettingData(AdvancedSettingViewModel viewModel)
        {
            if (viewModel == null || viewModel.ParentDeviceInfo == null)
            {
                return;
            }
            EquipmentSettingDataModel parent = viewModel.ParentDeviceInfo;
            // Without recorder info the model ID is 0, so the lists are made for no recorder.
            int modelID = parent.RecorderInfo == null ? 0 : GetRecorderModelIDForSetBin(parent.RecorderInfo.DispCatalogName);
            CompressType compress = (CompressType)viewModel.CompressionTechnology;
            // The camera info may be null for a model missing from the table. Null choices are
            // then passed on to the list builders.
            CameraSettingManager.CamInfo info = CameraSettingManager.Instance.GetCamInfo(viewModel.SearchModelName, viewModel.CompressionTechnology, 0, 0, viewModel.SmartCoding);

            // Properties cannot be passed by ref, so each value goes through a local and is
            // written back after the call. The call may have replaced it with a valid choice.
            int resolutionID = viewModel.Stream1Resolution;
            viewModel.Stream1ResolutionItem = GetMpegH264Resolution(viewModel.SearchModelName, compress, 0, 0, viewModel,
                parent.Version, parent.OffLineFlag, modelID, ref resolutionID, info == null ? null : info.resolution);
            viewModel.Stream1Resolution = resolutionID;

            int rateValue = viewModel.Rate;
            viewModel.RateItem = GetRate(viewModel.SearchModelName, compress, 0, 0, ref rateValue, info == null ? null : info.rate, true);
            viewModel.Rate = rateValue;

            int qualityValue = viewModel.ImageQuality;
            viewModel.ImageQualityItem = GetQuality(viewModel.SearchModelName, compress, 0, 0, modelID, ref qualityValue, info == null ? null : info.quality);
            viewModel.ImageQuality = qualityValue;
        }

        /// <summary>
        /// Camera settings and their choices for a row without camera data (the settings common to
        /// all cameras), looked up for the model ID <paramref name="defaultCameraModelID"/> (0 for
        /// none). <paramref name="opt"/> names the optional functions to offer ("FishEye",
        /// "FourStream", "PanTiltFlip", "Mic"; null for none), cropping is offered when
        /// <paramref name="isCrop"/>; the limits leave out the choices they name (installation,
        /// sound timing, smart coding, H.264 transmission priority, super dynamic range, back light
        /// and dark area correction).
        /// </summary>
        public static void GetAdvancedCameraSetting(ref AdvancedSettingViewModel viewModel, out resolutionlist reslist, int defaultCameraModelID,
            IList<string> opt, bool isCrop, bool isLimitInstallation, bool limitAVTimingCorrection, bool limitSmartCoding,
            bool limitEmphasisH264, bool limitSSDR, bool limitColorCompensation, bool isMaster)
        {
            // A null option list is treated as an empty one, so no optional function is offered.
            IList<string> options = opt ?? new List<string>();
            // The cast of null to CamInfo picks the overload that takes camera info.
            GetAdvancedCameraSetting(ref viewModel, out reslist, defaultCameraModelID, (CameraSettingManager.CamInfo)null,
                options.Contains("FishEye"), isCrop, options.Contains("FourStream"), options.Contains("PanTiltFlip"), options.Contains("Mic"),
                false, false, isMaster);
            // The limits are applied after the choices are built. A choice set to null is then not
            // offered, whatever the model allows.
            if (isLimitInstallation)
            {
                viewModel.InstallationMethodItem = null;
            }
            if (limitAVTimingCorrection)
            {
                viewModel.AVTimingCorrectionItem = null;
            }
            if (limitSmartCoding)
            {
                viewModel.SmartCodingItem = null;
            }
            if (limitEmphasisH264)
            {
                viewModel.StreamingMode1Item = null;
                viewModel.StreamingMode2Item = null;
                viewModel.StreamingMode3Item = null;
                viewModel.StreamingMode4Item = null;
            }
            if (limitSSDR)
            {
                viewModel.SuperDynamic_WideDynamicItem = null;
            }
            if (limitColorCompensation)
            {
                viewModel.BackLightCorrectionItem = null;
                viewModel.DarkCorrectionItem = null;
            }
        }

        /// <summary>
        /// Copies the values and choices edited in <paramref name="source"/> (a copy made for an
        /// editor) into <paramref name="target"/>, leaving the camera, its node and the callbacks
        /// of the target as they are.
        /// </summary>
        public static void AdvancedCopy(ref AdvancedSettingViewModel target, AdvancedSettingViewModel source)
        {
            // Nothing is copied when either model is null or both are the same object.
            if (target == null || source == null || ReferenceEquals(target, source))
            {
                return;
            }
            foreach (PropertyInfo property in typeof(AdvancedSettingViewModel).GetProperties())
            {
                Type type = property.PropertyType;
                // Only int, float, bool, string and DataTable properties are copied. A DataTable
                // is assigned by reference, so target and source then share the same choice
                // tables.
                bool value = type == typeof(int) || type == typeof(float) || type == typeof(bool) || type == typeof(string) || type == typeof(DataTable);
                // Read-only properties are skipped, and IsMaster is left as the target has it.
                if (!value || !property.CanWrite || property.Name == "IsMaster")
                {
                    continue;
                }
                property.SetValue(target, property.GetValue(source));
            }
            // The address list is copied into a new list so that later edits of one model do not
            // show in the other.
            target.OrgAddrs = source.OrgAddrs == null ? null : new List<string>(source.OrgAddrs);
        }

        /// <summary>
        /// Adds the CGI requests of each channel of an encoder to the encoder's list, under the
        /// CGI name with "_Ch" and the channel number (other devices keep a list per node).
        /// </summary>
        public static void CreateCgiListForEachChannel(EquipmentSettingType equipmentType, ObservableCollection<AdvancedSettingTreeNodeViewModel> nodes,
            Dictionary<string, Dictionary<string, string>> cgis)
        {
            if (nodes == null || cgis == null)
            {
                return;
            }
            foreach (AdvancedSettingTreeNodeViewModel node in nodes)
            {
                if (node.AdvancedViewModel == null || node.CamModel == null)
                {
                    continue;
                }
                // The channel is the larger of the encoder channel and the channel ID, so a camera
                // that sets only one of them still gets its number.
                int channel = Math.Max(node.CamModel.EncChannelId, node.CamModel.ChannelId);
                Dictionary<string, Dictionary<string, string>> channelCgis = GetCameraCgiList(node.AdvancedViewModel, string.Empty, channel);
                if (equipmentType != EquipmentSettingType.Encoder)
                {
                    // Devices other than encoders get the node's list replaced as a whole, and the
                    // shared list is left untouched.
                    node.Cgis = channelCgis;
                    continue;
                }
                foreach (KeyValuePair<string, Dictionary<string, string>> cgi in channelCgis)
                {
                    // For example, channel 2 turns "Camera_Setting_Basic_Cgi" into
                    // "Camera_Setting_Basic_Cgi_Ch2". Each parameter set is copied. A second node
                    // on the same channel overwrites the first one's entries.
                    cgis[cgi.Key + "_Ch" + channel.ToString(CultureInfo.InvariantCulture)] = new Dictionary<string, string>(cgi.Value);
                }
            }
        }

        #endregion

        #region CGI parameters

        /// <summary>Image mode parameter of the 360 degree fisheye cameras (SFN480, SFV481, 9M X series).</summary>
        private static readonly Dictionary<int, string> FisheyeModes = new Dictionary<int, string>
        {
            { 1, "fisheye" }, { 2, "double_f_4" }, { 3, "double_2_f" }, { 4, "double_1_f" },
            { 5, "ptz_1" }, { 6, "ptz_4" }, { 7, "wpanorama" }, { 8, "panorama" }, { 9, "4stream" },
        };

        /// <summary>Image mode parameter of the compact fisheye cameras (SF438, SF448, SW458).</summary>
        private static readonly Dictionary<int, string> CompactFisheyeModes = new Dictionary<int, string>
        {
            { 1, "1.3m_fisheye" }, { 2, "1.3m_fisheye_QuadPTZ" }, { 5, "SinglePTZ" }, { 6, "QuadPTZ" },
            { 7, "1m_wpanorama" }, { 8, "1m_panorama" },
        };

        /// <summary>Image mode parameter of the 4K fisheye cameras (S4150, S4550).</summary>
        private static readonly Dictionary<int, string> Fisheye4KModes = new Dictionary<int, string>
        {
            { 1, "fisheye" }, { 2, "fisheye_QuadPTZ" }, { 5, "SinglePTZ" }, { 6, "QuadPTZ" },
            { 7, "wpanorama" }, { 8, "panorama" },
        };

        private static void AddImageMode(Dictionary<string, Dictionary<string, string>> camCgiList, string key, string value)
        {
            // The image mode entry is made on first use and shared by all image mode parameters.
            if (!camCgiList.ContainsKey(Camera_Setting_ImageMode_Cgi))
            {
                camCgiList.Add(Camera_Setting_ImageMode_Cgi, new Dictionary<string, string>());
            }
            // The indexer replaces a value already set under the same key.
            camCgiList[Camera_Setting_ImageMode_Cgi][key] = value;
        }

        /// <summary>Image mode CGI of the 360 degree fisheye cameras.</summary>
        public static void CreateCGIParameterFourStreamModeType1(Dictionary<string, Dictionary<string, string>> camCgiList, AdvancedSettingViewModel camData)
        {
            string mode;
            // A mode missing from the table adds nothing, so no image mode CGI is sent for it.
            if (FisheyeModes.TryGetValue(camData.FourStreamMode, out mode))
            {
                AddImageMode(camCgiList, "fisheye_imagemode", mode);
            }
        }

        /// <summary>Image mode CGI of the compact fisheye cameras.</summary>
        public static void CreateCGIParameterFourStreamModeType2(Dictionary<string, Dictionary<string, string>> camCgiList, AdvancedSettingViewModel camData)
        {
            string mode;
            if (CompactFisheyeModes.TryGetValue(camData.FourStreamMode, out mode))
            {
                AddImageMode(camCgiList, "fisheye_imagemode", mode);
            }
        }

        /// <summary>Image selection CGI of the cropping cameras (SFV781, SPV781): cropped for four streams, else normal.</summary>
        public static void CreateCGIParameterFourStreamModeType3(Dictionary<string, Dictionary<string, string>> camCgiList, AdvancedSettingViewModel camData)
        {
            // Mode 9 (four streams) gives "crop"; any other mode, unknown ones included, gives
            // "normal". This parameter is always added.
            AddImageMode(camCgiList, "image_select", camData.FourStreamMode == 9 ? "crop" : "normal");
        }

        /// <summary>Image mode CGI of the 4K fisheye cameras.</summary>
        public static void CreateCGIParameterFourStreamModeType4(Dictionary<string, Dictionary<string, string>> camCgiList, AdvancedSettingViewModel camData)
        {
            string mode;
            if (Fisheye4KModes.TryGetValue(camData.FourStreamMode, out mode))
            {
                AddImageMode(camCgiList, "fisheye_imagemode", mode);
            }
        }

        /// <summary>Refresh interval parameter (seconds) of a refresh interval choice (0 to 4); null for another value.</summary>
        public static string ConvertCGIParamIvop(int refreshInterval)
        {
            // The choice is an index, not a time. For example choice 2 gives "0.33" seconds.
            switch (refreshInterval)
            {
                case 0: return "0.2";
                case 1: return "0.25";
                case 2: return "0.33";
                case 3: return "0.5";
                case 4: return "1";
                default: return null;
            }
        }

        /// <summary>Light control parameter of a light control choice (0 ALC, 1 ALC+, 2 ELC); null for another value.</summary>
        public static string ConvertCGIParamAmountOfLightControl(string dispCatalogName, int amountOfLightControl)
        {
            switch (amountOfLightControl)
            {
                case 0: return "alc";
                case 1: return "alc_plus";
                case 2: return "elc";
                default: return null;
            }
        }

        /// <summary>
        /// Black and white parameter of a choice (0 off, 1 to 3 automatic levels, 4 on); the IR
        /// PTZ cameras know one automatic level only. Null for another value.
        /// </summary>
        public static string ConvertCGIParamSwitchingBlackAndWhite(string dispCatalogName, int switchingBlackAndWhite)
        {
            switch (switchingBlackAndWhite)
            {
                case 0: return "off";
                case 1:
                case 2:
                case 3:
                    // A null model name is read as empty. Cameras that are not IR PTZ get the
                    // level as a suffix, so choice 2 gives "auto2", while IR PTZ cameras get
                    // "auto" for 1 to 3.
                    return IrPtzCameraCommon.IsIrPtzCameraCommon(dispCatalogName ?? string.Empty)
                        ? "auto"
                        : "auto" + switchingBlackAndWhite.ToString(CultureInfo.InvariantCulture);
                case 4: return "on";
                default: return null;
            }
        }

        #endregion
    }
}
