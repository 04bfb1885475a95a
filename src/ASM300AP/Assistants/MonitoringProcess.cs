using System;
using System.IO;
using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Watches the folder of the external link (settings key ExternalInterfaceFolder): a settings file written
    /// there by the other system makes the open tabs read their settings again and the settings trees
    /// highlight what changed.
    /// </summary>
    public static class MonitoringProcess
    {
        /// <summary>Settings key of the watched folder (beside the program when relative).</summary>
        public const string FOLDER_KEY = "ExternalInterfaceFolder";

        private static readonly object _lock = new object();
        private static FileSystemWatcher _watcher;

        /// <summary>The folder watched; null when none is set.</summary>
        public static string WatchedFolder { get; private set; }

        /// <summary>Starts watching the folder anew (after a log-on, or when the settings changed).</summary>
        public static void StartResetSetting()
        {
            lock (_lock)
            {
                if (_watcher != null)
                {
                    _watcher.EnableRaisingEvents = false;
                    _watcher.Dispose();
                    _watcher = null;
                }
                WatchedFolder = null;
                if (!ConstantManager.Instance.CheckKey(FOLDER_KEY))
                {
                    return;
                }
                string folder = Path.Combine(ConstantManager.GetAssemblyPath(), ConstantManager.Instance.GetAsString(FOLDER_KEY));
                try
                {
                    Directory.CreateDirectory(folder);
                    _watcher = new FileSystemWatcher(folder) { IncludeSubdirectories = false };
                    _watcher.Created += (sender, e) => SettingFileArrived(e.FullPath);
                    _watcher.Changed += (sender, e) => SettingFileArrived(e.FullPath);
                    _watcher.EnableRaisingEvents = true;
                    WatchedFolder = folder;
                    APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Watching " + folder);
                }
                catch (Exception ex)
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.Error, "External link folder not watched: " + ex.Message);
                }
            }
        }

        private static void SettingFileArrived(string path)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "External link file: " + path);
            Window parent = FileMonitoring.ParentWindow;
            System.Windows.Threading.Dispatcher dispatcher = parent != null ? parent.Dispatcher : Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                return;
            }
            dispatcher.BeginInvoke(new Action(() =>
            {
                TreeSettingsParts.OnHighlight = true;
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);
            }));
        }
    }
}
