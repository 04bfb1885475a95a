using System.Windows;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Camera operation panel of the tab.
    /// </summary>
    public class CameraControl : WcfCall
    {
        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public CameraControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
        }

        /// <summary>
        /// Connects the control to the tab's live-monitor processes.
        /// </summary>
        public void Init(OperationContent owner, LiveIpProcessAssistant liveIpAssist, bool reboot)
        {
            _owner = owner;
            LiveIP_Assist = liveIpAssist;
        }

        /// <summary>
        /// Closes the microphone panel and returns to the camera control panel.
        /// </summary>
        public void MicSetupPanelClose(object sender, RoutedEventArgs e)
        {
            _G.cameraControlPanelPage = 0;
            if (_owner != null)
            {
                _owner.MicSetupPanelClose(sender, e);
            }
        }

        /// <summary>
        /// Asks the live monitor whether the selected image can be controlled, for the given operation.
        /// </summary>
        public void JudgeImaegReq(ClCamCtlJudgeImaegNtyData.MethodType type, int areaMode, int selectArea)
        {
            LiveIP_Assist.WcfCtl.CamCtlJudgeImaegNty(type, areaMode, selectArea);
        }
    }
}
