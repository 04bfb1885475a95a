// Stand-in for Dragablz's TabablzControl: a WPF TabControl whose tab headers can be listed in order
// and whose tabs report when a drag of their header starts and ends. A tab closes through CloseItemCommand
// (ClosingItemCallback may keep it), and a header dropped past its tab strip goes onto the strip of another
// TabablzControl under the pointer that has an InterTabController, or else into the new window its own
// InterTabController's client makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dragablz
{
    /// <summary>The header of one tab.</summary>
    public class DragablzItem : Control
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(DragablzItem), new PropertyMetadata(false));

        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(nameof(Content), typeof(object), typeof(DragablzItem), new PropertyMetadata(null));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>The tab item this header belongs to.</summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
    }

    public class DragablzDragStartedEventArgs : RoutedEventArgs
    {
        public DragablzDragStartedEventArgs(RoutedEvent routedEvent, DragablzItem dragablzItem) : base(routedEvent)
        {
            DragablzItem = dragablzItem;
        }

        public DragablzItem DragablzItem { get; }
    }

    public class DragablzDragCompletedEventArgs : RoutedEventArgs
    {
        public DragablzDragCompletedEventArgs(RoutedEvent routedEvent, DragablzItem dragablzItem) : base(routedEvent)
        {
            DragablzItem = dragablzItem;
        }

        public DragablzItem DragablzItem { get; }
    }

    public delegate void ItemActionCallback(ItemActionCallbackArgs<TabablzControl> args);

    public class ItemActionCallbackArgs<TOwner>
    {
        public ItemActionCallbackArgs(TOwner owner, DragablzItem dragablzItem)
        {
            Owner = owner;
            DragablzItem = dragablzItem;
        }

        public TOwner Owner { get; }

        public DragablzItem DragablzItem { get; }

        public bool IsCancelled { get; private set; }

        public void Cancel()
        {
            IsCancelled = true;
        }
    }

    /// <summary>Makes the window a tab dragged out of its tab strip goes to.</summary>
    public interface IInterTabClient
    {
        /// <summary>The new window and its tab strip; null keeps the tab where it was.</summary>
        INewTabHost<Window> GetNewHost(IInterTabClient interTabClient, object partition, TabablzControl source);
    }

    public interface INewTabHost<out TElement> where TElement : UIElement
    {
        TElement Container { get; }

        TabablzControl TabablzControl { get; }
    }

    public class NewTabHost<TElement> : INewTabHost<TElement> where TElement : UIElement
    {
        public NewTabHost(TElement container, TabablzControl tabablzControl)
        {
            Container = container;
            TabablzControl = tabablzControl;
        }

        public TElement Container { get; }

        public TabablzControl TabablzControl { get; }
    }

    public class InterTabController
    {
        public IInterTabClient InterTabClient { get; set; }
    }

    public delegate void DragablzDragStartedEventHandler(object sender, DragablzDragStartedEventArgs e);

    public delegate void DragablzDragCompletedEventHandler(object sender, DragablzDragCompletedEventArgs e);

    public class TabablzControl : TabControl
    {
        public static readonly RoutedEvent DragablzDragStartedEvent = EventManager.RegisterRoutedEvent(
            "DragablzDragStarted", RoutingStrategy.Bubble, typeof(DragablzDragStartedEventHandler), typeof(TabablzControl));

        public static readonly RoutedEvent DragablzDragCompletedEvent = EventManager.RegisterRoutedEvent(
            "DragablzDragCompleted", RoutingStrategy.Bubble, typeof(DragablzDragCompletedEventHandler), typeof(TabablzControl));

        public static readonly RoutedCommand CloseItemCommand = new RoutedCommand();

        private static readonly List<TabablzControl> Shown = new List<TabablzControl>();
        private readonly ConditionalWeakTable<object, DragablzItem> _headers = new ConditionalWeakTable<object, DragablzItem>();
        private TabItem _dragged;

        public TabablzControl()
        {
            CommandBindings.Add(new CommandBinding(CloseItemCommand, (sender, e) => CloseItem(HeaderUnder(e.OriginalSource as DependencyObject))));
            Loaded += (sender, e) => Shown.Add(this);
            Unloaded += (sender, e) => Shown.Remove(this);
        }

        /// <summary>Asked before a tab closes; a call of Cancel() keeps the tab.</summary>
        public ItemActionCallback ClosingItemCallback { get; set; }

        /// <summary>
        /// Its client makes the window a tab dragged out of this strip opens in; a strip without one takes no tab
        /// dropped from another strip and opens no window.
        /// </summary>
        public InterTabController InterTabController { get; set; }

        public event DragablzDragStartedEventHandler DragablzDragStarted
        {
            add { AddHandler(DragablzDragStartedEvent, value); }
            remove { RemoveHandler(DragablzDragStartedEvent, value); }
        }

        public event DragablzDragCompletedEventHandler DragablzDragCompleted
        {
            add { AddHandler(DragablzDragCompletedEvent, value); }
            remove { RemoveHandler(DragablzDragCompletedEvent, value); }
        }

        /// <summary>The headers of the tabs, in the order they stand.</summary>
        public IEnumerable<DragablzItem> GetOrderedHeaders()
        {
            var headers = new List<DragablzItem>();
            foreach (object item in Items)
            {
                headers.Add(item as DragablzItem ?? _headers.GetValue(item, key => new DragablzItem { Content = key }));
            }
            return headers;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            _dragged = HeaderUnder(e.OriginalSource as DependencyObject);
            if (_dragged != null)
            {
                Mouse.Capture(this, CaptureMode.SubTree);
                RaiseEvent(new DragablzDragStartedEventArgs(DragablzDragStartedEvent, HeaderOf(_dragged)));
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (_dragged != null)
            {
                TabItem target = HeaderUnder(e.OriginalSource as DependencyObject);
                TabItem dragged = _dragged;
                _dragged = null;
                ReleaseMouseCapture();
                if (target != null && !ReferenceEquals(target, dragged))
                {
                    int to = Items.IndexOf(target);
                    Items.Remove(dragged);
                    Items.Insert(to, dragged);
                    SelectedItem = dragged;
                }
                RaiseEvent(new DragablzDragCompletedEventArgs(DragablzDragCompletedEvent, HeaderOf(dragged)));
                if (!Strip().Contains(e.GetPosition(this)))
                {
                    MoveOut(dragged, PointToScreen(e.GetPosition(this)));
                }
            }
        }

        /// <summary>A DragablzItem added to the tabs (a hidden one) stands as it is, not in a tab of its own.</summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DragablzItem || base.IsItemItsOwnContainerOverride(item);
        }

        private void CloseItem(TabItem tab)
        {
            if (tab == null)
            {
                return;
            }
            var args = new ItemActionCallbackArgs<TabablzControl>(this, HeaderOf(tab));
            ClosingItemCallback?.Invoke(args);
            if (!args.IsCancelled)
            {
                Items.Remove(tab);
            }
        }

        /// <summary>
        /// Moves a tab dropped at a screen point past its strip: onto the strip under the point, or into a new window
        /// placed there.
        /// </summary>
        private void MoveOut(TabItem tab, Point screen)
        {
            TabablzControl to = Shown.FirstOrDefault(other => other != this && other.InterTabController != null &&
                                                                other.Strip(tab.ActualHeight).Contains(other.PointFromScreen(screen)));
            INewTabHost<Window> host = null;
            IInterTabClient client = InterTabController?.InterTabClient;
            SelectedItem = tab;
            if (to == null && client != null)
            {
                host = client.GetNewHost(client, null, this);
                to = host?.TabablzControl;
            }
            if (to == null)
            {
                return;
            }
            Items.Remove(tab);
            to.Items.Add(tab);
            if (host != null)
            {
                Point place = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(screen);
                host.Container.Left = place.X;
                host.Container.Top = place.Y;
                host.Container.Show();
            }
            to.SelectedItem = tab;
        }

        /// <summary>
        /// The bounds of the tab headers' strip in this control, at least as high as the header given: a strip whose
        /// headers are all hidden has no height of its own, yet a header dropped at its top lands on it.
        /// </summary>
        private Rect Strip(double headerHeight = 0)
        {
            var header = ItemContainerGenerator.ContainerFromIndex(0) as System.Windows.Media.Visual;
            var strip = header != null ? System.Windows.Media.VisualTreeHelper.GetParent(header) as FrameworkElement : null;
            var size = strip != null ? new Size(strip.RenderSize.Width, Math.Max(strip.RenderSize.Height, headerHeight)) : Size.Empty;
            return strip != null && strip.IsVisible ? strip.TransformToAncestor(this).TransformBounds(new Rect(size)) : Rect.Empty;
        }

        private DragablzItem HeaderOf(TabItem tab)
        {
            return _headers.GetValue(tab, key => new DragablzItem { Content = key });
        }

        private TabItem HeaderUnder(DependencyObject source)
        {
            while (source != null && !(source is TabItem))
            {
                source = source is System.Windows.Media.Visual
                    ? System.Windows.Media.VisualTreeHelper.GetParent(source)
                    : LogicalTreeHelper.GetParent(source);
            }
            var tab = source as TabItem;
            return tab != null && Items.Contains(tab) ? tab : null;
        }
    }
}
