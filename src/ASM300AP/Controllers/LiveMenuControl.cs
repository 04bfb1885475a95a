using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The live monitors' part of the menu: the motion frame setting of each live monitor, kept for the next start.
    /// </summary>
    public class LiveMenuControl
    {
        private readonly MenuFlyoutWindow _menu;

        public LiveMenuControl(MasterWindow master, MenuFlyoutWindow menu)
        {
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
                box.Click += (sender, e) => live.LiveFrameDisplay = box.IsChecked == true ? 1 : 0;
            }
        }
    }
}
