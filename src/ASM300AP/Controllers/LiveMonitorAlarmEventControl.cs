using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Logic.AlarmEvent;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    /// <summary>
    /// The alarm mode of the live monitors: an alarm of a camera puts them in alarm mode, shown by a banner at
    /// the top of the window with which the user cancels it; cancelling brings back what they showed.
    /// </summary>
    public class LiveMonitorAlarmEventControl
    {
        private const double BANNER_HEIGHT = 28;

        private readonly Window _window;
        private Window _banner;
        private TextBlock _bannerText;

        public LiveMonitorAlarmEventControl(Window window, LiveWindowType type)
        {
            _window = window;
            WindowType = type;
            MonitaState = MonitorMode.Normal;
        }

        /// <summary>The window the live monitors are in.</summary>
        public LiveWindowType WindowType { get; }

        /// <summary>Whether the live monitors show what the user chose or the cameras of an alarm.</summary>
        public MonitorMode MonitaState { get; private set; }

        /// <summary>The camera of the alarm that put the monitors in alarm mode.</summary>
        public int AlarmCameraId { get; private set; }

        /// <summary>Starts listening to the alarms.</summary>
        public void Init()
        {
            ErrorEventManager.Instance.ConnectAlarmEventHandler(AlarmEventHandler);
            _window.Closed += (sender, e) => ErrorEventManager.Instance.DisconnectAlarmEventHandler(AlarmEventHandler);
        }

        /// <summary>An alarm arrived: the live monitors go to alarm mode.</summary>
        public void AlarmEventHandler(AlarmEventArgs e)
        {
            _window.Dispatcher.BeginInvoke(new Action(() =>
            {
                AlarmCameraId = e.CameraId;
                MonitaState = MonitorMode.Alarm;
                ShowBanner(e.Title);
                APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Alarm mode: camera " + e.CameraId);
            }));
        }

        /// <summary>Cancels the alarm mode: the monitors show again what the user chose.</summary>
        public void mnuAlarmModeCancelToolStripMenuItem_Click()
        {
            if (MonitaState == MonitorMode.Normal)
            {
                return;
            }
            MonitaState = MonitorMode.Normal;
            AlarmCameraId = 0;
            if (_banner != null)
            {
                _banner.Close();
                _banner = null;
            }
            ReturnEventManager.Instance.RaiseReturn(this);
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Alarm mode cancelled");
        }

        /// <summary>Keeps the banner at the top of the window when it moves or changes size.</summary>
        public void Resize(object sender, EventArgs e)
        {
            if (_banner == null)
            {
                return;
            }
            _banner.Left = _window.Left;
            _banner.Top = _window.Top;
            _banner.Width = Math.Max(0, _window.ActualWidth);
        }

        private void ShowBanner(string title)
        {
            if (_banner == null)
            {
                _bannerText = new TextBlock { Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 8, 0) };
                var cancel = new Button { Content = "Cancel alarm mode", Margin = new Thickness(4, 2, 4, 2) };
                cancel.Click += (sender, e) => mnuAlarmModeCancelToolStripMenuItem_Click();
                var panel = new DockPanel { Background = Brushes.DarkRed };
                DockPanel.SetDock(cancel, Dock.Right);
                panel.Children.Add(cancel);
                panel.Children.Add(_bannerText);
                _banner = new Window
                {
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    ShowInTaskbar = false,
                    Height = BANNER_HEIGHT,
                    Content = panel,
                    WindowStartupLocation = WindowStartupLocation.Manual,
                };
                if (_window.IsLoaded)
                {
                    _banner.Owner = _window;
                }
                Resize(this, EventArgs.Empty);
                _banner.Show();
            }
            _bannerText.Text = title;
        }
    }
}
