using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The live monitors' part of the menu: the motion frame setting of each live monitor, kept for the next start and sent to the live monitor.
    /// </summary>
    public class LiveMenuControl
    {
        private readonly MasterWindow _master;
        private readonly MenuFlyoutWindow _menu;

        public LiveMenuControl(MasterWindow master, MenuFlyoutWindow menu)
        {
            _master = master;
            _menu = menu;
        }

        /// <summary>Shows the kept settings and keeps the user's changes.</summary>
        public void Init()
        {
            RegistryAssistant.LiveValues[] lives =
            {
                RegistryAssistant.Instance.Live1Data,
                RegistryAssistant.Instance.Live2Data,
                RegistryAssistant.Instance.Live3Data,
                RegistryAssistant.Instance.Live4Data,
            };
            CheckBox[] boxes = _menu.LiveViewSettingFlyout.FrameDisplayCheckBoxes;
            for (int i = 0; i < boxes.Length && i < lives.Length; i++)
            {
                CheckBox box = boxes[i];
                RegistryAssistant.LiveValues live = lives[i];
                box.IsChecked = live.LiveFrameDisplay != 0;
                int index = i;
                box.Click += (sender, e) =>
                {
                    live.LiveFrameDisplay = box.IsChecked == true ? 1 : 0;
                    LiveTabItem tab = new[] { _master.Live1TabItem, _master.Live2TabItem, _master.Live3TabItem, _master.Live4TabItem }[index];
                    tab?.LiveTabItemContent.LiveIPAssist?.WcfCtl?.MoniCheckNty(SvMoniCheckNtyData.MoniCheckType.AVMD, live.LiveFrameDisplay);
                };
            }
        }
    }
}
