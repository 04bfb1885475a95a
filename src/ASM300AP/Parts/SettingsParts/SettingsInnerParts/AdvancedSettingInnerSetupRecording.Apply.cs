/*
 * Handles the button that opens an external property editor for the recorder chosen in the
 * registration tree, then reloads what the editor saved. It first picks a version code from the
 * recorder's firmware version and, for some models, a region code read from the recorder's binary
 * settings file, and writes the node's current settings into that file through three delegate
 * fields. It then starts the editor process with six space-separated arguments and blocks until
 * the process exits. Next it re-reads the file into `_recorderPropertieDic`, keyed by MAC address,
 * and copies camera, schedule and time-sync values back into the tree node view models and the
 * schedule area. The order matters: write, edit, then read. Any exception is logged and swallowed.
 */
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// AdvancedSettingInnerSetupRecording.xaml の相互作用ロジック
    /// </summary>
    public partial class AdvancedSettingInnerSetupRecording : System.Windows.Controls.UserControl
    {
        #region "録画設定"

        /// <summary>
        /// 設定アプリケーションのバイナリ内容を反映する
        /// </summary>
        /// <param name="sender">イベント発生者</param>
        /// <param name="e">イベント情報</param>
        private void SettingApplicationButton_Click(object sender, RoutedEventArgs e)
        {

            // レコーダが選択されていない場合
            if (RegistTree.SelectedItem == null)
                return;

            // Selecting a camera (child) node and selecting its recorder (parent) node target the
            // same recorder, because the parent is used whenever one exists.
            var node = RegistTree.SelectedItem as AdvancedSettingTreeNodeViewModel;
            var twinNode = (node.Parent == null) ? node : node.Parent;

            //選択分岐
            if (twinNode.EquipmentType != EquipmentSettingType.Recorder)
                return;

            // 機種情報取得
            int modelId = DeviceSettingAssistant.GetRecorderModelIDForSetBin(twinNode.ModelName);

            // サポートされていない機種の場合
            if (modelId == 0)
                return;

            // The schedule shown in the schedule area is validated before anything is written or
            // launched. If it is rejected, the user sees an error dialog and the bin file and
            // editor are left untouched.
            if (!DeviceSettingAssistant.CheckSchedule(ScheduleArea.DataContext as ScheduleViewModel))
            {
                //ダイアログ 赤文字で失敗メッセージ表示
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_SETTING_ERROR, MessageBoxButton.OK);
                return;
            }

            // Everything from here on, including the blocking editor process and both bin file
            // reads, runs inside this block. A failure is only logged in the catch below. Any view
            // model changes made before the failure stay in place.
            try
            {

                //skip=0でプロパティエディタを起動
                string skip = "False";

                //言語IDを取得
                string lang = GetLang();

                //仕向け地IDを 見積もり2014/09/02  仕向先対応
                string dest = GetDestination();

                //バージョンIDを参照して決定
                string codeVer = "";

                // Shared by every model branch below as the out target of `TryParse`. It is only
                // meaningful inside the branch whose parse succeeded.
                double verD;

                // Set only by the NX224, NX323 and NX122 branches. When it is true, the
                // destination obtained from `GetDestination` is replaced by the region stored in
                // the recorder's bin file.
                bool rebootedFlag = false;

                // カタログ名から機種情報取得
                int recModelId = DeviceSettingAssistant.GetRecorderModelIDForSetBin(twinNode.RecorderInfo.DispCatalogName);

                // This model id comes from the display catalog name, while `modelId` above comes
                // from `ModelName`. Each branch maps the parsed version to a code through
                // half-open ranges `[lower, upper)`. For example, a value at or above
                // `RecVersionToDouble(ND244_580)` and below that of `ND244_590` gives "Nd4V58x". A
                // model not listed here leaves `codeVer` empty.
                if (recModelId == (int)DeviceEditorDefine.RecModelCode.ND244)
                {
                    // Invariant culture with `NumberStyles.Any` makes a dot the decimal separator
                    // whatever the UI culture is. If parsing fails, this branch sets nothing and
                    // `codeVer` stays empty.
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        // Ranges are tested in ascending order, and each lower bound equals the
                        // previous upper bound. A parsed value therefore matches at most one range
                        // before the fallback.
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_570)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_580)))
                        {
                            codeVer = "Nd4V57x";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_580)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_590)))
                        {
                            codeVer = "Nd4V58x";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_590)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_600)))
                        {
                            codeVer = "Nd4V59x";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_600)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_610)))
                        {
                            codeVer = "Nd4V60x";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND244_610))
                        {
                            codeVer = "Nd4V61x";
                        }
                        else
                        {
                            // Any parsed ND244 version below the `ND244_570` bound ends up here.
                            // The lowest code therefore covers every smaller value.
                            codeVer = "Nd4V56x";
                        }
                    }
                }
                else if (recModelId == (int)DeviceEditorDefine.RecModelCode.ND222)
                {
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_19x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_20x)))
                        {
                            codeVer = "Nv2V190";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_20x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_21x)))
                        {
                            codeVer = "Nv2V200";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_21x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_22x)))
                        {
                            codeVer = "Nv2V210";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_22x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_23x)))
                        {
                            codeVer = "Nv2V220";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND222_23x))
                        {
                            codeVer = "Nv2V230";
                        }
                        else
                        {
                            // Fallback for ND222: any parsed version below the `ND222_19x` bound
                            // gets the lowest code.
                            codeVer = "Nv2V180";
                        }
                    }
                }
                else if (recModelId == (int)DeviceEditorDefine.RecModelCode.ND325)
                {
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_19x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_20x)))
                        {
                            codeVer = "Nv3V190";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_20x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_21x)))
                        {
                            codeVer = "Nv3V200";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_21x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_22x)))
                        {
                            codeVer = "Nv3V210";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_22x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_23x)))
                        {
                            codeVer = "Nv3V220";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.ND325_23x))
                        {
                            codeVer = "Nv3V230";
                        }
                        else
                        {
                            // Fallback for ND325: any parsed version below the `ND325_19x` bound
                            // gets the lowest code.
                            codeVer = "Nv3V180";
                        }
                    }
                }
                else if (recModelId == (int)DeviceEditorDefine.RecModelCode.NX484)
                {
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        // The NX484 chain has no final else. A parsed value below the `NX484_10x`
                        // bound leaves `codeVer` empty.
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_10x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_11x)))
                        {
                            codeVer = "Nx4V100";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_11x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_20x)))
                        {
                            // This range runs from the 11x bound straight to the 20x bound, so
                            // every version between them shares this code.
                            codeVer = "Nx4V110";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_20x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_21x)))
                        {
                            codeVer = "Nx4V200";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_21x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_22x)))
                        {
                            codeVer = "Nx4V210";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_22x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_23x)))
                        {
                            codeVer = "Nx4V220";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_23x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_24x)))
                        {
                            codeVer = "Nx4V230";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_24x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_25x)))
                        {
                            codeVer = "Nx4V240";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_25x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_30x)))
                        {
                            codeVer = "Nx4V250";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX484_30x))
                        {
                            codeVer = "Nx4V300";
                        }
                    }
                }
                else if (recModelId == (int)DeviceEditorDefine.RecModelCode.NX224)
                {
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        // NX224 also has no fallback below `NX224_10x`. Its 20x range extends to
                        // the 22x bound, with no separate 21x step.
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_10x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_11x)))
                        {
                            codeVer = "Nx2V100";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_11x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_20x)))
                        {
                            codeVer = "Nx2V110";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_20x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_22x)))
                        {
                            codeVer = "Nx2V200";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_22x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_23x)))
                        {
                            codeVer = "Nx2V220";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_23x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_24x)))
                        {
                            codeVer = "Nx2V230";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_24x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_25x)))
                        {
                            codeVer = "Nx2V240";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_25x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_30x)))
                        {
                            codeVer = "Nx2V250";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX224_30x))
                        {
                            codeVer = "Nx2V300";
                        }
                    }
                    // This assignment sits outside the `TryParse` block. The region lookup
                    // therefore runs for NX224 even when the version string did not parse.
                    rebootedFlag = true;
                }
                else if (recModelId == (int)DeviceEditorDefine.RecModelCode.NX323)
                {
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        // NX323 ranges: 10x extends to the 20x bound and 20x to the 22x bound.
                        // Values below `NX323_10x` leave `codeVer` empty.
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_10x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_20x)))
                        {
                            codeVer = "Nx3V100";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_20x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_22x)))
                        {
                            codeVer = "Nx3V200";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_22x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_23x)))
                        {
                            codeVer = "Nx3V220";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_23x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_24x)))
                        {
                            codeVer = "Nx3V230";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_24x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_25x)))
                        {
                            codeVer = "Nx3V240";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_25x) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_30x)))
                        {
                            codeVer = "Nx3V250";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX323_30x))
                        {
                            codeVer = "Nx3V300";
                        }
                    }
                    // As with NX224, the region lookup is requested regardless of whether the
                    // version parsed.
                    rebootedFlag = true;
                }
                else if (recModelId == (int)DeviceEditorDefine.RecModelCode.NX122)
                {
                    if (double.TryParse(twinNode.RecorderInfo.VersionNo, NumberStyles.Any, CultureInfo.InvariantCulture, out verD))
                    {
                        // NX122 has only three ranges, and 11x extends up to the 30x bound. Values
                        // below `NX122_10x` leave `codeVer` empty.
                        if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX122_10x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX122_11x)))
                        {
                            codeVer = "Nx1V100";
                        }
                        else if ((verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX122_11x)) && (verD < DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX122_30x)))
                        {
                            codeVer = "Nx1V110";
                        }
                        else if (verD >= DeviceEditorDefine.RecVersionToDouble(DeviceEditorDefine.RecVersion.NX122_30x))
                        {
                            codeVer = "Nx1V300";
                        }
                    }
                    rebootedFlag = true;
                }

                // For the NX models flagged above, the destination argument comes from the region
                // stored in the recorder's current bin file.
                if (rebootedFlag)
                {
                    RecorderBinFileComponent recorderBinFileComponent = new RecorderBinFileComponent();
                    bool needDownload;

                    // `needDownload` is not used afterwards. If the dictionary has no entry for
                    // this MAC address, the indexer throws `KeyNotFoundException`, which is caught
                    // by the handler at the end.
                    RecorderBinModel recorderBinModel = recorderBinFileComponent.ReadBinFile(twinNode.RecorderInfo.DispCatalogName, twinNode.RecorderInfo.VersionNo, _recorderPropertieDic[twinNode.RecorderInfo.MacAddress].BinFilePath, out needDownload);

                    // The numeric region is mapped to the destination token passed to the editor.
                    // For example, 2 gives "G". Both 0 and any unlisted value give "J".
                    switch (recorderBinFileComponent.GetRegion(modelId, recorderBinModel.BinProperties))
                    {
                        // Region 0 and the default case produce the same token.
                        case 0:
                            dest = "J";
                            break;
                        case 1:
                            dest = "P";
                            break;
                        case 2:
                            dest = "G";
                            break;
                        case 3:
                            dest = "CH";
                            break;
                        default:
                            dest = "J";
                            break;
                    }
                }

                //20120718 プロパティエディタ起動前にbinをフッ
                var path = _recorderPropertieDic[twinNode.RecorderInfo.MacAddress].BinFilePath;
                // A fixed string passed unchanged as the fourth editor argument.
                var binHash = "{BCE0956B-70FF-46FA-80D5-FCD602E7483A}";
                //プロパティエディタ起動パラメータ セット
                string startvar = string.Format("{0} {1} {2} {3} {4} {5}", skip, lang, dest, binHash, codeVer, path);
                //プロパティエディプロセス起動文
                string assemblyPath = ConstantManager.GetAssemblyPath();
                // The editor executable is resolved from the directory returned by
                // `ConstantManager.GetAssemblyPath`, under a fixed subfolder.
                string executablePath = assemblyPath + "\\PropEditor\\PropEditor.exe";

                //録画設定バイナリファイル
                RecorderBinFileComponent setBinComponent = new RecorderBinFileComponent();

                //システム情報取得
                SystemSettingModel systemSetting = new SystemSettingModel();
                // System settings and the online and offline equipment lists are fetched from the
                // remote database object. They are passed to `_delegateWriteRecorderSetting`
                // below, so they must be loaded before that call.
                ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref systemSetting);

                //カメラ一覧取得（MACアドレス指定）
                Collection<EquipmentModel> equipmentModelList = new Collection<EquipmentModel>();
                // Fills the online equipment list that the write delegate uses.
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref equipmentModelList);

                //カメラ一覧取得（MACアドレス指定）
                Collection<EquipmentModel> offlineEquipmentModelList = new Collection<EquipmentModel>();
                // Fills the offline equipment list, which is passed alongside the online list.
                ASDBRemoteObjectManager.Instance.ASDB.GetOffLineEquipmentInfoAllList(ref offlineEquipmentModelList);

                //登録カメラ(DriveID、IP)
                Dictionary<string, string> registCameraInfo = new Dictionary<string, string>();

                //保存用ノード
                ObservableCollection<AdvancedSettingTreeNodeViewModel> tempImportRecorderNodes = new ObservableCollection<AdvancedSettingTreeNodeViewModel>();

                //選択されたノードのみをバイナリファイルにセット
                tempImportRecorderNodes.Add(twinNode);

                //プロパティエディタが閉じられた後時刻を再取得させる
                _delegateSetBin(_recorderPropertieDic);

                // Filled by the delegate on the next line. After the editor closes, its entries
                // are searched by value to turn a camera's `dependLink` back into a linked-camera
                // key.
                Dictionary<int, int> _tempSynchronizedCameraInfoList = new Dictionary<int, int>();
                // Only the selected recorder node is passed, so only its cameras contribute
                // entries to the synchronized camera map.
                _delegateSetNonRegistCameraForRecorderCameraList(tempImportRecorderNodes, _tempSynchronizedCameraInfoList);

                // Writes the node's current settings into the bin file before the editor opens, so
                // the editor starts from what the UI shows. `registCameraInfo` is passed empty.
                _delegateWriteRecorderSetting(twinNode, equipmentModelList, offlineEquipmentModelList, registCameraInfo, systemSetting, false);

                // Every camera node under the recorder is flagged as having its schedule edited
                // before the editor runs.
                foreach (AdvancedSettingTreeNodeViewModel editNode in twinNode.Nodes)
                {
                    editNode.IsEditSchedule = true;
                }

                // The running editor process is stored on `DeviceSettingAssistant` so other code
                // can see that an editor is open. `WaitForExit` blocks this UI thread until the
                // user closes it.
                DeviceSettingAssistant.PropEditor = Process.Start(executablePath, startvar);

                DeviceSettingAssistant.PropEditor.WaitForExit();
                DeviceSettingAssistant.PropEditor.Dispose();
                // Clears the shared slot after disposal, so it never refers to a disposed process.
                DeviceSettingAssistant.PropEditor = null;

                //メモリ上のバイナリの内容を更新
                bool needDownloadAfterEdit;
                // Reloads the bin file from the same path after the editor has exited and replaces
                // the dictionary entry. Every read below uses this reloaded model.
                // `needDownloadAfterEdit` is not used.
                _recorderPropertieDic[twinNode.RecorderInfo.MacAddress] = setBinComponent.ReadBinFile(twinNode.RecorderInfo.DispCatalogName, twinNode.RecorderInfo.VersionNo, _recorderPropertieDic[twinNode.RecorderInfo.MacAddress].BinFilePath, out needDownloadAfterEdit);

                // Filled by `GetCameraData` for each camera in the loop below, then handed to
                // `GetSchedule`. The schedule read must therefore come after the loop.
                var tempSynchronizedCameraInfoList = new Dictionary<int, bool>();

                //カメラ一覧の取得
                foreach (AdvancedSettingTreeNodeViewModel childNode in twinNode.Nodes)
                {
                    // The camera's channel id selects which camera record is read from the
                    // reloaded bin properties.
                    int channel = childNode.CamModel.ChannelId;
                    int useFlag = 0; string ipAddress = string.Empty; string deviceName = string.Empty;
                    string homeLink = string.Empty; int portNumber = 0; string userName = string.Empty;
                    string password = string.Empty; string modelnoInCam = string.Empty; int dependLink = 0;
                    int recCMosSetting = 0; int recquality = 0; int recVCodecFrame = 0; int audioRecordSetting = 0; int smartCoding = 0;


                    // Reads one camera's values from the bin into the out variables. The
                    // dictionary key here is `twinNode.MacAddress`, while other lookups use
                    // `RecorderInfo.MacAddress`. Both must name the same entry for this read to
                    // see the reloaded file.
                    RecorderBinFileComponent.GetCameraData(modelId, twinNode.RecorderInfo.VersionNo,
                            _recorderPropertieDic[twinNode.MacAddress].BinProperties, channel, out useFlag, out ipAddress, out deviceName, out homeLink, out portNumber,
                            out userName, out password, out modelnoInCam, out dependLink, out recVCodecFrame, out recCMosSetting, out recquality, out audioRecordSetting, out smartCoding, tempSynchronizedCameraInfoList);


                    // The dimensions stay 0 by 0 when no recording parameter or resolution is
                    // found for the bin value. `GetCamInfo` then receives zeros.
                    int pixWidth = 0;
                    int pixHeight = 0;

                    // The codec/frame value read from the bin is used as a recording parameter id.
                    // That parameter's resolution id is then resolved to pixel width and height.
                    recparameter param = CameraSettingManager.Instance.GetRecParamRecId(modelId, recVCodecFrame, twinNode.RecorderInfo.VersionNo);
                    if (param != null)
                    {
                        resolution reso = CameraSettingManager.Instance.GetResolutionByID(param.resolutionid);
                        if (reso != null)
                        {
                            pixWidth = reso.width;
                            pixHeight = reso.height;
                        }
                    }

                    // `info` can be null. The resolution, rate and quality helpers below then
                    // receive null instead of the camera's own option lists.
                    CameraSettingManager.CamInfo info = CameraSettingManager.Instance.GetCamInfo(childNode.AdvancedViewModel.SearchModelName,
                        childNode.AdvancedViewModel.CompressionTechnology,
                        pixWidth, pixHeight,
                        childNode.AdvancedViewModel.SmartCoding);

                    // Same lookup as above. When a parameter exists, its resolution id replaces
                    // the bin value, so the resolution helper works on a resolution id. For
                    // example, a bin value whose parameter has resolution id R becomes R. Without
                    // a parameter, the bin value is kept.
                    recparameter clippingParameter = CameraSettingManager.Instance.GetRecParamRecId(modelId, recVCodecFrame, twinNode.RecorderInfo.VersionNo);

                    if (clippingParameter != null)
                    {
                        recVCodecFrame = clippingParameter.resolutionid;
                    }

                    // 解像度のセット
                    DeviceSettingAssistant.GetMpegH264Resolution(childNode.AdvancedViewModel.SearchModelName,
                        (CompressType)childNode.AdvancedViewModel.CompressionTechnology, 0, 0, childNode.AdvancedViewModel,
                        childNode.AdvancedViewModel.ParentDeviceInfo.Version, childNode.AdvancedViewModel.ParentDeviceInfo.OffLineFlag, 0, ref recVCodecFrame, (info != null) ? info.resolution : null);

                    // レートのセット
                    DeviceSettingAssistant.GetRate(childNode.AdvancedViewModel.SearchModelName,
                        (CompressType)childNode.AdvancedViewModel.CompressionTechnology, 0, 0, ref recCMosSetting, (info != null) ? info.rate : null, false);

                    // 画質のセット
                    DeviceSettingAssistant.GetQuality(childNode.AdvancedViewModel.SearchModelName,
                        (CompressType)childNode.AdvancedViewModel.CompressionTechnology, 0, 0, modelId, ref recquality, (info != null) ? info.quality : null);

                    //音声録音のセット
                    if ((info != null) && (info.isecording == true))
                    {
                        // Applied only when camera info exists and reports audio recording
                        // support.
                        childNode.AdvancedViewModel.AudioRecording = audioRecordSetting;
                    }

                    // These values come from the bin after the three helpers above adjusted them
                    // through `ref`. `Stream1Resolution` must be set before the stream 2 to 4
                    // tables and the rotation list are rebuilt, because those calls read it.
                    childNode.AdvancedViewModel.Stream1Resolution = recVCodecFrame;
                    childNode.AdvancedViewModel.Rate = recCMosSetting;
                    childNode.AdvancedViewModel.ImageQuality = recquality;
                    childNode.AdvancedViewModel.AudioRecording = audioRecordSetting;

                    // Looks for a synchronized-camera entry whose value equals `dependLink`. If
                    // several match, the last one wins, and if none match, `dependLink` itself is
                    // kept. A `dependLink` of zero or less means no link. For example,
                    // `dependLink` 3 with an entry {5 → 3} gives a linked camera of 5.
                    var key = dependLink;
                    foreach (KeyValuePair<int, int> pair in _tempSynchronizedCameraInfoList)
                    {
                        if (pair.Value == dependLink)
                        {
                            key = pair.Key;
                        }
                    }
                    childNode.AdvancedViewModel.LinkedCamera = (dependLink <= 0) ? 0 : key;


                    // Receives a pattern flag through `ref` from the resolution list lookup. The
                    // same flag is passed to every stream table rebuilt below.
                    var flag = 0;
                    // The resolution list returned here is shared by the stream 2, 3 and 4
                    // rebuilds.
                    CameraSettingManager.ResolutionInfo resolutionInfo = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern(childNode.AdvancedViewModel.SearchModelName,
                        (CompressType)childNode.AdvancedViewModel.CompressionTechnology, 0, 0, childNode.AdvancedViewModel, modelId, childNode.AdvancedViewModel.Stream1Resolution, ref flag);

                    //2.1.1.0 stream2 stream3 stream4 image rotation setting
                    if (childNode.AdvancedViewModel.Stream2ResolutionItem != null)
                    {
                        // The current value is copied out, the option table is rebuilt with the
                        // helper free to adjust the value, and the adjusted value is written back.
                        // The boolean argument is true only when stream 1 resolution and
                        // four-stream mode are both at their defaults.
                        var resolution = childNode.AdvancedViewModel.Stream2Resolution;
                        childNode.AdvancedViewModel.Stream2ResolutionItem =
                        DeviceSettingAssistant.GetResolutionTableImagePattern(resolutionInfo.resolutionlist,
                            (childNode.AdvancedViewModel.Stream1Resolution == childNode.AdvancedViewModel.Stream1ResolutionDefault)
                            && (childNode.AdvancedViewModel.FourStreamMode == childNode.AdvancedViewModel.FourStreamModeDefault),
                            childNode.AdvancedViewModel.Stream2ResolutionDefault, flag, ref resolution);
                        childNode.AdvancedViewModel.Stream2Resolution = resolution;
                    }

                    // Stream 3 follows the same copy, rebuild and write-back steps as stream 2,
                    // using its own default.
                    if (childNode.AdvancedViewModel.Stream3ResolutionItem != null)
                    {
                        var resolution = childNode.AdvancedViewModel.Stream3Resolution;
                        childNode.AdvancedViewModel.Stream3ResolutionItem =
                        DeviceSettingAssistant.GetResolutionTableImagePattern(resolutionInfo.resolutionlist,
                            (childNode.AdvancedViewModel.Stream1Resolution == childNode.AdvancedViewModel.Stream1ResolutionDefault)
                            && (childNode.AdvancedViewModel.FourStreamMode == childNode.AdvancedViewModel.FourStreamModeDefault),
                            childNode.AdvancedViewModel.Stream3ResolutionDefault, flag, ref resolution);
                        childNode.AdvancedViewModel.Stream3Resolution = resolution;
                    }

                    // Stream 4 follows the same steps, using its own default.
                    if (childNode.AdvancedViewModel.Stream4ResolutionItem != null)
                    {
                        var resolution = childNode.AdvancedViewModel.Stream4Resolution;
                        childNode.AdvancedViewModel.Stream4ResolutionItem =
                        DeviceSettingAssistant.GetResolutionTableImagePattern(resolutionInfo.resolutionlist,
                            (childNode.AdvancedViewModel.Stream1Resolution == childNode.AdvancedViewModel.Stream1ResolutionDefault)
                            && (childNode.AdvancedViewModel.FourStreamMode == childNode.AdvancedViewModel.FourStreamModeDefault),
                            childNode.AdvancedViewModel.Stream4ResolutionDefault, flag, ref resolution);
                        childNode.AdvancedViewModel.Stream4Resolution = resolution;
                    }

                    // Rotation is rebuilt only when the view model already exposes a rotation
                    // list. The options depend on the stream 1 resolution set above.
                    if (childNode.AdvancedViewModel.ImageRotationItem != null)
                    {
                        var image_rotation = childNode.AdvancedViewModel.ImageRotation;
                        // The rotation is held at -1 while its item list is replaced. It is then
                        // set to the value the helper returned in `image_rotation`.
                        childNode.AdvancedViewModel.ImageRotation = -1;
                        childNode.AdvancedViewModel.ImageRotationItem =
                        DeviceSettingAssistant.CreateImageRotationItems(childNode.AdvancedViewModel.Stream1Resolution, ref image_rotation);
                        childNode.AdvancedViewModel.ImageRotation = image_rotation;
                    }

                    // Smart coding is taken straight from the bin value read for this camera.
                    childNode.AdvancedViewModel.SmartCoding = smartCoding;

                }

                //ノード・バイナリ間のスケジュール情報を統一
                ScheduleDataModel schedule = new ScheduleDataModel();
                // Reads the schedule from the reloaded bin using the camera map filled during the
                // loop above.
                setBinComponent.GetSchedule(modelId, ref schedule, _recorderPropertieDic[twinNode.RecorderInfo.MacAddress].BinProperties, ref tempSynchronizedCameraInfoList);
                // The recorder node gets a new schedule view model built from the reloaded data.
                // Its selection lists are filled in right after.
                twinNode.SchView = schedule.GetScheduleViewModel();
                twinNode.SchView.EventRecordingTimeList = DeviceSettingAssistant.MakeEventRecTimeList();
                //ND400かNV300系かそれ以外かで取得する時間範囲指定リストを切替え----
                if (modelId == (int)DeviceEditorDefine.RecModelCode.ND244)
                {
                    // The pre-recording time list depends on `modelId`: ND244 gets one list and
                    // every other model gets the other.
                    twinNode.SchView.PreRecordingTimeList = DeviceSettingAssistant.MakePreRecTimeList_ND400();
                }
                else
                {
                    twinNode.SchView.PreRecordingTimeList = DeviceSettingAssistant.MakePreRecTimeList_NV300();
                }
                twinNode.SchView.RecOnOffTable = DeviceSettingAssistant.MakeRecOnOffTable();

                // The schedule area is rebound to the node's new schedule. The check that follows
                // runs against it, and its return value is not used here.
                ScheduleArea.DataContext = twinNode.SchView;
                DeviceSettingAssistant.CheckSchedule(ScheduleArea.DataContext as ScheduleViewModel);
                // Whether the bin held valid schedule input decides if the day, time and recording
                // controls are enabled. NX series recorders toggle the NX recording controls, and
                // other recorders toggle the schedule and event recording controls.
                if (!schedule.IsScheInput)
                {
                    //スケジュールデータが正常でないなら対象ノードのスケジュールも修正UIも非活性かつ修正ボタンも押下不可に
                    ChangeRecDayEnable(false);
                    ChangeRecTimeEnable(false);
                    // The series test uses the catalog name, unlike the model id checks above.
                    if (NxSeriesCommon.IsNxSeries(twinNode.RecorderInfo.CatalogName))
                    {
                        ChangeNXRecEnable(false);
                    }
                    else
                    {
                        ChangeSchRecEnable(false);
                        ChangeEventRecEnable(false);
                    }
                }
                else
                {
                    ChangeRecDayEnable(true);
                    ChangeRecTimeEnable(true);
                    if (NxSeriesCommon.IsNxSeries(twinNode.RecorderInfo.CatalogName))
                    {
                        ChangeNXRecEnable(true);
                    }
                    else
                    {
                        ChangeSchRecEnable(true);
                        ChangeEventRecEnable(true);
                    }
                }

                //-----自動時刻同期設定情報--------
                int syncSettingFlag = 0;
                // The time sync values are read from the reloaded bin. Only the automatic flag and
                // the primary address are stored on the node; `syncSettingFlag` and the secondary
                // address are read but not kept.
                bool autoTimeSyncFlag = false;
                string primarySyncAddress = "";
                string secondarySyncAddress = "";
                // Reads from the same reloaded bin properties that the camera and schedule steps
                // used.
                setBinComponent.GetTimeSync(modelId, _recorderPropertieDic[twinNode.RecorderInfo.MacAddress].BinProperties, ref syncSettingFlag, ref autoTimeSyncFlag, ref primarySyncAddress, ref secondarySyncAddress);
                twinNode.TimeSyncSettingInfo.AutoTimeSyncFlag = autoTimeSyncFlag;
                twinNode.TimeSyncSettingInfo.PrimarySyncAddress = primarySyncAddress;
                //----------------------------------
            }
            catch (Exception ex)
            {
                // The error is only written to the application log at ERROR level. No message is
                // shown, and any changes applied before the failure remain.
                APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Error : " + ex);
            }
        }

        #endregion
    }
}
