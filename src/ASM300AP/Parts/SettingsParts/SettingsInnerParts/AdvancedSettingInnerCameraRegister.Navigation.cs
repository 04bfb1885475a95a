using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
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
    }
}
