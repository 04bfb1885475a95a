using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The event page of the settings: how equipment errors are notified (EventInnerError), and the
    /// registration of a new alarm linkage (AlarmLinkRegisterWindow) by an administrator.
    /// </summary>
    public partial class EventSettingsPart : Grid
    {
        static EventSettingsPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(EventSettingsPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>Creates the part with its pages.</summary>
        public EventSettingsPart()
        {
            InitializeComponent();

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            AddAlarmLinkageBtn.IsEnabled = user.AdminFlag != 0;
        }

        private void AddAlarmLinkageBtn_Click(object sender, RoutedEventArgs e)
        {
            AlarmLinkRegisterWindow window = new AlarmLinkRegisterWindow { Owner = Window.GetWindow(this) };
            window.ShowDialog();
        }
    }
}
