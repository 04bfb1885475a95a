/*
 * Map tab whose constructor builds the XAML content and connects each AsmTabItem delegate and both
 * selection events to the embedded MapTabItemContent. It starts no view or timers here and reacts
 * only to device, map and user settings changes.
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
    /// MapTabItem.xaml の相互作用ロジック
    /// </summary>
    public partial class MapTabItem : AsmTabItem
    {
        private static readonly List<SettingsType> SETTINGS_LIST =
            new List<SettingsType> { SettingsType.Device,
                                     SettingsType.Map,
                                     SettingsType.User
        };
        public MapTabItem(bool isWindowable) :
            base(SETTINGS_LIST, isWindowable)
        {
            InitializeComponent();

            this.TabDragStarted += MapTabItemContent.ItemTabDragStarted;
            this.TabDragCompleted += MapTabItemContent.ItemTabDragCompleted;
            this.ParentMoving += MapTabItemContent.ItemParentMoving;
            this.ParentSizing += MapTabItemContent.ItemParentSizing;
            this.ParentScaling += MapTabItemContent.ItemParentScaling;
            this.ParentClosing += MapTabItemContent.ItemParentClosing;
            this.TabClosing += MapTabItemContent.ItemTabClosing;
            this.SettingsChanged += MapTabItemContent.ItemSettingsChanged;

            // Selected and Unselected share one handler, so it is called on both transitions.
            Selector.AddSelectedHandler(this, MapTabItemContent.ItemTabSelectedChange);
            Selector.AddUnselectedHandler(this, MapTabItemContent.ItemTabSelectedChange);
        }
    }
}
