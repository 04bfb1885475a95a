/*
 * Builds the recorder camera setting view models for the device management setting screen and
 * makes related database and registry updates. GetRecorderSettingDataModel gathers the model name,
 * compression code, frame rate and display suffix. For registered rows that have RecProperties it
 * reads them from recorder bin data; otherwise it reads them from the row's setting dictionary. It
 * then applies fixed values in easy mode and passes everything to GetDeviceViewModelInfo.
 * GetMasterRow fills Text/Value option tables with defaults and then calls
 * GetAdvancedCameraSetting. The other helpers work through the ASDB remote object: create-or-edit
 * detection, icon reset, offline record deletion, per-camera simultaneous-recording data and a
 * registry audio flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using AdvancedSettingViewModel = Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using ImagePatternType = Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel.AdvancedSettingViewModel.ImagePatternType;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// 装置管理情報設定のアシスト
    /// </summary>
    public static partial class DeviceSettingAssistant
    {
        /// <summary>
        /// 選択してデータを受信・設定する
        /// </summary>
        /// <param name="eqType">装置管理情報設定で編集中の装置カタログ</param>
        /// <param name="srcVM">選択した表示行のView Model</param>
        /// <param name="recProperty">RecPropertyデータ</param>
        /// <param name="isOffline">OFF-LINEデータ</param>
        /// <param name="audioDic">音声カメラチャンネルのボード内チャンネルID</param>
        /// <param name="isEasy">かんたん設定：True/詳細設定：False</param>
        /// <param name="recVersion">録画サーバーバージョン</param>
        /// <returns></returns>
        public static AdvancedSettingViewModel GetRecorderSettingDataModel(
            EquipmentSettingType eqType
            , AdvancedSettingTreeNodeViewModel srcVM
            , RecProperties recProperty
            , bool isOffline
            , Dictionary<int, bool> audioDic
            , bool isEasy
            , string recVersion
            , string parentDispCatalogName = "")
        {
            // The easy/detailed flag is logged at INFO on every call, before any null check on the
            // selected row's camera.
            APLog.PrintEx("ASM300", APLog.LogLevel.INFO, "IsEasy = " + isEasy.ToString());
            // Stays null when the selected row has no CamModel, so callers must handle a null
            // result.
            AdvancedSettingViewModel dataModel = null;
            // モデル名 (略称)
            CameraModel camModel = srcVM.CamModel;
            if (camModel != null)
            {
                // 圧縮タイプ
                int compressType = 0;
                // CH数
                int channel = 0;
                // フレームレート
                int frameRate = 0;
                // 動画・静止画の種類
                int fe = 0;
                // ファイヤーウォール
                int fireWall = 0;
                // 表示用モデル名
                string modelName = string.Empty;
                // 特殊設定
                string special = string.Empty;
                // カメラID：CRETAの初期値で使用するカメラINIファイル名 (サフィックス_VGA等)
                string strCameraId = camModel.CameraName;
                // 画角
                RatioType imageRatio = RatioType.RATIO_16x9;
                // 録画解像度
                int resolution = 0;

                // 調整(特殊的なもの)情報以外の部分的な設定情報
                Dictionary<string, string> setDataDic = srcVM.SetDataDic;

                // 選択行がカメラモデルの場合でデータ取得フラグがTrueの場合
                if (recProperty != null && srcVM.IsRegisted)
                {
                    // 装置登録モデルIDを、装置情報が装置カタログ篇であることで判別できる録画サーバーバージョンや機種区分等から取得し直す
                    int cameraSetModelID = GetRecorderModelIDForSetBin(parentDispCatalogName);

                    // チャンネルID
                    int channelId = camModel.ChannelId;
                    // カメラモデルID
                    int cameraModelID = 0;
                    // These locals exist only to receive out values from GetCameraData. They are
                    // not read again in this method.
                    string registSpecial = string.Empty;
                    string strUserId = string.Empty;
                    int registMode = 0;
                    string strPassword = string.Empty;
                    string userID = string.Empty;
                    string password = string.Empty;
                    int interlace = 0;
                    // 動画・静止画の種類変数
                    int registFe = 0;

                    // GetCameraData overwrites strCameraId, which was set from
                    // camModel.CameraName. It also fills channel, frameRate, fireWall and
                    // resolution directly. No ×100 scaling is applied to frameRate on this path,
                    // unlike the dictionary path.
                    RecorderBinFileComponent.GetCameraData(cameraSetModelID, recVersion, recProperty, channelId,
                        out cameraModelID, out registSpecial, out strCameraId, out strUserId,
                        out registMode, out strPassword, out userID, out password,
                        out interlace, out channel, out frameRate, out registFe,
                        out fireWall, out resolution, audioDic);

                    // 取得したカメラモデルIDのカメラモデルを取得し
                    CameraData cd = new SettingCameraData().GetCameraData(cameraSetModelID, recVersion).GetCameraCatalogNameFromModelID(cameraModelID);
                    // The model ID from the bin data is looked up in the catalog for the same
                    // set-model ID and recorder version. When no catalog entry is found, modelName
                    // stays empty and is later replaced by the display catalog name.
                    if (cd != null)
                    {
                        // カメラ映像ステータスのモデル名に反映
                        modelName = cd.ModelName;
                        // 画像圧縮タイプ
                        if (cd.Compression.Equals("M-JPEG"))
                        {
                            // Compression text is compared exactly and case-sensitively. The codes
                            // M-JPEG=1, MPEG4=2, H.264=3 and H.265=5 match the Value column of the
                            // master row's compression table.
                            compressType = 1;
                        }
                        else if (cd.Compression.Equals("MPEG4"))
                        {
                            compressType = 2;
                        }
                        else if (cd.Compression.Equals("H.264"))
                        {
                            compressType = 3;
                        }
                        else if (cd.Compression.Equals("H.265"))
                        {
                            compressType = 5;
                        }
                        else
                        {
                            // Any other compression text falls back to the code already held by
                            // the camera model.
                            compressType = camModel.CompressType;
                        }
                    }
                    else
                    {
                        modelName = string.Empty;
                        compressType = camModel.CompressType;
                    }
                    // Only this branch sets fe from stored data. On the dictionary path fe stays 0
                    // unless easy mode sets it.
                    fe = registFe;
                }
                // OFF-LINEでの画像内から取得して、Dictionary化する
                else if (setDataDic != null)
                {
                    // 画角
                    if (setDataDic.ContainsKey("IMAGERATIO"))
                    {
                        // The ratio is matched only for the exact strings "4_3", "16_9" and "1_1".
                        // A missing key or any other value keeps the 16:9 default.
                        if (setDataDic["IMAGERATIO"] == "4_3")
                        {
                            imageRatio = RatioType.RATIO_4x3;
                        }
                        else if (setDataDic["IMAGERATIO"] == "16_9")
                        {
                            imageRatio = RatioType.RATIO_16x9;
                        }
                        else if (setDataDic["IMAGERATIO"] == "1_1")
                        {
                            imageRatio = RatioType.RATIO_1x1;
                        }
                    }

                    // 特殊表記設定
                    string strFisheyeImageMode = string.Empty;
                    if (setDataDic.ContainsKey("FISHEYE_IMAGEMODE"))
                    {
                        strFisheyeImageMode = setDataDic["FISHEYE_IMAGEMODE"];
                    }
                    // An empty or missing FISHEYE_IMAGEMODE leaves special empty, so no suffix is
                    // added to the model name.
                    if (strFisheyeImageMode != string.Empty)
                    {
                        // The suffix is appended to the displayed model name. For example,
                        // "panorama_QuadPTZ" yields "(P)" and "double_2_f" yields "(FE+DP)".
                        switch (strFisheyeImageMode)
                        {
                            case "3m_fisheye":
                            case "1.3m_fisheye":
                            case "fisheye":
                            // Because default shares this case, any unrecognised mode string also
                            // gives "(FE)".
                            default:
                                special = "(FE)";
                                break;
                            case "wpanorama":
                            case "1m_wpanorama":
                            case "wpanorama_QuadPTZ":
                            case "wpanorama_SinglePTZ":
                            case "wpanorama_1.3m_fisheye":
                            case "1m_wpanorama_1.3m_fisheye":
                                special = "(DP)";
                                break;
                            case "panorama":
                            case "1m_panorama":
                            case "panorama_QuadPTZ":
                            case "panorama_SinglePTZ":
                            case "panorama_1.3m_fisheye":
                            case "1m_panorama_1.3m_fisheye":
                                special = "(P)";
                                break;
                            case "QuadPTZ":
                            case "ptz_4":
                                special = "(4PTZ)";
                                break;
                            case "SinglePTZ":
                            case "ptz_1":
                                special = "(1PTZ)";
                                break;
                            case "double_1_f":
                                special = "(FE+P)";
                                break;
                            case "double_2_f":
                                special = "(FE+DP)";
                                break;
                            case "1.3m_fisheye_QuadPTZ":
                            case "fisheye_QuadPTZ":
                            case "double_f_4":
                                special = "(FE+4PTZ)";
                                break;
                            case "4stream":
                                // In four-stream mode the suffix is a channel number rather than a
                                // bracketed tag.
                                if (camModel != null)
                                {
                                    // EncChannelId 0 is shown as 1. For example, EncChannelId 0
                                    // gives "-1" and EncChannelId 3 gives "-3".
                                    int ncpCh = camModel.EncChannelId == 0 ? 1 : camModel.EncChannelId;
                                    special = "-" + ncpCh.ToString();
                                }
                                break;
                        }
                    }
                    // 圧縮タイプ(符号化方式種別)
                    compressType = camModel.CompressType;
                    // フレームレート
                    if (setDataDic.ContainsKey("H264"))
                    {
                        // int.Parse throws on non-numeric text. When the H264 key exists but is
                        // not 1, frameRate stays 0 and the MPEG keys are not checked at all.
                        if (int.Parse(setDataDic["H264"]) == 1 && setDataDic.ContainsKey("H264NRFRAMERATE"))
                        {
                            // The rate is parsed with the invariant culture and truncated to an
                            // int. For example, "7.5" becomes 7, and the scaling below turns that
                            // into 700.
                            frameRate = (int)double.Parse(setDataDic["H264NRFRAMERATE"], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    else if (setDataDic.ContainsKey("MPEG") && int.Parse(setDataDic["MPEG"]) == 1 && setDataDic.ContainsKey("MPEGNRFRAMERATE"))
                    {
                        // The MPEG rate is read only when no H264 key exists, MPEG equals 1 and
                        // MPEGNRFRAMERATE is present.
                        frameRate = (int)double.Parse(setDataDic["MPEGNRFRAMERATE"], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    // The rate is scaled by 100 whether or not a key was found. For example, 30
                    // becomes 3000, while a missing rate stays 0.
                    frameRate *= 100;
                }

                // Easy mode replaces fe and frameRate with fixed values, discarding whatever
                // either branch above produced.
                if (isEasy == true)
                {
                    // 固定値設定
                    fe = 2;
                    // This fixed value is not scaled by 100.
                    frameRate = 1000;

                    // 4K2K機種 → カメラ画像設定(画角選択)の「切り出し4:3」となるよう、設定を上書き
                    if (camModel.CatalogName.Contains("CAMERA_4K2K") == true
                        && setDataDic != null && setDataDic.ContainsKey("IMAGESELECT") == true)
                    {
                        // The override applies only to 4K2K catalog names whose IMAGESELECT is
                        // exactly "crop".
                        if (setDataDic["IMAGESELECT"] == "crop")
                        {
                            // setDataDic refers to the same dictionary as srcVM.SetDataDic, so
                            // this rewrite and the camModel changes below are visible through the
                            // selected row after the call.
                            setDataDic["IMAGESELECT"] = ImagePatternType.CLIP.ToString();
                            // The stream mode and encoder channel are changed on the shared camera
                            // model. This also affects the four-stream suffix logic on any later
                            // call for this row.
                            camModel.FourStreamMode = 2;
                            // ストリーム2
                            camModel.EncChannelId = 0;
                        }
                    }
                }

                // 装置のカタログ名のファイル名 (型番 (KX、PU、LC等))
                string cameraCatalogName = camModel.CatalogName;
                // カメラモデル名 (UIに表示する日本語名)
                string displayCatalogName = camModel.DispCatalogName;
                // 型番のバージョン (A、B、C、D)
                string devVersion = camModel.VersionNo;

                // OFF-LINE時、機種名の一部がOFF-LINEファイルには保存されていないため回避として一致した文字をセットする。
                if (srcVM.OffLineFlag == true)
                {
                    // The first list entry that contains the stored display name as a substring
                    // replaces it. List order therefore decides which full name is used when
                    // several entries match.
                    foreach (string model in GetCameraModelNameList())
                    {
                        if (model.Contains(displayCatalogName))
                        {
                            displayCatalogName = model;
                            break;
                        }
                    }
                }
                // 装置管理情報設定のOFF-LINE時の魚眼の特殊文字
                if (isOffline == true && camModel.CatalogName.Contains("FISHEYE_CAMERA") == true)
                {
                    // This check uses the isOffline argument, not srcVM.OffLineFlag. It overrides
                    // any suffix chosen by the fisheye mode switch.
                    special = "(FE)";
                }

                if (modelName == string.Empty)
                {
                    // A name from the catalog lookup takes priority. The display catalog name is
                    // used only when that lookup gave nothing or was not run.
                    modelName = displayCatalogName;
                }
                if (special != string.Empty)
                {
                    // The suffix is appended with no separator. For example, a display name "ABC"
                    // with special "(P)" becomes "ABC(P)", and with "-2" becomes "ABC-2".
                    modelName += special;
                }

                // All derived values are passed as arguments, and this call's return value becomes
                // the method's result.
                dataModel = GetDeviceViewModelInfo(srcVM, camModel, recProperty, setDataDic, cameraCatalogName, displayCatalogName, devVersion, recVersion,
                    parentDispCatalogName, channel, frameRate, fe, fireWall, imageRatio, eqType, isOffline, modelName, strCameraId, resolution, compressType);
            }

            // Returns null when CamModel was null; otherwise returns whatever
            // GetDeviceViewModelInfo produced.
            return dataModel;
        }

        /// <summary>
        /// 画像解像度から、アスペクト比によって画像縦幅を取得する
        /// </summary>
        /// <param name="width">画像解像度横幅</param>
        /// <param name="ratio">アスペクト比</param>
        /// <returns>画像解像度縦幅</returns>
        private static int GetHeight(int width, RatioType ratio)
        {
            // Stays 0 for any ratio not listed in the switch.
            int height = 0;

            switch (ratio)
            {
                // 正方形
                case RatioType.RATIO_1x1:
                    height = width;
                    break;
                // 4:3
                case RatioType.RATIO_4x3:
                    // Integer division happens before multiplication, so widths not divisible by 4
                    // lose precision. For example, 1000 gives 250*3 = 750, and 1002 also gives
                    // 750.
                    height = width / 4 * 3;
                    break;
                // 16:9
                case RatioType.RATIO_16x9:
                    // The same truncation applies here. Width 1000 gives 62*9 = 558 rather than
                    // 562.5, while 1920 gives exactly 1080.
                    height = width / 16 * 9;
                    break;
                // 9:16
                case RatioType.RATIO_9x16:
                    // Height is larger than width for this portrait ratio. For example, width 1080
                    // gives 120*16 = 1920.
                    height = width / 9 * 16;
                    break;
                default:
                    break;
            }

            return height;
        }

        /// <summary>
        /// マスタ行のViewModelを返却
        /// </summary>
        /// <returns></returns>
        public static AdvancedSettingViewModel GetMasterRow()
        {
            // Only the master row is flagged IsMaster, and GetAdvancedCameraSetting is later told
            // the same through its isMaster argument.
            var masterVM = new AdvancedSettingViewModel
            {
                IsMaster = true
            };
            // ライブ設定項目データテーブル
            masterVM.LiveItem = new DataTable();
            // Every option table here uses a string Text column and an int Value column. Each
            // default assigned after a table must be one of that table's Value entries.
            masterVM.LiveItem.Columns.Add("Text", typeof(string));
            masterVM.LiveItem.Columns.Add("Value", typeof(int));
            // 全録画
            masterVM.LiveItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_GETTARGET_1, 1 });
            // 選択時のみ
            masterVM.LiveItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_GETTARGET_20, 2 });
            // 1 is the Value of the first row of the table above.
            masterVM.Live = 1;// 全録画
            // 画像圧縮データテーブル
            masterVM.CompressionTechnologyItem = new DataTable();
            masterVM.CompressionTechnologyItem.Columns.Add("Text", typeof(string));
            masterVM.CompressionTechnologyItem.Columns.Add("Value", typeof(int));
            // These compression codes match the ones GetRecorderSettingDataModel derives from
            // catalog compression names. The display text differs from the catalog strings it
            // matches, but the codes are the same.
            masterVM.CompressionTechnologyItem.Rows.Add(new object[] { "H.265", 5 });
            masterVM.CompressionTechnologyItem.Rows.Add(new object[] { "H.264", 3 });
            masterVM.CompressionTechnologyItem.Rows.Add(new object[] { "MPEG - 4", 2 });
            masterVM.CompressionTechnologyItem.Rows.Add(new object[] {  "M - JPEG", 1 });
 
            masterVM.CompressionTechnology = 1;// M-JPEG
            // 画像解像度記録
            masterVM.Stream1ResolutionItem = new DataTable();
            masterVM.Stream1ResolutionItem.Columns.Add("Text", typeof(string));
            masterVM.Stream1ResolutionItem.Columns.Add("Value", typeof(int));
            // OptionList 取得
            resolutionlist resolutions = CameraSettingManager.Instance.GetAllResorution();
            // When no resolution list is returned, the table stays empty and Stream1Resolution is
            // left unassigned.
            if(resolutions != null)
            {
                foreach (resolution res in resolutions.resolution)
                {
                    // The default is the entry whose id equals the list's defaultid. If no entry
                    // matches, Stream1Resolution is not set.
                    if (res.id == resolutions.defaultid)
                    {
                        masterVM.Stream1Resolution = res.id;// 画像解像度
                    }
                    masterVM.Stream1ResolutionItem.Rows.Add(new object[] { res.display, res.id });
                }
            }

            // JPEG画像解像度記録
            masterVM.JpegResolutionItem = new DataTable();
            masterVM.JpegResolutionItem.Columns.Add("Text", typeof(string));
            masterVM.JpegResolutionItem.Columns.Add("Value", typeof(int));
            masterVM.JpegResolutionItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0054, 1 });
            // The Value codes are not in display order. Whatever the selection stores is the code
            // in the second column, not the row position.
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "160x120/160x90", 19 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "QVGA/320x180", 8 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "400x300", 20 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "VGA/640x360", 10 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "800x600", 6 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "1280x960/1280x720", 15 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "1600x1200", 21 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "1920x1080", 16 });
            masterVM.JpegResolutionItem.Rows.Add(new object[] { "2048x1536", 5 });

            // The default is the first row, which shows the resource text rather than a size.
            masterVM.JpegResolution = 1;// JPEG画像解像度
            // ストリームタイプデータテーブル
            masterVM.StreamTypeItem = new System.Data.DataTable();
            masterVM.StreamTypeItem.Columns.Add("Text", typeof(string));
            masterVM.StreamTypeItem.Columns.Add("Value", typeof(int));
            masterVM.StreamTypeItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_STREAM_MODE_1, 1 });
            masterVM.StreamTypeItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_STREAM_MODE_2, 2 });
            masterVM.StreamTypeItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_STREAM_MODE_3, 3 });
            masterVM.StreamTypeItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_STREAM_MODE_4, 4 });
            masterVM.StreamTypeItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_STREAM_MODE_5, 5 });
            // The default stream type is the second row of the table.
            masterVM.StreamType = 2;

            // 認証レベルの取得
            int isEnabled = 0;
            int authenticationMode = 0;
            // isEnabled and authenticationMode are filled through ref by this call, so they must
            // be read after it returns.
            masterVM.AuthenticationItem = GetAuthenticationItem(EquipmentSettingType.EQUIPMENT, "", "", true, true, ref isEnabled, ref authenticationMode);
            masterVM.Authentication = authenticationMode;
            masterVM.AuthenticationIsEnabled = isEnabled;

            // インターネットモード
            masterVM.InterNetModeItem = new DataTable();
            masterVM.InterNetModeItem.Columns.Add("Text", typeof(string));
            masterVM.InterNetModeItem.Columns.Add("Value", typeof(int));
            // InterNetMode uses 2 for "not used" and 1 for "used". SSL, Cipher, AudioRecording and
            // VmdAlarm use 0 and 1 instead, so the default for each item must follow its own
            // table.
            masterVM.InterNetModeItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2 }); // 利用しない
            masterVM.InterNetModeItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 利用する
            masterVM.InterNetMode = 2; // 利用しない
            // SSLの有効化
            masterVM.SSLItem = new DataTable();
            masterVM.SSLItem.Columns.Add("Text", typeof(string));
            masterVM.SSLItem.Columns.Add("Value", typeof(int));
            masterVM.SSLItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0 }); // 有効化しない
            masterVM.SSLItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 有効化する
            masterVM.SSL = 0;// 有効化しない
            // 暗号化の有効化 (SUreCrypt)
            masterVM.CipherItem = new DataTable();
            masterVM.CipherItem.Columns.Add("Text", typeof(string));
            masterVM.CipherItem.Columns.Add("Value", typeof(int));
            masterVM.CipherItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0 }); // 利用しない
            masterVM.CipherItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 利用する
            masterVM.Cipher = 0; // 利用しない
            masterVM.MikamiItem = new DataTable();
            masterVM.MikamiItem.Columns.Add("Text", typeof(string));
            masterVM.MikamiItem.Columns.Add("Value", typeof(int));
            // Like InterNetMode, Mikami uses 2 as its "not used" value.
            masterVM.MikamiItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2 }); // 利用しない
            masterVM.MikamiItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 利用する
            masterVM.Mikami = 2; // 利用しない

            // 画質（JPEGのみ）
            masterVM.ImageQualityItem = new DataTable();
            masterVM.ImageQualityItem.Columns.Add("Text", typeof(string));
            masterVM.ImageQualityItem.Columns.Add("Value", typeof(int));

            // OptionList 取得
            qualitylist qualities = CameraSettingManager.Instance.GetAllQuality();
            if (qualities != null)
            {
                foreach (quality selectedqualities in qualities.quality)
                {
                    // The default is taken from the entry whose id is 0. However, ImageQuality and
                    // the table both store the entry's value field, not its id.
                    if (selectedqualities.id == 0)
                    {
                        masterVM.ImageQuality = selectedqualities.value;// 画質
                    }
                    // Rows are added for every quality entry, whether or not it is the default.
                    masterVM.ImageQualityItem.Rows.Add(new object[] { selectedqualities.display, selectedqualities.value });
                }
            }

            // 音声録画
            masterVM.AudioRecordingItem = new DataTable();
            masterVM.AudioRecordingItem.Columns.Add("Text", typeof(string));
            masterVM.AudioRecordingItem.Columns.Add("Value", typeof(int));
            masterVM.AudioRecordingItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0 }); // 録画しない
            masterVM.AudioRecordingItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 録画する
            masterVM.AudioRecording = 0; // 録画しない

            // VMD二重録画
            masterVM.VmdAlarmItem = new DataTable();
            masterVM.VmdAlarmItem.Columns.Add("Text", typeof(string));
            masterVM.VmdAlarmItem.Columns.Add("Value", typeof(int));
            masterVM.VmdAlarmItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0 }); // 録画しない
            masterVM.VmdAlarmItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 録画する
            masterVM.VmdAlarm = 0; // 録画しない

            // AV位置補正
            masterVM.AVTimingCorrectionItem = new DataTable();
            masterVM.AVTimingCorrectionItem.Columns.Add("Text", typeof(string));
            masterVM.AVTimingCorrectionItem.Columns.Add("Value", typeof(int));
            // AVTimingCorrection also uses 2 for "not used", and its default here is 1.
            masterVM.AVTimingCorrectionItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2 }); // 利用しない
            masterVM.AVTimingCorrectionItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 利用する
            masterVM.AVTimingCorrection = 1; // 利用する
            // スマートコーディング
            masterVM.SmartCodingItem = new DataTable();
            masterVM.SmartCodingItem.Columns.Add("Text", typeof(string));
            masterVM.SmartCodingItem.Columns.Add("Value", typeof(int));
            masterVM.SmartCodingItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0048, 0 });
            masterVM.SmartCodingItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0049, 1 });
            // SmartCoding defaults to the row with Value 1, which uses the 0049 resource text.
            masterVM.SmartCoding = 1;
            // MORデータ操作
            masterVM.MORItem = new DataTable();
            masterVM.MORItem.Columns.Add("Text", typeof(string));
            masterVM.MORItem.Columns.Add("Value", typeof(int));
            masterVM.MORItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2 }); // 利用しない
            masterVM.MORItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1 }); // 利用する
            // MOR uses 2/1 like InterNetMode, and its default is 1.
            masterVM.MOR = 1; // 利用する

            resolutionlist adjustResolutions;
            // This runs after every default above has been set, and it receives masterVM by ref.
            // It uses no camera model or option data, disables crop and installation limits, and
            // limits AV timing correction and smart coding.
            GetAdvancedCameraSetting(ref masterVM, out adjustResolutions
                , defaultCameraModelID: 0
                , opt: null
                , isCrop: false
                , isLimitInstallation: false
                , limitAVTimingCorrection: true
                , limitSmartCoding: true
                , limitEmphasisH264: false
                , limitSSDR: false
                , limitColorCompensation: false
                , isMaster: true);

            // The same instance that was built above and passed by ref is returned.
            return masterVM;
        }

        /// <summary>
        /// 編集種別の取得
        /// </summary>
        /// <param name="allOnlineEquipment">すべてのオンライン状態の装置リスト</param>
        /// <param name="equipmentId">設定装置の装置ID</param>
        /// <returns>編集種別</returns>
        public static EquipmentCatalogSetting.EditType GetEditType(
            Collection<EquipmentModel> allOnlineEquipment,
            int equipmentId)
        {
            // CREATE_NEW is returned for an empty collection or when no ID matches. A null
            // collection throws when foreach starts.
            EquipmentCatalogSetting.EditType editType = EquipmentCatalogSetting.EditType.CREATE_NEW;
            foreach (EquipmentModel equipment in allOnlineEquipment)
            {
                if (equipment.EquipmentId == equipmentId)
                {
                    // The first equipment with a matching ID is enough to mark the setting as an
                    // edit of an existing record.
                    editType = EquipmentCatalogSetting.EditType.EDIT_RECORD;
                    break;
                }
            }
            return editType;
        }

        /// <summary>
        /// アイコン返却
        /// </summary>
        /// <param name="cameraId"></param>
        public static void ReturnCameraIcon(int cameraId)
        {
            // Logged under the "SetupAp" source, unlike the "ASM300" source used elsewhere in this
            // class.
            APLog.PrintEx("SetupAp", APLog.LogLevel.INFO, "ReturnCameraIcon()");


            // Camera ID 0 means there is nothing to look up, so the method returns before any
            // database call.
            if (cameraId == 0)
            {
                return;
            }
            Collection<EquipmentModel> equipmentCollection = null;
            // オンライン機器を取得
            if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList((short)CategoryType.EQUIPMENT, ref equipmentCollection) == (int)DBResult.NORMAL)
            {
                // カメラモデルデータのリストを確認

                foreach (EquipmentModel equipmentInfo in equipmentCollection)
                {
                    // カメラIDのチェック
                    if (equipmentInfo.CameraList[1].CameraId != cameraId)
                    {
                        // Equipment is matched only by the camera stored under key 1 of its
                        // CameraList.
                        continue;
                    }
                    // アイコンをPTZから固定に変更する
                    if (equipmentInfo.CameraList[1].PanTiltType != (int)PanTiltType.FIXED2)
                    {
                        // break rather than continue: once the matching equipment is found and its
                        // icon type is not FIXED2, the search stops without any update.
                        break;
                    }

                    // Every camera of the matched equipment is changed, not only the one under key
                    // 1.
                    foreach (CameraModel camera in equipmentInfo.CameraList.Values)
                    {
                        camera.PanTiltType = (int)PanTiltType.FIXED;
                    }
                    // One update call saves the whole equipment record, and the following break
                    // ensures at most one record is updated.
                    ASDBRemoteObjectManager.Instance.ASDB.UpdateIndependentEquipmentInfo(equipmentInfo);
                    break;
                }

            }
        }

        /// <summary>
        /// OFF－LINE機器の削除
        /// </summary>
        /// <param name="targetData">編集する装置情報</param>
        public static void DeteleOffLineEquipmentFromBD(EquipmentSettingDataModel targetData)
        {
            // OFF－LINE機器リスト
            Collection<EquipmentModel> offLineEquipmentCollection = new Collection<EquipmentModel>();
            // The local collection is filled by the ref call before it is enumerated.
            ASDBRemoteObjectManager.Instance.ASDB.GetOffLineEquipmentInfoAllList(ref offLineEquipmentCollection);

            // OFF－LINE機器から作成した場合は削除する
            foreach (EquipmentModel eqInfo in offLineEquipmentCollection)
            {
                // Records without a MAC address can only be matched by OffLineEquipmentId. Records
                // with one are matched only by MAC address, even if their IDs differ.
                if (string.IsNullOrEmpty(eqInfo.MacAddress))
                {
                    if (eqInfo.EquipmentId == targetData.OffLineEquipmentId)
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.DeleteOffLineEquipmentInfo(eqInfo);
                        // Only the first match is deleted. The loop ends right after the remote
                        // delete, without reading the collection further.
                        break;
                    }
                }
                else
                {
                    if (eqInfo.MacAddress == targetData.MacAddress)
                    {
                        ASDBRemoteObjectManager.Instance.ASDB.DeleteOffLineEquipmentInfo(eqInfo);
                        // As in the no-MAC branch, at most one record is deleted per call.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 画像同時記録(タスク画面表示)
        /// </summary>
        /// <param name="type">編集種別</param>
        /// <param name="equipment">装置情報</param>
        /// <param name="morInfoList">画像同時記録情報</param>
        public static void SetDbPCMORInfo(EquipmentCatalogSetting.EditType type, EquipmentModel equipment, SortedList<int, List<PCMORSettingModel>> morInfoList)
        {
            // Nothing is stored unless the TaskDisplay option is licensed and the equipment
            // catalog is neither IND_GXE500 nor IND_GXE100.
            if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.TaskDisplay) && equipment.CatalogName != "IND_GXE500" && equipment.CatalogName != "IND_GXE100")
            {

                foreach (KeyValuePair<int, CameraModel> pair in equipment.CameraList)
                {
                    // This allocation is replaced by TryGetValue's out value, which is null when
                    // the key is absent.
                    List<PCMORSettingModel> list = new List<PCMORSettingModel>();
                    // Cameras whose CameraList key has no entry in morInfoList are skipped, and
                    // their stored data is left as is.
                    if (morInfoList.TryGetValue(pair.Key, out list))
                    {
                        foreach (PCMORSettingModel mor in list)
                        {
                            if (mor.CameraID == 0)
                            {
                                // Entries with CameraID 0 get the camera's ID so that every stored
                                // row refers to a camera.
                                mor.CameraID = pair.Value.CameraId;
                            }
                        }
                        if (type == EquipmentCatalogSetting.EditType.EDIT_RECORD)
                        {
                            // When editing, the camera's existing data is deleted before the new
                            // list is written. For CREATE_NEW nothing is deleted.
                            ASDBRemoteObjectManager.Instance.ASDB.DeletePCMORSettingData(pair.Value.CameraId);
                        }
                        ASDBRemoteObjectManager.Instance.ASDB.SetPCMORSettingData(list);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the lineup is 300 and the registry value AudioLivePlay under
        /// ASM300_Setting was 0. In that case the value is set to 1 and saved; in every other case
        /// nothing is written and false is returned.
        /// </summary>
        public static bool ChangeAudioSetting()
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.INFO, "Start");
            bool flag = false;
            if ((int)ConstantManager.Lineup == 300)
            {
                var reg = RegistryRemoteObjectManager.Instance.ASDB;
                // Only a stored value of exactly 0 triggers the change. Any other value, including
                // one already set to 1, is left alone.
                if (reg.GetIntRegistry("ASM300_Setting", "AudioLivePlay") == 0)
                {
                    reg.SetIntRegistry("ASM300_Setting", "AudioLivePlay", 1);
                    // The section is saved explicitly after the value is set.
                    reg.SaveRegistry("ASM300_Setting");
                    flag = true;
                }
            }
            return flag;
        }
    }
}
