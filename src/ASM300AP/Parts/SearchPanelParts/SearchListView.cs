using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchPanelParts
{
    /// <summary>
    /// List of search results in the search panel; clicking a result raises <see cref="ItemMouseDown"/> with the list as sender.
    /// </summary>
    public class SearchListView : ListView
    {
        /// <summary>
        /// A result was clicked.
        /// </summary>
        public static readonly RoutedEvent ItemMouseDownEvent =
            EventManager.RegisterRoutedEvent("ItemMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SearchListView));

        /// <summary>
        /// A result was clicked.
        /// </summary>
        public event RoutedEventHandler ItemMouseDown
        {
            add { AddHandler(ItemMouseDownEvent, value); }
            remove { RemoveHandler(ItemMouseDownEvent, value); }
        }

        /// <summary>
        /// Raises <see cref="ItemMouseDown"/> when the click landed on a result.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            var source = e.OriginalSource as DependencyObject;
            if (source != null && ItemsControl.ContainerFromElement(this, source) is ListViewItem)
            {
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    if (SelectedItem != null)
                    {
                        RaiseEvent(new RoutedEventArgs(ItemMouseDownEvent, this));
                    }
                }));
            }
        }
    }
}
