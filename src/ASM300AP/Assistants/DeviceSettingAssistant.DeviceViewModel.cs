/*
 * Builds the advanced-setting view model for one device by copying fields from the camera model
 * and filling each dropdown table (a DataTable with Text and Value columns) together with its
 * selected value. The recorder model ID, taken from the parent recorder's display catalog name,
 * and the resolution looked up through CameraSettingManager decide which options are offered. The
 * camera info lookup that follows feeds the rate, quality and audio recording sections. Network
 * microphones take a short separate path that sets only audio compression and an A/V timing
 * correction choice. Many steps depend on order: Live is settled first and then passed to the
 * later helpers, and the compression type returned by GetCompressType decides whether the MOR and
 * SmartCoding tables are built.
 */
using System;
using System.Data;
using System.Windows.Media;

using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    public static partial class DeviceSettingAssistant
    {
        #region 設定情報

        /// <summary>
        /// Create Device Info.
        /// </summary>
        /// <param name="eq"></param>
        /// <param name="cam"></param>
        /// <param name="recProperty"></param>
        /// <param name="setDataDic">SetBin Data</param>
        /// <param name="catalogName">CatalogName</param>
        /// <param name="dispCatalogName">DispCatalogName</param>
        /// <param name="version">Version</param>
        /// <param name="recVersion">RecVersion</param>
        /// <param name="parentDispCatalogName">Recorder DispCatalogName</param>
        /// <param name="resolution">Resolution</param>
        /// <param name="rate">Rate</param>
        /// <param name="imageQuality">ImageQuality</param>
        /// <param name="audioRecording">AudioRecording</param>
        /// <param name="ratio">Ratio</param>
        /// <param name="eqType">Device Setting</param>
        /// <returns></returns>
        private static AdvancedSettingViewModel GetDeviceViewModelInfo(AdvancedSettingTreeNodeViewModel eq, CameraModel cam, RecProperties recProperty, System.Collections.Generic.Dictionary<string, string> setDataDic, string catalogName, string dispCatalogName, string version, string recVersion, string parentDispCatalogName, int resolution, int rate, int imageQuality, int audioRecording, RatioType ratio, EquipmentSettingType eqType, bool isOffline, string dispCatalogNameRec, string recCameraName, int smartCoding, int compressionTechnology)
        {
            // Every later step fills this one instance. Sections whose conditions do not hold
            // leave their item tables unassigned here, so those tables keep whatever value the new
            // instance started with.
            AdvancedSettingViewModel advancedSettingViewModel = new AdvancedSettingViewModel();

            #region Device Common
            // A node with a parent is a child device, so its recorder is the parent node. A node
            // without a parent is treated as the recorder itself. The compression section later
            // reads ParentDeviceInfo.RecorderInfo, so this assignment must come before it.
            if (eq.Parent != null)
            {
                // Child device.
                advancedSettingViewModel.ParentDeviceInfo = eq.Parent;
            }
            else
            {
                // Recorder.
                advancedSettingViewModel.ParentDeviceInfo = eq;
            }
            // DeviceInfo is the camera model passed in. It is not necessarily eq.CamModel, which
            // the authentication section reads instead.
            advancedSettingViewModel.DeviceInfo = cam;
            advancedSettingViewModel.IsOffline = isOffline;
            // The address, port, display model name, titles and pan-tilt type are copied straight
            // from the camera model, with no checks or conversion.
            advancedSettingViewModel.IPAddress = cam.IPAddress;
            advancedSettingViewModel.PortNumber = cam.HttpPortNo;
            advancedSettingViewModel.Model = cam.DispCatalogName;
            // SearchModelName is the key for every later model lookup: the camera info, the
            // V-series check, the support check, compression, rate and quality.
            advancedSettingViewModel.SearchModelName = dispCatalogNameRec; // 機種名には隠面名も反映されているので機種があるか検索するにはこちらを使う
            advancedSettingViewModel.CameraTitle = cam.CameraName;
            // Two titles are kept apart: the one the recorder reports, which comes in as a
            // parameter, and the one held in the camera model.
            advancedSettingViewModel.RecorderCameraTitle = recCameraName;
            advancedSettingViewModel.AsmCameraTitle = cam.CameraName;
            advancedSettingViewModel.CameraType = cam.PanTiltType;
            // This default is the final value for any device type other than Camera. For cameras
            // it can be replaced in the live-source section and forced back to 1 further down.
            advancedSettingViewModel.Live = 1; // Live = HTTP
            // The ID depends only on the parent's display catalog name. Later code treats 0 as "no
            // recorder model": with 0, the support check is skipped and no audio recording rows
            // are built.
            int recoderModelID = GetRecorderModelIDForSetBin(parentDispCatalogName);

            // Width and height stay 0 unless both lookups below succeed. In that case zeros are
            // what GetCamInfo receives.
            int width = 0;
            int height = 0;

            // Maps the recorder model, the resolution index and the recorder version to a
            // recording-parameter record, whose resolution ID is then resolved to pixel
            // dimensions.
            recparameter recParameter = CameraSettingManager.Instance.GetRecParamRecId(recoderModelID, resolution, recVersion);
            if (recParameter != null)
            {
                resolution resolutionInfo = CameraSettingManager.Instance.GetResolutionByID(recParameter.resolutionid);
                if (resolutionInfo != null)
                {
                    width = resolutionInfo.width;
                    height = resolutionInfo.height;
                }
            }

            advancedSettingViewModel.CompressionTechnology = compressionTechnology;

            // カメラ情報を取得
            CameraSettingManager.CamInfo camInfo = CameraSettingManager.Instance.GetCamInfo(advancedSettingViewModel.SearchModelName, advancedSettingViewModel.DeviceInfo.CompressType, width, height, smartCoding);

            // Cameras take the long branch. A device that IsNetworkMic recognises takes the else
            // branch, which only sets audio-related values.
            if (!IsNetworkMic(dispCatalogName))
            {
                #region Camera Type
                // The row order here is the order shown in the pan-tilt dropdown. Each row pairs
                // the icon for that type with its resource text and the type as its Value.
                advancedSettingViewModel.CameraTypeItem = new DataTable();
                advancedSettingViewModel.CameraTypeItem.Columns.Add("CameraIcon", typeof(Brush));
                advancedSettingViewModel.CameraTypeItem.Columns.Add("Text", typeof(string));
                advancedSettingViewModel.CameraTypeItem.Columns.Add("Value", typeof(int));
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Normal), SettingMessageResource.EQP_CTL_PANTILTTYPE_0, PanTiltType.Normal);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Top), SettingMessageResource.EQP_CTL_PANTILTTYPE_8, PanTiltType.Top);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.DeskTop), SettingMessageResource.EQP_CTL_PANTILTTYPE_9, PanTiltType.DeskTop);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.DuctTop), SettingMessageResource.EQP_CTL_PANTILTTYPE_10, PanTiltType.DuctTop);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.FullView), SettingMessageResource.EQP_CTL_PANTILTTYPE_5, PanTiltType.FullView);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Focus), SettingMessageResource.EQP_CTL_PANTILTTYPE_7, PanTiltType.Focus);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Wall), SettingMessageResource.EQP_CTL_PANTILTTYPE_12, PanTiltType.Wall);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Dome), SettingMessageResource.EQP_CTL_PANTILTTYPE_11, PanTiltType.Dome);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Ceil), SettingMessageResource.EQP_CTL_PANTILTTYPE_16, PanTiltType.Ceil);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.HalfDome), SettingMessageResource.EQP_CTL_PANTILTTYPE_17, PanTiltType.HalfDome);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.CompactDuctTop), SettingMessageResource.EQP_CTL_PANTILTTYPE_23, PanTiltType.CompactDuctTop);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.WallHalfDome), SettingMessageResource.EQP_CTL_PANTILTTYPE_30, PanTiltType.WallHalfDome);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.WallFullView), SettingMessageResource.EQP_CTL_PANTILTTYPE_31, PanTiltType.WallFullView);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.CeilHalfDome), SettingMessageResource.EQP_CTL_PANTILTTYPE_32, PanTiltType.CeilHalfDome);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.DuctTopFullView), SettingMessageResource.EQP_CTL_PANTILTTYPE_24, PanTiltType.DuctTopFullView);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Full180), SettingMessageResource.EQP_CTL_PANTILTTYPE_1, PanTiltType.Full180);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Ceil180), SettingMessageResource.EQP_CTL_PANTILTTYPE_3, PanTiltType.Ceil180);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.Wall180), SettingMessageResource.EQP_CTL_PANTILTTYPE_4, PanTiltType.Wall180);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.CeilFullView), SettingMessageResource.EQP_CTL_PANTILTTYPE_25, PanTiltType.CeilFullView);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.VZoom), SettingMessageResource.EQP_CTL_PANTILTTYPE_19, PanTiltType.VZoom);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.VZoomCoax), SettingMessageResource.EQP_CTL_PANTILTTYPE_199, PanTiltType.VZoomCoax);
                advancedSettingViewModel.CameraTypeItem.Rows.Add(ResourceAssistant.GetCameraIcon((int)PanTiltType.VZoomRs485), SettingMessageResource.EQP_CTL_PANTILTTYPE_200, PanTiltType.VZoomRs485);
                #endregion

                #region LIVEの画像取得方法(全機種共通)

                // Only the Camera setting type gets a live-source list and an authentication list.
                // Other types keep Live = 1 and copy authentication straight from the node's
                // camera model.
                if (eqType == EquipmentSettingType.Camera)
                {
                    if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(advancedSettingViewModel.SearchModelName))
                    {
                        // For V-series models a constant decides whether the second live-source
                        // row is offered. When it is 0, both rows are added and the camera's
                        // stored GetTarget is used. Any other value leaves a single HTTP row and
                        // forces Live to 1.
                        int lookResult = ConstantManager.Instance.GetAsInt("VSeriesLiveImageSourceMode");
                        advancedSettingViewModel.LiveItem = new DataTable();
                        advancedSettingViewModel.LiveItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.LiveItem.Columns.Add("Value", typeof(int));
                        advancedSettingViewModel.LiveItem.Rows.Add(SettingMessageResource.EQP_CTL_GETTARGET_1, 1);
                        if (lookResult == 0)
                        {
                            advancedSettingViewModel.LiveItem.Rows.Add(SettingMessageResource.EQP_CTL_GETTARGET_20, 2);
                            advancedSettingViewModel.Live = cam.GetTarget;
                        }
                        else
                        {
                            advancedSettingViewModel.Live = 1; // GetTarget = HTTP
                        }
                    }
                    else
                    {
                        // Models outside the V series always get both live-source rows, and the
                        // stored GetTarget becomes the selection.
                        advancedSettingViewModel.LiveItem = new DataTable();
                        advancedSettingViewModel.LiveItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.LiveItem.Columns.Add("Value", typeof(int));
                        advancedSettingViewModel.LiveItem.Rows.Add(SettingMessageResource.EQP_CTL_GETTARGET_1, 1);
                        advancedSettingViewModel.LiveItem.Rows.Add(SettingMessageResource.EQP_CTL_GETTARGET_20, 2);
                        advancedSettingViewModel.Live = cam.GetTarget;
                    }
                    // Both values go in by ref. authenticationIsEnabled starts at 0 and temp
                    // starts at the node's stored authentication. GetAuthenticationItem may change
                    // either one before they are copied onto the view model.
                    int authenticationIsEnabled = 0;
                    int temp = (int)eq.CamModel.Authentication;
                    // The fourth argument is true only for a camera that already has a non-zero
                    // CameraId.
                    advancedSettingViewModel.AuthenticationItem = DeviceSettingAssistant.GetAuthenticationItem(eq.EquipmentType, eq.CamModel.DispCatalogName, eq.CamModel.CatalogName, eq.CamModel.CameraId != 0, eq.OffLineFlag, ref authenticationIsEnabled, ref temp);
                    advancedSettingViewModel.Authentication = temp;
                    advancedSettingViewModel.AuthenticationIsEnabled = authenticationIsEnabled;
                }
                else
                {
                    // 子機設定 color、albinoxは「0」固定
                    advancedSettingViewModel.Authentication = (int)eq.CamModel.Authentication;
                }
                #endregion

                // If recoderModelID is 0, IsSupportedCamera is not set here and keeps the value it
                // had when the view model was created.
                int _recoderModelId = recoderModelID;
                if (_recoderModelId != 0)
                {
                    advancedSettingViewModel.IsSupportedCamera = RecorderSettingManager.Instance.IsSupportModel(parentDispCatalogName, recVersion, advancedSettingViewModel.SearchModelName);
                    APLog.PrintEx("ASM300", APLog.LogLevel.DEBUG, "Recorder:" + parentDispCatalogName + ", Recorder Version:" + recVersion + ", Camera Model:" + advancedSettingViewModel.SearchModelName + ", IsSupportedCamera = " + advancedSettingViewModel.IsSupportedCamera);
                }
                // This override runs after the live-source section, so it wins over any GetTarget
                // chosen there. Generic "other" cameras and cameras the recorder does not support
                // are locked to HTTP with the live choice disabled. Because of this, the SSL list
                // below is not built for them.
                if ((cam.CatalogName == "other") ||
                    (CameraSettingManager.Instance.IsOtherCamera(cam.DispCatalogName)) ||
                    (!advancedSettingViewModel.IsSupportedCamera))
                {
                    advancedSettingViewModel.LiveIsEnabled = 0;
                    advancedSettingViewModel.Live = 1; // GetTarget = HTTP
                }
                #region 圧縮方式
                // GetCompressType may change compress through ref. Its result replaces the
                // CompressionTechnology assigned before the branch, and that new value is what the
                // MOR and SmartCoding sections test later.
                int compress = advancedSettingViewModel.DeviceInfo.CompressType;
                advancedSettingViewModel.CompressionTechnologyItem = GetCompressType(advancedSettingViewModel.SearchModelName,
                                                                                    _recoderModelId,
                                                                                    recVersion,
                                                                                    advancedSettingViewModel.ParentDeviceInfo.RecorderInfo.DispCatalogName,
                                                                                    advancedSettingViewModel.ParentDeviceInfo.OffLineFlag,
                                                                                    ref compress);
                advancedSettingViewModel.CompressionTechnology = compress;
                #endregion

                #region フレームレート
                int rateValue = rate;
                // Rate starts from the caller's value and GetRate may adjust it. The two zero
                // arguments are passed as they stand, and camInfo's rate data is passed only when
                // camInfo exists.
                advancedSettingViewModel.RateItem = GetRate(advancedSettingViewModel.SearchModelName,
                                                            (CompressType)advancedSettingViewModel.DeviceInfo.CompressType,
                                                            0,
                                                            0,
                                                            ref rateValue,
                                                            (camInfo == null) ? null : camInfo.rate,
                                                            false);
                advancedSettingViewModel.Rate = rateValue;
                // There are three outcomes. With camInfo, rate data and offline mode, the default
                // rate from camInfo wins. With camInfo online, GetRate's value stays. Without
                // camInfo, the first row's Value is used if the table has one.
                if (camInfo != null)
                {
                    if ((camInfo.rate != null) && isOffline)
                    {
                        advancedSettingViewModel.Rate = camInfo.rate.defrate.value;
                    }
                }
                else
                {
                    if ((advancedSettingViewModel.RateItem != null) && (advancedSettingViewModel.RateItem.Rows.Count > 0))
                    {
                        if (2 <= advancedSettingViewModel.RateItem.Rows[0].ItemArray.Length)
                        {
                            // ItemArray[1] is the Value column, so for a first row ("x", 15) Rate
                            // becomes 15. The cast unboxes directly, so it needs that column to
                            // hold a boxed int.
                            advancedSettingViewModel.Rate = (int)advancedSettingViewModel.RateItem.Rows[0].ItemArray[1];
                        }
                    }
                }
                #endregion

                #region 画質設定(JPEG RESOLUTION)

                // This helper, and the refresh, stream, internet-mode and auto-tracking helpers
                // below, receive the final Live value as a LiveTargetType. They must therefore run
                // after the override at the support check. They take DeviceInfo.CompressType, not
                // the value GetCompressType just returned.
                int resolutionType = advancedSettingViewModel.DeviceInfo.ResolutionType;
                advancedSettingViewModel.JpegResolutionItem = GetJpegResolution(catalogName,
                                                                                dispCatalogName,
                                                                                version,
                                                                                eqType,
                                                                                (CompressType)advancedSettingViewModel.DeviceInfo.CompressType,
                                                                                (AdvancedSettingViewModel.LiveTargetType)advancedSettingViewModel.Live,
                                                                                ref resolutionType);
                advancedSettingViewModel.JpegResolution = resolutionType;
                #endregion

                #region カメラLIVE画像の更新速度

                // The refresh speed is a float. It starts from the camera's stored frame rate and
                // may be adjusted by GetJpegRefresh.
                float frameRateSpeed = advancedSettingViewModel.DeviceInfo.FrameRate;
                advancedSettingViewModel.GetJpegImageUpdateSpeedItem = GetJpegRefresh(catalogName,
                                                                                    dispCatalogName,
                                                                                    version,
                                                                                    eqType,
                                                                                    (CompressType)advancedSettingViewModel.DeviceInfo.CompressType,
                                                                                    (AdvancedSettingViewModel.LiveTargetType)advancedSettingViewModel.Live,
                                                                                    ref frameRateSpeed);
                advancedSettingViewModel.GetJpegImageUpdateSpeed = frameRateSpeed;
                #endregion

                #region ストリーム種別
                // Unlike the sections around it, the stream-type lookup reads catalog name,
                // display name and version from DeviceInfo, not from the method parameters.
                int streamType = advancedSettingViewModel.DeviceInfo.StreamType;
                advancedSettingViewModel.StreamTypeItem = GetStreamType(advancedSettingViewModel.DeviceInfo.CatalogName,
                                                                        advancedSettingViewModel.DeviceInfo.DispCatalogName,
                                                                        advancedSettingViewModel.DeviceInfo.VersionNo,
                                                                        eqType,
                                                                        (CompressType)advancedSettingViewModel.DeviceInfo.CompressType,
                                                                        (AdvancedSettingViewModel.LiveTargetType)advancedSettingViewModel.Live,
                                                                        ref streamType);
                advancedSettingViewModel.StreamType = streamType;
                #endregion

                #region インターネットモード
                // The internet-mode list depends only on setting type, stored compression and live
                // source, not on any model name.
                int internetModeType = advancedSettingViewModel.DeviceInfo.InternetModeType;
                advancedSettingViewModel.InterNetModeItem = GetInternetModeItem(eqType,
                                                                                (CompressType)advancedSettingViewModel.DeviceInfo.CompressType,
                                                                                (AdvancedSettingViewModel.LiveTargetType)advancedSettingViewModel.Live,
                                                                                ref internetModeType);
                advancedSettingViewModel.InterNetMode = internetModeType;
                #endregion

                #region Device Setting Only
                // SSL choices exist only for Camera or VZoomCoax devices, and only while
                // LiveIsEnabled is 1. That value is set to 0 above for unsupported or generic
                // cameras, so they get no SSL list.
                if ((eqType == EquipmentSettingType.Camera) || (eqType == EquipmentSettingType.VZoomCoax))
                {
                    #region カメラ通信方式
                    if (advancedSettingViewModel.LiveIsEnabled == 1)
                    {
                        advancedSettingViewModel.SSLItem = new DataTable();
                        advancedSettingViewModel.SSLItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.SSLItem.Columns.Add("Value", typeof(int));
                        advancedSettingViewModel.SSLItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, false);
                        advancedSettingViewModel.SSLItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, true);
                        // The selection is the camera model's stored Ssl value. Rows pair the
                        // first resource text with false and the second with true.
                        advancedSettingViewModel.SSL = advancedSettingViewModel.DeviceInfo.Ssl;
                    }
                    #endregion
                }
                // The cipher list is built only when the recorder model ID matches one of these
                // four values. For every other recorder, CipherItem and Cipher are not touched
                // here.
                if ((_recoderModelId == (int)RecorderModelIDManager.RecorderModelID.WJNXL204) ||
                    (_recoderModelId == (int)RecorderModelIDManager.RecorderModelID.WJNXL208) ||
                    (_recoderModelId == (int)RecorderModelIDManager.RecorderModelID.WJNXL304) ||
                    (_recoderModelId == (int)RecorderModelIDManager.RecorderModelID.WJNXL308))
                {
                    #region Cipher
                    advancedSettingViewModel.CipherItem = new DataTable();
                    advancedSettingViewModel.CipherItem.Columns.Add("Text", typeof(string));
                    advancedSettingViewModel.CipherItem.Columns.Add("Value", typeof(int));
                    advancedSettingViewModel.CipherItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, false);
                    advancedSettingViewModel.CipherItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, true);
                    advancedSettingViewModel.Cipher = advancedSettingViewModel.DeviceInfo.Cipher;
                    #endregion
                }
                #endregion

                #region MIO-UT100 Internal Recording Option
                #region 自動追尾機能（MIOライブ専用）
                // Auto tracking follows the same ref pattern: it starts from the stored value, and
                // GetAutoTracking builds the list and may change the selection.
                int autoTracking = advancedSettingViewModel.DeviceInfo.AutoTracking;
                advancedSettingViewModel.AutoTrackingItem = GetAutoTracking(catalogName,
                                                                            dispCatalogName,
                                                                            version,
                                                                            eqType,
                                                                            (AdvancedSettingViewModel.LiveTargetType)advancedSettingViewModel.Live,
                                                                            ref autoTracking);
                advancedSettingViewModel.AutoTracking = autoTracking;
                #endregion

                #region 画質（MIOライブ専用）
                // Quality starts from the caller's imageQuality. camInfo's quality data is passed
                // only when camInfo exists, and GetQuality may change qualityID.
                int qualityID = imageQuality;
                advancedSettingViewModel.ImageQualityItem = GetQuality(advancedSettingViewModel.SearchModelName,
                                                                        (CompressType)advancedSettingViewModel.DeviceInfo.CompressType,
                                                                        0,
                                                                        0,
                                                                        _recoderModelId,
                                                                        ref qualityID,
                                                                        (camInfo == null) ? null : camInfo.quality);
                advancedSettingViewModel.ImageQuality = qualityID;
                #endregion

                #region 録音設定（MIO録画専用）
                // Audio rows are built only when camInfo exists and its isecording flag is true.
                // With recorder ID 0 the item is set to null. If the flag is false,
                // AudioRecordingItem is left as it was.
                if ((camInfo != null) && ((bool)camInfo.isecording))
                {
                    if (_recoderModelId != 0)
                    {
                        advancedSettingViewModel.AudioRecordingItem = new DataTable();
                        advancedSettingViewModel.AudioRecordingItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.AudioRecordingItem.Columns.Add("Value", typeof(int));
                        advancedSettingViewModel.AudioRecordingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, false);
                        advancedSettingViewModel.AudioRecordingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, true);
                        advancedSettingViewModel.AudioRecording = audioRecording;
                    }
                    else
                    {
                        advancedSettingViewModel.AudioRecordingItem = null;
                    }
                }
                #endregion
                #endregion

                #region SmartMOR
                // The MOR section runs only when the SmartMOR option is present in the option
                // list. The device must also be a child device or sit under one of the two
                // recorder model IDs tested below.
                if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.SmartMOR))
                {
                    if ((_recoderModelId == (int)RecorderModelIDManager.RecorderModelID.WJNXPFullHD) ||
                        (_recoderModelId == (int)RecorderModelIDManager.RecorderModelID.WJNXL204) ||
                        (eqType == EquipmentSettingType.ChildDevice))
                    {
                        bool mORItemTemp = false;
                        // The MOR dropdown exists only for MPEG4 or H264, judged by the
                        // compression chosen earlier. The first resource text maps to 2 and the
                        // second to 1.
                        if ((advancedSettingViewModel.CompressionTechnology == (int)CompressType.MPEG4) ||
                            (advancedSettingViewModel.CompressionTechnology == (int)CompressType.H264))
                        {
                            advancedSettingViewModel.MORItem = new DataTable();
                            advancedSettingViewModel.MORItem.Columns.Add("Text", typeof(string));
                            advancedSettingViewModel.MORItem.Columns.Add("Value", typeof(int));
                            advancedSettingViewModel.MORItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2);
                            advancedSettingViewModel.MORItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                            mORItemTemp = true;
                        }

                        // MOR becomes 1 only when the camera's PC-MOR flag is set and the table
                        // was built. Every other case gives 2, including compressions for which no
                        // MOR table exists.
                        if (cam.PCMOREnableFlag && mORItemTemp)
                        {
                            advancedSettingViewModel.MOR = 1;
                        }
                        else
                        {
                            advancedSettingViewModel.MOR = 2;
                        }

                        #region 初期学習レート
                        advancedSettingViewModel.MORInitItem = new DataTable();
                        advancedSettingViewModel.MORInitItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.MORInitItem.Columns.Add("Value", typeof(int));
                        // The learning-rate rows depend on the PCMORComponent frame rate. At rate
                        // 1, the "30" label maps to 4; at rate 5, the same label maps to 20; any
                        // other rate gives the single row "33" mapped to 65. Labels are numbers
                        // joined to a unit resource string.
                        if (PCMORComponent.Instance.PcMorFrameRate == 1)
                        {
                            advancedSettingViewModel.MORInitItem.Rows.Add("30" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 4);
                            advancedSettingViewModel.MORInitItem.Rows.Add("60" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 7);
                            advancedSettingViewModel.MORInitItem.Rows.Add("100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 13);
                            advancedSettingViewModel.MORInitItem.Rows.Add("200" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 26);
                            advancedSettingViewModel.MORInitItem.Rows.Add("300" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 38);
                        }
                        else if (PCMORComponent.Instance.PcMorFrameRate == 5)
                        {
                            advancedSettingViewModel.MORInitItem.Rows.Add("30" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 20);
                            advancedSettingViewModel.MORInitItem.Rows.Add("60" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 38);
                            advancedSettingViewModel.MORInitItem.Rows.Add("100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 65);
                        }
                        else
                        {
                            advancedSettingViewModel.MORInitItem.Rows.Add("33" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 65);
                        }
                        // The selection is copied from the camera model as it is. It is not
                        // matched against the rows just built.
                        advancedSettingViewModel.MORInit = cam.PCMORInitialLearn;
                        #endregion

                        #region 通常学習レート
                        advancedSettingViewModel.MORNormalItem = new DataTable();
                        advancedSettingViewModel.MORNormalItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.MORNormalItem.Columns.Add("Value", typeof(int));
                        // The normal learning rate uses the same three frame-rate cases. For
                        // example, the "300" label maps to 13 at rate 1 and to 65 at rate 5, and
                        // any other rate gives only "100" mapped to 65.
                        if (PCMORComponent.Instance.PcMorFrameRate == 1)
                        {
                            advancedSettingViewModel.MORNormalItem.Rows.Add("100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 4);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("180" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 7);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("240" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 10);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("300" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 13);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("600" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 26);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("900" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 38);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("1200" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 52);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("1500" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 65);
                        }
                        else if (PCMORComponent.Instance.PcMorFrameRate == 5)
                        {
                            advancedSettingViewModel.MORNormalItem.Rows.Add("100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 20);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("180" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 38);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("240" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 52);
                            advancedSettingViewModel.MORNormalItem.Rows.Add("300" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 65);
                        }
                        else
                        {
                            advancedSettingViewModel.MORNormalItem.Rows.Add("100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, 65);
                        }
                        advancedSettingViewModel.MORNormal = cam.PCMORNormalLearn;
                        #endregion
                    }
                }
                #endregion

                // 首振り端末を見分けている
                #region 三上
                if ((cam.CatalogName != null) && (cam.VersionNo != null) && ("True" == EquipmentManager.Instance.GetEquipmentType(cam.CatalogName, cam.VersionNo).GetInfo("SwivelControl")))
                {
                    // Either the equipment type reports "False" for CapabilityInfo, or the
                    // capability check accepts this display name and version. In both cases the
                    // Mikami list is built, with 2 for the first resource text and 1 for the
                    // second.
                    if (("False" == EquipmentManager.Instance.GetEquipmentType(cam.CatalogName, cam.VersionNo).GetInfo("CapabilityInfo")) ||
                        (CapabilityInfoCommon.CheckMikamiFunction(cam.DispCatalogName, cam.VersionNo)))
                    {
                        advancedSettingViewModel.MikamiItem = new DataTable();
                        advancedSettingViewModel.MikamiItem.Columns.Add("Text", typeof(string));
                        advancedSettingViewModel.MikamiItem.Columns.Add("Value", typeof(int));
                        advancedSettingViewModel.MikamiItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2);
                        advancedSettingViewModel.MikamiItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                        advancedSettingViewModel.Mikami = cam.Mikami;
                    }
                }
                #endregion


                #region SmartCoding
                // This tests the compression chosen by GetCompressType. Any other compression sets
                // SmartCodingItem to null, while SmartCoding itself is left unchanged.
                if (advancedSettingViewModel.CompressionTechnology == (int)CompressType.H264)
                {
                    advancedSettingViewModel.SmartCodingItem = new DataTable();
                    advancedSettingViewModel.SmartCodingItem.Columns.Add("Text", typeof(string));
                    advancedSettingViewModel.SmartCodingItem.Columns.Add("Value", typeof(int));
                    advancedSettingViewModel.SmartCodingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0048, 0);
                    advancedSettingViewModel.SmartCodingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0049, 1);
                    // The selected value is the caller's smartCoding argument, not a value read
                    // from the camera model.
                    advancedSettingViewModel.SmartCoding = smartCoding;
                }
                else
                {
                    advancedSettingViewModel.SmartCodingItem = null;
                }
                #endregion
            }
            else // network mic用 
            {
                // A microphone gets the default stream-1 resolution and audio compression. None of
                // the camera dropdowns above are built for it.
                advancedSettingViewModel.Stream1Resolution = (int)Stream1Resolution.Default;
                // オーディオ方式
                advancedSettingViewModel.CompressionTechnology = (int)CompressType.AUDIO;

                //AV同期オフセット補正
                int tempAVTimingCorrection = 2;
                // The linkage is looked up only for a microphone that already has a non-zero
                // CameraId. An unregistered one keeps the value 2, which matches the first row
                // below.
                if (advancedSettingViewModel.DeviceInfo.CameraId != 0)
                {
                    NetworkMicModel linkNetworkMicInfo = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetMicLinkageInfo(advancedSettingViewModel.DeviceInfo.CameraId, ref linkNetworkMicInfo, true);

                    // If the lookup leaves linkNetworkMicInfo null, the null-conditional
                    // comparison is false and the value stays 2. Only an explicit true revision
                    // selects 1, the second row.
                    if (linkNetworkMicInfo?.AVTimingRevision == true)
                    {
                        tempAVTimingCorrection = 1;
                    }
                }
                advancedSettingViewModel.AVTimingCorrectionItem = new DataTable();
                advancedSettingViewModel.AVTimingCorrectionItem.Columns.Add("Text", typeof(string));
                advancedSettingViewModel.AVTimingCorrectionItem.Columns.Add("Value", typeof(int));
                advancedSettingViewModel.AVTimingCorrectionItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2);
                advancedSettingViewModel.AVTimingCorrectionItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                advancedSettingViewModel.AVTimingCorrection = tempAVTimingCorrection;
            }
            #endregion

            // 機材IDからフォーマット情報を検索して取得
            // なければnullが入っている
            CreateCameraInfo(ref advancedSettingViewModel, setDataDic, catalogName, dispCatalogName, version, recVersion, recoderModelID, resolution, smartCoding);

            // CreateCameraInfo receives the model by ref, so the instance returned here is
            // whatever that call leaves in the variable. That call gets the raw resolution index
            // and smartCoding, not the width and height looked up above.
            return advancedSettingViewModel;
        }

        #endregion
    }
}
