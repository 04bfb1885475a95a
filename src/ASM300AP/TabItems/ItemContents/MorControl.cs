using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// PC MOR (distortion correction on the PC) of the tab.
    /// </summary>
    public class MorControl : WcfCall
    {
        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public MorControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
        }

        /// <summary>
        /// Connects the control and sends the PC MOR setting of the tab.
        /// </summary>
        public void Init(OperationContent owner, LiveIpProcessAssistant liveIpAssist, bool reboot)
        {
            _owner = owner;
            LiveIP_Assist = liveIpAssist;
            var data = new SvMorPcNtyData();
            data.pcMorFlag = _G._pcMorCheckFlag;
            liveIpAssist.WcfCtl.MorPcNty(SvMorPcNtyData.MorPcType.PC_MOR_SETTIMG, data);
        }
    }
}
