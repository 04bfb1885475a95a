/*
 * Fills an AdvancedSettingViewModel for one camera from three sources, in a fixed order. First,
 * capability flags are derived from the display catalog name, using substring lists plus helper
 * checks. These flags and the catalog data fetched for the view model's search model name go to
 * GetAdvancedCameraSetting, which also hands back a resolution table through an out parameter.
 * Next, the camera's own key/value settings, when present, are turned into the view model's
 * numeric indexes. Last, recorder data chosen by modelID can overwrite the Stream1 resolution,
 * rebuild the Stream2–4 resolution lists, replace SmartCoding and force the four-stream mode, so
 * later steps win over earlier ones.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Class for Device setting Assistant
    /// </summary>
    public static partial class DeviceSettingAssistant
    {
        /// <summary>
        /// Create Advanced Setting based on Camera Catalog
        /// </summary>
        /// <param name="viewModel">Device Editor Data model</param>
        /// <param name="dic">Camera setting values</param>
        /// <param name="catalogName">Model Name</param>
        /// <param name="dispCatalogName">Display Model Name</param>
        /// <param name="version">Version value</param>
        /// <param name="recVersion">Recorder Version value</param>
        /// <param name="modelID">Recorder id</param>
        /// <param name="recResolution">Recorder Resolution value</param>
        /// <param name="smartCoding">Smart Coding</param>
        private static void CreateCameraInfo(ref AdvancedSettingViewModel viewModel, Dictionary<string, string> dic, string catalogName, string dispCatalogName, string version, string recVersion, int modelID, int recResolution, int smartCoding)
        {
            // viewModel is passed by ref and changed throughout the method. dic may be null or
            // empty; then only the catalog-derived defaults and the recorder adjustments at the
            // end apply. Every name-based check below uses dispCatalogName. version reaches only
            // the CapabilityInfoCommon checks, and recVersion, modelID, recResolution and
            // smartCoding are used only in the recorder section near the end.
            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "Start : " + dispCatalogName);
            #region Camera Spec

            //FishEye
            bool isFishEye = false;
            // Fisheye support is true if the version-aware helper reports it, or if the display
            // name contains any listed fragment, or if FishEyeCameraManager recognizes the name.
            // Matching is by substring, so the "S4550" entry already matches names such as
            // "S4550L" or "S4550LM". A new longer variant of a listed fragment needs no entry of
            // its own. isFishEye later blocks the dic-based four-stream detection and selects how
            // FISHEYE_IMAGEMODE and the search-name suffixes are read.
            if (CapabilityInfoCommon.CheckFishEyeFunction(dispCatalogName, version) ||
                dispCatalogName.Contains("SFN480") || dispCatalogName.Contains("SFV481") ||
                dispCatalogName.Contains("SF438") || dispCatalogName.Contains("SF448") ||
                dispCatalogName.Contains("SW458") ||
                dispCatalogName.Contains("S4150") || dispCatalogName.Contains("S4550") || dispCatalogName.Contains("S4550L") || dispCatalogName.Contains("S4550LM") ||
                FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(dispCatalogName)
                )
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isFishEye");
                isFishEye = true;
            }
            //Cropping Mode
            bool isCropping = false;
            // Cropping support comes from the helper check or from three name fragments. It
            // matters only when the camera is not fisheye, because the IMAGESELECT mapping below
            // sits in the else branch of the FISHEYE_IMAGEMODE test.
            if (CapabilityInfoCommon.CheckCroppingModeFunction(dispCatalogName, version) || dispCatalogName.Contains("SFV781") ||
                dispCatalogName.Contains("SPV781") || dispCatalogName.Contains("V1170"))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isCropping");
                isCropping = true;
            }
            //Image Quality
            bool isFourStream = false;
            // Four streams are assumed when the helper says so, or when the settings dictionary
            // carries a third or fourth stream flag key for a non-fisheye camera. Only the key's
            // presence counts, not its value. For example, a non-fisheye camera whose dic holds
            // "H264_3" = "0" still gets isFourStream true. With dic null, only the helper decides.
            // isFourStream later controls whether Stream3 and Stream4 resolution item lists are
            // built.
            if (CapabilityInfoCommon.Check4StreamFunction(dispCatalogName, version) ||
                (dic != null && !isFishEye && (dic.ContainsKey("H264_3") || dic.ContainsKey("MPEG_3")
                                            || dic.ContainsKey("H264_4") || dic.ContainsKey("MPEG_4"))))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isFourStream");
                isFourStream = true;
            }
            //PanTiltFlip
            bool isPanTiltFlip = false;
            // A plain substring list decides PanTiltFlip support. No version check is involved,
            // and the flag is only passed to GetAdvancedCameraSetting. The PTZENDLESS value below
            // is read whether or not this flag is set.
            if (dispCatalogName.Contains("SW374") || dispCatalogName.Contains("SC364") || dispCatalogName.Contains("SC384") ||
                dispCatalogName.Contains("SC382") || dispCatalogName.Contains("SC385"))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isPanTiltFlip");
                isPanTiltFlip = true;
            }
            // Microphone sensitivity
            bool isMic = false;
            // isMic is true for names containing "SMR10". It is passed to
            // GetAdvancedCameraSetting, and it also skips the whole recorder resolution section
            // after the dic mapping, so such a device gets no recorder override and no Stream2–4
            // resolution lists from this method.
            if (dispCatalogName.Contains("SMR10"))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isMic");
                isMic = true;
            }

            //SF436, SC465, SC466, SW465, XF455
            bool isQuoridor = false;
            // isQuoridor covers a long substring list plus three family helpers. It is passed to
            // GetAdvancedCameraSetting and later gates the IMAGE_ROTATION handling. Entries such
            // as "S1112(R48)" are already matched by the shorter "S1112" fragment, because
            // Contains is a substring test.
            if (dispCatalogName.Contains("S1110") || dispCatalogName.Contains("S1111") || dispCatalogName.Contains("S1112") || dispCatalogName.Contains("S1112(R48)") ||
                dispCatalogName.Contains("S1130") || dispCatalogName.Contains("S1131") || dispCatalogName.Contains("S1132") || dispCatalogName.Contains("S1132(R48)") ||
                dispCatalogName.Contains("S1412") || dispCatalogName.Contains("S1412(R48)") || dispCatalogName.Contains("S1432") || dispCatalogName.Contains("S1432(R48)") ||
                dispCatalogName.Contains("S1510") || dispCatalogName.Contains("S1511") || dispCatalogName.Contains("S1531") ||
                dispCatalogName.Contains("S2110") || dispCatalogName.Contains("S2111") || dispCatalogName.Contains("S2112") || dispCatalogName.Contains("S2112(R48)") ||
                dispCatalogName.Contains("S2130") || dispCatalogName.Contains("S2131") || dispCatalogName.Contains("S2132") || dispCatalogName.Contains("S2132(R48)") ||
                dispCatalogName.Contains("S2211") || dispCatalogName.Contains("S2231") ||
                dispCatalogName.Contains("S2511") || dispCatalogName.Contains("S2512") || dispCatalogName.Contains("S2512(R48)") ||
                dispCatalogName.Contains("S2531") || dispCatalogName.Contains("S2532") || dispCatalogName.Contains("S2532(R48)") ||
                dispCatalogName.Contains("V1330LK") || dispCatalogName.Contains("V1330L1") || dispCatalogName.Contains("V2530LK") ||
                dispCatalogName.Contains("V2530L1") || dispCatalogName.Contains("V1170") || dispCatalogName.Contains("V6430L") ||
                Fixed5MCameraCommon.isFixed5MCamera(dispCatalogName) ||
                CompactDomeCameraCommon.IsCompactDomeCamera(dispCatalogName) ||
                Camera4kStdCommon.IsCamera4kStdCommon(dispCatalogName))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isQuoridor");
                isQuoridor = true;
            }

            //SF941, XF951
            bool isX = false;
            // isX is used only once more, after the dic mapping: when dic has no UPSIDEDOWN key,
            // InstallationMethodItem is set to null for these cameras, which leaves no
            // installation choices in the view model.
            if (dispCatalogName.Contains("X6511") || dispCatalogName.Contains("X6531") || IrPtzCameraCommon.IsIrPtzCameraCommon(dispCatalogName))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isX");
                isX = true;
            }

            //Non AdvancedVariableBitRate
            bool isNonAvbr = false;
            // isNonAvbr is only passed to GetAdvancedCameraSetting. The list overlaps the
            // isQuoridor and fisheye lists but is not derived from them, so a new model has to be
            // added to each list that should include it.
            if (dispCatalogName.Contains("S1130") || dispCatalogName.Contains("S1110V") || dispCatalogName.Contains("S1130V") || dispCatalogName.Contains("S1111")
                || dispCatalogName.Contains("S1131") || dispCatalogName.Contains("S1112") || dispCatalogName.Contains("S1132") || dispCatalogName.Contains("S1112(R48)")
                || dispCatalogName.Contains("S1132(R48)") || dispCatalogName.Contains("S1412") || dispCatalogName.Contains("S1432") || dispCatalogName.Contains("S1412L")
                || dispCatalogName.Contains("S1432L") || dispCatalogName.Contains("S1412(R48)") || dispCatalogName.Contains("S1432(R48)") || dispCatalogName.Contains("S1511")
                || dispCatalogName.Contains("S1531") || dispCatalogName.Contains("S1511L") || dispCatalogName.Contains("S1531L") || dispCatalogName.Contains("S1511LN") || dispCatalogName.Contains("S1531LN") || dispCatalogName.Contains("S2110")
                || dispCatalogName.Contains("S1531LTN") || dispCatalogName.Contains("S2111") || dispCatalogName.Contains("S2130") || dispCatalogName.Contains("S2111L") || dispCatalogName.Contains("S2131")
                || dispCatalogName.Contains("S2112") || dispCatalogName.Contains("S2131L") || dispCatalogName.Contains("S2112(R48)") || dispCatalogName.Contains("S2132")
                || dispCatalogName.Contains("S2211") || dispCatalogName.Contains("S2132(R48)") || dispCatalogName.Contains("S2211L") || dispCatalogName.Contains("S2231")
                || dispCatalogName.Contains("S2511") || dispCatalogName.Contains("S2231L") || dispCatalogName.Contains("S2511L") || dispCatalogName.Contains("S2531")
                || dispCatalogName.Contains("S2511LN") || dispCatalogName.Contains("S2531L") || dispCatalogName.Contains("S2512") || dispCatalogName.Contains("S2531LN") || dispCatalogName.Contains("S2512L")
                || dispCatalogName.Contains("S2531LTN") || dispCatalogName.Contains("S2512(R48)") || dispCatalogName.Contains("S2532") || dispCatalogName.Contains("S1510") || dispCatalogName.Contains("S2532L")
                || dispCatalogName.Contains("S2510") || dispCatalogName.Contains("S2532(R48)") || dispCatalogName.Contains("X6531") || dispCatalogName.Contains("S1110") || dispCatalogName.Contains("X6511") || dispCatalogName.Contains("S6110") || dispCatalogName.Contains("S6111")
                || dispCatalogName.Contains("S6130") || dispCatalogName.Contains("S6131") || dispCatalogName.Contains("S6530")
                || dispCatalogName.Contains("S4150") || dispCatalogName.Contains("S4550") || dispCatalogName.Contains("S4550L") || dispCatalogName.Contains("S4550LM")
                || FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(dispCatalogName) ||
                Fixed5MCameraCommon.isFixed5MCamera(dispCatalogName) ||
                MultiSensorCameraCommon.IsMultiSensorCamera(dispCatalogName) || CompactDomeCameraCommon.IsCompactDomeCamera(dispCatalogName) || Camera4kStdCommon.IsCamera4kStdCommon(dispCatalogName) || IrPtzCameraCommon.IsIrPtzCameraCommon(dispCatalogName))
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "isNonAdvancedVariableBitRate");
                isNonAvbr = true;
            }


            // The catalog lookup uses the SearchModelName, CompressionTechnology and SmartCoding
            // already on the view model at entry, not dispCatalogName or the smartCoding
            // parameter. The two zero arguments are passed as fixed values. Compression values
            // read from dic further down do not change which catalog entry is used here.
            CameraSettingManager.CamInfo camInfo = CameraSettingManager.Instance.GetCamInfo(
                viewModel.SearchModelName,
                viewModel.CompressionTechnology, 0, 0, viewModel.SmartCoding);

            // device data null
            if (camInfo == null)
            {
                // A missing catalog entry is logged at ERROR level but does not stop the method.
                APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Device data was invalid. model = " + viewModel.SearchModelName + ", Comp" + viewModel.CompressionTechnology);
                // In its place comes an object whose nested members are all freshly constructed
                // and whose lists are empty. The later Stream1 lookups therefore find no match and
                // fall back to defresolution.id, the default of a new resolution, instead of
                // dereferencing null.
                camInfo = new CameraSettingManager.CamInfo
                {
                    bitrate = new bitratelistitem(),
                    camconfig = new CameraSettingManager.ConfigInfo
                    {
                        camconf = new configration(),
                        category = new category()
                    },
                    isecording = false,
                    quality = new CameraSettingManager.QualityInfo
                    {
                        defquality = new quality(),
                        qualitylist = new List<quality>()
                    },
                    rate = new CameraSettingManager.RateInfo
                    {
                        defrate = new rate(),
                        ratelist = new List<rate>()
                    },
                    resolution = new CameraSettingManager.ResolutionInfo
                    {
                        defresolution = new resolution(),
                        resolutionlist = new List<resolution>()
                    }
                };
            }

            // multiple is filled by GetAdvancedCameraSetting through its out argument. Later it is
            // only used when it is non-null and a recorder parameter was also found, so a null
            // result just skips the recorder override of Stream1Resolution.
            resolutionlist multiple = null;

            // set device setting
            GetAdvancedCameraSetting(ref viewModel, out multiple, modelID, camInfo, isFishEye, isCropping, isFourStream, isPanTiltFlip, isMic, isQuoridor, isNonAvbr, false);

            #endregion
            #region set Device setting

            // Everything up to the end of this block reads the camera's own settings. A null or
            // empty dic skips all of it and leaves the values GetAdvancedCameraSetting wrote. Most
            // numeric fields use int.Parse, which throws on a non-numeric string, and nothing in
            // this method catches that exception.
            if (dic != null && dic.Count > 0)
            {
                // set setting param
                OutputSetData(dic);

                // The image ratio selects the height that GetHeight derives from each stream's
                // width. It starts at 4:3 and stays there when IMAGERATIO is missing or holds a
                // value other than the four listed, e.g. "5_4" keeps FourToThree.
                RatioType ratioType = RatioType.FourToThree;
                if (dic.ContainsKey("IMAGERATIO"))
                {
                    switch (dic["IMAGERATIO"])
                    {
                        case "4_3": ratioType = RatioType.FourToThree; break;
                        case "16_9": ratioType = RatioType.SixteenToNine; break;
                        case "1_1": ratioType = RatioType.OneToOne; break;
                        case "9_16": ratioType = RatioType.NineToSixteen; break;
                        default: break;
                    }
                }
                //Camera name
                if (dic.ContainsKey("CAMTITLE"))
                {
                    // The title is copied as-is. OSDNAME below is trimmed, CAMTITLE is not.
                    viewModel.CameraTitle = dic["CAMTITLE"];
                }

                //Camera name Disp
                if (dic.ContainsKey("OSDNAMEDISP"))
                {
                    // Only 0 and 1 are accepted. Any other number, e.g. 2, maps to 0. A
                    // non-numeric value throws from int.Parse before the switch is reached.
                    int osdNameDisp = int.Parse(dic["OSDNAMEDISP"]);
                    switch (osdNameDisp)
                    {
                        case 0:
                            viewModel.OsdNameDisp = 0;
                            break;
                        case 1:
                            viewModel.OsdNameDisp = 1;
                            break;
                        default:
                            viewModel.OsdNameDisp = 0;//デフォルト
                            break;
                    }
                }

                //Camera name Disp text
                if (dic.ContainsKey("OSDNAME"))
                {
                    // TrimEnd removes trailing whitespace only; leading spaces are kept.
                    viewModel.OsdName = dic["OSDNAME"].TrimEnd();
                }

                //Camera name position
                string osdNameDispPos = null;
                // The position is taken from CAMIDPOSI when that key exists with a non-empty value
                // and Fixed5MCameraCommon.CheckLessThanV110 returns false for this device's
                // version and offline state. Otherwise OSDPOSI is used if present. IsExistsDic
                // keeps OsdNameDispPos unchanged when neither key applies. An empty CAMIDPOSI
                // falls through to OSDPOSI instead of being used.
                bool IsExistsDic = false;
                if (dic.ContainsKey("CAMIDPOSI") && !string.IsNullOrEmpty(dic["CAMIDPOSI"])
                    && !Fixed5MCameraCommon.CheckLessThanV110(dispCatalogName, viewModel.DeviceInfo.VersionNo, viewModel.IsOffline))
                {
                    osdNameDispPos = dic["CAMIDPOSI"];
                    IsExistsDic = true;
                }
                else if (dic.ContainsKey("OSDPOSI"))
                {
                    osdNameDispPos = dic["OSDPOSI"];
                    IsExistsDic = true;
                }
                if (IsExistsDic)
                {
                    // Position codes map upper/bottom and left/right/center to indexes 0–5. For
                    // example "br" gives 3 and "uc" gives 4. An unknown code such as "mc" falls to
                    // 0, the same index as "ul".
                    switch (osdNameDispPos)
                    {
                        case "ul":
                            viewModel.OsdNameDispPos = 0;
                            break;
                        case "bl":
                            viewModel.OsdNameDispPos = 1;
                            break;
                        case "ur":
                            viewModel.OsdNameDispPos = 2;
                            break;
                        case "br":
                            viewModel.OsdNameDispPos = 3;
                            break;
                        case "uc":
                            viewModel.OsdNameDispPos = 4;
                            break;
                        case "bc":
                            viewModel.OsdNameDispPos = 5;
                            break;
                        default:
                            viewModel.OsdNameDispPos = 0;//デフォルト
                            break;
                    }
                }

                //Time Disp
                if (dic.ContainsKey("TIMEDISP"))
                {
                    // TIMEDISP maps "off", "12" and "24" to 0, 1 and 2. Any other string,
                    // including an empty one, gives 0.
                    switch (dic["TIMEDISP"])
                    {
                        case "off":
                            viewModel.TimeDisp = 0;
                            break;
                        case "12":
                            viewModel.TimeDisp = 1;
                            break;
                        case "24":
                            viewModel.TimeDisp = 2;
                            break;
                        default:
                            viewModel.TimeDisp = 0;//デフォルト
                            break;
                    }
                }
                //Image mode
                #region FisheyeCamera
                if (dic.ContainsKey("FISHEYE_IMAGEMODE") & isFishEye)
                {
                    // Each device-side image mode string maps to one FourStreamMode index from 1
                    // to 9. Several strings share an index, e.g. "ptz_4" and "QuadPTZ" both give
                    // 6, and any unknown string gives 1. FourStreamModeDefault is copied right
                    // after, so the later comparison of FourStreamMode with its default can tell
                    // whether the mode was changed since loading.
                    switch (dic["FISHEYE_IMAGEMODE"])
                    {
                        case "fisheye":
                        case "3m_fisheye":
                        case "1.3m_fisheye":
                            viewModel.FourStreamMode = 1;
                            break;
                        case "double_f_4":
                        case "1.3m_fisheye_QuadPTZ":
                        case "fisheye_QuadPTZ":
                            viewModel.FourStreamMode = 2;
                            break;
                        case "double_2_f":
                            viewModel.FourStreamMode = 3;
                            break;
                        case "double_1_f":
                            viewModel.FourStreamMode = 4;
                            break;
                        case "SinglePTZ":
                        case "ptz_1":
                            viewModel.FourStreamMode = 5;
                            break;
                        case "QuadPTZ":
                        case "ptz_4":
                            viewModel.FourStreamMode = 6;
                            break;
                        case "wpanorama":
                        case "1m_wpanorama":
                        case "wpanorama_QuadPTZ":
                        case "wpanorama_SinglePTZ":
                        case "wpanorama_1.3m_fisheye":
                        case "1m_wpanorama_1.3m_fisheye":
                            viewModel.FourStreamMode = 7;
                            break;
                        case "panorama":
                        case "1m_panorama":
                        case "panorama_QuadPTZ":
                        case "panorama_SinglePTZ":
                        case "panorama_1.3m_fisheye":
                        case "1m_panorama_1.3m_fisheye":
                            viewModel.FourStreamMode = 8;
                            break;
                        case "4stream":
                            viewModel.FourStreamMode = 9;
                            break;
                        default:
                            viewModel.FourStreamMode = 1;
                            break;
                    }
                    viewModel.FourStreamModeDefault = viewModel.FourStreamMode;
                }
                    #endregion
                    #region CroppingMode
                else if (dic.ContainsKey("IMAGESELECT") & isCropping)
                {
                    // This branch runs only when the fisheye branch did not, and only for
                    // cropping-capable cameras. The exact value "crop" selects index 9; any other
                    // value selects 1. The default copy is kept in step with the mode, as in the
                    // fisheye case.
                    string imageSelect = dic["IMAGESELECT"];
                    if (imageSelect == "crop")
                    {
                        viewModel.FourStreamMode = 9;
                    }
                    else
                    {
                        viewModel.FourStreamMode = 1;
                    }
                    viewModel.FourStreamModeDefault = viewModel.FourStreamMode;
                }
                #endregion
                    
                #region ImageQuality
                // The first branch handles settings that carry STREAMENCMODE or lack STREAMMODE;
                // the else branch handles dictionaries with STREAMMODE but no STREAMENCMODE. For
                // example, a dic with "STREAMMODE" = "1" and no STREAMENCMODE takes the else
                // branch, where each stream's H.264 or MPEG block also requires a matching
                // STREAMMODE value.
                if (dic.ContainsKey("STREAMENCMODE") || !dic.ContainsKey("STREAMMODE"))
                {
                    #region Compression Technology Setting

                    //230-230s(1台カメラと通信可能)
                    if (viewModel.ParentDeviceInfo.EquipmentType != EquipmentSettingType.StorageArchiever)
                    {
                        // Compression is left alone when the parent device is a StorageArchiever.
                        // Otherwise an H264 CompressType on the device wins over the dictionary.
                        // STREAMENCMODE maps 1 to H265, 2 to JPEG and anything else to MJPEG, and
                        // STREAMMODE maps 1 to H265, 0 to MPEG4 and anything else to MJPEG. When
                        // neither key exists, the value from entry is kept.
                        if (viewModel.DeviceInfo.CompressType == (byte)CompressType.H264)
                        {
                            viewModel.CompressionTechnology = (byte)CompressType.H264;
                        }
                        else if (dic.ContainsKey("STREAMENCMODE"))
                        {
                            int work = int.Parse(dic["STREAMENCMODE"]);
                            if (work == 1)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.H265;
                            }
                            else if (work == 2)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.JPEG;
                            }
                            else
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.MJPEG;
                            }
                        }
                        else if (dic.ContainsKey("STREAMMODE"))
                        {
                            int work = int.Parse(dic["STREAMMODE"]);
                            if (work == 1)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.H265;
                            }
                            else if (work == 0)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.MPEG4;
                            }
                            else
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.MJPEG;
                            }
                        }
                    }
                    #endregion
                    #region Stream1
                    // A stream's H.264 block is tried before its MPEG block, so when both flags
                    // are 1 only the H.264 keys are read. A flag of "0" or a missing flag skips
                    // that block, leaving the stream's fields as GetAdvancedCameraSetting set
                    // them.
                    if (dic.ContainsKey("H264") && int.Parse(dic["H264"]) == 1)
                    {
                        if (dic.ContainsKey("H264SIZE"))
                        {
                            // Height is derived from width and the image ratio instead of being
                            // read. With IMAGE_ROTATION at 90 or 270, the pair is swapped before
                            // lookup, so width W and derived height H are looked up as (H, W).
                            // Stream1 is matched against camInfo's resolution list; when no entry
                            // has that exact width and height, the catalog's default resolution id
                            // is used.
                            int width = int.Parse(dic["H264SIZE"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream1
                            viewModel.Stream1Resolution = camInfo.resolution.resolutionlist.Where(
                                    data => (data.width == width && data.height == height)
                                ).Select(data => data.id).DefaultIfEmpty(camInfo.resolution.defresolution.id).First();
                            // The Default copies record what was loaded. Later,
                            // GetResolutionTableImagePattern is told whether Stream1Resolution and
                            // FourStreamMode still equal these defaults, so assigning the current
                            // value here must happen before any recorder override.
                            viewModel.Stream1ResolutionDefault
                                = viewModel.Stream1Resolution;
                        }

                        // The AVBR bandwidth, AVBR control period, client bandwidth and
                        // frame-priority keys are each optional and parsed independently. A
                        // missing key leaves that field unchanged, and a present but non-numeric
                        // value throws.
                        if (dic.ContainsKey("H264AVBRBWC"))
                        {
                            viewModel.Stream1MaxBitRate = int.Parse(dic["H264AVBRBWC"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC"))
                        {
                            viewModel.Stream1ControlPeriod = int.Parse(dic["H264AVBRCYC"]);
                        }
                        if (dic.ContainsKey("H264BWC"))
                        {
                            viewModel.Stream1ClientMaxBitRate = int.Parse(dic["H264BWC"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY"))
                        {
                            viewModel.StreamingMode1 = int.Parse(dic["H264FPRIORITY"]);
                        }
                    }

                    else if (dic.ContainsKey("MPEG") && int.Parse(dic["MPEG"]) == 1)
                    {
                        // The MPEG block reads the same four settings under MPEG-prefixed keys,
                        // except frame priority, which comes from the unprefixed FPRIORITY key for
                        // Stream1 and from FPRIORITY_n for the later streams.
                        if (dic.ContainsKey("MPEGSIZE"))
                        {
                            int width = int.Parse(dic["MPEGSIZE"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream1
                            viewModel.Stream1Resolution = camInfo.resolution.resolutionlist.Where(
                                    data => (data.width == width && data.height == height)
                                ).Select(data => data.id).DefaultIfEmpty(camInfo.resolution.defresolution.id).First();
                            viewModel.Stream1ResolutionDefault = viewModel.Stream1Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC"))
                        {
                            viewModel.Stream1MaxBitRate = int.Parse(dic["MPEGAVBRBWC"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC"))
                        {
                            viewModel.Stream1ControlPeriod = int.Parse(dic["MPEGAVBRCYC"]);
                        }
                        if (dic.ContainsKey("MPEGBWC"))
                        {
                            viewModel.Stream1ClientMaxBitRate = int.Parse(dic["MPEGBWC"]);
                        }
                        if (dic.ContainsKey("FPRIORITY"))
                        {
                            viewModel.StreamingMode1 = int.Parse(dic["FPRIORITY"]);
                        }
                    }
                    #endregion
                    
                    #region Stream2
                    if (dic.ContainsKey("H264_2") && int.Parse(dic["H264_2"]) == 1)
                    {
                        if (dic.ContainsKey("H264SIZE_2"))
                        {
                            // Streams 2–4 use the same width, derived height and rotation swap as
                            // Stream1.
                            int width = int.Parse(dic["H264SIZE_2"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream2
                            viewModel.Stream2Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream2ResolutionDefault
                                = viewModel.Stream2Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC_2"))
                        {
                            viewModel.Stream2MaxBitRate = int.Parse(dic["H264AVBRBWC_2"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC_2"))
                        {
                            viewModel.Stream2ControlPeriod = int.Parse(dic["H264AVBRCYC_2"]);
                        }
                        if (dic.ContainsKey("H264BWC_2"))
                        {
                            viewModel.Stream2ClientMaxBitRate = int.Parse(dic["H264BWC_2"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY_2"))
                        {
                            viewModel.StreamingMode2 = int.Parse(dic["H264FPRIORITY_2"]);
                        }
                    }

                    else if (dic.ContainsKey("MPEG_2") && int.Parse(dic["MPEG_2"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE_2"))
                        {
                            // The MPEG variant for Stream2 follows the same steps with MPEGSIZE_2
                            // and the MPEG-prefixed rate keys.
                            int width = int.Parse(dic["MPEGSIZE_2"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream2
                            viewModel.Stream2Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream2ResolutionDefault
                                = viewModel.Stream2Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC_2"))
                        {
                            viewModel.Stream2MaxBitRate = int.Parse(dic["MPEGAVBRBWC_2"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC_2"))
                        {
                            viewModel.Stream2ControlPeriod = int.Parse(dic["MPEGAVBRCYC_2"]);
                        }
                        if (dic.ContainsKey("MPEGBWC_2"))
                        {
                            viewModel.Stream2ClientMaxBitRate = int.Parse(dic["MPEGBWC_2"]);
                        }
                        if (dic.ContainsKey("FPRIORITY_2"))
                        {
                            viewModel.StreamingMode2 = int.Parse(dic["FPRIORITY_2"]);
                        }
                    }
                    #endregion

                    //Stream3
                    #region Stream3
                    if (dic.ContainsKey("H264_3") && int.Parse(dic["H264_3"]) == 1)
                    {
                        // Stream3 values are read whenever the H264_3 flag is 1, whether or not
                        // isFourStream is set. Only the building of its resolution item list after
                        // the dic section depends on isFourStream.
                        if (dic.ContainsKey("H264SIZE_3"))
                        {
                            int width = int.Parse(dic["H264SIZE_3"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream3
                            viewModel.Stream3Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream3ResolutionDefault
                                = viewModel.Stream3Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC_3"))
                        {
                            viewModel.Stream3MaxBitRate = int.Parse(dic["H264AVBRBWC_3"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC_3"))
                        {
                            viewModel.Stream3ControlPeriod = int.Parse(dic["H264AVBRCYC_3"]);
                        }
                        if (dic.ContainsKey("H264BWC_3"))
                        {
                            viewModel.Stream3ClientMaxBitRate = int.Parse(dic["H264BWC_3"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY_3"))
                        {
                            viewModel.StreamingMode3 = int.Parse(dic["H264FPRIORITY_3"]);
                        }
                    }

                    else if (dic.ContainsKey("MPEG_3") && int.Parse(dic["MPEG_3"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE_3"))
                        {
                            // The MPEG variant of Stream3 mirrors its H.264 counterpart with
                            // MPEG-prefixed keys.
                            int width = int.Parse(dic["MPEGSIZE_3"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream3
                            viewModel.Stream3Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream3ResolutionDefault
                                = viewModel.Stream3Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC_3"))
                        {
                            viewModel.Stream3MaxBitRate = int.Parse(dic["MPEGAVBRBWC_3"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC_3"))
                        {
                            viewModel.Stream3ControlPeriod = int.Parse(dic["MPEGAVBRCYC_3"]);
                        }
                        if (dic.ContainsKey("MPEGBWC_3"))
                        {
                            viewModel.Stream3ClientMaxBitRate = int.Parse(dic["MPEGBWC_3"]);
                        }
                        if (dic.ContainsKey("FPRIORITY_3"))
                        {
                            viewModel.StreamingMode3 = int.Parse(dic["FPRIORITY_3"]);
                        }
                    }
                    #endregion

                    //Stream4
                    #region Stream4
                    if (dic.ContainsKey("H264_4") && int.Parse(dic["H264_4"]) == 1)
                    {
                        // Stream4 follows the same pattern as Stream3, again with no isFourStream
                        // check at this stage.
                        if (dic.ContainsKey("H264SIZE_4"))
                        {
                            int width = int.Parse(dic["H264SIZE_4"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream4
                            viewModel.Stream4Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream4ResolutionDefault
                                = viewModel.Stream4Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC_4"))
                        {
                            viewModel.Stream4MaxBitRate = int.Parse(dic["H264AVBRBWC_4"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC_4"))
                        {
                            viewModel.Stream4ControlPeriod = int.Parse(dic["H264AVBRCYC_4"]);
                        }
                        if (dic.ContainsKey("H264BWC_4"))
                        {
                            viewModel.Stream4ClientMaxBitRate = int.Parse(dic["H264BWC_4"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY_4"))
                        {
                            viewModel.StreamingMode4 = int.Parse(dic["H264FPRIORITY_4"]);
                        }
                    }

                    else if (dic.ContainsKey("MPEG_4") && int.Parse(dic["MPEG_4"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE_4"))
                        {
                            // The MPEG variant of Stream4 mirrors its H.264 counterpart with
                            // MPEG-prefixed keys.
                            int width = int.Parse(dic["MPEGSIZE_4"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream4
                            viewModel.Stream4Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream4ResolutionDefault
                                = viewModel.Stream4Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC_4"))
                        {
                            viewModel.Stream4MaxBitRate = int.Parse(dic["MPEGAVBRBWC_4"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC_4"))
                        {
                            viewModel.Stream4ControlPeriod = int.Parse(dic["MPEGAVBRCYC_4"]);
                        }
                        if (dic.ContainsKey("MPEGBWC_4"))
                        {
                            viewModel.Stream4ClientMaxBitRate = int.Parse(dic["MPEGBWC_4"]);
                        }
                        if (dic.ContainsKey("FPRIORITY_4"))
                        {
                            viewModel.StreamingMode4 = int.Parse(dic["FPRIORITY_4"]);
                        }
                    }
                    #endregion

                }
                #region old model support
                else
                {
                    #region Compression Technology Setting

                    //230-230s(1台カメラと通信可能)
                    if (viewModel.ParentDeviceInfo.EquipmentType != EquipmentSettingType.StorageArchiever)
                    {
                        // This compression mapping repeats the one in the first branch. Here
                        // STREAMENCMODE is absent by construction, so the STREAMMODE mapping is
                        // the one that applies: 1 gives H265, 0 gives MPEG4, anything else gives
                        // MJPEG.
                        if (viewModel.DeviceInfo.CompressType == (byte)CompressType.H264)
                        {
                            viewModel.CompressionTechnology = (byte)CompressType.H264;
                        }
                        else if (dic.ContainsKey("STREAMENCMODE"))
                        {
                            int work = int.Parse(dic["STREAMENCMODE"]);
                            if (work == 1)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.H265;
                            }
                            else if (work == 2)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.JPEG;
                            }
                            else
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.MJPEG;
                            }
                        }
                        else if (dic.ContainsKey("STREAMMODE"))
                        {
                            int work = int.Parse(dic["STREAMMODE"]);
                            if (work == 1)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.H265;
                            }
                            else if (work == 0)
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.MPEG4;
                            }
                            else
                            {
                                viewModel.CompressionTechnology = (byte)CompressType.MJPEG;
                            }
                        }
                    }
                    #endregion
                    
                    // For these dictionaries, H.264 stream data is read only with STREAMMODE 1 and
                    // MPEG stream data only with STREAMMODE 0. For example, STREAMMODE "2" with
                    // H264 "1" reads nothing for Stream1, so the stream keeps its earlier values.
                    if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 1 && dic.ContainsKey("H264") && int.Parse(dic["H264"]) == 1)
                    {
                        if (dic.ContainsKey("H264SIZE"))
                        {
                            // Same Stream1 resolution resolution as the first branch: derived
                            // height, rotation swap, camInfo list match, then catalog default.
                            int width = int.Parse(dic["H264SIZE"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream1
                            viewModel.Stream1Resolution = camInfo.resolution.resolutionlist.Where(
                                    data => (data.width == width && data.height == height)
                                ).Select(data => data.id).DefaultIfEmpty(camInfo.resolution.defresolution.id).First();
                            viewModel.Stream1ResolutionDefault = viewModel.Stream1Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC"))
                        {
                            viewModel.Stream1MaxBitRate = int.Parse(dic["H264AVBRBWC"]);
                        }

                        if (dic.ContainsKey("H264AVBRCYC"))
                        {
                            viewModel.Stream1ControlPeriod = int.Parse(dic["H264AVBRCYC"]);
                        }
                        if (dic.ContainsKey("H264BWC"))
                        {
                            viewModel.Stream1ClientMaxBitRate = int.Parse(dic["H264BWC"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY"))
                        {
                            viewModel.StreamingMode1 = int.Parse(dic["H264FPRIORITY"]);
                        }
                    }

                    else if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 0 && dic.ContainsKey("MPEG") && int.Parse(dic["MPEG"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE"))
                        {
                            // The MPEG Stream1 path here uses MPEGSIZE and the unprefixed
                            // FPRIORITY key, like the first branch.
                            int width = int.Parse(dic["MPEGSIZE"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream1
                            viewModel.Stream1Resolution = camInfo.resolution.resolutionlist.Where(
                                    data => (data.width == width && data.height == height)
                                ).Select(data => data.id).DefaultIfEmpty(camInfo.resolution.defresolution.id).First();
                            viewModel.Stream1ResolutionDefault = viewModel.Stream1Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC"))
                        {
                            viewModel.Stream1MaxBitRate = int.Parse(dic["MPEGAVBRBWC"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC"))
                        {
                            viewModel.Stream1ControlPeriod = int.Parse(dic["MPEGAVBRCYC"]);
                        }
                        if (dic.ContainsKey("MPEGBWC"))
                        {
                            viewModel.Stream1ClientMaxBitRate = int.Parse(dic["MPEGBWC"]);
                        }
                        if (dic.ContainsKey("FPRIORITY"))
                        {
                            viewModel.StreamingMode1 = int.Parse(dic["FPRIORITY"]);
                        }
                    }
                    #region Stream2
                    if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 1 && dic.ContainsKey("H264_2") && int.Parse(dic["H264_2"]) == 1)
                    {
                        if (dic.ContainsKey("H264SIZE_2"))
                        {
                            // Old-format Stream2 repeats the first branch's Stream2 handling
                            // behind the extra STREAMMODE test.
                            int width = int.Parse(dic["H264SIZE_2"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream2
                            viewModel.Stream2Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream2ResolutionDefault
                                = viewModel.Stream2Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC_2"))
                        {
                            viewModel.Stream2MaxBitRate = int.Parse(dic["H264AVBRBWC_2"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC_2"))
                        {
                            viewModel.Stream2ControlPeriod = int.Parse(dic["H264AVBRCYC_2"]);
                        }
                        if (dic.ContainsKey("H264BWC_2"))
                        {
                            viewModel.Stream2ClientMaxBitRate = int.Parse(dic["H264BWC_2"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY_2"))
                        {
                            viewModel.StreamingMode2 = int.Parse(dic["H264FPRIORITY_2"]);
                        }
                    }

                    else if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 0 && dic.ContainsKey("MPEG_2") && int.Parse(dic["MPEG_2"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE_2"))
                        {
                            int width = int.Parse(dic["MPEGSIZE_2"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream2
                            viewModel.Stream2Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream2ResolutionDefault
                                = viewModel.Stream2Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC_2"))
                        {
                            viewModel.Stream2MaxBitRate = int.Parse(dic["MPEGAVBRBWC_2"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC_2"))
                        {
                            viewModel.Stream2ControlPeriod = int.Parse(dic["MPEGAVBRCYC_2"]);
                        }
                        if (dic.ContainsKey("MPEGBWC_2"))
                        {
                            viewModel.Stream2ClientMaxBitRate = int.Parse(dic["MPEGBWC_2"]);
                        }
                        if (dic.ContainsKey("FPRIORITY_2"))
                        {
                            viewModel.StreamingMode2 = int.Parse(dic["FPRIORITY_2"]);
                        }
                    }
                    #endregion
                    #region Stream3
                    if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 1 && dic.ContainsKey("H264_3") && int.Parse(dic["H264_3"]) == 1)
                    {
                        if (dic.ContainsKey("H264SIZE_3"))
                        {
                            // Old-format Stream3 repeats the first branch's Stream3 handling
                            // behind the extra STREAMMODE test.
                            int width = int.Parse(dic["H264SIZE_3"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream3
                            viewModel.Stream3Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream3ResolutionDefault
                                = viewModel.Stream3Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC_3"))
                        {
                            viewModel.Stream3MaxBitRate = int.Parse(dic["H264AVBRBWC_3"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC_3"))
                        {
                            viewModel.Stream3ControlPeriod = int.Parse(dic["H264AVBRCYC_3"]);
                        }
                        if (dic.ContainsKey("H264BWC_3"))
                        {
                            viewModel.Stream3ClientMaxBitRate = int.Parse(dic["H264BWC_3"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY_3"))
                        {
                            viewModel.StreamingMode3 = int.Parse(dic["H264FPRIORITY_3"]);
                        }
                    }

                    else if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 0 && dic.ContainsKey("MPEG_3") && int.Parse(dic["MPEG_3"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE_3"))
                        {
                            int width = int.Parse(dic["MPEGSIZE_3"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream3
                            viewModel.Stream3Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream3ResolutionDefault
                                = viewModel.Stream3Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC_3"))
                        {
                            viewModel.Stream3MaxBitRate = int.Parse(dic["MPEGAVBRBWC_3"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC_3"))
                        {
                            viewModel.Stream3ControlPeriod = int.Parse(dic["MPEGAVBRCYC_3"]);
                        }
                        if (dic.ContainsKey("MPEGBWC_3"))
                        {
                            viewModel.Stream3ClientMaxBitRate = int.Parse(dic["MPEGBWC_3"]);
                        }
                        if (dic.ContainsKey("FPRIORITY_3"))
                        {
                            viewModel.StreamingMode3 = int.Parse(dic["FPRIORITY_3"]);
                        }
                    }
                    #endregion
                    #region Stream4
                    if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 1 && dic.ContainsKey("H264_4") && int.Parse(dic["H264_4"]) == 1)
                    {
                        if (dic.ContainsKey("H264SIZE_4"))
                        {
                            // Old-format Stream4 repeats the first branch's Stream4 handling
                            // behind the extra STREAMMODE test.
                            int width = int.Parse(dic["H264SIZE_4"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream4
                            viewModel.Stream4Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream4ResolutionDefault
                                = viewModel.Stream4Resolution;
                        }

                        if (dic.ContainsKey("H264AVBRBWC_4"))
                        {
                            viewModel.Stream4MaxBitRate = int.Parse(dic["H264AVBRBWC_4"]);
                        }
                        if (dic.ContainsKey("H264AVBRCYC_4"))
                        {
                            viewModel.Stream4ControlPeriod = int.Parse(dic["H264AVBRCYC_4"]);
                        }
                        if (dic.ContainsKey("H264BWC_4"))
                        {
                            viewModel.Stream4ClientMaxBitRate = int.Parse(dic["H264BWC_4"]);
                        }
                        if (dic.ContainsKey("H264FPRIORITY_4"))
                        {
                            viewModel.StreamingMode4 = int.Parse(dic["H264FPRIORITY_4"]);
                        }
                    }

                    else if (dic.ContainsKey("STREAMMODE") && int.Parse(dic["STREAMMODE"]) == 0 && dic.ContainsKey("MPEG_4") && int.Parse(dic["MPEG_4"]) == 1)
                    {
                        if (dic.ContainsKey("MPEGSIZE_4"))
                        {
                            int width = int.Parse(dic["MPEGSIZE_4"]);
                            int height = GetHeight(width, ratioType);
                            // Cameraの場合
                            if (dic.ContainsKey("IMAGE_ROTATION"))
                            {
                                //  90/270回転の場合
                                if (int.Parse(dic["IMAGE_ROTATION"]) == 90
                                    || int.Parse(dic["IMAGE_ROTATION"]) == 270)
                                {
                                    int work = width;
                                    width = height;
                                    height = work;
                                }
                            }
                            //Stream4
                            viewModel.Stream4Resolution = CameraSettingManager.Instance.GetRecParamByWidthAndHeight(width, height);
                            viewModel.Stream4ResolutionDefault
                                = viewModel.Stream4Resolution;
                        }

                        if (dic.ContainsKey("MPEGAVBRBWC_4"))
                        {
                            viewModel.Stream4MaxBitRate = int.Parse(dic["MPEGAVBRBWC_4"]);
                        }

                        if (dic.ContainsKey("MPEGAVBRCYC_4"))
                        {
                            viewModel.Stream4ControlPeriod = int.Parse(dic["MPEGAVBRCYC_4"]);
                        }
                        if (dic.ContainsKey("MPEGBWC_4"))
                        {
                            viewModel.Stream4ClientMaxBitRate = int.Parse(dic["MPEGBWC_4"]);
                        }
                        if (dic.ContainsKey("FPRIORITY_4"))
                        {
                            viewModel.StreamingMode4 = int.Parse(dic["FPRIORITY_4"]);
                        }
                    }
                    #endregion
                }
                #endregion
                #endregion

                #region etc Setting

                // rereshing interval
                if (dic.ContainsKey("H264RINT"))
                {
                    // The interval is parsed with the invariant culture, so "0.5" reads the same
                    // on any system locale. It is compared exactly against 0.2, 0.5, 1, 2 and 3,
                    // which map to indexes 0–4. For example "2" gives 3. A value such as "0.25"
                    // matches nothing and leaves RefreshInterval unchanged. A non-numeric value
                    // throws.
                    double refreshInterval = double.Parse(dic["H264RINT"], NumberStyles.Any, CultureInfo.InvariantCulture);
                    // it shows 200ms/500ms/1s/2s/3s
                    // 200ms
                    if (refreshInterval == 0.2)
                    {
                        viewModel.RefreshInterval = 0;
                    }
                    // 500ms
                    else if (refreshInterval == 0.5)
                    {
                        viewModel.RefreshInterval = 1;
                    }
                    // 1s
                    else if (refreshInterval == 1)
                    {
                        viewModel.RefreshInterval = 2;
                    }
                    // 2s
                    else if (refreshInterval == 2)
                    {
                        viewModel.RefreshInterval = 3;
                    }
                    // 3s
                    else if (refreshInterval == 3)
                    {
                        viewModel.RefreshInterval = 4;
                    }
                }

                //installation
                if (dic.ContainsKey("UPSIDEDOWN"))
                {
                    // When UPSIDEDOWN is present its number is used directly. When it is missing,
                    // only isX cameras lose their installation item list; other cameras keep
                    // whatever GetAdvancedCameraSetting set.
                    viewModel.InstallationMethod = int.Parse(dic["UPSIDEDOWN"]);
                }
                // CameraのみNothingにする
                else if (isX)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "UPSIDEDOWN nothing");
                    viewModel.InstallationMethodItem = null;
                }

                //ImageRotation
                if (isQuoridor && dic.ContainsKey("IMAGE_ROTATION"))
                {
                    // Rotation is applied only for isQuoridor cameras. The item list depends on
                    // the Stream1 resolution chosen above, and sel is passed by ref so
                    // CreateImageRotationItems can replace the stored value. For that reason
                    // ImageRotation is assigned from sel after the call, not from the parsed
                    // number.
                    int sel = int.Parse(dic["IMAGE_ROTATION"]);
                    viewModel.ImageRotationItem = CreateImageRotationItems(viewModel.Stream1Resolution, ref sel);
                    viewModel.ImageRotation = sel;
                }

                //PanTiltFlip
                if (dic.ContainsKey("PTZENDLESS"))
                {
                    // The PanTiltFlip item list is rebuilt whenever PTZENDLESS is present,
                    // regardless of isPanTiltFlip.
                    viewModel.PanTiltFlip = int.Parse(dic["PTZENDLESS"]);
                    viewModel.PanTiltFlipItem = CreatePanTiltFlipItems();
                }

                //SuperDynamic(Standard, High Mode)
                if (dic.ContainsKey("MEGASD"))
                {
                    // MEGASD and WDR write the same property, and WDR is read second, so when a
                    // dictionary holds both keys the WDR value is kept.
                    viewModel.SuperDynamic_WideDynamic = int.Parse(dic["MEGASD"]);
                }

                //WideDynamic(X)
                if (dic.ContainsKey("WDR"))
                {
                    viewModel.SuperDynamic_WideDynamic = int.Parse(dic["WDR"]);
                }

                //DarkCorrection
                if (dic.ContainsKey("DARKCOMP"))
                {
                    viewModel.DarkCorrection = int.Parse(dic["DARKCOMP"]);
                }
                // SF438 SF448 SC462 SC465 SC466 SW465 XF455 XC455 SF941 XF951
                if (dispCatalogName.Contains("S1110") || dispCatalogName.Contains("S1111") || dispCatalogName.Contains("S1112") ||
                    dispCatalogName.Contains("S1130") || dispCatalogName.Contains("S1131") || dispCatalogName.Contains("S1132") || dispCatalogName.Contains("S1432") ||
                    dispCatalogName.Contains("S1510") || dispCatalogName.Contains("S1511") || dispCatalogName.Contains("S1531") ||
                    dispCatalogName.Contains("S2110") || dispCatalogName.Contains("S2111") || dispCatalogName.Contains("S2130") || dispCatalogName.Contains("S2131") || dispCatalogName.Contains("S2132") ||
                    dispCatalogName.Contains("S2211") || dispCatalogName.Contains("S2231") ||
                    dispCatalogName.Contains("S2511") || dispCatalogName.Contains("S2531") || dispCatalogName.Contains("S2532") ||
                    dispCatalogName.Contains("X6511") || dispCatalogName.Contains("X6531") ||
                    Fixed5MCameraCommon.isFixed5MCamera(dispCatalogName) ||
                    MultiSensorCameraCommon.IsMultiSensorCamera(dispCatalogName) ||
                    CompactDomeCameraCommon.IsCompactDomeCamera(dispCatalogName) ||
                    Camera4kStdCommon.IsCamera4kStdCommon(dispCatalogName)
                    || IrPtzCameraCommon.IsIrPtzCameraCommon(dispCatalogName))
                {
                    // For the listed cameras and families, the dark-correction item list is
                    // cleared even if DARKCOMP was just read. This is decided by name alone, not
                    // by the dictionary, and the list differs from isQuoridor, e.g. it includes
                    // the multi-sensor family.
                    viewModel.DarkCorrectionItem = null;
                }


                //HighBrightnessModeVisibility
                if (dic.ContainsKey("LED"))
                {
                    viewModel.LumpDisp = int.Parse(dic["LED"]);
                }

                //BackLightCorrection
                if (dic.ContainsKey("BLC"))
                {
                    // Backlight and highlight correction share one index. BLC is taken as-is
                    // unless it is 0 while HLC is 1, which gives 2. For example BLC "0" and HLC
                    // "1" give 2, while BLC "1" and HLC "1" give 1. HLC is ignored when BLC is
                    // missing.
                    int work = int.Parse(dic["BLC"]);
                    if (work == 0 && dic.ContainsKey("HLC") && int.Parse(dic["HLC"]) == 1)
                    {
                        work = 2;
                    }
                    viewModel.BackLightCorrection = work;
                }

                //Exposure
                //AglType : AmountOfLightControl(S1110/MC501)
                if (dic.ContainsKey("ALCELC"))
                {
                    // The three known light-control strings map to 0–2. Any other string gives 99,
                    // which the code marks as unselected rather than falling back to a real index.
                    switch (dic["ALCELC"])
                    {
                        case "shutter":
                            viewModel.AmountOfLightControl = 0;
                            break;
                        case "flickeress":
                            viewModel.AmountOfLightControl = 1;
                            break;
                        case "flickeress_60":
                            viewModel.AmountOfLightControl = 2;
                            break;
                        default:
                            viewModel.AmountOfLightControl = 99; //Unselected
                            break;
                    }
                }
                //AutoSlowShutter
                if (dic.ContainsKey("SENSITIVITY"))
                {
                    // Two spellings lead to each slow-shutter index: an "off" or fraction form and
                    // a multiple-of-1/30 form. For example "1_7.5" and "4_30" both give 2. Strings
                    // outside the table give 99.
                    switch (dic["SENSITIVITY"])
                    {
                        case "off"://off
                        case "1_30":
                            viewModel.AutoSlowShutter = 0;
                            break;
                        case "1_15":
                        case "2_30":
                            viewModel.AutoSlowShutter = 1;
                            break;
                        case "1_7.5":
                        case "4_30":
                            viewModel.AutoSlowShutter = 2;
                            break;
                        case "1_5":
                        case "6_30":
                            viewModel.AutoSlowShutter = 3;
                            break;
                        case "1_3":
                        case "10_30":
                            viewModel.AutoSlowShutter = 4;
                            break;
                        case "0.5333":
                        case "16_30":
                            viewModel.AutoSlowShutter = 5;
                            break;

                        default:
                            viewModel.AutoSlowShutter = 99; //Unselected
                            break;
                    }
                }
                //SwitchingBlackAndWhite
                if (dic.ContainsKey("BW"))
                {

                    // "auto" and "auto1" share index 1. "on" is index 4, after the three auto
                    // levels, and unknown strings give 99.
                    switch (dic["BW"])
                    {
                        case "off"://off
                            viewModel.SwitchingBlackAndWhite = 0;
                            break;
                        case "auto"://Autoの値(ごく古いカメラ対応)
                        case "auto1":
                            viewModel.SwitchingBlackAndWhite = 1;
                            break;
                        case "auto2":
                            viewModel.SwitchingBlackAndWhite = 2;
                            break;
                        case "auto3":
                            viewModel.SwitchingBlackAndWhite = 3;
                            break;
                        case "on":
                            viewModel.SwitchingBlackAndWhite = 4;
                            break;
                        default:
                            viewModel.SwitchingBlackAndWhite = 99; //Unselected
                            break;
                    }
                }

                //VmdAlarm
                if (dic.ContainsKey("VMDSTATUS1"))
                {
                    // Unlike the earlier mappings, an unknown VMDSTATUS1 string leaves VmdAlarm
                    // unchanged instead of choosing a default index.
                    switch (dic["VMDSTATUS1"])
                    {
                        case "disable":
                            viewModel.VmdAlarm = 0;
                            break;
                        case "enable":
                            viewModel.VmdAlarm = 1;
                            break;
                        default: break;
                    }
                }

                // should check point data
                int ulx = -1;
                // Each corner starts at -1 and is replaced only when its key exists and parses.
                // The area counts as unset only when all four values are exactly 0. A missing or
                // non-numeric corner stays -1 and makes IsVMDArea true. For example, (0,0,0,-1) is
                // treated as a configured area.
                int uly = -1;
                int brx = -1;
                int bry = -1;
                int checkValue;
                if (dic.ContainsKey("VMDULX1") && int.TryParse(dic["VMDULX1"], out checkValue))
                {
                    ulx = checkValue;
                }
                if (dic.ContainsKey("VMDULY1") && int.TryParse(dic["VMDULY1"], out checkValue))
                {
                    uly = checkValue;
                }
                if (dic.ContainsKey("VMDBRX1") && int.TryParse(dic["VMDBRX1"], out checkValue))
                {
                    brx = checkValue;
                }
                if (dic.ContainsKey("VMDBRY1") && int.TryParse(dic["VMDBRY1"], out checkValue))
                {
                    bry = checkValue;
                }

                // 値からVMDが設定されているかを判断する
                // UX LX RB RYが全て0の場合未設置扱い
                if (ulx == 0 && uly == 0 && brx == 0 && bry == 0)
                {
                    viewModel.IsVMDArea = false;
                }
                else
                {
                    viewModel.IsVMDArea = true;
                }

                //OrgAddr
                for (int i = 0; i < 8; i++)
                {
                    // Keys ORGADD1 to ORGADD8 are read in order, and a missing key adds an empty
                    // string. Exactly eight entries are appended per call with dic present, so
                    // index i of the appended block always matches ORGADD(i+1). Add appends, so
                    // these entries follow whatever OrgAddrs already held.
                    string key = "ORGADD" + (i + 1);
                    string val = string.Empty;
                    if (dic.ContainsKey(key))
                    {
                        val = dic[key];
                    }
                    viewModel.OrgAddrs.Add(val);
                }

                //VmdSensitivity
                if (dic.ContainsKey("VMDSENSE"))
                {
                    int vmdSensitivity;
                    // A numeric VMDSENSE is used directly. Otherwise the named levels map from
                    // "high3" at 1 down to "low" at 6, and an unknown name leaves VmdSensitivity
                    // unchanged.
                    if (int.TryParse(dic["VMDSENSE"], out vmdSensitivity))
                    {
                        viewModel.VmdSensitivity = vmdSensitivity;
                    }
                    else
                    {
                        switch (dic["VMDSENSE"])
                        {
                            case "high3":
                                viewModel.VmdSensitivity = 1;
                                break;
                            case "high2":
                                viewModel.VmdSensitivity = 2;
                                break;
                            case "high1":
                                viewModel.VmdSensitivity = 3;
                                break;
                            case "high":
                                viewModel.VmdSensitivity = 4;
                                break;
                            case "mid":
                                viewModel.VmdSensitivity = 5;
                                break;
                            case "low":
                                viewModel.VmdSensitivity = 6;
                                break;
                            default: break;
                        }
                    }
                }

                if (dic.ContainsKey("MIC_SENS"))
                {
                    // MIC_SENS is parsed whenever present, independent of isMic.
                    viewModel.MicSensitivity = int.Parse(dic["MIC_SENS"]);
                }

                if (dic.ContainsKey("SMARTCODING"))
                {
                    //値がAutoVBRならば1、それ以外なら0
                    if (int.Parse(dic["SMARTCODING"]) == 4)
                    {
                        viewModel.SmartCoding = 1;
                    }
                    else
                    {
                        viewModel.SmartCoding = 0;
                    }
                }
                #endregion
            }

            #endregion

            // The state after the dictionary mapping is logged before the recorder-specific
            // overrides.
            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "★★★Camera setdata★★★");
            viewModel.OutputProperties();
            #region set bin data

            // Devices flagged isMic skip both the recorder Stream1 override and the Stream2–4 item
            // list rebuilding.
            if (!isMic)
            {
                // modelID 20000 skips only the recorder parameter lookup; the resolution lists
                // after it are still rebuilt.
                if (modelID != 20000)
                {
                    //Recorder
                    recparameter recData = CameraSettingManager.Instance.GetRecParamRecId(modelID, recResolution, recVersion);
                    // Both the recorder parameters and the resolution table from
                    // GetAdvancedCameraSetting are needed. The recorder's resolutionid is kept if
                    // multiple lists it; otherwise multiple.defaultid is used. This replaces any
                    // Stream1 value read from dic, and the Default copy is reset too, so later
                    // comparisons treat the recorder value as unchanged.
                    if (recData != null && multiple != null)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "Recorder ");
                        int selectedResolution = recData.resolutionid;
                        viewModel.Stream1Resolution = multiple.resolution.Where(data => (data.id == selectedResolution)).Select(data => data.id).DefaultIfEmpty(multiple.defaultid).First();
                        viewModel.Stream1ResolutionDefault = viewModel.Stream1Resolution;

                        if (viewModel.ImageRotationItem != null)
                        {
                            // The current rotation is saved, ImageRotation is set to -1 while the
                            // item list is rebuilt for the new Stream1 resolution, and then the
                            // value returned through sel is stored. CreateImageRotationItems may
                            // change sel if the old rotation is not offered for the new
                            // resolution.
                            int sel = viewModel.ImageRotation;
                            viewModel.ImageRotation = -1;
                            viewModel.ImageRotationItem = CreateImageRotationItems(viewModel.Stream1Resolution, ref sel);
                            viewModel.ImageRotation = sel;
                        }
                    }
                }

                //Mpeg/H264用Resolutionリストアップ
                int multipleIndex = 0;
                // The MPEG/H.264 resolution list is built for the current compression and Stream1
                // resolution. multipleIndex is filled by ref and then passed to every
                // GetResolutionTableImagePattern call, so this call must come first.
                CameraSettingManager.ResolutionInfo mpegH264ListImage = GetMpegH264ResolutionListImagePattern(viewModel.SearchModelName,
                    (CompressType)viewModel.CompressionTechnology, 0, 0,
                    viewModel, modelID, viewModel.Stream1Resolution, ref multipleIndex);

                //Stream2
                int work = viewModel.Stream2Resolution;
                // The second argument is true only while both Stream1Resolution and FourStreamMode
                // still equal their loaded defaults. work carries the current Stream2 value in and
                // receives the value GetResolutionTableImagePattern settles on, which is then
                // written back.
                viewModel.Stream2ResolutionItem = GetResolutionTableImagePattern(mpegH264ListImage.resolutionlist,
                    viewModel.Stream1Resolution == viewModel.Stream1ResolutionDefault && viewModel.FourStreamMode == viewModel.FourStreamModeDefault,
                    viewModel.Stream2ResolutionDefault, multipleIndex, ref work);
                viewModel.Stream2Resolution = work;
                // Stream3(option)
                if (isFourStream)
                {
                    //Stream3
                    work = viewModel.Stream3Resolution;
                    // Stream3 and Stream4 lists are built only for four-stream cameras, using the
                    // same list, flag and multipleIndex as Stream2. Their resolution values may
                    // already have been set from dic even when this block is skipped.
                    viewModel.Stream3ResolutionItem = GetResolutionTableImagePattern(mpegH264ListImage.resolutionlist,
                        viewModel.Stream1Resolution == viewModel.Stream1ResolutionDefault && viewModel.FourStreamMode == viewModel.FourStreamModeDefault,
                        viewModel.Stream3ResolutionDefault, multipleIndex, ref work);
                    viewModel.Stream3Resolution = work;
                    //Stream4
                    work = viewModel.Stream4Resolution;
                    viewModel.Stream4ResolutionItem = GetResolutionTableImagePattern(mpegH264ListImage.resolutionlist,
                        viewModel.Stream1Resolution == viewModel.Stream1ResolutionDefault && viewModel.FourStreamMode == viewModel.FourStreamModeDefault,
                        viewModel.Stream4ResolutionDefault, multipleIndex, ref work);
                    viewModel.Stream4Resolution = work;
                }
            }
            // For modelIDs 20012–20014, the smartCoding argument always replaces the SMARTCODING
            // value mapped from dic. For 20011 it replaces it only when recVersion parses as a
            // number, in invariant culture, at or above the Ver200 threshold from
            // DeviceEditorDefine. An unparsable recVersion keeps the dic value.
            if (modelID == 20012 ||
                modelID == 20013 ||
                modelID == 20014)
            {
                viewModel.SmartCoding = smartCoding;
            }
            else if (modelID == 20011)
            {
                double sriVersion = 0;
                if (double.TryParse(recVersion, NumberStyles.Any, CultureInfo.InvariantCulture, out sriVersion)
                    && sriVersion >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.Ver200))
                {
                    viewModel.SmartCoding = smartCoding;
                }
            }
            //Image quality
            if (modelID != 0)
            {
                //SCCamera(9stream)
                if (isFishEye)
                {
                    // With a non-zero modelID, a fisheye camera's mode comes from tags in
                    // SearchModelName, overriding FISHEYE_IMAGEMODE. The tags are checked in order
                    // and the first match wins. Since Contains matches substrings, "(FE+P)" does
                    // not match "(FE)" or "(P)". If no tag or "-1" to "-4" suffix matches, the
                    // mode is kept, but the Default is still reset to it.
                    if (viewModel.SearchModelName.Contains("(FE)"))
                    {
                        viewModel.FourStreamMode = 1;
                    }
                    else if (viewModel.SearchModelName.Contains("(1PTZ)"))
                    {
                        viewModel.FourStreamMode = 5;
                    }
                    else if (viewModel.SearchModelName.Contains("(4PTZ)"))
                    {
                        viewModel.FourStreamMode = 6;
                    }
                    else if (viewModel.SearchModelName.Contains("(FE+P)"))
                    {
                        viewModel.FourStreamMode = 4;
                    }
                    else if (viewModel.SearchModelName.Contains("(FE+DP)"))
                    {
                        viewModel.FourStreamMode = 3;
                    }
                    else if (viewModel.SearchModelName.Contains("(FE+4PTZ)"))
                    {
                        viewModel.FourStreamMode = 2;
                    }
                    else if (viewModel.SearchModelName.Contains("(P)"))
                    {
                        viewModel.FourStreamMode = 8;
                    }
                    else if (viewModel.SearchModelName.Contains("(DP)"))
                    {
                        viewModel.FourStreamMode = 7;
                    }
                    else if (viewModel.SearchModelName.Contains("-1") || viewModel.SearchModelName.Contains("-2")
                        || viewModel.SearchModelName.Contains("-3") || viewModel.SearchModelName.Contains("-4"))
                    {
                        viewModel.FourStreamMode = 9;
                    }
                    viewModel.FourStreamModeDefault = viewModel.FourStreamMode;
                }
            }

            // XS
            if (MultiSensorCameraCommon.IsMultiSensorCamera(dispCatalogName))
            {
                // Multi-sensor cameras always end with FourStreamMode 9 and a matching default,
                // whatever the dictionary or search-name tags set earlier. This step must stay
                // last so nothing overrides it.
                viewModel.FourStreamMode = 9;
                viewModel.FourStreamModeDefault = viewModel.FourStreamMode;
            }
            #endregion
            // The final log records modelID and recResolution along with the view model's
            // properties after all recorder overrides.
            APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, string.Format("★★★Recorder setbin(Recorder:{0}, Resolution Id:{1})★★★", modelID, recResolution));
            viewModel.OutputProperties();
        }
    }
}
