/*
 * Builds, for one camera in the device editor, the CGI requests to send as a two-level dictionary.
 * Each outer key is one of the Camera_Setting_*_Cgi constants, and each inner dictionary maps a
 * parameter name to its string value. GetCameraCgiList returns early for unsupported and
 * multi-sensor models, and for the V-series family it returns only H.264 stream sections. For
 * other models it adds sections in a fixed order: image pattern and four-stream mode, basic and
 * camfunc text settings, compression and per-stream encoder settings, picture adjustment,
 * day/night, motion detection area, alarm address, setdata and language. Most parameters are added
 * only when the matching *Item property on camData is non-null, so those properties decide which
 * keys reach the camera. Dictionary.Add throws ArgumentException on a key already present, so
 * sections that an earlier step may have created are checked with ContainsKey first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using DeviceEditorDataModel = Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Device 設定補助機能クラスです。
    /// </summary>
    public static partial class DeviceSettingAssistant
    {
        #region Static Method

        /// <summary>
        /// カメラ通信毎に設定するCGIパラメータ取得
        /// </summary>
        /// <param name="camData">カメラデータ</param>
        /// <param name="alarmDestinationIpAddr">IPアドレス(v4/v6)</param>
        /// <param name="camCh">カメラnch</param>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetCameraCgiList(
            DeviceEditorDataModel.AdvancedSettingViewModel camData,
            string alarmDestinationIpAddr, int camCh)
        {
            // Logs entry at trace level under the same "ASM300" tag that the unsupported-model
            // message below uses.
            APLog.PrintEx("ASM300", APLog.LogLevel.Trace, "Start");
            // This dictionary is returned on every path. On the unsupported and multi-sensor exits
            // it comes back empty rather than null, so callers can treat an empty result as
            // nothing to send.
            Dictionary<string, Dictionary<string, string>> camCgiList = new Dictionary<string, Dictionary<string, string>>();

            /* Mのモデルのみ動作することとする*/
            if (!camData.IsSupportedCamera)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Trace, camData.SearchModelName + " is not support.");
                // Returns the empty dictionary, so no CGI is built for a camera whose
                // IsSupportedCamera is false, whatever its other settings are.
                return camCgiList;
            }

            // V-series models take a short path. Each stream 1 to 4 whose StreamingModeNItem is
            // non-null gets an H.264 section with h264_transmit set to "1", and SetCgiEncodeType
            // adds its encoding fields. No title, OSD, adjustment, motion detection, alarm or
            // language section is built here. Example: a V-series camera with only
            // StreamingMode1Item and StreamingMode2Item set returns exactly two sections,
            // Camera_Setting_H264_Cgi and Camera_Setting_H264_2_Cgi.
            if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(camData.SearchModelName))
            {
                if (camData.StreamingMode1Item != null)
                {
                    camCgiList.Add(Camera_Setting_H264_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_Cgi].Add("h264_transmit", "1");
                    // SetCgiEncodeType gets the whole dictionary by ref together with the section
                    // key. It is called after the section is created, so the section it receives
                    // already holds h264_transmit.
                    SetCgiEncodeType(camData, Camera_Setting_H264_Cgi, ref camCgiList);
                }
                if (camData.StreamingMode2Item != null)
                {
                    // Each later stream uses its own _2, _3 or _4 section key, so up to four
                    // separate H.264 sections can be returned on this path.
                    camCgiList.Add(Camera_Setting_H264_2_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_2_Cgi].Add("h264_transmit", "1");
                    SetCgiEncodeType(camData, Camera_Setting_H264_2_Cgi, ref camCgiList);
                }
                if (camData.StreamingMode3Item != null)
                {
                    camCgiList.Add(Camera_Setting_H264_3_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_3_Cgi].Add("h264_transmit", "1");
                    SetCgiEncodeType(camData, Camera_Setting_H264_3_Cgi, ref camCgiList);
                }
                if (camData.StreamingMode4Item != null)
                {
                    camCgiList.Add(Camera_Setting_H264_4_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_4_Cgi].Add("h264_transmit", "1");
                    SetCgiEncodeType(camData, Camera_Setting_H264_4_Cgi, ref camCgiList);
                }

                // Returning here skips every later step, including the f_priority/nr_framerate
                // filtering that the main path applies to each stream.
                return camCgiList;
            }
            // Multi-sensor models return the dictionary still empty, because nothing has been
            // added to it on this path yet.
            if(MultiSensorCameraCommon.IsMultiSensorCamera(camData.SearchModelName))
            {
                return camCgiList;
            }
            // Because && binds tighter than ||, this reads as: (no four-stream item AND a stream 1
            // resolution item AND a non-default stream 1 resolution) OR a set-image-pattern model.
            // A set-image-pattern model therefore always gets the image pattern section, even with
            // a four-stream item or an unchanged resolution. Any other model gets it only when
            // stream 1's resolution was changed from its default.
            if ((camData.FourStreamModeItem == null) && (camData.Stream1ResolutionItem != null) && (camData.Stream1Resolution != camData.Stream1ResolutionDefault) || MultiSensorCameraCommon.IsSetImagePatternCamera(camData.SearchModelName))
            {
                if (!camCgiList.ContainsKey(Camera_Setting_ImagePattern_Cgi))
                {
                    camCgiList.Add(Camera_Setting_ImagePattern_Cgi, new Dictionary<string, string>());
                }
                // The recorder model id stays 0 when the camera has no parent device or that
                // device has no recorder info. Otherwise it is looked up from the recorder's
                // display catalog name.
                int recoderId = 0;
                if (camData.ParentDeviceInfo != null && camData.ParentDeviceInfo.RecorderInfo != null)
                {
                    recoderId = GetRecorderModelIDForSetBin(camData.ParentDeviceInfo.RecorderInfo.DispCatalogName);
                }
                // The assignment replaces the section's dictionary with the one
                // GetImagePatternCgiParam returns. The compression setting is narrowed to byte
                // before the cast to CompressType, so only its low eight bits reach the enum.
                camCgiList[Camera_Setting_ImagePattern_Cgi] = GetImagePatternCgiParam(camData.SearchModelName, (CompressType)(byte)(camData.CompressionTechnology), camData, recoderId, camData.Stream1Resolution);
            }
            // Four-stream models get setdata and image mode sections created up front, each
            // guarded with ContainsKey so Add cannot throw. The branches below are tried in order
            // and only the first catalog-name match runs. A catalog name that matches no group
            // leaves both sections empty at this point.
            if (camData.FourStreamModeItem != null)
            {
                if (!camCgiList.ContainsKey(Camera_Setting_Setdata_Cgi))
                {
                    camCgiList.Add(Camera_Setting_Setdata_Cgi, new Dictionary<string, string>());
                }
                if (!camCgiList.ContainsKey(Camera_Setting_ImageMode_Cgi))
                {
                    camCgiList.Add(Camera_Setting_ImageMode_Cgi, new Dictionary<string, string>());
                }
                // Catalog names are matched with Contains, so any name that includes one of these
                // substrings qualifies. For this group and the Type2 and Type4 groups, the helper
                // runs only when FourStreamMode differs from FourStreamModeDefault. An unchanged
                // mode passes nothing to the helper.
                if (camData.DeviceInfo.DispCatalogName.Contains("SFN480") || camData.DeviceInfo.DispCatalogName.Contains("SFV481") || FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(camData.DeviceInfo.DispCatalogName))
                {
                    if (camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        CreateCGIParameterFourStreamModeType1(camCgiList, camData);
                    }
                }
                else if (camData.DeviceInfo.DispCatalogName.Contains("SF438") || camData.DeviceInfo.DispCatalogName.Contains("SF448") || camData.DeviceInfo.DispCatalogName.Contains("SW458"))
                {
                    if (camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        CreateCGIParameterFourStreamModeType2(camCgiList, camData);
                    }
                }
                else if (camData.DeviceInfo.DispCatalogName.Contains("SFV781") || camData.DeviceInfo.DispCatalogName.Contains("SPV781"))
                {
                    // Unlike the other three groups, the SFV781/SPV781 group calls its helper
                    // whether or not the four-stream mode was changed.
                    CreateCGIParameterFourStreamModeType3(camCgiList, camData);
                }
                else if (camData.DeviceInfo.DispCatalogName.Contains("S4150") || camData.DeviceInfo.DispCatalogName.Contains("S4550") || camData.DeviceInfo.DispCatalogName.Contains("S4550L") || camData.DeviceInfo.DispCatalogName.Contains("S4550LM"))
                {
                    if (camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        CreateCGIParameterFourStreamModeType4(camCgiList, camData);
                    }
                }
            }

            // The basic and camfunc sections are created unconditionally with Add. The OSD, time,
            // date, camid, mounting, rotation and LED parameters below are then added to them
            // without further key checks.
            camCgiList.Add(Camera_Setting_Basic_Cgi, new Dictionary<string, string>());
            camCgiList.Add(Camera_Setting_Camfunc_Cgi, new Dictionary<string, string>());

            //beginCH
            switch (camCh)
            {
                // The parameter name depends on the channel. Channels 2, 3 and 4 use cam_title2,
                // cam_title3 and cam_title4. Channel 1 and any other value, such as 0 or 5, fall
                // to this branch and set cam_title. Example: camCh 3 with title "Gate" adds
                // cam_title3=Gate.
                case 1:
                default:
                    // CamTitle(1ch)のCGIパラメータ作成
                    camCgiList[Camera_Setting_Basic_Cgi].Add("cam_title", camData.CameraTitle);
                    break;
                case 2:
                    // CamTitle(2ch)のCGIパラメータ作成
                    camCgiList[Camera_Setting_Basic_Cgi].Add("cam_title2", camData.CameraTitle);
                    break;
                case 3:
                    // CamTitle(3ch)のCGIパラメータ作成
                    camCgiList[Camera_Setting_Basic_Cgi].Add("cam_title3", camData.CameraTitle);
                    break;
                case 4:
                    // CamTitle(4ch)のCGIパラメータ作成
                    camCgiList[Camera_Setting_Basic_Cgi].Add("cam_title4", camData.CameraTitle);
                    break;
            }
            //endCH

            if (camData.OsdNameDispPosItem != null)
            {
                // The OSD placement is chosen from the Model string and a category from
                // CameraSettingManager, while most other model checks here use
                // DeviceInfo.DispCatalogName.
                string modelname = camData.Model;
                int catalogId = FW.Common.CameraSettingManager.Instance.GetCategory(modelname);
                // The override applies when Model contains one of these names, or when
                // CheckLessThanV110 returns true for the search model name, device version number
                // and offline flag. The category from GetCategory is then ignored.
                if (modelname.Contains("S4150") || modelname.Contains("S4550") || modelname.Contains("X4171") || modelname.Contains("X4170") || modelname.Contains("X4571") || Fixed5MCameraCommon.CheckLessThanV110(camData.SearchModelName, camData.DeviceInfo.VersionNo, camData.IsOffline))
                {
                    // 999 is assigned only here. It is not 2, 5 or 8, so these models send
                    // display_place like other categories. It is, however, the only other category
                    // that also gets the upper-center and lower-center positions below.
                    catalogId = 999;
                }
                int osdNameDispPos = camData.OsdNameDispPos;
                // Categories 2, 5 and 8 send the position as camid_display_place, and all other
                // categories as display_place. Positions 0 to 3 map to ul, bl, ur and br for every
                // category, and any value outside 0 to 5 maps to off. Example: category 2 with
                // position 1 adds camid_display_place=bl, while category 3 with position 1 adds
                // display_place=bl.
                switch (osdNameDispPos)
                {
                    case 0: // 左上
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "ul");
                        }
                        else
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "ul");
                        }
                        break;
                    case 1: // 左下
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "bl");
                        }
                        else
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "bl");
                        }
                        break;
                    case 2: // 右上
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "ur");
                        }
                        else
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "ur");
                        }
                        break;
                    case 3: // 右下
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "br");
                        }
                        else
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "br");
                        }
                        break;
                    // Upper center has no plain else branch. A category other than 2, 5, 8 or 999
                    // with position 4 adds no placement key at all. Example: category 3 with
                    // position 4 leaves both keys out.
                    case 4: // 上中央
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "uc");
                        }
                        else if (catalogId == 999)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "uc");
                        }
                        break;
                    // Lower center follows the same rule: only categories 2, 5, 8 and 999 get a
                    // key.
                    case 5: // 下中央
                        // 一部カメラ対応
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "bc");
                        }
                        else if (catalogId == 999)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "bc");
                            }
                        break;
                    default:// 非表示
                        if (catalogId == 2 || catalogId == 5 || catalogId == 8)
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display_place", "off");
                        }
                        else
                        {
                            camCgiList[Camera_Setting_Basic_Cgi].Add("display_place", "off");
                        }
                        break;
                }
            }

            if (camData.TimeDispItem != null)
            {
                int timeDisp = camData.TimeDisp;
                // TimeDisp 1 and 2 select the 12- and 24-hour formats. 0 and any other value send
                // off.
                switch (timeDisp)
                {
                    case 1: // 12時間フォーマット
                        camCgiList[Camera_Setting_Basic_Cgi].Add("time_display", "12");
                        break;
                    case 2: // 24時間フォーマット
                        camCgiList[Camera_Setting_Basic_Cgi].Add("time_display", "24");
                        break;
                    default:// 非表示
                        camCgiList[Camera_Setting_Basic_Cgi].Add("time_display", "off");
                        break;
                }
            }

            // The date format comes from the application's registry setting, not from camData, so
            // every camera built in one session gets the same display_format. The four listed
            // formats map to "1" through "4", and any other format sends "5".
            switch (RegistryAssistant.Instance.DateFormat)
            {
                case AsDateFormat.DateMonthYear:
                    camCgiList[Camera_Setting_Basic_Cgi].Add("display_format", "1");
                    break;
                case AsDateFormat.MonthDateYear:
                    camCgiList[Camera_Setting_Basic_Cgi].Add("display_format", "2");
                    break;
                case AsDateFormat.YearMonthDate:
                    camCgiList[Camera_Setting_Basic_Cgi].Add("display_format", "3");
                    break;
                case AsDateFormat.DateMonthYearHyphen:
                    camCgiList[Camera_Setting_Basic_Cgi].Add("display_format", "4");
                    break;
                default:
                    camCgiList[Camera_Setting_Basic_Cgi].Add("display_format", "5");
                    break;
            }

            // For these catalog names, the camera id text and its on/off flag go to the camfunc
            // section. Every other model sends them in the basic section. camid is added whether
            // or not OsdNameDispItem exists, while camid_display needs that item.
            if (camData.DeviceInfo.DispCatalogName.Contains("NW484") || camData.DeviceInfo.DispCatalogName.Contains("NS202") || camData.DeviceInfo.DispCatalogName.Contains("NS202A") || camData.DeviceInfo.DispCatalogName.Contains("NS950") || camData.DeviceInfo.DispCatalogName.Contains("NW960"))
            {
                if (camData.OsdNameDispItem != null)
                {
                    camCgiList[Camera_Setting_Camfunc_Cgi].Add("camid_display", camData.OsdNameDisp.ToString());
                }
                camCgiList[Camera_Setting_Camfunc_Cgi].Add("camid", camData.OsdName);
            }
            else
            {
                if (camData.OsdNameDispItem != null)
                {
                    camCgiList[Camera_Setting_Basic_Cgi].Add("camid_display", camData.OsdNameDisp.ToString());
                }
                camCgiList[Camera_Setting_Basic_Cgi].Add("camid", camData.OsdName);
            }

            // The mounting setting goes to camfunc for NW484 and NS202A and to basic otherwise.
            // This check matches against Model, whereas the camid routing above matches against
            // the display catalog name.
            if (camData.InstallationMethodItem != null)
            {
                string modelName = camData.Model;
                if (modelName.Contains("NW484") || modelName.Contains("NS202A"))
                {
                    camCgiList[Camera_Setting_Camfunc_Cgi].Add("upsidedown", camData.InstallationMethod.ToString());
                }
                else
                {
                    camCgiList[Camera_Setting_Basic_Cgi].Add("upsidedown", camData.InstallationMethod.ToString());
                }
            }

            // Rotation, endless pan/tilt and LED values are sent as their numeric text when their
            // items are present. endless goes to camfunc, and the other two go to basic.
            if (camData.ImageRotationItem != null)
            {
                camCgiList[Camera_Setting_Basic_Cgi].Add("img_rotate", camData.ImageRotation.ToString());
            }

            if (camData.PanTiltFlipItem != null)
            {
                camCgiList[Camera_Setting_Camfunc_Cgi].Add("endless", camData.PanTiltFlip.ToString());
            }

            //--設定追加 -- 2015/04/21
            if (camData.LumpDispItem != null)
            {
                camCgiList[Camera_Setting_Basic_Cgi].Add("led", camData.LumpDisp.ToString());
            }

            // 圧縮技術はどんな機種でも設定するようにします。
            camCgiList.Add(Camera_Setting_Change_H264_Mpeg_Cgi, new Dictionary<string, string>());
            // The section always exists, but streammode is added only for the listed catalog
            // names. CompressionTechnology 2 sends "0" and 3 sends "1". Any other value, including
            // 5, leaves the section empty.
            if (camData.CompressionTechnologyItem != null)
            {
                // HybridDualモデルに対して設定内容を変更したい
                if (camData.DeviceInfo.DispCatalogName.Contains("GXE500") || camData.DeviceInfo.DispCatalogName.Contains("NP502") || camData.DeviceInfo.DispCatalogName.Contains("NW502") ||
                    camData.DeviceInfo.DispCatalogName.Contains("SC384") || camData.DeviceInfo.DispCatalogName.Contains("SC385") || camData.DeviceInfo.DispCatalogName.Contains("SF332") ||
                    camData.DeviceInfo.DispCatalogName.Contains("SF334") || camData.DeviceInfo.DispCatalogName.Contains("SF335") || camData.DeviceInfo.DispCatalogName.Contains("SF336") ||
                    camData.DeviceInfo.DispCatalogName.Contains("SF342") || camData.DeviceInfo.DispCatalogName.Contains("SF346") || camData.DeviceInfo.DispCatalogName.Contains("SP302") ||
                    camData.DeviceInfo.DispCatalogName.Contains("SP304") || camData.DeviceInfo.DispCatalogName.Contains("SP305") || camData.DeviceInfo.DispCatalogName.Contains("SP306") ||
                    camData.DeviceInfo.DispCatalogName.Contains("SW314") || camData.DeviceInfo.DispCatalogName.Contains("SW316") || camData.DeviceInfo.DispCatalogName.Contains("SW355") ||
                    camData.DeviceInfo.DispCatalogName.Contains("SW352") || camData.DeviceInfo.DispCatalogName.Contains("SW395") || camData.DeviceInfo.DispCatalogName.Contains("SW396"))
                {
                    if (camData.CompressionTechnology == 2)
                    {
                        camCgiList[Camera_Setting_Change_H264_Mpeg_Cgi].Add("streammode", "0");
                    }
                    else if (camData.CompressionTechnology == 3)
                    {
                        camCgiList[Camera_Setting_Change_H264_Mpeg_Cgi].Add("streammode", "1");
                    }
                }
            }

            // Streams 1 to 4 repeat one pattern, and a stream is handled only when its
            // StreamingModeNItem is non-null. CompressionTechnology 3 or 5 builds an H.264
            // section, 2 builds an MPEG section, and any other value builds neither for that
            // stream. The stream's StreamingModeN value becomes f_priority.
            if (camData.StreamingMode1Item != null)
            {
                if (camData.CompressionTechnology == 3 || camData.CompressionTechnology == 5)
                {
                    // HybridDualかAVC+HybridDualのモデルに対応
                    camCgiList.Add(Camera_Setting_H264_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_Cgi].Add("h264_transmit", "1");

                    if (camData.StreamingMode1Item != null)
                    {
                        camCgiList[Camera_Setting_H264_Cgi].Add("f_priority", camData.StreamingMode1.ToString());
                    }
                    // GetResolutionByID can return null, in which case h264_resolution is left
                    // out. The resolution is sent only when stream 1's resolution or the
                    // four-stream mode differs from its default.
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream1Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        // Rotation 0 or 180 sends the width, and any other rotation, such as 90 or
                        // 270, sends the height. Example: a resolution entry of 1920 by 1080 sends
                        // "1920" at rotation 0 and "1080" at rotation 90.
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream1ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_Cgi].Add("h264_resolution", camparam.width.ToString());
                            }
                        }
                        else // yoko geme
                        {
                            if (camData.Stream1ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_Cgi].Add("h264_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        // Rate is cast to int and then divided by 100 with integer division, so
                        // any remainder is dropped. Example: Rate 3000 sends "30" and 1250 sends
                        // "12". All four streams use the same Rate value.
                        camCgiList[Camera_Setting_H264_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream1ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_Cgi].Add("h264_bandwidth", camData.Stream1ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        // The refresh interval is converted by ConvertCGIParamIvop rather than
                        // sent as its raw number.
                        camCgiList[Camera_Setting_H264_Cgi].Add("h264_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream1ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_H264_Cgi].Add("avbr_control_cycle", camData.Stream1ControlPeriod.ToString());
                    }

                    if (camData.Stream1MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_Cgi].Add("avbr_bandwidth_max", camData.Stream1MaxBitRate.ToString());
                    }

                    // SetCgiEncodeType runs before the frame-rate filter below, so any keys it
                    // adds are already present when that filter runs. It is called for H.264
                    // sections only, never for MPEG ones.
                    SetCgiEncodeType(camData, Camera_Setting_H264_Cgi, ref camCgiList);
                    // When f_priority is "0" or "2", nr_framerate is removed again, so the frame
                    // rate is sent only with other priority values. Example: StreamingMode1 = 2
                    // with Rate 3000 ends with no nr_framerate, while StreamingMode1 = 1 keeps
                    // nr_framerate=30. TryGetValue always finds the key here because ContainsKey
                    // was checked first.
                    if (camCgiList[Camera_Setting_H264_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_H264_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_H264_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_H264_Cgi].Remove("nr_framerate");
                        }
                    }
                }
                else if (camData.CompressionTechnology == 2)
                {
                    // The MPEG section uses mpeg_ names for transmit, resolution, bandwidth and
                    // I-frame interval. It shares f_priority, nr_framerate and the avbr keys with
                    // the H.264 section.
                    camCgiList.Add(Camera_Setting_Mpeg_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_Mpeg_Cgi].Add("mpeg_transmit", "1");

                    if (camData.StreamingMode1Item != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_Cgi].Add("f_priority", camData.StreamingMode1.ToString());
                    }
                    // Resolution selection matches the H.264 branch: the same default test and the
                    // same width-or-height choice by rotation, with a null lookup leaving
                    // mpeg_resolution out.
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream1Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream1ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_Cgi].Add("mpeg_resolution", camparam.width.ToString());
                            }
                        }
                        else// yoko geme
                        {
                            if (camData.Stream1ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_Cgi].Add("mpeg_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream1ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_Cgi].Add("mpeg_bandwidth", camData.Stream1ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_Cgi].Add("mpeg_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream1ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_Cgi].Add("avbr_control_cycle", camData.Stream1ControlPeriod.ToString());
                    }

                    if (camData.Stream1MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_Cgi].Add("avbr_bandwidth_max", camData.Stream1MaxBitRate.ToString());
                    }
                    if (camCgiList[Camera_Setting_Mpeg_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_Mpeg_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_Mpeg_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_Mpeg_Cgi].Remove("nr_framerate");
                        }
                    }
                }
            }

            // Stream 2 repeats the stream 1 steps with the Stream2 resolution, bandwidth, control
            // period and maximum bit rate properties, writing to the _2 section keys. Refresh
            // interval and Rate are shared with stream 1.
            if (camData.StreamingMode2Item != null)
            {
                if (camData.CompressionTechnology == 3 || camData.CompressionTechnology == 5)
                {
                    // HybridDualモデルは2ストリームを持つので、設定値を追加する。
                    camCgiList.Add(Camera_Setting_H264_2_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_2_Cgi].Add("h264_transmit", "1");

                    if (camData.StreamingMode2Item != null)
                    {
                        camCgiList[Camera_Setting_H264_2_Cgi].Add("f_priority", camData.StreamingMode2.ToString());
                    }
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream2Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream2ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_2_Cgi].Add("h264_resolution", camparam.width.ToString());
                            }
                        }
                        else// yoko geme
                        {
                            if (camData.Stream2ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_2_Cgi].Add("h264_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_2_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream2ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_2_Cgi].Add("h264_bandwidth", camData.Stream2ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_H264_2_Cgi].Add("h264_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream2ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_H264_2_Cgi].Add("avbr_control_cycle", camData.Stream2ControlPeriod.ToString());
                    }

                    if (camData.Stream2MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_2_Cgi].Add("avbr_bandwidth_max", camData.Stream2MaxBitRate.ToString());
                    }

                    SetCgiEncodeType(camData, Camera_Setting_H264_2_Cgi, ref camCgiList);
                    if (camCgiList[Camera_Setting_H264_2_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_H264_2_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_H264_2_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_H264_2_Cgi].Remove("nr_framerate");
                        }
                    }
                }
                else if (camData.CompressionTechnology == 2)
                {
                    // Also applies the f_priority "0"/"2" filter at the end, so an MPEG stream 2
                    // in those modes carries no nr_framerate.
                    camCgiList.Add(Camera_Setting_Mpeg_2_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("mpeg_transmit", "1");

                    if (camData.StreamingMode2Item != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("f_priority", camData.StreamingMode2.ToString());
                    }
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream2Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream2ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("mpeg_resolution", camparam.width.ToString());
                            }
                        }
                        else // yoko geme
                        {
                            if (camData.Stream2ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("mpeg_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream2ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("mpeg_bandwidth", camData.Stream2ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("mpeg_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream2ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("avbr_control_cycle", camData.Stream2ControlPeriod.ToString());
                    }

                    if (camData.Stream2MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].Add("avbr_bandwidth_max", camData.Stream2MaxBitRate.ToString());
                    }
                    if (camCgiList[Camera_Setting_Mpeg_2_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_Mpeg_2_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_Mpeg_2_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_Mpeg_2_Cgi].Remove("nr_framerate");
                        }
                    }
                }
            }

            // Stream 3 repeats the same steps with the Stream3 properties and the _3 section keys.
            if (camData.StreamingMode3Item != null)
            {
                if (camData.CompressionTechnology == 3 || camData.CompressionTechnology == 5)
                {
                    camCgiList.Add(Camera_Setting_H264_3_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_3_Cgi].Add("h264_transmit", "1");

                    if (camData.StreamingMode3Item != null)
                    {
                        camCgiList[Camera_Setting_H264_3_Cgi].Add("f_priority", camData.StreamingMode3.ToString());
                    }
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream3Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream3ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_3_Cgi].Add("h264_resolution", camparam.width.ToString());
                            }
                        }
                        else // yoko geme
                        {
                            if (camData.Stream3ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_3_Cgi].Add("h264_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_3_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream3ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_3_Cgi].Add("h264_bandwidth", camData.Stream3ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_H264_3_Cgi].Add("h264_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream3ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_H264_3_Cgi].Add("avbr_control_cycle", camData.Stream3ControlPeriod.ToString());
                    }

                    if (camData.Stream3MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_3_Cgi].Add("avbr_bandwidth_max", camData.Stream3MaxBitRate.ToString());
                    }

                    SetCgiEncodeType(camData, Camera_Setting_H264_3_Cgi, ref camCgiList);
                    if (camCgiList[Camera_Setting_H264_3_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_H264_3_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_H264_3_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_H264_3_Cgi].Remove("nr_framerate");
                        }
                    }
                }
                else if (camData.CompressionTechnology == 2)
                {
                    // Like every MPEG branch, this one never calls SetCgiEncodeType.
                    camCgiList.Add(Camera_Setting_Mpeg_3_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("mpeg_transmit", "1");

                    if (camData.StreamingMode3Item != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("f_priority", camData.StreamingMode3.ToString());
                    }
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream3Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream3ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("mpeg_resolution", camparam.width.ToString());
                            }
                        }
                        else // yoko geme
                        {
                            if (camData.Stream3ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("mpeg_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream3ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("mpeg_bandwidth", camData.Stream3ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("mpeg_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream3ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("avbr_control_cycle", camData.Stream3ControlPeriod.ToString());
                    }

                    if (camData.Stream3MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].Add("avbr_bandwidth_max", camData.Stream3MaxBitRate.ToString());
                    }
                    if (camCgiList[Camera_Setting_Mpeg_3_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_Mpeg_3_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_Mpeg_3_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_Mpeg_3_Cgi].Remove("nr_framerate");
                        }
                    }
                }
            }

            // Stream 4 repeats the same steps with the Stream4 properties and the _4 section keys.
            if (camData.StreamingMode4Item != null)
            {
                if (camData.CompressionTechnology == 3 || camData.CompressionTechnology == 5)
                {
                    camCgiList.Add(Camera_Setting_H264_4_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_H264_4_Cgi].Add("h264_transmit", "1");

                    if (camData.StreamingMode4Item != null)
                    {
                        camCgiList[Camera_Setting_H264_4_Cgi].Add("f_priority", camData.StreamingMode4.ToString());
                    }
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream4Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream4ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_4_Cgi].Add("h264_resolution", camparam.width.ToString());
                            }
                        }
                        else // yoko geme
                        {
                            if (camData.Stream4ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_H264_4_Cgi].Add("h264_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_4_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream4ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_4_Cgi].Add("h264_bandwidth", camData.Stream4ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_H264_4_Cgi].Add("h264_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream4ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_H264_4_Cgi].Add("avbr_control_cycle", camData.Stream4ControlPeriod.ToString());
                    }

                    if (camData.Stream4MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_H264_4_Cgi].Add("avbr_bandwidth_max", camData.Stream4MaxBitRate.ToString());
                    }

                    SetCgiEncodeType(camData, Camera_Setting_H264_4_Cgi, ref camCgiList);
                    if (camCgiList[Camera_Setting_H264_4_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_H264_4_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_H264_4_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_H264_4_Cgi].Remove("nr_framerate");
                        }
                    }
                }
                else if (camData.CompressionTechnology == 2)
                {
                    // The MPEG stream 4 section is created with Add; this method creates this key
                    // nowhere else.
                    camCgiList.Add(Camera_Setting_Mpeg_4_Cgi, new Dictionary<string, string>());
                    camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("mpeg_transmit", "1");

                    if (camData.StreamingMode4Item != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("f_priority", camData.StreamingMode4.ToString());
                    }
                    var camparam = CameraSettingManager.Instance.GetResolutionByID(camData.Stream4Resolution);
                    if (camData.Stream1Resolution != camData.Stream1ResolutionDefault || camData.FourStreamMode != camData.FourStreamModeDefault)
                    {
                        if (camData.ImageRotation == 0 || camData.ImageRotation == 180)
                        {
                            if (camData.Stream4ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("mpeg_resolution", camparam.width.ToString());
                            }
                        }
                        else // yoko geme
                        {
                            if (camData.Stream4ResolutionItem != null && camparam != null)
                            {
                                camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("mpeg_resolution", camparam.height.ToString());
                            }
                        }
                    }

                    if (camData.RateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("nr_framerate", ((int)camData.Rate / 100).ToString());
                    }

                    if (camData.Stream4ClientMaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("mpeg_bandwidth", camData.Stream4ClientMaxBitRate.ToString());
                    }

                    if (camData.RefreshIntervalItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("mpeg_Ivop", ConvertCGIParamIvop(camData.RefreshInterval));
                    }

                    if (camData.Stream4ControlPeriodItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("avbr_control_cycle", camData.Stream4ControlPeriod.ToString());
                    }

                    if (camData.Stream4MaxBitRateItem != null)
                    {
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].Add("avbr_bandwidth_max", camData.Stream4MaxBitRate.ToString());
                    }
                    if (camCgiList[Camera_Setting_Mpeg_4_Cgi].ContainsKey("f_priority") && camCgiList[Camera_Setting_Mpeg_4_Cgi].ContainsKey("nr_framerate"))
                    {
                        string temp;
                        camCgiList[Camera_Setting_Mpeg_4_Cgi].TryGetValue("f_priority", out temp);
                        if (temp == "0" || temp == "2")
                        {
                            camCgiList[Camera_Setting_Mpeg_4_Cgi].Remove("nr_framerate");
                        }
                    }
                }
            }

            // The adjust section is always created. The dark correction, backlight, light control,
            // slow shutter and super dynamic values below all go into it.
            camCgiList.Add(Camera_Setting_Adjust_Cgi, new Dictionary<string, string>());
            if (camData.DarkCorrectionItem != null)
            {
                camCgiList[Camera_Setting_Adjust_Cgi].Add("dark_revise", camData.DarkCorrection.ToString());
            }

            // Backlight correction value 2 sends nothing. Any other value sends blc together with
            // hlc forced to "0". Example: BackLightCorrection 1 adds blc=1 and hlc=0.
            if (camData.BackLightCorrectionItem != null && camData.BackLightCorrection != 2)
            {
                camCgiList[Camera_Setting_Adjust_Cgi].Add("blc", camData.BackLightCorrection.ToString());
                camCgiList[Camera_Setting_Adjust_Cgi].Add("hlc", "0");
            }

            if (camData.AmountOfLightControlItem != null)
            {
                // The converter takes the catalog name, so the same light-control choice can map
                // to different strings per model. A null or empty result skips both alc_elc and
                // sAeSelect, which always carry the same value.
                string alcElc = ConvertCGIParamAmountOfLightControl(camData.DeviceInfo.DispCatalogName, camData.AmountOfLightControl);
                if (!string.IsNullOrEmpty(alcElc))
                {
                    camCgiList[Camera_Setting_Adjust_Cgi].Add("alc_elc", alcElc);
                    camCgiList[Camera_Setting_Adjust_Cgi].Add("sAeSelect", alcElc);
                }
            }

            // DNー設定がカメラとオフライン管理ツールで違う
            if (camData.AutoSlowShutterItem != null)
            {
                string modelname = camData.Model;
                int autoslowshutter = camData.AutoSlowShutter;
                // Values 1 to 5 map to fixed slowshutter strings, and values other than 0 to 5 add
                // nothing. For 0, the listed model names send off and all others send 1_30.
                // Example: AutoSlowShutter 0 on a model containing SW314 sends off, while an
                // unlisted model sends 1_30.
                switch (autoslowshutter)
                {
                    case 1: // 1/15秒=0.0667
                        camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "1_15");
                        break;
                    case 2: // 1/7.5秒=0.1333
                        camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "1_7.5");
                        break;
                    case 3: // 1/5秒=0.2
                        camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "1_5");
                        break;
                    case 4: // 1/3=0.333
                        camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "1_3");
                        break;
                    case 5: // 画質重視=0.533
                        camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "0.5333");
                        break;
                    case 0: // なし
                        if (modelname.Contains("NP24") || modelname.Contains("NF28") || modelname.Contains("NW484") || modelname.Contains("NS202A") || modelname.Contains("NS95") || modelname.Contains("NF302") || modelname.Contains("SP304") || modelname.Contains("SF334") || modelname.Contains("SP105") ||
                            modelname.Contains("SP102") || modelname.Contains("SC385") || modelname.Contains("SC384") || modelname.Contains("SW355") || modelname.Contains("SW352") || modelname.Contains("NP304") || modelname.Contains("NW96") || modelname.Contains("GXE100") || modelname.Contains("GXE500") || modelname.Contains("NP502") || modelname.Contains("NW502") ||
                            modelname.Contains("SC364") || modelname.Contains("SC382") || modelname.Contains("SC386") || modelname.Contains("SC387") || modelname.Contains("SC588") || modelname.Contains("SF132") || modelname.Contains("SF135") || modelname.Contains("SF138") || modelname.Contains("SF332") || modelname.Contains("SF342") || modelname.Contains("SF335") ||
                            modelname.Contains("SF336") || modelname.Contains("SF337") || modelname.Contains("SF346") || modelname.Contains("SF438") || modelname.Contains("SF448") || modelname.Contains("SF538") || modelname.Contains("SF548") || modelname.Contains("SF549") || modelname.Contains("SP104") || modelname.Contains("SP302") || modelname.Contains("SP305") ||
                            modelname.Contains("SP306") || modelname.Contains("SP307") || modelname.Contains("SP508") || modelname.Contains("SP509") || modelname.Contains("ST162") || modelname.Contains("ST165") || modelname.Contains("SW115") || modelname.Contains("SW152") || modelname.Contains("SW155") || modelname.Contains("SW158") || modelname.Contains("SW172") ||
                            modelname.Contains("SW174") || modelname.Contains("SW175") || modelname.Contains("SW314") || modelname.Contains("SW316") || modelname.Contains("SW395") || modelname.Contains("SW396") || modelname.Contains("SW397") || modelname.Contains("SW458") || modelname.Contains("SW558") || modelname.Contains("SW559") || modelname.Contains("SW598"))
                        {
                            camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "off");
                        }
                        else
                        {
                            camCgiList[Camera_Setting_Adjust_Cgi].Add("slowshutter", "1_30");
                        }
                        break;
                    default:
                        break;
                }
            }

            // Guarded with ContainsKey so an existing CamCtrl section is reused instead of Add
            // throwing.
            if (!camCgiList.ContainsKey(Camera_Setting_CamCtrl_Cgi))
            {
                camCgiList.Add(Camera_Setting_CamCtrl_Cgi, new Dictionary<string, string>());
            }
            if (camData.SwitchingBlackAndWhiteItem != null)
            {
                // As with light control, the day/night conversion depends on the catalog name, and
                // a null or empty result adds no black_white key.
                string black_white = ConvertCGIParamSwitchingBlackAndWhite(camData.DeviceInfo.DispCatalogName, camData.SwitchingBlackAndWhite);
                if (!string.IsNullOrEmpty(black_white))
                {
                    camCgiList[Camera_Setting_CamCtrl_Cgi].Add("black_white", black_white);
                }
            }

            // A super dynamic value of 3 sends nothing. Other values go to the adjust section as
            // sd, not to the CamCtrl section created just above.
            if (camData.SuperDynamic_WideDynamic != 3 && camData.SuperDynamic_WideDynamicItem != null)
            {
                camCgiList[Camera_Setting_Adjust_Cgi].Add("sd", camData.SuperDynamic_WideDynamic.ToString());
            }

            // The motion detection area section is always created. Its contents depend on
            // VmdAlarmItem and VmdSensitivityItem.
            camCgiList.Add(Camera_Setting_Vmdarea_Cgi, new Dictionary<string, string>());
            if (camData.VmdAlarmItem != null)
            {
                string modelName = camData.Model;
                int match_ulx, match_uly, match_brx, match_bry;
                // The corner coordinates are chosen by model name and are inclusive. The
                // rectangles span 320×240 points, 640×391 points (rows 48 to 438), 640×640 points,
                // and 640×480 points for every other model.
                if (modelName.Contains("NP244") || modelName.Contains("NF282") || modelName.Contains("NP1000"))
                {
                    match_ulx = 0;
                    match_uly = 0;
                    match_brx = 319;
                    match_bry = 239;
                }
                else if (modelName.Contains("NS202") || modelName.Contains("NW484") || modelName.Contains("NS202A") || modelName.Contains("NS950") || modelName.Contains("NS960") || modelName.Contains("NF302") || modelName.Contains("NF304"))
                {
                    match_ulx = 0;
                    match_uly = 48;
                    match_brx = 639;
                    match_bry = 438;
                }
                else if (modelName.Contains("SFN480") || modelName.Contains("SFV481") || modelName.Contains("S4150") || modelName.Contains("S4550") || modelName.Contains("S4550L") || modelName.Contains("S4550LM") || FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(modelName))
                {
                    match_ulx = 0;
                    match_uly = 0;
                    match_brx = 639;
                    match_bry = 639;
                }
                else
                {
                    match_ulx = 0;
                    match_uly = 0;
                    match_brx = 639;
                    match_bry = 479;
                }

                // area1_state follows VmdAlarm exactly: 1 sends enable, and any other value sends
                // disable.
                camCgiList[Camera_Setting_Vmdarea_Cgi].Add("area1_state", camData.VmdAlarm == 1 ? "enable" : "disable");
                if (camData.VmdAlarm == 1 && !camData.IsVMDArea)
                {
                    //VMD領域選択済フラグがfalseの場合、座標格納（以降のCGIリクエストに含める）
                    camCgiList[Camera_Setting_Vmdarea_Cgi].Add("area1_ulx", match_ulx.ToString());
                    camCgiList[Camera_Setting_Vmdarea_Cgi].Add("area1_uly", match_uly.ToString());
                    camCgiList[Camera_Setting_Vmdarea_Cgi].Add("area1_brx", match_brx.ToString());
                    camCgiList[Camera_Setting_Vmdarea_Cgi].Add("area1_bry", match_bry.ToString());
                }
                // preno "0" is added for the listed models and IR PTZ cameras whenever
                // VmdAlarmItem exists, even when the alarm is disabled.
                if (modelName.Contains("NS202A") || modelName.Contains("NS95") || modelName.Contains("NW96") || modelName.Contains("SC384") || modelName.Contains("SC385") || modelName.Contains("SC386") || modelName.Contains("SC364") || modelName.Contains("SC382") || modelName.Contains("SC387") || modelName.Contains("SC588") || modelName.Contains("SW395") || modelName.Contains("SW396") || modelName.Contains("SW397")|| modelName.Contains("X6511")|| modelName.Contains("X6531")|| modelName.Contains("SUD638")|| IrPtzCameraCommon.IsIrPtzCameraCommon( modelName ) )
                {
                    camCgiList[Camera_Setting_Vmdarea_Cgi].Add("preno", "0");
                }
            }

            // Sensitivity is sent on its own item check, independently of whether VmdAlarmItem
            // exists.
            if (camData.VmdSensitivityItem != null)
            {
                camCgiList[Camera_Setting_Vmdarea_Cgi].Add("area_sens", camData.VmdSensitivity.ToString());
            }

            // The alarm address section is built only when the motion alarm item exists and is set
            // to 1.
            if (camData.VmdAlarmItem != null && camData.VmdAlarm == 1)
            {
                camCgiList.Add(Camera_Setting_RegAddr_Cgi, new Dictionary<string, string>());
                int notice = 0;
                // Online, the first of eight OrgAddrs entries equal to alarmDestinationIpAddr is
                // reused. Failing that, the first null or empty entry is used; failing both, and
                // always when offline, slot 1 is used. Example: entries "a", "", destination gives
                // notice3, and if the destination is absent it gives notice2. Online,
                // alarmDestinationIpAddr must be non-null because Equals is called on it, and
                // OrgAddrs must hold at least eight entries.
                if( !camData.IsOffline )
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if (alarmDestinationIpAddr.Equals(camData.OrgAddrs[i]))
                        {
                            notice = i + 1;
                            break;
                        }
                    }
                    if (notice == 0)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            if ( string.IsNullOrEmpty( camData.OrgAddrs[i] ) )
                            {
                                notice = i + 1;
                                break;
                            }
                        }
                    }
                }
                if (notice == 0)
                {
                    // モデル変更でnoticeIDが消えちゃった場合はnotice1かな。。。
                    notice = 1;
                }
                // Keys are built as noticeN_addr and noticeN_onoff. onoff is VmdAlarm as text,
                // which is always "1" here because of the enclosing test. Example: slot 3 adds
                // notice3_addr and notice3_onoff=1.
                string tmpNoticeName = "notice" + notice.ToString();
                camCgiList[Camera_Setting_RegAddr_Cgi].Add(tmpNoticeName + "_addr", alarmDestinationIpAddr);
                camCgiList[Camera_Setting_RegAddr_Cgi].Add(tmpNoticeName + "_onoff", camData.VmdAlarm.ToString());
            }

            // Setdata may already exist from the four-stream step, so it is created only when
            // missing.
            if (!camCgiList.ContainsKey(Camera_Setting_Setdata_Cgi))
            {
                camCgiList.Add(Camera_Setting_Setdata_Cgi, new Dictionary<string, string>());
            }
            if (camData.SmartCodingItem != null)
            {
                // SmartCoding 1 is sent as "4", and every other value is sent as its own number,
                // for example 0 as "0" and 2 as "2".
                if (camData.SmartCoding == 1)
                {
                    camCgiList[Camera_Setting_Setdata_Cgi].Add("SMARTCODING", "4");
                }
                else
                {
                    camCgiList[Camera_Setting_Setdata_Cgi].Add("SMARTCODING", camData.SmartCoding.ToString());
                }
            }

            // Mic sensitivity is sent as its numeric text in the same setdata section as
            // SMARTCODING.
            if (camData.MicSensitivityItem != null)
            {
                camCgiList[Camera_Setting_Setdata_Cgi].Add("MIC_DYNAMIC_SENSITIVITY", camData.MicSensitivity.ToString());
            }

            camCgiList.Add(Camera_Setting_Change_Langtxt_Cgi, new Dictionary<string, string>());
            // The language comes from the registry Culture and is compared as an exact string.
            // "ja" sends "1", but values such as "ja-JP", "en" or "zh-TW" fall to default and send
            // "0". This section is always present with exactly one key.
            switch (RegistryAssistant.Instance.Culture)
            {
                case "ja":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "1");
                    break;
                case "it":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "5");
                    break;
                case "fr":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "7");
                    break;
                case "de":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "9");
                    break;
                case "es":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "11");
                    break;
                case "zh-CN":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "12");
                    break;
                case "ru":
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "13");
                    break;
                default:
                    camCgiList[Camera_Setting_Change_Langtxt_Cgi].Add("changelangtxt", "0");
                    break;
            }
            // Callers can receive sections that hold no parameters. For example, Change_H264_Mpeg
            // has no streammode for unlisted models, and Adjust or Vmdarea are empty when all
            // their items are absent.
            return camCgiList;
        }
        #endregion
    }
}
