using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Item of the registration tree (<see cref="TreeViewExp"/>); its children are items of the same kind.
    /// </summary>
    public class TreeViewItemExp : TreeViewItem
    {
        /// <summary>Makes the containers of the child nodes.</summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeViewItemExp();
        }

        /// <summary>Whether an item is its own container.</summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeViewItemExp;
        }
    }
}
