using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The communication page of the settings: the proxies the program reaches the network through (CommInnerBasic).
    /// </summary>
    public partial class CommunicationSettingPart : Grid
    {
        static CommunicationSettingPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(CommunicationSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its page.</summary>
        public CommunicationSettingPart()
        {
            InitializeComponent();
        }
    }
}
