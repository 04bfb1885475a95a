using System.Linq;
using System.Windows;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// The program's windows that stay over the others (alarm dialogs, text windows, the automatic log-off
    /// countdown): a window that changes its style loses their order, and they are pulled back on top.
    /// </summary>
    public static class DataTextBlock
    {
        /// <summary>Puts every topmost window of the program on top again.</summary>
        public static void PullTopMost()
        {
            if (Application.Current == null)
            {
                return;
            }
            foreach (Window window in Application.Current.Windows.OfType<Window>().Where(w => w.Topmost && w.IsVisible).ToList())
            {
                window.Topmost = false;
                window.Topmost = true;
            }
        }
    }
}
