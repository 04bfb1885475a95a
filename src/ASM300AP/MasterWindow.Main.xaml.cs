using System;
using System.Windows.Interop;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// The main window: the tabs of live, operation, map, search and settings screens.
    /// </summary>
    public partial class MasterWindow : MetroWindow
    {
        public MasterWindow()
        {
            InitializeComponent();
        }

        /// <summary>The window's handle, by which WinForms dialogs take it as their owner.</summary>
        public IntPtr Handle
        {
            get { return new WindowInteropHelper(this).Handle; }
        }
    }
}
