/*
 * Lets a tree item style switch on, through the attached Enabled property, forwarding of
 * left-button presses and releases to the item's AsmTreeViewModel, whose RaiseMouseDown and
 * RaiseMouseUp call the handlers set on that node. Mouse events bubble through nested items, so
 * one press reaches the item under the mouse and every ancestor item. The handlers pass it on only
 * from the innermost item, so one click raises one node's handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// Hands the left mouse button of a tree item to the handlers of its AsmTreeViewModel
    /// (set by the tree item styles of the program).
    /// </summary>
    public static class TreeItemEvents
    {
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
            "Enabled", typeof(bool), typeof(TreeItemEvents), new PropertyMetadata(false, OnEnabledChanged));

        public static bool GetEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(EnabledProperty);
        }

        public static void SetEnabled(DependencyObject element, bool value)
        {
            element.SetValue(EnabledProperty, value);
        }

        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a TreeViewItem takes part; on any other element the value is stored but does
            // nothing.
            var item = d as TreeViewItem;
            if (item == null)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                // With handledEventsToo set to true, these run even after an earlier handler has
                // marked the button event handled.
                item.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Item_MouseDown), true);
                item.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(Item_MouseUp), true);
            }
            else
            {
                // A new delegate to the same static method compares equal to the one that was
                // added, so this removes it.
                item.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(Item_MouseDown));
                item.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(Item_MouseUp));
            }
        }

        private static void Item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var model = OwnModel(sender, e);
            model?.RaiseMouseDown(e);
        }

        private static void Item_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var model = OwnModel(sender, e);
            model?.RaiseMouseUp(e);
        }

        /// <summary>The node of the item, when the mouse is on the item itself and not on one of its children.</summary>
        private static AsmTreeViewModel OwnModel(object sender, MouseButtonEventArgs e)
        {
            DependencyObject node = e.OriginalSource as DependencyObject;
            while (node != null && !(node is TreeViewItem))
            {
                // VisualTreeHelper.GetParent takes only a Visual or Visual3D, so other elements,
                // such as text content, are climbed through the logical tree instead.
                node = node is Visual || node is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(node) : LogicalTreeHelper.GetParent(node);
            }
            // The nearest item above the clicked element has to be the one handling the event; a
            // click in a child item bubbling through this ancestor gives null here. A DataContext
            // that is not an AsmTreeViewModel also gives null, and then nothing is raised.
            return ReferenceEquals(node, sender) ? ((TreeViewItem)sender).DataContext as AsmTreeViewModel : null;
        }
    }
}
