/*
 * Lists the registered alarm linkages and lets an administrator add or change them. The
 * constructor reads the user's AdminFlag once into _isAdmin, which gates the add button and,
 * together with the list's selection, the update button. ShowAlarmLinkages reads group and
 * external-device linkages from the database and turns each into an AlarmLinkageRow through Row
 * and ActionName. It runs at construction and again after a registration dialog closes with a true
 * result, replacing the whole list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.ExDeviceSettingModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// The event page of the settings: how equipment errors are notified (EventInnerError), and the registered
    /// alarm linkages (group and external device linkages), added or changed in AlarmLinkRegisterWindow by an administrator.
    /// </summary>
    public partial class EventSettingsPart : Grid
    {
        /// <summary>
        /// The class handler is registered once for the type and covers every instance; only
        /// handlers that ask for handled events still see the selection beyond the part.
        /// </summary>
        static EventSettingsPart()
        {
            // the tabs and lists selected inside the part stay inside it
            EventManager.RegisterClassHandler(typeof(EventSettingsPart), Selector.SelectedEvent,
                new RoutedEventHandler((sender, e) => e.Handled = true));
        }

        /// <summary>
        /// Read once at construction, so a change of the user's rights is not seen until the part
        /// is created again.
        /// </summary>
        private readonly bool _isAdmin;

        /// <summary>Creates the part with its pages.</summary>
        public EventSettingsPart()
        {
            InitializeComponent();

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            _isAdmin = user.AdminFlag != 0;
            AddAlarmLinkageBtn.IsEnabled = _isAdmin;
            // Filling the list also turns the update button off, so it stays disabled until a row
            // is selected.
            ShowAlarmLinkages();
        }

        private void AddAlarmLinkageBtn_Click(object sender, RoutedEventArgs e)
        {
            AlarmLinkRegisterWindow window = new AlarmLinkRegisterWindow { Owner = Window.GetWindow(this) };
            // ShowDialog returns true only when the window set a true DialogResult; false or null
            // leaves the list as it was.
            if (window.ShowDialog() == true)
            {
                ShowAlarmLinkages();
            }
        }

        private void UpdateAlarmLinkageBtn_Click(object sender, RoutedEventArgs e)
        {
            AlarmLinkageRow row = AlarmLinkageList.SelectedItem as AlarmLinkageRow;
            // Guards a click with no selection; the row's Linkage, of either model type, is what
            // the window opens on.
            if (row == null)
            {
                return;
            }
            AlarmLinkRegisterWindow window = new AlarmLinkRegisterWindow(row.Linkage) { Owner = Window.GetWindow(this) };
            if (window.ShowDialog() == true)
            {
                ShowAlarmLinkages();
            }
        }

        private void AlarmLinkageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // For example, an administrator with a selected row gets an enabled button; a
            // non-administrator never does.
            UpdateAlarmLinkageBtn.IsEnabled = _isAdmin && AlarmLinkageList.SelectedItem != null;
        }

        /// <summary>Lists the group linkages, then the external device linkages.</summary>
        private void ShowAlarmLinkages()
        {
            Collection<AlarmLinkageModel> groupLinkages = null;
            Collection<ExDeviceLinkageModel> exDeviceLinkages = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetAlarmLinkageSettingList(ref groupLinkages);
            ASDBRemoteObjectManager.Instance.ASDB.GetExDeviceLinkageList(ref exDeviceLinkages);

            List<AlarmLinkageRow> rows = new List<AlarmLinkageRow>();
            // A null result from either query counts as empty; group linkages have no category and
            // always take the Group action, and they come before the external device rows.
            foreach (AlarmLinkageModel linkage in groupLinkages ?? new Collection<AlarmLinkageModel>())
            {
                rows.Add(Row(linkage, linkage.AlarmType, linkage.EquipmentID, linkage.CameraID, 0, ExDeviceLinkageModel.ActionType.Group));
            }
            foreach (ExDeviceLinkageModel linkage in exDeviceLinkages ?? new Collection<ExDeviceLinkageModel>())
            {
                rows.Add(Row(linkage, linkage.AlarmType, linkage.EquipmentID, linkage.CameraID, linkage.Category, linkage.Action));
            }
            // A new ItemsSource leaves no selection, hence the update button is disabled here.
            AlarmLinkageList.ItemsSource = rows;
            UpdateAlarmLinkageBtn.IsEnabled = false;
        }

        /// <summary>A linkage's row: the alarm's name, its source (camera, equipment or category/area number) and its action.</summary>
        private static AlarmLinkageRow Row(object linkage, int alarmType, int equipmentId, int cameraId, int category, ExDeviceLinkageModel.ActionType action)
        {
            AlarmInfo alarm;
            // The source is the camera name when cameraId is nonzero, else the equipment name when
            // equipmentId is nonzero, else empty; an empty source with a nonzero category becomes
            // that number, e.g. cameraId 0, equipmentId 0 and category 5 give "5".
            string source = cameraId != 0 ? DisplayControl.GetCameraName(cameraId) : equipmentId != 0 ? DisplayControl.GetEquipmentName(equipmentId) : string.Empty;
            source = source.Length == 0 && category != 0 ? category.ToString(CultureInfo.CurrentCulture) : source;
            // An alarm type missing from AlrarmLinkageInfoList is shown as its number, e.g. 12
            // becomes "12".
            return new AlarmLinkageRow
            {
                Linkage = linkage,
                Alarm = AlarmLinkageManager.Instance.AlrarmLinkageInfoList.TryGetValue(alarmType, out alarm) ? alarm.AlarmName : alarmType.ToString(CultureInfo.CurrentCulture),
                Source = source,
                Action = ActionName(action),
            };
        }

        private static string ActionName(ExDeviceLinkageModel.ActionType action)
        {
            switch (action)
            {
                case ExDeviceLinkageModel.ActionType.Group:
                    return SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_GROUP;
                case ExDeviceLinkageModel.ActionType.EXDevice:
                    return SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_EX_DEVICE;
                case ExDeviceLinkageModel.ActionType.PTZPreset:
                    return SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_PTZ_PRESET;
                case ExDeviceLinkageModel.ActionType.Buzzer:
                    return SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_BUZZER;
                // Any action not named above, including values outside these cases, shows the mail
                // label.
                default:
                    return SettingMessageResource.UI_EX_DEVICE_LINKAGE_ALARM_TYPE_MAIL;
            }
        }

        /// <summary>A registered alarm linkage as the list shows it.</summary>
        public sealed class AlarmLinkageRow
        {
            /// <summary>The linkage (AlarmLinkageModel or ExDeviceLinkageModel) the window is opened on.</summary>
            public object Linkage { get; set; }

            /// <summary>
            /// The alarm's name, or the alarm type number when the name is unknown.
            /// </summary>
            public string Alarm { get; set; }

            public string Source { get; set; }

            public string Action { get; set; }
        }
    }
}
