// Stand-in for MahApps.Metro's MetroWindow: a plain WPF Window with the members the program sets,
// and a layer over its content (in the window's adorner layer) on which DialogManager shows dialogs;
// the window's Content stays where it is.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        /// <summary>
        /// The value is only stored, and nothing in this stub reads it, so a maximized window
        /// leaves the task bar visible. In MahApps, a maximized MetroWindow with this set also
        /// covers the task bar.
        /// </summary>
        public static readonly DependencyProperty IgnoreTaskbarOnMaximizeProperty =
            DependencyProperty.Register(nameof(IgnoreTaskbarOnMaximize), typeof(bool), typeof(MetroWindow), new PropertyMetadata(false));

        /// <summary>
        /// The value is only stored, and the window keeps the standard Windows caption, so 0 hides
        /// nothing here. In MahApps, its own title bar takes this height.
        /// </summary>
        public static readonly DependencyProperty TitlebarHeightProperty =
            DependencyProperty.Register(nameof(TitlebarHeight), typeof(int), typeof(MetroWindow), new PropertyMetadata(30));

        public static readonly DependencyProperty IsMinButtonEnabledProperty =
            DependencyProperty.Register(nameof(IsMinButtonEnabled), typeof(bool), typeof(MetroWindow),
                new PropertyMetadata(true, (d, e) => ((MetroWindow)d).UpdateMinimizeBox()));

        private const int GWL_STYLE = -16;
        private const int WS_MINIMIZEBOX = 0x20000;

        private readonly List<DialogAdorner> _dialogs = new List<DialogAdorner>();

        public MetroWindow()
        {
            SourceInitialized += (s, e) => UpdateMinimizeBox();
        }

        /// <summary>Whether the caption offers the minimize button.</summary>
        public bool IsMinButtonEnabled
        {
            get { return (bool)GetValue(IsMinButtonEnabledProperty); }
            set { SetValue(IsMinButtonEnabledProperty, value); }
        }

        /// <summary>When maximized, cover the task bar too.</summary>
        public bool IgnoreTaskbarOnMaximize
        {
            get { return (bool)GetValue(IgnoreTaskbarOnMaximizeProperty); }
            set { SetValue(IgnoreTaskbarOnMaximizeProperty, value); }
        }

        /// <summary>Height of the caption; 0 hides it.</summary>
        public int TitlebarHeight
        {
            get { return (int)GetValue(TitlebarHeightProperty); }
            set { SetValue(TitlebarHeightProperty, value); }
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);

        private void UpdateMinimizeBox()
        {
            IntPtr handle = new WindowInteropHelper(this).Handle;
            if (handle == IntPtr.Zero)
            {
                return;
            }
            int style = GetWindowLong(handle, GWL_STYLE);
            SetWindowLong(handle, GWL_STYLE, IsMinButtonEnabled ? style | WS_MINIMIZEBOX : style & ~WS_MINIMIZEBOX);
        }

        internal void AddDialog(FrameworkElement dialog)
        {
            var content = Content as UIElement;
            AdornerLayer layer = content == null ? null : AdornerLayer.GetAdornerLayer(content);
            if (layer == null)
            {
                // not shown yet: lay the dialog over the content once it is
                RoutedEventHandler loaded = null;
                loaded = (s, e) =>
                {
                    Loaded -= loaded;
                    AddDialog(dialog);
                };
                Loaded += loaded;
                return;
            }
            var adorner = new DialogAdorner(content, dialog);
            _dialogs.Add(adorner);
            layer.Add(adorner);
            dialog.Focus();
        }

        internal bool RemoveDialog(FrameworkElement dialog)
        {
            DialogAdorner adorner = _dialogs.Find(a => ReferenceEquals(a.Dialog, dialog));
            if (adorner == null)
            {
                return false;
            }
            _dialogs.Remove(adorner);
            AdornerLayer.GetAdornerLayer(adorner.AdornedElement)?.Remove(adorner);
            adorner.Release();
            return true;
        }

        /// <summary>A shade over the window's content with the dialog across its middle.</summary>
        private sealed class DialogAdorner : Adorner
        {
            private readonly Border _shade;

            public DialogAdorner(UIElement content, FrameworkElement dialog)
                : base(content)
            {
                Dialog = dialog;
                dialog.HorizontalAlignment = HorizontalAlignment.Stretch;
                dialog.VerticalAlignment = VerticalAlignment.Center;
                _shade = new Border
                {
                    Background = new SolidColorBrush(Color.FromArgb(0x99, 0, 0, 0)),
                    Child = dialog,
                };
                AddVisualChild(_shade);
            }

            public FrameworkElement Dialog { get; }

            protected override int VisualChildrenCount
            {
                get { return 1; }
            }

            public void Release()
            {
                _shade.Child = null;
                RemoveVisualChild(_shade);
            }

            protected override Visual GetVisualChild(int index)
            {
                return _shade;
            }

            protected override Size MeasureOverride(Size constraint)
            {
                _shade.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                _shade.Arrange(new Rect(AdornedElement.RenderSize));
                return finalSize;
            }
        }
    }
}
