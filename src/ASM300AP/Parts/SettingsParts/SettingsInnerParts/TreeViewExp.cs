using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// Tree whose items are <see cref="TreeViewItemExp"/> (the camera registration's tree of registered devices).
    /// </summary>
    public class TreeViewExp : TreeView
    {
        /// <summary>Makes the containers of the top nodes.</summary>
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
