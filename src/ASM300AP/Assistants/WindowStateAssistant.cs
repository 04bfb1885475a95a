using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// Saves the state of the program's windows (place, size, scale, tabs) in a file of the settings folder
    /// and reads it back, so that the windows come back as they were at the next log-on.
    /// </summary>
    public static partial class WindowStateAssistant
    {
        /// <summary>Name of the window-state file in the settings folder.</summary>
        public const string STATE_FILE_NAME = "WindowState.xml";

        private const string TAB_NAMESPACE = "Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.";

        /// <summary>The tab types in the fixed order of a main window whose tabs cannot be dragged out.</summary>
        private static readonly string[] FIXED_TAB_ORDER =
        {
            TAB_NAMESPACE + "OperationTabItem",
            TAB_NAMESPACE + "LiveTabItem",
            TAB_NAMESPACE + "MapTabItem",
            TAB_NAMESPACE + "SearchTabItem",
            TAB_NAMESPACE + "SettingTabItem",
        };

        private static readonly object _fileLock = new object();

        /// <summary>Full path of the window-state file.</summary>
        public static string StateFilePath
        {
            get
            {
                string folder = ConstantManager.Instance.CheckKey("SettingsINIFilePath")
                    ? ConstantManager.Instance.GetAsString("SettingsINIFilePath")
                    : string.Empty;
                folder = folder.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar)
                    .TrimEnd(Path.DirectorySeparatorChar);
                if (!Path.IsPathRooted(folder))
                {
                    folder = Path.Combine(ConstantManager.GetAssemblyPath(), folder);
                }
                return Path.Combine(folder, STATE_FILE_NAME);
            }
        }

        /// <summary>
        /// Reads the saved window state. Without a readable file, the state of a first start:
        /// the main window alone with the operation tab selected, at 100 %.
        /// </summary>
        public static ASMWindowState ReadWindowStateInfo()
        {
            lock (_fileLock)
            {
                string path = StateFilePath;
                if (File.Exists(path))
                {
                    try
                    {
                        using (var stream = File.OpenRead(path))
                        {
                            var state = (ASMWindowState)new XmlSerializer(typeof(ASMWindowState)).Deserialize(stream);
                            if (state != null && state.MasterWindowInfo != null)
                            {
                                if (state.ChildWindows == null)
                                {
                                    state.ChildWindows = new List<WindowStateInfo>();
                                }
                                return state;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        APLog.PrintEx("ASM300", APLog.LogLevel.Error, "Window state unreadable: " + ex.Message);
                    }
                }
                return CreateDefaultState();
            }
        }

        /// <summary>Writes the given window state to the window-state file.</summary>
        public static void WriteWindowStateInfo(ASMWindowState state)
        {
            if (state == null)
            {
                throw new ArgumentNullException(nameof(state));
            }
            lock (_fileLock)
            {
                string path = StateFilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                string temp = path + ".tmp";
                using (var stream = File.Create(temp))
                {
                    new XmlSerializer(typeof(ASMWindowState)).Serialize(stream, state);
                }
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Move(temp, path);
            }
        }

        /// <summary>
        /// Moves the tabs of every child window into the main window and drops the child windows,
        /// for a profile in which tabs cannot be dragged out. The main window's selection is kept;
        /// the moved tabs come unselected.
        /// </summary>
        public static ASMWindowState JoinChildWindowTabsToMasterWindow(ASMWindowState state)
        {
            if (state == null)
            {
                return null;
            }
            if (state.MasterWindowInfo == null)
            {
                state.MasterWindowInfo = CreateDefaultState().MasterWindowInfo;
                state.MasterWindowInfo.Tabs.Clear();
            }
            bool hasSelection = state.MasterWindowInfo.Tabs.Any(t => t.IsSelected);
            if (state.ChildWindows != null)
            {
                foreach (WindowStateInfo child in state.ChildWindows)
                {
                    if (child == null || child.Tabs == null)
                    {
                        continue;
                    }
                    foreach (TabStateInfo tab in child.Tabs)
                    {
                        if (hasSelection)
                        {
                            tab.IsSelected = false;
                        }
                        else if (tab.IsSelected)
                        {
                            hasSelection = true;
                        }
                        state.MasterWindowInfo.Tabs.Add(tab);
                    }
                }
            }
            state.ChildWindows = new List<WindowStateInfo>();
            return state;
        }

        /// <summary>
        /// Puts the tabs in the fixed order of the main window (operation, live monitors by number, map,
        /// search, settings); tabs of other kinds follow in the order they had.
        /// </summary>
        public static List<TabStateInfo> ChangeTheOrderOfTabsToASM(List<TabStateInfo> tabs)
        {
            if (tabs == null)
            {
                return new List<TabStateInfo>();
            }
            return tabs
                .Select((tab, index) => new { tab, index })
                .OrderBy(x => RankOf(x.tab))
                .ThenBy(x => x.tab.TabId)
                .ThenBy(x => x.index)
                .Select(x => x.tab)
                .ToList();
        }

        private static int RankOf(TabStateInfo tab)
        {
            int rank = Array.IndexOf(FIXED_TAB_ORDER, tab.Tab);
            return rank < 0 ? FIXED_TAB_ORDER.Length : rank;
        }

        private static ASMWindowState CreateDefaultState()
        {
            var master = new WindowStateInfo
            {
                Top = 0,
                Left = 0,
                Width = 1280,
                Height = 800,
                WindowStatus = 2,
                FullscreenMode = false,
                Scale = 1.0,
            };
            master.Tabs.Add(new TabStateInfo { Tab = FIXED_TAB_ORDER[0], IsSelected = true, TabId = 0 });
            return new ASMWindowState { MasterWindowInfo = master };
        }
    }
}
