/*
 * Shows and edits the advanced camera settings of one view model in a dialog, and on OK writes the
 * result back into the caller's objects. The constructor binds the first target to
 * DeviceSettingArea and sizes the window by hiding rows. The choices it makes depend on the model,
 * the lineup, the license options and whether exactly four stream entries were passed in. A
 * callback on the view model and the checkbox and combo handlers rebuild the compression, JPEG and
 * stream-type choice lists as the user edits. OkButton_Click validates the stream names and copies
 * the edited model into every target. It also stores names and stream types in the shared
 * CameraInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.FW.Common;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// 「設定編集」の商品固有設定項目の編集ウィンドウ初期表示を司るクラス
    /// </summary>
    public partial class SetupSettingCameraAdvancedWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// IPアドレスの最小値
        /// </summary>
        private const int MIN_INPUT_IPADDRESS = 0;
        /// <summary>
        /// IPアドレスの最大値
        /// </summary>
        private const int MAX_INPUT_IPADDRESS = 255;
        #region private variable

        private readonly string EQUIPMENT_TYPE_RECORDER = SettingResource.EQUIPMENT_DIV_RECORDER;
        private readonly string EQUIPMENT_TYPE_CAMERA = SettingResource.EQUIPMENT_DIV_CAMERA;
        private readonly string EQUIPMENT_TYPE_MIC = SettingResource.EQUIPMENT_DIV_MIC;
        private readonly string EQUIPMENT_TYPE_ENCODER = SettingResource.EQUIPMENT_DIV_ENCODER;
        private readonly string EQUIPMENT_TYPE_DECODER = SettingResource.EQUIPMENT_DIV_DECODER;

        /// <summary>
        /// The caller's own collection instance. OkButton_Click replaces each element in place, so
        /// the caller sees the results through this same reference.
        /// </summary>
        private ObservableCollection<AdvancedSettingViewModel> _targets;
        /// <summary>
        /// Looked up by the keys 1 to 4, one entry per stream. The CameraInfo objects are changed
        /// in place. StreamType changes made by the combo handlers stay in the caller's objects
        /// even when the dialog is cancelled.
        /// </summary>
        private Dictionary<int, CameraInfo> _fourStreamChNames;
        /// <summary>
        /// Taken from txtStream1 before any validation recolors it, so CheckInputItem can reset a
        /// box from red back to its normal brush.
        /// </summary>
        private Brush _itemDefaultBackgroundColor;

        /// <summary>
        /// IPアドレスのtextBoxリスト
        /// </summary>
        private List<System.Windows.Controls.TextBox> _ipAddrTextBox = new List<System.Windows.Controls.TextBox>();

        #endregion

        #region constructor

        /// <summary>
        /// When targets is empty nothing is bound and the layout stays as the XAML defines it; only
        /// the background brush is captured. The window's Height is reduced by a fixed amount for
        /// each row it hides.
        /// </summary>
        public SetupSettingCameraAdvancedWindow(ObservableCollection<AdvancedSettingViewModel> targets, Dictionary<int,CameraInfo> fourStreamChNames)
        {
            this.InitializeComponent();

            // Read right after InitializeComponent, while the box still has its XAML brush.
            _itemDefaultBackgroundColor = txtStream1.Background;

            if (targets.Count > 0)
            {
                //初期表示用のデータモデルを取得
                this._targets = targets;
                this._fourStreamChNames = fourStreamChNames;

                // Only the first target is bound and edited. On OK every target in the collection
                // receives a copy of it.
                AdvancedSettingViewModel deviceModel = targets[0];
                this.DeviceSettingArea.DataContext = deviceModel;

                // Lets the view model call back into this window when its compression value
                // changes, so the dependent lists and combo states are rebuilt here.
                deviceModel.Compression_ValueChanged = CompressionComboBox_SelectionChanged;

                //自動追尾設定コントロールのデータバインドを実施
                chkAutoTracking.IsChecked = (deviceModel.AutoTracking == 1);
                chkMikami.IsChecked = (deviceModel.Mikami == 1);

                // The row is hidden when the model offers no auto-tracking choices or the lineup
                // equals 290. OkButton_Click uses the same test, so the state of a hidden checkbox
                // is never written back.
                if ((deviceModel.AutoTrackingItem == null) || ((int)ConstantManager.Lineup == 290))
                {
                    this.Height -= 30;
                    chkAutoTracking.IsChecked = (deviceModel.AutoTracking == 0);
                    chkAutoTracking.Visibility = Visibility.Collapsed;
                }

                // Only a count of exactly 4 shows the stream rows. Any other count, including 0,
                // takes the else branch, which hides all stream controls.
                if (fourStreamChNames.Count == 4)
                {
                    //4ストリームモード設定
                    //A1MK2系のカメラの場合は、ウィンドウ表示状態を4ストリームモード設定 or チャンネル名設定どちらかが表示されないようにする
                    if (MultiSensorCameraCommon.IsMultiSensorCamera(deviceModel.SearchModelName))
                    {
                        // For multi-sensor cameras the mode is forced on and the toggle is hidden.
                        // The per-stream type combos stay visible and are filled later in
                        // Window_Loaded, once cboStream has its items.
                        chkFourStreamMode.IsChecked = true;
                        chkFourStreamMode.Visibility = Visibility.Collapsed;
                        cboStream.Visibility = Visibility.Collapsed;
                        chkMikami.Visibility = Visibility.Collapsed;

                        textBlockStream1.Text = SettingResource.SETUP_SETTING_0012;
                        textBlockStream2.Text = SettingResource.SETUP_SETTING_0013;
                        textBlockStream3.Text = SettingResource.SETUP_SETTING_0014;
                        textBlockStream4.Text = SettingResource.SETUP_SETTING_0015;
                        // Needs the keys 1 to 4 in the dictionary; a missing key throws
                        // KeyNotFoundException.
                        txtStream1.Text = fourStreamChNames[1].StreamChNames;
                        txtStream2.Text = fourStreamChNames[2].StreamChNames;
                        txtStream3.Text = fourStreamChNames[3].StreamChNames;
                        txtStream4.Text = fourStreamChNames[4].StreamChNames;

                        // Example: a multi-sensor camera with both optional checkbox rows hidden
                        // loses 30 + 20 + 30 = 80 from its height.
                        this.Height -= 20;
                    }
                    else
                    {
                        //4ストリームモード設定
                        if (deviceModel.FourStreamMode == 9)
                        {
                            chkFourStreamMode.IsChecked = true;
                        }
                        else
                        {
                            chkFourStreamMode.IsChecked = false;
                        }
                        chkFourStreamMode.Visibility = Visibility.Visible;
                        chkMikami.Visibility = Visibility.Collapsed;

                        txtStream1.Text = fourStreamChNames[1].StreamChNames;
                        txtStream2.Text = fourStreamChNames[2].StreamChNames;
                        txtStream3.Text = fourStreamChNames[3].StreamChNames;
                        txtStream4.Text = fourStreamChNames[4].StreamChNames;

                        // For other cameras the names stay editable, but the per-stream type
                        // combos are hidden.
                        cboStream1.Visibility = Visibility.Collapsed;
                        cboStream2.Visibility = Visibility.Collapsed;
                        cboStream3.Visibility = Visibility.Collapsed;
                        cboStream4.Visibility = Visibility.Collapsed;

                        this.Height -= 80;
                    }
                }
                else
                {
                    // The largest reduction, because every stream name and stream type row is
                    // hidden.
                    this.Height -= 260;

                    chkFourStreamMode.Visibility = Visibility.Collapsed;
                    chkMikami.Visibility = Visibility.Visible;
                    txtStream1.Visibility = Visibility.Collapsed;
                    txtStream2.Visibility = Visibility.Collapsed;
                    txtStream3.Visibility = Visibility.Collapsed;
                    txtStream4.Visibility = Visibility.Collapsed;

                    cboStream1.Visibility = Visibility.Collapsed;
                    cboStream2.Visibility = Visibility.Collapsed;
                    cboStream3.Visibility = Visibility.Collapsed;
                    cboStream4.Visibility = Visibility.Collapsed;
                }

                // This row stays visible only when the model has choices for it and the license
                // option list contains OP_CHANGE_CAMERA_MODE; OkButton_Click repeats this test
                // before saving.
                if ((deviceModel.MikamiItem == null) || !ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.OP_CHANGE_CAMERA_MODE))
                {
                    this.Height -= 30;
                    chkMikami.IsChecked = (deviceModel.Mikami == 0);
                    chkMikami.Visibility = Visibility.Collapsed;
                }

                // Vシリーズカメラ向け、JPEG画像の圧縮方式の設定、取得コンボボックスを非表示にしていたため
                // 無効(選択不能)に変更
                if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(deviceModel.Model))
                {
                    // Clearing the item lists empties the disabled combos, so no JPEG choice is
                    // shown for these models.
                    JpegResolutionComboBox.IsEnabled = false;
                    deviceModel.JpegResolutionItem = null;
                    GetJpegImageUpdateSpeedComboBox.IsEnabled = false;
                    deviceModel.GetJpegImageUpdateSpeedItem = null;
                }
                else if (deviceModel.CompressionTechnology == (int)CompressType.MJPEG)
                {
                    JpegResolutionComboBox.IsEnabled = true;
                    GetJpegImageUpdateSpeedComboBox.IsEnabled = true;
                }
                else
                {
                    JpegResolutionComboBox.IsEnabled = false;
                    GetJpegImageUpdateSpeedComboBox.IsEnabled = false;;
                }

                // Under MJPEG the single stream selector is disabled.
                // CompressionComboBox_SelectionChanged repeats this rule whenever the compression
                // changes.
                if (deviceModel.CompressionTechnology == (int)CompressType.MJPEG)
                {
                    cboStream.IsEnabled = false;
                }
                else
                {
                    cboStream.IsEnabled = true;
                }
            }
        }


        /// <summary>
        /// 代理サーバによる接続の表示フラグ切替チェック時のコントロールイベント 
        /// </summary>
        /// <param name="sender">スイッチ</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SwProxyFlag_CheckChanged(object sender, RoutedEventArgs e)
        {
            //スイッチをキャスト
            var sw = sender as Parts.SwitchButton;
           
            //イベントを発生させたコントロールを特定、ViewModelのProxyFlagに値を反映させる
            (this.DeviceSettingArea.DataContext as EquipmentSettingDataModel).ProxyFlag = sw.IsChecked;
        }

        /// <summary>
        /// Queries the compression choices under a model name with a suffix: "-1" when four-stream
        /// mode is on, "(FE)" when it is off. Turning the mode on also pins StreamType to
        /// FourStream1 and locks cboStream so that value stays; turning it off unlocks it.
        /// </summary>
        private void chkFourStreamMode_CheckChanged(object sender, RoutedEventArgs e)
        {
            AdvancedSettingViewModel vm = this.DeviceSettingArea.DataContext as AdvancedSettingViewModel;

            string modelName = vm.SearchModelName;

            if (chkFourStreamMode.IsChecked == true)
            {
                modelName += "-1";
                vm.FourStreamMode = (int)Lorvolin.Bus.Asx.Logic.Equipments.FourStreamMode.FourStreamMode_LIve;
                cboStream.IsHitTestVisible = false;
                vm.StreamType = (int)StreamModeType.FourStream1;
            }
            else
            {
                modelName += "(FE)";
                vm.FourStreamMode = (int)Lorvolin.Bus.Asx.Logic.Equipments.FourStreamMode.FourStreamMode_Normal;
                cboStream.IsHitTestVisible = true;
            }
            // The current value goes in by ref, and whatever GetCompressType leaves in it becomes
            // the model's new compression value.
            int defaultValue = vm.CompressionTechnology;
            vm.CompressionTechnologyItem = DeviceSettingAssistant.GetCompressType(modelName, 0, "", "", false, ref defaultValue);
            vm.CompressionTechnology = defaultValue;
            // With one choice or none, the compression combo is locked because there is nothing to
            // pick.
            if(vm.CompressionTechnologyItem.Rows.Count > 1)
            {
                cboCompress.IsHitTestVisible = true;
            }
            else
            {
                cboCompress.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Called by the view model when its compression changes. It rebuilds the JPEG resolution
        /// and refresh lists first, then the stream type list. Each list is fetched with the
        /// current value passed by ref, and that returned value is written back to the model.
        /// </summary>
        private void CompressionComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            AdvancedSettingViewModel deviceModel = sender;

            // JPEGコントロール値の初期値保持用
            int defaultValue = 0;

            // Vシリーズカメラ向け、JPEG画像の圧縮方式の設定、取得コンボボックスを非表示にしていたため
            // 無効(選択不能)に変更
            if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(deviceModel.Model))
            {
                JpegResolutionComboBox.IsEnabled = false;
                deviceModel.JpegResolutionItem = null;
                GetJpegImageUpdateSpeedComboBox.IsEnabled = false;
                deviceModel.GetJpegImageUpdateSpeedItem = null;
            }
            else
            {                
                // defaultValue is reused for each lookup and reloaded from the model before each
                // one.
                defaultValue = deviceModel.JpegResolution;
                deviceModel.JpegResolutionItem = DeviceSettingAssistant.GetJpegResolution(
                    deviceModel.DeviceInfo.CatalogName,
                    deviceModel.DeviceInfo.DispCatalogName,
                    deviceModel.DeviceInfo.VersionNo,
                    deviceModel.ParentDeviceInfo.EquipmentType,
                    (CompressType)(byte)deviceModel.CompressionTechnology,
                    (AdvancedSettingViewModel.LiveTargetType)deviceModel.Live,
                    ref defaultValue);

                deviceModel.JpegResolution = defaultValue;

                float defaultJpegImageUpdateSpeed = deviceModel.GetJpegImageUpdateSpeed;
                deviceModel.GetJpegImageUpdateSpeedItem = DeviceSettingAssistant.GetJpegRefresh(
                    deviceModel.DeviceInfo.CatalogName,
                    deviceModel.DeviceInfo.DispCatalogName,
                    deviceModel.DeviceInfo.VersionNo,
                    deviceModel.ParentDeviceInfo.EquipmentType,
                    (CompressType)(byte)deviceModel.CompressionTechnology,
                    (AdvancedSettingViewModel.LiveTargetType)deviceModel.Live,
                    ref defaultJpegImageUpdateSpeed);

                deviceModel.GetJpegImageUpdateSpeed = defaultJpegImageUpdateSpeed;

                if(deviceModel.CompressionTechnology == (int)CompressType.MJPEG)
                {
                    JpegResolutionComboBox.IsEnabled = true;
                    GetJpegImageUpdateSpeedComboBox.IsEnabled = true;
                }
                else
                {
                    JpegResolutionComboBox.IsEnabled = false;
                    GetJpegImageUpdateSpeedComboBox.IsEnabled = false;
                }
            }
            // Stream types are rebuilt for every model, V-series included, because they depend on
            // the compression as well.
            defaultValue = deviceModel.StreamType;
            deviceModel.StreamTypeItem = DeviceSettingAssistant.GetStreamType(
                deviceModel.DeviceInfo.CatalogName,
                deviceModel.DeviceInfo.DispCatalogName,
                deviceModel.DeviceInfo.VersionNo,
                deviceModel.ParentDeviceInfo.EquipmentType,
                (CompressType)(byte)deviceModel.CompressionTechnology,
                (AdvancedSettingViewModel.LiveTargetType)deviceModel.Live,
                ref defaultValue);

            deviceModel.StreamType = defaultValue;

            if (deviceModel.CompressionTechnology == (int)CompressType.MJPEG)
            {
                cboStream.IsEnabled = false;
                cboStream1.IsEnabled = false;
                cboStream2.IsEnabled = false;
                cboStream3.IsEnabled = false;
                cboStream4.IsEnabled = false;

                // An index of -1 clears the selection. The stream combo handlers ignore negative
                // indices, so the stored StreamType values are kept.
                cboStream1.SelectedIndex = -1;
                cboStream2.SelectedIndex = -1;
                cboStream3.SelectedIndex = -1;
                cboStream4.SelectedIndex = -1;
            }
            else
            {
                cboStream.IsEnabled = true;
                cboStream1.IsEnabled = true;
                cboStream2.IsEnabled = true;
                cboStream3.IsEnabled = true;
                cboStream4.IsEnabled = true;

                // All four per-stream combos share the main combo's list, so they offer the same
                // stream types.
                cboStream1.ItemsSource = cboStream.ItemsSource;
                cboStream2.ItemsSource = cboStream.ItemsSource;
                cboStream3.ItemsSource = cboStream.ItemsSource;
                cboStream4.ItemsSource = cboStream.ItemsSource;

                // A non-empty dictionary is expected to hold the keys 1 to 4 here.
                if (_fourStreamChNames.Count > 0)
                {
                    // The usual mapping is index = StreamType - 1, so StreamType 3 selects index
                    // 2. For NaturalStream the index is StreamType + 1, and StreamType is then
                    // rewritten to that index + 1. A value n becomes n + 2.
                    if ( _fourStreamChNames[1].StreamType == (int)StreamModeType.NaturalStream )
                    {
                        cboStream1.SelectedIndex = _fourStreamChNames[1].StreamType + 1;
                        _fourStreamChNames[1].StreamType = cboStream1.SelectedIndex + 1;
                    }
                    else
                    {
                        cboStream1.SelectedIndex = _fourStreamChNames[1].StreamType - 1;
                    }
                    if (_fourStreamChNames[2].StreamType == (int)StreamModeType.NaturalStream)
                    {
                        cboStream2.SelectedIndex = _fourStreamChNames[2].StreamType + 1;
                        _fourStreamChNames[2].StreamType = cboStream2.SelectedIndex + 1;
                    }
                    else
                    {
                        cboStream2.SelectedIndex = _fourStreamChNames[2].StreamType - 1;
                    }
                    if (_fourStreamChNames[3].StreamType == (int)StreamModeType.NaturalStream)
                    {
                        cboStream3.SelectedIndex = _fourStreamChNames[3].StreamType + 1;
                        _fourStreamChNames[3].StreamType = cboStream3.SelectedIndex + 1;
                    }
                    else
                    {
                        cboStream3.SelectedIndex = _fourStreamChNames[3].StreamType - 1;
                    }
                    if (_fourStreamChNames[4].StreamType == (int)StreamModeType.NaturalStream)
                    {
                        cboStream4.SelectedIndex = _fourStreamChNames[4].StreamType + 1;
                        _fourStreamChNames[4].StreamType = cboStream4.SelectedIndex + 1;
                    }
                    else
                    {
                        cboStream4.SelectedIndex = _fourStreamChNames[4].StreamType - 1;
                    }
                }
            }

            // Keeps the main stream combo locked in four-stream mode after the refresh, matching
            // the rule in chkFourStreamMode_CheckChanged.
            if (chkFourStreamMode.IsChecked == true)
            {
                cboStream.IsHitTestVisible = false;
            }


        }

        /// <summary>
        /// 画面をダイアログとして閉じた際のトリガー
        /// OKボタンと×ボタンは処理が異なる
        /// </summary>
        /// <param name="sender">OKボタン</param>
        /// <param name="e">RoutedEventArgs</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // On failure a message is shown and the window stays open; no target or stream entry
            // is changed.
            if(!CheckInputItem())
            {
                ASMMessageBox ams = new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE, "", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, this);
                ams.ShowDialog();
                return;
            }

            // Each target receives its own copy of the edited model but keeps its own Ch. This way
            // several channels share one set of settings and keep their channel numbers.
            for (int i=0; i< this._targets.Count; i++)
            {
                int ch = this._targets[i].Ch;
                this._targets[i] = (this.DeviceSettingArea.DataContext as AdvancedSettingViewModel).GetCopy();
                //自動追尾設定コントロールのデータバインドを実施
                if ((this._targets[i].AutoTrackingItem != null) && ((int)ConstantManager.Lineup != 290))
                {
                    // Checked stores 1 and unchecked stores 2, not 0.
                    this._targets[i].AutoTracking = chkAutoTracking.IsChecked == true ? 1 : 2;
                }
                if ( (this._targets[i].MikamiItem != null) && ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.OP_CHANGE_CAMERA_MODE) )
                {
                    this._targets[i].Mikami = chkMikami.IsChecked == true ? 1 : 2;
                }
                this._targets[i].Ch = ch;
            }

            // Stream names reach the shared CameraInfo objects only here, on OK.
            if (_fourStreamChNames.Count == 4)
            {
                _fourStreamChNames[1].StreamChNames = txtStream1.Text;
                _fourStreamChNames[2].StreamChNames = txtStream2.Text;
                _fourStreamChNames[3].StreamChNames = txtStream3.Text;
                _fourStreamChNames[4].StreamChNames = txtStream4.Text;

                //A1MK2系のカメラの場合は、ウィンドウ表示状態を4ストリームモード設定 or チャンネル名設定どちらかが表示されないようにする
                if (MultiSensorCameraCommon.IsMultiSensorCamera((this.DeviceSettingArea.DataContext as AdvancedSettingViewModel).SearchModelName))
                {
                    // Index 2 stores StreamType 3. A cleared combo with index -1 stores 0.
                    _fourStreamChNames[1].StreamType = cboStream1.SelectedIndex + 1;
                    _fourStreamChNames[2].StreamType = cboStream2.SelectedIndex + 1;
                    _fourStreamChNames[3].StreamType = cboStream3.SelectedIndex + 1;
                    _fourStreamChNames[4].StreamType = cboStream4.SelectedIndex + 1;
                }
            }

            // ダイアログをOKで閉じる場合には true を返す
            this.DialogResult = true;

            // 自分自身のウィンドウを閉じる
            this.Close();
        }

        /// <summary>
        /// 画面をダイアログとして閉じた際のトリガー
        /// OKボタンと×ボタンは処理が異なる
        /// キャンセルを選んで閉じた場合にはwindowを閉じる前に呼ばれる
        /// </summary>
        /// <param name="sender">×ボタン</param>
        /// <param name="e">RoutedEventArgs</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Stream names are left unchanged. StreamType values already written by the combo
            // handlers remain in the caller's objects.
            this.DialogResult = false;
            // 自分自身のウィンドウを閉じる
            this.Close();
        }

        #endregion

        #region コンテンツレンダリング完了後に実行されるイベント

        /// <summary>
        /// コンテンツレンダリング完了後に実行されるイベント
        /// </summary>
        /// <param name="sender">SetupSettingCameraAdvancedWindowのインスタンス</param>
        /// <param name="e">RoutedEventArgs</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Switches this window's composition target to software-only rendering.
            Window window = sender as Window;
            if (window != null)
            {
                // .netでヒットテストを処理するように変更する
                System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(window) as System.Windows.Interop.HwndSource;
                System.Windows.Interop.HwndTarget target = source.CompositionTarget;
                if (target.RenderMode != System.Windows.Interop.RenderMode.SoftwareOnly)
                {
                    target.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }

            // Runs after the constructor's height reductions, so they are scaled too. For example,
            // a height of 400 with ScaleY 1.5 becomes 600.
            var assistant = this.DataContext as AsmWindowViewModel;
            if (assistant != null)
            {
                // スケーリング倍率変更に合わせて、ウィンドウサイズを変更する
                this.Width = this.Width * assistant.ScaleX;
                this.Height = this.Height * assistant.ScaleY;
            }

            if (_fourStreamChNames.Count == 4)
            {
                //A1MK2系のカメラの場合は、ウィンドウ表示状態を4ストリームモード設定 or チャンネル名設定どちらかが表示されないようにする
                if ( MultiSensorCameraCommon.IsMultiSensorCamera((this.DeviceSettingArea.DataContext as AdvancedSettingViewModel).SearchModelName))
                {
                    // The combos get the main combo's list and select index = StreamType - 1. If
                    // the main combo has no list yet, the four combos are disabled instead.
                    if (cboStream.ItemsSource != null)
                    {
                        cboStream1.ItemsSource = cboStream.ItemsSource;
                        cboStream2.ItemsSource = cboStream.ItemsSource;
                        cboStream3.ItemsSource = cboStream.ItemsSource;
                        cboStream4.ItemsSource = cboStream.ItemsSource;

                        cboStream1.SelectedIndex = _fourStreamChNames[1].StreamType - 1;
                        cboStream2.SelectedIndex = _fourStreamChNames[2].StreamType - 1;
                        cboStream3.SelectedIndex = _fourStreamChNames[3].StreamType - 1;
                        cboStream4.SelectedIndex = _fourStreamChNames[4].StreamType - 1;
                    }
                    else
                    {
                        cboStream1.IsEnabled = false;
                        cboStream2.IsEnabled = false;
                        cboStream3.IsEnabled = false;
                        cboStream4.IsEnabled = false;
                    }
                }
            }
        }

        #endregion

        #region private method


        /// <summary>
        /// Ignores -1, the value a cleared combo reports, and stores index + 1 as the StreamType
        /// for stream 1. The next three handlers do the same for streams 2 to 4.
        /// </summary>
        private void cboStream1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(cboStream1.SelectedIndex >= 0)
            {
                _fourStreamChNames[1].StreamType = cboStream1.SelectedIndex + 1;
            }
        }

        private void cboStream2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboStream2.SelectedIndex >= 0)
            {
                _fourStreamChNames[2].StreamType = cboStream2.SelectedIndex + 1;
            }
        }

        private void cboStream3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboStream3.SelectedIndex >= 0)
            {
                _fourStreamChNames[3].StreamType = cboStream3.SelectedIndex + 1;
            }
        }

        private void cboStream4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboStream4.SelectedIndex >= 0)
            {
                _fourStreamChNames[4].StreamType = cboStream4.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Checks the names only when four-stream mode is checked; otherwise it returns true. Each
        /// name is tested against the bounds 1 and 60. All four are tested without stopping early,
        /// so every bad box turns red at once, and valid boxes get their normal brush back.
        /// </summary>
        private bool CheckInputItem()
        {
            bool bResult = true;

            if (chkFourStreamMode.IsChecked == true)
            {
                if (!new CheckInputStringLength(txtStream1.Text, 1, 60).CheckInputData())
                {
                    txtStream1.Background = Brushes.Red;
                    bResult = false;
                }
                else
                {
                    txtStream1.Background = _itemDefaultBackgroundColor;
                }
                if (!new CheckInputStringLength(txtStream2.Text, 1, 60).CheckInputData())
                {
                    txtStream2.Background = Brushes.Red;
                    bResult = false;
                }
                else
                {
                    txtStream2.Background = _itemDefaultBackgroundColor;
                }
                if (!new CheckInputStringLength(txtStream3.Text, 1, 60).CheckInputData())
                {
                    txtStream3.Background = Brushes.Red;
                    bResult = false;
                }
                else
                {
                    txtStream3.Background = _itemDefaultBackgroundColor;
                }
                if (!new CheckInputStringLength(txtStream4.Text, 1, 60).CheckInputData())
                {
                    txtStream4.Background = Brushes.Red;
                    bResult = false;
                }
                else
                {
                    txtStream4.Background = _itemDefaultBackgroundColor;
                }
            }
            return bResult;
        }
        #endregion

        /// <summary>
        /// Holds a stream's channel name and stream type. The same instances are shared between the
        /// caller's dictionary and this window.
        /// </summary>
        public class CameraInfo
        {
            public string StreamChNames { get; set; }
            public int StreamType { get; set; }
        }
    }
}
