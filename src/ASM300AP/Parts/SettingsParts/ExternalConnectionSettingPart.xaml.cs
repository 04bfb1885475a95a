using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The external connection page of the settings: the access log of the external connection
    /// (ExternalConnectionInnerAccessLogSetting) and the connection itself (ExternalConnectionInnerExternalConnectionSetting).
    /// </summary>
    public partial class ExternalConnectionSettingPart : Grid
    {
        static ExternalConnectionSettingPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(ExternalConnectionSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its page.</summary>
        public ExternalConnectionSettingPart()
        {
            InitializeComponent();
        }
    }
}
