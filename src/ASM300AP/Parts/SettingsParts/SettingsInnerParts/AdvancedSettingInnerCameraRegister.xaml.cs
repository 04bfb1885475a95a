/*
 * Fills recorder nodes in a registration tree with cameras taken from an available-camera tree,
 * and keeps the two trees' flags in step. AutoRegistCamera builds a per-recorder map of free
 * channels. It expands the available list into single registrable items and puts each one into the
 * first recorder that supports it and has a free channel. It then rebuilds every child of that
 * recorder, recomputing its option lists. Node IDs come from the shared LatestNodeID counter,
 * which is read at the start and written back at the end. SetCameraTreeNodeState recomputes IsSet
 * on the camera tree from what is now registered, and the remaining helpers gather registration
 * targets or find the tree item under a point.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using WinForm = System.Windows.Forms;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{

    /// <summary>
    /// AdvancedSettingInnerCameraRegister.xaml の相互作用ロジック
    /// </summary>
    public partial class AdvancedSettingInnerCameraRegister : UserControl
    {
        /// <summary>
        /// ツリーに子ノードを追加する
        /// </summary>
        private void AddTreeChildNode(ViewModel.AdvancedSettingTreeNodeViewModel nodeParent, ViewModel.AdvancedSettingTreeNodeViewModel nodeChild, int childNodeID)
        {
            // Links the child to the parent in both directions and appends it last, so sibling
            // order is insertion order; the caller must supply a childNodeID not already in use.
            nodeChild.NodeID = childNodeID;
            nodeChild.ParentNodeID = nodeParent.NodeID;
            nodeChild.Parent = nodeParent;
            nodeParent.Nodes.Add(nodeChild);
        }
        /// <summary>
        /// 自動設定
        /// </summary>
        private void AutoRegistCamera()
        {
            // IDs for newly placed nodes are handed out from this local counter and stored back
            // into LatestNodeID only at the end, so one run gives consecutive IDs starting at the
            // old value.
            int tmpNodeId = LatestNodeID;
            if (RegistTree.ItemsSource != null && CameraTree.ItemsSource != null)
            {

                // Node -2 holds the recorders of the registration tree and node -1 the available
                // devices; both trees must already be bound or nothing is placed.
                var registTree = GetNodeItemFromNodeID(-2).Nodes;
                var availTree = GetNodeItemFromNodeID(-1).Nodes;

                //利用可能なチャンネル情報
                Dictionary<string, List<bool>> availChList = new Dictionary<string, List<bool>>();
                // Reused across the loops below: first to build each recorder's channel list,
                // later to point at the list of the recorder being tried.
                List<bool> availSubCh = null;
                foreach (var regInfo in registTree)
                {
                    //MAC毎にチャンネル情報を作成
                    if (!availChList.ContainsKey(regInfo.MacAddress))
                    {
                        // Builds one flag per channel, false meaning free, then marks the channels
                        // already taken by cameras on the recorder. Channel IDs are 1-based, so
                        // with maxCh 4 and cameras on channels 1 and 3 the list becomes [true,
                        // false, true, false]. A ChannelId outside 1..maxCh would throw here.
                        int maxCh = regInfo.MaxCh;
                        APLog.PrintEx(Constant.LOG_ID, APLog.LogLevel.INFO, string.Format("Recorder. IPAddr:{0} ModelName:{1} maxCh:{2}", regInfo.IpAddress, regInfo.ModelName, maxCh));
                        Trace.WriteLine(string.Format("Recorder. IPAddr:{0} ModelName:{1} maxCh:{2}", regInfo.IpAddress, regInfo.ModelName, maxCh));
                        availSubCh = new List<bool>();
                        for (int ch = 0; ch < maxCh; ch++)
                        {
                            availSubCh.Add(false);
                        }
                        foreach (CameraModel cam in regInfo.RecorderInfo.CameraList.Values)
                        {
                            availSubCh[cam.ChannelId - 1] = true;
                        }
                        // The map is keyed by the recorder's MAC address, so a recorder listed
                        // twice is counted once.
                        availChList.Add(regInfo.RecorderInfo.MacAddress, availSubCh);
                    }
                }

                // Flattens the available devices into one list of items that can each take one
                // recorder channel.
                var allItemList = new ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel>();
                foreach (ViewModel.AdvancedSettingTreeNodeViewModel camInfo in availTree)
                {
                    //ダブルセンサーカメラとエンコーダかの判定
                    if (camInfo.EquipmentType == EquipmentSettingType.Camera &&
                        camInfo.AdvancedViewModel.FourStreamMode == (int)ASMConstant.WV_X4RP_Mode.Multi)
                    {
                        // A camera in four-stream Multi mode is registered per inner sensor, and
                        // copies are used rather than the nodes in the available tree.
                        foreach (var innerSensor in camInfo.Nodes)
                        {
                            allItemList.Add(innerSensor.GetCopy());
                        }
                    }
                    else if (camInfo.EquipmentType == EquipmentSettingType.Encorder)
                    {
                        // Takes the first settings entry whose MAC matches the encoder, or null
                        // when none does, and in that case the run stops with an exception.
                        EquipmentSettingDataModel serverDeviceInfo = _eqSettingInfoList.Where(parm => parm.MacAddress == camInfo.MacAddress).DefaultIfEmpty(null).First();
                        if (serverDeviceInfo == null)
                        {
                            throw new Exception(string.Format("Coding miss. Device is not found. MAC:{0}", camInfo.MacAddress));
                        }

                        // An encoder contributes one new channel item for each entry in its camera
                        // list.
                        foreach (var subItem in camInfo.RecorderInfo.CameraList.Values)
                        {
                            allItemList.Add(CreateTreeNodeEncorderChItem(serverDeviceInfo, camInfo.RecorderInfo, subItem));
                        }
                    }
                    else
                    {
                        allItemList.Add(camInfo);
                    }
                }

                // Each item is offered to the recorders in tree order. Only Camera and Encorder
                // items go on to placement; items of other types are only logged.
                foreach (var regInfo in allItemList)
                {
                    APLog.PrintEx(Constant.LOG_ID, APLog.LogLevel.INFO, string.Format("Registed Camera. IPAddr:{0} ModelName:{1}", regInfo.IpAddress, regInfo.ModelName));
                    Trace.WriteLine(string.Format("Registed Camera. IPAddr:{0} ModelName:{1}", regInfo.IpAddress, regInfo.ModelName));

                    //機種毎にサポート情報を確認する
                    //カメラ又はエンコーダチャンネル
                    if (regInfo.EquipmentType == EquipmentSettingType.Camera || regInfo.EquipmentType == EquipmentSettingType.Encorder)
                    {
                        foreach (var recInfo in registTree)
                        {
                            // Recorders whose model/version does not support this camera model are
                            // skipped and the next recorder is tried.
                            if (!RecorderSettingManager.Instance.IsSupportModel(recInfo.RecorderInfo.DispCatalogName, recInfo.RecorderInfo.VersionNo, regInfo.RecorderInfo.DispCatalogName))
                            {
                                APLog.PrintEx(Constant.LOG_ID, APLog.LogLevel.INFO, string.Format("Recorder[{0}] was not supported to camera[{1}].", recInfo.RecorderInfo.DispCatalogName, regInfo.RecorderInfo.DispCatalogName));
                                continue;
                            }
                            // If the item is already under this recorder, the search for this item
                            // stops altogether, so it is never added to a second recorder.
                            if (CheckNodeSameItem(recInfo, regInfo))
                            {
                                APLog.PrintEx(Constant.LOG_ID, APLog.LogLevel.INFO, string.Format("{1}({2}) is already registered in {0}.", recInfo.RecorderInfo.DispCatalogName, regInfo.RecorderInfo.DispCatalogName, regInfo.RecorderInfo.IPAddress));
                                break;
                            }

                            if (!availChList.ContainsKey(recInfo.RecorderInfo.MacAddress))
                            {
                                APLog.PrintEx(Constant.LOG_ID, APLog.LogLevel.INFO, "Recorder usage state Invalid.");
                                continue;
                            }
                            availSubCh = availChList[recInfo.RecorderInfo.MacAddress];

                            // Finds the lowest free channel. With [true, false, true, false] this
                            // gives chIndex 1.
                            int chIndex = -1;
                            //未使用のチャンネルをサーチする
                            for (int ch = 0; ch < availSubCh.Count; ch++)
                            {
                                if (!availSubCh[ch])
                                {
                                    chIndex = ch;
                                    break;
                                }
                            }

                            if (chIndex < 0)
                            {
                                APLog.PrintEx(Constant.LOG_ID, APLog.LogLevel.INFO, string.Format("This recorder[{0}] was channel full.", recInfo.IpAddress));
                                continue;
                            }

                            // The ID is assigned only once a free channel has been found, so
                            // skipped items use up no IDs.
                            regInfo.NodeID = tmpNodeId++;

                            /* 挿入先の考慮 */
                            var items = new List<ViewModel.AdvancedSettingTreeNodeViewModel>();
                            foreach (var item in recInfo.Nodes)
                            {
                                items.Add(item);
                            }
                            items.Insert(chIndex, regInfo);
                            // Marks the channel as taken at once, so the next item in this run
                            // cannot be given the same channel of this recorder.
                            availSubCh[chIndex] = true; // オーバーステップ抑止のため。
                            // The children are cleared and added back one by one below. Every
                            // child, old or new, therefore has its settings lists recomputed and
                            // its parent links reset.
                            recInfo.Nodes.Clear();

                            // The recorder model ID is looked up once per recorder and passed into
                            // the option-list helpers below.
                            int recorderModelId = DeviceSettingAssistant.GetRecorderModelIDForSetBin(recInfo.RecorderInfo.DispCatalogName);
                            foreach (var ch in items)
                            {
                                /* 4ストリームの設定内容をセット */
                                if (recInfo.EquipmentType == EquipmentSettingType.MainSVR &&
                                    ch.EquipmentType == EquipmentSettingType.Encorder &&
                                    !ch.IsRegisted)
                                {
                                    // For a new encoder channel under a main server, the channel
                                    // number is appended to the search model name when the
                                    // recorder model ID is 20000 or the catalog name lacks
                                    // "GXE100". Catalog "ABC" with EncChannelId 2 gives "ABC-2",
                                    // and a name already ending in "-2" is left alone.
                                    if (recorderModelId == 20000 ||
                                        ch.CamModel.DispCatalogName.Contains("GXE100") == false)
                                    {
                                        if(ch.AdvancedViewModel.SearchModelName.EndsWith("-" + ch.CamModel.EncChannelId.ToString()) == false)
                                        {
                                            ch.AdvancedViewModel.SearchModelName = ch.CamModel.DispCatalogName + "-" + ch.CamModel.EncChannelId.ToString();
                                        }
                                    }
                                }

                                if (recInfo.EquipmentType == EquipmentSettingType.MainSVR &&
                                   !ch.IsRegisted)
                                {
                                    // New channels under a main server with four-stream mode Off
                                    // or Multi show the search model name as their catalog name.
                                    if (
                                    ch.AdvancedViewModel.FourStreamMode == (int)ASMConstant.WV_X4RP_Mode.Off ||
                                    ch.AdvancedViewModel.FourStreamMode == (int)ASMConstant.WV_X4RP_Mode.Multi
                                    )
                                    {
                                        ch.CamModel.DispCatalogName = ch.AdvancedViewModel.SearchModelName;
                                    }
                                }

                                // The steps below run in a fixed order. Compression comes first
                                // because the resolution, rate and quality lookups read it.
                                // Stream-1 resolution comes next because the stream 2–4 tables and
                                // rotation depend on it. Each step copies the current value,
                                // passes it by ref so the helper can adjust it to the new list,
                                // then writes it back.
                                if (ch.EquipmentType != EquipmentSettingType.CPCamera) // 画像設定⇒非表示
                                {
                                    // When the current stream-1 resolution ID has no entry, width
                                    // and height stay 0 for the camera-info lookup.
                                    int width = 0;
                                    int height = 0;
                                    resolution res = CameraSettingManager.Instance.GetResolutionByID(ch.AdvancedViewModel.Stream1Resolution);
                                    if (res != null)
                                    {
                                        width = res.width;
                                        height = res.height;
                                    }
                                    // The camera info is looked up with the resolution in effect
                                    // before it is recomputed; when it is null, the
                                    // null-conditional arguments below pass null to the helpers.
                                    CameraSettingManager.CamInfo info = CameraSettingManager.Instance.GetCamInfo(
                                        ch.AdvancedViewModel.SearchModelName,
                                        ch.AdvancedViewModel.CompressionTechnology,
                                        width,
                                        height,
                                        ch.AdvancedViewModel.SmartCoding
                                        );
                                    /*圧縮方式*/
                                    var type1 = ch.AdvancedViewModel.CompressionTechnology;
                                    // Rebuilds the compression choices for this camera on this
                                    // recorder and lets the helper change the selected type to fit
                                    // them.
                                    ch.AdvancedViewModel.CompressionTechnologyItem = DeviceSettingAssistant.GetCompressType(
                                    ch.AdvancedViewModel.SearchModelName,
                                    recorderModelId,
                                    recInfo.RecorderInfo.VersionNo,
                                    recInfo.RecorderInfo.DispCatalogName,
                                    recInfo.OffLineFlag,
                                    ref type1
                                    );
                                    // Stored before the later calls, which cast this value to
                                    // CompressType.
                                    ch.AdvancedViewModel.CompressionTechnology = type1;

                                    var reso1Temp = ch.AdvancedViewModel.Stream1Resolution;
                                    //ⓐ解像度
                                    ch.AdvancedViewModel.Stream1ResolutionItem = DeviceSettingAssistant.GetMpegH264Resolution(
                                        ch.AdvancedViewModel.SearchModelName,
                                        (CompressType)(byte)ch.AdvancedViewModel.CompressionTechnology,
                                        (int)DeviceSettingAssistant.ResolutionMpegH264context.STREAM_1,
                                        (int)DeviceSettingAssistant.MpegH264context.RECORD,
                                        ch.AdvancedViewModel,
                                        recInfo.RecorderInfo.VersionNo,
                                        recInfo.OffLineFlag,
                                        recorderModelId,
                                        ref reso1Temp,
                                        info?.resolution
                                        );
                                    ch.AdvancedViewModel.Stream1Resolution = reso1Temp;

                                    var rate = ch.AdvancedViewModel.Rate;
                                    //ⓑレート
                                    ch.AdvancedViewModel.RateItem = DeviceSettingAssistant.GetRate(
                                        ch.AdvancedViewModel.SearchModelName,
                                        (CompressType)(byte)ch.AdvancedViewModel.CompressionTechnology,
                                        (int)DeviceSettingAssistant.ResolutionMpegH264context.STREAM_1,
                                        (int)DeviceSettingAssistant.MpegH264context.RECORD,
                                        ref rate,
                                        info?.rate
                                        );
                                    ch.AdvancedViewModel.Rate = rate;

                                    var qual = ch.AdvancedViewModel.ImageQuality;
                                    //ⓒ画質
                                    ch.AdvancedViewModel.ImageQualityItem = DeviceSettingAssistant.GetQuality(
                                        ch.AdvancedViewModel.SearchModelName,
                                        (CompressType)(byte)ch.AdvancedViewModel.CompressionTechnology,
                                        (int)DeviceSettingAssistant.ResolutionMpegH264context.STREAM_1,
                                        (int)DeviceSettingAssistant.MpegH264context.RECORD,
                                        recorderModelId,
                                        ref qual,
                                        info?.quality
                                        );
                                    ch.AdvancedViewModel.ImageQuality = qual;

                                    int maxSliceCount = 0;
                                    // Gets the resolution pattern list for stream 1 along with
                                    // maxSliceCount, which the stream 2–4 table lookups below take
                                    // as input.
                                    var listInfo = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern(
                                        ch.AdvancedViewModel.SearchModelName,
                                        (CompressType)(byte)ch.AdvancedViewModel.CompressionTechnology,
                                        (int)DeviceSettingAssistant.ResolutionMpegH264context.STREAM_1,
                                        (int)DeviceSettingAssistant.MpegH264context.RECORD,
                                        ch.AdvancedViewModel,
                                        recorderModelId,
                                        ch.AdvancedViewModel.Stream1Resolution,
                                        ref maxSliceCount
                                        );

                                    /*ⓓストリーム2解像度*/
                                    if (ch.AdvancedViewModel.Stream2ResolutionItem != null)
                                    {
                                        var temp = ch.AdvancedViewModel.Stream2Resolution;
                                        // The flag is true only when both stream-1 resolution and
                                        // four-stream mode still equal their defaults, which tells
                                        // the helper to use the stream default value.
                                        ch.AdvancedViewModel.Stream2ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                                            listInfo.resolutionlist,
                                            ch.AdvancedViewModel.Stream1Resolution == ch.AdvancedViewModel.Stream1ResolutionDefault &&
                                            ch.AdvancedViewModel.FourStreamMode == ch.AdvancedViewModel.FourStreamModeDefault, //下記マシンの[解像度]がデフォルト値に等しい場合は、デフォルト値を設定する。
                                            ch.AdvancedViewModel.Stream2ResolutionDefault,
                                            maxSliceCount,
                                            ref temp
                                            );
                                        ch.AdvancedViewModel.Stream2Resolution = temp;
                                    }
                                    /*ⓔストリーム3解像度*/
                                    if (ch.AdvancedViewModel.Stream3ResolutionItem != null)
                                    {
                                        var temp = ch.AdvancedViewModel.Stream3Resolution;
                                        ch.AdvancedViewModel.Stream3ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                                            listInfo.resolutionlist,
                                            ch.AdvancedViewModel.Stream1Resolution == ch.AdvancedViewModel.Stream1ResolutionDefault &&
                                            ch.AdvancedViewModel.FourStreamMode == ch.AdvancedViewModel.FourStreamModeDefault, //下記マシンの[解像度]がデフォルト値に等しい場合は、デフォルト値を設定する。
                                            ch.AdvancedViewModel.Stream3ResolutionDefault,
                                            maxSliceCount,
                                            ref temp
                                            );
                                        ch.AdvancedViewModel.Stream3Resolution = temp;
                                    }
                                    /*ⓕストリーム4解像度*/
                                    if (ch.AdvancedViewModel.Stream4ResolutionItem != null)
                                    {
                                        var temp = ch.AdvancedViewModel.Stream4Resolution;
                                        ch.AdvancedViewModel.Stream4ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                                            listInfo.resolutionlist,
                                            ch.AdvancedViewModel.Stream1Resolution == ch.AdvancedViewModel.Stream1ResolutionDefault &&
                                            ch.AdvancedViewModel.FourStreamMode == ch.AdvancedViewModel.FourStreamModeDefault, //下記マシンの[解像度]がデフォルト値に等しい場合は、デフォルト値を設定する。
                                            ch.AdvancedViewModel.Stream4ResolutionDefault,
                                            maxSliceCount,
                                            ref temp
                                            );
                                        ch.AdvancedViewModel.Stream4Resolution = temp;
                                    }
                                    /*ⓖ画像回転*/
                                    if (ch.AdvancedViewModel.ImageRotationItem != null)
                                    {
                                        var defaultValue = ch.AdvancedViewModel.ImageRotation;
                                        // The selection is set to -1 before the rotation list is
                                        // replaced. It is then restored from defaultValue, which
                                        // the helper may have changed to fit rotations valid for
                                        // the new stream-1 resolution.
                                        ch.AdvancedViewModel.ImageRotation = -1;
                                        ch.AdvancedViewModel.ImageRotationItem =
                                            DeviceSettingAssistant.CreateImageRotationItems(
                                                ch.AdvancedViewModel.Stream1Resolution, ref defaultValue);
                                        ch.AdvancedViewModel.ImageRotation = defaultValue;
                                    }
                                    if (recorderModelId != (int)Constant.RecorderModelID.GeneralRecorder)
                                    {
                                        /*ⓘ記録中の音声*/
                                        var audioTemp = ch.AdvancedViewModel.AudioRecording;
                                        // For any recorder other than a general recorder, the
                                        // audio list is rebuilt as a two-row Text/Value table
                                        // (Off, On) and the earlier selection is put back. A
                                        // general recorder gets no list.
                                        ch.AdvancedViewModel.AudioRecordingItem = new DataTable();
                                        ch.AdvancedViewModel.AudioRecordingItem.Columns.Add("Text", typeof(string));
                                        ch.AdvancedViewModel.AudioRecordingItem.Columns.Add("Value", typeof(int));
                                        ch.AdvancedViewModel.AudioRecordingItem.Rows.Add(new object[] { Properties.SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, (int)ASMConstant.AudioRecordingList.Off });
                                        ch.AdvancedViewModel.AudioRecordingItem.Rows.Add(new object[] { Properties.SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, (int)ASMConstant.AudioRecordingList.On });
                                        ch.AdvancedViewModel.AudioRecording = audioTemp;
                                    }
                                    else
                                    {
                                        ch.AdvancedViewModel.AudioRecordingItem = null;
                                    }
                                }
                                else
                                {
                                    /*ⓐ解像度*/
                                    ch.AdvancedViewModel.Stream1ResolutionItem = null;
                                    // A CPCamera gets fixed values, 640x480 and JPEG, and its
                                    // lists are nulled. Its rate and quality values are left as
                                    // they were.
                                    ch.AdvancedViewModel.Stream1Resolution = (byte)(int)ASMConstant.ResolutionMpegH264.R640x480;
                                    /*ⓒ圧縮方式*/
                                    ch.AdvancedViewModel.CompressionTechnologyItem = null;
                                    ch.AdvancedViewModel.CompressionTechnology = (byte)ASMConstant2.ImageCompressList.JPEG;
                                    /*ⓓレート*/
                                    ch.AdvancedViewModel.RateItem = null;
                                    /*ⓔ画質*/
                                    ch.AdvancedViewModel.ImageQualityItem = null;
                                }
                                // Resets the parent links on each child, since new items and
                                // copies come in without them.
                                ch.Parent = recInfo;
                                ch.ParentNodeID = recInfo.NodeID;
                                ch.AdvancedViewModel.ParentDeviceInfo = recInfo;
                                recInfo.Nodes.Add(ch);
                            }
                            // Once an item is placed in one recorder it is not offered to later
                            // recorders.
                            break;
                        }
                    }
                }
            }

            // Written even when the trees were not bound, in which case the value is unchanged.
            LatestNodeID = tmpNodeId;
        }

        /// <summary>
        /// ツリーのノード状態を更新する
        /// </summary>
        private void SetCameraTreeNodeState()
        {
            // Both trees are read from their bound sources. Nodes with negative IDs are left out
            // of the registered device list below.
            var allCamTree = CameraTree.ItemsSource as ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel>;
            var registTree = RegistTree.ItemsSource as ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel>;

            var allCamNodes = GetNodeList(allCamTree);
            var registedNodes = GetNodeList(registTree);

            /* 機器毎の設定有無 */
            var regNodeIdList = registedNodes.Select(node => node.NodeID).ToList();

            /* 設定された機器IPと、それに紐づくUSERアカウントリストを作る */
            var regEqCams = registedNodes.Where(node => node.NodeID >= 0).Select(node => new
            {
                node.IpAddress,
                node.CamModel.HttpPort,
                node.CamModel.EncChannelId
            });

            // Maps "ip:port" of each registered device to its distinct encoder channel IDs, so a
            // channel counts as set whichever recorder node holds it. For example, two registered
            // nodes with the same host and port on channels 1 and 3 give one key with [1, 3].
            var ducIp_EncCh = new Dictionary<string, List<int>>();
            foreach (var info in regEqCams)
            {
                if (!ducIp_EncCh.ContainsKey(info.IpAddress + ":" + info.HttpPort))
                {
                    ducIp_EncCh.Add(info.IpAddress + ":" + info.HttpPort, new List<int>());
                }
                if (!ducIp_EncCh[info.IpAddress + ":" + info.HttpPort].Contains(info.EncChannelId))
                {
                    ducIp_EncCh[info.IpAddress + ":" + info.HttpPort].Add(info.EncChannelId);
                }
            }
            /*
             * ノードの状態情報更新
             */
            foreach (var node in allCamNodes)
            {
                // Every flag is cleared first so that nodes removed from registration lose their
                // mark.
                node.IsSet = false;
            }
            // Main servers and sub-channel save recorders are never marked. A node is marked set
            // when its ID is registered, or when it is a known Camera/CPCamera whose parent ID is
            // registered, or when it is an encoder channel whose ip:port and channel appear in the
            // map. The key is built from CamModel.HttpPort on one side and MFDto.D002_httpPort on
            // the other, and both must give the same text to match. The query is materialised
            // before any flag changes.
            foreach (var node in allCamNodes.Where(node => node.EquipmentType != EquipmentSettingType.SubChSaveDstRec && node.EquipmentType != EquipmentSettingType.MainSVR).Where(
                node => regNodeIdList.Contains(node.NodeID) ||
                        ((node.EquipmentType == EquipmentSettingType.Camera || node.EquipmentType == EquipmentSettingType.CPCamera) && regNodeIdList.Contains(node.ParentNodeID) && node.ModelName != Constant.UNKNOWN_DEVICE) ||
                        (node.EquipmentType == EquipmentSettingType.Encorder && ducIp_EncCh.ContainsKey(node.IpAddress + ":" + node.MFDto.D002_httpPort) && ducIp_EncCh[node.IpAddress + ":" + node.MFDto.D002_httpPort].Contains(node.EncChannelId))).ToList())
            {
                node.IsSet = true;
                // A set node also marks its direct parent, so a device shows as set when any of
                // its sensors or channels is set.
                if(node.Parent != null)
                {
                    node.Parent.IsSet = true;
                }

            }
        }

        /// <summary>
        /// Returns the children of node -2 followed by those of node -3 in a new collection, so
        /// adding to or removing from the result leaves the trees' own lists unchanged.
        /// </summary>
        private ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel> GetRegistTargetList()
        {
            var regAll = GetNodeItemFromNodeID(-2).Nodes;
            var regSub = GetNodeItemFromNodeID(-3).Nodes;
            ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel> registTargets = new ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel>();
            foreach (var t in regAll)
            {
                registTargets.Add(t);
            }
            foreach (var t in regSub)
            {
                registTargets.Add(t);
            }
            return registTargets;
        }
        /// <summary>
        /// チェック済みの登録対象リストを返す
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel> GetCheckedRegistTargetList()
        {

            // Same order as GetRegistTargetList, but only entries whose IsChecked equals true are
            // kept, so false and unset entries are dropped.
            var regAll = GetNodeItemFromNodeID(-2).Nodes.Where(data => data.IsChecked == true).ToArray();
            var regSub = GetNodeItemFromNodeID(-3).Nodes.Where(data => data.IsChecked == true).ToArray();
            ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel> registTargets = new ObservableCollection<ViewModel.AdvancedSettingTreeNodeViewModel>();
            foreach (var t in regAll)
            {
                registTargets.Add(t);
            }
            foreach (var t in regSub)
            {
                registTargets.Add(t);
            }
            return registTargets;
        }

        /// <summary>
        /// 座標からツリービュー要素を取得する
        /// </summary>
        /// <param name="targetTree"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private TreeViewItem GetTreeViewItemFromPoint(TreeView targetTree, System.Windows.Point pos)
        {
            // Hit-tests the tree at the given point, which must be relative to targetTree. The
            // selected item is only an initial value and is always replaced by the hit result.
            Console.WriteLine("Point = " + pos);
            var item = targetTree.SelectedItem as TreeViewItem;
            var result = VisualTreeHelper.HitTest(targetTree, pos);

            // The type check is exact, so a subclass of TreeViewItem or any inner visual such as
            // its text goes through GetTemplateParentTreeViewItem to find the item that contains
            // it.
            if (result.VisualHit.GetType() == typeof(TreeViewItem))
            {
                item = result.VisualHit as TreeViewItem;
            }
            else
            {
                item = GetTemplateParentTreeViewItem(result.VisualHit as FrameworkElement);
            }
            return item;
        }
    }
}
