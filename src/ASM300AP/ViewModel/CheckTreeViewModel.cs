/*
 * Keeps the check boxes of a tree consistent in both directions. Setting a node's IsChecked pushes
 * the same value down through every descendant, and each change then makes the parent recompute
 * its own check as the OR of its children, which climbs on upward. Two flags on the node being
 * changed stop the two directions from feeding each other. One marks a downward push so children
 * do not recompute the parent mid-loop, and the other marks an upward recompute so the parent does
 * not push its new value back down. Items links each added child to its node through Parent, which
 * the upward step needs.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel
{
    /// <summary>
    /// One node of a tree with check boxes (search targets, download targets, alarm sources). Checking a node
    /// checks its children; a parent is checked while any of its children is (the search and download
    /// screens look for the checked cameras under a checked recorder or folder).
    /// </summary>
    public class CheckTreeViewModel : INotifyPropertyChanged
    {
        private string _title;
        private Brush _icon;
        private Brush _iconSelected;
        private Brush _iconExpanded;
        private Brush _iconSelectionExpanded;
        private bool _isChecked;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isError;
        private double _fontSize = 12;
        private FontWeight _fontWeight = FontWeights.Normal;
        private Visibility _visibility = Visibility.Visible;
        /// <summary>
        /// True while UpdateFromChildren sets this node's IsChecked, so the derived value is not
        /// pushed down; without it, checking one camera of a folder would check the folder and then
        /// every other camera in it.
        /// </summary>
        private bool _updatingFromChild;
        /// <summary>
        /// True while this node's IsChecked copies a value to its children, so each child's call
        /// back to UpdateFromChildren returns at once; unchecking a folder of three checked cameras
        /// would otherwise, after the first camera, find two still checked and check the folder
        /// again mid-loop.
        /// </summary>
        private bool _propagating;

        public CheckTreeViewModel()
        {
            Items = new ObservableCollection<CheckTreeViewModel>();
            // Added children, replacements included, get this node as Parent, which is how they
            // report their check upward.
            Items.CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (CheckTreeViewModel child in e.NewItems)
                    {
                        child.Parent = this;
                    }
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<CheckTreeViewModel> Items { get; }

        public CheckTreeViewModel Parent { get; set; }

        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }

        /// <summary>
        /// Whether the node is checked. Setting it sets every child the same; the parent follows (checked
        /// while any of its children is).
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Returning on an unchanged value ends the recursion: a node reached again with
                // the value it already holds raises nothing and goes no further.
                if (_isChecked == value)
                {
                    return;
                }
                _isChecked = value;
                OnPropertyChanged();
                if (!_updatingFromChild)
                {
                    _propagating = true;
                    try
                    {
                        // Each child runs this same setter, so the value reaches every descendant,
                        // and each changed one raises its own CheckChangedHandler before this
                        // node's.
                        foreach (CheckTreeViewModel child in Items)
                        {
                            child.IsChecked = value;
                        }
                    }
                    finally
                    {
                        _propagating = false;
                    }
                }
                // Runs after the children are set, so the parent sees their final state, and the
                // parent's own setter carries any change on to the grandparent. For example,
                // unchecking the last checked camera of a recorder unchecks the recorder, while
                // unchecking one of two checked cameras leaves it checked.
                Parent?.UpdateFromChildren();
                // Fires only after the parent chain is updated, so the handler sees the tree in
                // its new state; ancestors whose check changed have already fired theirs.
                CheckChangedHandler?.Invoke(this, new RoutedEventArgs());
            }
        }

        /// <summary>Called with this node as sender when the node's check changes.</summary>
        public RoutedEventHandler CheckChangedHandler { get; set; }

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

        public int EquipmentID { get; set; }

        public int CameraID { get; set; }

        /// <summary>Identifier of the camera across systems.</summary>
        public string GUID { get; set; } = string.Empty;

        private void UpdateFromChildren()
        {
            // Returns while this node is itself pushing a value down, and for a node without
            // children, which has nothing to derive from and keeps its own check.
            if (_propagating || Items.Count == 0)
            {
                return;
            }
            // Any one checked child makes the node checked; only all children unchecked unchecks
            // it.
            bool any = false;
            foreach (CheckTreeViewModel child in Items)
            {
                any |= child.IsChecked;
            }
            _updatingFromChild = true;
            try
            {
                IsChecked = any;
            }
            finally
            {
                _updatingFromChild = false;
            }
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // PropertyChanged is raised only on a real change, compared with object.Equals.
            if (!Equals(field, value))
            {
                field = value;
                OnPropertyChanged(name);
            }
        }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
