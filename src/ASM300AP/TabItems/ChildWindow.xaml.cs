using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using MahApps.Metro.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// A window holding tabs moved out of the main window (dragged out of it, or restored from the saved window
    /// state). Its tabs close from their headers and go back when dropped onto the main window's tab strip; it
    /// closes with its last tab, and can show its selected tab over the whole screen.
    /// </summary>
    public partial class ChildWindow : MetroWindow
    {
        public static readonly DependencyProperty IsFullscreenModeProperty = DependencyProperty.Register(
            nameof(IsFullscreenMode), typeof(bool), typeof(ChildWindow), new PropertyMetadata(false));

        private const int CAPTION_HEIGHT = 30;
        private WindowState _prevWindowState = WindowState.Normal;

        /// <summary>Builds the window at the given scale.</summary>
        public ChildWindow(double scaleX, double scaleY)
        {
            InitializeComponent();
            DataContext = new AsmWindowViewModel { ScaleX = scaleX, ScaleY = scaleY };
            ContentRendered += ChildWindow_ContentRendered;
            LocationChanged += (sender, e) => ForEachTab(tab => tab.ExecParentMoving());
            SizeChanged += (sender, e) => ForEachTab(tab => tab.ExecParentSizing());
            Closing += ChildWindow_Closing;
            Tab_Dragablez.ClosingItemCallback = MasterWindow.ClosingTabItem;
            // closed after a tab moved out has taken its live-monitor windows along (placed at Loaded priority)
            ((INotifyCollectionChanged)Tab_Dragablez.Items).CollectionChanged += (sender, e) => Dispatcher.BeginInvoke(new Action(() =>
            {
                if (Tab_Dragablez.Items.Count == 0 && IsLoaded)
                {
                    Close();
                }
            }), DispatcherPriority.Background);
        }

        /// <summary>Whether the window shows its selected tab over the whole screen.</summary>
        public bool IsFullscreenMode
        {
            get { return (bool)GetValue(IsFullscreenModeProperty); }
        }

        /// <summary>The full-screen mode the window takes once it is shown.</summary>
        public bool TempFullscreenMode { get; set; }

        /// <summary>Changes the scale of the window's content and tabs.</summary>
        public void ChangeScale(double scale)
        {
            var model = DataContext as AsmWindowViewModel;
            if (model != null)
            {
                model.ScaleX = scale;
                model.ScaleY = scale;
            }
            TitlebarHeight = (int)Math.Round(CAPTION_HEIGHT * scale);
            ForEachTab(tab => tab.ExecParentScaling(scale));
        }

        /// <summary>Switches the window's full-screen mode.</summary>
        public void SetFullscreenMode(bool mode)
        {
            if (mode == IsFullscreenMode)
            {
                return;
            }
            SetValue(IsFullscreenModeProperty, mode);
            if (mode)
            {
                _prevWindowState = WindowState;
                IgnoreTaskbarOnMaximize = true;
                WindowState = WindowState.Normal;
                ResizeMode = ResizeMode.NoResize;
                WindowStyle = WindowStyle.None;
                WindowState = WindowState.Maximized;
                TitlebarHeight = 0;
            }
            else
            {
                IgnoreTaskbarOnMaximize = false;
                ResizeMode = ResizeMode.CanResize;
                WindowStyle = WindowStyle.SingleBorderWindow;
                WindowState = WindowState.Normal;
                WindowState = _prevWindowState;
                var model = DataContext as AsmWindowViewModel;
                TitlebarHeight = (int)Math.Round(CAPTION_HEIGHT * (model != null ? model.ScaleX : 1.0));
            }
            ForEachTab(tab => tab.ExecParentSizing());
        }

        private void ChildWindow_ContentRendered(object sender, EventArgs e)
        {
            ContentRendered -= ChildWindow_ContentRendered;
            if (TempFullscreenMode)
            {
                SetFullscreenMode(true);
            }
        }

        private void ChildWindow_Closing(object sender, CancelEventArgs e)
        {
            OperationTabItem ope = App.MasterWindow.OpeItem;
            if (Tab_Dragablez.Items.Contains(ope) && !App.MasterWindow.IsWindowClosed)
            {
                // the operation tab lasts the session: it goes back to the main window, and this window closes once the
                // tab has taken its live-monitor windows along (an emptied window closes itself)
                e.Cancel = true;
                Tab_Dragablez.Items.Remove(ope);
                App.MasterWindow.Tab_Dragablez.Items.Add(ope);
                App.MasterWindow.Tab_Dragablez.SelectedItem = ope;
                if (Tab_Dragablez.Items.Count > 0)
                {
                    Dispatcher.BeginInvoke(new Action(Close), DispatcherPriority.Background);
                }
                return;
            }
            foreach (object item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tab)
                {
                    // kept so that the menu opens the tab again in a window where this one stood
                    BackupTabType? type = BackupTypeOf(tab);
                    if (type != null)
                    {
                        WindowStateBackupAssistant.BackupWindowStateInfo(type.Value, this);
                    }
                    tab.ExecTabClosing(false);
                    tab.ExecParentClosing();
                }
            }
        }

        /// <summary>The kind under which a closed tab's window is kept; null for a tab that is not opened again.</summary>
        internal static BackupTabType? BackupTypeOf(AsmTabItem tab)
        {
            if (tab is MapTabItem)
            {
                return BackupTabType.MapMonitor;
            }
            if (tab is SearchTabItem)
            {
                return BackupTabType.SearchScreen;
            }
            int live = WindowStateAssistant.LiveMonitorNumber(tab, App.MasterWindow);
            return live > 0 ? BackupTabType.LiveMonitor1 + (live - 1) : (BackupTabType?)null;
        }

        private void ForEachTab(Action<AsmTabItem> action)
        {
            foreach (object item in Tab_Dragablez.Items)
            {
                if (item is AsmTabItem tab)
                {
                    action(tab);
                }
            }
        }
    }
}
