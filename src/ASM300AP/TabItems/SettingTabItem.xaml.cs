/*
 * Settings-screen tab: the base class gets the settings kinds this tab handles and false, and
 * every tab and window event of the base is passed on to the SettingContent element that
 * InitializeComponent builds.
 */
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// The tab of the settings screen; it stays in the main window.
    /// </summary>
    public partial class SettingTabItem : AsmTabItem
    {
        private static readonly List<SettingsType> SETTINGS_LIST = new List<SettingsType>
        {
            SettingsType.Device,
            SettingsType.SystemUpdateCheck,
            SettingsType.Maintenance,
        };

        public SettingTabItem() :
            base(SETTINGS_LIST, false)
        {
            InitializeComponent();

            // InitializeComponent must run first, since SettingContent does not exist before it
            // and these subscriptions would fail.
            this.TabDragStarted += SettingContent.ItemTabDragStarted;
            this.TabDragCompleted += SettingContent.ItemTabDragCompleted;
            this.ParentMoving += SettingContent.ItemParentMoving;
            this.ParentSizing += SettingContent.ItemParentSizing;
            this.ParentScaling += SettingContent.ItemParentScaling;
            this.ParentClosing += SettingContent.ItemParentClosing;
            this.TabClosing += SettingContent.ItemTabClosing;
            this.SettingsChanged += SettingContent.ItemSettingsChanged;

            // Both selection and unselection reach ItemTabSelectedChange, so it runs on either
            // change of the tab.
            Selector.AddSelectedHandler(this, SettingContent.ItemTabSelectedChange);
            Selector.AddUnselectedHandler(this, SettingContent.ItemTabSelectedChange);
        }
    }
}
