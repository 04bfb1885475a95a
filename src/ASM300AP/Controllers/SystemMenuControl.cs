using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The operation monitor's part of the menu: its view settings (motion frames and trace lines), kept for
    /// the next start and sent to the operation monitor's live monitor once it runs.
    /// </summary>
    public class SystemMenuControl
    {
        private readonly MenuFlyoutWindow _menu;

        public SystemMenuControl(MasterWindow master, MenuFlyoutWindow menu)
        {
            _menu = menu;
            OpeViewSettingFlyout flyout = menu.OpeViewSettingFlyout;
            flyout.FrameDisplayCheckBox.IsChecked = RegistryAssistant.Instance.OpeData.OpeFrameDisplay != 0;
            flyout.TraceDisplayCheckBox.IsChecked = RegistryAssistant.Instance.OpeData.OpeTraceDisplay != 0;
            flyout.FrameDisplayCheckBox.Click += (sender, e) =>
            {
                RegistryAssistant.Instance.OpeData.OpeFrameDisplay = flyout.FrameDisplayCheckBox.IsChecked == true ? 1 : 0;
                LiveIPAssist?.WcfCtl?.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD, RegistryAssistant.Instance.OpeData.OpeFrameDisplay);
            };
            flyout.TraceDisplayCheckBox.Click += (sender, e) =>
            {
                RegistryAssistant.Instance.OpeData.OpeTraceDisplay = flyout.TraceDisplayCheckBox.IsChecked == true ? 1 : 0;
                LiveIPAssist?.WcfCtl?.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD_LOCUS, RegistryAssistant.Instance.OpeData.OpeTraceDisplay);
            };
        }

        public LiveIpProcessAssistant LiveIPAssist { get; private set; }

        /// <summary>Takes the live monitor processes of the operation monitor once they run.</summary>
        public void Init(LiveIpProcessAssistant liveIP, bool reboot, OperationContent content, DisplayControl display,
            CameraControl camera, HddControl hdd, SdControl sd, MorControl mor)
        {
            LiveIPAssist = liveIP;
            _menu.OpeViewSettingButton.Visibility = Visibility.Visible;
        }
    }
}
