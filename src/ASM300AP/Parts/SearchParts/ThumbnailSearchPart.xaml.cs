using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.AsDB;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Thumbnail search: the recording of one camera shown as a row of times at an interval from a start time;
    /// choosing one plays the recording from there.
    /// </summary>
    public partial class ThumbnailSearchPart : Grid
    {
        /// <summary>Intervals offered, in minutes.</summary>
        public static readonly int[] INTERVAL_MINUTES = { 1, 5, 10, 30, 60 };

        /// <summary>
        /// Shows or hides the thumbnail tab.
        /// </summary>
        public delegate void TabViewEvent(bool run);

        /// <summary>
        /// Clears the images of the operation tab.
        /// </summary>
        public delegate void ClearOperationMonitorImageAreaEvent();

        /// <summary>
        /// Stops the play of the operation tab.
        /// </summary>
        public delegate void StopPlayEvent();

        /// <summary>Plays a thumbnail's time on the operation tab.</summary>
        public SearchCommonControl.StartPlayEvent StartPlay;

        /// <summary>Stops the play of the operation tab.</summary>
        public StopPlayEvent StopPlay;

        /// <summary>Clears the images of the operation tab.</summary>
        public ClearOperationMonitorImageAreaEvent ClearOperationMonitorImageArea;

        /// <summary>Stops the images besides the operation tab's.</summary>
        public SearchCommonControl.StopElseImageAreaEvent StopElseImageArea;

        /// <summary>Shows or hides the thumbnail tab.</summary>
        public TabViewEvent TabView;

        /// <summary>Date and time boxes.</summary>
        public SearchCommonControl _commonCtrl = new SearchCommonControl();

        /// <summary>
        /// Creates the part.
        /// </summary>
        public ThumbnailSearchPart()
        {
            InitializeComponent();
            thumbnailSearchControl = new ThumbnailSearchControl();
            thumbnailSearchControl.Init(this);
        }

        /// <summary>
        /// The control that carries out the search.
        /// </summary>
        public ThumbnailSearchControl thumbnailSearchControl { get; private set; }

        /// <summary>
        /// Sets the part up when the search tab opens.
        /// </summary>
        public void InitializeSetting()
        {
            _commonCtrl.SetMarkAtDateTime(StartHourCmbBox, new ComboBox(), StartTimeCmbBox, new ComboBox());
            IntervalCmbBox.Items.Clear();
            foreach (int minutes in INTERVAL_MINUTES)
            {
                IntervalCmbBox.Items.Add(new ComboBoxItem { Content = minutes.ToString(CultureInfo.InvariantCulture), Tag = minutes });
            }
            IntervalCmbBox.SelectedIndex = 0;
            bool hierarchy = RegistryAssistant.Instance.IsHierarchyTree;
            DeviceTreeView.ItemsSource = CheckTreeViewItemAssistant.GetDeviceTreeViewItems(new List<DBEquipmentType> { DBEquipmentType.Recorder }, hierarchy,
                ResourceAssistant.GetMiddleFontSize(), thumbnailSearchControl.thumbnailTreeViewItem_CheckChanged, null, false, true);
            thumbnailSearchControl.SetDisplaySearchCondition();
            TabView?.Invoke(true);
        }
    }
}
