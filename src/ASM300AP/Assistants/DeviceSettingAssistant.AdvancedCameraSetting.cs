/*
 * Builds the pick-list tables and starting values for a camera's advanced recording settings form,
 * and adds two private helpers that trace-log a key/value set and add an encode_type entry to CGI
 * parameters. GetAdvancedCameraSetting is the entry point. It reads the camera flags, fills the
 * view model with DataTables from the Create...Items builders, works out each stream's resolution
 * list, and then writes default selections. Every table has a string "Text" column for display and
 * a "Value" column for the stored setting. Those defaults must therefore match a Value that the
 * matching list contains. When the audio-monitoring flag is set, only the microphone list is
 * built, but the default values are still written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Lorvolin.Bus.Asx.FW;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.DataModel;
using SBL = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource;
using SRE = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingResource;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    public static partial class DeviceSettingAssistant
    {
        #region Private Methods 

        ///<summary>
        ///カメラ録画設定の[アドバンスド]セットデータ出力処理
        ///</summary>
        ///<param name="setdata">CAM_SETデータ</param>
        ///<history>2014/07/15 アドバンスド導入</history>
        private static void OutputSetData(Dictionary<string, string> setdata)
        {
            // Dumps the CAM_SET key/value pairs at Trace level. The whole body sits in a try block
            // so that a failure while logging, including a null dictionary reaching Count(), is
            // logged as an error and never reaches the caller.
            try
            {
                // Checks the log level first, so the count string and one string per pair are
                // built only when Trace output would actually be written.
                if (APLog.CheckWritableApLogLevel(APLog.LogLevel.Trace))
                {
                    //開始ログ:インスタンス変数セット値
                    APLog.PrintEx("ASM300", APLog.LogLevel.Trace, "SetData : Count = " + setdata.Count());

                    // Writes one line per entry in the form "key : value", in the dictionary's
                    // enumeration order, after the count line above, which uses a different
                    // category tag.
                    foreach (var item in setdata)
                    {
                        APLog.PrintEx("DataModel", APLog.LogLevel.Trace, item.Key + " : " + item.Value);
                    }
                }
            }
            catch (System.Exception exception)
            {
                // The error is logged at Trace level like the data, so it is seen only when Trace
                // logging is enabled.
                APLog.PrintEx("DataModel", APLog.LogLevel.Trace, "Error:" + exception);
            }
        }

        /// <summary>
        /// Adds an "encode_type" parameter under cgikey, but only for models that
        /// CameraSettingManager reports as H.265-capable; for other models the dictionary is left
        /// unchanged. Dictionary indexing and Add require that cgiList already holds an entry for
        /// cgikey and that the inner dictionary has no "encode_type" key yet, otherwise the
        /// standard Dictionary exceptions are thrown.
        /// </summary>
        private static void SetCgiEncodeType(Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel camData, string cgikey, ref Dictionary<string, Dictionary<string, string>> cgiList)
        {
            // The capability check uses SearchModelName rather than Model, so the result depends
            // on the name that the caller has put into that property.
            if (CameraSettingManager.Instance.CheckH265Function(camData.SearchModelName))
            {
                // Only an exact match with eCompressMpegH265 gives "2"; any other compression
                // value on an H.265-capable model, including one not listed in the enum, falls
                // through and is sent as "1".
                if (camData.CompressionTechnology == (int)Logic.Equipments.CompressType.eCompressMpegH265)
                {
                    cgiList[cgikey].Add("encode_type", "2");
                }
                else
                {
                    cgiList[cgikey].Add("encode_type", "1");
                }
            }
        }

        #endregion

        #region アドバンスド設定

        /// <summary>
        /// カメラアドバンスド設定共通情報、解像度情報の取得
        /// </summary>
        /// <param name="viewModel">[アドバンスド]編集用変数</param>
        /// <param name="reslist">解像度情報</param>
        /// <param name="modelID">RegistModel</param>
        /// <param name="info">[アドバンスド]情報</param>
        /// <param name="isFishEye">フィッシュアイカメラフラグ</param>
        /// <param name="isCropping">クロッピングカメラフラグ</param>
        /// <param name="isFourStream">チャンネル設定画面　映像出力４拡張対応フラグ</param>
        /// <param name="isPanTiltFlip">パン上下反転対応カメラフラグ</param>
        /// <param name="isMic">音声監視対応カメラフラグ</param>
        /// <param name="isQuoridor">クオリダールカメラフラグ</param>
        /// <param name="isNonAdvancedVariableBitRate">非アドバンスド可変ビットレートカメラフラグ</param>
        /// <param name="isMaster">子カメラ判別フラグ</param>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static void GetAdvancedCameraSetting(ref Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel viewModel,
                                                    out FW.Common.resolutionlist reslist,
                                                    int modelID,
                                                    CameraSettingManager.CamInfo info,
                                                    bool isFishEye,
                                                    bool isCropping,
                                                    bool isFourStream,
                                                    bool isPanTiltFlip,
                                                    bool isMic,
                                                    bool isQuoridor,
                                                    bool isNonAdvancedVariableBitRate,
                                                    bool isMaster = false)
        {
            // Sets the out parameter first so it is assigned on every path. In the
            // audio-monitoring branch it stays null, and it also stays null on any path where no
            // resolution list is found.
            reslist = null;

            // The non-audio branch builds every video-related list. The else branch builds only
            // the microphone sensitivity list, so the view model's other item tables keep whatever
            // they held before the call.
            if (isMic == false)
            {
                viewModel.OsdNameDispItem = CreateOpeNameDispItems();
                viewModel.OsdNameDispPosItem = CreateOpeNamePosItems();
                viewModel.TimeDispItem = CreateTimeDispItems();

                // The four-stream output image list is built only for fisheye or cropping cameras
                // that are not flagged as master. CreateFourStreamItems picks its rows by model
                // name, so it can return an empty table for an unknown model.
                if ((isFishEye || isCropping) && !isMaster)
                {
                    viewModel.FourStreamModeItem = CreateFourStreamItems(viewModel.Model);
                }

                // 解像度情報取得
                reslist = CameraSettingManager.Instance.GetAllResorution();

                // 親カメラだったら
                if (info != null)
                {
                    // 新方式で解像度情報取得
                    var resInfo = GetMpegH264ResolutionList(viewModel.SearchModelName,
                                                            (Logic.Equipments.CompressType)viewModel.DeviceInfo.CompressType,
                                                            0,
                                                            0,
                                                            viewModel,
                                                            modelID);
                    // When the model-specific lookup returns data, it replaces the general list
                    // just fetched. It also overwrites the default and the list inside
                    // info.resolution, so the CamInfo object passed in is changed for later users
                    // of it. If the lookup returns null, the general list from GetAllResorution is
                    // kept.
                    if (resInfo != null)
                    {
                        // モデルに依存する前提条件　STREAM1 STREAM2 の解像度テーブルとデフォルト値を
                        // 変更することで、STREAM3 STREAM4は制御しない
                        if (info.resolution != null)
                        {
                            info.resolution.defresolution = resInfo.defresolution;
                            info.resolution.resolutionlist = resInfo.resolutionlist;
                        }

                        // The replacement list is built fresh, with defaultid taken from the
                        // model-specific default entry and the resolution entries taken directly
                        // from the lookup result.
                        reslist = new FW.Common.resolutionlist();
                        reslist.defaultid = resInfo.defresolution.id;
                        reslist.resolution = resInfo.resolutionlist;
                    }

                }

                // When no resolution data was found, none of the stream resolution tables are
                // created, and the Stream resolution properties keep their earlier values.
                if (reslist != null)
                {
                    // Streams 1 and 2 always get a table. Streams 3 and 4 get one only when the
                    // camera supports four-stream output, so code reading Stream3ResolutionItem or
                    // Stream4ResolutionItem must allow for tables left over from before or never
                    // set.
                    viewModel.Stream1ResolutionItem = new DataTable();
                    viewModel.Stream1ResolutionItem.Columns.Add("Text", typeof(string));
                    viewModel.Stream1ResolutionItem.Columns.Add("Value", typeof(int));

                    viewModel.Stream2ResolutionItem = new DataTable();
                    viewModel.Stream2ResolutionItem.Columns.Add("Text", typeof(string));
                    viewModel.Stream2ResolutionItem.Columns.Add("Value", typeof(int));

                    if (isFourStream)
                    {
                        viewModel.Stream3ResolutionItem = new DataTable();
                        viewModel.Stream3ResolutionItem.Columns.Add("Text", typeof(string));
                        viewModel.Stream3ResolutionItem.Columns.Add("Value", typeof(int));

                        viewModel.Stream4ResolutionItem = new DataTable();
                        viewModel.Stream4ResolutionItem.Columns.Add("Text", typeof(string));
                        viewModel.Stream4ResolutionItem.Columns.Add("Value", typeof(int));
                    }

                    // Fills stream 1 with every resolution in list order. Stream1Resolution is set
                    // only when an entry's id equals defaultid. If no entry matches, the property
                    // keeps its previous value, even though the table is still filled.
                    foreach (var item in reslist.resolution)
                    {
                        if (item.id == reslist.defaultid)
                        {
                            viewModel.Stream1Resolution = item.id;
                        }

                        viewModel.Stream1ResolutionItem.Rows.Add(new object[] { item.display, item.id });
                    }

                    #region 撮影条件が同じときの解像度取得(本体カメラ・サブカメラ)

                    // In the master case, streams 2 to 4 get the same rows and the same default as
                    // stream 1. Stream 3 and 4 are filled only when their tables were created
                    // above under the same isFourStream flag.
                    if (isMaster == true)
                    {
                        //解像度情報取得
                        foreach (var item in reslist.resolution)
                        {
                            if (item.id == reslist.defaultid)
                            {
                                viewModel.Stream2Resolution = item.id;

                                if (isFourStream)
                                {
                                    viewModel.Stream3Resolution = item.id;
                                    viewModel.Stream4Resolution = item.id;
                                }
                            }
                            // The row is added for every entry, not only the default one, so
                            // streams 2 to 4 list exactly the same resolutions as stream 1.
                            viewModel.Stream2ResolutionItem.Rows.Add(new object[] { item.display, item.id });
                            if (isFourStream)
                            {
                                viewModel.Stream3ResolutionItem.Rows.Add(new object[] { item.display, item.id });
                                viewModel.Stream4ResolutionItem.Rows.Add(new object[] { item.display, item.id });
                            }
                        }
                    }
                    #endregion
                    else
                    {
                        #region 撮影条件が異なるときの解像度取得(サブカメラ)
                        // The other branch first resets every per-stream default to -1. The
                        // equality test passed to GetResolutionTableImagePattern below compares
                        // Stream1Resolution with this -1, so that part is true only when stream 1
                        // also holds -1.
                        viewModel.Stream1ResolutionDefault = -1;
                        viewModel.Stream2ResolutionDefault = -1;
                        viewModel.Stream3ResolutionDefault = -1;
                        viewModel.Stream4ResolutionDefault = -1;
                        // defaultIndex is filled by the image-pattern lookup, which is based on
                        // the resolution already chosen for stream 1. The same index is then
                        // passed to the table builder for streams 2, 3 and 4.
                        int defaultIndex = 0;
                        // Unlike the master lookup above, this one uses CompressionTechnology from
                        // the view model rather than DeviceInfo.CompressType. That means the
                        // compression the user has chosen decides which streams 2 to 4 resolutions
                        // are offered.
                        var resInfo = GetMpegH264ResolutionListImagePattern(viewModel.SearchModelName,
                                                                                (Logic.Equipments.CompressType)viewModel.CompressionTechnology,
                                                                                0,
                                                                                0,
                                                                                viewModel,
                                                                                modelID,
                                                                                viewModel.Stream1Resolution,
                                                                                ref defaultIndex);

                        // selectedValue is passed by reference in and out. The builder receives
                        // the stream's current resolution and returns the value to select in the
                        // new table, which is then written back to the property.
                        int selectedValue = viewModel.Stream2Resolution;
                        // The flag argument is true only when stream 1 still equals its default
                        // and the four-stream mode still equals FourStreamModeDefault.
                        // FourStreamModeDefault is updated near the end of this method, so at this
                        // point it holds the value left from before the call.
                        viewModel.Stream2ResolutionItem = GetResolutionTableImagePattern(resInfo.resolutionlist,
                                                                                            viewModel.Stream1Resolution == viewModel.Stream1ResolutionDefault && viewModel.FourStreamMode == viewModel.FourStreamModeDefault,
                                                                                            viewModel.Stream2ResolutionDefault,
                                                                                            defaultIndex,
                                                                                            ref selectedValue);
                        viewModel.Stream2Resolution = selectedValue;

                        // Streams 3 and 4 repeat the stream 2 steps with their own current value
                        // and default. selectedValue is reloaded from each stream's property
                        // first, so no stream's value carries over to the next.
                        if (isFourStream)
                        {
                            selectedValue = viewModel.Stream3Resolution;
                            viewModel.Stream3ResolutionItem = GetResolutionTableImagePattern(resInfo.resolutionlist,
                                                                                             viewModel.Stream1Resolution == viewModel.Stream1ResolutionDefault && viewModel.FourStreamMode == viewModel.FourStreamModeDefault,
                                                                                             viewModel.Stream3ResolutionDefault,
                                                                                             defaultIndex,
                                                                                             ref selectedValue);
                            viewModel.Stream3Resolution = selectedValue;

                            selectedValue = viewModel.Stream4Resolution;
                            viewModel.Stream4ResolutionItem = GetResolutionTableImagePattern(resInfo.resolutionlist,
                                                                                             viewModel.Stream1Resolution == viewModel.Stream1ResolutionDefault && viewModel.FourStreamMode == viewModel.FourStreamModeDefault,
                                                                                             viewModel.Stream4ResolutionDefault,
                                                                                             defaultIndex,
                                                                                             ref selectedValue);

                            viewModel.Stream4Resolution = selectedValue;
                        }
                        #endregion
                    }
                }

                // The streaming mode lists receive the non-advanced variable bit rate flag. When
                // it is true, value 3 is left out, so these tables can skip from 2 to 4.
                viewModel.StreamingMode1Item = CreateStreamingMode1Items(isNonAdvancedVariableBitRate);

                viewModel.Stream1MaxBitRateItem = CreateStream1MaxBitRateItems();

                viewModel.Stream1ControlPeriodItem = CreateStream1ControlPeriodItems();

                viewModel.Stream1ClientMaxBitRateItem = CreateStream1ClientMaxBitRateItems();

                viewModel.StreamingMode2Item = CreateStreamingMode2Items(isNonAdvancedVariableBitRate);

                viewModel.Stream2MaxBitRateItem = CreateStream2MaxBitRateItems();

                viewModel.Stream2ControlPeriodItem = CreateStream2ControlPeriodItems();

                viewModel.Stream2ClientMaxBitRateItem = CreateStream2ClientMaxBitRateItems();

                // The streaming mode, bit rate, control period and client rate lists for streams 3
                // and 4 are built only for four-stream cameras. Their default values are still
                // written further down in every case.
                if (isFourStream)
                {
                    viewModel.StreamingMode3Item = CreateStreamingMode3Items(isNonAdvancedVariableBitRate);

                    viewModel.Stream3MaxBitRateItem = CreateStream3MaxBitRateItems();

                    viewModel.Stream3ControlPeriodItem = CreateStream3ControlPeriodItems();

                    viewModel.Stream3ClientMaxBitRateItem = CreateStream3ClientMaxBitRateItems();

                    viewModel.StreamingMode4Item = CreateStreamingMode4Items(isNonAdvancedVariableBitRate);

                    viewModel.Stream4MaxBitRateItem = CreateStream4MaxBitRateItems();

                    viewModel.Stream4ControlPeriodItem = CreateStream4ControlPeriodItems();

                    viewModel.Stream4ClientMaxBitRateItem = CreateStream4ClientMaxBitRateItems();
                }

                if (isPanTiltFlip)
                {
                    viewModel.PanTiltFlipItem = CreatePanTiltFlipItems();
                }

                viewModel.RefreshIntervalItem = CreateRefreshIntervalItems();

                // The installation method list is skipped for both quoridor and fisheye cameras,
                // but the InstallationMethod value is still set to 0 below.
                if (!isQuoridor && !isFishEye)
                {
                    viewModel.InstallationMethodItem = CreateInstallationMethodItems();
                }

                // Image rotation options depend on the stream 1 resolution, so this must run after
                // the resolution step above. The builder returns the value to select through
                // selectedValue, and that becomes ImageRotation.
                if (isQuoridor)
                {
                    int selectedValue = 0;
                    viewModel.ImageRotationItem = CreateImageRotationItems(viewModel.Stream1Resolution, ref selectedValue);
                    viewModel.ImageRotation = selectedValue;
                }

                viewModel.SuperDynamic_WideDynamicItem = CreateSuperDynamic_WideDynamicItems();

                // Matches by substring with string.Contains, which is ordinal and case-sensitive.
                // Any model name that contains one of these codes anywhere counts as matching; for
                // example, "S4550" also matches names ending in "L" or "LM". The helper predicates
                // at the end add whole camera families.
                bool deviceNotSupportDarkCorrection =
                    /** S1XXX系 **/
                            viewModel.Model.Contains("S1110") || viewModel.Model.Contains("S1111") ||
                            viewModel.Model.Contains("S1112") || viewModel.Model.Contains("S1130") ||
                            viewModel.Model.Contains("S1131") || viewModel.Model.Contains("S1132") ||
                            viewModel.Model.Contains("S1432") ||
                    // IGNORE SPELLING
                    /** S15XX系 **/
                            viewModel.Model.Contains("S1510") || viewModel.Model.Contains("S1511") ||
                            viewModel.Model.Contains("S1531") ||
                    /** S2XXX系 **/
                            viewModel.Model.Contains("S2110") || viewModel.Model.Contains("S2111") ||
                            viewModel.Model.Contains("S2130") || viewModel.Model.Contains("S2131") ||
                            viewModel.Model.Contains("S2132") || viewModel.Model.Contains("S2211") ||
                            viewModel.Model.Contains("S2231") || viewModel.Model.Contains("S2511") ||
                            viewModel.Model.Contains("S2531") || viewModel.Model.Contains("S2532") ||
                            viewModel.Model.Contains("X6511") || viewModel.Model.Contains("X6531") ||
                    /** S6XXX系 **/
                            viewModel.Model.Contains("S6110") || viewModel.Model.Contains("S6111") ||
                            viewModel.Model.Contains("S6130") ||
                            viewModel.Model.Contains("S6131") || viewModel.Model.Contains("S6530") ||
                    /** S41XX系・S45XX系 **/
                            viewModel.Model.Contains("S4150") ||
                            viewModel.Model.Contains("S4550") || viewModel.Model.Contains("S4550L") ||
                            viewModel.Model.Contains("S4550LM") ||
                    /** 9mXシリーズ フィッシュアイカメラの場合 **/
                            FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(viewModel.Model) ||
                    /** 新型定点カメラAシリーズ **/
                            Fixed5MCameraCommon.isFixed5MCamera(viewModel.Model) ||
                    /** マルチセンサーカメラの場合 **/
                            MultiSensorCameraCommon.IsMultiSensorCamera(viewModel.Model) ||
                    /** ドーム新型カメラの場合 **/
                            CompactDomeCameraCommon.IsCompactDomeCamera(viewModel.Model) ||
                    /** 4KSTDカメラの場合 **/
                            Camera4kStdCommon.IsCamera4kStdCommon(viewModel.Model) ||
                    /** 屋外小型赤外線PTZカメラの場合 **/
                            IrPtzCameraCommon.IsIrPtzCameraCommon(viewModel.Model);

                /** 上記機種以外 **/
                if (deviceNotSupportDarkCorrection)
                {
                    // A null table marks dark correction as not available for these models, while
                    // DarkCorrection is still given the value 1 below.
                    viewModel.DarkCorrectionItem = null;  // アドバンスド設定の場合、暗部補正コンボボックス無効
                }
                else
                {
                    viewModel.DarkCorrectionItem = CreateDarkCorrectionItems();
                }
                // These seven lists are built for every non-audio camera, with no model check.
                viewModel.LumpDispItem = CreateLumpDispItems();
                viewModel.BackLightCorrectionItem = CreateBackLightCorrectionItems();
                viewModel.AmountOfLightControlItem = CreateAmountOfLightControlItems();
                viewModel.AutoSlowShutterItem = CreateSlowShutterItems();
                viewModel.SwitchingBlackAndWhiteItem = CreateSwitchingBlackAndWhiteItems();
                viewModel.VmdAlarmItem = CreateVmdAlarmItems();
                viewModel.VmdSensitivityItem = CreateVmdSensitivityItems();


                //マイク感度
                if (isMaster)
                    viewModel.MicSensitivityItem = CreateMicSensitivityItems();

                //スマートコーデック 
                viewModel.SmartCodingItem = new DataTable();
                // The smart coding list is built inline with the same Text/Value layout as the
                // builder methods. It has two entries, 0 and 1, and 0 is selected.
                viewModel.SmartCodingItem.Columns.Add("Text", typeof(string));
                viewModel.SmartCodingItem.Columns.Add("Value", typeof(int));
                viewModel.SmartCodingItem.Rows.Add(new object[] { SRE.ADVANCED_SETTING_INNER_SETUP_RECORDING_0048, 0 });
                viewModel.SmartCodingItem.Rows.Add(new object[] { SRE.ADVANCED_SETTING_INNER_SETUP_RECORDING_0049, 1 });
                viewModel.SmartCoding = 0;
            }
            else
            {
                //音声監視オン時
                viewModel.MicSensitivityItem = CreateMicSensitivityItems();

            }

            // Everything from here runs in both branches. In audio-monitoring mode these video
            // defaults are written even though no matching item tables were built.
            viewModel.OsdNameDisp = 0;
            viewModel.OsdName = string.Empty;
            viewModel.OsdNameDispPos = 0;

            viewModel.TimeDisp = 0;

            // Fisheye and cropping cameras start in output mode 1. Value 1 is in every non-empty
            // table that CreateFourStreamItems can return. Other cameras keep their existing
            // FourStreamMode.
            if (isFishEye || isCropping)
            {
                viewModel.FourStreamMode = 1;
            }

            // Copies the starting mode so that later comparisons can tell whether the user has
            // changed it. On the next call, the stream 2 to 4 resolution step compares against
            // this copy.
            viewModel.FourStreamModeDefault = viewModel.FourStreamMode;

            // Stream defaults, worked against the builders shown: mode 1 selects the fixed frame
            // rate row, max bit rate 1 selects the second row, and client max 1024 selects
            // "1024kbps*". The control period list holds StreamControlPeriodType values, so 24
            // selects a row only if one member has that underlying value.
            viewModel.StreamingMode1 = 1;
            viewModel.Stream1MaxBitRate = 1;
            viewModel.Stream1ControlPeriod = 24;
            viewModel.Stream1ClientMaxBitRate = 1024;
            viewModel.StreamingMode2 = 1;
            viewModel.Stream2MaxBitRate = 1;
            viewModel.Stream2ControlPeriod = 24;
            viewModel.Stream2ClientMaxBitRate = 1024;
            // Streams 3 and 4 get the same defaults as streams 1 and 2, even when the camera has
            // no four-stream support and their lists were not built.
            viewModel.StreamingMode3 = 1;
            viewModel.Stream3MaxBitRate = 1;
            viewModel.Stream3ControlPeriod = 24;
            viewModel.Stream3ClientMaxBitRate = 1024;
            viewModel.StreamingMode4 = 1;
            viewModel.Stream4MaxBitRate = 1;
            viewModel.Stream4ControlPeriod = 24;
            viewModel.Stream4ClientMaxBitRate = 1024;
            viewModel.RefreshInterval = 2;
            viewModel.InstallationMethod = 0;

            // PanTiltFlip is reset only for cameras that support it, matching the condition under
            // which its list was built. For other cameras the property is not touched.
            if (isPanTiltFlip)
            {
                viewModel.PanTiltFlip = 0;
            }

            viewModel.SuperDynamic_WideDynamic = 0;
            // DarkCorrection is set to 1 even for the models whose DarkCorrectionItem was set to
            // null above.
            viewModel.DarkCorrection = 1;
            viewModel.LumpDisp = 1;
            viewModel.BackLightCorrection = 1;
            viewModel.AmountOfLightControl = 1;
            viewModel.AutoSlowShutter = 2;
            viewModel.SwitchingBlackAndWhite = 1;
            viewModel.VmdAlarm = 0;
            viewModel.VmdSensitivity = 1;
            // Microphone sensitivity defaults to 3 in both branches, whether or not a
            // MicSensitivityItem table was built.
            viewModel.MicSensitivity = 3;
        }

        /// <summary>
        /// OSD名表示設定プルダウンリスト作成
        /// </summary>
        /// <returns>OSD名表示設定リストデータ</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateOpeNameDispItems()
        {
            // Two rows, values 0 and 1, where the row index equals the value. OsdNameDisp defaults
            // to 0, which is the first row.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013 /* "表示しない" */ ,0});
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0014 /* "常時表示" */ ,1});

            return table;
        }

        /// <summary>
        /// 時刻表示設定　プルダウンリスト作成
        /// </summary>
        /// <returns>時刻表示設定　プルダウンリストデータ</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateTimeDispItems()
        {
            // Three rows with values 0, 1 and 2 in order; the third row's label reuses the
            // resource key that appears in other lists. TimeDisp defaults to 0, the first row.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0013 /* "表示しない" */ ,0});
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0015 /* "時刻のみ表示" */ ,1});
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016 /* "時刻及び名前を表示する" */ ,2});

            return table;
        }

        /// <summary>
        /// OSD名表示位置設定プルダウンリスト作成
        /// </summary>
        /// <returns>OSD名表示位置設定プルダウンリストデータ</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateOpeNamePosItems()
        {
            // The display order is not the value order. The rows pair resource suffixes 0, 3, 1,
            // 4, 2, 5 with values 0, 1, 4, 5, 2, 3. For example, the third row shown stores 4.
            // Selection must therefore bind through the Value column, not the row index. The
            // default position 0 is the first row.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[]{SBL.SYS_CTL_BASIC_TEXT_SET_POSITION_0, 0});
            table.Rows.Add(new object[]{SBL.SYS_CTL_BASIC_TEXT_SET_POSITION_3, 1});
            table.Rows.Add(new object[]{SBL.SYS_CTL_BASIC_TEXT_SET_POSITION_1, 4});
            table.Rows.Add(new object[]{SBL.SYS_CTL_BASIC_TEXT_SET_POSITION_4, 5});
            table.Rows.Add(new object[]{SBL.SYS_CTL_BASIC_TEXT_SET_POSITION_2, 2});
            table.Rows.Add(new object[]{SBL.SYS_CTL_BASIC_TEXT_SET_POSITION_5, 3});
            return table;
        }

        /// <summary>
        /// 映像出力4拡張対応カメラの「映像出力画像」プルダウンリスト作成
        /// </summary>
        /// <param name="modelName">モデル名</param>
        /// <returns>「映像出力画像」プルダウンリスト</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateFourStreamItems(string modelName)
        {
            // The model name decides which output modes are offered. The branches are tested in
            // order and the first match wins. Matching is by substring, and a model that matches
            // no branch gets an empty table that still has its two columns. A null model name
            // makes Contains throw.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            // The first group offers all nine modes, values 1 to 9 in order.
            if (modelName.Contains("SFN480") || modelName.Contains("SFV481") || FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(modelName))
            {
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0001 /* "天井ボール+天井水平+天井下方+壁水平" */ ,1});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0002 /* "天井ボール+(天井水平+天井下方+壁水平)" */ ,2});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0003 /* "天井ボール+壁水平+壁下方+壁ボール" */ ,3});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0004 /* "天井ボール+(壁水平+壁下方+壁ボール)" */ ,4});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0005 /* "天井ボール(上)+天井ボール(下)+天井リング(上)+天井リング(下)" */ ,5});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0006 /* "壁ボール(上)+壁ボール(下)+天井+壁下方" */ ,6});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0007 /* "天井ボール(上)+天井ボール(下)+天井+壁下方" */ ,7});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0008 /* "壁ボール(上)+壁ボール(下)+エリア拡大" */ ,8});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0009 /* "天井ボール+壁ボール+天井+壁+壁下方" */ ,9});
            }
            else if (modelName.Contains("SF438") || modelName.Contains("SF448") || modelName.Contains("SW458"))
            {
                // This group offers seven modes; values 3 and 4 are left out. A saved mode of 3 or
                // 4 has no row here.
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0001 /* "天井ボール+天井水平+天井下方+壁水平" */ ,1});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0002 /* "天井ボール+(天井水平+天井下方+壁水平)" */ ,2});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0005 /* "天井ボール(上)+天井ボール(下)+天井リング(上)+天井リング(下)" */ ,5});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0006 /* "壁ボール(上)+壁ボール(下)+天井+壁下方" */ ,6});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0007 /* "天井ボール(上)+天井ボール(下)+天井+壁下方" */ ,7});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0008 /* "壁ボール(上)+壁ボール(下)+エリア拡大" */ ,8});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0009 /* "天井ボール+壁ボール+天井+壁+壁下方" */ ,9});
            }
            else if (modelName.Contains("S4150") || modelName.Contains("S4550") || modelName.Contains("S4550L") || modelName.Contains("S4550LM"))
            {
                // This branch offers the same nine values as the first group, in the same order.
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0001 /* "天井ボール+天井水平+天井下方+壁水平" */ ,1});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0002 /* "天井ボール+(天井水平+天井下方+壁水平)" */ ,2});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0003 /* "天井ボール+壁水平+壁下方+壁ボール" */ ,3});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0004 /* "天井ボール+(壁水平+壁下方+壁ボール)" */ ,4});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0005 /* "天井ボール(上)+天井ボール(下)+天井リング(上)+天井リング(下)" */ ,5});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0006 /* "壁ボール(上)+壁ボール(下)+天井+壁下方" */ ,6});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0007 /* "天井ボール(上)+天井ボール(下)+天井+壁下方" */ ,7});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0008 /* "壁ボール(上)+壁ボール(下)+エリア拡大" */ ,8});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0009 /* "天井ボール+壁ボール+天井+壁+壁下方" */ ,9});
            }
            else if (modelName.Contains("SFV781") || modelName.Contains("SPV781") || modelName.Contains("V1170"))
            {
                // Only two entries, with value 9 listed before value 1. Here 9 has a different
                // label from the value 9 entry in the other groups, so the stored value alone does
                // not say which label was shown.
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0010 /* "Target_mode" */ ,9});
                table.Rows.Add(new object[]{
                    SRE.ADVANCED_SETTING_INNER_FISHEYE_CAMERA_0011 /* "1CH_mode" */ ,1});
            }
            return table;
        }

        /// <summary>
        /// 「配信モード１」プルダウンリスト作成
        /// </summary>
        /// <returns>プルダウンリスト</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateStreamingMode1Items(bool isNonAdvancedVariableBitRate)
        {
            // Offers values 0 to 4 in order. Value 3 is added only when the camera supports the
            // advanced variable bit rate mode. The default StreamingMode1 of 1 is present in
            // either case.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0002 /* "固定ビットレート" */ ,0});
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0003 /* "固定フレームレート" */ ,1});
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0004 /* "可変ビットレート" */ ,2});

            // Leaving this row out moves "4" to the fourth row, so the row index and the value
            // differ from then on. Bind by Value.
            if (!isNonAdvancedVariableBitRate)
            {
                table.Rows.Add(new object[]{
                    SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0001 /* "アドバンスド可変ビットレート" */ ,3});
            }

            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0005 /* "ベストエフォート" */ ,4});

            return table;
        }

        /// <summary>
        /// H.264/H.265帯域幅制御[最大値]プルダウンリスト作成
        /// </summary>
        /// <returns>プルダウンリスト</returns>
        public static DataTable CreateStream1MaxBitRateItems()
        {
            // Three fixed entries with values 0, 1 and 2. Value 0 is the unlimited option, and the
            // default Stream1MaxBitRate of 1 selects the second row.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[]{SBL.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0001, 0}); /* "制限しない" */
            table.Rows.Add(new object[]{SBL.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0002, 1}); /* "100Mbps*" */
            table.Rows.Add(new object[]{SBL.ADVANCED_SETTING_CAMERA_DETAIL_BIT_RATE_0003, 2}); /* "80Mbps*" */
            return table;
        }

        /// <summary>
        /// H.264/H.265帯域幅制御[制御周期]プルダウンリスト作成
        /// </summary>
        /// <returns>プルダウンリスト</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateStream1ControlPeriodItems()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            // Unlike the other lists, the Value column is typed as the StreamControlPeriodType
            // enum, so each row stores an enum member, not a plain int. Four periods are listed,
            // from one hour to one week.
            table.Columns.Add("Value", typeof(Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel.StreamControlPeriodType));
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0017 /* "1時間" */,Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel.StreamControlPeriodType.Period1Hour });
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0018 /* "6時間" */,Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel.StreamControlPeriodType.Period6Hours });
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0016,Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel.StreamControlPeriodType.Period1Day });
            table.Rows.Add(new object[]{
                SRE.ADVANCED_SETTING_INNER_CAMERA_REGISTER_0019 /* "7日" */,Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel.StreamControlPeriodType.Period1Week });
            return table;
        }

        /// <summary>
        /// ストリーム１[クライアント設定上限値]プルダウンリスト作成
        /// </summary>
        /// <returns>プルダウンリスト</returns>
        public static DataTable CreateStream1ClientMaxBitRateItems()
        {
            // The labels are fixed strings, not resources, and each Value equals the rate in kbps
            // shown in its label. There are 17 rows, from 64 to 16384, in ascending order. The
            // default of 1024 selects the seventh row.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[] { "64kbps*", 64});
            table.Rows.Add(new object[] { "128kbps*", 128});
            table.Rows.Add(new object[] { "256kbps*", 256});
            table.Rows.Add(new object[] { "384kbps*", 384});
            table.Rows.Add(new object[] { "512kbps*", 512});
            table.Rows.Add(new object[] { "768kbps*", 768});
            table.Rows.Add(new object[] { "1024kbps*", 1024});
            table.Rows.Add(new object[] { "1536kbps*", 1536});
            table.Rows.Add(new object[] { "2048kbps*", 2048});
            table.Rows.Add(new object[] { "3072kbps*", 3072});
            table.Rows.Add(new object[] { "4096kbps*", 4096});
            table.Rows.Add(new object[] { "6144kbps*", 6144});
            table.Rows.Add(new object[] { "8192kbps*", 8192});
            table.Rows.Add(new object[] { "10240kbps*", 10240 });
            table.Rows.Add(new object[] { "12288kbps*", 12288});
            table.Rows.Add(new object[] { "14336kbps*", 14336});
            table.Rows.Add(new object[] { "16384kbps*", 16384});
            return table;
        }


        /// <summary>
        /// 「配信モード２」プルダウンリスト作成
        /// </summary>
        /// <param name="isNonAdvancedVariableBitRate">非アドバンスド可変ビットレートフラグ</param>
        /// <returns>プルダウンリスト</returns>
        /// <history>2013/06/21 アドバンスド導入</history>
        public static DataTable CreateStreamingMode2Items(bool isNonAdvancedVariableBitRate)
        {
            // Builds the same rows as the stream 1 streaming mode list, from the same resource
            // keys. Value 3 depends on the same flag, so both streams offer the same choices for
            // the same camera.
            DataTable table = new DataTable();
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0002 /* "固定ビットレート" */ ,0});
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0003 /* "固定フレームレート" */ ,1});
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0004 /* "可変ビットレート" */ ,2});

            // When the flag is true, value 3 is missing and the best-effort row with value 4
            // becomes the fourth row, just as it does in the stream 1 list.
            if (!isNonAdvancedVariableBitRate)
            {
                table.Rows.Add(new object[]{
                    SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0001 /* "アドバンスド可変ビットレート" */ ,3});
            }
            table.Rows.Add(new object[]{
                SBL.ADVANCED_SETTING_CAMERA_DETAIL_MODE_0005/* "ベストエフォート" */ ,4});

            return table;
        }
        #endregion
    }
}
