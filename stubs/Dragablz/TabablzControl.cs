// Stand-in for Dragablz's TabablzControl: a WPF TabControl whose tab headers can be listed in order
// and whose tabs report when a drag of their header starts and ends.
using System;
using System.Collections.Generic;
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

    public delegate void DragablzDragStartedEventHandler(object sender, DragablzDragStartedEventArgs e);

    public delegate void DragablzDragCompletedEventHandler(object sender, DragablzDragCompletedEventArgs e);

    public class TabablzControl : TabControl
    {
        public static readonly RoutedEvent DragablzDragStartedEvent = EventManager.RegisterRoutedEvent(
            "DragablzDragStarted", RoutingStrategy.Bubble, typeof(DragablzDragStartedEventHandler), typeof(TabablzControl));

        public static readonly RoutedEvent DragablzDragCompletedEvent = EventManager.RegisterRoutedEvent(
            "DragablzDragCompleted", RoutingStrategy.Bubble, typeof(DragablzDragCompletedEventHandler), typeof(TabablzControl));

        private readonly ConditionalWeakTable<object, DragablzItem> _headers = new ConditionalWeakTable<object, DragablzItem>();
        private TabItem _dragged;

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
                if (target != null && !ReferenceEquals(target, dragged))
                {
                    int to = Items.IndexOf(target);
                    Items.Remove(dragged);
                    Items.Insert(to, dragged);
                    SelectedItem = dragged;
                }
                RaiseEvent(new DragablzDragCompletedEventArgs(DragablzDragCompletedEvent, HeaderOf(dragged)));
            }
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
