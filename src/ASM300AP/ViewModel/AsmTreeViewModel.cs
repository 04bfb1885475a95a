using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// One node of the program's trees (devices, groups, sequences, maps): what it stands for, how it is
    /// drawn and its child nodes.
    /// </summary>
    public class AsmTreeViewModel : INotifyPropertyChanged
    {
        private string _title;
        private string _titleDetail;
        private Brush _icon;
        private Brush _iconSelected;
        private Brush _iconExpanded;
        private Brush _iconSelectionExpanded;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isError;
        private double _fontSize = 12;
        private FontWeight _fontWeight = FontWeights.Normal;
        private Visibility _visibility = Visibility.Visible;
        private ObservableCollection<AsmTreeViewModel> _items;

        public AsmTreeViewModel()
        {
            Items = new ObservableCollection<AsmTreeViewModel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The child nodes; a node added here (or in a collection set here, e.g. sorted anew) gets this node
        /// as its Parent.
        /// </summary>
        public ObservableCollection<AsmTreeViewModel> Items
        {
            get { return _items; }
            set
            {
                if (ReferenceEquals(_items, value))
                {
                    return;
                }
                if (_items != null)
                {
                    _items.CollectionChanged -= Items_CollectionChanged;
                }
                _items = value ?? new ObservableCollection<AsmTreeViewModel>();
                _items.CollectionChanged += Items_CollectionChanged;
                foreach (AsmTreeViewModel child in _items)
                {
                    child.Parent = this;
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Items)));
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (AsmTreeViewModel child in e.NewItems)
                {
                    child.Parent = this;
                }
            }
        }

        /// <summary>The node holding this one, or null at the top.</summary>
        public AsmTreeViewModel Parent { get; set; }

        /// <summary>Number of the node within its tree.</summary>
        public int ID { get; set; }

        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        /// <summary>Second line of text (group or map description).</summary>
        public string TitleDetail
        {
            get { return _titleDetail; }
            set { Set(ref _titleDetail, value); }
        }

        public Brush Icon
        {
            get { return _icon; }
            set { Set(ref _icon, value); }
        }

        public Brush IconSelected
        {
            get { return _iconSelected; }
            set { Set(ref _iconSelected, value); }
        }

        public Brush IconExpanded
        {
            get { return _iconExpanded; }
            set { Set(ref _iconExpanded, value); }
        }

        public Brush IconSelectionExpanded
        {
            get { return _iconSelectionExpanded; }
            set { Set(ref _iconSelectionExpanded, value); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(ref _isExpanded, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }

        /// <summary>Whether the device the node stands for cannot be reached; the tree marks it.</summary>
        public bool IsError
        {
            get { return _isError; }
            set { Set(ref _isError, value); }
        }

        public double FontSize
        {
            get { return _fontSize; }
            set { Set(ref _fontSize, value); }
        }

        public FontWeight FontWeight
        {
            get { return _fontWeight; }
            set { Set(ref _fontWeight, value); }
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(ref _visibility, value); }
        }

        /// <summary>The recorder or device of the node (0 for folders and groups).</summary>
        public int EquipmentID { get; set; }

        /// <summary>The camera of the node (0 for devices, folders and groups).</summary>
        public int CameraID { get; set; }

        /// <summary>Model name of the device.</summary>
        public string CatalogName { get; set; }

        /// <summary>Whether the device is of the older recorder family that needs its own handling.</summary>
        public bool Sanyo { get; set; }

        public int GroupID { get; set; }

        /// <summary>The camera group of a group node.</summary>
        public CameraGroupModel GroupInfo { get; set; }

        /// <summary>The sequence of a sequence node.</summary>
        public SequenceListModel SequenceInfo { get; set; }

        /// <summary>Alarm area of an alarm-source node.</summary>
        public int AreaID { get; set; }

        /// <summary>Alarm category of an alarm-source node.</summary>
        public int CategoryID { get; set; }

        /// <summary>Whether the node has been saved to the database (1) or is new (0).</summary>
        public int RegistFlg { get; set; }

        public int MapID { get; set; }

        /// <summary>Place of the map among the maps.</summary>
        public int MapOrder { get; set; }

        public int MapCameraID { get; set; }

        public int MapCameraIconID { get; set; }

        /// <summary>Size of the camera icons on the map.</summary>
        public double MapCameraScale { get; set; } = 1.0;

        /// <summary>The cameras placed on the map.</summary>
        public Collection<MapMonitorInfoCameraModel> MapCameraData { get; set; } = new Collection<MapMonitorInfoCameraModel>();

        /// <summary>The links to other maps placed on the map.</summary>
        public Collection<MapIconDataModel> MapIconData { get; set; } = new Collection<MapIconDataModel>();

        /// <summary>Place of the camera or link on its map (map coordinates).</summary>
        public Point Position { get; set; }

        /// <summary>
        /// Size of the node's own row (without its children) when it was last found under the mouse
        /// (TreeViewItemAssistant.GetTreeViewItemFromPoint).
        /// </summary>
        public Size ItemSize { get; set; }

        /// <summary>Where the mouse was on the node's row then, from its top left corner.</summary>
        public Point MousePoint { get; set; }

        /// <summary>Called with this node as sender when the left mouse button goes down on the node.</summary>
        public RoutedEventHandler MouseDownHandler { get; set; }

        /// <summary>Called with this node as sender when the left mouse button goes up on the node.</summary>
        public RoutedEventHandler MouseUpHandler { get; set; }

        /// <summary>Hands a mouse button press on the node to its handler.</summary>
        public void RaiseMouseDown(RoutedEventArgs e)
        {
            MouseDownHandler?.Invoke(this, e);
        }

        /// <summary>Hands a mouse button release on the node to its handler.</summary>
        public void RaiseMouseUp(RoutedEventArgs e)
        {
            MouseUpHandler?.Invoke(this, e);
        }

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (!Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
