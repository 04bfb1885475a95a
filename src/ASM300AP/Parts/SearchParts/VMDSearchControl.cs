/*
 * Runs the VMD search for one VMDSearchPart, and Init must run before any handler. The user checks
 * one camera in the tree, shows its still picture in a VmdImageControl, draws up to four areas on
 * it, and sets sensitivities, a mask interval and a time range. GetSearchCondition gathers all of
 * this. The OK handler then runs the part's searchManager.SearchVmd on the window's thread, shows
 * the results, and stores the condition in SearchInfo and on the part. The SetDisplay methods
 * restore the screen from the last VMD search, or for time and camera from the last event search.
 * The image control is created on the first display and kept in _image; until then the area
 * handlers do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Carries out the VMD search of its part: the VMD areas on the image, the condition, the search on the recorder, play.
    /// </summary>
    public class VMDSearchControl
    {
        /// <summary>
        /// _image stays null until the first image display, so every use of it checks for null.
        /// </summary>
        private VMDSearchPart _part;
        private VmdImageControl _image;

        /// <summary>
        /// The last search.
        /// </summary>
        public SearchCommonControl.SearchInfoData SearchInfo { get; set; }

        /// <summary>
        /// Connects the control to its part.
        /// </summary>
        public void Init(VMDSearchPart part)
        {
            _part = part;
            part.btnImageDisplay.Click += btnImageDisplay_Click;
            // The indices 0 to 3 follow VmdImageControl.AREA_COLORS: white, blue, green, red.
            part.btnDeleteWhite.Click += (s, e) => ClearArea(0);
            part.btnDeleteBlue.Click += (s, e) => ClearArea(1);
            part.btnDeleteGreen.Click += (s, e) => ClearArea(2);
            part.btnDeleteRed.Click += (s, e) => ClearArea(3);
            part.btnAllArea.Click += (s, e) =>
            {
                if (_image != null)
                {
                    // Every area is set to the whole image's rectangle.
                    _image.SetAllAreas();
                    UpdateOkButton();
                }
            };
            part.StartDatePicker.SelectedDateChanged += (s, e) => UpdateOkButton();
            part.EndDatePicker.SelectedDateChanged += (s, e) => UpdateOkButton();
            part.OkButton.Click += OkButton_Click;
            part.CancelButton.Click += CancelButton_Click;
            part.SearchListDataGrid.MouseDoubleClick += SearchListDataGrid_MouseDoubleClick;
        }

        /// <summary>
        /// A camera of the tree was checked or unchecked: only one camera is searched, the image may be shown for it.
        /// </summary>
        public void vmdTreeViewItem_CheckChanged(object sender, RoutedEventArgs e)
        {
            var checkedItem = sender as CheckTreeViewModel;
            // Checking a camera unchecks every other checked camera in the tree, so at most one
            // camera is searched. Unchecking removes nothing else.
            if (checkedItem != null && checkedItem.IsChecked && checkedItem.CameraID != 0)
            {
                UncheckOthers(_part.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, checkedItem);
            }
            // The image can be shown only while a camera is checked.
            _part.btnImageDisplay.IsEnabled = GetCheckedCamera() != null;
            UpdateOkButton();
        }

        /// <summary>
        /// A VMD area was drawn on the image.
        /// </summary>
        public void ImageArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_image == null)
            {
                return;
            }
            // VmdImageControl stores the drawn area before it raises MouseUp, so the new area is
            // already counted here. The next drawing goes to the lowest unset area; for example,
            // with white and blue drawn it goes to green (2). When all four are set, CurrentArea
            // stays put and the next drawing replaces that area.
            for (int i = 0; i < 4; i++)
            {
                if (_image.GetArea(i) == null)
                {
                    _image.CurrentArea = i;
                    break;
                }
            }
            UpdateOkButton();
        }

        /// <summary>
        /// Shows the time range of the last search.
        /// </summary>
        public void SetDisplaySearchTime()
        {
            // Without a VMD search, the time range of the last event search is shown instead.
            SearchCondition condition = SearchInfo.vmdSearchCondition ?? SearchInfo.eventSearchCondition;
            if (condition == null)
            {
                // With neither search, the current time is shown.
                _part.SetDisplayDateTimeNow();
                return;
            }
            _part._commonCtrl.SetDisplayDateTime(_part.StartDatePicker, _part.StartHourCmbBox, _part.StartTimeCmbBox, condition.StartTime);
            _part._commonCtrl.SetDisplayDateTime(_part.EndDatePicker, _part.EndHourCmbBox, _part.EndTimeCmbBox, condition.EndTime);
        }

        /// <summary>
        /// Checks in the tree the camera of the last search.
        /// </summary>
        /// <returns>True when the camera is in the tree.</returns>
        public bool SetDisplayVmdSearchEquipmentTree()
        {
            SearchCondition condition = SearchInfo.vmdSearchCondition ?? SearchInfo.eventSearchCondition;
            // With no earlier search or no target, nothing is checked and the result is false.
            if (condition == null || condition.Targets.Count == 0)
            {
                return false;
            }
            // Targets never holds camera id 0, because AddTarget rejects it, so the lookup cannot
            // match a folder node.
            int cameraId = condition.Targets[0].CameraId;
            CheckTreeViewModel item = FindCamera(_part.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>, cameraId);
            // A camera that is missing from the tree or not visible is left unchecked.
            if (item == null || item.Visibility != Visibility.Visible)
            {
                return false;
            }
            item.IsChecked = true;
            return true;
        }

        /// <summary>
        /// Shows the image of the checked camera with the areas and sensitivities of the last search.
        /// </summary>
        public void SetDisplayImageArea()
        {
            // Calling the display handler directly creates or refreshes the image for the camera
            // checked now and clears every area. The camera of the last search should therefore be
            // checked first, for example with SetDisplayVmdSearchEquipmentTree.
            btnImageDisplay_Click(null, null);
            // Areas and sensitivities are restored only from a VMD search, never from an event
            // search.
            SearchCondition condition = SearchInfo.vmdSearchCondition;
            if (condition == null)
            {
                return;
            }
            _part.cboSensitive1.SelectedIndex = condition.Sensitivity[0];
            _part.cboSensitive2.SelectedIndex = condition.Sensitivity[1];
            _part.cboSensitive3.SelectedIndex = condition.Sensitivity[2];
            _part.cboSensitive4.SelectedIndex = condition.Sensitivity[3];
            _part.cboMaskInterval.SelectedIndex = condition.MaskInterval;
            if (_image != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Only whether each area was used is saved, so a used area comes back as the
                    // whole image. For example, {true, false, false, true} sets white and red to
                    // the full image and clears blue and green.
                    _image.SetArea(i, condition.VmdAreas[i] ? new System.Drawing.Rectangle(0, 0, _image.Width, _image.Height) : (System.Drawing.Rectangle?)null);
                }
            }
        }

        /// <summary>
        /// The condition on the screen.
        /// </summary>
        public SearchCondition GetSearchCondition()
        {
            var condition = new SearchCondition();
            condition.StartTime = SearchCommonControl.GetDateTime(_part.StartDatePicker.SelectedDate, _part.StartHourCmbBox.SelectedIndex, _part.StartTimeCmbBox.Text) ?? DateTime.MinValue;
            condition.EndTime = SearchCommonControl.GetDateTime(_part.EndDatePicker.SelectedDate, _part.EndHourCmbBox.SelectedIndex, _part.EndTimeCmbBox.Text) ?? DateTime.MinValue;
            // Math.Max turns the -1 of an unselected box into index 0.
            condition.Sensitivity = new[]
            {
                Math.Max(0, _part.cboSensitive1.SelectedIndex), Math.Max(0, _part.cboSensitive2.SelectedIndex),
                Math.Max(0, _part.cboSensitive3.SelectedIndex), Math.Max(0, _part.cboSensitive4.SelectedIndex),
            };
            condition.MaskInterval = Math.Max(0, _part.cboMaskInterval.SelectedIndex);
            // Each flag tells whether that colour's area is drawn; with no image all four are
            // false.
            bool[] drawn = Enumerable.Range(0, 4).Select(i => _image != null && _image.GetArea(i) != null).ToArray();
            if (drawn.Any(area => area))
            {
                // With no area drawn the whole image is searched (every area).
                condition.VmdAreas = drawn;
            }
            // Only the first checked camera in depth-first order is added; checking one camera
            // unchecks the others, so there is normally just one.
            CheckTreeViewModel camera = GetCheckedCamera();
            if (camera != null)
            {
                condition.Targets.AddTarget(RECEventSearchControl.ReadTarget(camera.CameraID));
            }
            return condition;
        }

        private void btnImageDisplay_Click(object sender, RoutedEventArgs e)
        {
            if (_image == null)
            {
                // The image is created once, set as the part's ActiveX and hooked once, so later
                // displays reuse it without adding a second MouseUp handler.
                _image = new VmdImageControl();
                _part.pnlImage.Child = _image;
                _part.ActiveX = _image;
                _image.MouseUp += ImageArea_MouseUp;
            }
            // Each display removes the old picture and every drawn area.
            _image.ClearVideoImage();
            CheckTreeViewModel camera = GetCheckedCamera();
            _part.lblImageInfomation.Text = camera == null ? string.Empty : camera.Title;
            // The picture is fetched on the window's thread, unlike the thumbnails.
            if (camera != null)
            {
                // The recorder's still picture of the camera, to draw the areas on.
                _image.Image = SearchCommonControl.GetCameraImage(camera.EquipmentID, camera.CameraID, null);
            }
            // The area and sensitivity controls are enabled once an image exists, even when no
            // camera is checked.
            _part.btnDeleteWhite.IsEnabled = true;
            _part.btnDeleteBlue.IsEnabled = true;
            _part.btnDeleteGreen.IsEnabled = true;
            _part.btnDeleteRed.IsEnabled = true;
            _part.btnAllArea.IsEnabled = true;
            _part.cboSensitive1.IsEnabled = true;
            _part.cboSensitive2.IsEnabled = true;
            _part.cboSensitive3.IsEnabled = true;
            _part.cboSensitive4.IsEnabled = true;
            _part.cboMaskInterval.IsEnabled = true;
            UpdateOkButton();
        }

        private void ClearArea(int index)
        {
            if (_image != null)
            {
                _image.SetArea(index, null);
                _image.CurrentArea = index;
                UpdateOkButton();
            }
        }

        private void UpdateOkButton()
        {
            // The OK button follows the part's own check of the condition.
            _part.OkButton.IsEnabled = _part.CheckVmdSearchCondition();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            SearchCondition condition = GetSearchCondition();
            // An invalid condition only shows a message, and the old results stay.
            SearchCondition.CheckResult check = condition.Check(false);
            if (check != SearchCondition.CheckResult.Ok)
            {
                RECEventSearchControl.ShowCheckMessage(check);
                return;
            }
            _part.StopElseImageArea?.Invoke();
            _part.ClearOperationMonitorImageArea?.Invoke();
            // The wait cursor is reset in finally, so an exception from SearchVmd still restores
            // it; that exception skips everything below.
            Mouse.OverrideCursor = Cursors.Wait;
            SearchResultCollection results;
            try
            {
                results = _part.searchManager.SearchVmd(condition);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
            _part.TempSearchResultItems = results;
            RECEventSearchControl.ShowResults(_part.SearchListDataGrid, _part.ResultCount, results);
            // The results of each recorder are shown after the combined list.
            RECEventSearchControl.ShowRecorderResults(_part, _part.searchManager);

            // The copy, change and assign-back makes the change stick even if SearchInfoData is a
            // value type. The part also keeps the condition and its targets.
            var info = SearchInfo;
            info.searchType = SearchCommonControl.KindOfSearch.Vmd;
            info.vmdSearchCondition = condition;
            SearchInfo = info;
            _part.VmdSearchCondition = condition;
            _part.VmdSearchTargetInfoCollection = condition.Targets;
            // The no-result message comes only after the empty list is shown and the condition is
            // saved.
            if (results.IsEmpty)
            {
                MessageBox.Show(Window.GetWindow(_part), Properties.MainAPResource.SEARCH_MSG_NO_RESULT,
                    Properties.MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            APLog.Print("VMDSearchControl", APLog.LogLevel.Debug, "Search() results=" + results.Count);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel shows an empty list and stops play, but keeps SearchInfo and
            // TempSearchResultItems.
            RECEventSearchControl.ShowResults(_part.SearchListDataGrid, _part.ResultCount, new SearchResultCollection());
            _part.StopPlay?.Invoke();
        }

        private void SearchListDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var row = _part.SearchListDataGrid.SelectedItem as SearchListViewItemViewModel;
            // A double-click plays only a selected result row, and only when a StartPlay handler
            // is set.
            if (row != null && _part.StartPlay != null)
            {
                RECEventSearchControl.PlayResult(row, _part.StartPlay);
            }
        }

        private CheckTreeViewModel GetCheckedCamera()
        {
            return FindChecked(_part.vmdTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>);
        }

        /// <summary>
        /// Returns the first checked node with a camera id, searching depth-first in pre-order; a
        /// checked folder with CameraID 0 is skipped and its children searched.
        /// </summary>
        private static CheckTreeViewModel FindChecked(IEnumerable<CheckTreeViewModel> items)
        {
            if (items == null)
            {
                return null;
            }
            foreach (CheckTreeViewModel item in items)
            {
                if (item.IsChecked && item.CameraID != 0)
                {
                    return item;
                }
                CheckTreeViewModel found = FindChecked(item.Items);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first node with that camera id, searching depth-first, or null.
        /// </summary>
        private static CheckTreeViewModel FindCamera(IEnumerable<CheckTreeViewModel> items, int cameraId)
        {
            if (items == null)
            {
                return null;
            }
            foreach (CheckTreeViewModel item in items)
            {
                if (item.CameraID == cameraId)
                {
                    return item;
                }
                CheckTreeViewModel found = FindCamera(item.Items, cameraId);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares by reference and also walks under keep, so every other checked camera anywhere
        /// in the tree is cleared.
        /// </summary>
        private static void UncheckOthers(IEnumerable<CheckTreeViewModel> items, CheckTreeViewModel keep)
        {
            if (items == null)
            {
                return;
            }
            foreach (CheckTreeViewModel item in items)
            {
                if (item != keep && item.CameraID != 0 && item.IsChecked)
                {
                    item.IsChecked = false;
                }
                UncheckOthers(item.Items, keep);
            }
        }
    }
}
