using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The event page of the settings: how equipment errors are notified (EventInnerError).
    /// </summary>
    public partial class EventSettingsPart : Grid
    {
        static EventSettingsPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(EventSettingsPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its page.</summary>
        public EventSettingsPart()
        {
            InitializeComponent();
        }
    }
}
