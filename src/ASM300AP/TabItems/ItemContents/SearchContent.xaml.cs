using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// Content of the search tab: the REC event, VMD and thumbnail searches.
    /// </summary>
    public partial class SearchContent : UserControl
    {
        private bool _initialized;

        /// <summary>
        /// Creates the content; the parts are set up once the main window has handed them the last search.
        /// </summary>
        public SearchContent()
        {
            InitializeComponent();
            IsSearchShown = true;
            Loaded += (s, e) => InitializeParts();
        }

        /// <summary>
        /// True while a search tab is open.
        /// </summary>
        public static bool IsSearchShown { get; private set; }

        /// <summary>
        /// Clears the error mark of a camera in the trees of the searches.
        /// </summary>
        public void ResetCameraIcon(int cameraId)
        {
            Reset(RECEventSearch.recEventTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId);
            Reset(VMDSearch.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId);
            Reset(ThumbnailSearch.DeviceTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId);
        }

        /// <summary>The tab started being dragged.</summary>
        public void ItemTabDragStarted(bool isSelected)
        {
        }

        /// <summary>The tab was dropped.</summary>
        public void ItemTabDragCompleted(bool isSelected)
        {
        }

        /// <summary>The window of the tab moved.</summary>
        public void ItemParentMoving()
        {
        }

        /// <summary>The window of the tab changed size.</summary>
        public void ItemParentSizing()
        {
        }

        /// <summary>The window of the tab changed scale.</summary>
        public void ItemParentScaling(double scale)
        {
        }

        /// <summary>The window of the tab is closing.</summary>
        public void ItemParentClosing()
        {
            CloseSearches();
        }

        /// <summary>
        /// The tab is closing: running searches stop.
        /// </summary>
        /// <returns>True: the tab may close.</returns>
        public bool ItemTabClosing(bool bMessageCheck)
        {
            CloseSearches();
            // the database sync check stopped while the tab was open starts again
            MasterWindow.dbSyncCheckTimerStartStop();
            return true;
        }

        /// <summary>
        /// Settings changed: the trees of the searches are read again.
        /// </summary>
        public void ItemSettingsChanged(SettingsType type)
        {
            if (_initialized)
            {
                RECEventSearch.InitializeSetting();
                VMDSearch.InitializeSetting();
                ThumbnailSearch.InitializeSetting();
            }
        }

        /// <summary>
        /// The tab was selected or unselected.
        /// </summary>
        public void ItemTabSelectedChange(object sender, RoutedEventArgs e)
        {
            var item = sender as TabItem;
            if (item != null && item.IsSelected)
            {
                InitializeParts();
            }
        }

        private void InitializeParts()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            RECEventSearch.InitializeSetting();
            VMDSearch.InitializeSetting();
            ThumbnailSearch.InitializeSetting();
        }

        private void CloseSearches()
        {
            IsSearchShown = false;
            RECEventSearch.Dispose();
            VMDSearch.Dispose();
        }

        private static void Reset(IEnumerable<CheckTreeViewModel> items, int cameraId)
        {
            if (items == null)
            {
                return;
            }
            foreach (CheckTreeViewModel item in items)
            {
                if (item.CameraID == cameraId)
                {
                    item.IsError = false;
                }
                Reset(item.Items, cameraId);
            }
        }
    }
}
