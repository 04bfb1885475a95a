/*
 * Live tab whose constructor builds the XAML content, connects every AsmTabItem delegate and both
 * selection events to the embedded LiveTabItemContent, then creates and initializes its live view.
 * The content exists only after InitializeComponent, so wiring must follow it, and initialization
 * runs only after every handler is attached.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// LiveTabItem.xaml の相互作用ロジック
    /// </summary>
    public partial class LiveTabItem : AsmTabItem
    {
        /// <summary>
        /// Shared by every instance and handed to the base as the settings kinds this tab reacts
        /// to.
        /// </summary>
        private static readonly List<SettingsType> SETTINGS_LIST = 
            new List<SettingsType> { SettingsType.System,
                                     SettingsType.Device,
                                     SettingsType.Group,
                                     SettingsType.Sequence,
                                     SettingsType.User,
                                     SettingsType.RebootChild,
                                     SettingsType.TerminateChild
        };
        public LiveTabItem(bool isWindowable, int tabId = -1) :
            base(SETTINGS_LIST, isWindowable)
        {
            InitializeComponent();

            this.TabDragStarted += LiveTabItemContent.ItemTabDragStarted;
            this.TabDragCompleted += LiveTabItemContent.ItemTabDragCompleted;
            this.ParentMoving += LiveTabItemContent.ItemParentMoving;
            this.ParentSizing += LiveTabItemContent.ItemParentSizing;
            this.ParentScaling += LiveTabItemContent.ItemParentScaling;
            this.ParentClosing += LiveTabItemContent.ItemParentClosing;
            this.TabClosing += LiveTabItemContent.ItemTabClosing;
            this.SettingsChanged += LiveTabItemContent.ItemSettingsChanged;

            // Selected and Unselected both go to one handler, so that handler sees both
            // transitions.
            Selector.AddSelectedHandler(this, LiveTabItemContent.ItemTabSelectedChange);
            Selector.AddUnselectedHandler(this, LiveTabItemContent.ItemTabSelectedChange);

            // tabId defaults to -1 and is passed through unchanged.
            this.LiveTabItemContent.CreateLiveIP(OperationContent.TabNameType.LIVE, false, tabId);

            this.LiveTabItemContent.LiveTabInitialize();
        }
    }
}
