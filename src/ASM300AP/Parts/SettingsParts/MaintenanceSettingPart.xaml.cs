using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The maintenance page of the settings: saving, loading and initializing the settings and logs
    /// (MaintenanceInnerSaveLord). Its tab is marked while the database of this PC is not in step with
    /// the master database.
    /// </summary>
    public partial class MaintenanceSettingPart : Grid
    {
        static MaintenanceSettingPart()
        {
            // the tabs selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(MaintenanceSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its page.</summary>
        public MaintenanceSettingPart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks again whether the database still waits for a synchronization with the master database
        /// (or the last one failed) and marks the save and load page so.
        /// </summary>
        /// <returns>true while it waits</returns>
        public bool SettingUpdateCheck()
        {
            bool isUpdate = SaveLord.SettingUpdateCheck();
            HeaderSaveLoad.FontWeight = isUpdate ? FontWeights.UltraBold : FontWeights.Normal;
            return isUpdate;
        }
    }
}
