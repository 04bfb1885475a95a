/*
 * Runs a dialog that edits advanced camera settings for several cameras at once. The grid shows a
 * master row at the top, then a working copy of each selected camera's settings. Each row's
 * value-changed callbacks are wired to this window. A change on the master is pushed to every
 * checked, supported camera row whose option table holds the same value, while a change on a
 * camera row rebuilds only that row's dependent lists. The constructor also removes option tables
 * that some models lack, so master values never reach those settings on those rows. Nothing
 * reaches the original settings until OK, which may confirm four-stream-mode changes and then
 * copies each edited copy back through its source node; Cancel just drops the copies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// CameraAdvancedSettingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CameraAdvancedSettingWindow
    {   
        /// <summary>
        /// Read by the caller after the dialog closes. Within this window it is set only in
        /// OkButton_Click, so closing through Cancel leaves it at its initial false unless someone
        /// outside sets it through the public setter.
        /// </summary>
        public bool NeedChildReboot
        {
            get { return _needChildReboot; }
            set { _needChildReboot = value; }
        }

        /// <summary>
        /// Backing field for NeedChildReboot; starts false for every new window.
        /// </summary>
        private bool _needChildReboot = false;
        /// <summary>
        /// Rows bound to CameraDataGrid. Index 0 is the master row added first in the constructor;
        /// after it comes one working copy per selected tree node, in the order the caller passed
        /// them. GridCheckBox_CheckCheanged relies on there being exactly one master row when it
        /// subtracts one from the item count.
        /// </summary>
        private readonly ObservableCollection<AdvancedSettingViewModel> _cameraInfoDataModelList = new ObservableCollection<AdvancedSettingViewModel>();
        /// <summary>
        /// Maps each working copy to the tree node it was copied from. The master row is never
        /// added, so OkButton_Click walks camera rows only, and the master's values reach the
        /// originals only through what was pushed onto the copies.
        /// </summary>
        private Dictionary<AdvancedSettingViewModel, AdvancedSettingTreeNodeViewModel> _dictionary = new Dictionary<AdvancedSettingViewModel, AdvancedSettingTreeNodeViewModel>();
        /// <summary>
        /// True while AllCheckBox_CheckChanged is setting IsChecked on the rows, so
        /// GridCheckBox_CheckCheanged returns at once instead of recounting after each single row
        /// change.
        /// </summary>
        private bool _isAllCheckEdit = false;        
        /// <summary>
        /// True while GridCheckBox_CheckCheanged sets AllSelectCheckBox.IsChecked, so the
        /// AllCheckBox_CheckChanged call that this can raise returns without applying check state
        /// to every row again.
        /// </summary>
        private bool _isGridCheckEdit = false;

        /// <summary>
        /// Builds the grid rows from the nodes the caller selected, then removes option tables by
        /// model. An empty list gives a grid with only the master row. The nodes' own view models
        /// are not touched here; the user edits copies only.
        /// </summary>
        public CameraAdvancedSettingWindow(List<AdvancedSettingTreeNodeViewModel> selectedInfo)
        {
            InitializeComponent();
            // Window_Loaded needs the window's presentation source to reach its HwndTarget, and a
            // window has one by the time Loaded fires.
            Loaded += Window_Loaded;
            IsMinButtonEnabled = false;

            // The master row comes from DeviceSettingAssistant, not from any selected camera. It
            // gets the same handlers as the camera rows; each handler tells the two apart through
            // IsMaster and, for the master, pushes the new value down to the checked camera rows.
            AdvancedSettingViewModel copyMaster = DeviceSettingAssistant.GetMasterRow();
            copyMaster.OsdNameDisp_ValueChanged = OsdNameDisp_SelectionChanged;
            copyMaster.TimeDisp_ValueChanged = TimeDisp_SelectionChanged;
            copyMaster.OsdNameDispPos_ValueChanged = OsdNameDispPos_SelectionChanged;
            copyMaster.Stream1Resolution_ValueChanged = Stream1Resolution_SelectionChanged;
            copyMaster.StreamingMode1_ValueChanged = StreamingMode1_SelectionChanged;
            copyMaster.Stream1MaxBitRate_ValueChanged = Stream1MaxBitRate_SelectionChanged;
            copyMaster.Stream1ControlPeriod_ValueChanged = Stream1ControlPeriod_SelectionChanged;
            copyMaster.Stream1ClientMaxBitRate_ValueChanged = Stream1ClientMaxBitRate_SelectionChanged;
            copyMaster.Stream2Resolution_ValueChanged = Stream2Resolution_SelectionChanged;
            copyMaster.StreamingMode2_ValueChanged = StreamingMode2_SelectionChanged;
            copyMaster.Stream2MaxBitRate_ValueChanged = Stream2MaxBitRate_SelectionChanged;
            copyMaster.Stream2ControlPeriod_ValueChanged = Stream2ControlPeriod_SelectionChanged;
            copyMaster.Stream2ClientMaxBitRate_ValueChanged = Stream2ClientMaxBitRate_SelectionChanged;
            copyMaster.Stream3Resolution_ValueChanged = Stream3Resolution_SelectionChanged;
            copyMaster.StreamingMode3_ValueChanged = StreamingMode3_SelectionChanged;
            copyMaster.Stream3MaxBitRate_ValueChanged = Stream3MaxBitRate_SelectionChanged;
            copyMaster.Stream3ControlPeriod_ValueChanged = Stream3ControlPeriod_SelectionChanged;
            copyMaster.Stream3ClientMaxBitRate_ValueChanged = Stream3ClientMaxBitRate_SelectionChanged;
            copyMaster.Stream4Resolution_ValueChanged = Stream4Resolution_SelectionChanged;
            copyMaster.StreamingMode4_ValueChanged = StreamingMode4_SelectionChanged;
            copyMaster.Stream4MaxBitRate_ValueChanged = Stream4MaxBitRate_SelectionChanged;
            copyMaster.Stream4ControlPeriod_ValueChanged = Stream4ControlPeriod_SelectionChanged;
            copyMaster.Stream4ClientMaxBitRate_ValueChanged = Stream4ClientMaxBitRate_SelectionChanged;
            copyMaster.RefreshInterval_ValueChanged = RefreshInterval_SelectionChanged;
            copyMaster.InstallationMethod_ValueChanged = InstallationMethod_SelectionChanged;
            copyMaster.PanTiltFlip_ValueChanged = PanTiltFlip_SelectionChanged;
            copyMaster.SuperDynamic_WideDynamic_ValueChanged = SuperDynamic_WideDynamic_SelectionChanged;
            copyMaster.DarkCorrection_ValueChanged = DarkCorrection_SelectionChanged;
            copyMaster.LumpDisp_ValueChanged = LumpDisp_SelectionChanged;
            copyMaster.BackLightCorrection_ValueChanged = BackLightCorrection_SelectionChanged;
            copyMaster.AmountOfLightControl_ValueChanged = AmountOfLightControl_SelectionChanged;
            copyMaster.AutoSlowShutter_ValueChanged = AutoSlowShutter_SelectionChanged;
            copyMaster.SwitchingBlackAndWhite_ValueChanged = SwitchingBlackAndWhite_SelectionChanged;
            copyMaster.VmdAlarm_ValueChanged = VmdAlarm_SelectionChanged;
            copyMaster.VmdSensitivity_ValueChanged = VmdSensitivity_SelectionChanged;
            copyMaster.MicSensitivity_ValueChanged = MicSensitivity_SelectionChanged;
            // Added before any camera row, so the master is always the grid's first row.
            _cameraInfoDataModelList.Add(copyMaster);

            foreach (AdvancedSettingTreeNodeViewModel Info in selectedInfo)
            {
                // GetCopy gives a working copy, so grid edits don't reach Info.AdvancedViewModel
                // until OkButton_Click copies them back. Cancel therefore needs no undo step.
                AdvancedSettingViewModel copyChild = Info.AdvancedViewModel.GetCopy();
                // Keyed by the copy, so OkButton_Click can find the original node for each edited
                // row and compare the copy's FourStreamMode with the original's.
                _dictionary.Add(copyChild, Info);
                copyChild.OsdNameDisp_ValueChanged = OsdNameDisp_SelectionChanged;
                copyChild.TimeDisp_ValueChanged = TimeDisp_SelectionChanged;
                copyChild.OsdNameDispPos_ValueChanged = OsdNameDispPos_SelectionChanged;
                copyChild.Stream1Resolution_ValueChanged = Stream1Resolution_SelectionChanged;
                copyChild.StreamingMode1_ValueChanged = StreamingMode1_SelectionChanged;
                copyChild.Stream1MaxBitRate_ValueChanged = Stream1MaxBitRate_SelectionChanged;
                copyChild.Stream1ControlPeriod_ValueChanged = Stream1ControlPeriod_SelectionChanged;
                copyChild.Stream1ClientMaxBitRate_ValueChanged = Stream1ClientMaxBitRate_SelectionChanged;
                copyChild.Stream2Resolution_ValueChanged = Stream2Resolution_SelectionChanged;
                copyChild.StreamingMode2_ValueChanged = StreamingMode2_SelectionChanged;
                copyChild.Stream2MaxBitRate_ValueChanged = Stream2MaxBitRate_SelectionChanged;
                copyChild.Stream2ControlPeriod_ValueChanged = Stream2ControlPeriod_SelectionChanged;
                copyChild.Stream2ClientMaxBitRate_ValueChanged = Stream2ClientMaxBitRate_SelectionChanged;
                copyChild.Stream3Resolution_ValueChanged = Stream3Resolution_SelectionChanged;
                copyChild.StreamingMode3_ValueChanged = StreamingMode3_SelectionChanged;
                copyChild.Stream3MaxBitRate_ValueChanged = Stream3MaxBitRate_SelectionChanged;
                copyChild.Stream3ControlPeriod_ValueChanged = Stream3ControlPeriod_SelectionChanged;
                copyChild.Stream3ClientMaxBitRate_ValueChanged = Stream3ClientMaxBitRate_SelectionChanged;
                copyChild.Stream4Resolution_ValueChanged = Stream4Resolution_SelectionChanged;
                copyChild.StreamingMode4_ValueChanged = StreamingMode4_SelectionChanged;
                copyChild.Stream4MaxBitRate_ValueChanged = Stream4MaxBitRate_SelectionChanged;
                copyChild.Stream4ControlPeriod_ValueChanged = Stream4ControlPeriod_SelectionChanged;
                copyChild.Stream4ClientMaxBitRate_ValueChanged = Stream4ClientMaxBitRate_SelectionChanged;
                copyChild.RefreshInterval_ValueChanged = RefreshInterval_SelectionChanged;
                copyChild.InstallationMethod_ValueChanged = InstallationMethod_SelectionChanged;
                copyChild.PanTiltFlip_ValueChanged = PanTiltFlip_SelectionChanged;
                copyChild.SuperDynamic_WideDynamic_ValueChanged = SuperDynamic_WideDynamic_SelectionChanged;
                copyChild.DarkCorrection_ValueChanged = DarkCorrection_SelectionChanged;
                copyChild.LumpDisp_ValueChanged = LumpDisp_SelectionChanged;
                copyChild.BackLightCorrection_ValueChanged = BackLightCorrection_SelectionChanged;
                copyChild.AmountOfLightControl_ValueChanged = AmountOfLightControl_SelectionChanged;
                copyChild.AutoSlowShutter_ValueChanged = AutoSlowShutter_SelectionChanged;
                copyChild.SwitchingBlackAndWhite_ValueChanged = SwitchingBlackAndWhite_SelectionChanged;
                copyChild.VmdAlarm_ValueChanged = VmdAlarm_SelectionChanged;
                copyChild.VmdSensitivity_ValueChanged = VmdSensitivity_SelectionChanged;
                copyChild.MicSensitivity_ValueChanged = MicSensitivity_SelectionChanged;
                // Only camera rows get an ImagePattern callback. Changes to the master's image
                // pattern reach no handler here, and ImagePattern_SelectionChanged would ignore a
                // master row anyway.
                copyChild.ImagePattern_ValueChanged = ImagePattern_SelectionChanged;
                _cameraInfoDataModelList.Add(copyChild);
            }

            // Every SelectionChanged handler casts ItemsSource back to ObservableCollection to
            // enumerate all rows. Binding this exact collection is what makes that cast succeed.
            CameraDataGrid.ItemsSource = _cameraInfoDataModelList;
            // Number of left-hand grid columns to keep fixed during horizontal scrolling, read
            // from the constant store by key.
            int freezeCnt = ConstantManager.Instance.GetAsInt("AdvancedSetupStep2FixedColumn");

            // For example, 3 freezes the first three columns. A value of -1 or 12 fails the range
            // test and leaves FrozenColumnCount at the grid's own setting.
            if (freezeCnt >= 0 && freezeCnt <= 10) // Maximum Number of Freeze Line = 10
            {
                CameraDataGrid.FrozenColumnCount = freezeCnt;
            }

            // Covers every row, the master included. A row with a null SearchModelName skips both
            // model checks and keeps all its option tables.
            foreach (AdvancedSettingViewModel viewMode in CameraDataGrid.ItemsSource)
            {
                if (viewMode.SearchModelName != null)
                {
                    // Rows of a model that VSeriesLiveImageSourceModeManager reports, or of an
                    // unsupported camera, lose most option tables. Every propagation handler skips
                    // a row whose table is null, so those settings never follow the master. Kept
                    // tables: OSD name, time display, stream 1 and 2 resolution, streaming mode
                    // and client max bit rate, and pan/tilt flip.
                    if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(viewMode.SearchModelName) || !viewMode.IsSupportedCamera)
                    {
                        // AllCheckBox_CheckChanged ticks a camera row only while both
                        // VSeriesDisabled and MultiSensorDisabled are true. Clearing this flag
                        // keeps the row out of "select all".
                        viewMode.VSeriesDisabled = false;
                        viewMode.OsdNameDispPosItem = null;
                        // V1170は4ストリーム対応
                        if (!viewMode.SearchModelName.Contains("V1170"))
                        {
                            // The test is an ordinal, case-sensitive Contains on the model name.
                            // Any name without the substring "V1170" loses its four-stream-mode
                            // table.
                            viewMode.FourStreamModeItem = null;
                        }

                        // Removes the max bit rate and control period tables of streams 1 and 2,
                        // plus every stream 3 and 4 table.
                        viewMode.Stream1MaxBitRateItem = null;
                        viewMode.Stream1ControlPeriodItem = null;
                        viewMode.Stream2MaxBitRateItem = null;
                        viewMode.Stream2ControlPeriodItem = null;
                        viewMode.Stream3ResolutionItem = null;
                        viewMode.StreamingMode3Item = null;
                        viewMode.Stream3MaxBitRateItem = null;
                        viewMode.Stream3ControlPeriodItem = null;
                        viewMode.Stream3ClientMaxBitRateItem = null;
                        viewMode.Stream4ResolutionItem = null;
                        viewMode.StreamingMode4Item = null;
                        viewMode.Stream4MaxBitRateItem = null;
                        viewMode.Stream4ControlPeriodItem = null;
                        viewMode.Stream4ClientMaxBitRateItem = null;
                        // The picture, motion-detection and microphone tables below go too, so
                        // none of these settings change on such rows when the master changes.
                        viewMode.RefreshIntervalItem = null;
                        viewMode.InstallationMethodItem = null;
                        viewMode.SuperDynamic_WideDynamicItem = null;
                        viewMode.DarkCorrectionItem = null;
                        viewMode.LumpDispItem = null;
                        viewMode.BackLightCorrectionItem = null;
                        viewMode.AmountOfLightControlItem = null;
                        viewMode.AutoSlowShutterItem = null;
                        viewMode.SwitchingBlackAndWhiteItem = null;
                        viewMode.VmdAlarmItem = null;
                        viewMode.VmdSensitivityItem = null;
                        viewMode.MicSensitivityItem = null;
                    }
                    else if (MultiSensorCameraCommon.IsMultiSensorCamera(viewMode.SearchModelName))
                    {
                        // Multi-sensor models lose only the max bit rate and control period tables
                        // of all four streams. Their resolutions, streaming modes and picture
                        // settings still follow the master. AllCheckBox_CheckChanged no longer
                        // ticks these rows.
                        viewMode.MultiSensorDisabled = false;
                        viewMode.Stream1MaxBitRateItem = null;
                        viewMode.Stream1ControlPeriodItem = null;
                        viewMode.Stream2MaxBitRateItem = null;
                        viewMode.Stream2ControlPeriodItem = null;
                        viewMode.Stream3MaxBitRateItem = null;
                        viewMode.Stream3ControlPeriodItem = null;
                        viewMode.Stream4MaxBitRateItem = null;
                        viewMode.Stream4ControlPeriodItem = null;
                    }

                }
            }
        }

        /// <summary>
        /// Switches this window to software-only rendering once it is loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // sender is this window, since the constructor subscribed the handler to its own
            // Loaded event. The as-cast gives null for any other sender, which skips the work.
            Window window = sender as Window;

            if (window != null)
            {
                // A top-level WPF window's presentation source is an HwndSource, whose
                // CompositionTarget is the HwndTarget that holds the render mode.
                HwndTarget hwndTarget = (PresentationSource.FromVisual(window) as HwndSource).CompositionTarget;
                // RenderMode is written only when it differs from SoftwareOnly.
                if (hwndTarget.RenderMode != RenderMode.SoftwareOnly)
                {
                    hwndTarget.RenderMode = RenderMode.SoftwareOnly;
                }
            }
        }

        /// <summary>
        /// Confirms any four-stream-mode changes, then writes each edited copy back to its node and
        /// closes the dialog with a true result.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e) {
            // Set as soon as OK is pressed, before any confirmation prompt is shown.
            _needChildReboot = true;

            // Compares each copy's FourStreamMode with its original's. Each camera whose mode
            // differs gets its own warning with Cancel as the default button, so changing three
            // cameras can show three prompts in turn.
            foreach (KeyValuePair<AdvancedSettingViewModel, AdvancedSettingTreeNodeViewModel> pairs in _dictionary) {
                if (pairs.Value.AdvancedViewModel.FourStreamMode != pairs.Key.FourStreamMode) {
                    if (MessageBox.Show(SettingMessageResource.CAMERA_ADVANCED_SETTING_WINDOW_CHANGE_FOURSTREAMMODE,
                            "", MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Cancel) {
                        // Returning here leaves DialogResult unset, so the dialog stays open.
                        // Nothing has been copied back yet, because the copy loop starts only
                        // after every prompt has been accepted.
                        e.Handled = false;
                        return;
                    }
                }
            }

            //Copy the set value to the original Dec
            foreach (KeyValuePair<AdvancedSettingViewModel, AdvancedSettingTreeNodeViewModel> pair in _dictionary) {
                // sasvm starts as the original node's view model. It is passed by ref, so
                // AdvancedCopy may change which object it refers to, and the later steps use
                // whatever sasvm holds after the call.
                AdvancedSettingViewModel sasvm = pair.Value.AdvancedViewModel;
                DeviceSettingAssistant.AdvancedCopy(ref sasvm, pair.Key);

                // For WV_V equipment the search model name is rebuilt from the node's current
                // name, its CamModel and the newly copied FourStreamMode read as an
                // ImagePatternType. Doing it after AdvancedCopy means the new mode is used.
                if (pair.Value.EquipmentType == EquipmentSettingType.WV_V) {
                    //Set Image Pattern
                    sasvm.SearchModelName = DeviceSettingAssistant.GetSearchModelName(pair.Value.AdvancedViewModel.SearchModelName, pair.Value.CamModel, (AdvancedSettingViewModel.ImagePatternType)sasvm.FourStreamMode);
                }

                // Called once per camera inside the loop, after the copy and any rebuilt search
                // model name, so it receives that camera's final values.
                DeviceSettingAssistant.SetRecorderSettingData(sasvm);
            }

            // Setting DialogResult on a window shown with ShowDialog closes it and returns true to
            // the caller.
            DialogResult = true;
        }

        /// <summary>
        /// Sets a false result, which closes a dialog shown with ShowDialog. The copies go with the
        /// window; the nodes' view models were never changed, so nothing needs reverting.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }

        /// <summary>
        /// Applies the header check box to the rows.
        /// </summary>
        private void AllCheckBox_CheckChanged(object sender, RoutedEventArgs e) {
            // Returns when the event came from GridCheckBox_CheckCheanged setting
            // AllSelectCheckBox. Without this, a computed indeterminate header would clear every
            // row through the else branch.
            if (_isGridCheckEdit) {
                return;
            }

            _isAllCheckEdit = true;

            // IsChecked is a nullable bool, so the indeterminate (null) state goes to the else
            // branch and clears the rows just as unchecking does.
            if ((sender as CheckBox).IsChecked == true) {
                foreach (AdvancedSettingViewModel configDataModel in CameraDataGrid.ItemsSource) {
                    // The master stays unchecked, since propagation handlers only ever write to
                    // non-master rows.
                    if (configDataModel.IsMaster) {
                        configDataModel.IsChecked = false;
                    } else {
                        // A camera row is ticked only when both flags are true. A row where the
                        // constructor cleared either flag keeps whatever check state it had.
                        if (configDataModel.VSeriesDisabled && configDataModel.MultiSensorDisabled) {
                            configDataModel.IsChecked = true;
                        }
                    }
                }
            } else {
                // Unchecking clears every row, master included, with no flag test.
                foreach (AdvancedSettingViewModel configDataModel in CameraDataGrid.ItemsSource) {
                    configDataModel.IsChecked = false;
                }
            }

            _isAllCheckEdit = false;
        }

        /// <summary>
        /// Recomputes the header check box's three states from the camera rows.
        /// </summary>
        private void GridCheckBox_CheckCheanged(object sender, RoutedEventArgs e) {
            if (_isAllCheckEdit) {
                return;
            }

            // Setting AllSelectCheckBox.IsChecked below can raise AllCheckBox_CheckChanged; this
            // flag makes that call return at once.
            _isGridCheckEdit = true;

            //Number of lines with checks
            int checkedCnt = 0;
            foreach (AdvancedSettingViewModel configDataModel in CameraDataGrid.ItemsSource) {
                // Only camera rows count; the master's IsChecked is ignored.
                if (!configDataModel.IsMaster && configDataModel.IsChecked) {
                    checkedCnt++;
                }
            }

            // Items.Count minus one is the number of camera rows, because the grid holds exactly
            // one master row. With a master and 4 cameras (Items.Count 5): 4 checked gives true, 0
            // gives false, 2 gives null, shown as indeterminate.
            if (checkedCnt > 0 && CameraDataGrid.Items.Count - 1 == checkedCnt) {
                //All lines have checks
                AllSelectCheckBox.IsChecked = true;
            } else if (checkedCnt == 0) {
                //All lines do not have a check
                AllSelectCheckBox.IsChecked = false;
            } else {
                //Part of the line has a check
                AllSelectCheckBox.IsChecked = null;
            }

            _isGridCheckEdit = false;
        }

        /// <summary>
        /// Called through a row's OsdNameDisp callback. When the sender is the master, the new
        /// value is copied to every camera row that is checked, supported and has an OsdNameDisp
        /// table, but only if that table offers the value. ImagePattern_SelectionChanged aside,
        /// every handler below repeats this pattern for its own setting, and only the
        /// Stream1Resolution and StreamingMode1 handlers also act when a camera row changes.
        /// </summary>
        private void OsdNameDisp_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            // The as-cast gives null if ItemsSource holds any other collection type, and the
            // handler then does nothing for the master.
            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    // Skips the master itself, rows the user has not ticked, unsupported cameras,
                    // and rows without this table, including those removed in the constructor.
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.OsdNameDispItem != null)
                    {
                        // The value may sit in any column of a table row. Matching uses object
                        // equality on boxed values, so a boxed int 2 does not match a boxed long
                        // 2. If no row matches, the camera keeps its own value; if several match,
                        // the same value is assigned again.
                        foreach (DataRow row in configDataModel.OsdNameDispItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.OsdNameDisp)) {
                                configDataModel.OsdNameDisp = masterViewModel.OsdNameDisp;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's TimeDisp to checked, supported camera rows whose TimeDisp table
        /// holds it. Both constructor branches keep this table, so any supported model can receive
        /// the value.
        /// </summary>
        private void TimeDisp_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.TimeDispItem != null)
                    {
                        // A camera whose table lacks the master's value keeps its current time
                        // display setting.
                        foreach (DataRow row in configDataModel.TimeDispItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.TimeDisp)) {
                                configDataModel.TimeDisp = masterViewModel.TimeDisp;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's OsdNameDispPos. Rows hit by the constructor's first model check have
        /// a null table here and never receive it.
        /// </summary>
        private void OsdNameDispPos_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.OsdNameDispPosItem != null)
                    {
                        foreach (DataRow row in configDataModel.OsdNameDispPosItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.OsdNameDispPos)) {
                                configDataModel.OsdNameDispPos = masterViewModel.OsdNameDispPos;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// From the master, pushes stream 1's resolution like the other handlers. From a camera
        /// row, rebuilds the stream 2 to 4 resolution lists and the image rotation list, because
        /// all of them depend on stream 1's resolution.
        /// </summary>
        private void Stream1Resolution_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;
            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    // Same four filters as the other handlers; the resolution table itself is kept
                    // by both constructor branches.
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream1ResolutionItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream1ResolutionItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream1Resolution)) {
                                configDataModel.Stream1Resolution = masterViewModel.Stream1Resolution;
                            }
                        }
                    }
                }
            } else {
                //Non Master

                //Model ID of the recorder
                int modelId = 0;
                // modelId stays 0 when the row has no parent device or no recorder info. That 0 is
                // passed on to the resolution lookup unchanged.
                if (masterViewModel.ParentDeviceInfo != null && masterViewModel.ParentDeviceInfo.RecorderInfo != null)
                {
                    modelId = DeviceSettingAssistant.GetRecorderModelIDForSetBin(masterViewModel.ParentDeviceInfo.RecorderInfo.DispCatalogName);
                }

                //Image Pattern
                int imagePattern = 0;
                // Returns the resolution list for the row's model, compression type and new stream
                // 1 resolution, and fills imagePattern through ref. CompressionTechnology is cast
                // to CompressType for the call.
                CameraSettingManager.ResolutionInfo resolution = DeviceSettingAssistant.GetMpegH264ResolutionListImagePattern(masterViewModel.SearchModelName, (CompressType)masterViewModel.CompressionTechnology, 0, 0, masterViewModel, modelId, masterViewModel.Stream1Resolution, ref imagePattern);

                // Each stream list is rebuilt only if the row has one, so tables removed in the
                // constructor stay removed.
                if (masterViewModel.Stream2ResolutionItem != null)
                {
                    int resolutionValue = masterViewModel.Stream2Resolution;
                    // The boolean is true only while stream 1's resolution and the four-stream
                    // mode both still equal their defaults. resolutionValue goes in as the current
                    // choice and may come back changed to fit the new table. The table is assigned
                    // before the value is written back.
                    masterViewModel.Stream2ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resolution.resolutionlist, masterViewModel.Stream1Resolution == masterViewModel.Stream1ResolutionDefault && masterViewModel.FourStreamMode == masterViewModel.FourStreamModeDefault, masterViewModel.Stream2ResolutionDefault, imagePattern, ref resolutionValue);
                    masterViewModel.Stream2Resolution = resolutionValue;
                }

                if (masterViewModel.Stream3ResolutionItem != null)
                {
                    int resolutionValue = masterViewModel.Stream3Resolution;
                    // Same rebuild for stream 3, using its own default and the same image pattern.
                    masterViewModel.Stream3ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resolution.resolutionlist, masterViewModel.Stream1Resolution == masterViewModel.Stream1ResolutionDefault && masterViewModel.FourStreamMode == masterViewModel.FourStreamModeDefault, masterViewModel.Stream3ResolutionDefault, imagePattern, ref resolutionValue);
                    masterViewModel.Stream3Resolution = resolutionValue;
                }

                if (masterViewModel.Stream4ResolutionItem != null)
                {
                    int resolutionValue = masterViewModel.Stream4Resolution;
                    // Same rebuild for stream 4, using its own default.
                    masterViewModel.Stream4ResolutionItem = DeviceSettingAssistant.GetResolutionTableImagePattern(resolution.resolutionlist, masterViewModel.Stream1Resolution == masterViewModel.Stream1ResolutionDefault && masterViewModel.FourStreamMode == masterViewModel.FourStreamModeDefault, masterViewModel.Stream4ResolutionDefault, imagePattern, ref resolutionValue);
                    masterViewModel.Stream4Resolution = resolutionValue;
                }

                // Rotation choices depend on stream 1's resolution, so they are rebuilt too.
                if (masterViewModel.ImageRotationItem != null)
                {
                    // The current rotation is saved before it is overwritten with -1 below, so it
                    // can be passed in by ref and then restored.
                    int imageRotationValue = masterViewModel.ImageRotation;

                    //Do not execute the Set binding processing of the ImageRotation
                    masterViewModel.ImageRotation = -1;
                    // Receives the saved rotation by ref and may replace it with one the new list
                    // offers. That value is written back after the new list is in place.
                    masterViewModel.ImageRotationItem = DeviceSettingAssistant.CreateImageRotationItems(masterViewModel.Stream1Resolution, ref imageRotationValue);
                    masterViewModel.ImageRotation = imageRotationValue;
                }
            }
        }

        /// <summary>
        /// From the master, pushes stream 1's streaming mode. From a camera row, resets that row's
        /// SmartCoding to 0 each time its stream 1 streaming mode changes.
        /// </summary>
        private void StreamingMode1_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.StreamingMode1Item != null)
                    {
                        // Matches on any column of the mode table, so a camera whose modes differ
                        // from the master's keeps its own mode.
                        foreach (DataRow row in configDataModel.StreamingMode1Item.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.StreamingMode1)) {
                                configDataModel.StreamingMode1 = masterViewModel.StreamingMode1;
                            }
                        }
                    }
                }
            } else {
                //Non Master
                masterViewModel.SmartCoding = 0;
            }
        }

        /// <summary>
        /// Pushes stream 1's max bit rate. Both constructor model checks remove this table, so only
        /// rows of other models can receive it.
        /// </summary>
        private void Stream1MaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream1MaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream1MaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream1MaxBitRate)) {
                                configDataModel.Stream1MaxBitRate = masterViewModel.Stream1MaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 1's control period; removed by both constructor checks, like the max bit
        /// rate.
        /// </summary>
        private void Stream1ControlPeriod_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream1ControlPeriodItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream1ControlPeriodItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream1ControlPeriod)) {
                                configDataModel.Stream1ControlPeriod = masterViewModel.Stream1ControlPeriod;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 1's client max bit rate. Both constructor branches keep this table.
        /// </summary>
        private void Stream1ClientMaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream1ClientMaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream1ClientMaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream1ClientMaxBitRate)) {
                                configDataModel.Stream1ClientMaxBitRate = masterViewModel.Stream1ClientMaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the master only. Unlike Stream1Resolution, a camera row changing stream 2's
        /// resolution rebuilds no other list.
        /// </summary>
        private void Stream2Resolution_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream2ResolutionItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream2ResolutionItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream2Resolution)) {
                                configDataModel.Stream2Resolution = masterViewModel.Stream2Resolution;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 2's streaming mode. Unlike StreamingMode1, a camera row's own change does
        /// not reset SmartCoding.
        /// </summary>
        private void StreamingMode2_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.StreamingMode2Item != null)
                    {
                        foreach (DataRow row in configDataModel.StreamingMode2Item.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.StreamingMode2)) {
                                configDataModel.StreamingMode2 = masterViewModel.StreamingMode2;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 2's max bit rate; both constructor model checks remove this table.
        /// </summary>
        private void Stream2MaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream2MaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream2MaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream2MaxBitRate)) {
                                configDataModel.Stream2MaxBitRate = masterViewModel.Stream2MaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 2's control period; both constructor model checks remove this table.
        /// </summary>
        private void Stream2ControlPeriod_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream2ControlPeriodItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream2ControlPeriodItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream2ControlPeriod)) {
                                configDataModel.Stream2ControlPeriod = masterViewModel.Stream2ControlPeriod;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 2's client max bit rate; kept by both constructor branches.
        /// </summary>
        private void Stream2ClientMaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream2ClientMaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream2ClientMaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream2ClientMaxBitRate)) {
                                configDataModel.Stream2ClientMaxBitRate = masterViewModel.Stream2ClientMaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 3's resolution. The constructor's first branch removes it; a camera row's
        /// own change rebuilds nothing.
        /// </summary>
        private void Stream3Resolution_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream3ResolutionItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream3ResolutionItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream3Resolution)) {
                                configDataModel.Stream3Resolution = masterViewModel.Stream3Resolution;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 3's streaming mode; removed in the constructor's first branch only.
        /// </summary>
        private void StreamingMode3_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.StreamingMode3Item != null)
                    {
                        foreach (DataRow row in configDataModel.StreamingMode3Item.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.StreamingMode3)) {
                                configDataModel.StreamingMode3 = masterViewModel.StreamingMode3;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 3's max bit rate; both constructor model checks remove this table.
        /// </summary>
        private void Stream3MaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream3MaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream3MaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream3MaxBitRate)) {
                                configDataModel.Stream3MaxBitRate = masterViewModel.Stream3MaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 3's control period; both constructor model checks remove this table.
        /// </summary>
        private void Stream3ControlPeriod_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Masters
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream3ControlPeriodItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream3ControlPeriodItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream3ControlPeriod)) {
                                configDataModel.Stream3ControlPeriod = masterViewModel.Stream3ControlPeriod;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 3's client max bit rate; removed in the first constructor branch only.
        /// </summary>
        private void Stream3ClientMaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream3ClientMaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream3ClientMaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream3ClientMaxBitRate)) {
                                configDataModel.Stream3ClientMaxBitRate = masterViewModel.Stream3ClientMaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 4's resolution. This table can also be rebuilt when a camera row's stream
        /// 1 resolution changes; matching runs against the table as it stands when the master
        /// changes.
        /// </summary>
        private void Stream4Resolution_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream4ResolutionItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream4ResolutionItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream4Resolution)) {
                                configDataModel.Stream4Resolution = masterViewModel.Stream4Resolution;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 4's streaming mode; removed in the first constructor branch only.
        /// </summary>
        private void StreamingMode4_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.StreamingMode4Item != null)
                    {
                        foreach (DataRow row in configDataModel.StreamingMode4Item.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.StreamingMode4)) {
                                configDataModel.StreamingMode4 = masterViewModel.StreamingMode4;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Pushes stream 4's max bit rate; both constructor model checks remove this table.
        /// </summary>
        private void Stream4MaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream4MaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream4MaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream4MaxBitRate)) {
                                configDataModel.Stream4MaxBitRate = masterViewModel.Stream4MaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 4's control period; both constructor model checks remove this table.
        /// </summary>
        private void Stream4ControlPeriod_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream4ControlPeriodItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream4ControlPeriodItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream4ControlPeriod)) {
                                configDataModel.Stream4ControlPeriod = masterViewModel.Stream4ControlPeriod;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes stream 4's client max bit rate; removed in the first constructor branch only.
        /// </summary>
        private void Stream4ClientMaxBitRate_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.Stream4ClientMaxBitRateItem != null)
                    {
                        foreach (DataRow row in configDataModel.Stream4ClientMaxBitRateItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.Stream4ClientMaxBitRate)) {
                                configDataModel.Stream4ClientMaxBitRate = masterViewModel.Stream4ClientMaxBitRate;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's refresh interval to checked, supported camera rows whose table holds
        /// it.
        /// </summary>
        private void RefreshInterval_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.RefreshIntervalItem != null)
                    {
                        foreach (DataRow row in configDataModel.RefreshIntervalItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.RefreshInterval)) {
                                configDataModel.RefreshInterval = masterViewModel.RefreshInterval;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's installation method. Rows of the first constructor branch have no
        /// table and keep their own value.
        /// </summary>
        private void InstallationMethod_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.InstallationMethodItem != null)
                    {
                        foreach (DataRow row in configDataModel.InstallationMethodItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.InstallationMethod)) {
                                configDataModel.InstallationMethod = masterViewModel.InstallationMethod;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's pan/tilt flip setting. Neither constructor branch removes this
        /// table, so it is one of the few picture settings that still reach supported rows matched
        /// by the first model check.
        /// </summary>
        private void PanTiltFlip_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.PanTiltFlipItem != null)
                    {
                        foreach (DataRow row in configDataModel.PanTiltFlipItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.PanTiltFlip)) {
                                configDataModel.PanTiltFlip = masterViewModel.PanTiltFlip;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's SuperDynamic_WideDynamic value; removed for the first constructor
        /// branch.
        /// </summary>
        private void SuperDynamic_WideDynamic_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.SuperDynamic_WideDynamicItem != null)
                    {
                        foreach (DataRow row in configDataModel.SuperDynamic_WideDynamicItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.SuperDynamic_WideDynamic)) {
                                configDataModel.SuperDynamic_WideDynamic = masterViewModel.SuperDynamic_WideDynamic;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's dark correction value; removed for the first constructor branch.
        /// </summary>
        private void DarkCorrection_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.DarkCorrectionItem != null)
                    {
                        foreach (DataRow row in configDataModel.DarkCorrectionItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.DarkCorrection)) {
                                configDataModel.DarkCorrection = masterViewModel.DarkCorrection;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's LumpDisp value to matching camera rows; removed for the first
        /// constructor branch.
        /// </summary>
        private void LumpDisp_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.LumpDispItem != null)
                    {
                        foreach (DataRow row in configDataModel.LumpDispItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.LumpDisp)) {
                                configDataModel.LumpDisp = masterViewModel.LumpDisp;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's back light correction value; removed for the first constructor
        /// branch.
        /// </summary>
        private void BackLightCorrection_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.BackLightCorrectionItem != null)
                    {
                        foreach (DataRow row in configDataModel.BackLightCorrectionItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.BackLightCorrection)) {
                                configDataModel.BackLightCorrection = masterViewModel.BackLightCorrection;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's amount-of-light-control value; removed for the first constructor
        /// branch.
        /// </summary>
        private void AmountOfLightControl_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.AmountOfLightControlItem != null)
                    {
                        foreach (DataRow row in configDataModel.AmountOfLightControlItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.AmountOfLightControl)) {
                                configDataModel.AmountOfLightControl = masterViewModel.AmountOfLightControl;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's auto slow shutter value; removed for the first constructor branch.
        /// </summary>
        private void AutoSlowShutter_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.AutoSlowShutterItem != null)
                    {
                        foreach (DataRow row in configDataModel.AutoSlowShutterItem.Rows) {
                            // A camera whose table lacks this shutter value keeps its own setting.
                            if (row.ItemArray.Contains(
                                masterViewModel.AutoSlowShutter)) {
                                configDataModel.AutoSlowShutter = masterViewModel.AutoSlowShutter;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's black-and-white switching value; removed for the first constructor
        /// branch.
        /// </summary>
        private void SwitchingBlackAndWhite_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.SwitchingBlackAndWhiteItem != null)
                    {
                        foreach (DataRow row in configDataModel.SwitchingBlackAndWhiteItem.Rows) {
                            if (row.ItemArray.Contains(
                                masterViewModel.SwitchingBlackAndWhite)) {
                                configDataModel.SwitchingBlackAndWhite = masterViewModel.SwitchingBlackAndWhite;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's VMD alarm value to matching camera rows; removed for the first
        /// constructor branch.
        /// </summary>
        private void VmdAlarm_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.VmdAlarmItem != null)
                    {
                        foreach (DataRow row in configDataModel.VmdAlarmItem.Rows) {
                            if (row.ItemArray.Contains(
                                masterViewModel.VmdAlarm)) {
                                configDataModel.VmdAlarm = masterViewModel.VmdAlarm;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's VMD sensitivity value; removed for the first constructor branch.
        /// </summary>
        private void VmdSensitivity_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.VmdSensitivityItem != null)
                    {
                        foreach (DataRow row in configDataModel.VmdSensitivityItem.Rows) {
                            if (row.ItemArray.Contains(
                                masterViewModel.VmdSensitivity)) {
                                configDataModel.VmdSensitivity = masterViewModel.VmdSensitivity;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the master's mic sensitivity value; removed for the first constructor branch,
        /// kept for multi-sensor models.
        /// </summary>
        private void MicSensitivity_SelectionChanged(AdvancedSettingViewModel sender) {
            AdvancedSettingViewModel masterViewModel = sender;

            var cameraDataGrid = CameraDataGrid.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            if (masterViewModel.IsMaster && cameraDataGrid != null) {
                //Master
                foreach (AdvancedSettingViewModel configDataModel in cameraDataGrid) {
                    if (!configDataModel.IsMaster &&
                        configDataModel.IsChecked &&
                        configDataModel.IsSupportedCamera &&
                        configDataModel.MicSensitivityItem != null)
                    {
                        foreach (DataRow row in configDataModel.MicSensitivityItem.Rows) {
                            if (row.ItemArray.Contains(masterViewModel.MicSensitivity)) {
                                configDataModel.MicSensitivity = masterViewModel.MicSensitivity;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wired only on camera rows. Rebuilds the row's SearchModelName from its current name, its
        /// DeviceInfo and its FourStreamMode read as an ImagePatternType, then passes the copy to
        /// SetRecorderSettingData at once, before OK is pressed. OkButton_Click does a similar
        /// rebuild for WV_V nodes, using CamModel instead of DeviceInfo.
        /// </summary>
        private void ImagePattern_SelectionChanged(AdvancedSettingViewModel sender)
        {
            AdvancedSettingViewModel viewModel = sender;

            // Master rows are ignored, so a master image pattern change has no effect through this
            // handler.
            if (!viewModel.IsMaster)
            {
                // The current SearchModelName is an input, so the new name is built from the last
                // one rather than from the original node's.
                viewModel.SearchModelName = DeviceSettingAssistant.GetSearchModelName(viewModel.SearchModelName, viewModel.DeviceInfo, (AdvancedSettingViewModel.ImagePatternType)viewModel.FourStreamMode);
                DeviceSettingAssistant.SetRecorderSettingData(viewModel);
            }
        }
    }
}
