/*
 * Builds the main window's menu and its four setting sub-panels, all over the same owner. Four
 * buttons hide the menu and show the matching sub-panel through OpenSub; the other buttons are
 * only created and exposed for the owning window to attach handlers to. FlyoutWindow's Close only
 * hides, so the menu and sub-panels are reused on each opening. ForcedClose must be called when
 * the window closes so that they really close.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// The menu of the main window: the screens to open, full-screen mode, display size and view settings,
    /// settings, help and log-off.
    /// </summary>
    public class MenuFlyoutWindow : FlyoutWindow
    {
        /// <summary>Builds the menu of the window (isChildWindow: false, the main window's menu).</summary>
        public MenuFlyoutWindow(Window owner, bool isChildWindow)
            : base(owner, "Menu")
        {
            // The sub-panels are created once with the menu's owner, so each is placed over the
            // same window and kept for later openings.
            ScallingFlyout = new ScallingFlyout(owner);
            OpeViewSettingFlyout = new OpeViewSettingFlyout(owner);
            LiveViewSettingFlyout = new LiveViewSettingFlyout(owner);
            MapViewSettingFlyout = new MapViewSettingFlyout(owner);

            // AddButton appends to the panel, so this order is the top-to-bottom order of the
            // buttons under the title.
            SearchButton = AddButton("SearchButton", "Search");
            LiveWindowButton = AddButton("LiveWindowButton", "Live monitor");
            MapWindowButton = AddButton("MapWindowButton", "Map monitor");
            FullScreenButton = AddButton("FullScreenButton", "Full screen");
            ScaleButton = AddButton("ScaleButton", "Display size");
            OpeViewSettingButton = AddButton("OpeViewSettingButton", "Operation monitor view");
            LiveViewSettingButton = AddButton("LiveViewSettingButton", "Live monitor view");
            MapViewSettingButton = AddButton("MapViewSettingButton", "Map monitor view");
            SetupButton = AddButton("SetupButton", "Settings");
            HelpButton = AddButton("HelpButton", "Help");
            LogoutButton = AddButton("LogoutButton", "Log off");

            // Only these four buttons are wired here; the rest are left for the caller.
            ScaleButton.Click += (sender, e) => OpenSub(ScallingFlyout);
            OpeViewSettingButton.Click += (sender, e) => OpenSub(OpeViewSettingFlyout);
            LiveViewSettingButton.Click += (sender, e) => OpenSub(LiveViewSettingFlyout);
            MapViewSettingButton.Click += (sender, e) => OpenSub(MapViewSettingFlyout);
        }

        public ScallingFlyout ScallingFlyout { get; }

        public OpeViewSettingFlyout OpeViewSettingFlyout { get; }

        public LiveViewSettingFlyout LiveViewSettingFlyout { get; }

        public MapViewSettingFlyout MapViewSettingFlyout { get; }

        public Button SearchButton { get; }

        public Button LiveWindowButton { get; }

        public Button MapWindowButton { get; }

        public Button FullScreenButton { get; }

        public Button ScaleButton { get; }

        public Button OpeViewSettingButton { get; }

        public Button LiveViewSettingButton { get; }

        public Button MapViewSettingButton { get; }

        public Button SetupButton { get; }

        public Button HelpButton { get; }

        public Button LogoutButton { get; }

        /// <summary>Closes the menu and its sub-panels for good (when the window closes).</summary>
        public new void ForcedClose()
        {
            // A plain Close only hides each sub-panel, so each one needs ForcedClose. The method
            // hides the base one with new, so a call through a FlyoutWindow reference would run
            // only the base and leave the sub-panels hidden but open.
            ScallingFlyout.ForcedClose();
            OpeViewSettingFlyout.ForcedClose();
            LiveViewSettingFlyout.ForcedClose();
            MapViewSettingFlyout.ForcedClose();
            base.ForcedClose();
        }

        private void OpenSub(FlyoutWindow flyout)
        {
            // Close only hides the menu. The sub-panel's Show then sizes it to the owner and
            // activates it.
            Close();
            flyout.Show();
        }
    }
}
