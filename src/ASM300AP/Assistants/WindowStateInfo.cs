using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The saved state of one window: place, size, state, scale and tabs.
    /// </summary>
    public class WindowStateInfo
    {
        /// <summary>The window's tabs, in the order they stood.</summary>
        public List<TabStateInfo> Tabs { get; set; } = new List<TabStateInfo>();

        public double Top { get; set; }

        public double Left { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>The window state as the integer value of System.Windows.WindowState.</summary>
        public int WindowStatus { get; set; }

        /// <summary>Whether the window was in full-screen mode.</summary>
        public bool FullscreenMode { get; set; }

        /// <summary>Display scale of the window (1.0 = 100 %).</summary>
        public double Scale { get; set; } = 1.0;
    }
}
