/*
 * Registers a new external recording device or edits an existing one through a dialog whose save
 * path depends on an earlier device-info fetch. The add constructor starts from default settings,
 * and the edit constructor starts from a passed model and keeps a snapshot of its cameras. The
 * fetch button validates the connection fields, then runs the catalog fetch behind a progress
 * window. Its completion handler stores the catalog and judges the result, and SetEquipmentModel
 * then copies the catalog and form values into the working model. Save writes a copy of that model
 * to the database, but only for an admin whose connection fields still match the fetched ones.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Lorvolin.Bus.Asx.FW;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.CgiLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.Setting;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
	/// <summary>
	/// 外部機器（録画装置）登録ウィンドウ
	/// </summary>
	public partial class ExDeviceDecorderRegistWindow : MahApps.Metro.Controls.MetroWindow, IDisposable
	{
		/// <summary>
		/// The one catalog-fetch helper reused by every fetch; after each run, its Result and
		/// EquipmentCatalogInfo are read by the completion handler and JudgeResult.
		/// </summary>
		private EquipmentCatalogSetting _eqCatalogSetteing = new EquipmentCatalogSetting();

		/// <summary>
		/// Working device model: seeded from defaults (add) or the passed model (edit), overwritten
		/// from the fetched catalog and the form after a fetch, and copied into a fresh model on
		/// save.
		/// </summary>
		private EquipmentModel _recorderInfo = new EquipmentModel();

		/// <summary>
		/// Catalog from the most recent fetch that finished without cancellation; it stays null
		/// until then, and SetEquipmentModel reads it only when the fetch flag is true.
		/// </summary>
		private EquipmentCatalogInfo _recorderCatalog;

		/// <summary>
		/// True once the current connection settings have been fetched and judged OK, and true from
		/// the start in edit mode; it gates both the save button and the save path.
		/// </summary>
		private bool _bGetRecorderInfoFlg;

		/// <summary>
		/// Cameras the device had when the dialog opened, keyed by channel (empty in add mode);
		/// read in update mode for camera settings and for the in-use warning check.
		/// </summary>
		private SortedList<int, Logic.DataModel.OperationDataModel.CameraModel> _datCameras = new SortedList<int, Logic.DataModel.OperationDataModel.CameraModel>();

		/// <summary>
		/// Holds AddType (0) or UpdateType (1), fixed by whichever constructor ran; it decides add
		/// versus update in the fetch call, camera defaults and the database write.
		/// </summary>
		private int _EditType;

		/// <summary>
		/// Both constructors set 1, which maps to the camera fetch target and becomes the new
		/// camera's GetTarget in add mode.
		/// </summary>
		private int _getTarget;

		private bool _dispWarning;

		/// <summary>
		/// Progress window for a running fetch; kept in a field so Dispose can release it, and
		/// cleared at the end of each fetch.
		/// </summary>
		private SettingProgressBarWindow pbr;

		private WorkProgressDialog _wpd;

		private const int DEFAULT_HTTP_PORT_NO = 80;

		private const int DEFAULT_FTP_PORT_NO = 21;

		private const string CATALOG_NAME_OTHER = "other";

		private const string DEFAULT_USER_NAME = "";

		private const string DEFAULT_PASSWORD = "";

		private const int AddType = 0;

		private const int UpdateType = 1;

		/// <summary>外部機器（録画装置）タイプ ：録画装置</summary>
		public const int ItemTypeRecorder = 1;

		/// <summary>
		/// Normal and error backgrounds for validated inputs; the check methods switch a field
		/// between them.
		/// </summary>
		private System.Windows.Media.Brush baseBrush = Gui.ASM300AP.Assistants.ResourceAssistant.GetResources("ASMControlBackgroundBrush") as System.Windows.Media.Brush;
		private System.Windows.Media.Brush redBrush = Gui.ASM300AP.Assistants.ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as System.Windows.Media.Brush;


		/// <summary>
		/// Add mode: starts from default settings with no fetch done, so saving stays disabled
		/// until a fetch succeeds.
		/// </summary>
		public ExDeviceDecorderRegistWindow()
		{
			APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "ExDeviceDecorderRegistWindow.ExDeviceDecorderRegistWindow(追加)");
			this.InitializeComponent();
			_EditType = 0;

			_bGetRecorderInfoFlg = false;

			// Defaults must be in the model before InitializeSetting copies it into the controls,
			// or the form would show the empty model.
			this.SetDefaultEquipmentModel();

			_getTarget = 1;

			this.InitializeSetting();

			SaveBtn.IsEnabled = false;


			// The SSL switch is shown only when the license option list lacks the encryption
			// option, and is hidden when that option is present.
			if (!ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.FUNCTION_ENCRYPT))
			{
				this.SslTextBlock.Visibility = Visibility.Visible;
				this.SslSwBtn.Visibility = Visibility.Visible;
			}
			else
			{
				this.SslTextBlock.Visibility = Visibility.Hidden;
				this.SslSwBtn.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Edit mode: uses the caller's model as the working model and treats it as already
		/// fetched, so an admin can save without a new fetch while the connection fields are
		/// unchanged.
		/// </summary>
		public ExDeviceDecorderRegistWindow(EquipmentModel equipment)
		{
			APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "ExDeviceDecorderRegistWindow.ExDeviceDecorderRegistWindow(修正)");
			InitializeComponent();
			_EditType = 1;
			_bGetRecorderInfoFlg = true;
			_recorderInfo = equipment;

			// Snapshot taken before any fetch, because SetEquipmentModelToEquipmentCatalogInfo
			// clears the working model's camera list and later reads this copy by channel.
			foreach (KeyValuePair<int, Logic.DataModel.OperationDataModel.CameraModel> recorderCamera in _recorderInfo.CameraList)
			{
				_datCameras.Add(recorderCamera.Key, recorderCamera.Value);
			}

			_getTarget = 1;

			InitializeSetting();

			// Enabled only for an admin user, since the fetch flag is already true here.
			SaveBtn.IsEnabled = UpdateButtonCheck();

			if (!ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.FUNCTION_ENCRYPT))
			{
				this.SslTextBlock.Visibility = Visibility.Visible;
				this.SslSwBtn.Visibility = Visibility.Visible;
			}
			else
			{
				this.SslTextBlock.Visibility = Visibility.Hidden;
				this.SslSwBtn.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Fills the controls from the working model; both constructors call it after the model is
		/// ready.
		/// </summary>
		private void InitializeSetting()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.MiddleItemEquipmentDecoderRegistForm_Load()");

			DispEquipmentModel();
		}


		/// <summary>
		/// Holds the shared database semaphore for the whole check and write; every early return
		/// still releases it in finally, and the dialog stays open.
		/// </summary>
		private async void SaveBtn_Click(object sender, RoutedEventArgs e)
		{
			await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
			try
			{
				APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.btnSet_Click()");
				// 管理者チェック
				UserDataModel userInfo = null;
				// Only a user whose AdminFlag is non-zero can save; others return with no message.
				ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userInfo);
				if (userInfo.AdminFlag != 0)
				{
					// 取得フラグがTrueかつ値が同じ場合
					if ( 
					    _bGetRecorderInfoFlg
					    && _recorderInfo.IPAddress.Equals(AddressTxt.Text)
					    && AddressTxt.Text.Length > 0
					    && HttpPortNoTxt.Text.Length > 0
					    && _recorderInfo.HttpPortNo.ToString() == HttpPortNoTxt.Text
					    && _recorderInfo.UseHttpFlag == HttpProxySwBtn.IsChecked
					    && _recorderInfo.EquipmentLoginId.Equals(UserNameTxt.Text)
					    && (UserNameTxt.Text.Length > 0)
					    && _recorderInfo.EquipmentLoginPass.Equals(PasswordTxt.Password)
					    && (PasswordTxt.Password.Length > 0)
						&& _recorderInfo.SslFlag == SslSwBtn.IsChecked
					   )
					{
						// On failure, the offending fields are painted red and the dialog stays
						// open.
						if (!CheckRecorderInfoForSetting())
						{
							return;
						}

						// モデル生成
						EquipmentModel dat;
						// Builds a copy of the working model with the form values, so the working
						// model itself is not what gets written.
						SetEquipmentModelToWindow(out dat);
						// DB登録
						if (_EditType == AddType)
						{
							ASDBRemoteObjectManager.Instance.ASDB.AddEquipmentInfo(ref dat);
						}
						else
						{
							ASDBRemoteObjectManager.Instance.ASDB.UpdateEquipmentInfo(ref dat);
						}
					} 
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
			}
			finally
			{
				NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
			}

			// ダイアログをClose
			this.DialogResult = true;
			this.Close();

		}

		/// <summary>
		/// Releases the progress window and the worker dialog if they exist; the progress window
		/// reference is usually already null, because each fetch clears it.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (pbr != null) { pbr.Dispose(); }
				if (_wpd != null) { _wpd.Dispose(); }
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		///  機器情報取得ボタン
		/// </summary>
		private void GetInfoBtn_Click(object sender, EventArgs e)
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.btnGetRecorderInfo_Click()");
			// Validation failure also clears the fetch flag, so save stays blocked after this
			// warning.
			if (!CheckRecorderInfoForEquipmentCatalogSetting())
			{
				MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_OUTOFUSE,
					SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
					MessageBoxButton.OK,
					MessageBoxImage.Warning,
					MessageBoxResult.OK,
					MessageBoxOptions.None);
				_bGetRecorderInfoFlg = false;
				return;
			}

			// 取得確認メッセージ
			if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_BEGINE_GETTING_INFO, "",
				MessageBoxButton.OKCancel,
				MessageBoxImage.Question,
				MessageBoxResult.OK,
				MessageBoxOptions.None) != MessageBoxResult.OK)
			{
				_bGetRecorderInfoFlg = false;
				return;
			}

			// The owner window and its DataContext are dereferenced without a check, so this
			// dialog needs an owner before the fetch button is used.
			Window parent = this.Owner as Window;
			pbr = new SettingProgressBarWindow();
			pbr.ProgressBarTitle = SettingMessageResource.COM_CTL_GETTING_DATA;
			pbr.ContentText = SettingMessageResource.COM_CTL_PROGRESS_GETTING_DATA;
			pbr.Loaded += Window_Loaded;
			pbr.Owner = parent;
			pbr.DataContext = parent.DataContext;
			// When the owner's view model has scale factors, the progress window is sized to
			// match. For example, a width of 400 with ScaleX 1.5 becomes 600.
			var context = parent.DataContext as AsmWindowViewModel;
			if (context != null)
			{
				pbr.Width = pbr.Width * context.ScaleX;
				pbr.Height = pbr.Height * context.ScaleY;
			}
			pbr.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			pbr.ShowActivated = true;

			// _wpdに初期化処理が必要
			_wpd = new WorkProgressDialog();
			// A null IsChecked would throw on this cast, so the switch is expected to hold true or
			// false.
			bool bHttpProxy = ((bool)HttpProxySwBtn.IsChecked == true) ? true : false;

			_wpd.RunWorkerCompleted += _wpd_RunWorkerCompleted;
			// With _getTarget fixed at 1 by both constructors, this always picks the camera target
			// here.
			EquipmentCatalogSetting.GetTarget getTarget = (_getTarget == 1) ? EquipmentCatalogSetting.GetTarget.Camera : EquipmentCatalogSetting.GetTarget.EquipmentSetting;
			EquipmentCatalogSetting.EditType depectEditType = (_EditType == AddType) ? EquipmentCatalogSetting.EditType.ADD_EQUIPMENT : EquipmentCatalogSetting.EditType.UPDATE_EQUIPMENT;
			// The digest-authentication license option selects digest auth; without it, basic auth
			// is used.
			HttpConnection.AuthenticationType enDigestAuthentication = (ConstantManager.OptionList.Contains(Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage.OptionFunction.DECODER_DIGEST_AUTHENTICATION))
				? HttpConnection.AuthenticationType.DIGEST_AUTHENTICATION : HttpConnection.AuthenticationType.BASIC_AUTHENTICATION;

			// Queues the fetch on the worker with the current form values; the port text is parsed
			// here, after validation has checked it.
			_eqCatalogSetteing.BeginGetEquipmentCatalogSetting(
				EquipmentHardwareType.EXDEVICE,
				_wpd,
				AddressTxt.Text,
				int.Parse(HttpPortNoTxt.Text),
				bHttpProxy,
				_recorderInfo,
				getTarget,
				depectEditType,
				UserNameTxt.Text,
				PasswordTxt.Password,
				SslSwBtn.IsChecked,
				enDigestAuthentication
			);
			// SetEquipmentModel reads the flag and catalog that the completion handler sets, so it
			// relies on that handler having run by the time RunWork returns.
			_wpd.RunWork(pbr);
			SetEquipmentModel();

			// Detaches the handler and drops the reference so the next fetch builds a new progress
			// window.
			pbr.Loaded -= Window_Loaded;
			pbr = null;
		}


		/// <summary>
		/// Switches the progress window's render target to software-only rendering once the window
		/// has a handle.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Window window = sender as Window;
			// Reads as window != null.
			if (window == null == false)
			{
				var hs = PresentationSource.FromVisual(window) as System.Windows.Interop.HwndSource;
				System.Windows.Interop.HwndTarget ht = hs.CompositionTarget;
				if (ht.RenderMode != System.Windows.Interop.RenderMode.SoftwareOnly)
				{
					ht.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
				}
			}
		}

		/// <summary>
		/// 更新ボタン 新規:false 更新:true 
		/// </summary>
		private bool UpdateButtonCheck()
		{
			// Returns true only when a fetch has succeeded (or in edit mode) and the logged-on
			// user's AdminFlag is non-zero.
			if (_bGetRecorderInfoFlg)
			{
				UserDataModel userInfo = null;
				ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userInfo);
				if (userInfo.AdminFlag == 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Runs when the fetch worker finishes, and sets the fetch flag that SetEquipmentModel
		/// checks next.
		/// </summary>
		private void _wpd_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm._wpd_RunWorkerCompleted()");

			if (e.Cancelled)
			{
				// A cancellation without an error is a user cancel: it shows a notice and clears
				// the flag. A cancellation carrying an error is rethrown from this handler.
				if (e.Error == null)
				{
					// 取得中止メッセージ
					MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_CANCELLED,
						SettingMessageResource.COM_MSG_CAPTION_GETTING_STOP,
						MessageBoxButton.OK,
						MessageBoxImage.Information,
						MessageBoxResult.OK,
						MessageBoxOptions.None);

					_bGetRecorderInfoFlg = false;
					return;
				}
				// 上記以外の場合例外の再送出
				throw e.Error;
			}
			// Kept for SetEquipmentModel and JudgeResult, which compares its display name with the
			// model's.
			_recorderCatalog = _eqCatalogSetteing.EquipmentCatalogInfo;
			// 機器情報取得判定
			_bGetRecorderInfoFlg = JudgeResult();
		}

		/// <summary>
		/// 機器情報再セット
		/// </summary>
		private void SetEquipmentModel()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.SetEquipmentModel()");
			// After a good fetch, this order is required: first the save state, then the catalog
			// data into the model, then the connection values, then the displayed catalog name. On
			// a failed fetch, it only disables saving.
			if (_bGetRecorderInfoFlg)
			{
				SaveBtn.IsEnabled = UpdateButtonCheck();

				// 取得後のデバイスカタログ情報をモデルにセット
				SetEquipmentModelToEquipmentCatalogInfo();

				// 取得後のデバイスDNS名をモデルにセット
				SetEquipmentModelToFormAfterGettingRecorderInfo();

				// デバイスDNS名の編集
				string name = NameChangeManager.Instance.GetAfterName(_recorderCatalog.DispCatalogName);
				EquipmentNameTxt.Text = name;
			}
			else
			{
				SaveBtn.IsEnabled = false;
			}
		}

		/// <summary>
		/// 取得後のデバイスカタログ情報をモデルにセット
		/// </summary>
		private void SetEquipmentModelToEquipmentCatalogInfo()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.SetEquipmentModelToEquipmentCatalogInfo()");
			// Reset each time, so the in-use check below runs after every fetch.
			_dispWarning = false;

			_recorderInfo.CatalogName = _recorderCatalog.CatalogName;
			_recorderInfo.DispCatalogName = _recorderCatalog.DispCatalogName;
			_recorderInfo.EquipmentType = (int)_recorderCatalog.EquipmentType;
			_recorderInfo.MacAddress = _recorderCatalog.MacAddress;
			_recorderInfo.TimeZoneType = (int)_recorderCatalog.SummertimeType;
			// Both arrays are indexed 0 to 9, so the catalog must return at least ten entries
			// each.
			DateTime?[] summerOnDateTimes = _recorderCatalog.GetSummertimeOnDateTimes();
			DateTime?[] summerOffDateTimes = _recorderCatalog.GetSummertimeOffDateTimes();
			_recorderInfo.SummerOnDateTime1 = summerOnDateTimes[0];
			_recorderInfo.SummerOnDateTime2 = summerOnDateTimes[1];
			_recorderInfo.SummerOnDateTime3 = summerOnDateTimes[2];
			_recorderInfo.SummerOnDateTime4 = summerOnDateTimes[3];
			_recorderInfo.SummerOnDateTime5 = summerOnDateTimes[4];
			_recorderInfo.SummerOnDateTime6 = summerOnDateTimes[5];
			_recorderInfo.SummerOnDateTime7 = summerOnDateTimes[6];
			_recorderInfo.SummerOnDateTime8 = summerOnDateTimes[7];
			_recorderInfo.SummerOnDateTime9 = summerOnDateTimes[8];
			_recorderInfo.SummerOnDateTime10 = summerOnDateTimes[9];
			_recorderInfo.SummerOffDateTime1 = summerOffDateTimes[0];
			_recorderInfo.SummerOffDateTime2 = summerOffDateTimes[1];
			_recorderInfo.SummerOffDateTime3 = summerOffDateTimes[2];
			_recorderInfo.SummerOffDateTime4 = summerOffDateTimes[3];
			_recorderInfo.SummerOffDateTime5 = summerOffDateTimes[4];
			_recorderInfo.SummerOffDateTime6 = summerOffDateTimes[5];
			_recorderInfo.SummerOffDateTime7 = summerOffDateTimes[6];
			_recorderInfo.SummerOffDateTime8 = summerOffDateTimes[7];
			_recorderInfo.SummerOffDateTime9 = summerOffDateTimes[8];
			_recorderInfo.SummerOffDateTime10 = summerOffDateTimes[9];
			_recorderInfo.TimeZone = _recorderCatalog.TimeZone;
			_recorderInfo.VersionNo = _recorderCatalog.Version;
			// Copies the recording-camera value for each terminal numbered 1 to 32.
			_recorderInfo.Terminal1Camera164 = _recorderCatalog.GetTerminalRecordingCamera(1);
			_recorderInfo.Terminal2Camera164 = _recorderCatalog.GetTerminalRecordingCamera(2);
			_recorderInfo.Terminal3Camera164 = _recorderCatalog.GetTerminalRecordingCamera(3);
			_recorderInfo.Terminal4Camera164 = _recorderCatalog.GetTerminalRecordingCamera(4);
			_recorderInfo.Terminal5Camera164 = _recorderCatalog.GetTerminalRecordingCamera(5);
			_recorderInfo.Terminal6Camera164 = _recorderCatalog.GetTerminalRecordingCamera(6);
			_recorderInfo.Terminal7Camera164 = _recorderCatalog.GetTerminalRecordingCamera(7);
			_recorderInfo.Terminal8Camera164 = _recorderCatalog.GetTerminalRecordingCamera(8);
			_recorderInfo.Terminal9Camera164 = _recorderCatalog.GetTerminalRecordingCamera(9);
			_recorderInfo.Terminal10Camera164 = _recorderCatalog.GetTerminalRecordingCamera(10);
			_recorderInfo.Terminal11Camera164 = _recorderCatalog.GetTerminalRecordingCamera(11);
			_recorderInfo.Terminal12Camera164 = _recorderCatalog.GetTerminalRecordingCamera(12);
			_recorderInfo.Terminal13Camera164 = _recorderCatalog.GetTerminalRecordingCamera(13);
			_recorderInfo.Terminal14Camera164 = _recorderCatalog.GetTerminalRecordingCamera(14);
			_recorderInfo.Terminal15Camera164 = _recorderCatalog.GetTerminalRecordingCamera(15);
			_recorderInfo.Terminal16Camera164 = _recorderCatalog.GetTerminalRecordingCamera(16);
			_recorderInfo.Terminal17Camera164 = _recorderCatalog.GetTerminalRecordingCamera(17);
			_recorderInfo.Terminal18Camera164 = _recorderCatalog.GetTerminalRecordingCamera(18);
			_recorderInfo.Terminal19Camera164 = _recorderCatalog.GetTerminalRecordingCamera(19);
			_recorderInfo.Terminal20Camera164 = _recorderCatalog.GetTerminalRecordingCamera(20);
			_recorderInfo.Terminal21Camera164 = _recorderCatalog.GetTerminalRecordingCamera(21);
			_recorderInfo.Terminal22Camera164 = _recorderCatalog.GetTerminalRecordingCamera(22);
			_recorderInfo.Terminal23Camera164 = _recorderCatalog.GetTerminalRecordingCamera(23);
			_recorderInfo.Terminal24Camera164 = _recorderCatalog.GetTerminalRecordingCamera(24);
			_recorderInfo.Terminal25Camera164 = _recorderCatalog.GetTerminalRecordingCamera(25);
			_recorderInfo.Terminal26Camera164 = _recorderCatalog.GetTerminalRecordingCamera(26);
			_recorderInfo.Terminal27Camera164 = _recorderCatalog.GetTerminalRecordingCamera(27);
			_recorderInfo.Terminal28Camera164 = _recorderCatalog.GetTerminalRecordingCamera(28);
			_recorderInfo.Terminal29Camera164 = _recorderCatalog.GetTerminalRecordingCamera(29);
			_recorderInfo.Terminal30Camera164 = _recorderCatalog.GetTerminalRecordingCamera(30);
			_recorderInfo.Terminal31Camera164 = _recorderCatalog.GetTerminalRecordingCamera(31);
			_recorderInfo.Terminal32Camera164 = _recorderCatalog.GetTerminalRecordingCamera(32);


			// カメラ情報取得
			string cameraName = null;
			// When the model holds exactly one camera, its existing name is kept and reused for
			// the rebuilt camera; otherwise, the catalog's camera title is used.
			if (_recorderInfo.CameraList.Count == 1)
			{
				// DNS名に合わせて、カメラ名１を再設定する
				foreach (var cameraInfo in _recorderInfo.CameraList)
				{
					cameraName = cameraInfo.Value.CameraName;
				}
			}
			// The list is rebuilt from the catalog, so only the first catalog camera remains
			// afterward.
			_recorderInfo.CameraList.Clear();

			CameraCatalogInfo equipmentCatalogInfo = _recorderCatalog.CameraCatalogInfoCollection[0];
			Logic.DataModel.OperationDataModel.CameraModel cameraData = new Logic.DataModel.OperationDataModel.CameraModel();

			// Add mode takes pan-tilt, compression, stream, resolution and frame-rate defaults for
			// the device's catalog name and version.
			if (_EditType == AddType)
			{
				cameraData.PanTiltType = System.Convert.ToInt32(FW.Equipments.EquipmentManager.Instance.GetEquipmentType(_recorderInfo.CatalogName, _recorderInfo.VersionNo).GetInfo("DefaultPanTiltType"));
				cameraData.CompressType = (int)CatalogInfoCommon.GetDefaultCompressType(_recorderInfo.CatalogName, _recorderInfo.VersionNo);
				cameraData.StreamType = (int)CatalogInfoCommon.GetDefaultStreamType(_recorderInfo.CatalogName, _recorderInfo.VersionNo);
				// Only H264 takes the catalog's default resolution; any other compression type
				// gets Full.
				if (cameraData.CompressType == (int)EquipmentManage.CompressType.H264)
				{
					cameraData.ResolutionType = (int)CatalogInfoCommon.GetDefaultResolutionType(_recorderInfo.CatalogName, _recorderInfo.VersionNo);
				}
				else
				{
					cameraData.ResolutionType = (int)EquipmentManage.ResolutionType.Full;
				}
				cameraData.FrameRate = CatalogInfoCommon.GetDefaultFrameRate(_recorderInfo.CatalogName, _recorderInfo.VersionNo);
				cameraData.GetTarget = _getTarget;
			}
			else
			{
				// Update mode carries the old settings over by channel, so the snapshot must
				// contain the fetched camera's channel.
				cameraData.PanTiltType = _datCameras[equipmentCatalogInfo.Channel].PanTiltType;
				cameraData.GetTarget = _datCameras[equipmentCatalogInfo.Channel].GetTarget;
				cameraData.CompressType = _datCameras[equipmentCatalogInfo.Channel].CompressType;
				cameraData.ResolutionType = _datCameras[equipmentCatalogInfo.Channel].ResolutionType;
				cameraData.FrameRate = _datCameras[equipmentCatalogInfo.Channel].FrameRate;
				cameraData.StreamType = _datCameras[equipmentCatalogInfo.Channel].StreamType;
			}

			cameraData.ChannelId = equipmentCatalogInfo.Channel;

			if (cameraName == null)
			{
				cameraData.CameraName = equipmentCatalogInfo.CameraTitle;
			}
			else
			{
				cameraData.CameraName = cameraName;
			}

			cameraData.CatalogName = equipmentCatalogInfo.CatalogName;
			cameraData.DispCatalogName = equipmentCatalogInfo.DispCatalogName;
			// A decoded password or user id that is null or empty is stored as "".
			string tmpPassword = SecureStringConverter.Decode(equipmentCatalogInfo.Password);
			cameraData.CameraLogPass = (string.IsNullOrEmpty(tmpPassword)) ? "" : tmpPassword;
			cameraData.HttpPortNo = equipmentCatalogInfo.Port;
			cameraData.TimeZone = equipmentCatalogInfo.TimeZone;
			cameraData.CameraLogId = (string.IsNullOrEmpty(equipmentCatalogInfo.UserId)) ? "" : equipmentCatalogInfo.UserId;
			cameraData.VersionNo = _recorderInfo.VersionNo;

			int equipmentCatalogInfoChannel = equipmentCatalogInfo.Channel;
			_recorderInfo.CameraList.Add(equipmentCatalogInfoChannel, cameraData);

			// Flags a warning when a camera from before the fetch is missing from the rebuilt list
			// and the database reports it as still in use (a non-zero result).
			if (!_dispWarning)
			{
				foreach (var editCamera in _datCameras)
				{
					// 編集前のカメラが取得後にいない場合、警告表示する
					if (!_recorderInfo.CameraList.ContainsKey(editCamera.Key)
						&& ASDBRemoteObjectManager.Instance.ASDB.ConfirmCameraInfoUsage(editCamera.Value) != 0)
					{
						_dispWarning = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// ウィンドウ内容のモデルセット
		/// </summary>
		private void SetEquipmentModelToWindow(out EquipmentModel dat)
		{
			APLog.Print("ASM300Ap", APLog.LogLevel.INFO, "ExDeviceDecorderRegistWindow.SetEquipmentModelToWindow()");

			// Copy of the working model, with the form values laid over it; the camera at key 1
			// must exist, because its address, port and name are set directly.
			dat = new EquipmentModel(_recorderInfo);
			dat.IPAddress = AddressTxt.Text;
			dat.CameraList[1].IPAddress = AddressTxt.Text;
			dat.HttpPortNo = int.Parse(HttpPortNoTxt.Text);
			dat.CameraList[1].HttpPortNo = int.Parse(HttpPortNoTxt.Text);
			dat.UseHttpFlag = ((bool)HttpProxySwBtn.IsChecked == true) ? true : false;
			dat.EquipmentLoginId = UserNameTxt.Text;
			dat.EquipmentLoginPass = PasswordTxt.Password;
			dat.EquipmentName = EquipmentNameTitleTxt.Text;
			// The single camera's name is replaced with "--" in the saved copy only.
			dat.CameraList[1].CameraName = "--";
			// FTP is turned off and given port 0 in the saved copy, whatever defaults the model
			// held.
			dat.FtpPortNo = 0; // PortNo：指定なし
			dat.UseFtpFlag = false; // FTP通信機能 OFF(未使用)
			dat.SslFlag = ((bool)SslSwBtn.IsChecked == true) ? true : false; // SSL通信機能
			// The working model also takes the SSL choice, so its SslFlag follows the form as
			// well.
			_recorderInfo.SslFlag = ((bool)SslSwBtn.IsChecked == true) ? true : false; // SSL通信機能
			dat.FourStreamMode = 0;
		}

		/// <summary>
		/// 取得したレコーダー色情報をウィンドウ内モデルにセット
		/// </summary>
		private void SetEquipmentModelToFormAfterGettingRecorderInfo()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.SetEquipmentModelToFormAfterGettingRecorderInfo()");
			// Records the connection values used for this fetch; SaveBtn_Click compares the form
			// against these to decide whether the fetch still applies.
			_recorderInfo.IPAddress = AddressTxt.Text;
			// The port text is trimmed before parsing here, but SaveBtn_Click compares it
			// untrimmed.
			_recorderInfo.HttpPortNo = int.Parse(HttpPortNoTxt.Text.Trim());
			_recorderInfo.UseHttpFlag = ((bool)HttpProxySwBtn.IsChecked == true) ? true : false;
			_recorderInfo.EquipmentLoginId = UserNameTxt.Text;
			_recorderInfo.EquipmentLoginPass = PasswordTxt.Password;
			_recorderInfo.SslFlag = ((bool)SslSwBtn.IsChecked == true) ? true : false;
		}

		/// <summary>
		/// 機器情報初期設定
		/// </summary>
		private void SetDefaultEquipmentModel()
		{
			// Add-mode starting values: HTTP port 80, FTP port 21, HTTP proxy, FTP and SSL off,
			// four-stream mode 0, and a resource string as the catalog display name.
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.SetDefaultEquipmentModel()");
			_recorderInfo.IPAddress = DEFAULT_USER_NAME;
			_recorderInfo.HttpPortNo = DEFAULT_HTTP_PORT_NO;
			_recorderInfo.UseHttpFlag = false;
			_recorderInfo.EquipmentLoginId = DEFAULT_USER_NAME;
			_recorderInfo.EquipmentLoginPass = DEFAULT_PASSWORD;
			_recorderInfo.DispCatalogName = Properties.Resources.EX_DEVICE_DECORDER_REGIST_WINDOW_0013;
			_recorderInfo.EquipmentName = DEFAULT_PASSWORD;
			_recorderInfo.FtpPortNo = DEFAULT_FTP_PORT_NO;
			_recorderInfo.UseFtpFlag = false;
			_recorderInfo.SslFlag = false;
			_recorderInfo.FourStreamMode = 0;
		}

		/// <summary>
		/// Copies the working model into the controls; the catalog display name goes through
		/// NameChangeManager before display, and the port is shown in plain decimal.
		/// </summary>
		private void DispEquipmentModel()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.DispEquipmentModel()");
			AddressTxt.Text = _recorderInfo.IPAddress;
			HttpPortNoTxt.Text = _recorderInfo.HttpPortNo.ToString("d");
			HttpProxySwBtn.IsChecked = (_recorderInfo.UseHttpFlag == true) ? true : false;
			UserNameTxt.Text = _recorderInfo.EquipmentLoginId;
			PasswordTxt.Password = _recorderInfo.EquipmentLoginPass;

			// デバイスDNS名の編集
			string name = NameChangeManager.Instance.GetAfterName(_recorderInfo.DispCatalogName);
			EquipmentNameTxt.Text = name;

			EquipmentNameTitleTxt.Text = _recorderInfo.EquipmentName;
			SslSwBtn.IsChecked = (_recorderInfo.SslFlag == true) ? true : false;
		}

		/// <summary>
		/// Turns the fetch result into the fetch flag, showing one message per outcome. Any non-OK
		/// result returns false.
		/// </summary>
		private bool JudgeResult()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.JudgeResult()");

			bool bEnd = false;

			if (_eqCatalogSetteing.Result == EquipmentCatalogSetting.ResultType.OK)
			{
				// In update mode, a fetched device whose catalog display name differs from the
				// stored one is rejected with a notice.
				if (!_recorderInfo.DispCatalogName.Equals(_recorderCatalog.DispCatalogName) && _EditType == UpdateType)
				{
					MessageBox.Show(
						SettingMessageResource.COM_MSG_TEXT_CHANGED_CATALOG, SettingMessageResource.COM_MSG_CAPTION_GETTING_DELETE,
						MessageBoxButton.OK,
						MessageBoxImage.Information,
						MessageBoxResult.OK,
						MessageBoxOptions.None);
					bEnd = false;
				}
				else
				{
					// Without the encryption option, any device except one specific catalog name
					// gets an extra warning before the completion message. The method still
					// returns true in that case.
					if (!ConstantManager.OptionList.Contains(FW.Common.LicenceKeyManage.OptionFunction.FUNCTION_ENCRYPT) 
						&& _eqCatalogSetteing.EquipmentCatalogInfo.DispCatalogName != "WJ-GXD300")
					{
						MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_DECODER,
							SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
							MessageBoxButton.OK,
							MessageBoxImage.Warning,
							MessageBoxResult.OK,
							MessageBoxOptions.None);
							bEnd = false;
					}

					MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_COMPLETE,
						SettingMessageResource.COM_MSG_CAPTION_GETTING_COMPLETE,
						MessageBoxButton.OK,
						MessageBoxImage.Information,
						MessageBoxResult.OK,
						MessageBoxOptions.None);
					bEnd = true;
				}
			}
			else
			{
				// Each known failure type gets its own message; a failure type not listed here
				// shows nothing and still returns false.
				switch (_eqCatalogSetteing.Result)
				{
					case EquipmentCatalogSetting.ResultType.FailVersion:
						MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_VERSION_OF_DECODER,
							SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
							MessageBoxButton.OK,
							MessageBoxImage.Warning,
							MessageBoxResult.OK,
							MessageBoxOptions.None);
						break;

					case EquipmentCatalogSetting.ResultType.FailTimeout:
						MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_ADDRESS_OF_DECODER,
							SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
							MessageBoxButton.OK,
							MessageBoxImage.Warning,
							MessageBoxResult.OK,
							MessageBoxOptions.None);
						break;

					case EquipmentCatalogSetting.ResultType.Fail:
						MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED,
							SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
							MessageBoxButton.OK,
							MessageBoxImage.Warning,
							MessageBoxResult.OK,
							MessageBoxOptions.None);
						break;

					case EquipmentCatalogSetting.ResultType.FailAuth:
						MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION,
							SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
							MessageBoxButton.OK,
							MessageBoxImage.Warning,
							MessageBoxResult.OK,
							MessageBoxOptions.None);
						break;

					case EquipmentCatalogSetting.ResultType.FailAuthenticationType:
						MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_GETTING_FAILED_FOR_AUTHENTICATION_TYPE,
							SettingMessageResource.COM_MSG_CAPTION_GETTING_ERROR,
							MessageBoxButton.OK,
							MessageBoxImage.Warning,
							MessageBoxResult.OK,
							MessageBoxOptions.None);
						break;
				}
				bEnd = false;
			}
			return bEnd;
		}

		/// <summary>
		/// Validates only the fields needed to fetch: address, HTTP port and login name. Every
		/// check runs even after an earlier failure, so all bad fields are marked at once.
		/// </summary>
		private bool CheckRecorderInfoForEquipmentCatalogSetting()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.CheckRecorderInfoForEquipmentCatalogSetting()");
			bool bEnd = true;

			// ＩＰアドレス
			CheckAddress checkAddress = new CheckAddress(AddressTxt.Text, 1, 255);
			string afterIpaddress;
			// When eliminateZero reports a change, its normalized address is written back to the
			// text box before the address is validated.
			if (checkAddress.eliminateZero(out afterIpaddress))
			{
				AddressTxt.Text = afterIpaddress;
			}

			if (!checkAddress.CheckInputData())
			{
				bEnd = false;
				AddressTxt.Background = this.redBrush;
			}
			else
			{
				// A field that passes is reset only if it is currently red, so any other
				// background it has is left alone.
				if (AddressTxt.Background.Equals(this.redBrush))
				{
					AddressTxt.Background = this.baseBrush;
				}
			}

			// ＨＴＴＰポート
			CheckEquipmentHttpPortNo checkHttpPort = new CheckEquipmentHttpPortNo(HttpPortNoTxt.Text, 1, 5);
			if (!checkHttpPort.CheckInputData())
			{
				bEnd = false;
				HttpPortNoTxt.Background = this.redBrush;
			}
			else
			{
				if (HttpPortNoTxt.Background.Equals(this.redBrush))
				{
					HttpPortNoTxt.Background = this.baseBrush;
				}
			}

			// ログイン名
			CheckUserId checkUserId = new CheckUserId(UserNameTxt.Text, 1, 32);
			if (!checkUserId.CheckInputData())
			{
				bEnd = false;
				UserNameTxt.Background = this.redBrush;
			}
			else
			{
				if (UserNameTxt.Background.Equals(this.redBrush))
				{
					UserNameTxt.Background = this.baseBrush;
				}
			}

			return bEnd;
		}

		/// <summary>
		/// Same checks as the fetch validation, plus the device name field that the save copy takes
		/// its EquipmentName from.
		/// </summary>
		private bool CheckRecorderInfoForSetting()
		{
			APLog.Print("SetupAp", APLog.LogLevel.INFO, "MiddleItemEquipmentDecoderRegistForm.CheckRecorderInfoForSetting()");
			bool bEnd = true;

			// ＩＰアドレス
			CheckAddress checkAddress = new CheckAddress(AddressTxt.Text, 1, 255);
			string afterIpaddress;
			if (checkAddress.eliminateZero(out afterIpaddress))
			{
				AddressTxt.Text = afterIpaddress;
			}

			if (!checkAddress.CheckInputData())
			{
				bEnd = false;
				AddressTxt.Background = this.redBrush;
			}
			else
			{
				if (AddressTxt.Background.Equals(this.redBrush))
				{
					AddressTxt.Background = this.baseBrush;
				}
			}

			// ＨＴＴＰポート
			CheckEquipmentHttpPortNo checkHttpPort = new CheckEquipmentHttpPortNo(HttpPortNoTxt.Text, 1, 5);
			if (!checkHttpPort.CheckInputData())
			{
				bEnd = false;
				HttpPortNoTxt.Background = this.redBrush;
			}
			else
			{
				if (HttpPortNoTxt.Background.Equals(this.redBrush))
				{
					HttpPortNoTxt.Background = this.baseBrush;
				}
			}

			// ログイン名
			CheckUserId checkUserId = new CheckUserId(UserNameTxt.Text, 1, 32);
			if (!checkUserId.CheckInputData())
			{
				bEnd = false;
				UserNameTxt.Background = this.redBrush;
			}
			else
			{
				if (UserNameTxt.Background.Equals(this.redBrush))
				{
					UserNameTxt.Background = this.baseBrush;
				}
			}

			// デバイスDNS名
			CheckStringName checkStringName = new CheckStringName(EquipmentNameTitleTxt.Text, 1, 16);
			if (!checkStringName.CheckInputData())
			{
				bEnd = false;
				EquipmentNameTitleTxt.Background = this.redBrush;
			}
			else
			{
				if (EquipmentNameTitleTxt.Background.Equals(this.redBrush))
				{
					EquipmentNameTitleTxt.Background = this.baseBrush;
				}
			}


			return bEnd;
		}
	}
}
