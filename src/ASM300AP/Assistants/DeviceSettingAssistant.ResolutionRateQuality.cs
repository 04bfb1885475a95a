/*
 * Fills the device-settings dropdowns for compression type, resolution, frame rate, quality and
 * JPEG resolution type, and works out the key/value parameters for an image-pattern CGI request.
 * Each table builder returns a DataTable with a string "Text" column and an int "Value" column.
 * Each one also adjusts the caller's ref selection: it keeps the selection when the value appears
 * in the new rows, or otherwise usually replaces it with a default from the looked-up list.
 * Lookups go through the CameraSettingManager and RecorderSettingManager singletons. The recorder
 * version and search model name are worked out the same way in every method, and AdjustModelName
 * rewrites the model name before each recorder-based resolution or image-pattern query.
 */
using Lorvolin.Bus.Asx.FW;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Assistant to modele name.
    /// </summary>
    public static partial class DeviceSettingAssistant
    {

        /// <summary>
        /// Get compress type.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="parentModelID">Parent model ID.</param>
        /// <param name="version">Version.</param>
        /// <param name="parentCatalogName">Parent catalog name.</param>
        /// <param name="offLineFlag">OffLine flag.</param>
        /// <param name="selectedValue">Selected value.</param>
        /// <returns>compress type.</returns>
        /// <remarks>CompressType is Camera information.</remarks>
        public static DataTable GetCompressType(
            string dispCatalogName, int parentModelID, string version,
            string parentCatalogName, bool offLineFlag, ref int selectedValue)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "SelectedValue = " + selectedValue);
            // The table's "Text" column holds the label shown to the user and its "Value" column
            // holds the numeric compression code that is stored; the other builders below use the
            // same two columns.
            DataTable dt = new DataTable();
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("Value", typeof(int));

            //処理中のレコーダーバージョンの特定
            string recVersion = string.Empty;
            // When offline, the device's own version is ignored and the recorder's last known
            // version is formatted with two decimals and a period regardless of the user's
            // culture, so a value of 2.5 becomes "2.50" before it is compared with catalog data.
            if (offLineFlag)
            {
                //オフラインはASMの最終バージョン
                recVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(parentCatalogName).ToString("0.00", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else
            {
                recVersion = version;
            }

            bool isSupportedModel = true;
            // A parent model ID of 0 skips the recorder option check entirely, so the camera is
            // treated as supported and gets its full compression list.
            if (parentModelID != 0)
            {
                //レコーダーオプションの設定情報にコードがあるか判定
                isSupportedModel = RecorderSettingManager.Instance.IsSupportModel(parentCatalogName, recVersion, dispCatalogName);
            }
            if (isSupportedModel)
            {
                string camModelName = dispCatalogName;
                CameraSettingManager.CompListInfo complist = null;
                // Only these parent model types get a compression list filtered by recorder type
                // and recorder version; any other non-zero parent, or a parent of 0, gets the
                // camera's own list looked up by model name alone.
                if (parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.PC
                    || parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.NVS
                    || parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.NK
                    || parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.LH
                    || parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.V4000
                    || parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.V4200
                    || parentModelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.V6000)
                {
                    //レコーダー種類別コンプレス取得
                    complist = CameraSettingManager.Instance.GetRecorderCompressList(parentModelID, camModelName, recVersion);
                }
                else
                {
                    //カメラ種類別コンプレス取得
                    complist = CameraSettingManager.Instance.GetCompList(camModelName);
                }

                // No list was found, so an empty two-column table is returned and the caller's
                // selectedValue is left exactly as passed in.
                if (complist == null)
                {
                    return dt;
                }

                // The incoming selection is saved so that each row can be compared against the
                // original value, and the ref parameter is only overwritten once the loop shows
                // whether the value is present.
                int backUpSelectedValue = selectedValue;
                bool isListContentSelectedValue = false;
                // The list is sorted in place, so rows come out in ascending code order; for
                // example, codes 4, 1, 2 produce rows for 1, 2 and 4.
                complist.complist.Sort();
                foreach (int iList in complist.complist)
                {
                    CompressType ctType;
                    // The integer code is turned into the enum through its string form, and a code
                    // that cannot be parsed is skipped without adding a row.
                    if (!Enum.TryParse<CompressType>(iList.ToString(), out ctType))
                    {
                        continue;
                    }
                    string strValue = "M - JPEG";
                    // Maps the enum to a display label, and any code without its own case,
                    // including values with no named member, falls into the default branch and is
                    // labeled "M - JPEG".
                    switch (ctType)
                    {
                        case CompressType.H264:
                            strValue = "H.264";
                            break;
                        case CompressType.H265:
                            strValue = "H.265";
                            break;
                        case CompressType.MPEG4:
                            strValue = "MPEG - 4";
                            break;
                        case CompressType.JPEG:
                        default:
                            strValue = "M - JPEG";
                            break;
                    }
                    // The row stores the raw integer code from the list, not the parsed enum, so
                    // the Value column always matches what the camera list returned.
                    dt.Rows.Add(strValue, iList);
                    if (backUpSelectedValue == iList)
                    {
                        selectedValue = backUpSelectedValue;
                        isListContentSelectedValue = true;
                    }
                }

                // If the previous selection was not among the listed codes, it is replaced by the
                // list's default code, so the caller ends up holding a value that one of the rows
                // actually has.
                if (!isListContentSelectedValue)
                {
                    selectedValue = complist.defcomp;
                }
            }
            else
            {
                // For a model the recorder options do not list, the dropdown gets exactly one row:
                // the current selection with its label, so the existing setting is shown but
                // cannot be changed to anything else.
                string strValue = "M - JPEG";
                // The selection is cast through byte before it becomes the enum, so only its low
                // eight bits choose the label, while the row's Value keeps the full int.
                switch ((CompressType)(byte)selectedValue)
                {
                    case CompressType.H264:
                        strValue = "H.264";
                        break;
                    case CompressType.H265:
                        strValue = "H.265";
                        break;
                    case CompressType.MPEG4:
                        strValue = "MPEG - 4";
                        break;
                    case CompressType.JPEG:
                    default:
                        strValue = "M - JPEG";
                        break;
                }
                dt.Rows.Add(strValue, selectedValue);
            }
            return dt;
        }

        /// <summary>
        /// Adjust model name.
        /// </summary>
        /// <param name="modelID">Model ID.</param>
        /// <param name="modelName">Model name.</param>
        /// <param name="fourStreamMode">Four stream mode.</param>
        /// <returns>Model name.</returns>
        private static string AdjustModelName(int modelID, string modelName, int fourStreamMode)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "Model name = " + modelName);
            // Each known prefix is removed in turn, so a name can lose more than one of them.
            // Replace removes every occurrence of the prefix text, not just the leading one.
            string searchModelName = modelName;

            //先頭の**-を除去する
            if (searchModelName.StartsWith("DG-"))
            {
                searchModelName = searchModelName.Replace("DG-", "");
            }
            if (searchModelName.StartsWith("WV-"))
            {
                searchModelName = searchModelName.Replace("WV-", "");
            }
            if (searchModelName.StartsWith("WJ-"))
            {
                searchModelName = searchModelName.Replace("WJ-", "");
            }
            if (searchModelName.StartsWith("BB-"))
            {
                searchModelName = searchModelName.Replace("BB-", "");
            }
            if (searchModelName.StartsWith("RP-"))
            {
                searchModelName = searchModelName.Replace("RP-", "");
            }
            if (searchModelName.StartsWith("**-"))
            {
                searchModelName = searchModelName.Replace("**-", "");
            }

            // The stream-mode suffix is only added when the model type is PC or NONE. For any
            // other model ID, the name comes back with just the prefixes removed.
            if ((modelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.PC) || (modelID == (int)ConnectedDeviceConstantInformation.ModelTypeCode.NONE))
            {
                // 機種名の修正
                if (searchModelName.Contains("SFN480") ||
                    searchModelName.Contains("SFV481") ||
                    searchModelName.Contains("SF438") ||
                    searchModelName.Contains("SF448") ||
                    searchModelName.Contains("SW458") ||
                    searchModelName.Contains("S4150") ||
                    searchModelName.Contains("S4550") ||
                    searchModelName.Contains("S4550L") ||
                    searchModelName.Contains("S4550LM") ||
                    FishEyeCameraManager.Instance.Is9mXSeriesFisheyeCamera(searchModelName))
                {
                    // Anything from the first '(' onward is cut off, so an existing mode suffix is
                    // dropped and the new one can be appended to the bare code.
                    int index = searchModelName.IndexOf('(');
                    if (index != -1)
                    {
                        searchModelName = searchModelName.Substring(0, index);
                    }

                    // Modes 1 to 8 each append a fixed parenthesized suffix described by the
                    // comments beside them. For example, "DG-<code>(FE)" with mode 2 becomes
                    // "<code>", then "<code>(FE+4PTZ)"; a mode outside 1 to 9 leaves the bare
                    // code.
                    if (fourStreamMode == 1)                    // 「フィッシュのみ」
                    {
                        if (!searchModelName.Contains("(FE)"))
                        {
                            searchModelName += "(FE)";
                        }
                    }
                    else if (fourStreamMode == 2)               // 「フィッシュ＋4PTZ」
                    {
                        if (!searchModelName.Contains("(FE+4PTZ)"))
                        {
                            searchModelName += "(FE+4PTZ)";
                        }
                    }
                    else if (fourStreamMode == 3)               // 「フィッシュ＋分割」
                    {
                        if (!searchModelName.Contains("(FE+DP)"))
                        {
                            searchModelName += "(FE+DP)";
                        }
                    }
                    else if (fourStreamMode == 4)               // 「フィッシュ＋パノラマ」
                    {
                        if (!searchModelName.Contains("(FE+P)"))
                        {
                            searchModelName += "(FE+P)";
                        }
                    }
                    else if (fourStreamMode == 7)                   // 「分割のみ」
                    {
                        if (!searchModelName.Contains("(DP)"))
                        {
                            searchModelName += "(DP)";
                        }
                    }
                    else if (fourStreamMode == 8)                   // 「パノラマのみ」
                    {
                        if (!searchModelName.Contains("(P)"))
                        {
                            searchModelName += "(P)";
                        }
                    }
                    else if (fourStreamMode == 6)                   // 「4PTZのみ」
                    {
                        if (!searchModelName.Contains("(4PTZ)"))
                        {
                            searchModelName += "(4PTZ)";
                        }
                    }
                    else if (fourStreamMode == 5)                   // 「1PTZのみ」
                    {
                        if (!searchModelName.Contains("(1PTZ)"))
                        {
                            searchModelName += "(1PTZ)";
                        }
                    }
                    else if (fourStreamMode == 9)
                    {
                        // Mode 9 appends "-1" unless the name already contains one of "-1" to
                        // "-4". This check looks for a dash index instead of a parenthesized
                        // suffix, so truncating at '(' does not remove it.
                        if (!searchModelName.Contains("-1") && !searchModelName.Contains("-2") && !searchModelName.Contains("-3") && !searchModelName.Contains("-4"))
                        {
                            searchModelName += "-1";
                        }
                    }
                }
            }

            // The returned name is what the recorder resolution and image-pattern lookups use as
            // their search key, so a change here changes which catalog entries every caller below
            // finds.
            return searchModelName;
        }

        /// <summary>
        /// Get mpeg-H264 resolution.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="cType">Compress type.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="vm">View model.</param>
        /// <param name="recVersion">Recorder version.</param>
        /// <param name="offLineFlag">OffLine flag.</param>
        /// <param name="parentModelID">Parent model ID.</param>
        /// <param name="selectedValue">Selected value.</param>
        /// <param name="resInfo">Get resolution information.</param>
        /// <returns>Mpeg-H264 resolution.</returns>
        public static DataTable GetMpegH264Resolution(
            string dispCatalogName, CompressType cType, int width, int height,
            AdvancedSettingViewModel vm, string recVersion, bool offLineFlag, int parentModelID,
            ref int selectedValue, CameraSettingManager.ResolutionInfo resInfo = null)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "SelectedValue = " + selectedValue);
            DataTable dt = new DataTable();
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("Value", typeof(int));

            // The working list starts as whatever the caller passed in; the branches below either
            // replace it, clear it in place, or only fill it when it is null.
            CameraSettingManager.ResolutionInfo reslist = resInfo;

            //処理中のレコーダーバージョンの特定
            string nowRecVersion = string.Empty;
            // The recorder version is worked out the same way as in GetCompressType, but the
            // offline lookup uses the parent device's model name instead of a separate
            // catalog-name parameter.
            if (offLineFlag)
            {
                //オフラインはASMの最終バージョン
                nowRecVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(vm.ParentDeviceInfo.ModelName).ToString("0.00", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else
            {
                nowRecVersion = recVersion;
            }

            // When the parent is a recorder, the passed-in resInfo is never used as it stands: its
            // contents are either replaced by a fresh recorder lookup or discarded for the
            // single-entry list.
            if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recorder)
            {
                bool isSupportedModel = true;
                if (parentModelID != 0)
                {
                    //レコーダーオプションの設定情報にコードがあるか判定
                    isSupportedModel = RecorderSettingManager.Instance.IsSupportModel(vm.ParentDeviceInfo.ModelName, nowRecVersion, dispCatalogName);
                }
                if (isSupportedModel)
                {
                    //接続機器自体を検索するため、モデルＩＤ取得
                    //レコーダーモデルID取得(検索対象カタログを特定するため)
                    int recorderModelID = GetRecorderModelIDForSetBin(vm.ParentDeviceInfo.ModelName);

                    // The view model's search name and four-stream mode are normalized so the
                    // recorder catalog can match the camera in its current stream layout.
                    string searchModelName = AdjustModelName(recorderModelID, vm.SearchModelName, vm.FourStreamMode);

                    CameraSettingManager.ResolutionInfo tmpres = CameraSettingManager.Instance.GetRecorderResolutionList(recorderModelID, searchModelName, (int)cType, nowRecVersion);
                    // The caller's list object is cleared in place, so the caller sees it empty
                    // after this call. If the recorder lookup below returns null, this emptied
                    // list stays in use: the table has no rows and the selection falls to its
                    // default ID.
                    if (reslist != null)
                    {
                        //取得済みのリストがあれば削除
                        reslist.resolutionlist.Clear();
                    }
                    if (tmpres != null)
                    {
                        reslist = tmpres;//取得したものをreslistとして保存
                    }
                }
                else
                {
                    // For a model the recorder options do not list, the full resolution catalog is
                    // searched for the currently selected ID so that only that one resolution can
                    // be shown.
                    resolutionlist allResolutions = CameraSettingManager.Instance.GetAllResorution();
                    int selected = selectedValue;
                    // DefaultIfEmpty(null) makes First return null instead of throwing when no
                    // resolution has the selected ID.
                    resolution res = allResolutions.resolution.Where(data => data.id == selected).DefaultIfEmpty(null).First();

                    reslist = new CameraSettingManager.ResolutionInfo();
                    // The default is set to the selected ID itself, so later on the selection
                    // either matches the single row or is reset to the same value it already had.
                    reslist.defresolution = new resolution() { id = selected };
                    reslist.resolutionlist = new List<resolution>();

                    // When the selected ID is unknown to the catalog, the list stays empty and the
                    // returned table has no rows, while the selection remains unchanged.
                    if (res != null)
                    {
                        reslist.resolutionlist.Add(new resolution()
                        {
                            display = res.display,
                            id = res.id,
                            height = res.height,
                            name = res.name,
                            ratio = res.ratio,
                            width = res.width
                        });
                    }
                }
            }
            else if (reslist == null)
            {
                // For a camera recorded through a parent device, the parent's model ID and the
                // recorder version are used. A standalone camera (parent 0) is looked up by
                // catalog name, compression type and the given width and height.
                if (parentModelID != 0)
                {
                    string searchModelName = AdjustModelName(parentModelID, vm.SearchModelName, vm.FourStreamMode);
                    reslist = CameraSettingManager.Instance.GetRecorderResolutionList(parentModelID, searchModelName, (int)cType, nowRecVersion);
                }
                else
                {
                    string ptcamModelName = dispCatalogName;
                    reslist = CameraSettingManager.Instance.GetResolutionList(ptcamModelName, (int)cType, width, height);
                }
            }

            // If no list could be found, an empty table is returned and selectedValue is left as
            // passed in.
            if (reslist == null)
            {
                return dt;
            }

            // The same keep-or-default rule as for compression applies: the selection survives
            // only if its ID is one of the listed resolutions.
            int backUpSelectedValue = selectedValue;
            bool isListContentSelectedValue = false;
            foreach (resolution iList in reslist.resolutionlist)
            {
                dt.Rows.Add(iList.display, iList.id);
                if (backUpSelectedValue == iList.id)
                {
                    selectedValue = backUpSelectedValue;
                    isListContentSelectedValue = true;
                }
            }

            if (!isListContentSelectedValue)
            {
                // This reads the default from whichever list ended up in use, so for the
                // unsupported-model branch it is simply the selected ID again.
                selectedValue = reslist.defresolution.id;
            }

            return dt;
        }

        /// <summary>
        /// Get mpeg-H264 resolution.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="cType">Compress type.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="vm">View model.</param>
        /// <param name="parentModelID">Parent model ID.</param>
        /// <returns>Mpeg-H264 resolution.</returns>
        public static CameraSettingManager.ResolutionInfo GetMpegH264ResolutionList(
            string dispCatalogName, CompressType cType, int width, int height,
            AdvancedSettingViewModel vm, int parentModelID)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "Start");
            CameraSettingManager.ResolutionInfo resInfo = null;

            //処理中のレコーダーバージョンの特定
            string nowRecVersion = string.Empty;
            if (vm.ParentDeviceInfo.OffLineFlag)
            {
                //オフラインはASMの最終バージョン
                nowRecVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(vm.ParentDeviceInfo.ModelName).ToString("0.00", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else
            {
                nowRecVersion = vm.ParentDeviceInfo.Version;
            }

            // Unlike GetMpegH264Resolution, this skips the recorder-option support check and
            // always queries the recorder list when the parent is a recorder, returning the raw
            // ResolutionInfo instead of a table.
            if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recorder)
            {
                //接続機器自体を検索するため、モデルＩＤ取得
                //レコーダーモデルID取得(検索対象カタログを特定するため)
                int recorderModelID = GetRecorderModelIDForSetBin(vm.ParentDeviceInfo.ModelName);

                //レコーダ機種名称の変換をおこなう
                string searchModelName = AdjustModelName(recorderModelID, vm.SearchModelName, vm.FourStreamMode);
                resInfo = CameraSettingManager.Instance.GetRecorderResolutionList(recorderModelID, searchModelName, (int)cType, nowRecVersion);
            }
            else
            {
                // Non-recorder parents follow the same split as in GetMpegH264Resolution: a
                // non-zero parent model ID is queried as a recorder type, and 0 is queried as a
                // standalone camera by size.
                if (parentModelID != 0)
                {
                    string searchModelName = AdjustModelName(parentModelID, vm.SearchModelName, vm.FourStreamMode);
                    resInfo = CameraSettingManager.Instance.GetRecorderResolutionList(parentModelID, searchModelName, (int)cType, nowRecVersion);
                }
                else
                {
                    string ptcamModelName = dispCatalogName;
                    resInfo = CameraSettingManager.Instance.GetResolutionList(ptcamModelName, (int)cType, width, height);
                }
            }
            // Null is returned when the lookup finds nothing; callers that pass the result back
            // into GetMpegH264Resolution as resInfo then get a fresh lookup in the non-recorder
            // case.
            return resInfo;
        }

        /// <summary>
        /// Get mpeg-H264 resolution from image pattern.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="cType">Compress type.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="vm">View model.</param>
        /// <param name="parentModelID">Parent model ID.</param>
        /// <param name="resolutionID">Resolution ID.</param>
        /// <param name="defResolutionID">Default resolution ID.</param>
        /// <returns>Mpeg-H264 resolution.</returns>
        public static CameraSettingManager.ResolutionInfo GetMpegH264ResolutionListImagePattern(
            string dispCatalogName, CompressType cType, int width, int height,
            AdvancedSettingViewModel vm, int parentModelID, int resolutionID, ref int defResolutionID)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "Start");
            CameraSettingManager.ResolutionInfo resInfo = null;

            //処理中のレコーダーバージョンの特定
            string nowRecVersion = string.Empty;
            if (vm.ParentDeviceInfo.OffLineFlag)
            {
                //オフラインはASMの最終バージョン
                nowRecVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(vm.ParentDeviceInfo.ModelName).ToString("0.00", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else
            {
                nowRecVersion = vm.ParentDeviceInfo.Version;
            }

            // Each branch first finds the image pattern that contains the given resolution, then
            // asks for the resolution list limited to that pattern, so the choices stay consistent
            // with the current resolution.
            if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recorder)
            {
                //接続機器自体を検索するため、モデルＩＤ取得
                //レコーダーモデルID取得(検索対象カタログを特定するため)
                int recorderModelID = GetRecorderModelIDForSetBin(vm.ParentDeviceInfo.ModelName);

                //レコーダ機種名称の変換をおこなう
                string searchModelName = AdjustModelName(recorderModelID, vm.SearchModelName, vm.FourStreamMode);
                // GetImagePattern also writes the pattern's default resolution ID into
                // defResolutionID through the ref argument, so the caller gets that default in
                // addition to the returned list.
                int imagePattern = CameraSettingManager.Instance.GetImagePattern(recorderModelID, searchModelName, resolutionID, (int)cType, nowRecVersion, ref defResolutionID);
                CameraSettingManager.ResolutionInfo tmpRes = CameraSettingManager.Instance.GetRecorderResolutionList(recorderModelID, searchModelName, (int)cType, imagePattern, nowRecVersion);
                // A null lookup leaves resInfo null instead of overwriting it, so the method
                // returns null in that case.
                if (tmpRes != null)
                {
                    resInfo = tmpRes;
                }
            }
            else
            {
                if (parentModelID != 0)
                {
                    string searchModelName = AdjustModelName(parentModelID, vm.SearchModelName, vm.FourStreamMode);
                    // The recorder-style pattern lookup is used with the parent's model ID and the
                    // recorder version, matching how the non-pattern resolution list is chosen for
                    // this case.
                    int imagePattern = CameraSettingManager.Instance.GetImagePattern(parentModelID, searchModelName, resolutionID, (int)cType, nowRecVersion, ref defResolutionID);
                    resInfo = CameraSettingManager.Instance.GetRecorderResolutionList(parentModelID, searchModelName, (int)cType, imagePattern, nowRecVersion);
                }
                else
                {
                    string ptcamModelName = dispCatalogName;
                    // A standalone camera uses the overload keyed by catalog name and compression
                    // type with no version, and its resolution list is further limited by width,
                    // height and the pattern found here.
                    int imagePattern = CameraSettingManager.Instance.GetImagePattern(ptcamModelName, (int)cType, resolutionID, ref defResolutionID);
                    resInfo = CameraSettingManager.Instance.GetResolutionList(ptcamModelName, (int)cType, width, height, imagePattern);
                }
            }
            // defResolutionID has been updated by whichever branch ran, even when the returned
            // list is null.
            return resInfo;
        }

        /// <summary>
        /// Get resolution table from image pattern.
        /// </summary>
        /// <param name="resolutionList">Resolution list.</param>
        /// <param name="isStream1ResolutionDefault">Whether Stream1Resoltion was default.</param>
        /// <param name="defResolutionID">Default resolutionID.</param>
        /// <param name="defImagePatternResolutionID">Default resolution ID from image patten.</param>
        /// <param name="selectedResolutionID">Selected resolution ID.</param>
        /// <returns>Resolution table.</returns>
        public static DataTable GetResolutionTableImagePattern(List<resolution> resolutionList, bool isStream1ResolutionDefault, int defResolutionID, int defImagePatternResolutionID, ref int selectedResolutionID)
        {
            APLog.PrintEx("ASM300",
                APLog.LogLevel.DEBUG, "Start");
            // When stream 1 is still on its default, the dropdown is cut down to the single
            // default resolution and the selection is forced to it, whatever list was passed in.
            if (isStream1ResolutionDefault)
            {
                APLog.PrintEx("ASM300",
                    APLog.LogLevel.DEBUG, "Stream1Resoltion was default. Used ResolutionID=" + defResolutionID);
                // Only the local parameter is reassigned, so the caller's list object is not
                // changed.
                resolutionList = new List<resolution>();
                resolution defRes = CameraSettingManager.Instance.GetResolutionByID(defResolutionID);
                // If the default ID has no catalog entry, the list stays empty and the table has
                // no rows, but the selection is still set to that ID.
                if (defRes != null)
                {
                    resolutionList.Add(defRes);
                }
                selectedResolutionID = defResolutionID;
            }
            else
            {
                int selected = selectedResolutionID;
                // Otherwise the given list is kept, and a selection that none of its entries has
                // is replaced by the image pattern's default resolution ID; for example, selected
                // 12 with list IDs 3 and 5 becomes the pattern default.
                if (resolutionList.Where(data => data.id == selected).Count() == 0)
                {
                    APLog.PrintEx("ASM300",
                        APLog.LogLevel.DEBUG, "Used default ResolutionID=" + defImagePatternResolutionID);
                    selectedResolutionID = defImagePatternResolutionID;
                }
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("Value", typeof(int));
            // Rows are added in list order. Unlike the other builders, this table is filled after
            // the selection has been settled, and the loop does not touch the selection.
            foreach (resolution iList in resolutionList)
            {
                dt.Rows.Add(iList.display, iList.id);
            }
            return dt;
        }

        /// <summary>
        /// Get cgi parameters to execute set.cgi.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="cType">Compress type.</param>
        /// <param name="vm">View model.</param>
        /// <param name="parentModelID">Parent model ID.</param>
        /// <param name="resolutionID">Resolution ID.</param>
        /// <returns>CGI parameters</returns>
        public static Dictionary<string, string> GetImagePatternCgiParam(
            string dispCatalogName, CompressType cType, AdvancedSettingViewModel vm, int parentModelID, int resolutionID)
        {
            Lorvolin.Bus.Asx.FW.APLogLib.APLog.PrintEx("ASM300", FW.APLogLib.APLog.LogLevel.DEBUG,
                "ModelName = " + dispCatalogName + ", Compress = " + cType + ", ResolutionID = " + resolutionID);
            Dictionary<string, string> retValue = new Dictionary<string, string>();
            string imageParam = null;

            //処理中のレコーダーバージョンの特定
            int dummy = 0;
            string nowRecVersion = string.Empty;
            if (vm.ParentDeviceInfo.OffLineFlag)
            {
                //オフラインはASMの最終バージョン
                nowRecVersion = RecorderSettingManager.Instance.GetRecorderLastVersion(vm.ParentDeviceInfo.ModelName).ToString("0.00", CultureInfo.CreateSpecificCulture("en-US"));
            }
            else
            {
                nowRecVersion = vm.ParentDeviceInfo.Version;
            }

            // The image pattern is found the same way as in GetMpegH264ResolutionListImagePattern;
            // the pattern's default resolution ID goes into the dummy variable and is not used
            // here.
            if (vm.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Recorder)
            {
                //接続機器自体を検索するため、モデルＩＤ取得
                //レコーダーモデルID取得(検索対象カタログを特定するため)
                int recorderModelID = GetRecorderModelIDForSetBin(vm.ParentDeviceInfo.ModelName);

                //レコーダ機種名称の変換をおこなう
                string searchModelName = AdjustModelName(recorderModelID, vm.SearchModelName, vm.FourStreamMode);

                int imagePattern = CameraSettingManager.Instance.GetImagePattern(
                    recorderModelID, searchModelName, resolutionID, (int)cType, nowRecVersion, ref dummy);
                // The pattern is turned into a CGI query string of name=value pairs joined by '&',
                // which is then split into the dictionary below.
                imageParam = CameraSettingManager.Instance.GetImagePatternCgiParam(imagePattern);
            }
            else
            {
                if (parentModelID != 0)
                {
                    // 機種名の修正
                    string searchModelName = AdjustModelName(parentModelID, vm.SearchModelName, vm.FourStreamMode);

                    //カメラかつレコーダ録画の場合
                    int imagePattern = CameraSettingManager.Instance.GetImagePattern(parentModelID, searchModelName, resolutionID, (int)cType, nowRecVersion, ref dummy);
                    imageParam = CameraSettingManager.Instance.GetImagePatternCgiParam(imagePattern);
                }
                else
                {
                    // A standalone camera is looked up by its displayed catalog name and
                    // compression type only, with no recorder version.
                    int imagePattern = CameraSettingManager.Instance.GetImagePattern(dispCatalogName,
                            (int)cType, resolutionID, ref dummy);
                    imageParam = CameraSettingManager.Instance.GetImagePatternCgiParam(imagePattern);
                }
            }
            // When no parameter string is found, an empty dictionary is returned rather than null.
            if (imageParam != null)
            {
                // For example, "a=1&b=2" becomes the entries a → 1 and b → 2.
                foreach (string keyvalue in imageParam.Split('&'))
                {
                    string[] buff = keyvalue.Split('=');
                    // Pieces that do not split into exactly two parts are skipped: an empty piece,
                    // a piece without '=', or a value that itself contains '='.
                    if (buff.Length == 2)
                    {
                        // Dictionary.Add throws ArgumentException if the same name appears twice
                        // in the string.
                        retValue.Add(buff[0], buff[1]);
                    }
                }
            }

            return retValue;
        }


        /// <summary>
        /// Get frame rate.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="cType">Compress type.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="selectedValue">Selected value.</param>
        /// <param name="rateInfo">RateInfo.</param>
        /// <param name="def">Rate default value.</param>
        /// <returns>rate.</returns>
        public static DataTable GetRate(
            string dispCatalogName, CompressType cType, int width, int height, ref int selectedValue,
            CameraSettingManager.RateInfo rateInfo = null, bool def = false)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "SelectedValue = " + selectedValue);
            DataTable dt = new DataTable();
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("Value", typeof(int));
            CameraSettingManager.RateInfo ratelist = rateInfo;
            // A rate list supplied by the caller is used as it is; the catalog is only queried by
            // model name, compression type and size when none is passed.
            if (ratelist == null)
            {
                ratelist = CameraSettingManager.Instance.GetRateList(dispCatalogName, (int)cType, width, height);
            }
            // If no list is found, an empty table is returned and selectedValue is left unchanged.
            if (ratelist == null)
            {
                return dt;
            }
            // Rows pair each rate's display text with its numeric value, and the loop records
            // whether the current selection is one of those values.
            int backUpSelectedValue = selectedValue;
            bool isListContentSelectedValue = false;
            foreach (rate iList in ratelist.ratelist)
            {
                dt.Rows.Add(iList.display, iList.value);
                if (backUpSelectedValue == iList.value)
                {
                    selectedValue = backUpSelectedValue;
                    isListContentSelectedValue = true;
                }
            }

            // The selection falls back to the list's default rate only when def is true. With def
            // false, a value missing from the list is left in the caller's variable even though no
            // row matches it.
            if (def && !isListContentSelectedValue)
            {
                selectedValue = ratelist.defrate.value;
            }
            return dt;
        }



        /// <summary>
        /// Get quality.
        /// </summary>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="cType">Compress type.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="modelID">Model ID.</param>
        /// <param name="selectedValue">Selected value.</param>
        /// <param name="quaInfo">Get QualityInfo.</param>
        /// <returns>Quality.</returns>
        public static DataTable GetQuality(
            string dispCatalogName, CompressType cType, int width, int height, int modelID, ref int selectedValue,
            CameraSettingManager.QualityInfo quaInfo = null)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "SelectedValue = " + selectedValue);
            // A model ID of 0 returns null rather than an empty table, so callers must handle a
            // null result here, unlike the other builders.
            if (modelID == 0)
            {
                return null;
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("Text", typeof(string));
            dt.Columns.Add("Value", typeof(int));
            CameraSettingManager.QualityInfo qualist = quaInfo;
            // A quality list supplied by the caller is used as it is; the catalog is only queried
            // by model name, compression type and size when none is passed.
            if (qualist == null)
            {
                qualist = CameraSettingManager.Instance.GetQualityList(dispCatalogName, (int)cType, width, height);
            }
            // If no list is found, an empty table is returned and selectedValue is left unchanged.
            if (qualist == null)
            {
                return dt;
            }
            int backUpSelectedValue = selectedValue;
            bool isListContentSelectedValue = false;
            foreach (quality iList in qualist.qualitylist)
            {
                dt.Rows.Add(iList.display, iList.value);
                if (backUpSelectedValue == iList.value)
                {
                    selectedValue = backUpSelectedValue;
                    isListContentSelectedValue = true;
                }
            }

            // Unlike GetRate, a selection that is not in the list is always replaced by the list's
            // default quality value.
            if (!isListContentSelectedValue)
            {
                selectedValue = qualist.defquality.value;
            }

            return dt;
        }

        /// <summary>
        /// Get jpeg resolution.
        /// </summary>
        /// <param name="catalogName">Catalog name.</param>
        /// <param name="dispCatalogName">Displayed catalog name.</param>
        /// <param name="version">Version.</param>
        /// <param name="equipmentType">Equipment type.</param>
        /// <param name="compress">Compress type.</param>
        /// <param name="liveType">Live type.</param>
        /// <param name="selectedValue">Selected value.</param>
        /// <returns>jpeg resolution.</returns>
        /// <remarks>ResolutionType is Camera information.</remarks>
        public static DataTable GetJpegResolution
            (string catalogName, 
            string dispCatalogName, 
            string version, 
            EquipmentSettingType equipmentType, 
            CompressType compress, 
            AdvancedSettingViewModel.LiveTargetType liveType,
            ref int selectedValue)
        {
            APLog.PrintEx(
                "ASM300",
                APLog.LogLevel.DEBUG, "SelectedValue = " + selectedValue);
            // The result stays null unless the compression is JPEG and the equipment-type
            // condition below holds, so callers must handle a null table as well as an empty one.
            DataTable dt = null;

            //JPEG解像度の取得時、解像度リストをカメラから取得する場合
            //「カメラパラメータ > 圧縮フォーマット」が「M-JPEG」
            //かつ
            //①「ライブ映像 > 対象機種」で "レコーダ録画"を選択した場合
            //か
            //②デバイス一覧が"実機"　または　"オフライン"
            if (compress == CompressType.JPEG)
            {

                //オフラインを追加
                if ((equipmentType == EquipmentSettingType.Recorder && 
                    liveType == AdvancedSettingViewModel.LiveTargetType.Recorder) 
                    || equipmentType == EquipmentSettingType.Real
                    || equipmentType == EquipmentSettingType.OffLine)
                {
                    // The table is only created inside the condition, so the same equipment-type
                    // and live-target rules decide whether the caller gets any dropdown at all.
                    dt = new DataTable();
                    dt.Columns.Add("Text", typeof(string));
                    dt.Columns.Add("Value", typeof(int));
                    Collection<ResolutionType> resolutionTypes;

                    // The equipment type's "CapabilityInfo" entry is compared with the text
                    // "True". When they match, resolution types are read from capability data by
                    // displayed catalog name; otherwise they come from catalog data by catalog
                    // name.
                    if (EquipmentManager.Instance.GetEquipmentType(catalogName, version).GetInfo("CapabilityInfo") == ((bool)true).ToString())
                    {
                        resolutionTypes = CapabilityInfoCommon.GetResolutionTypes(dispCatalogName, version);
                    }
                    else
                    {
                        resolutionTypes = CatalogInfoCommon.GetResolutionTypes(catalogName, version);
                    }

                    int backUpSelectedValue = selectedValue;
                    // Labels come from the assembly's SettingMessageResource resources, looked up
                    // by a key built from each resolution type's integer value.
                    ResourceManager resourceManager = new ResourceManager(
                        "Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource", Assembly.GetExecutingAssembly());
                    bool isListContentSelectedValue = false;
                    foreach (ResolutionType iList in resolutionTypes)
                    {
                        // The invariant culture keeps the key fixed; for example, a resolution
                        // type with value 3 looks up "EQP_CTL_RESOLUTIONTYPE_3".
                        string name = string.Format(CultureInfo.InvariantCulture, "EQP_CTL_RESOLUTIONTYPE_{0}", (int)iList);
                        dt.Rows.Add(resourceManager.GetString(name), (int)iList);
                        if (backUpSelectedValue == (int)iList)
                        {
                            selectedValue = backUpSelectedValue;
                            isListContentSelectedValue = true;
                        }
                    }

                    // If the list has entries but the previous selection is not among them, the
                    // selection is reset to the default resolution type from the same source used
                    // to build the list. An empty list leaves the selection untouched.
                    if (resolutionTypes.Count >= 1 && !isListContentSelectedValue)
                    {
                        if (resolutionTypes.Count == 1)
                        {
                            selectedValue = (int)resolutionTypes[0];
                        }

                        if (EquipmentManager.Instance.GetEquipmentType(catalogName, version).GetInfo("CapabilityInfo") == ((bool)true).ToString())
                        {
                            selectedValue = (int)CapabilityInfoCommon.GetDefaultResolutionType(dispCatalogName, version);
                        }
                        else
                        {
                            selectedValue = (int)CatalogInfoCommon.GetDefaultResolutionType(catalogName, version);
                        }
                    }
                }
            }

            // The returned table's Value column holds each ResolutionType as an int, matching the
            // int form written to selectedValue.
            return dt;
        }
    }
}
