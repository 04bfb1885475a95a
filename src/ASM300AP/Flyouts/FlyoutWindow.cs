using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts
{
    /// <summary>
    /// A panel that slides over the right edge of its window: a borderless window as high as its owner,
    /// placed over it, closed with Escape or when the user clicks elsewhere.
    /// </summary>
    public class FlyoutWindow : Window
    {
        /// <summary>Width of the panel at 100 %.</summary>
        protected const double PANEL_WIDTH = 260;

        private readonly StackPanel _panel = new StackPanel { Margin = new Thickness(12) };
        private bool _forcedClose;

        public FlyoutWindow(Window owner, string title)
        {
            Owner = owner;
            Title = title;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            WindowStartupLocation = WindowStartupLocation.Manual;

            var border = new Border
            {
                Width = PANEL_WIDTH,
                HorizontalAlignment = HorizontalAlignment.Right,
                Background = new SolidColorBrush(Color.FromArgb(0xF0, 0x25, 0x25, 0x28)),
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1, 0, 0, 0),
                Child = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = _panel },
            };
            _panel.Children.Add(new TextBlock { Text = title, FontSize = 16, Foreground = Brushes.White, Margin = new Thickness(0, 0, 0, 12) });
            Content = border;
            Deactivated += (sender, e) => Close();
            KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    Close();
                }
            };
        }

        /// <summary>The panel the flyout's controls are added to.</summary>
        protected StackPanel Panel
        {
            get { return _panel; }
        }

        /// <summary>Places the flyout over its owner: the owner's place, height and scale.</summary>
        public void AdjustSize(double width, double height, double scale)
        {
            Width = width;
            Height = height;
            if (Owner != null)
            {
                Top = Owner.Top;
                Left = Owner.Left;
            }
            ((FrameworkElement)Content).LayoutTransform = new ScaleTransform(scale, scale);
        }

        /// <summary>Shows the flyout over its owner.</summary>
        public new void Show()
        {
            if (Owner != null)
            {
                var model = Owner.DataContext as AsmWindowViewModel;
                AdjustSize(Owner.ActualWidth, Owner.ActualHeight, model != null ? model.ScaleX : 1.0);
            }
            base.Show();
            Activate();
        }

        /// <summary>Closes the flyout for good (when its window closes).</summary>
        public void ForcedClose()
        {
            _forcedClose = true;
            Close();
        }

        /// <summary>Hides the flyout; it stays to be shown again until ForcedClose.</summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!_forcedClose)
            {
                e.Cancel = true;
                Hide();
                return;
            }
            base.OnClosing(e);
        }

        /// <summary>Adds a button of the menu.</summary>
        protected Button AddButton(string name, string text)
        {
            var button = new Button
            {
                Name = name,
                Content = text,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(8, 4, 8, 4),
                Margin = new Thickness(0, 2, 0, 2),
            };
            _panel.Children.Add(button);
            return button;
        }

        /// <summary>Adds a check box of a setting.</summary>
        protected CheckBox AddCheckBox(string name, string text)
        {
            var box = new CheckBox { Name = name, Content = text, Foreground = Brushes.White, Margin = new Thickness(0, 4, 0, 4) };
            _panel.Children.Add(box);
            return box;
        }
    }
}
