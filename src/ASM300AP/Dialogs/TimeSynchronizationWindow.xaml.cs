/*
 * Loads a recorder's time synchronisation setting into check boxes and text boxes, and only OK
 * builds a new TimeSyncSettingDataModel from them, so the object passed in is never changed. OK
 * trims both addresses: the first server is required only when synchronisation is checked, and the
 * second is checked only when it is not empty. A failed check writes to ErrorText and keeps the
 * window open. Cancel or closing the window leaves TimeSyncSettingInfo null.
 */
using System.Windows;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using MahApps.Metro.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// Edits a recorder's time synchronisation: whether it follows a time server, automatically
    /// or not, and the servers (IP addresses or host names).
    /// </summary>
    public partial class TimeSynchronizationWindow : MetroWindow
    {
        private readonly TimeSyncSettingDataModel _source;

        /// <summary>A window showing <paramref name="setting"/>; it is left as it is until OK.</summary>
        public TimeSynchronizationWindow(TimeSyncSettingDataModel setting)
        {
            InitializeComponent();
            // A null setting becomes a default model, so the reads below and the copies made on OK
            // never dereference null.
            _source = setting ?? new TimeSyncSettingDataModel();
            SyncSettingCheck.IsChecked = _source.SyncSettingFlag;
            AutoTimeSyncCheck.IsChecked = _source.AutoTimeSyncFlag;
            PrimaryAddressBox.Text = _source.PrimarySyncAddress;
            SecondaryAddressBox.Text = _source.SecondarySyncAddress;
        }

        /// <summary>The edited setting (with OK).</summary>
        public TimeSyncSettingDataModel TimeSyncSettingInfo { get; private set; }

        private static bool IsServer(string text)
        {
            // The address or host-name check is done by CheckProxyAddress.CheckInputData, with the
            // arguments passed as they stand.
            return new CheckProxyAddress(text, 1, 255).CheckInputData();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            string primary = PrimaryAddressBox.Text.Trim();
            string secondary = SecondaryAddressBox.Text.Trim();
            // IsChecked is a nullable bool, so comparing it with true counts an indeterminate
            // (null) state as unchecked.
            bool sync = SyncSettingCheck.IsChecked == true;
            if (sync && !IsServer(primary))
            {
                ErrorText.Text = "Enter the time server as an IP address or a host name.";
                return;
            }
            // An empty second server is allowed even with synchronisation on; a non-empty one must
            // pass the same check as the first.
            if (secondary.Length > 0 && !IsServer(secondary))
            {
                ErrorText.Text = "Enter the second time server as an IP address or a host name.";
                return;
            }
            // The equipment id and master flag cannot be edited here, so they are carried over
            // from the source unchanged.
            TimeSyncSettingInfo = new TimeSyncSettingDataModel
            {
                EquipmentId = _source.EquipmentId,
                TimeSyncMasterFlag = _source.TimeSyncMasterFlag,
                SyncSettingFlag = sync,
                AutoTimeSyncFlag = AutoTimeSyncCheck.IsChecked == true,
                PrimarySyncAddress = primary,
                SecondarySyncAddress = secondary,
            };
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
