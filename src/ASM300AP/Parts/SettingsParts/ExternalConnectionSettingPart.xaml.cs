/*
 * Shows the numbers by which external systems call groups and sequences and saves them under the
 * shared database lock. The constructor turns a zero AdminFlag of the logged-on user into
 * read-only rows and a disabled save button, and keeps the two bound lists in fields. The save
 * hands those lists to NumberSettingAssistant; on success it flags the database as out of step and
 * shows the saved-and-restart dialog, raising no settings notification.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The external connection page of the settings: the access log of the external connection
    /// (ExternalConnectionInnerAccessLogSetting), the connection itself (ExternalConnectionInnerExternalConnectionSetting),
    /// and the numbers by which the external systems call groups and sequences.
    /// </summary>
    public partial class ExternalConnectionSettingPart : Grid
    {
        /// <summary>
        /// The same instances are bound as ItemsSource, so the save sees the rows' current values.
        /// </summary>
        private readonly List<ExternalGroupListViewModel> _groups;
        private readonly List<ExternalSequenceListViewModel> _sequences;

        static ExternalConnectionSettingPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(ExternalConnectionSettingPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its pages; only an administrator may change the numbers.</summary>
        public ExternalConnectionSettingPart()
        {
            InitializeComponent();

            UserDataModel userInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userInfo);
            // AdminFlag 0 gives isNotEdit true, e.g. a non-administrator gets rows read as not
            // editable and a disabled save button.
            bool isNotEdit = userInfo.AdminFlag == 0;
            ExternalGroupList.ItemsSource = _groups = NumberSettingAssistant.ReadExternalGroups(isNotEdit);
            ExternalSequenceList.ItemsSource = _sequences = NumberSettingAssistant.ReadExternalSequences(isNotEdit);
            btnSetNumbers.IsEnabled = !isNotEdit;
        }

        private async void btnSetNumbers_Click(object sender, RoutedEventArgs e)
        {
            // Awaiting keeps the UI responsive while another holder finishes; the finally releases
            // the semaphore on every path, including the early return after the error message.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                // A false result stops before the flag is set or the restart dialog shown.
                if (!NumberSettingAssistant.SaveExternalNumbers(_groups, _sequences))
                {
                    MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                        MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }
                MasterWindow._dbUnsyncFlg = true;
                new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_SAVED_AND_RESTART, SettingMessageResource.COM_MSG_TITLE_SAVED_AND_RESTART,
                    MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, Window.GetWindow(this)).ShowDialog();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
    }
}
