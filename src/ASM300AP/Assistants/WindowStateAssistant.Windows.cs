/*
 * Collects the tab-holding windows and records each one's bounds, window state, scale and tabs,
 * numbering live tabs against the main window's four live monitors. The visible face monitor and
 * reporting windows of the main window's operation content are added, and the assembled state goes
 * to the file-writing overload. Child windows with no tabs are left out, and nothing is written
 * until the main window has been found and has an operation item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dragablz;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The part of WindowStateAssistant that reads the state off the open windows.
    /// </summary>
    public static partial class WindowStateAssistant
    {
        /// <summary>The windows that hold tabs: the main window first, then the child windows.</summary>
        public static List<Window> GetBaseWindows()
        {
            var windows = new List<Window>();
            // Without a running WPF application there are no windows to list, so the empty list
            // makes callers save nothing.
            if (Application.Current == null)
            {
                return windows;
            }
            // Main windows are added before child windows, which gives the main-first order.
            windows.AddRange(Application.Current.Windows.OfType<MasterWindow>());
            windows.AddRange(Application.Current.Windows.OfType<ChildWindow>());
            return windows;
        }

        /// <summary>
        /// Saves the state of the open windows: the main window, the child windows, and the face search
        /// monitor and reporting window when they are open. Before the log-on the main window holds none of the
        /// saved tabs yet, and the saved state is kept.
        /// </summary>
        public static void WriteWindowStateInfo()
        {
            var state = new ASMWindowState();
            MasterWindow master = null;
            foreach (Window window in GetBaseWindows())
            {
                if (window is MasterWindow masterWindow)
                {
                    master = masterWindow;
                    state.MasterWindowInfo = CaptureTabWindow(masterWindow, masterWindow.Tab_Dragablez, masterWindow.IsFullscreenMode, masterWindow);
                }
                else if (window is ChildWindow childWindow && childWindow.Tab_Dragablez.Items.Count > 0)
                {
                    // Child windows number their live tabs against App.MasterWindow, so a live
                    // monitor dragged into a child window keeps its number from 1 to 4.
                    state.ChildWindows.Add(CaptureTabWindow(childWindow, childWindow.Tab_Dragablez, childWindow.IsFullscreenMode, App.MasterWindow));
                }
            }
            // The check on MasterWindowInfo comes first, so master is never dereferenced while it
            // is still null.
            if (state.MasterWindowInfo == null || master.OpeItem == null)
            {
                return;
            }

            var content = master?.OpeItem?.OperationTabItemContent;
            if (content != null)
            {
                if (content.FaceMonitor != null && content.FaceMonitor.IsVisible)
                {
                    // Popup windows have no fullscreen mode, so false is passed and only their own
                    // WindowState picks the bounds.
                    state.FaceWindowInfo = CaptureWindow(content.FaceMonitor, false);
                }
                if (content.ReportingWindow != null && content.ReportingWindow.IsVisible)
                {
                    state.ReportingWindowInfo = CaptureWindow(content.ReportingWindow, false);
                }
            }
            WriteWindowStateInfo(state);
        }

        private static WindowStateInfo CaptureTabWindow(Window window, TabablzControl tabs, bool fullscreen, MasterWindow master)
        {
            WindowStateInfo info = CaptureWindow(window, fullscreen);
            var model = window.DataContext as AsmWindowViewModel;
            // A window whose DataContext is not an AsmWindowViewModel is saved at scale 1.0.
            info.Scale = model != null ? model.ScaleX : 1.0;
            // Headers are read in the order they are shown rather than the Items order, so dragged
            // tabs are saved where the user left them.
            foreach (DragablzItem header in tabs.GetOrderedHeaders())
            {
                var tab = header.Content as AsmTabItem;
                if (tab == null)
                {
                    continue;
                }
                info.Tabs.Add(new TabStateInfo
                {
                    Tab = tab.GetType().ToString(),
                    IsSelected = tab.IsSelected,
                    TabId = LiveMonitorNumber(tab, master),
                });
            }
            return info;
        }

        private static WindowStateInfo CaptureWindow(Window window, bool fullscreen)
        {
            bool restored = window.WindowState == WindowState.Normal && !fullscreen;
            // For a maximized window, the values are the RestoreBounds, the size it returns to. A
            // fullscreen window is saved with status Normal and FullscreenMode true, so fullscreen
            // is restored only through that flag.
            Rect bounds = restored ? new Rect(window.Left, window.Top, window.Width, window.Height) : window.RestoreBounds;
            return new WindowStateInfo
            {
                Top = bounds.Top,
                Left = bounds.Left,
                Width = bounds.Width,
                Height = bounds.Height,
                WindowStatus = fullscreen ? (int)WindowState.Normal : (int)window.WindowState,
                FullscreenMode = fullscreen,
            };
        }

        /// <summary>The number (1 to 4) of the main window's live monitor the tab is; 0 for another tab.</summary>
        internal static int LiveMonitorNumber(AsmTabItem tab, MasterWindow master)
        {
            if (master == null)
            {
                return 0;
            }
            // The match is by instance, so a LiveTabItem that is none of the main window's four
            // instances gets 0.
            if (ReferenceEquals(tab, master.Live1TabItem))
            {
                return 1;
            }
            if (ReferenceEquals(tab, master.Live2TabItem))
            {
                return 2;
            }
            if (ReferenceEquals(tab, master.Live3TabItem))
            {
                return 3;
            }
            if (ReferenceEquals(tab, master.Live4TabItem))
            {
                return 4;
            }
            return 0;
        }
    }
}
