/*
 * Search tab whose constructor builds the XAML content, sets the header text from resources and
 * connects every AsmTabItem delegate and both selection events to the embedded SearchContent. It
 * reacts to system, device, group, sequence, user, folder and map settings changes.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.FW.APLogLib;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems
{
    /// <summary>
    /// SearchTabItem.xaml の相互作用ロジック
    /// </summary>
    public partial class SearchTabItem : AsmTabItem
    {
        private static readonly List<SettingsType> SETTINGS_LIST = 
            new List<SettingsType> { SettingsType.System,
                                     SettingsType.Device,
                                     SettingsType.Group,
                                     SettingsType.Sequence,
                                     SettingsType.User,
                                     SettingsType.Folder,
                                     SettingsType.Map
        };
        public SearchTabItem(bool isWindowable) :
            base(SETTINGS_LIST, isWindowable)
        {
            InitializeComponent();
            // Set after InitializeComponent, so it replaces whatever the markup assigned.
            this.TabHeaderText.Text = Properties.Resources.OPERATION_CONTENT_SEARCH;

            this.TabDragStarted += SearchContent.ItemTabDragStarted;
            this.TabDragCompleted += SearchContent.ItemTabDragCompleted;
            this.ParentMoving += SearchContent.ItemParentMoving;
            this.ParentSizing += SearchContent.ItemParentSizing;
            this.ParentScaling += SearchContent.ItemParentScaling;
            this.ParentClosing += SearchContent.ItemParentClosing;
            this.TabClosing += SearchContent.ItemTabClosing;
            this.SettingsChanged += SearchContent.ItemSettingsChanged;

            // Selected and Unselected share one handler, so it is called on both transitions.
            Selector.AddSelectedHandler(this, SearchContent.ItemTabSelectedChange);
            Selector.AddUnselectedHandler(this, SearchContent.ItemTabSelectedChange);
        }
    }
}
