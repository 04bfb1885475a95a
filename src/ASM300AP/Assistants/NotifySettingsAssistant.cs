using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Tells the open tabs that the settings changed, and keeps the database work of the program one at a time.
    /// </summary>
    public static class NotifySettingsAssistant
    {
        /// <summary>
        /// Held while the program reads or writes the whole database (master save, load, synchronisation,
        /// settings saved from the settings screen), so that two such jobs never run together.
        /// </summary>
        public static SemaphoreSlim SemaphoreDataBaseAccess { get; } = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Hands the change to every tab of every window of the program that reacts to its kind.
        /// </summary>
        public static void OnNotifySettingsChanged(SettingsType type)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Settings changed: " + type);
            if (Application.Current == null)
            {
                return;
            }
            if (type == SettingsType.RebootChild && App.MasterWindow != null)
            {
                // the live monitors restart one after another under the main window's progress, and the live
                // tabs the user may no longer show close
                App.MasterWindow.RestartProgressStart(MainAPResource.MF_MSG_LIVE_RESTART_TITLE, MainAPResource.MF_MSG_LIVE_RESTART);
                return;
            }
            foreach (AsmTabItem tab in GetTabs())
            {
                if (tab.SettingsTypeList != null && tab.SettingsTypeList.Contains(type))
                {
                    tab.ExecSettingsChaged(type);
                }
            }
        }

        /// <summary>The tabs of all open windows.</summary>
        private static List<AsmTabItem> GetTabs()
        {
            var tabs = new List<AsmTabItem>();
            foreach (Window window in Application.Current.Windows.OfType<Window>().ToList())
            {
                Collect(window, tabs);
            }
            return tabs;
        }

        private static void Collect(DependencyObject node, List<AsmTabItem> tabs)
        {
            if (node is AsmTabItem tab)
            {
                tabs.Add(tab);
                return;
            }
            foreach (object child in LogicalTreeHelper.GetChildren(node))
            {
                if (child is DependencyObject element)
                {
                    Collect(element, tabs);
                }
            }
        }
    }
}
