using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Client.Data;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Play of the recordings of the recorders (HDD) on the tab: pause, stop, back to live, camera text.
    /// </summary>
    public class HddControl : WcfCall
    {
        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public HddControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
        }

        /// <summary>
        /// Text last received from a camera.
        /// </summary>
        public string InputText { get; private set; }

        /// <summary>
        /// Connects the control to the tab's live-monitor processes.
        /// </summary>
        public void Init(OperationContent owner, LiveIpProcessAssistant liveIpAssist, bool isTimeline, bool reboot)
        {
            _owner = owner;
            LiveIP_Assist = liveIpAssist;
        }

        /// <summary>
        /// Pauses the play of the selected area.
        /// </summary>
        public void picTemporaryStop(object sender, RoutedEventArgs e, ConstantManager.CallControls callControl, bool writeLog)
        {
            if (_G.PlayState == PlayStateType.Live || _G.PlayState == PlayStateType.Stop || _G.PlayState == PlayStateType.STOP)
            {
                LiveIP_Assist.WcfCtl.EndExclusionCtlNty(callControl);
                return;
            }
            LiveIP_Assist.WcfCtl.HddCommandNty(SvHddCommandNtyData.CommandType.PAUSE, System.IntPtr.Zero);
            _G.PlayState = PlayStateType.PAUSE;
            if (writeLog)
            {
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_PLAY_CLICK_PAUSE", false, false, false, _G);
            }
            LiveIP_Assist.WcfCtl.EndExclusionCtlNty(callControl);
        }

        /// <summary>
        /// Stops the play of the selected area.
        /// </summary>
        public void picStop(object sender, RoutedEventArgs e, ConstantManager.CallControls callControl, bool writeLog)
        {
            if (_G.PlayState == PlayStateType.Live || _G.PlayState == PlayStateType.Stop || _G.PlayState == PlayStateType.STOP)
            {
                LiveIP_Assist.WcfCtl.EndExclusionCtlNty(callControl);
                return;
            }
            LiveIP_Assist.WcfCtl.HddCommandNty(SvHddCommandNtyData.CommandType.STOP, System.IntPtr.Zero);
            _G.PlayState = PlayStateType.STOP;
            if (writeLog)
            {
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_PLAY_CLICK_STOP", false, false, false, _G);
            }
            LiveIP_Assist.WcfCtl.EndExclusionCtlNty(callControl);
        }

        /// <summary>
        /// Ends the play and shows the live images again.
        /// </summary>
        public void picGoToLast(object sender, RoutedEventArgs e, ConstantManager.CallControls callControl, bool writeLog)
        {
            LiveIP_Assist.WcfCtl.HddCommandNty(SvHddCommandNtyData.CommandType.GO_LIVE, System.IntPtr.Zero);
            LiveIP_Assist.WcfCtl.RestartAllAreaNty((int)PlayStateType.Live);
            _G.PlayState = PlayStateType.Stop;
            if (writeLog)
            {
                CommonControlEvent.OperationLogWriterLap("OPE_LOG_PLAY_CLICK_GOLIVE", false, false, false, _G);
            }
            LiveIP_Assist.WcfCtl.EndExclusionCtlNty(callControl);
        }

        /// <summary>
        /// Takes the text a camera asked to show and shows it in the text field of the tab.
        /// </summary>
        /// <param name="res">The notification.</param>
        public void ReturnInputTextData(ClCamTextReqNtyData res)
        {
            InputText = res == null ? string.Empty : res.text;
            if (_owner != null)
            {
                _owner.Dispatcher.BeginInvoke(new System.Action(() => _owner.HdTextBox.Text = InputText));
            }
        }

        /// <summary>
        /// True when one of the tab's live-monitor processes is in the PC MOR mode.
        /// </summary>
        public bool JudgeAllLiveIPPCMORMode()
        {
            return LiveIP_Assist != null && LiveIP_Assist.WcfCtl != null && LiveIP_Assist.WcfCtl.JudgePcMorModeReq();
        }

        /// <summary>
        /// Tells the user the operation is not possible while the PC MOR mode is on.
        /// </summary>
        public void PCMORErrorMassageDisplay()
        {
            APLog.Print("HddControl", APLog.LogLevel.Debug, "PCMORErrorMassageDisplay()");
            if (_owner == null)
            {
                return;
            }
            _owner.Dispatcher.BeginInvoke(new System.Action(() =>
                MessageBox.Show(Window.GetWindow(_owner), Properties.MainAPResource.MF_MSG_PCMOR_MODE_ERR,
                    Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning)));
        }
    }
}
