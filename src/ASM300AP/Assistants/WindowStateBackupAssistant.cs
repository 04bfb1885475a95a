/*
 * Keeps an in-memory snapshot of a window's layout for each BackupTabType. BackupWindowStateInfo
 * reads position, size, tag, window status, fullscreen flag, horizontal scale and the ordered tab
 * list from a MasterWindow or ChildWindow, then stores the snapshot in a shared static dictionary.
 * ReadWindowStateBackupInfo later returns that snapshot, and a read before any backup for the same
 * tab type yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    public static class WindowStateBackupAssistant
    {
        /// <summary>
        /// Builds a fresh snapshot on every call and replaces any earlier one for the same tabType.
        /// A window that is neither MasterWindow nor ChildWindow is still stored, but only with
        /// geometry and tag, an empty Tabs list and default status, fullscreen and scale values.
        /// </summary>
        public static void BackupWindowStateInfo(BackupTabType tabType, Window window)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");

            WindowStateBackupInfo windowStateInfo = new WindowStateBackupInfo();
            windowStateInfo.Tabs = new List<TabStateInfo>();
            windowStateInfo.Top = window.Top;
            windowStateInfo.Left = window.Left;
            windowStateInfo.Width = window.Width;
            windowStateInfo.Height = window.Height;
            // Tag must be null or a boxed uint, because the unboxing cast throws for any other
            // type, including a boxed int. A null Tag leaves the snapshot's Tag at its default.
            if (window.Tag != null)
            {
                windowStateInfo.Tag = (uint)window.Tag;
            }

            MasterWindow masterWindow = window as MasterWindow;
            if (masterWindow != null)
            {
                // In fullscreen mode the window's own WindowState is not recorded: the status is
                // stored as Normal, and only the FullscreenMode flag carries the fullscreen state.
                if (masterWindow.IsFullscreenMode)
                {
                    windowStateInfo.WindowStatus = (int)WindowState.Normal;
                }
                else
                {
                    windowStateInfo.WindowStatus = (int)window.WindowState;
                }
                windowStateInfo.FullscreenMode = masterWindow.IsFullscreenMode;
                // Only the horizontal scale is kept, and if the DataContext is not an
                // AsmWindowViewModel, Scale keeps its default.
                var windowModel = masterWindow.DataContext as AsmWindowViewModel;
                if (windowModel != null)
                {
                    windowStateInfo.Scale = windowModel.ScaleX;
                }
                
                // Tabs are recorded in the order GetOrderedHeaders yields them, and headers whose
                // content is not an AsmTabItem are skipped.
                foreach (var item in masterWindow.Tab_Dragablez.GetOrderedHeaders())
                {
                    AsmTabItem tabItem = item.Content as AsmTabItem;
                    if (tabItem != null)
                    {
                        int tabIndex = 0;
                        // Maps the four live monitor types to 1 through 4. MapMonitor,
                        // SearchScreen and any other value leave 0, which turns off the header
                        // filter below so that every AsmTabItem is kept.
                        switch (tabType)
                        {
                            case BackupTabType.LiveMonitor1:
                                tabIndex = 1;
                                break;
                            case BackupTabType.LiveMonitor2:
                                tabIndex = 2;
                                break;
                            case BackupTabType.LiveMonitor3:
                                tabIndex = 3;
                                break;
                            case BackupTabType.LiveMonitor4:
                                tabIndex = 4;
                                break;
                            case BackupTabType.MapMonitor:
                                break;
                            case BackupTabType.SearchScreen:
                                break;
                            default:
                                break;
                        }
                        if (tabIndex != 0)
                        {
                            LiveTabItem liveTabItem = tabItem as LiveTabItem;
                            if (liveTabItem != null)
                            {
                                // This is a substring test on the header text. For LiveMonitor2, a
                                // live tab whose header contains "2" is kept and one showing only
                                // "1" is dropped, while a header such as "12" passes for both 1
                                // and 2. Tabs that are not LiveTabItem are never filtered.
                                if (!liveTabItem.TabHeaderText.Text.Contains(tabIndex.ToString()))
                                {
                                    continue;
                                }
                            }
                        }
                        // Type.ToString gives the namespace-qualified type name, so a tab is
                        // identified by its class rather than by its header.
                        TabStateInfo tabInfo = new TabStateInfo
                        {
                            Tab = tabItem.GetType().ToString(),
                            IsSelected = tabItem.IsSelected
                        };
                        windowStateInfo.Tabs.Add(tabInfo);
                    }
                }
            }

            ChildWindow childWindow = window as ChildWindow;
            if (childWindow != null)
            {
                // Same capture as the MasterWindow branch, including the fullscreen-as-Normal rule
                // and the live tab filter.
                if (childWindow.IsFullscreenMode)
                {
                    windowStateInfo.WindowStatus = (int)WindowState.Normal;
                }
                else
                {
                    windowStateInfo.WindowStatus = (int)window.WindowState;
                }
                windowStateInfo.FullscreenMode = childWindow.IsFullscreenMode;
                var windowModel = childWindow.DataContext as AsmWindowViewModel;
                if (windowModel != null)
                {
                    windowStateInfo.Scale = windowModel.ScaleX;
                }

                foreach (var item in childWindow.Tab_Dragablez.GetOrderedHeaders())
                {
                    AsmTabItem tabItem = item.Content as AsmTabItem;
                    if (tabItem != null)
                    {
                        int tabIndex = 0;
                        switch (tabType)
                        {
                            case BackupTabType.LiveMonitor1:
                                tabIndex = 1;
                                break;
                            case BackupTabType.LiveMonitor2:
                                tabIndex = 2;
                                break;
                            case BackupTabType.LiveMonitor3:
                                tabIndex = 3;
                                break;
                            case BackupTabType.LiveMonitor4:
                                tabIndex = 4;
                                break;
                            case BackupTabType.MapMonitor:
                                break;
                            case BackupTabType.SearchScreen:
                                break;
                            default:
                                break;
                        }
                        if (tabIndex != 0)
                        {
                            LiveTabItem liveTabItem = tabItem as LiveTabItem;
                            if (liveTabItem != null)
                            {
                                if (!liveTabItem.TabHeaderText.Text.Contains(tabIndex.ToString()))
                                {
                                    continue;
                                }
                            }
                        }
                        TabStateInfo tabInfo = new TabStateInfo
                        {
                            Tab = tabItem.GetType().ToString(),
                            IsSelected = tabItem.IsSelected
                        };
                        windowStateInfo.Tabs.Add(tabInfo);
                    }
                }
            }
            // The newest snapshot for a tab type fully replaces the previous one, tab list
            // included, with no merging.
            if (_windowStateInfo.ContainsKey(tabType))
            {
                _windowStateInfo[tabType] = windowStateInfo;
            }
            else
            {
                _windowStateInfo.Add(tabType, windowStateInfo);
            }
        }

        /// <summary>
        /// Returns the last snapshot stored for tabType, or null if BackupWindowStateInfo has not
        /// yet run for that type.
        /// </summary>
        public static WindowStateBackupInfo ReadWindowStateBackupInfo(BackupTabType tabType)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Debug, "Start");

            WindowStateBackupInfo windowStateInfo = null;

            if (_windowStateInfo.ContainsKey(tabType))
            {
                windowStateInfo = _windowStateInfo[tabType];
            }
            
            return windowStateInfo;
        }

        #region ===変数===
        /// <summary>
        /// Shared by both methods for the life of the process; it holds at most one snapshot per
        /// BackupTabType and is not written anywhere else by this class.
        /// </summary>
        private static Dictionary<BackupTabType, WindowStateBackupInfo> _windowStateInfo = new Dictionary<BackupTabType, WindowStateBackupInfo>();
        #endregion
    }
}
