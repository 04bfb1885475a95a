using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The saved state of all the program's windows, restored after log-on.
    /// </summary>
    public class ASMWindowState
    {
        /// <summary>The main window.</summary>
        public WindowStateInfo MasterWindowInfo { get; set; }

        /// <summary>The windows that tabs were dragged out into.</summary>
        public List<WindowStateInfo> ChildWindows { get; set; } = new List<WindowStateInfo>();

        /// <summary>The face search monitor, when it was open.</summary>
        public WindowStateInfo FaceWindowInfo { get; set; }

        /// <summary>The reporting window, when it was open.</summary>
        public WindowStateInfo ReportingWindowInfo { get; set; }
    }
}
