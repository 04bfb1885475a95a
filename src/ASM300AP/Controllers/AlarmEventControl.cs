using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.Setting.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The alarms and errors of the operation monitor: marks the cameras that cannot be reached in the trees
    /// and maps, and shows alarm dialogs stacked at the main window's top right corner.
    /// </summary>
    public class AlarmEventControl
    {
        private const double DIALOG_GAP = 4;
        private const string CAMERA_UID_OK = "NW_LOG_CAMERAUID_OK";

        /// <summary>Error sounds of the error setting (TroubleSoundOutStatus): none, once, repeated.</summary>
        private const int ERROR_SOUND_NONE = 0;
        private const int ERROR_SOUND_REPEAT = 2;

        private readonly MasterWindow _master;
        private readonly List<AlarmDialog> _dialogs = new List<AlarmDialog>();
        private bool _dialogsEnabled = true;
        private Visibility _dialogsVisibility = Visibility.Visible;

        /// <summary>Builds the control of the main window's operation monitor (whose data is given).</summary>
        public AlarmEventControl(MasterWindow master, OperationContentData commonData)
        {
            _master = master;
        }

        /// <summary>The HDD control of the operation monitor is ready (nothing here wakes its disks).</summary>
        public void InitializedHddSleepInfo(HddControl hddControl)
        {
        }

        /// <summary>Gives a map monitor that just opened the marks of the cameras that cannot be reached now (when the menu asks for them).</summary>
        public void SetCameraIconDelegate(MapTabItem mapTab)
        {
            if (mapTab == null || !MapMenuControl.MarkErrorCameras)
            {
                return;
            }
            foreach (KeyValuePair<int, List<int>> device in _master.ErrorDevices)
            {
                foreach (int cameraId in device.Value)
                {
                    if (cameraId > 0)
                    {
                        mapTab.MapTabItemContent.SetErrAlarm(cameraId, true);
                    }
                    else
                    {
                        mapTab.MapTabItemContent.SetErrAlarmAll(device.Key, true);
                    }
                }
            }
        }

        /// <summary>
        /// A camera lost or got back its network connection: its icons change, and a lost connection is shown
        /// in an alarm dialog.
        /// </summary>
        public void NetworkErrorEventHandler(NetworkErrorEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            _master.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (e.NetworkErrorInfo == NetworkErrorStatus.Disconnect)
                {
                    _master.SetCameraIcon(HardwareErrorEventArgs.CameraConnectionState.DisConnect, e.EquipmentId, e.CameraId);
                    if (!string.IsNullOrEmpty(e.MessageId) && e.MessageId != CAMERA_UID_OK)
                    {
                        NetworkErrorPopup(_master.OpeItem, e);
                    }
                }
                else if (e.NetworkErrorInfo == NetworkErrorStatus.Connect)
                {
                    _master.SetCameraIcon(HardwareErrorEventArgs.CameraConnectionState.Connect, e.EquipmentId, e.CameraId);
                }
            }));
        }

        /// <summary>
        /// Shows the network error of a camera of the monitor in the network error list of the tab and, as the error
        /// setting says, in an alarm dialog with its sound.
        /// </summary>
        public void NetworkErrorPopup(OperationTabItem tab, NetworkErrorEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            string camera = CameraName(e.CameraId);
            string message = LogText(e.MessageId);
            string date = e.OccurTime != null ? e.OccurTime.ToString() : DateTime.Now.ToString(CultureInfo.CurrentCulture);
            ErrorSettingModel setting = ErrorSetting();
            _master.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (setting.TroubleDispFlag == true)
                {
                    ShowAlarmDialog(MainAPResource.ERR_MSG_TITLE, message, date, camera,
                        setting.TroubleSoundOutStatus != ERROR_SOUND_NONE, setting.TroubleSoundOutStatus == ERROR_SOUND_REPEAT);
                }
                OperationContent content = tab != null ? tab.OperationTabItemContent : null;
                content?.AddErrorListItem(content.NetworkErrorListBox, e.OccurTime ?? AsDateTime.FromNow(), e.MessageId, e.EquipmentId, e.CameraId);
            }));
        }

        /// <summary>Shows a system error in an alarm dialog.</summary>
        public void SystemErrorEventHandler(SystemErrorEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            _master.Dispatcher.BeginInvoke(new Action(() =>
                ShowAlarmDialog(MainAPResource.ERR_MSG_TITLE, LogText(e.MessageId), e.OccurTime.ToString(CultureInfo.CurrentCulture), string.Empty, true)));
        }

        /// <summary>Shows an alarm of a camera in an alarm dialog.</summary>
        public void AlarmEventHandler(AlarmEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            _master.Dispatcher.BeginInvoke(new Action(() =>
                ShowAlarmDialog(e.Title, e.Message, e.OccurTime.ToString(CultureInfo.CurrentCulture), CameraName(e.CameraId), true)));
        }

        /// <summary>A camera stopped or started answering: its icons change.</summary>
        public void HardwareErrorEvent2Handler(int equipmentId, int cameraId, HardwareErrorEventArgs.CameraConnectionState state)
        {
            _master.Dispatcher.BeginInvoke(new Action(() => _master.SetCameraIcon(state, equipmentId, cameraId)));
        }

        /// <summary>Shows an alarm dialog at the top right corner of the main window, under the ones open.</summary>
        public void ShowAlarmDialog(string title, string message, string date, string bottomMessage, bool sound, bool repeat = false)
        {
            var dialog = new AlarmDialog(title, message, date, bottomMessage, sound, repeat)
            {
                IsEnabled = _dialogsEnabled,
                Visibility = _dialogsVisibility,
            };
            if (_master.IsLoaded)
            {
                dialog.Owner = _master;
            }
            dialog.Closed += (sender, e) =>
            {
                _dialogs.Remove(dialog);
                SetLocation();
            };
            _dialogs.Add(dialog);
            SetLocation();
            if (_dialogsVisibility == Visibility.Visible)
            {
                dialog.Show();
            }
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Alarm: " + title + " " + message);
        }

        /// <summary>Stacks the alarm dialogs at the main window's top right corner.</summary>
        public void SetLocation()
        {
            double top = _master.Top + _master.TitlebarHeight;
            foreach (AlarmDialog dialog in _dialogs)
            {
                dialog.Left = _master.Left + Math.Max(0, _master.ActualWidth - dialog.Width - DIALOG_GAP);
                dialog.Top = top;
                top += dialog.Height + DIALOG_GAP;
            }
        }

        /// <summary>Lets the user use the alarm dialogs, or not (while the database is being synchronised).</summary>
        public void SetAllAlarmDialogIsEnabled(bool isEnabled)
        {
            _dialogsEnabled = isEnabled;
            foreach (AlarmDialog dialog in _dialogs.ToList())
            {
                dialog.IsEnabled = isEnabled;
            }
        }

        /// <summary>Shows or hides the alarm dialogs (hidden while a covering window is up).</summary>
        public void SetAllAlarmDialogVisibility(Visibility visibility)
        {
            _dialogsVisibility = visibility;
            foreach (AlarmDialog dialog in _dialogs.ToList())
            {
                if (visibility == Visibility.Visible)
                {
                    dialog.Show();
                }
                else
                {
                    dialog.Hide();
                }
            }
        }

        private static string LogText(string messageId)
        {
            if (string.IsNullOrEmpty(messageId))
            {
                return string.Empty;
            }
            return LogResource.ResourceManager.GetString(messageId) ?? messageId;
        }

        /// <summary>The error setting (whether errors are shown, and their sound); shown and silent when it can't be read.</summary>
        private static ErrorSettingModel ErrorSetting()
        {
            ErrorSettingModel setting = null;
            try
            {
                ASDBRemoteObjectManager.Instance.ASDB.GetErrorInfoSetting(out setting);
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Error setting not read: " + ex.Message);
            }
            return setting ?? new ErrorSettingModel { TroubleDispFlag = true };
        }

        private static string CameraName(int cameraId)
        {
            if (cameraId <= 0)
            {
                return string.Empty;
            }
            try
            {
                CameraModel camera = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(cameraId, ref camera);
                return camera != null ? camera.CameraName : string.Empty;
            }
            catch (Exception ex)
            {
                APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Camera name not read: " + ex.Message);
                return string.Empty;
            }
        }
    }
}
