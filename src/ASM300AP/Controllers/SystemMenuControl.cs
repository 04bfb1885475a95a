using System.Windows;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The operation monitor's part of the menu: its view settings (motion frames and trace lines), kept for
    /// the next start, and the controls of the operation monitor it acts through once they are ready.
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
                RegistryAssistant.Instance.OpeData.OpeFrameDisplay = flyout.FrameDisplayCheckBox.IsChecked == true ? 1 : 0;
            flyout.TraceDisplayCheckBox.Click += (sender, e) =>
                RegistryAssistant.Instance.OpeData.OpeTraceDisplay = flyout.TraceDisplayCheckBox.IsChecked == true ? 1 : 0;
        }

        /// <summary>Whether the operation monitor's controls are ready.</summary>
        public bool IsInitialized { get; private set; }

        public LiveIpProcessAssistant LiveIPAssist { get; private set; }

        public OperationContent OperationContent { get; private set; }

        public DisplayControl DisplayControl { get; private set; }

        public CameraControl CameraControl { get; private set; }

        public HddControl HddControl { get; private set; }

        public SdControl SdControl { get; private set; }

        public MorControl MorControl { get; private set; }

        /// <summary>Takes the controls of the operation monitor once its live monitor processes run.</summary>
        public void Init(LiveIpProcessAssistant liveIP, bool reboot, OperationContent content, DisplayControl display,
            CameraControl camera, HddControl hdd, SdControl sd, MorControl mor)
        {
            LiveIPAssist = liveIP;
            OperationContent = content;
            DisplayControl = display;
            CameraControl = camera;
            HddControl = hdd;
            SdControl = sd;
            MorControl = mor;
            IsInitialized = true;
            _menu.OpeViewSettingButton.Visibility = Visibility.Visible;
        }
    }
}
