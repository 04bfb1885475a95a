using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Net;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.WindowParts.WindowMainInnerParts;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// AdvancedSettingInnerCameraRegister.xaml の相互作用ロジック
    /// </summary>
    public partial class AdvancedSettingInnerCameraRegister : UserControl
    {
        #region Delegates
        /// <summary>
        /// Go to add device handle
        /// </summary>
        public delegate void GoToAddDevice();

        /// <summary>
        /// Go to setup recording handle
        /// </summary>
        public delegate void GoToSetUpRecording(List<AdvancedSettingTreeNodeViewModel> treeInfoList,
            Dictionary<string, RecorderBinModel> binInfo, List<AdvancedSettingTreeNodeViewModel> eqList);

        /// <summary>
        /// Notice completed go to camera regist screen
        /// </summary>
        public delegate void delegateNoticeCompletedGoToCameraRegistScreen();
        #endregion 
        #region Regist_Tree_Drop
        private void RegistTree_Drop(object sender, DragEventArgs e)
        {
            var dropTarget = (AdvancedSettingTreeNodeViewModel)_viewModel.EquipmentCameraView[0];

            if (dropTarget.NodeID < 1)
            {
                return;
            }
            dropTarget.IsChecked = true;
            try
            {
                AdvancedSettingTreeNodeViewModel _parentType = (dropTarget.Parent.NodeID > 0) ? 
                                                                dropTarget.Parent : //child
                                                                dropTarget;     //parent
                

                dropTarget.AdvancedViewModel.ParentDeviceInfo = (EquipmentSettingDataModel)_parentType;

                int recorderModelID = DeviceSettingAssistant.GetRecorderModelIDForSetBin(_parentType.RecorderInfo.DispCatalogName);

                if (_parentType.EquipmentType == EquipmentSettingType.DUC && 
                    dropTarget.EquipmentType == EquipmentSettingType.Channel && !dropTarget.IsRegisted)
                {
                    if (recorderModelID == 20000 || 
                        !dropTarget.CamModel.DispCatalogName.Contains("GXE100"))
                    {
                        dropTarget.AdvancedViewModel.SearchModelName =
                            dropTarget.CamModel.DispCatalogName + "-" +
                            dropTarget.CamModel.EncChannelId;
                    }
                }

                if (_parentType.EquipmentType == EquipmentSettingType.DUC && !dropTarget.IsRegisted)
                {
                    if (dropTarget.AdvancedViewModel.FourStreamMode == 0 ||
                        dropTarget.AdvancedViewModel.FourStreamMode == 9)
                    {
                        dropTarget.CamModel.DispCatalogName = dropTarget.AdvancedViewModel.SearchModelName;
                    }
                }
                                
                if (dropTarget.EquipmentType != EquipmentSettingType.MultiLorvolin)
                {
                    //選択画質取得
                    int selectWidth = 0;
                    int selectHeight = 0;
                    resolution resInfo = CameraSettingManager.Instance.GetResolutionByID(dropTarget.AdvancedViewModel.Stream1Resolution);
                    if (resInfo != null)
                    {
                        selectWidth = resInfo.width;
                        selectHeight = resInfo.height;
                    }

                    var camInfo = CameraSettingManager.Instance.GetCamInfo(dropTarget.AdvancedViewModel.SearchModelName, dropTarget.AdvancedViewModel.CompressionTechnology, selectWidth, selectHeight, dropTarget.AdvancedViewModel.SmartCoding);

                    //圧縮方式[1]を取得
                    var _compValue = (int)dropTarget.AdvancedViewModel.CompressionTechnology;
                    dropTarget.AdvancedViewModel.CompressionTechnologyItem =
                        DeviceSettingAssistant.GetCompressType((string)dropTarget.AdvancedViewModel.SearchModelName,
                        recorderModelID,
                        _parentType.RecorderInfo.VersionNo,
                        _parentType.RecorderInfo.DispCatalogName,
                        _parentType.OffLineFlag,
                        ref _compValue);
                    dropTarget.AdvancedViewModel.CompressionTechnology = _compValue;

                    //画質[1]取得
                    var _resValue = dropTarget.AdvancedViewModel.Stream1Resolution;
                    dropTarget.AdvancedViewModel.Stream1ResolutionItem =
                        DeviceSettingAssistant.GetMpegH264Resolution((string)dropTarget.AdvancedViewModel.SearchModelName,
                        (CompressType)(byte)dropTarget.AdvancedViewModel.CompressionTechnology,
                        0,
                        0,
                        (AdvancedSettingViewModel)dropTarget.AdvancedViewModel,
                        dropTarget.AdvancedViewModel.ParentDeviceInfo.Version,
                        dropTarget.AdvancedViewModel.ParentDeviceInfo.OffLineFlag,
                        recorderModelID,
                        ref _resValue,
                        camInfo?.resolution);
                    dropTarget.AdvancedViewModel.Stream1Resolution = _resValue;

                    //解像度定義の参照先を取得
                    int resolutionLinkID = 0;
                    CameraSettingManager.ResolutionInfo _resInfo = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern((string)dropTarget.AdvancedViewModel.SearchModelName,
                                                                      (CompressType)(byte)dropTarget.AdvancedViewModel.CompressionTechnology,
                                                                      0,
                                                                      0,
                                                                      (AdvancedSettingViewModel)dropTarget.AdvancedViewModel,
                                                                      recorderModelID,
                                                                      dropTarget.AdvancedViewModel.Stream1Resolution,
                                                                      ref resolutionLinkID);

                    if (dropTarget.AdvancedViewModel.Stream2ResolutionItem != null)
                    {
                        var _resValue2 = dropTarget.AdvancedViewModel.Stream2Resolution;
                        dropTarget.AdvancedViewModel.Stream2ResolutionItem =
                            DeviceSettingAssistant.GetResolutionTableImagePattern(_resInfo.resolutionlist,
                            dropTarget.AdvancedViewModel.Stream1Resolution == dropTarget.AdvancedViewModel.Stream1ResolutionDefault &&
                             dropTarget.AdvancedViewModel.FourStreamMode == dropTarget.AdvancedViewModel.FourStreamModeDefault,
                                dropTarget.AdvancedViewModel.Stream2ResolutionDefault,
                                resolutionLinkID,
                                ref _resValue2);
                        dropTarget.AdvancedViewModel.Stream2Resolution = _resValue2;
                    }

                    if (dropTarget.AdvancedViewModel.Stream3ResolutionItem != null)
                    {
                        var _resValue3 = dropTarget.AdvancedViewModel.Stream3Resolution;
                        dropTarget.AdvancedViewModel.Stream3ResolutionItem =
                            DeviceSettingAssistant.GetResolutionTableImagePattern(_resInfo.resolutionlist,
                            dropTarget.AdvancedViewModel.Stream1Resolution == dropTarget.AdvancedViewModel.Stream1ResolutionDefault &&
                             dropTarget.AdvancedViewModel.FourStreamMode == dropTarget.AdvancedViewModel.FourStreamModeDefault,
                                dropTarget.AdvancedViewModel.Stream3ResolutionDefault,
                                resolutionLinkID,
                                ref _resValue3);
                        dropTarget.AdvancedViewModel.Stream3Resolution = _resValue3;
                    }

                    if (dropTarget.AdvancedViewModel.Stream4ResolutionItem != null)
                    {
                        var _resValue4 = dropTarget.AdvancedViewModel.Stream4Resolution;
                        dropTarget.AdvancedViewModel.Stream4ResolutionItem =
                            DeviceSettingAssistant.GetResolutionTableImagePattern(_resInfo.resolutionlist,
                            dropTarget.AdvancedViewModel.Stream1Resolution == dropTarget.AdvancedViewModel.Stream1ResolutionDefault &&
                             dropTarget.AdvancedViewModel.FourStreamMode == dropTarget.AdvancedViewModel.FourStreamModeDefault,
                                dropTarget.AdvancedViewModel.Stream4ResolutionDefault,
                                resolutionLinkID,
                                ref _resValue4);
                        dropTarget.AdvancedViewModel.Stream4Resolution = _resValue4;
                    }

                    if (dropTarget.AdvancedViewModel.ImageRotationItem != null)
                    {
                        //変更前の値が選択画質に存在しない場合は
                        //未選択状態で設定
                        int _imgValue = dropTarget.AdvancedViewModel.ImageRotation;
                        dropTarget.AdvancedViewModel.ImageRotation = -1;
                        dropTarget.AdvancedViewModel.ImageRotationItem =
                            DeviceSettingAssistant.CreateImageRotationItems(dropTarget.AdvancedViewModel.Stream1Resolution, ref _imgValue);
                        dropTarget.AdvancedViewModel.ImageRotation = _imgValue;
                    }

                    if (recorderModelID != 0)
                    {
                        dropTarget.AdvancedViewModel.AudioRecordingItem = new DataTable();
                        dropTarget.AdvancedViewModel.AudioRecordingItem.Columns.Add("Text", typeof(string));
                        dropTarget.AdvancedViewModel.AudioRecordingItem.Columns.Add("Value", typeof(int));
                        dropTarget.AdvancedViewModel.AudioRecordingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);
                        dropTarget.AdvancedViewModel.AudioRecordingItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);

                        dropTarget.AdvancedViewModel.AudioRecording = 0;
                    }
                    else
                    {
                        dropTarget.AdvancedViewModel.AudioRecordingItem = null;
                    }

                }
                else
                {
                    dropTarget.AdvancedViewModel.Stream1ResolutionItem = null;
                    dropTarget.AdvancedViewModel.Stream1Resolution = 1;

                    dropTarget.AdvancedViewModel.CompressionTechnologyItem = null;
                    dropTarget.AdvancedViewModel.CompressionTechnology = 4;
                }
            }
            catch (Exception ex)
            {
                APLog.Print("ASM300", APLog.LogLevel.ASM_ERROR, "RegistTree_Drop : error = " + ex);
            }

            this.SetCameraTreeNodeState();
        }
        #endregion
    }
}
