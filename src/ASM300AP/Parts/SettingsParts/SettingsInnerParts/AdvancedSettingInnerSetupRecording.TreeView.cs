/*
 * Rebuilds the recording-settings tree for this control from copies of the registered devices and
 * their child cameras, without touching the caller's objects. A single pass copies each device,
 * renumbers it and its children depth-first, and recomputes each child's option lists and selected
 * values through DeviceSettingAssistant. Later passes fill linked-camera, live-target, SSL, cipher
 * and MOR combo tables, attach the control's change handlers, and record each tree node's
 * SmartCoding value. The finished lists are stored in fields and bound to RegistTree, which is
 * detached at the start and reattached only at the end.
 */
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataGridEquipmentInfo = Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel.AdvancedSettingTreeNodeViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    public partial class AdvancedSettingInnerSetupRecording : UserControl
    {
        /// <summary>
        /// Takes the checked state from treeInfoList, recorder bin data from binInfo, and the
        /// device hierarchy from eqList. Every device in eqList is copied into
        /// _registEquipmentList, but only devices with a checked match in treeInfoList become
        /// RegistTree items. The window is kept in _window. Each call replaces the previous tree,
        /// the handler wiring and the contents of _smartCodingDic.
        /// </summary>
        public void SetTreeView(List<DataGridEquipmentInfo> treeInfoList, Dictionary<string, RecorderBinModel> binInfo, List<DataGridEquipmentInfo> eqList, Window window)
        {
            //Backup registed camera begin
            //Camera info viewmodel
            #region Create and initialize viewmodel

            //Create backup viewmodel
            RegistTree.ItemContainerStyle = null;
            //Unbind tree view item
            DataGridEquipmentList.ItemsSource = null;
            // ItemsSource and ItemContainerStyle stay null until the end of the method, so the
            // tree is not bound to a partly built collection.
            RegistTree.ItemsSource = null;
            //Get Catagory from table directly, shold not changed anymore
            _recorderPropertieDic = binInfo;

            // Holds every copied top-level device, checked or not. The linked-camera search below
            // and the handler wiring read from this list.
            List<DataGridEquipmentInfo> registEquipmentList = new List<DataGridEquipmentInfo>();
            // Holds only the checked devices. It becomes RegistTree.ItemsSource and the source for
            // _smartCodingDic.
            ObservableCollection < DataGridEquipmentInfo > deviceInfoList = new ObservableCollection<DataGridEquipmentInfo>();
            _window = window;
            // NodeIDs are given depth-first and start at 1. For example, a recorder with two
            // cameras followed by a standalone camera gets IDs 1, 2, 3 and 4. Every copy gets a
            // new number, so IDs are unique within one call, which the dictionary Add calls at the
            // end rely on.
            int nodeID = 1;
            foreach (DataGridEquipmentInfo deviceInfo in eqList)
            {
                // Works on a copy so that the option recalculation and parent rewiring below leave
                // the entries in eqList unchanged.
                DataGridEquipmentInfo backupDeviceInfo = deviceInfo.GetCopy();
                backupDeviceInfo.NodeID = nodeID++;
                // Empties the copy's child list so it ends up holding only the rebuilt camera
                // copies added in the loop below. That loop reads the children from the source
                // deviceInfo, not from this copy.
                backupDeviceInfo.Nodes.Clear();
                // Derives the model ID from the recorder's display catalog name. The same ID is
                // passed to every option lookup for this device's children, and it is computed
                // again later for the live, cipher and MOR tables.
                int recorderModelId = DeviceSettingAssistant.GetRecorderModelIDForSetBin(backupDeviceInfo.RecorderInfo.DispCatalogName);
                SetRecorderSetting(backupDeviceInfo, recorderModelId);
                foreach (DataGridEquipmentInfo camInfo in deviceInfo.Nodes)
                {
                    // Each child is copied as well, and its copy is numbered right after its
                    // parent or its previous sibling.
                    DataGridEquipmentInfo backupCamInfo = camInfo.GetCopy();
                    backupCamInfo.NodeID = nodeID++;
                    // A child whose type is NONE does not get its option lists recalculated. It
                    // goes to the else branch, which clears its lists and sets fixed values.
                    if (backupCamInfo.EquipmentType != EquipmentSettingType.NONE)
                    {
                        // Get current camera info
                        int width = 0, height = 0;
                        // If the resolution ID has no match, width and height stay 0 and the
                        // camera lookup runs with 0x0. If that lookup returns null, the ?.
                        // accesses below pass null limits to the helpers.
                        resolution resolution = CameraSettingManager.Instance.GetResolutionByID(backupCamInfo.AdvancedViewModel.Stream1Resolution);
                        if (resolution != null)
                        {
                            width = resolution.width;
                            height = resolution.height;
                        }
                        CameraSettingManager.CamInfo currentCameraInfo = CameraSettingManager.Instance.GetCamInfo(
                            backupCamInfo.AdvancedViewModel.SearchModelName,
                            backupCamInfo.AdvancedViewModel.CompressionTechnology,
                            width,
                            height,
                            backupCamInfo.AdvancedViewModel.SmartCoding);

                        //CompressionTechnologyItem
                        int CompressionTechnology = backupCamInfo.AdvancedViewModel.CompressionTechnology;
                        // Each option below follows the same pattern. The current value is copied
                        // into a local and passed by ref, the helper returns the item list and may
                        // change the value to one that list contains, and the value is written
                        // back. Compression is resolved first because every later lookup casts the
                        // updated CompressionTechnology to CompressType.
                        backupCamInfo.AdvancedViewModel.CompressionTechnologyItem = DeviceSettingAssistant.GetCompressType(backupCamInfo.AdvancedViewModel.SearchModelName, recorderModelId, backupDeviceInfo.RecorderInfo.VersionNo, backupDeviceInfo.RecorderInfo.DispCatalogName, backupDeviceInfo.OffLineFlag, ref CompressionTechnology);
                        backupCamInfo.AdvancedViewModel.CompressionTechnology = CompressionTechnology;
                        // Reads Stream1Resolution before the lookup below. The local is passed by
                        // ref to the resolution lookup, and its possibly adjusted value is written
                        // back afterwards.
                        int resol1 = backupCamInfo.AdvancedViewModel.Stream1Resolution;

                        //StreamTypeItem
                        int streamType = backupCamInfo.AdvancedViewModel.StreamType;
                        // The live target and the parent's equipment type are read here, before
                        // ParentDeviceInfo is pointed at the backup device further down.
                        backupCamInfo.AdvancedViewModel.StreamTypeItem = DeviceSettingAssistant.GetStreamType(backupCamInfo.AdvancedViewModel.DeviceInfo.CatalogName, backupCamInfo.AdvancedViewModel.DeviceInfo.DispCatalogName, backupCamInfo.AdvancedViewModel.DeviceInfo.VersionNo, backupCamInfo.AdvancedViewModel.ParentDeviceInfo.EquipmentType, (CompressType)(byte)backupCamInfo.AdvancedViewModel.CompressionTechnology, (AdvancedSettingViewModel.LiveTargetType)backupCamInfo.AdvancedViewModel.Live, ref streamType);
                        backupCamInfo.AdvancedViewModel.StreamType = streamType;

                        //Stream1ResolutionItem
                        backupCamInfo.AdvancedViewModel.Stream1ResolutionItem = DeviceSettingAssistant.GetMpegH264Resolution(
                            backupCamInfo.AdvancedViewModel.SearchModelName,
                            (CompressType)(byte)backupCamInfo.AdvancedViewModel.CompressionTechnology,
                            0,
                            0,
                            backupCamInfo.AdvancedViewModel,
                            backupCamInfo.AdvancedViewModel.ParentDeviceInfo.Version,
                            backupCamInfo.AdvancedViewModel.ParentDeviceInfo.OffLineFlag,
                            recorderModelId,
                            ref resol1,
                            currentCameraInfo?.resolution);
                        // Stream1Resolution has to be final before this point, because the Stream2
                        // to Stream4 pattern lookup, the default comparison and the rotation items
                        // all read it.
                        backupCamInfo.AdvancedViewModel.Stream1Resolution = resol1;

                        //RateItem
                        int rate = backupCamInfo.AdvancedViewModel.Rate;
                        // The helper gets the updated compression type and the camera's rate
                        // limit, which is null if no camera info was found. The false argument is
                        // passed to every rate lookup made here.
                        backupCamInfo.AdvancedViewModel.RateItem = DeviceSettingAssistant.GetRate(
                            backupCamInfo.AdvancedViewModel.SearchModelName,
                            (CompressType)(byte)backupCamInfo.AdvancedViewModel.CompressionTechnology,
                            0,
                            0, ref rate, currentCameraInfo?.rate, false);
                        backupCamInfo.AdvancedViewModel.Rate = rate;


                        //ImageQualityItem
                        int quality = backupCamInfo.AdvancedViewModel.ImageQuality;
                        // Like the resolution lookup, quality depends on the recorder model ID as
                        // well as the camera model and compression.
                        backupCamInfo.AdvancedViewModel.ImageQualityItem = DeviceSettingAssistant.GetQuality(
                            backupCamInfo.AdvancedViewModel.SearchModelName,
                            (CompressType)(byte)backupCamInfo.AdvancedViewModel.CompressionTechnology,
                            0,
                            0,
                            recorderModelId,
                            ref quality, currentCameraInfo?.quality);
                        backupCamInfo.AdvancedViewModel.ImageQuality = quality;

                        //Stream2ResolutionItem
                        int option2 = 0;
                        // Gets the resolution pattern for the final Stream1Resolution. The helper
                        // sets option2 through ref, and the same option2 is passed to each of the
                        // Stream2 to Stream4 tables below.
                        CameraSettingManager.ResolutionInfo resolInfo = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern(backupCamInfo.AdvancedViewModel.SearchModelName,
                            (CompressType)(byte)backupCamInfo.AdvancedViewModel.CompressionTechnology,
                            0,
                            0,
                            backupCamInfo.AdvancedViewModel,
                            recorderModelId,
                            backupCamInfo.AdvancedViewModel.Stream1Resolution,
                            ref option2);

                        // A sub-stream list is only rebuilt if the copied view model already has
                        // one. Streams that have no list keep their stored value unchanged.
                        if (backupCamInfo.AdvancedViewModel.Stream2ResolutionItem != null)
                        {
                            int resol2 = backupCamInfo.AdvancedViewModel.Stream2Resolution;
                            // The boolean argument is true only when Stream1Resolution and
                            // FourStreamMode both equal their defaults. The stream's own default
                            // resolution is passed next to it.
                            backupCamInfo.AdvancedViewModel.Stream2ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(
                                resolInfo.resolutionlist,
                                backupCamInfo.AdvancedViewModel.Stream1Resolution == backupCamInfo.AdvancedViewModel.Stream1ResolutionDefault && backupCamInfo.AdvancedViewModel.FourStreamMode==backupCamInfo.AdvancedViewModel.FourStreamModeDefault,
                                backupCamInfo.AdvancedViewModel.Stream2ResolutionDefault,
                                option2,
                                ref resol2);
                            backupCamInfo.AdvancedViewModel.Stream2Resolution = resol2;
                        }
                        //Stream3ResolutionItem
                        if (backupCamInfo.AdvancedViewModel.Stream3ResolutionItem != null)
                        {
                            int resol3 = backupCamInfo.AdvancedViewModel.Stream3Resolution;
                            // Uses the same rule as Stream2: the shared pattern list and option2,
                            // with Stream3's own default and current value.
                            backupCamInfo.AdvancedViewModel.Stream3ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resolInfo.resolutionlist,
                                backupCamInfo.AdvancedViewModel.Stream1Resolution == backupCamInfo.AdvancedViewModel.Stream1ResolutionDefault && backupCamInfo.AdvancedViewModel.FourStreamMode == backupCamInfo.AdvancedViewModel.FourStreamModeDefault,
                                backupCamInfo.AdvancedViewModel.Stream3ResolutionDefault,
                                option2,
                                ref resol3);
                            backupCamInfo.AdvancedViewModel.Stream3Resolution = resol3;
                        }
                        //Stream4ResolutionItem
                        if (backupCamInfo.AdvancedViewModel.Stream4ResolutionItem != null)
                        {
                            int resol4 = backupCamInfo.AdvancedViewModel.Stream4Resolution;
                            // Uses the same rule again for Stream4, with its own default and
                            // current value.
                            backupCamInfo.AdvancedViewModel.Stream4ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resolInfo.resolutionlist,
                                backupCamInfo.AdvancedViewModel.Stream1Resolution == backupCamInfo.AdvancedViewModel.Stream1ResolutionDefault && backupCamInfo.AdvancedViewModel.FourStreamMode == backupCamInfo.AdvancedViewModel.FourStreamModeDefault,
                                backupCamInfo.AdvancedViewModel.Stream4ResolutionDefault,
                                option2,
                                ref resol4);
                            backupCamInfo.AdvancedViewModel.Stream4Resolution = resol4;
                        }

                        //ImageRotation
                        if (backupCamInfo.AdvancedViewModel.ImageRotationItem != null)
                        {
                            int imageRotation = backupCamInfo.AdvancedViewModel.ImageRotation;
                            // Saves the current rotation and sets the property to -1. The list is
                            // then built for the final Stream1Resolution and the value the helper
                            // returns through ref is written back.
                            backupCamInfo.AdvancedViewModel.ImageRotation = -1;
                            backupCamInfo.AdvancedViewModel.ImageRotationItem = DeviceSettingAssistant.CreateImageRotationItems(backupCamInfo.AdvancedViewModel.Stream1Resolution, ref imageRotation);
                            backupCamInfo.AdvancedViewModel.ImageRotation = imageRotation;
                        }

                        //InterNetMode
                        if (backupCamInfo.AdvancedViewModel.InterNetMode!=(int)InternetModeType.Client && backupCamInfo.AdvancedViewModel.InterNetMode!=(int)InternetModeType.PAWithPort )
                        {
                            backupCamInfo.AdvancedViewModel.InterNetMode = (int)InternetModeType.PAWithPort;
                        }
                    }
                    else
                    {
                        // A child of type NONE gets no compression, resolution, rate or quality
                        // lists. Its resolution and compression are set to VGA_4_3 and SVC.
                        // GetHashCode on an enum value returns its underlying numeric value.
                        backupCamInfo.AdvancedViewModel.Stream1ResolutionItem = null;
                        backupCamInfo.AdvancedViewModel.Stream1Resolution = (int)Stream1ResolutionValue.VGA_4_3;
                        backupCamInfo.AdvancedViewModel.CompressionTechnologyItem = null;
                        backupCamInfo.AdvancedViewModel.CompressionTechnology = CompressType.SVC.GetHashCode();
                        backupCamInfo.AdvancedViewModel.RateItem = null;
                        backupCamInfo.AdvancedViewModel.ImageQualityItem = null;
                    }
                    // Authentication options are built only for children of a recorder. A CameraId
                    // of 0 is passed to the helper as false, and the helper sets the enabled flag
                    // through ref.
                    if(backupDeviceInfo.EquipmentType==EquipmentSettingType.RECORDER)
                    {
                        int isEnabled = 0;
                        int authentication = (int)backupCamInfo.AdvancedViewModel.DeviceInfo.Authentication;
                        backupCamInfo.AdvancedViewModel.AuthenticationItem = DeviceSettingAssistant.GetAuthenticationItem(backupCamInfo.EquipmentType, backupCamInfo.CamModel.DispCatalogName, backupCamInfo.CamModel.CatalogName, backupCamInfo.CamModel.CameraId == 0 ? false : true, backupCamInfo.OffLineFlag, ref isEnabled, ref authentication);
                        backupCamInfo.AdvancedViewModel.Authentication = (int)backupCamInfo.AdvancedViewModel.DeviceInfo.Authentication;
                        backupCamInfo.AdvancedViewModel.AuthenticationIsEnabled = isEnabled;
                    }
                    //binding child to parent in backup viewmodel
                    backupCamInfo.Parent = backupDeviceInfo;
                    // From here on, the copied child points to the copied device through Parent,
                    // ParentNodeID and ParentDeviceInfo, so both ends of the tree link refer to
                    // backups.
                    backupCamInfo.ParentNodeID = backupDeviceInfo.NodeID;
                    backupCamInfo.AdvancedViewModel.ParentDeviceInfo = backupDeviceInfo;
                    backupDeviceInfo.Nodes.Add(backupCamInfo);
                }
                // Checks whether the source device is checked in treeInfoList. The match uses the
                // source deviceInfo's NodeID, not the number just given to the copy. The break
                // stops the copy from being added twice when several entries match.
                foreach (DataGridEquipmentInfo backupCamInfo in treeInfoList)
                {
                    if (backupCamInfo.IsChecked && backupCamInfo.NodeID == deviceInfo.NodeID)
                    {
                        // If the recorder info's EquipmentType is 1, the device's CameraName is
                        // copied into the ASM camera title and, when present, into the CamModel
                        // name, so both show the same title.
                        if (backupDeviceInfo.RecorderInfo.EquipmentType == 1)
                        {
                            //Set recorder camera title
                            backupDeviceInfo.AdvancedViewModel.AsmCameraTitle = backupDeviceInfo.CameraName;

                            //Update camera title in recorder camera list
                            if (backupDeviceInfo.CamModel != null)
                            {
                                backupDeviceInfo.CamModel.CameraName = backupDeviceInfo.CameraName;
                            }
                        }
                        deviceInfoList.Add(backupDeviceInfo);
                        break;
                    }
                }

                // Every device goes into the registered list, whether or not it was checked, so
                // the linked-camera search below sees all of them.
                registEquipmentList.Add(backupDeviceInfo);
            }
            //Initialize recorder's camera list with backup viewmodel
            _delegateSetNonRegistCameraForRecorderCameraList?.Invoke(deviceInfoList, null);
            //Initialize mic embedded camera's mic setting by SoundRecordingData
            foreach (DataGridEquipmentInfo backupDeviceInfo in registEquipmentList)
            {
                // For a top-level device of type NONE, the linked-camera choices are collected
                // from every registered top-level device, not from a single recorder's children.
                if (backupDeviceInfo.EquipmentType == EquipmentSettingType.NONE)
                {
                    //Initialize camera combo list and selected item
                    backupDeviceInfo.AdvancedViewModel.LinkedCameraItem = new DataTable();
                    backupDeviceInfo.AdvancedViewModel.LinkedCameraItem.Columns.Add("Text", typeof(string));
                    backupDeviceInfo.AdvancedViewModel.LinkedCameraItem.Columns.Add("Value", typeof(int));
                    // The "--" row has value 0. Camera rows use NodeIDs, which start at 1, so this
                    // row never has the same value as a camera row.
                    backupDeviceInfo.AdvancedViewModel.LinkedCameraItem.Rows.Add(new object[] { "--", 0 });
                    //Initialize selected camera repect to offline or not
                    bool selfinit = false;
                    // A camera is offered only if it is an environment camera whose catalog name
                    // is exactly IND_FISHEYE_CAMERA, whose four-stream mode is not NONE, and which
                    // FishEyeCameraManager reports as mic-linkable.
                    foreach (DataGridEquipmentInfo cameraInfo in registEquipmentList)
                    {
                        if (cameraInfo.EquipmentType != EquipmentSettingType.ENVIRONMENT_CAMERA ||
                            cameraInfo.CamModel.CatalogName != "IND_FISHEYE_CAMERA" ||
                            (AdvancedSettingViewModel.FourStreamModeType)cameraInfo.AdvancedViewModel.FourStreamMode == AdvancedSettingViewModel.FourStreamModeType.NONE ||
                            !FishEyeCameraManager.Instance.IsMicLinkableCamera(cameraInfo.CamModel.DispCatalogName))
                        {
                            continue;
                        }

                        backupDeviceInfo.AdvancedViewModel.LinkedCameraItem.Rows.Add(new object[] { cameraInfo.CameraName, cameraInfo.NodeID });
                        // Every matching camera is added to the list, but only the first one whose
                        // CameraId matches a mic's LinkageCameraId becomes the selected
                        // LinkedCamera. The AV timing value of that mic is also taken.
                        if (!selfinit)
                        {
                            foreach (NetworkMicModel micModel in backupDeviceInfo.DicChMicModel.Values)
                            {
                                if (micModel.LinkageCameraId == cameraInfo.CamModel.CameraId)
                                {
                                    backupDeviceInfo.AdvancedViewModel.LinkedCamera = cameraInfo.NodeID;
                                    // Maps the mic's boolean AVTimingRevision to the ON or OFF
                                    // value of AVTimingCorrectionType.
                                    backupDeviceInfo.AdvancedViewModel.AVTimingCorrection = (micModel.AVTimingRevision) ? ((int)DataGridEquipmentInfo.AVTimingCorrectionType.ON) : ((int)DataGridEquipmentInfo.AVTimingCorrectionType.OFF);
                                    selfinit = true;
                                    break;
                                }
                            }
                        }
                    }
                    continue;
                }
                else if (backupDeviceInfo.EquipmentType == EquipmentSettingType.RECORDER)
                {
                    // Each child of a recorder falls into one of two paths. Network mics get a
                    // linked-camera table. Other children whose catalog name starts with IND_ get
                    // the live, SSL, cipher and MOR tables.
                    foreach (DataGridEquipmentInfo backupCamInfo in backupDeviceInfo.Nodes)
                    {
                        if (DeviceSettingAssistant.IsNetworkMic(backupCamInfo.CamModel.DispCatalogName))
                        {
                            //Initialize camera combo list and selected item
                            backupCamInfo.AdvancedViewModel.LinkedCameraItem = new DataTable();
                            backupCamInfo.AdvancedViewModel.LinkedCameraItem.Columns.Add("Text", typeof(string));
                            backupCamInfo.AdvancedViewModel.LinkedCameraItem.Columns.Add("Value", typeof(int));
                            backupCamInfo.AdvancedViewModel.LinkedCameraItem.Rows.Add(new object[] { "--", 0 });
                            foreach (DataGridEquipmentInfo cameraInfo in backupDeviceInfo.Nodes)
                            {
                                // Among the recorder's own children, a camera qualifies if its
                                // catalog name contains FISHEYE_CAMERA. The top-level search above
                                // requires an exact name. The other conditions are the same.
                                if (cameraInfo.EquipmentType != EquipmentSettingType.ENVIRONMENT_CAMERA ||
                                    !cameraInfo.CamModel.CatalogName.Contains("FISHEYE_CAMERA") ||
                                    (AdvancedSettingViewModel.FourStreamModeType)cameraInfo.AdvancedViewModel.FourStreamMode == AdvancedSettingViewModel.FourStreamModeType.NONE ||
                                    !FishEyeCameraManager.Instance.IsMicLinkableCamera(cameraInfo.CamModel.DispCatalogName))
                                {
                                    continue;
                                }
                                // These rows use the camera's Text, not CameraName as in the
                                // top-level list. The value is still the camera's NodeID.
                                backupCamInfo.AdvancedViewModel.LinkedCameraItem.Rows.Add(new object[] { cameraInfo.Text, cameraInfo.NodeID });
                                // The mic is linked to this camera only if the mic's channel maps
                                // to the camera's channel in DicMicChannelCh and DicChMicModel has
                                // an entry for the camera's channel. Both key checks run before
                                // the indexers, so no lookup throws.
                                if (backupDeviceInfo.DicMicChannelCh.ContainsKey(backupCamInfo.CamModel.ChannelId) &&
                                backupDeviceInfo.DicMicChannelCh[backupCamInfo.CamModel.ChannelId] == cameraInfo.CamModel.ChannelId &&
                                backupDeviceInfo.DicChMicModel.ContainsKey(cameraInfo.CamModel.ChannelId))
                                {
                                    // A camera that gets linked to a mic has its LiveIsEnabled set
                                    // to 0. That value is read again when a later child's SSL
                                    // table is decided.
                                    cameraInfo.AdvancedViewModel.LiveIsEnabled = 0;
                                    backupCamInfo.AdvancedViewModel.LinkedCamera = cameraInfo.NodeID;
                                    backupCamInfo.AdvancedViewModel.AVTimingCorrection = (backupDeviceInfo.DicChMicModel[cameraInfo.CamModel.ChannelId].AVTimingRevision) ? ((int)DataGridEquipmentInfo.AVTimingCorrectionType.ON) : ((int)DataGridEquipmentInfo.AVTimingCorrectionType.OFF);
                                }
                            }
                        }
                        else
                        {
                            if (backupCamInfo.CamModel.CatalogName.StartsWith("IND_"))
                            {
                                //Initialize camera combo list and selected item
                                backupCamInfo.AdvancedViewModel.LiveItem = new DataTable();
                                backupCamInfo.AdvancedViewModel.LiveItem.Columns.Add("Text", typeof(string));
                                backupCamInfo.AdvancedViewModel.LiveItem.Columns.Add("Value", typeof(int));
                                // Offers two live targets with values 1 and 2, and resets Live to
                                // 1 no matter what value the copy had.
                                backupCamInfo.AdvancedViewModel.LiveItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_GETTARGET_1, 1 });
                                backupCamInfo.AdvancedViewModel.LiveItem.Rows.Add(new object[] { SettingMessageResource.EQP_CTL_GETTARGET_20, 2 });
                                backupCamInfo.AdvancedViewModel.Live = 1;

                                // Computes the same value as recorderModelId in the first loop,
                                // from the same display catalog name.
                                int recorderModelIDForSetBin = DeviceSettingAssistant.GetRecorderModelIDForSetBin(backupDeviceInfo.RecorderInfo.DispCatalogName);
                                // In this branch the device is already a recorder, so only the
                                // LiveIsEnabled comparison decides whether the SSL table is built.
                                if (backupDeviceInfo.EquipmentType == EquipmentSettingType.RECORDER || backupDeviceInfo.EquipmentType == EquipmentSettingType.ENVIRONMENT_CAMERA)
                                {
                                    if (backupCamInfo.AdvancedViewModel.LiveIsEnabled == (int)AdvancedSettingViewModel.SslSupportModeType.ENABLED)
                                    {

                                        // Builds the OFF and ON rows from the same two resource
                                        // labels used for the cipher and MOR tables. Only the
                                        // value constants differ.
                                        backupCamInfo.AdvancedViewModel.SSLItem = new DataTable();
                                        backupCamInfo.AdvancedViewModel.SSLItem.Columns.Add("Text", typeof(string));
                                        backupCamInfo.AdvancedViewModel.SSLItem.Columns.Add("Value", typeof(int));
                                        backupCamInfo.AdvancedViewModel.SSLItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, (int)AdvancedSettingViewModel.SslModeType.OFF });
                                        backupCamInfo.AdvancedViewModel.SSLItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, (int)AdvancedSettingViewModel.SslModeType.ON });
                                    }
                                }

                                // Only these four recorder model IDs get a cipher table, and
                                // Cipher starts at OFF. Other models keep whatever cipher list the
                                // copy already had.
                                if (recorderModelIDForSetBin == 20011 ||
                                    recorderModelIDForSetBin == 20012 ||
                                    recorderModelIDForSetBin == 20013 ||
                                    recorderModelIDForSetBin == 20014)
                                {
                                    backupCamInfo.AdvancedViewModel.CipherItem = new DataTable();
                                    backupCamInfo.AdvancedViewModel.CipherItem.Columns.Add("Text", typeof(string));
                                    backupCamInfo.AdvancedViewModel.CipherItem.Columns.Add("Value", typeof(int));
                                    backupCamInfo.AdvancedViewModel.CipherItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, (int)AdvancedSettingViewModel.SslModeType.OFF });
                                    backupCamInfo.AdvancedViewModel.CipherItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, (int)AdvancedSettingViewModel.SslModeType.ON });
                                    backupCamInfo.AdvancedViewModel.Cipher = (int)AdvancedSettingViewModel.SslModeType.OFF;
                                }

                                // Only these two model IDs get the MOR tables, and one of them is
                                // also in the cipher list above. MOR starts at ON.
                                if (recorderModelIDForSetBin == 20000 ||
                                    recorderModelIDForSetBin == 20011)
                                {
                                    backupCamInfo.AdvancedViewModel.MORItem = new DataTable();
                                    backupCamInfo.AdvancedViewModel.MORItem.Columns.Add("Text", typeof(string));
                                    backupCamInfo.AdvancedViewModel.MORItem.Columns.Add("Value", typeof(int));
                                    backupCamInfo.AdvancedViewModel.MORItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, (int)AdvancedSettingViewModel.MODModeType.OFF });
                                    backupCamInfo.AdvancedViewModel.MORItem.Rows.Add(new object[] { SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, (int)AdvancedSettingViewModel.MODModeType.ON });
                                    backupCamInfo.AdvancedViewModel.MOR = (int)AdvancedSettingViewModel.MODModeType.ON;

                                    // --------------------------------------------------------------------------------------
                                    backupCamInfo.AdvancedViewModel.MORInitItem = new DataTable();
                                    backupCamInfo.AdvancedViewModel.MORInitItem.Columns.Add("Text", typeof(string));        // キー
                                    backupCamInfo.AdvancedViewModel.MORInitItem.Columns.Add("Value", typeof(int));          // 値

                                    // The init-rate choices depend on PCMORComponent's frame rate.
                                    // At 60 Hz there are five rows, from 30 to 300, and at 50 Hz
                                    // there are three, from 30 to 100. Any other setting gives a
                                    // single 33 row. Each label is the number followed by the
                                    // shared unit title resource.
                                    if (PCMORComponent.Instance.PcMorFrameRate == (int)PCMORComponent.PcMorFrameRateType._60_Hz)
                                    {
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "30" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._30FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "60" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._60FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._100FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "200" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._200FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "300" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._300FPS_60Hz });
                                    }
                                    else if (PCMORComponent.Instance.PcMorFrameRate == (int)PCMORComponent.PcMorFrameRateType._50_Hz)
                                    {
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "30" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._30FPS_50Hz });
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "60" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._60FPS_50Hz });
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._100FPS_50Hz });
                                    }
                                    else
                                    {
                                        backupCamInfo.AdvancedViewModel.MORInitItem.Rows.Add(new object[] { "33" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORInitType._33FPS_OFF });
                                    }

                                    // --------------------------------------------------------------------------------------
                                    backupCamInfo.AdvancedViewModel.MORNormalItem = new DataTable();
                                    backupCamInfo.AdvancedViewModel.MORNormalItem.Columns.Add("Text", typeof(string));      // キー
                                    backupCamInfo.AdvancedViewModel.MORNormalItem.Columns.Add("Value", typeof(int));        // 値

                                    // The normal-rate choices follow the same frame-rate switch.
                                    // At 60 Hz there are eight rows, from 100 to 1500, and at 50
                                    // Hz there are four, from 100 to 300. Any other setting gives
                                    // a single 100 row.
                                    if (PCMORComponent.Instance.PcMorFrameRate == (int)PCMORComponent.PcMorFrameRateType._60_Hz)
                                    {
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._100FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "180" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._180FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "240" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._240FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "300" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._300FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "600" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._600FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "900" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._900FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "1200" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._1200FPS_60Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "1500" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._1500FPS_60Hz });
                                    }
                                    else if (PCMORComponent.Instance.PcMorFrameRate == (int)PCMORComponent.PcMorFrameRateType._50_Hz)
                                    {
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._100FPS_50Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "180" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._180FPS_50Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "240" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._240FPS_50Hz });
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "300" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._300FPS_50Hz });
                                    }
                                    else
                                    {
                                        backupCamInfo.AdvancedViewModel.MORNormalItem.Rows.Add(new object[] { "100" + SettingMessageResource.EQP_CTL_PC_MOR_LERAN_UNIT_TITLE, (int)AdvancedSettingViewModel.MORNormalType._100FPS_OFF });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Handlers go on the children of every recorder and of every device that has children,
            // and on the device itself otherwise. A recorder with no children therefore gets no
            // handlers, not even on itself.
            foreach (DataGridEquipmentInfo backupDeviceInfo in registEquipmentList)
            {
                if (backupDeviceInfo.EquipmentType == EquipmentSettingType.RECORDER || backupDeviceInfo.Nodes.Count > 0)
                {
                    foreach (DataGridEquipmentInfo backupCamInfo in backupDeviceInfo.Nodes)
                    {
                        // These assignments replace any delegates the copied view model held, so
                        // edits in the grid reach this control's handlers. Every view model that
                        // has them gets the same set of twenty handlers.
                        backupCamInfo.AdvancedViewModel.Rate_ValueChanged = RateComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.JpegResolution_ValueChanged = JpegResolutionComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.StreamType_ValueChanged = StreamComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.InternetMode_ValueChanged = InternetModeComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.Ssl_ValueChanged = SslComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.Cipher_ValueChanged = CipherComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.AutoTracking_ValueChanged = AutoTrackingComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.Mikami_ValueChanged = MikamiComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.ImageQuality_ValueChanged = ImageQualityComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.AudioRecording_ValueChanged = AudioRecordingComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.LinkedCamera_PreviewValueChange = LinkedCameraComboBox_PreviewSelectionChange;
                        backupCamInfo.AdvancedViewModel.LinkedCamera_ValueChanged = LinkedCameraComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.AVTimingCorrection_ValueChanged = AVTimingCorrectionComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.SmartCoding_ValueChanged = SmartCodingComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.MOR_ValueChanged = MORComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.MORInit_ValueChanged = MORInitComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.MORNormal_ValueChanged = MORNormalComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.LiveTarget_ValueChanged = LiveTargetComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.Compression_ValueChanged = CompressionComboBox_SelectionChanged;
                        backupCamInfo.AdvancedViewModel.Check_ValueChanged = CheckBox_CheckChanged;
                    }
                }
                else
                {
                    // A device with no children is edited directly, so it gets the same twenty
                    // handlers as a child would.
                    backupDeviceInfo.AdvancedViewModel.Rate_ValueChanged = RateComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.JpegResolution_ValueChanged = JpegResolutionComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.StreamType_ValueChanged = StreamComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.InternetMode_ValueChanged = InternetModeComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.Ssl_ValueChanged = SslComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.Cipher_ValueChanged = CipherComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.AutoTracking_ValueChanged = AutoTrackingComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.Mikami_ValueChanged = MikamiComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.ImageQuality_ValueChanged = ImageQualityComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.LinkedCamera_PreviewValueChange = LinkedCameraComboBox_PreviewSelectionChange;
                    backupDeviceInfo.AdvancedViewModel.AudioRecording_ValueChanged = AudioRecordingComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.LinkedCamera_ValueChanged = LinkedCameraComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.AVTimingCorrection_ValueChanged = AVTimingCorrectionComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.SmartCoding_ValueChanged = SmartCodingComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.MOR_ValueChanged = MORComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.MORInit_ValueChanged = MORInitComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.MORNormal_ValueChanged = MORNormalComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.LiveTarget_ValueChanged = LiveTargetComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.Compression_ValueChanged = CompressionComboBox_SelectionChanged;
                    backupDeviceInfo.AdvancedViewModel.Check_ValueChanged = CheckBox_CheckChanged;
                }
            }
            // The dictionary is rebuilt from the checked devices only. It has one entry per child
            // for a device with children, or one for a childless device itself. The NodeIDs are
            // unique from the numbering above, so Add does not hit a duplicate key.
            _smartCodingDic.Clear();
            foreach (DataGridEquipmentInfo backupDeviceInfo in deviceInfoList)
            {
                if (backupDeviceInfo.Nodes.Count > 0)
                {
                    foreach (DataGridEquipmentInfo backupCamInfo in backupDeviceInfo.Nodes)
                    {
                        if (backupCamInfo.AdvancedViewModel != null)
                        {
                            _smartCodingDic.Add(backupCamInfo.NodeID, backupCamInfo.AdvancedViewModel.SmartCoding);
                        }
                    }
                }
                else
                {
                    if (backupDeviceInfo.AdvancedViewModel != null)
                    {
                        _smartCodingDic.Add(backupDeviceInfo.NodeID, backupDeviceInfo.AdvancedViewModel.SmartCoding);
                    }
                }
            }
            // This list is stored only after every copy is finished, so code reading
            // _registEquipmentList sees the same objects the tree is bound to.
            _registEquipmentList = registEquipmentList;
            // ItemsSource is set before the container style is put back, reversing the order in
            // which they were detached at the start.
            RegistTree.ItemsSource = deviceInfoList;
            // If the resource is missing or is not a Style, the as cast gives null and the tree
            // keeps no item container style.
            RegistTree.ItemContainerStyle = ResourceAssistant.GetResources("SettingTreeViewItemStyle") as Style;
            //Bind script data context
            ScheduleArea.DataContext = null;
            // Clears the schedule area's data context and hides the NX recording table every time
            // the tree is rebuilt.
            NXRecordingTable.Visibility = Visibility.Collapsed;
        }
        #endregion
    }
}
