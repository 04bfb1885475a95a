using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// What the live monitor shows over the images (camera title, its font size and place).
    /// </summary>
    public class VisibilityEnhancementControl : WcfCall
    {
        /// <summary>
        /// Creates the control of a tab.
        /// </summary>
        public VisibilityEnhancementControl(OperationContent owner, OperationContentData data)
            : base(owner, data, null)
        {
        }

        /// <summary>
        /// The control of the operation tab (the one the main window's enhancement events reach).
        /// </summary>
        public static VisibilityEnhancementControl Instance { get; private set; }

        /// <summary>
        /// Connects the control and sends the camera title setting to the live monitor.
        /// </summary>
        public void Init(OperationContent owner, LiveIpProcessAssistant liveIpAssist, bool reboot)
        {
            _owner = owner;
            LiveIP_Assist = liveIpAssist;
            if (owner.TabId == (int)TabIdKind.TabGrpLive)
            {
                Instance = this;
            }
            SendCameraTitle();
        }

        /// <summary>
        /// The enhancement settings changed: they are sent to the live monitor again.
        /// </summary>
        public void VisibilityEnhancementEventHandler(object sender, System.EventArgs e)
        {
            if (LiveIP_Assist != null && LiveIP_Assist.WcfCtl != null)
            {
                SendCameraTitle();
            }
        }

        private void SendCameraTitle()
        {
            var text = new DispTextSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetDispTextSetting(ref text);
            var data = new SvVisibleEnhancementNtyData();
            data.textDisp = RegistryAssistant.Instance.SystemSettingData.CameraTitleUseFlag;
            data.fontSize = text.DispTextFontSize;
            data.pos = RegistryAssistant.Instance.SystemSettingData.CameraTitlePosition;
            LiveIP_Assist.WcfCtl.VisibleEnhancementNty(SvVisibleEnhancementNtyData.EnhancementType.CameraTitle, data);
        }
    }
}
