/*
 * A combo box that raises ItemSelected when the user clicks an item in the open list, even the
 * item already selected, which raises no SelectionChanged. A mouse-up over an item sets _picked,
 * opening the list clears it, and closing the list consumes it. Keyboard changes made while the
 * list is closed raise the event at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// A drop-down list of operations: choosing an item runs it (ItemSelected), also when it is the item
    /// chosen last time.
    /// </summary>
    public class ButtonComboBox : ComboBox
    {
        public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent(
            nameof(ItemSelected), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ButtonComboBox));

        private bool _picked;

        /// <summary>Raised when the user has chosen an item.</summary>
        public event RoutedEventHandler ItemSelected
        {
            add { AddHandler(ItemSelectedEvent, value); }
            remove { RemoveHandler(ItemSelectedEvent, value); }
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            // Clearing here means closing with Esc or by clicking outside raises nothing.
            _picked = false;
            base.OnDropDownOpened(e);
        }

        protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only clicks inside an item container count. Clicks on the scrollbar or the box
            // itself do not.
            if (IsDropDownOpen && ItemsControl.ContainerFromElement(this, e.OriginalSource as DependencyObject) is ComboBoxItem)
            {
                _picked = true;
            }
            base.OnPreviewMouseLeftButtonUp(e);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            if (_picked && SelectedItem != null)
            {
                _picked = false;
                RaiseEvent(new RoutedEventArgs(ItemSelectedEvent, this));
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Changes while the list is open wait for the close. Changes without keyboard focus,
            // such as ones set from code, raise nothing.
            if (!IsDropDownOpen && IsKeyboardFocusWithin && SelectedItem != null)
            {
                RaiseEvent(new RoutedEventArgs(ItemSelectedEvent, this));
            }
        }
    }
}
