/*
 * Tests WindowStateAssistant, which saves and restores the main window after log-on. A missing or
 * unreadable state file gives the first-start state: a main window at scale 1.0 with only the
 * Operation tab, selected, and no child windows. JoinChildWindowTabsToMasterWindow moves every
 * child window's tabs into the main window and leaves a single selection.
 * ChangeTheOrderOfTabsToASM sorts tabs into a fixed order. Tests that touch the real file wrap
 * themselves in StateFileScope, which restores whatever file existed before. They also sit in
 * WindowStateFileCollection, so no two of them change the file at once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Xunit;

namespace ASM300AP.Tests.Shell
{
    /// <summary>
    /// The saved window state the main window is restored from after log-on (RestorationWindowState):
    /// the file, the first-start default, joining dragged-out tabs back and the fixed tab order.
    /// </summary>
    [Collection(WindowStateFileCollection.Name)]
    public sealed class WindowStateAssistantTests
    {
        /// <summary>
        /// The namespace prefix of the tab type names; asserts strip it off to compare short names.
        /// </summary>
        private const string NS = "Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.";

        [Fact]
        public void WithoutAFileTheMainWindowOpensAloneOnTheOperationTab()
        {
            using (new StateFileScope())
            {
                // Deleting is done inside the scope, which writes the earlier file back on
                // Dispose.
                File.Delete(WindowStateAssistant.StateFilePath);

                ASMWindowState state = WindowStateAssistant.ReadWindowStateInfo();

                Assert.NotNull(state.MasterWindowInfo);
                Assert.Empty(state.ChildWindows);
                Assert.Equal(1.0, state.MasterWindowInfo.Scale);
                TabStateInfo tab = Assert.Single(state.MasterWindowInfo.Tabs);
                Assert.Equal(NS + "OperationTabItem", tab.Tab);
                Assert.True(tab.IsSelected);
            }
        }

        [Fact]
        public void AnUnreadableFileGivesTheFirstStartState()
        {
            using (new StateFileScope())
            {
                // Text that does not parse as a window state; reading is expected to give the
                // default instead of throwing.
                File.WriteAllText(WindowStateAssistant.StateFilePath, "<not a window state");

                ASMWindowState state = WindowStateAssistant.ReadWindowStateInfo();

                Assert.Equal(NS + "OperationTabItem", Assert.Single(state.MasterWindowInfo.Tabs).Tab);
            }
        }

        [Fact]
        public void ChildWindowTabsJoinTheMainWindowKeepingItsSelection()
        {
            // The main window and both children each have a selected tab, so the join has to
            // choose which selection survives.
            ASMWindowState state = new ASMWindowState { MasterWindowInfo = new WindowStateInfo() };
            state.MasterWindowInfo.Tabs.Add(new TabStateInfo { Tab = NS + "OperationTabItem", IsSelected = true });
            WindowStateInfo child1 = new WindowStateInfo();
            child1.Tabs.Add(new TabStateInfo { Tab = NS + "LiveTabItem", TabId = 1, IsSelected = true });
            WindowStateInfo child2 = new WindowStateInfo();
            child2.Tabs.Add(new TabStateInfo { Tab = NS + "MapTabItem", IsSelected = true });
            state.ChildWindows.Add(child1);
            state.ChildWindows.Add(child2);

            // Child tabs are expected after the main tab in child order, with no child windows
            // left, and only the main window's selection kept: true, false, false.
            ASMWindowState joined = WindowStateAssistant.JoinChildWindowTabsToMasterWindow(state);

            Assert.Empty(joined.ChildWindows);
            Assert.Equal(new[] { "OperationTabItem", "LiveTabItem", "MapTabItem" }, joined.MasterWindowInfo.Tabs.Select(t => t.Tab.Substring(NS.Length)));
            Assert.Equal(new[] { true, false, false }, joined.MasterWindowInfo.Tabs.Select(t => t.IsSelected));
        }

        [Fact]
        public void WithoutSelectionInTheMainWindowTheFirstSelectedChildTabStaysSelected()
        {
            // No MasterWindowInfo is set, yet the asserts read its Tabs, so the join is expected
            // to create one; of the two selected child tabs only the first stays selected.
            ASMWindowState state = new ASMWindowState();
            WindowStateInfo child = new WindowStateInfo();
            child.Tabs.Add(new TabStateInfo { Tab = NS + "SearchTabItem", IsSelected = true });
            child.Tabs.Add(new TabStateInfo { Tab = NS + "MapTabItem", IsSelected = true });
            state.ChildWindows.Add(child);

            ASMWindowState joined = WindowStateAssistant.JoinChildWindowTabsToMasterWindow(state);

            Assert.Equal(new[] { true, false }, joined.MasterWindowInfo.Tabs.Select(t => t.IsSelected));
            Assert.Null(WindowStateAssistant.JoinChildWindowTabsToMasterWindow(null));
        }

        [Fact]
        public void TabsTakeTheFixedOrderLiveMonitorsByNumberOthersLast()
        {
            // The list is deliberately shuffled, with two live tabs out of TabId order and one tab
            // from outside the namespace.
            List<TabStateInfo> tabs = new List<TabStateInfo>
            {
                new TabStateInfo { Tab = NS + "SettingTabItem" },
                new TabStateInfo { Tab = "Other.FaceTab" },
                new TabStateInfo { Tab = NS + "LiveTabItem", TabId = 3 },
                new TabStateInfo { Tab = NS + "MapTabItem" },
                new TabStateInfo { Tab = NS + "LiveTabItem", TabId = 1 },
                new TabStateInfo { Tab = NS + "OperationTabItem" },
                new TabStateInfo { Tab = NS + "SearchTabItem" },
            };

            List<TabStateInfo> ordered = WindowStateAssistant.ChangeTheOrderOfTabsToASM(tabs);

            // Each tab is labelled by its short name plus a nonzero TabId, e.g. LiveTabItem with
            // TabId 3 becomes LiveTabItem3; live tabs sort by TabId, and the tab outside the
            // namespace comes last.
            Assert.Equal(
                new[] { "OperationTabItem", "LiveTabItem1", "LiveTabItem3", "MapTabItem", "SearchTabItem", "SettingTabItem", "Other.FaceTab" },
                ordered.Select(t => (t.Tab.StartsWith(NS) ? t.Tab.Substring(NS.Length) : t.Tab) + (t.TabId != 0 ? t.TabId.ToString() : string.Empty)));
            // A null list gives an empty list, not null.
            Assert.Empty(WindowStateAssistant.ChangeTheOrderOfTabsToASM(null));
        }

        /// <summary>Keeps whatever window-state file was there before the test and puts it back after.</summary>
        private sealed class StateFileScope : System.IDisposable
        {
            /// <summary>
            /// The path is taken once, so Dispose restores exactly the file that was saved.
            /// </summary>
            private readonly string _path = WindowStateAssistant.StateFilePath;
            private readonly string _saved;

            public StateFileScope()
            {
                // Creates the folder on a first run so the tests can write the file; it does
                // nothing when the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                if (File.Exists(_path))
                {
                    _saved = File.ReadAllText(_path);
                }
            }

            public void Dispose()
            {
                // An empty earlier file reads as "" rather than null and is still written back;
                // only when no file existed is one left by the test deleted.
                if (_saved != null)
                {
                    File.WriteAllText(_path, _saved);
                }
                else if (File.Exists(_path))
                {
                    File.Delete(_path);
                }
            }
        }
    }

    /// <summary>Tests that touch the window-state file run one after another.</summary>
    [CollectionDefinition(Name)]
    public sealed class WindowStateFileCollection
    {
        /// <summary>
        /// The name ties this definition to the Collection attribute above.
        /// </summary>
        public const string Name = "Window state file";
    }
}
