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
    }
}
