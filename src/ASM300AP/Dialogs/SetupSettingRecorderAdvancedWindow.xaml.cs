/*
 * Drives a modal grid dialog for advanced settings of the cameras under a recorder, with one
 * AdvancedSettingViewModel per row. The constructor calls InitializeSetting, which may insert a
 * master row at index 0. It also hides columns by option and mode and registers callbacks on every
 * row, so that changing compression, live target, stream type or internet mode rebuilds that row's
 * dependent lists from catalog data or copies the master's value to the other rows. Choosing CGI
 * as live target probes the camera over HTTP through GetCapabilityInfo; while the master's live
 * target is being copied, _isMasterChanging stays true so that probe failures raise no warning
 * dialog. OK runs CheckInputItem, drops the master row and closes with DialogResult true.
 */
using Assistants = Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using ASDBRO = Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Equipments = Lorvolin.Bus.Asx.Logic.Equipments;
using MessageResource = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingMessageResource;
using SettingResource = Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.SettingResource;
using ViewModels = Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// SetupSettingRecorderAdvancedWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SetupSettingRecorderAdvancedWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// RS485カメラのカタログ名の一部
        /// </summary>
        private const string RS485CamCatalogNameSub = "(RS485)";

        /// <summary>
        /// レコーダー登録か否か
        /// </summary>
        private bool _isRecorder;

        /// <summary>
        /// マスタ変更中か否か
        /// </summary>
        private bool _isMasterChanging;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cameras">レコーダ配下のカメラ情報</param>
        /// <param name="isRecorder">レコーダー登録か否か</param>
        public SetupSettingRecorderAdvancedWindow(ObservableCollection<AdvancedSettingViewModel> cameras, bool isRecorder)
        {
            // InitializeComponent must run first, because InitializeSetting touches named elements
            // such as DeviceSettingArea, DataGridEquipmentList and the column fields.
            this.InitializeComponent();
            // Kept in a field because OkButton_Click and CheckInputItem read it long after
            // construction.
            this._isRecorder = isRecorder;
            // The caller's collection is changed in place and becomes the grid's DataContext, so
            // the caller sees the inserted master row and every edit made in the dialog.
            this.InitializeSetting(cameras, isRecorder);
        }        

        /// <summary>
        /// 画面ロード時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // RenderModeをSoftwareOnlyに設定する。
            Window window = sender as Window;
            // The cast gives null when the sender is not a Window, and then the render-mode step
            // is skipped.
            if (window != null)
            {
                // The window has a presentation source once it has loaded, so its HwndSource can
                // be taken from the visual here.
                System.Windows.Interop.HwndSource src = System.Windows.PresentationSource.FromVisual(window) as System.Windows.Interop.HwndSource;
                // Only this window's composition target is forced to software rendering; the check
                // avoids rewriting a value that is already set.
                if (src.CompositionTarget.RenderMode != System.Windows.Interop.RenderMode.SoftwareOnly)
                {
                    src.CompositionTarget.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }

            // 拡大率計算
            var vm = this.DataContext as AsmWindowViewModel;
            // Scaling applies only when the DataContext is an AsmWindowViewModel; for example, a
            // width of 800 with ScaleX 1.25 becomes 1000.
            if (vm != null)
            {
                this.Width = this.Width * vm.ScaleX;
                this.Height = this.Height * vm.ScaleY;
            }
        }

        /// <summary>
        /// ネットワークの編集終了時に0を除去する
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void DataGridEquipmentList_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // EditingElement is a TextBox only for text columns, so other editors give null and
            // fall through untouched.
            TextBox ip = e.EditingElement as TextBox;
            // This cast may give null; it is only dereferenced inside the IP address branch below.
            AdvancedSettingViewModel viewModel  = e.EditingElement.DataContext as AdvancedSettingViewModel;

            // The column is recognised by its SortMemberPath, so renaming the bound property's
            // sort path in the XAML would silently disable this step.
            if (ip != null  && e.Column.SortMemberPath == "IPAddress")
            {
                string address = ip.Text;
                CheckAddress check = new CheckAddress(address);
                // eliminateZero may rewrite address through ref; only when it returns true is the
                // rewritten text pushed back to the row, otherwise the typed text stays as
                // entered.
                if (check.eliminateZero(ref address))
                {
                    viewModel.IPAddress = address;
                }
            }
        }

        /// <summary>
        /// 全カメラに指定のポート番号一括設定機能
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void PortNumberTextColumn_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Hard casts: a sender that is not a TextBox, or a DataContext that is not an
            // AdvancedSettingViewModel, throws InvalidCastException.
            AdvancedSettingViewModel vm = (AdvancedSettingViewModel)((TextBox)sender).DataContext;
            // When ItemsSource is not an ObservableCollection, models is null and the condition
            // below blocks the copy.
            ObservableCollection<AdvancedSettingViewModel> models = DataGridEquipmentList.ItemsSource as ObservableCollection<AdvancedSettingViewModel>;

            // Only pressing Enter in the master row's port cell starts the bulk copy; any other
            // key or row does nothing.
            if (vm.IsMaster &&
                models != null &&
                e.Key == System.Windows.Input.Key.Return)
            {
                // For example, if the master port is 8080 and three rows are checked, one of them
                // a model that ContainsVSeries recognises, the other two get 8080 and that one
                // keeps its own port. Unchecked rows are never touched.
                foreach (AdvancedSettingViewModel model in models)
                {
                    // V-SeriesはFixedのため、ポート番号をコピーしない
                    if (model.IsMaster == false &&
                        model.IsChecked == true &&
                        VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(model.SearchModelName) == false)
                    {
                        model.PortNumber = vm.PortNumber;
                    }
                }
            }
        }

        /// <summary>
        /// 機器名日本語対応
        /// </summary>
        /// <param name="sender">イベントの送信元</param>
        /// <param name="e">イベントパラメータ</param>
        private void ASMCameraTitle_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox selectedBox = sender as TextBox;

            if (selectedBox != null)
            {
                string camName = selectedBox.Text;
                var vm = selectedBox.DataContext;
            }
        }

        /// <summary>
        /// 送信カラーモードを選択した時の関連項目
        /// </summary>
        /// <param name="sender">送信元</param>
        private void CompressionComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // Despite the local names, sender is the row's view model itself; InitializeSetting
            // registers this method as each row's Compression_ValueChanged callback.
            var comboBox = sender;
            var viewModel = comboBox;
            // streamType carries the current selection into GetStreamType by ref and may come back
            // adjusted to fit the rebuilt list.
            int streamType = 0;

            // StreamModeがFixedの場合も考慮して、StreamModeの値を取得
            // StreamType:設定コンボボックス、ComboBoxSelectedIndex:現在選択項目
            streamType = viewModel.StreamType;

            // カタログ情報取得(StreamMode)
			viewModel.StreamTypeItem = Assistants.DeviceSettingAssistant.GetStreamType(
				viewModel.DeviceInfo.CatalogName,
				viewModel.DeviceInfo.DispCatalogName,
				viewModel.DeviceInfo.VersionNo,
				viewModel.ParentDeviceInfo.EquipmentType,
				(Equipments.CompressType)viewModel.CompressionTechnology,
				(AdvancedSettingViewModel.LiveTargetType)viewModel.Live,
				ref streamType);
			// The adjusted value is written back, and StreamIsEnabled then follows it: a
			// StreamType of 0 gives 0, any other value gives 1.
			viewModel.StreamType = streamType;

            // StreamModeの値により高画質モードコンボの有効状態を変更
            if (viewModel.StreamType == 0)
            {
                // Fixed StreamModeがオフ
                viewModel.StreamIsEnabled = 0;
            }
            else
            {
                // Fixed Live画像がオン
                viewModel.StreamIsEnabled = 1;
            }

            // V-Seriesの場合は「0006248: レコーダー配下のV-Series機器の場合、コンボボックスは非表示」
            if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(viewModel.Model))
            {
                // 配下V-SeriesはFixedのためnull
                viewModel.InterNetModeItem = null;

                // 配下V-SeriesはJPEGではないためnull
                viewModel.JpegResolutionItem = null;
                // Rows whose model ContainsVSeries recognises lose their internet-mode and both
                // JPEG lists, so those combos have no items; the catalog lookups in the else
                // branch are skipped.
                viewModel.GetJpegImageUpdateSpeedItem = null;
                
            }
            else
            {
                // カタログ情報取得(JPEG解像度)
                // JPEG解像度:設定コンボボックス、ComboBoxSelectedIndex:現在選択項目
                int jpegResolution = viewModel.JpegResolution;
                // Each catalog call below follows the same pattern: pass the current value by ref,
                // use the returned table as the item list, then store the ref value back so that
                // it matches the new list.
                viewModel.JpegResolutionItem = Assistants.DeviceSettingAssistant.GetJpegResolution(
					viewModel.DeviceInfo.CatalogName,
					viewModel.DeviceInfo.DispCatalogName,
					viewModel.DeviceInfo.VersionNo,
					viewModel.ParentDeviceInfo.EquipmentType,
					(Equipments.CompressType)viewModel.CompressionTechnology,
					(AdvancedSettingViewModel.LiveTargetType)viewModel.Live,
					ref jpegResolution);
				viewModel.JpegResolution = jpegResolution;

				// カタログ情報取得(JPEG更新速度)
				// JPEG更新速度:設定コンボボックス、ComboBoxSelectedIndex:現在選択項目
				float fps = viewModel.GetJpegImageUpdateSpeed;
				// The refresh rate is a float, unlike the other selections, which are ints.
				viewModel.GetJpegImageUpdateSpeedItem = Assistants.DeviceSettingAssistant.GetJpegRefresh(
					viewModel.DeviceInfo.CatalogName,
					viewModel.DeviceInfo.DispCatalogName,
					viewModel.DeviceInfo.VersionNo,
					viewModel.ParentDeviceInfo.EquipmentType,
					(Equipments.CompressType)viewModel.CompressionTechnology,
					(AdvancedSettingViewModel.LiveTargetType)viewModel.Live,
					ref fps);
				viewModel.GetJpegImageUpdateSpeed = fps;

                // カタログ情報取得(LIVE画像取得先)
                // LIVE画像取得先:設定コンボボックス、ComboBoxSelectedIndex:現在選択項目
                int internetMode = viewModel.InterNetMode;
                // Unlike the other lookups, GetInternetModeItem takes no catalog name or version,
                // only the parent's equipment type, the compression and the live target.
                viewModel.InterNetModeItem = Assistants.DeviceSettingAssistant.GetInternetModeItem(
					viewModel.ParentDeviceInfo.EquipmentType, 
					(Equipments.CompressType)viewModel.CompressionTechnology, 
					(AdvancedSettingViewModel.LiveTargetType)viewModel.Live,
					ref internetMode);
				viewModel.InterNetMode = internetMode;
            }

            // PC-MORコンボ
            viewModel.MORItem = null;

            // 配下カメラの場合PC-MORはカタログからは情報が取得できないためparentから情報を取得する
            if (viewModel.ParentDeviceInfo != null)
            {
                // MORItem has just been cleared, so it stays null unless the branch below rebuilds
                // it. The model code comes from the parent recorder's ModelName because the
                // camera's own catalog carries no such information.
                int modelcode = Assistants.DeviceSettingAssistant.GetRecorderModelIDForSetBin(viewModel.ParentDeviceInfo.ModelName);

                // The list is built only when the PcMor option is licensed and the parent either
                // has one of the two model codes checked here or is a RecorderFixVbrCamera;
                // otherwise MOR keeps its previous value.
                if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.PcMor) && (
                       modelcode == (int)Equipments.MachineModelCodeType.VR50 ||
                       modelcode == (int)Equipments.MachineModelCodeType.VR50B ||
                       viewModel.ParentDeviceInfo.EquipmentType == EquipmentSettingType.RecorderFixVbrCamera))
                {
                    // Only MPEG4 and H264 get a selectable list; any other compression forces MOR
                    // to ENABLE_OFF and leaves MORItem null.
                    if (viewModel.CompressionTechnology == (int)Equipments.CompressType.MPEG4 ||
                        viewModel.CompressionTechnology == (int)Equipments.CompressType.H264)
                    {
                        // PC-MORアイテム生成
                        viewModel.MOR = -1;
                        // MOR has just been set to -1, so it passes through that value before the
                        // final ENABLE_ON or ENABLE_OFF below. The table uses the same Text and
                        // Value columns as the other combo sources in this file.
                        viewModel.MORItem = new DataTable();
                        viewModel.MORItem.Columns.Add("Text", typeof(string));
                        viewModel.MORItem.Columns.Add("Value", typeof(int));

                        viewModel.MORItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 2);
                        viewModel.MORItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);

                        // The initial choice comes from the device's stored PCMOREnableFlag rather
                        // than from the previous MOR value.
                        if (viewModel.DeviceInfo.PCMOREnableFlag == true)
                        {
                            viewModel.MOR = NumberOfValueEnum.ENABLE_ON;
                        }
                        else
                        {
                            viewModel.MOR = NumberOfValueEnum.ENABLE_OFF;
                        }
                    }
                    else
                    {
                        viewModel.MOR = NumberOfValueEnum.ENABLE_OFF;
                    }
                }
            }
        }

        /// <summary>
        /// LIVE画像取得先(使用ポート)を選択した時の関連項目
        /// </summary>
        /// <param name="sender">送信元</param>
        private void LiveTargetComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // As in the other callbacks, sender is the row view model; this method is registered
            // as each row's LiveTarget_ValueChanged.
            var comboBox  = sender;
            var viewModel = comboBox;

            // LIVE画像取得先がマスタの場合
            if (viewModel.IsMaster == true)
            {
                // マスタ変更開始
                _isMasterChanging = true;

                // This is the collection stored as the DataContext in InitializeSetting; if that
                // DataContext were replaced by something else, the cast would give null and the
                // foreach would throw.
                ObservableCollection<AdvancedSettingViewModel> ccModels = this.DeviceSettingArea.DataContext as ObservableCollection<AdvancedSettingViewModel>;

                // A row receives the master's live target only if it is not the master, has Live
                // enabled, uses CGI as internet mode and has a LiveItem list.
                foreach (AdvancedSettingViewModel model in ccModels)
                {
                    // マスターではない場合
                    if ((model.IsMaster == false)
                    // Liveが有効の場合
                    && (model.LiveIsEnabled == NumberOfValueEnum.ENABLE_ON)
                    // LIVE画像取得先がCGIの場合
                    && (model.InterNetMode == (int)AdvancedSettingViewModel.InternetModeType.CGI)
                    // LIVE画像取得先が未選択でない場合
                    && (model.LiveItem != null))
                    {
                        // Rows are copied into an array so the table is not enumerated while
                        // assigning Live, which may trigger callbacks.
                        DataRow[] rows = model.LiveItem.AsEnumerable().ToArray();

                        foreach (DataRow row in rows)
                        {
                            // 同じ設定の値が含まれる場合
                            if (row.ItemArray.Contains(viewModel.Live))
                            {
                                // Contains on ItemArray uses object equality, so the boxed int in
                                // the Value column matches the master's value, while the string
                                // Text column never does. If this assignment fires the row's
                                // callback, _isMasterChanging keeps the failure branch from
                                // showing a dialog for each row.
                                model.Live = viewModel.Live;
                            }
                        }
                    }
                }

                // マスタ変更終了
                _isMasterChanging = false;
            }
            // LIVE画像取得先がマスタでない場合
            else
            {
				// CGIの場合
				if (viewModel.Live == (int)AdvancedSettingViewModel.LiveTargetType.CGI)
				{
					// 未選択を表示させるのが目的のため、適当に初期化しておく
					Equipments.CatalogInfoCallCgiResult result = Equipments.CatalogInfoCallCgiResult.ByCgiJudge;

					// Capability情報を取得する
					bool isGetCapabilityInfo = GetCapabilityInfo(viewModel, ref result);

					// On failure the row falls back to Port. The warning appears only for a direct
					// user change, and the method returns before the compression, tracking and
					// encryption lists are rebuilt.
					if (isGetCapabilityInfo == false)
					{
						// 取得できない場合は使用ポートに戻す
						viewModel.Live = (int)AdvancedSettingViewModel.LiveTargetType.Port;

						// マスタ変更中でない場合
						if (_isMasterChanging == false)
						{
							string subMsg = string.Empty;

							// An IncompatibleModel result gets its own message. Any other result,
							// including ByCgiJudge left unchanged when the device never answered,
							// gets the generic message.
							if (result == Equipments.CatalogInfoCallCgiResult.IncompatibleModel)
							{
								subMsg = MessageResource.ADVANCED_SETTING_INNER_ADD_DEVICE_0044;
							}
							else
							{
								subMsg = MessageResource.COM_MSG_TEXT_NOT_SET_GETTARGET;
							}

							// 警告ダイアログを表示する。
							ASMMessageBox messageWindow = new ASMMessageBox(subMsg, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, this);
							// The dialog is modal and owned by this window, so the queued reset
							// below runs only after it is dismissed.
							messageWindow.ShowDialog();
						}

						// 文言を再表示させるための無理矢理な処理
						Dispatcher.BeginInvoke(
						   new Action(() =>
						   {
							   // Queued at Render priority, this runs after the current selection
							   // change has finished. Passing through UnSelect guarantees that the
							   // final Port assignment differs from the value just before it, so
							   // the combo redisplays its text.
							   viewModel.Live = (int)AdvancedSettingViewModel.LiveTargetType.UnSelect;
							   viewModel.Live = (int)AdvancedSettingViewModel.LiveTargetType.Port;
						   }),
						   System.Windows.Threading.DispatcherPriority.Render);
						// Returning here leaves the compression, tracking, internet-mode and
						// encryption lists as they were before the failed switch to CGI.
						return;
					}

					// 送信カラーモードアイテムの初期化
					if (viewModel.CompressionTechnologyItem != null)
					{
						// The value starts at NOT_SELECT and each matching row overwrites it, so
						// the last row that holds any of the four types wins. For example, rows
						// holding H264 and then MJPEG end with MJPEG; with no match the value
						// stays NOT_SELECT.
						viewModel.CompressionTechnology = NumberOfValueEnum.NOT_SELECT;

						// CGI映像が取得できる送信カラーモードを選択
						foreach (DataRow row in viewModel.CompressionTechnologyItem.Rows)
						{
							if (row.ItemArray.Contains((int)Equipments.CompressType.H264))
							{
								viewModel.CompressionTechnology = (int)Equipments.CompressType.H264;
							}
							else if (row.ItemArray.Contains((int)Equipments.CompressType.MPEG4))
							{
								viewModel.CompressionTechnology = (int)Equipments.CompressType.MPEG4;
							}
							else if (row.ItemArray.Contains((int)Equipments.CompressType.MJPEG))
							{
								viewModel.CompressionTechnology = (int)Equipments.CompressType.MJPEG;
							}
							else if (row.ItemArray.Contains((int)Equipments.CompressType.H265))
							{
								viewModel.CompressionTechnology = (int)Equipments.CompressType.H265;
							}
						}
					}
				}
				else
				{
					// 送信カラーモードを既定値に戻す
					viewModel.CompressionTechnology = NumberOfValueEnum.NOT_SELECT;
					// Passing through NOT_SELECT first means the default is assigned as a change
					// even when it equals the current value.
					viewModel.CompressionTechnology = viewModel.DefaultCompressionTechnology;
				}

                // V-Seriesの場合
                if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(viewModel.Model))
				{
					// V-SeriesはFixedのため、カタログ情報取得処理を行わない
					viewModel.InterNetModeItem = null;
					// For these models neither the internet-mode nor the auto-tracking lookup is
					// run; both lists are cleared.
					viewModel.AutoTrackingItem = null;
				}
				else
				{
					// カタログ情報取得(オートトラッキング)
					// オートトラッキング:設定コンボボックス、ComboBoxSelectedIndex:現在選択項目
					// コンボボックスの値をいったん未選択に設定後、オートトラッキングアイテムを再構築し、
					// 再構築前のオートトラッキングコンボボックスの値をセット
					int autoTracking = viewModel.AutoTracking;

					// The saved selection is cleared before the list is rebuilt and then restored
					// through ref, possibly adjusted to an entry the new list still holds.
					viewModel.AutoTracking = NumberOfValueEnum.NOT_SELECT;
					viewModel.AutoTrackingItem = Assistants.DeviceSettingAssistant.GetAutoTracking(
					   viewModel.DeviceInfo.CatalogName,
					   viewModel.DeviceInfo.DispCatalogName,
					   viewModel.DeviceInfo.VersionNo,
					   viewModel.ParentDeviceInfo.EquipmentType,
					   (AdvancedSettingViewModel.LiveTargetType)viewModel.Live,
					   ref autoTracking);
					viewModel.AutoTracking = autoTracking;

					// カタログ情報取得(LIVE画像取得先)
					// LIVE画像取得先:設定コンボボックス、ComboBoxSelectedIndex:現在選択項目
					// コンボボックスの値をいったん未選択に設定後、LIVE画像取得先アイテムを再構築し、
					// 再構築前のLIVE画像取得先コンボボックスの値をセット
					int internetMode = viewModel.InterNetMode;
					// The same clear, rebuild and restore sequence is used for the internet mode,
					// now based on the compression chosen above.
					viewModel.InterNetMode = NumberOfValueEnum.NOT_SELECT;
					viewModel.InterNetModeItem = Assistants.DeviceSettingAssistant.GetInternetModeItem(
					   viewModel.ParentDeviceInfo.EquipmentType,
					   (Equipments.CompressType)viewModel.CompressionTechnology,
					   (AdvancedSettingViewModel.LiveTargetType)viewModel.Live,
					   ref internetMode);
					viewModel.InterNetMode = internetMode;
				}

                // 暗号化コンボ
                // NJCM/NJRの場合
                if (viewModel.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Njcm ||
                    viewModel.ParentDeviceInfo.EquipmentType == EquipmentSettingType.Njr)
                {
                    // LIVE有効がチェックされている場合
                    if (viewModel.LiveIsEnabled == NumberOfValueEnum.ENABLE_ON)
                    {
                        // V-SeriesはSSLがEditDisabledのため、カタログ情報取得処理を行わない
                        if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(viewModel.Model))
                        {
                            // The encryption list exists only for Njcm or Njr parents with Live
                            // enabled, and not for models that ContainsVSeries recognises; every
                            // other path sets SSLItem to null.
                            viewModel.SSLItem = null;
                        }
                        else
                        {
                            // 暗号化アイテム生成
                            int ssl = viewModel.SSL;
                            // The table is rebuilt from scratch with values 0 and 1, and the
                            // previous SSL value is put back afterwards.
                            viewModel.SSLItem = new DataTable();
                            viewModel.SSLItem.Columns.Add("Text", typeof(string));
                            viewModel.SSLItem.Columns.Add("Value", typeof(int));
                            viewModel.SSLItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, 0);
                            viewModel.SSLItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, 1);
                            viewModel.SSL = ssl;
                        }

                        return;
                    }
                    else
                    {
                        viewModel.SSLItem = null;
                    }
                }
                else
                {
                    viewModel.SSLItem = null;
                }
            }
        }

		/// <summary>
		/// ストリームモード(高画質モード)を選択した時の関連項目
		/// </summary>
		/// <param name="sender">送信元</param>
		private void StreamTypeComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // This is the stream-type callback, with the row view model as sender.
            var comboBox = sender;
            var viewModel = comboBox;

            // 高画質モードがマスタの場合
            if (viewModel.IsMaster == true)
            {
                // Unlike the live-target propagation, this loop neither sets _isMasterChanging nor
                // checks whether Live is enabled.
                ObservableCollection<AdvancedSettingViewModel> ccModels = this.DeviceSettingArea.DataContext as ObservableCollection<AdvancedSettingViewModel>;

                foreach (AdvancedSettingViewModel model in ccModels)
                {
                    // マスターではない場合
                    if ((model.IsMaster == false)
                    // 高画質モードが未選択でない場合
                    && (model.StreamTypeItem != null))
                    {
                        DataRow[] rows = model.StreamTypeItem.AsEnumerable().ToArray();

                        foreach (DataRow row in rows)
                        {
                            // 同じ設定の値が含まれる場合
                            if (row.ItemArray.Contains(viewModel.StreamType))
                            {
                                // The master's StreamType is copied only to rows whose own list
                                // contains that value, so rows without it keep their current
                                // choice.
                                model.StreamType = viewModel.StreamType;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LIVE画像取得先を選択した時の関連項目
        /// </summary>
        /// <param name="sender">送信元</param>
        private void InternetModeComboBox_SelectionChanged(AdvancedSettingViewModel sender)
        {
            // This is the internet-mode callback, which mirrors the stream-type propagation.
            var comboBox = sender;
            var viewModel = comboBox;

            // LIVE画像取得先がマスタの場合
            if (viewModel.IsMaster == true)
            {
                ObservableCollection<AdvancedSettingViewModel> ccModels = DeviceSettingArea.DataContext as ObservableCollection<AdvancedSettingViewModel>;

                foreach (AdvancedSettingViewModel model in ccModels)
                {
                    // マスターではない場合
                    if ((model.IsMaster == false)
                    // LIVE画像取得先が未選択でない場合
                    && (model.InterNetModeItem != null))
                    {
                        DataRow[] rows = model.InterNetModeItem.AsEnumerable().ToArray();

                        foreach (DataRow row in rows)
                        {
                            // 同じ設定の値が含まれる場合
                            if (row.ItemArray.Contains(viewModel.InterNetMode))
                            {
                                // The value is copied only to non-master rows whose list contains
                                // the master's InterNetMode value.
                                model.InterNetMode = viewModel.InterNetMode;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MORSettingダイアログを表示します。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">発生したイベントデータ</param>
        private void BtnMorSetting_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the row being edited; a sender without one throws on the
            // next line.
            var viewModel = (sender as FrameworkElement).DataContext as ViewModels.AdvancedSettingViewModel;

            // 機器配下に登録するカメラの場合
            List<Logic.DataModel.SettingDataModel.PCMORSettingModel> pcmorList = new List<Logic.DataModel.SettingDataModel.PCMORSettingModel>();

            // An existing list for this channel is handed to the dialog as is; otherwise the
            // dialog starts from a new empty list.
            if (viewModel.ParentDeviceInfo.PcMORInfoList.ContainsKey(viewModel.DeviceInfo.ChannelId))
            {
                pcmorList = viewModel.ParentDeviceInfo.PcMORInfoList[viewModel.DeviceInfo.ChannelId];
            }

            // This placeholder has an empty host and port 0. It is replaced only in the Njcm
            // branch and the matching encoder branch, so Njr parents and other
            // RecorderFixVbrCamera devices open the dialog with it.
            HttpConnection httpConnection = new HttpConnection(string.Empty, 0, false, HttpConnection.AuthenticationType.Digest);
            string equipmentType = string.Empty;
            int camera = 0;
            string camCatalogName = string.Empty;
            string camName = string.Empty;

            SystemSettingModel settingModel = null;
            // System settings supply the HTTP proxy address and port; if they cannot be read, the
            // dialog is not opened.
            if (ASDBRemoteObjectManager.Instance.ASDB.GetSystemSetting(ref settingModel) != ErrorCode.OK)
            {
                APLog.Print("EquipmentCatalogSetting.GetEquipmentCatalogSetting()", APLog.LogLevel.Error, "設定取得失敗");
                return;
            }

            // Parent types other than the three listed return without opening the dialog.
            switch (viewModel.ParentDeviceInfo.EquipmentType)
            {
                case EquipmentSettingType.Njcm:
                    // When Live equals 1, the connection goes through the parent recorder's
                    // address at port 60000 plus the channel, so channel 3 uses 60003, with the
                    // camera's own credentials. Any other Live value connects directly to the
                    // camera's IP address and HTTP port.
                    if (viewModel.Live == 1)
                    {
                        // nameof turns the enum member into its name as a string, which is what
                        // MORSettingWindow receives as the equipment type.
                        equipmentType = nameof(EquipmentCatalogSettingInner.RecordCamType.Recorder);
                        camera = viewModel.DeviceInfo.ChannelId;
                        camCatalogName = viewModel.ParentDeviceInfo.RecorderInfo.CatalogName;
						httpConnection = new HttpConnection(
							viewModel.ParentDeviceInfo.IpAddress,
							60000 + viewModel.DeviceInfo.ChannelId,
							settingModel.HttpProxyAddress,
							settingModel.HttpProxyPortNo,
							viewModel.ParentDeviceInfo.ProxyFlag,
							viewModel.DeviceInfo.CameraLogId,
							SecureStringConverter.Encode(viewModel.DeviceInfo.CameraLogPass),
							viewModel.ParentDeviceInfo.SslFlag,
							viewModel.DeviceInfo.Authentication);

					}
					else
					{
						equipmentType = nameof(EquipmentCatalogSettingInner.RecordCamType.Camera);
						camera = viewModel.DeviceInfo.ChannelId;
						camCatalogName = viewModel.DeviceInfo.CatalogName;
						httpConnection = new HttpConnection(
							viewModel.DeviceInfo.IPAddress,
							viewModel.DeviceInfo.HttpPortNo,
							settingModel.HttpProxyAddress,
							settingModel.HttpProxyPortNo,
							viewModel.ParentDeviceInfo.ProxyFlag,
							viewModel.DeviceInfo.CameraLogId,
							SecureStringConverter.Encode(viewModel.DeviceInfo.CameraLogPass),
							viewModel.ParentDeviceInfo.SslFlag,
							viewModel.DeviceInfo.Authentication);

					}
                    break;
                case EquipmentSettingType.Njr:
                    break;
                case EquipmentSettingType.RecorderFixVbrCamera:
                    // Only catalog names containing either of these two substrings are handled as
                    // encoders: they use the encoder channel and the recorder's address, port,
                    // login and authentication.
                    if (viewModel.DeviceInfo.CatalogName.Contains("GXE500") ||
                        viewModel.DeviceInfo.CatalogName.Contains("GXE100"))
                    {
                        equipmentType = nameof(EquipmentCatalogSettingInner.RecordCamType.Encoder);
                        camera = viewModel.DeviceInfo.EncChannelId;
                        camCatalogName = viewModel.ParentDeviceInfo.RecorderInfo.CatalogName;
						httpConnection = new HttpConnection(
							viewModel.ParentDeviceInfo.IpAddress,
							viewModel.ParentDeviceInfo.HttpPort,
							settingModel.HttpProxyAddress,
							settingModel.HttpProxyPortNo,
							viewModel.ParentDeviceInfo.ProxyFlag,
							viewModel.ParentDeviceInfo.RecorderInfo.EquipmentLoginId,
							SecureStringConverter.Encode(viewModel.ParentDeviceInfo.RecorderInfo.EquipmentLoginPass),
							viewModel.ParentDeviceInfo.SslFlag,
							(HttpConnection.AuthenticationType)viewModel.ParentDeviceInfo.Authentication);
					}
                    break;
                default:
                    return;
            }

            // The camera name is read on every path that reaches the dialog, whatever the branch.
            camName = viewModel.DeviceInfo.CameraName;

			// MORSettingWindow作成
			MORSettingWindow mor = new MORSettingWindow(pcmorList, equipmentType, camera, camCatalogName, httpConnection, camName);
            // The dialog is modal, owned by this window and centred on it.
            mor.Owner = this;
            mor.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            mor.ShowDialog();

            // The edited list is stored only when the dialog returns true. It is added under the
            // channel ID or replaces the existing entry, so cancelling leaves the parent's
            // dictionary unchanged.
            if (mor.DialogResult == true)
            {
                if (!viewModel.ParentDeviceInfo.PcMORInfoList.ContainsKey(viewModel.DeviceInfo.ChannelId))
                {
                    viewModel.ParentDeviceInfo.PcMORInfoList.Add(viewModel.DeviceInfo.ChannelId, mor.PCMORInfoList);
                }
                else
                {
                    viewModel.ParentDeviceInfo.PcMORInfoList[viewModel.DeviceInfo.ChannelId] = mor.PCMORInfoList;
                }
            }
        }

        /// <summary>
        /// [OK]ボタン選択時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングされたイベントの発生をハンドルするクラス</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            //入力チェック
            if (this.CheckInputItem() == false)
            {
                // CheckInputItem has already flagged the failing cells on each row; one generic
                // warning is shown and the dialog stays open for correction.
                ASMMessageBox messageWindow = new ASMMessageBox(MessageResource.COM_MSG_TEXT_OUTOFUSE, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, this);
                messageWindow.ShowDialog();
                return;
            }

            // レコーダー登録の時はレコーダー配下の先頭を削除する
            if (this._isRecorder == true)
            {
                (this.DeviceSettingArea.DataContext as ObservableCollection<AdvancedSettingViewModel>).RemoveAt(0);
            }

            // For recorder registration, the master row inserted at index 0 has just been removed,
            // so the caller's collection holds only camera rows when the dialog closes.
            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// [キャンセル]ボタン選択時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">ルーティングされたイベントの発生をハンドルするクラス</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // A false DialogResult tells the caller to discard the edits, although the rows were
            // already changed in place while editing.
            DialogResult = false;
            Close();
        }

		/// <summary>
		/// [認証の選択]値変更通知
		/// </summary>
		/// <param name="sender">送信元</param>
		private void Authentication_SelectionChanged(AdvancedSettingViewModel sender)
		{
			// This callback is registered only on the master row. The ItemsSource must be
			// enumerable as view models, otherwise the foreach throws on null.
			var dataGrid = DataGridEquipmentList.ItemsSource as IEnumerable<AdvancedSettingViewModel>;
			// The master's authentication is copied to every non-master row whose authentication
			// cell is enabled; unlike the other propagations, it does not check the target row's
			// list.
			foreach (var item in dataGrid)
			{
				// マスタじゃない かつ 入力可
				if ((item.IsMaster == false) && (item.AuthenticationIsEnabled == NumberOfValueEnum.ENABLE_ON))
				{
					// 値を反映
					item.Authentication = sender.Authentication;
				}
			}
		}

        /// <summary>
        /// 設定初期化処理
        /// </summary>
        /// <param name="cameras">レコーダ配下のカメラ情報</param>
        /// <param name="isRecorder">レコーダ登録か否か</param>
        private void InitializeSetting(ObservableCollection<AdvancedSettingViewModel> cameras, bool isRecorder)
        {
            // レコーダー登録の場合
            if (isRecorder)
            {
                // レコーダー設定用の行を使用する時
                AdvancedSettingViewModel record = new AdvancedSettingViewModel();
                // IsMaster marks this row as the source for propagation, and CheckInputItem skips
                // it.
                record.IsMaster = true;

                // LIVE画像取得先(使用ポート)
                record.LiveItem = new DataTable();
                // The live-target list offers only Port and CGI, with Port preselected.
                record.LiveItem.Columns.Add("Text", typeof(string));
                record.LiveItem.Columns.Add("Value", typeof(int));
                record.LiveItem.Rows.Add(MessageResource.EQP_CTL_GETTARGET_1, (int)AdvancedSettingViewModel.LiveTargetType.Port);
                record.LiveItem.Rows.Add(MessageResource.EQP_CTL_GETTARGET_20, (int)AdvancedSettingViewModel.LiveTargetType.CGI);
                record.Live = (int)AdvancedSettingViewModel.LiveTargetType.Port;

                // 高画質モード
                record.StreamTypeItem = new DataTable();
                record.StreamTypeItem.Columns.Add("Text", typeof(string));
                record.StreamTypeItem.Columns.Add("Value", typeof(int));
                record.StreamTypeItem.Rows.Add(MessageResource.EQP_CTL_STREAM_MODE_1, NumberOfValueEnum.STREAM_TYPE_VALUE1);
                record.StreamTypeItem.Rows.Add(MessageResource.EQP_CTL_STREAM_MODE_2, NumberOfValueEnum.STREAM_TYPE_VALUE2);
                record.StreamTypeItem.Rows.Add(MessageResource.EQP_CTL_STREAM_MODE_3, NumberOfValueEnum.STREAM_TYPE_VALUE3);
                record.StreamTypeItem.Rows.Add(MessageResource.EQP_CTL_STREAM_MODE_4, NumberOfValueEnum.STREAM_TYPE_VALUE4);
                record.StreamTypeItem.Rows.Add(MessageResource.EQP_CTL_STREAM_MODE_5, NumberOfValueEnum.STREAM_TYPE_VALUE5);
                // The stream mode list has five entries, and the master row starts at the literal
                // value 2.
                record.StreamType = 2;

                // LIVE画像取得先
                record.InterNetModeItem = new DataTable();
                record.InterNetModeItem.Columns.Add("Text", typeof(string));
                record.InterNetModeItem.Columns.Add("Value", typeof(int));
                record.InterNetModeItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0045, (int)AdvancedSettingViewModel.InternetModeType.CGI);
                record.InterNetModeItem.Rows.Add(SettingResource.ADVANCED_SETTING_INNER_SETUP_RECORDING_0046, (int)AdvancedSettingViewModel.InternetModeType.IP);
                // The internet-mode list offers CGI and IP, with CGI preselected.
                record.InterNetMode = (int)AdvancedSettingViewModel.InternetModeType.CGI;

                // 認証
                int authenticationIsEnabled = 0;
                int authentication = 0;
                // Called with an Unknown equipment type and empty strings; both the enable flag
                // and the selected value come back through ref.
                record.AuthenticationItem = Assistants.DeviceSettingAssistant.GetAuthenticationItem(EquipmentSettingType.Unknown, string.Empty, string.Empty, true, true, ref authenticationIsEnabled, ref authentication);
                record.Authentication = authentication;
                // After these values are set, the row gets the authentication callback and is
                // inserted at index 0 of cameras, which puts it first in the grid; OkButton_Click
                // later removes it.
                record.AuthenticationIsEnabled = authenticationIsEnabled;

                // 認証の選択値変更処理追加
                record.Authentication_ValueChanged = Authentication_SelectionChanged;

                // 配下リストの先頭にレコーダー設定用の行を追加する
                cameras.Insert(0, record);
            }
            else
            {
                // レコーダー登録ではない時
                // LIVE画像取得先を使用ポートにする
                foreach (AdvancedSettingViewModel cam in cameras)
                {
                    // Outside recorder registration, no master row is added and every row's live
                    // target is reset to Port.
                    cam.Live = (int)AdvancedSettingViewModel.LiveTargetType.Port;
                }
            }

            // All later handlers find the rows by casting DeviceSettingArea.DataContext back to
            // this collection.
            this.DeviceSettingArea.DataContext = cameras;

            // 自動トラッキング表示/非表示
            if ((int)ConstantManager.Lineup == (int)ProductLineup.VR290)
            {
                // For the one ProductLineup value checked here, the auto-tracking column is
                // hidden.
                dgAutoTrack.Visibility = Visibility.Hidden;
            }

            // PC-MORの表示/非表示
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.PcMor))
            {
                // Without the PcMor option, all four related columns are hidden.
                MorColomn.Visibility = Visibility.Hidden;
                MorSettingColomn.Visibility = Visibility.Hidden;
                MorInitColomn.Visibility = Visibility.Hidden;
                MorNormalColomn.Visibility = Visibility.Hidden;
            }

            // 機能が有効かどうかで分岐
            if (PCMORComponent.Instance.PCMORLearningTimefromSettingSoftware == 0)
            {
                // When the learning time setting is 0, the two learning columns are hidden even if
                // the option is licensed.
                MorInitColomn.Visibility  = Visibility.Hidden;
                MorNormalColomn.Visibility = Visibility.Hidden;
			}

			// オプション機能の表示/非表示
			if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.Zentelix))
            {
                ZentelixColomn.Visibility = Visibility.Hidden;
            }

            // 中国語の場合は、暗号化列を表示しない
            if (RegistryRemoteObjectManager.Instance.ASDB.GetStringRegistry("ASM300_Setting", "LanguageDefault").Equals("zh-CN"))
            {
                // The language default is read from the registry and compared with "zh-CN" using
                // ordinal, case-sensitive Equals.
                SSLColumn.Visibility = Visibility.Hidden;
            }

            // レコーダー登録でない場合、使用ポート、機器の種類、機器IP予約アドレス3-5、LIVE画像取得先、LIVE画像取得時の暗号化通信、自動トラッキング、連動カメラ、AV送出タイミング補正を非表示にする。
            if (!isRecorder)
            {
                // Outside recorder registration, ten recorder-only columns are hidden, including
                // some already hidden above.
                dgIpAddr.Visibility = Visibility.Hidden;
                dgPort.Visibility = Visibility.Hidden;
                dgModel.Visibility = Visibility.Hidden;
                dgLiveTarget.Visibility = Visibility.Hidden;
                dgInternetMode.Visibility = Visibility.Hidden;
                SSLColumn.Visibility = Visibility.Hidden;
                dgAutoTrack.Visibility = Visibility.Hidden;
                ZentelixColomn.Visibility = Visibility.Hidden;
                dgLinkedCamera.Visibility = Visibility.Hidden;
                dgAvTimingCorrect.Visibility = Visibility.Hidden;
			}

            // Every row, including the master row inserted above, gets the four selection
            // callbacks.
            foreach (AdvancedSettingViewModel c in cameras)
            {
                // 送信カラーモードアイテム作成
                c.Compression_ValueChanged = this.CompressionComboBox_SelectionChanged;

                // LIVE画像取得先(使用ポート)アイテム作成
                c.LiveTarget_ValueChanged = this.LiveTargetComboBox_SelectionChanged;

                // 高画質モードアイテム作成
                c.StreamType_ValueChanged = this.StreamTypeComboBox_SelectionChanged;

                // LIVE画像取得先アイテム作成
                c.InternetMode_ValueChanged = this.InternetModeComboBox_SelectionChanged;

                // 注）以下の値はレコーダ下の場合のみ表示するため、真正面カメラが入り込んでいた場合は
                // 子機として認識してしまないように対応
                if (c.InterNetMode != (int)AdvancedSettingViewModel.InternetModeType.CGI && c.InterNetMode != (int)AdvancedSettingViewModel.InternetModeType.IP)
                {
                    // Any internet mode other than CGI or IP, for example an unset value, is
                    // normalised to CGI.
                    c.InterNetMode = (int)AdvancedSettingViewModel.InternetModeType.CGI;
                }

                // Rows with CameraType 23 lose their camera type, live target and compression
                // lists.
                if (c.CameraType == 23)
                {
                    // 真正面カメラが入り込んでいた場合は
                    // 子機として認識してしまないように対応
                    c.CameraTypeItem = null;
                    c.LiveItem = null;
                    c.CompressionTechnologyItem = null;
                }

                // V-Seriesの場合は「0006248: レコーダー配下のV-Series機器の場合、コンボボックスは非表示」
                if (VSeriesLiveImageSourceModeManager.Instance.ContainsVSeries(c.Model))
                {
                    // 配下V-SeriesはJPEGではないためnull
                    c.JpegResolutionItem = null;
                    // For these models every list whose combo should not appear under a recorder
                    // is cleared.
                    c.GetJpegImageUpdateSpeedItem = null;

                    // 配下V-SeriesはFixedのためnull
                    c.InterNetModeItem = null;

                    // 配下V-SeriesはSSLがEditDisabledのため、カタログ情報取得処理を行わない
                    c.SSLItem = null;

                    // 配下V-SeriesはFixedのためnull
                    c.AutoTrackingItem = null;

                    // 配下V-SeriesはFixedのためnull
                    c.ZentelixItem = null;

                    // 連動カメラはUnSelect
                    c.LinkedCameraItem = null;

                    // AV送出タイミング補正はUnSelect
                    c.AVTimingCorrectionItem = null;
                }
            }

            // レコーダー登録の時に値が設定ができるのであれば固定化にする
            if (isRecorder)
            {
                // A configured value from 0 to 19 sets the frozen column count. Anything outside
                // that range, such as 25, or any exception while reading it, falls back to 4.
                int fixCol = 0;

                try
                {
                    fixCol = ConstantManager.Instance.GetAsInt("ASM300SetupRecorderSettingFixedColumn");

                    if (0 <= fixCol && fixCol <= 19)
                    {
                        this.DataGridEquipmentList.FrozenColumnCount = fixCol;
                    }
                    else
                    {
                        this.DataGridEquipmentList.FrozenColumnCount = 4;
                    }
                }
                catch
                {
                    this.DataGridEquipmentList.FrozenColumnCount = 4;
                }
            }
        }

        /// <summary>
        /// Capability情報取得
        /// </summary>
        /// <param name="cameraInfo">カメラ情報</param>
        /// <param name="result">Capability情報取得処理の結果</param>
        /// <returns>True：取得成功または取得不要　False：取得失敗</returns>
        private bool GetCapabilityInfo(AdvancedSettingViewModel cameraInfo, ref Equipments.CatalogInfoCallCgiResult result)
        {
            // 戻り値
            bool ret = false;

            // カタログ情報取得
            var equipmentType = EquipmentManager.Instance.GetEquipmentType(cameraInfo.DeviceInfo.CatalogName, cameraInfo.DeviceInfo.VersionNo);
            // Only the exact string "False" from bool.FalseString skips the probe; any other
            // value, including "false", proceeds.
            string catalogldKey = equipmentType.GetInfo("CapabilityInfo");

            // Capability情報取得対象外の場合は、処理しない
            if (bool.FalseString == catalogldKey)
            {
                ret = true;
                return ret;
            }

            // Capability情報取得開始
            APLog.Print("ASM300", APLog.LogLevel.Info, "AdvancedSettingInnerSetupRecording.GetCapabilityInfo() レコーダー下カメラのCapability情報取得開始");
            // Only ENABLE_ON means SSL; every other SSL value becomes false.
            bool ssl = false;

            // 0005116: 機器登録(編集)の高度な設定で、SSL通信がオーバーフローして例外発生する。
            if (cameraInfo.SSL == NumberOfValueEnum.ENABLE_ON)
            {
                ssl = true;
            }
            else
            {
                ssl = false;
            }

            // The probe connects directly to the row's IP address and port, with no proxy, using
            // the camera's credentials and the row's authentication cast from int.
            HttpConnection httpConnection = new HttpConnection(
				cameraInfo.IPAddress,
				cameraInfo.PortNumber,
                null,
                0,
                false,
                cameraInfo.DeviceInfo.CameraLogId,
                SecureStringConverter.Encode(cameraInfo.DeviceInfo.CameraLogPass),
                ssl,
                (HttpConnection.AuthenticationType)cameraInfo.Authentication);

            // A null reply means the device did not answer: the method returns false and result
            // keeps the caller's value.
            Equipments.GetInfoData info = Equipments.Common.GetInfoCgiSender.SendGetInfoCgiForCapability(httpConnection);

            // 機器が応答を返した場合
            if (info != null)
            {
                // 戻り値作成
                result = info.Result;

                // Any result other than OK returns false, and the caller sees that result.
                if (info.Result == Equipments.CatalogInfoCallCgiResult.OK)
                {
                    // Capability Xmlバージョン
                    float curXmlVersion = CapabilityInfoManager.Instance.GetXmlVersion(cameraInfo.DeviceInfo.DispCatalogName);
                    float tempCurXmlVersion;
                    // If the version text cannot be parsed, tempCurXmlVersion is 0. For example, a
                    // local version of 1.05 against a device reply of "1.08" proceeds, while
                    // "1.03" returns true without fetching anything.
                    float.TryParse(info.Item.Version, out tempCurXmlVersion);

                    if (curXmlVersion >= tempCurXmlVersion)
                    {
                        // 現行バージョン以下のバージョンの場合は処理をしない
                        ret = true;
                        return ret;
                    }
                    else
                    {
                        // 注意！！！バージョン1.09以上を含まれないため、5m対応が入っていない為
                        // 以下は暫定処理5mの全方位カメラの場合

                        if (FishEyeCameraManager.Instance.Is5mFisheyeCamera(cameraInfo.DeviceInfo.DispCatalogName))
                        {
                            // 処理終了
                            APLog.PrintEx("※※※", APLog.LogLevel.Info, "5M全方位カメラ用暫定処理");
                            // For cameras that Is5mFisheyeCamera matches, the newer version is not
                            // fetched and the method reports success.
                            ret = true;
                            return ret;
                        }

                        // 差し替え用にバージョンを取得
                        cameraInfo.DeviceInfo.VersionNo = info.Item.Version;

                        // Capability情報取得(CGI)
                        CapabilityInfoItem model = Equipments.Common.CapabilityCgiSender.Send(httpConnection);

                        // VersionNo has already been replaced by the device's version, even if
                        // this second request returns null or fails.
                        if (model != null)
                        {
                            if (model.Result == CapabilityCgiResult.OK)
                            {
                                // Capabilityのデータにカメラのデータが含まれているか判定
                                if (CapabilityInfoCommon.CheckCamera(model.ConvertedData) == false)
                                {
                                    // 含まれていない場合は判定終了
                                    APLog.Print("ASM300", APLog.LogLevel.Info, "★Capability情報がカメラ以外の為破棄");
                                    // Data that is not for a camera is discarded and the method
                                    // returns false.
                                    return ret;
                                }

                                // Success requires both default checks. For non-RS485 cameras this
                                // is also the only place the data is registered.
                                if (CapabilityInfoCommon.CheckDefaultPanTiltType(model.ConvertedData) &&
                                    CapabilityInfoCommon.CheckDefaultCompressType(model.ConvertedData))
                                {
                                    // RS485対応カメラ以外の場合のみ追加
                                    if (!checkRS485Camera(cameraInfo.DeviceInfo.DispCatalogName))
                                    {
                                        // Capability情報を仮登録
                                        CapabilityInfoManager.Instance.AddTemp(cameraInfo.DeviceInfo.DispCatalogName, cameraInfo.DeviceInfo.VersionNo, model.Data);
                                    }

                                    ret = true;
                                }

                                // RS485対応カメラの場合は情報を更新
                                if (checkRS485Camera(cameraInfo.DeviceInfo.DispCatalogName))
                                {
                                    // RS485対応項目の有無を判定
                                    if (CapabilityInfoCommon.CheckRS485Function(model.Data))
                                    {
                                        // RS485対応項目が選択されていれば情報を修正
                                        int idx = cameraInfo.DeviceInfo.DispCatalogName.LastIndexOf(RS485CamCatalogNameSub);

                                        // The name ends with the suffix when its last occurrence
                                        // starts at Length minus 7. For example, "ABC" gives -1
                                        // against -4, so "(RS485)" is appended, while "ABC(RS485)"
                                        // gives 3 against 3 and is left as is.
                                        if (cameraInfo.DeviceInfo.DispCatalogName.Length - RS485CamCatalogNameSub.Length != idx)
                                        {
                                            cameraInfo.DeviceInfo.DispCatalogName += RS485CamCatalogNameSub;
                                        }
                                    }
                                    else
                                    {
                                        // RS485対応項目が選択されていなければ情報を修正
                                        int idx = cameraInfo.DeviceInfo.DispCatalogName.LastIndexOf(RS485CamCatalogNameSub);

                                        if (cameraInfo.DeviceInfo.DispCatalogName.Length - RS485CamCatalogNameSub.Length == idx)
                                        {
                                            // For example, "ABC(RS485)" becomes "ABC" when the
                                            // device reports no RS485 function.
                                            cameraInfo.DeviceInfo.DispCatalogName = cameraInfo.DeviceInfo.DispCatalogName.Substring(0, cameraInfo.DeviceInfo.DispCatalogName.Length - RS485CamCatalogNameSub.Length);
                                        }
                                    }

                                    // RS485テーブルは触らずに、差し替え登録
                                    CapabilityInfoManager.Instance.Delete(cameraInfo.DeviceInfo.DispCatalogName, cameraInfo.DeviceInfo.VersionNo);
                                    // The entry is deleted and added again under the possibly
                                    // renamed catalog name and the new version; ret is not changed
                                    // by this step.
                                    CapabilityInfoManager.Instance.AddTemp(cameraInfo.DeviceInfo.DispCatalogName, cameraInfo.DeviceInfo.VersionNo, model.Data);
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// カタログにRS485が選択されているのかを判定する
        /// </summary>
        /// <param name="dispCatalogName">表示用カタログ名</param>
        /// <returns>true：あり false：なし</returns>
        private bool checkRS485Camera(string dispCatalogName)
        {
            // RS485対応カメラテーブル初期化
            RS485Camera.Instance.Load();

            // The camera table is reloaded on every call, and GetCapabilityInfo calls this method
            // more than once per probe.
            bool ret = false;

            // RS485対応カメラテーブル取得
            var RS485Cameras = RS485Camera.Instance.RS485CameraCollection();

            // カメラテーブルのカタログ名＋（RS485）
            foreach (var name in RS485Cameras)
            {
                // This is a substring test, so a table entry "XY" matches both "XY" and
                // "XY(RS485)"; the first match ends the search.
                if (dispCatalogName.Contains(name))
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 入力チェック処理を行う
        /// </summary>
        /// <returns>true:正常値 false:異常値</returns>
        private bool CheckInputItem()
        {
            // 戻り値
            bool ret = true;

            // チェック対象データを取得
            ObservableCollection<AdvancedSettingViewModel> ccModels = this.DeviceSettingArea.DataContext as ObservableCollection<AdvancedSettingViewModel>;

            // Every non-master row is checked with no early exit, so all error flags are refreshed
            // for the grid even after a failure.
            foreach (AdvancedSettingViewModel model in ccModels)
            {
                // マスター以外の場合
                if (model.IsMaster == false)
                {
                    // チェック結果を作成
                    bool isCheckNgIp = false;
                    bool isCheckNgHostName = false;

                    // ネットワークアドレスのNULLチェックのみ行う。
                    if (String.IsNullOrEmpty(model.IPAddress))
                    {
                        isCheckNgIp = true;
                    }

                    IPAddress ip = null;

                    // IPアドレスとしての妥当性チェックを行う
                    if (!IPAddress.TryParse(model.IPAddress, out ip))
                    {
                        isCheckNgIp = true;
                    }

                    if (!Assistants.DeviceSettingAssistant.CheckHostName(model.IPAddress))
                    {
                        isCheckNgHostName = true;
                    }

                    // A row is flagged only when the value is neither a parseable IP address nor a
                    // host name that CheckHostName accepts, so a host name such as "cam01" can
                    // pass.
                    if (isCheckNgIp && isCheckNgHostName)
                    {
                        model.IsInputErrorIp = true;
                        ret = false;
                    }
                    else
                    {
                        model.IsInputErrorIp = false;
                    }

                    // ポート番号チェック
                    CheckInputString check = new CheckEquipmentHttpPortNo(model.PortNumber.ToString(), 1, 5);

                    // The port is checked as text by CheckEquipmentHttpPortNo with the arguments 1
                    // and 5.
                    if (!check.CheckInputData())
                    {
                        model.IsInputErrorPort = true;
                        ret = false;
                    }
                    else
                    {
                        model.IsInputErrorPort = false;
                    }

                    // 機器名
                    CheckInputString checkData;

                    // レコーダー登録の場合
                    if (this._isRecorder)
                    {
                        // In recorder registration the title may be empty (length 0 to 60);
                        // otherwise at least one character is required.
                        checkData = new CheckInputStringLength(model.AsmCameraTitle, 0, 60);
                    }
                    else
                    {
                        checkData = new CheckInputStringLength(model.AsmCameraTitle, 1, 60);
                    }

                    if (!checkData.CheckInputData())
                    {
                        model.IsInputErrorTitle = true;
                        ret = false;
                    }
                    else
                    {
                        model.IsInputErrorTitle = false;
                    }
                }
            }

            // ret is false if any row failed any check.
            return ret;
        }
	}
}
