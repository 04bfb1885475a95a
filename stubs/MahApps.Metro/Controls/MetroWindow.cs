// Stand-in for MahApps.Metro's MetroWindow: a plain WPF Window with the members the program sets,
// and a layer over its content on which DialogManager shows dialogs.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty IgnoreTaskbarOnMaximizeProperty =
            DependencyProperty.Register(nameof(IgnoreTaskbarOnMaximize), typeof(bool), typeof(MetroWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty TitlebarHeightProperty =
            DependencyProperty.Register(nameof(TitlebarHeight), typeof(int), typeof(MetroWindow), new PropertyMetadata(30));

        private Grid _dialogLayer;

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

        protected override void OnStateChanged(System.EventArgs e)
        {
            base.OnStateChanged(e);
            if (WindowState == WindowState.Maximized && IgnoreTaskbarOnMaximize)
            {
                WindowStyle = WindowStyle.None;
            }
        }

        internal void AddDialog(FrameworkElement dialog)
        {
            if (_dialogLayer == null)
            {
                object content = Content;
                Content = null;
                _dialogLayer = new Grid();
                if (content is UIElement element)
                {
                    _dialogLayer.Children.Add(element);
                }
                Content = _dialogLayer;
            }
            var shade = new Border
            {
                Background = new SolidColorBrush(Color.FromArgb(0x99, 0, 0, 0)),
                Child = dialog,
                Tag = dialog,
            };
            dialog.HorizontalAlignment = HorizontalAlignment.Stretch;
            dialog.VerticalAlignment = VerticalAlignment.Center;
            _dialogLayer.Children.Add(shade);
        }

        internal bool RemoveDialog(FrameworkElement dialog)
        {
            if (_dialogLayer == null)
            {
                return false;
            }
            foreach (UIElement child in _dialogLayer.Children)
            {
                if (child is Border shade && ReferenceEquals(shade.Tag, dialog))
                {
                    shade.Child = null;
                    _dialogLayer.Children.Remove(shade);
                    return true;
                }
            }
            return false;
        }
    }
}
