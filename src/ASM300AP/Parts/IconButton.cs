using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts
{
    /// <summary>
    /// A camera or map link placed on a map: its icon turned to the direction it points to, its name under it,
    /// and a context menu to turn it, import an icon of its own or remove it.
    /// </summary>
    public class IconButton : UserControl
    {
        /// <summary>Size of the icon at scale 1.</summary>
        public const double BASE_ICON_SIZE = 32;

        private readonly Image _image = new Image { Stretch = Stretch.Uniform };
        private readonly Border _border = new Border { BorderThickness = new Thickness(2), BorderBrush = Brushes.Transparent };
        private readonly TextBlock _text = new TextBlock { Foreground = Brushes.Black, Background = new SolidColorBrush(Color.FromArgb(0xC0, 0xFF, 0xFF, 0xFF)) };
        private readonly Canvas _canvas = new Canvas();
        private readonly ContextMenu _menu = new ContextMenu();
        private readonly MenuItem _directionMenu = new MenuItem { Header = "Direction" };
        private double _iconScale = 1.0;
        private double _iconAngle;

        public IconButton()
        {
            _border.Child = _image;
            _canvas.Children.Add(_border);
            _canvas.Children.Add(_text);
            Content = _canvas;

            UpIcon = DirectionItem("Up", (s, e) => Up?.Invoke(this, e));
            Up_RightIcon = DirectionItem("Up right", (s, e) => UpRight?.Invoke(this, e));
            RightIcon = DirectionItem("Right", (s, e) => Right?.Invoke(this, e));
            Down_RightIcon = DirectionItem("Down right", (s, e) => DownRight?.Invoke(this, e));
            DownIcon = DirectionItem("Down", (s, e) => Down?.Invoke(this, e));
            Down_LeftIcon = DirectionItem("Down left", (s, e) => DownLeft?.Invoke(this, e));
            LeftIcon = DirectionItem("Left", (s, e) => Left?.Invoke(this, e));
            Up_LeftIcon = DirectionItem("Up left", (s, e) => UpLeft?.Invoke(this, e));
            IconChange = new MenuItem { Header = "Import an icon..." };
            IconChange.Click += (s, e) => ImportIcon?.Invoke(this, e);
            var delete = new MenuItem { Header = "Remove from the map" };
            delete.Click += (s, e) => DeleteIcon?.Invoke(this, e);
            _menu.Items.Add(_directionMenu);
            _menu.Items.Add(IconChange);
            _menu.Items.Add(new Separator());
            _menu.Items.Add(delete);
            ContextMenu = _menu;
            UpdateSize();
        }

        public event RoutedEventHandler Up;
        public event RoutedEventHandler UpRight;
        public event RoutedEventHandler Right;
        public event RoutedEventHandler DownRight;
        public event RoutedEventHandler Down;
        public event RoutedEventHandler DownLeft;
        public event RoutedEventHandler Left;
        public event RoutedEventHandler UpLeft;

        /// <summary>The user asked to import an icon of the camera's own.</summary>
        public event RoutedEventHandler ImportIcon;

        /// <summary>The user asked to remove the icon from the map.</summary>
        public event RoutedEventHandler DeleteIcon;

        public MenuItem UpIcon { get; }
        public MenuItem Up_RightIcon { get; }
        public MenuItem RightIcon { get; }
        public MenuItem Down_RightIcon { get; }
        public MenuItem DownIcon { get; }
        public MenuItem Down_LeftIcon { get; }
        public MenuItem LeftIcon { get; }
        public MenuItem Up_LeftIcon { get; }

        /// <summary>The menu item importing an icon of the camera's own.</summary>
        public MenuItem IconChange { get; }

        public int MapID { get; set; }

        /// <summary>The camera of the icon (-1 for a map link).</summary>
        public int CameraID { get; set; }

        public string CameraName { get; set; }

        public int EquipmentId { get; set; }

        /// <summary>The icon in its normal state.</summary>
        public BitmapImage Icon { get; private set; }

        /// <summary>The icon of a camera whose recorder is almost full.</summary>
        public BitmapImage AlarmIcon { get; set; }

        /// <summary>The icon of a camera that cannot be reached.</summary>
        public BitmapImage ErrorIcon { get; set; }

        /// <summary>Whether the icon is the camera's own imported one (it is not turned).</summary>
        public bool IsOriginal { get; private set; }

        /// <summary>The name shown by the icon.</summary>
        public string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public Visibility TextVisibility
        {
            get { return _text.Visibility; }
            set { _text.Visibility = value; }
        }

        /// <summary>Size of the icon on the map.</summary>
        public double IconSize
        {
            get { return BASE_ICON_SIZE * _iconScale; }
        }

        /// <summary>Scale of the icon on the map.</summary>
        public double IconScale
        {
            get { return _iconScale; }
            set
            {
                _iconScale = value > 0 ? value : 1.0;
                UpdateSize();
            }
        }

        /// <summary>Angle the icon is turned by (degrees, clockwise; 0 points down).</summary>
        public double IconAngle
        {
            get { return _iconAngle; }
            set
            {
                _iconAngle = value;
                _image.RenderTransform = IsOriginal ? Transform.Identity : new RotateTransform(value, IconSize / 2, IconSize / 2);
            }
        }

        /// <summary>The angle of a direction (0 points down, turning clockwise).</summary>
        public static double GetAngle(IconDerection direction)
        {
            switch (direction)
            {
                case IconDerection.ICON_CAMERA_LOWER_LEFT:
                    return 45;
                case IconDerection.ICON_CAMERA_LEFT:
                    return 90;
                case IconDerection.ICON_CAMERA_UPPER_LEFT:
                    return 135;
                case IconDerection.ICON_CAMERA_UP:
                    return 180;
                case IconDerection.ICON_CAMERA_UPPER_RIGHT:
                    return 225;
                case IconDerection.ICON_CAMERA_RIGHT:
                    return 270;
                case IconDerection.ICON_CAMERA_LOWER_RIGHT:
                    return 315;
                default:
                    return 0;
            }
        }

        /// <summary>Shows the icon; an imported icon of the camera's own is not turned.</summary>
        public void SetIcon(BitmapImage icon, bool isOriginal)
        {
            Icon = icon;
            IsOriginal = isOriginal;
            _image.Source = icon;
            IconAngle = _iconAngle;
        }

        /// <summary>
        /// Chooses the context menu: a map link (isMap) can only be removed; a camera can also be turned and
        /// get an icon of its own.
        /// </summary>
        public void ChangeContextMenu(bool isMap)
        {
            _directionMenu.Visibility = isMap ? Visibility.Collapsed : Visibility.Visible;
            IconChange.Visibility = isMap ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>Marks the icon as the one being edited; the mark of the others is taken away.</summary>
        public void SetBorder()
        {
            if (Parent is Panel panel)
            {
                foreach (UIElement child in panel.Children)
                {
                    if (child is IconButton other && !ReferenceEquals(other, this))
                    {
                        other._border.BorderBrush = Brushes.Transparent;
                    }
                }
            }
            _border.BorderBrush = Brushes.Gold;
        }

        /// <summary>
        /// Puts the name under the icon at (left, top) on a map of the given size, moved left or up so that it
        /// stays on the map.
        /// </summary>
        public void AjustTextPosition(double mapWidth, double mapHeight, double top, double left)
        {
            _text.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double width = _text.DesiredSize.Width;
            double height = _text.DesiredSize.Height;
            double x = (IconSize - width) / 2;
            double y = IconSize;
            if (left + x + width > mapWidth)
            {
                x = mapWidth - left - width;
            }
            if (left + x < 0)
            {
                x = -left;
            }
            if (top + y + height > mapHeight)
            {
                y = -height;
            }
            Canvas.SetLeft(_text, x);
            Canvas.SetTop(_text, y);
        }

        private MenuItem DirectionItem(string header, RoutedEventHandler click)
        {
            var item = new MenuItem { Header = header, IsCheckable = true };
            item.Click += (s, e) =>
            {
                foreach (object other in _directionMenu.Items)
                {
                    if (other is MenuItem menuItem && !ReferenceEquals(menuItem, item))
                    {
                        menuItem.IsChecked = false;
                    }
                }
                item.IsChecked = true;
                click(s, e);
            };
            _directionMenu.Items.Add(item);
            return item;
        }

        private void UpdateSize()
        {
            _border.Width = IconSize;
            _border.Height = IconSize;
            Width = IconSize;
            Height = IconSize;
            Canvas.SetTop(_text, IconSize);
            IconAngle = _iconAngle;
        }
    }
}
