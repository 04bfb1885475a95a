/*
 * Loads the system drawing and playback settings from the "ASM300_Setting" registry section into
 * switches, radio pairs and combo boxes, and writes them back when the user saves.
 * InitializeSetting hides areas by lineup, edition, destination, license and HS mode, fills the
 * combo lists, reads each stored value and ends with KeepInitValue, which snapshots every control.
 * CheckInitValue compares the controls with that snapshot, bolds the labels of changed settings,
 * sets bInitValue and raises SystemUpdateCheck. SaveBtn_Click holds a shared semaphore while it
 * writes each value, notes whether a restart-relevant value changed, saves the section, notifies
 * listeners and takes a new snapshot. The two diagnosis buttons decide whether the 4K and H265
 * hardware decode radios can be chosen at all.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments.Common;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// SystemInnerDrawing.xaml の相互作用ロジック
    /// </summary>
    public partial class SystemInnerDrawing : Grid
    {
        /// <summary>
        /// True when the stored draw mode was GDI (0) at load or at the last save. SaveBtn_Click
        /// reads it to show the restart warning only on a move from GDI to Direct2D, then refreshes
        /// it from the radios.
        /// </summary>
        private bool oldDrawMode;                    //変更前設定内容保持
        /// <summary>
        /// Holds 1 after a passed PC diagnosis, or when DiagnosisResult was stored as 1. It enables
        /// the 4K and normal radios, and SaveBtn_Click writes it to DiagnosisResult.
        /// </summary>
        private int _diagnosisResult;                      //診断結果
        /// <summary>
        /// Same role as _diagnosisResult for H265: it is 1 after a passed H265 check or a stored 1,
        /// it enables the hardware and software radios, and it is saved to H265DiagnosisResult.
        /// </summary>
        private int _diagnosisResultH265;                  //診断結果H265

        /// <summary>カテゴリータイプ.顔候補表示モード</summary>
        private const string CATEGORY_TYPE_FACEOPERATION = "faceOperation";

        /// <summary>
        /// Snapshot of each control as of the last KeepInitValue. CheckInitValue compares the
        /// current controls with these fields to pick which labels to bold. Combo boxes are
        /// compared by SelectedIndex, not by their stored Value.
        /// </summary>
        private int cmbImageDisplayMethodSelectedIndex;
        private int cmbFishEyeSelectedIndex;
        private int cmbFishEyeDecodeEnabledSelectedIndex;
        private bool swBtnSmoothFastPlayModeIsChecked;
        private bool swBtnSmoothViewIsChecked;
        private bool swBtnHalftoneIsChecked;
        private bool swBtnFullrangeIsChecked;
        private bool swBtnAudioIsChecked;
        private int cmbMicVolumeSelectedIndex;
        private bool radioGDIIsChecked;
        private bool radioDirect2DIsChecked;
        private bool radioNormalIsChecked;
        private bool radio4KIsChecked;
        private bool radioSoftwareIsChecked;
        private bool radioHardwareIsChecked;
        private bool radioEquipmentTreeIsChecked;
        private bool radioHierarchyTreeIsChecked;
        private bool radioOneScreenIsChecked;
        private bool radioSelectAreaIsChecked;
        private bool radioDisplayIsChecked;
        private bool radioOriginalIsChecked;
        private int cmbMultiScreenPlayStreamSelectedIndex;
        private bool swImageInfoDisplayIsChecked;
        private int cmbImageInfoDisplayColorSelectedIndex;

        /// <summary>
        /// True when at least one control differs from its snapshot. CheckInitValue sets it,
        /// KeepInitValue and SettingUpdateCheckClear clear it, and SettingUpdateCheck returns it.
        /// </summary>
        private bool bInitValue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SystemInnerDrawing()
        {
            // InitializeComponent must come first, because InitializeSetting reads and sets the
            // XAML controls and ends with a snapshot of them.
            InitializeComponent();
            InitializeSetting();

            UserDataModel dm = null;
            // ユーザー情報取得
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref dm);
            // A non-administrator (AdminFlag 0) can still view and edit the controls, but cannot
            // press save. SaveBtn_Click repeats the check itself.
            if (dm.AdminFlag == 0)
            {
                SaveBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// 保存ボタン　押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The shared semaphore serializes this save with other database access. The finally
            // block releases it on every exit, including the early return for non-administrators
            // and any exception thrown while writing.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                // Set when any compared setting differs from its stored value. At the end it
                // decides between the plain info message and the RebootChild notification.
                var reboot = false;

                // 管理者権限が無い時には、保存できないようにする
                UserDataModel dm = null;
                // ユーザー情報取得
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref dm);

                // The flag is read again at save time instead of relying on the disabled button.
                if (dm.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // oldDrawMode true means the stored mode was GDI, so this warns only on a change
                // from GDI to Direct2D. The warning comes before any value is written, and saving
                // goes on afterwards.
                if ((RadioButtonCheck(this.radioDirect2D) == 1) && (this.oldDrawMode))
                {
                    //メッセージ表示　再起動で反映メッセージ
                    MessageBox.Show(Properties.Resources.TAB_SET_0002_0002_001,
                        Properties.Resources.COMMON_0005,
                        MessageBoxButton.OK,
                        MessageBoxImage.Exclamation);
                }

                // With the Pcmor license option, warns when fisheye splitting (any value other
                // than 0) or smooth fast play is chosen while at least one camera has its PCMOR
                // flag on. The warning is informational and does not stop the save.
                if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.Pcmor))
                {
                    bool bFishEyeCheck = false;
                    bool bSmoothCheck = false;
                    // Starts as null, and C# string concatenation treats null as empty. If both
                    // options are chosen, the message gets two lines, each made of "\n・" and the
                    // label text, and is appended to the warning resource.
                    string message_top = null;

                    // The unboxing cast expects a selected item whose Value column holds an int.
                    if ((int) cmbFishEye.SelectedValue != 0)
                    {
                        message_top += "\n・" + this.txtFishEye.Text;
                        bFishEyeCheck = true;
                    }

                    if (swBtnSmoothFastPlayMode.IsChecked == true)
                    {
                        message_top += "\n・" + this.txtSmoothFastPlayMode.Text;
                        bSmoothCheck = true;
                    }

                    if (bFishEyeCheck || bSmoothCheck)
                    {
                        var pcmorCheck = false;
                        var equipmentModels = new Collection<EquipmentModel>();

                        // The camera scan runs only when the equipment list call returns 0. With
                        // any other return code no warning is shown.
                        if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoList(ref equipmentModels) == 0)
                        {
                            foreach (var model in equipmentModels)
                            {
                                foreach (var item in model.CameraList)
                                {
                                    if (item.Value.PCMOREnableFlag)
                                    {
                                        MessageBox.Show(
                                            SettingMessageResource.COM_MSG_WARNING_PCMOR_FUNCTION + message_top,
                                            Properties.Resources.COMMON_0009, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                        // pcmorCheck also breaks the outer loop, so the warning
                                        // shows once even if several cameras on several devices
                                        // have the flag.
                                        pcmorCheck = true;
                                        break;
                                    }
                                }

                                if (pcmorCheck)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // Most settings below follow the same three steps: read the stored value, write
                // the control's value, and set reboot when the two differ. The read has to come
                // before the write, or the comparison would always match.
                var oldHalftone = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "Halftone");

                // Switches map to 1 when on and 0 when off.
                var clk_halftone = SwitchButtonCheck(swBtnHalftone);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "Halftone",
                    clk_halftone);

                if (oldHalftone != clk_halftone)
                {
                    reboot = true;
                }

                var oldFullrange = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "Fullrange");

                var clkFullrange = SwitchButtonCheck(swBtnFullrange);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "Fullrange",
                    clkFullrange);

                if (oldFullrange != clkFullrange)
                {
                    reboot = true;
                }

                var oldDrawmode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "Drawmode");

                // Stored as 1 for Direct2D and 0 otherwise, which is GDI.
                var clkDrawmode = RadioButtonCheck(this.radioDirect2D);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "Drawmode",
                    clkDrawmode);

                if (oldDrawmode != clkDrawmode)
                {
                    reboot = true;
                }

                var oldMicVolume = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "MicVolume");

                // Stored as the combo's Value column (0 to 2), not as its position in the list.
                var clkMicVolume = (int) cmbMicVolume.SelectedValue;

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "MicVolume",
                    clkMicVolume);

                if (oldMicVolume != clkMicVolume)
                {
                    reboot = true;
                }

                var oldDecodemode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "DecodeMode");

                // 1 when 4K is selected. The mode is compared together with the diagnosis result,
                // so a new diagnosis alone also sets reboot, even if the radio did not move.
                var clkDecodemode = RadioButtonCheck(radio4K);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "DecodeMode", clkDecodemode);

                var oldDiagnosisResult = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "DiagnosisResult");

                // Writes the outcome of the latest PC check, or the loaded value if the check was
                // not run.
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "DiagnosisResult", this._diagnosisResult);

                if (oldDecodemode != clkDecodemode || oldDiagnosisResult != this._diagnosisResult)
                {
                    reboot = true;
                }

                var oldH265decodemode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "H265DecodeMode");

                // 1 when hardware decode is selected. It pairs with _diagnosisResultH265 in the
                // same way DecodeMode pairs with _diagnosisResult.
                var clkH265decodemode = RadioButtonCheck(radioHardware);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "H265DecodeMode", clkH265decodemode);

                var oldH265DiagnosisResult = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "H265DiagnosisResult");

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "H265DiagnosisResult", this._diagnosisResultH265);

                // 設定値が変更されている場合のみメッセージ表示
                if (oldH265decodemode != clkH265decodemode || oldH265DiagnosisResult != this._diagnosisResultH265)
                {
                    reboot = true;
                }

                // HierarchyMode is written without reading the old value, so changing it never
                // sets reboot.
                var clkHierarchymode = RadioButtonCheck(radioHierarchyTree);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "HierarchyMode", clkHierarchymode);

                var oldLivePlay = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "AudioLivePlay");

                var clkLivePlay = SwitchButtonCheck(swBtnAudio);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "AudioLivePlay",
                    clkLivePlay);

                if (oldLivePlay != clkLivePlay)
                {
                    reboot = true;
                }

                var oldImageDisplayMethodMode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "ImageDisplayMethodSetting");

                // Stored as the Value column (0 to 3) of the display method table.
                var clkImageDisplayMethodMode = (int) cmbImageDisplayMethod.SelectedValue;

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "ImageDisplayMethodSetting", clkImageDisplayMethodMode);

                if (oldImageDisplayMethodMode != clkImageDisplayMethodMode)
                {
                    reboot = true;
                }

                // old and clk are reused for the remaining settings, each read and write pair
                // overwriting them.
                int old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "SmoothFastPlay");

                var clk = SwitchButtonCheck(swBtnSmoothFastPlayMode);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "SmoothFastPlay",
                    clk);

                if (old != clk)
                {
                    reboot = true;
                }
                // 魚眼補正分割モード（追加）　
                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "FishEyeDecodeMode");
                // The fisheye split mode stores the Value column, 0 to 4.
                clk = (int) cmbFishEye.SelectedValue;
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "FishEyeDecodeMode",
                    clk);
                //魚眼補正分割モードが変更されている場合のみメッセージ表示
                if (old != (int) cmbFishEye.SelectedValue)
                {
                    reboot = true;
                }
                // 魚眼補正 and 6倍PTZ（追加）　
                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "FishEyeDecodeEnabled");
                // The table lists Value 2 before Value 1, so the stored number is 2 or 1 and never
                // the combo index.
                clk = (int)cmbFishEyeDecodeEnabled.SelectedValue;
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "FishEyeDecodeEnabled",
                    clk);
                if (old != (int)cmbFishEyeDecodeEnabled.SelectedValue)
                {
                    reboot = true;
                }

                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "SmoothView");

                clk = SwitchButtonCheck(swBtnSmoothView);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "SmoothView", clk);

                if (old != clk)
                {
                    reboot = true;
                }

                // カメラ欄複数回に伴うカメラ選択パラメータ動作解除
                var changedDisplayMethod = RadioButtonCheck(radioSelectArea);

                // CameraSelectDisplay is stored as 1 for select-area and 0 for one-screen, with no
                // comparison, so it never sets reboot.
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "CameraSelectDisplay", changedDisplayMethod);

                //スナップ画像保存
                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "ImageSave");

                // 1 saves the original image and 0 the displayed one.
                clk = RadioButtonCheck(radioOriginal);

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "ImageSave", clk);

                if (old != clk)
                {
                    reboot = true;
                }

                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "PlayStreamMode");

                // Multi-screen stream mode stores the Value column, 0 or 1.
                clk = (int) cmbMultiScreenPlayStream.SelectedValue;

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "PlayStreamMode", clk);

                if (old != (int) cmbMultiScreenPlayStream.SelectedValue)
                {
                    reboot = true;
                }

                // The two image info settings do not set reboot. When they change, the new setting
                // is pushed to the open tabs below.
                bool imageInfoDisplayChanged = false, imageInfoDisplayColorChanged = false;
                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "ImageInfoDisplay");

                // Stored as 3 for on and 0 for off. InitializeSetting treats only 3 as on, so any
                // other stored value loads as off.
                clk = swImageInfoDisplay.IsChecked ? 3 : 0;

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting", "ImageInfoDisplay",
                    clk);

                if (old != clk)
                {
                    imageInfoDisplayChanged = true;
                }

                old = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "ImageInfoDisplayColor");

                clk = (int) cmbImageInfoDisplayColor.SelectedValue;

                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                    "ASM300_Setting",
                    "ImageInfoDisplayColor", clk);

                if (old != clk)
                {
                    imageInfoDisplayColorChanged = true;
                }

                // The push is skipped when WebVideoDebugMode is 2, and otherwise happens only when
                // the switch or the color changed.
                if (ConstantManager.Instance.GetAsInt("WebVideoDebugMode") != 2 &&
                    (imageInfoDisplayChanged || imageInfoDisplayColorChanged))
                {
                    // One message object carries the display type and the stored color value, and
                    // it is assigned to the operation tab and to each live tab that exists.
                    var message = new SvSetImageInfoDisplayNtyData
                    {
                        type = swImageInfoDisplay.IsChecked
                            ? SvSetImageInfoDisplayNtyData.ImageInfoDisplayType.DisplayAll
                            : SvSetImageInfoDisplayNtyData.ImageInfoDisplayType.HiddenAll,
                        displayColor = (int) cmbImageInfoDisplayColor.SelectedValue
                    };

                    // The cast requires the application's main window to be a MasterWindow.
                    var masterWindow = (MasterWindow) Application.Current.MainWindow;
                    masterWindow.OpeItem.OperationTabItemContent.ImageInfoDisplay = message;
                    // A live tab property can be null, so each live tab is checked before it gets
                    // the message.
                    if (masterWindow.Live1TabItem != null)
                    {
                        masterWindow.Live1TabItem.LiveTabItemContent.ImageInfoDisplay = message;
                    }

                    if (masterWindow.Live2TabItem != null)
                    {
                        masterWindow.Live2TabItem.LiveTabItemContent.ImageInfoDisplay = message;
                    }

                    if (masterWindow.Live3TabItem != null)
                    {
                        masterWindow.Live3TabItem.LiveTabItemContent.ImageInfoDisplay = message;
                    }

                    if (masterWindow.Live4TabItem != null)
                    {
                        masterWindow.Live4TabItem.LiveTabItemContent.ImageInfoDisplay = message;
                    }
                }

                //ファイルへ保存
                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry(
                    "ASM300_Setting");

                // Refreshed after the section is saved, so the Direct2D warning fires again only
                // on a new change from GDI to Direct2D.
                this.oldDrawMode = RadioButtonCheck(this.radioDirect2D) != 1;

                // Without a restart-relevant change, the user gets the apply-on-next-operation
                // notice. Otherwise no notice is shown here and RebootChild is raised further
                // down.
                if (!reboot)
                {
                    //表示を変更しました。次に操作した状態から反映されます。(再起動で反映されます。)
                    var window = Window.GetWindow(this);
                    var msg = new ASMMessageBox(
                        SettingResource.USER_SETTING_PART_0006,
                        SettingResource.USER_SETTING_PART_0005,
                        MessageBoxButton.OK, MessageBoxImage.Information,
                        MessageBoxResult.OK,
                        window);
                    msg.ShowDialog();
                }

                // Listeners hear about the new System settings before any RebootChild request.
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.System);

                // Marks the database as unsynchronized through a static flag on MasterWindow.
                MasterWindow._dbUnsyncFlg = true;

                if (reboot)
                {
                    // The wait cursor shows while the RebootChild notification is raised and is
                    // reset once that call returns.
                    Cursor = Cursors.Wait;
                    NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.RebootChild);
                    Cursor = Cursors.Arrow;
                }

                // Clearing the bold labels and then taking a new snapshot makes the saved values
                // the new baseline, so CheckInitValue reports no change until the user edits
                // again.
                SettingUpdateCheckClear();
                KeepInitValue();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// PCチェックボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PcCheckBtn_Click(object sender, RoutedEventArgs e)
        {
            // Each failed requirement adds one to the count and one line to the message. Only zero
            // failures makes 4K decode available.
            var errcnt = 0;                                  //エラーカウント
            string message = null;

            // A CheckOSVersion result of 0 or below against the configured QSVEnableVersion counts
            // as a failure.
            if (ConstantManager.Instance.CheckOSVersion(ConstantManager.Instance.GetAsString("QSVEnableVersion")) <= 0)
            {
                ++errcnt;
                //OS規定バージョン外
                message += "\n" + Properties.Resources.TAB_SET_0002_0002_004;
            }

            // A 32-bit operating system fails this check.
            if (!Environment.Is64BitOperatingSystem)
            {
                ++errcnt;
                //64bit判定
                message += "\n" + Properties.Resources.TAB_SET_0002_0002_005;
            }

            // As with the OS check, a memory comparison result of 0 or below against
            // EnhancedModeEnableMemory counts as a failure.
            if (ConstantManager.Instance.CheckTotalVisibleMemorySize(
                    ConstantManager.Instance.GetAsString("EnhancedModeEnableMemory")) <= 0)
            {
                ++errcnt;
                //メモリー
                message += "\n" + Properties.Resources.TAB_SET_0002_0002_006;
            }

            // The decode helper reports whether QSV can be used. A false result is a failure.
            if (DecodeSizeCalculation.CheckUseActiveXApiEnableQsv() == false)
            {
                ++errcnt;
                message += "\n" + Properties.Resources.TAB_SET_0002_0002_007;
            }

            // On success 4K is selected and both radios are enabled. The result stays in
            // _diagnosisResult and reaches the registry only on save.
            if (errcnt == 0)
            {
                MessageBox.Show(Properties.Resources.TAB_SET_0002_0002_008, Properties.Resources.TAB_SET_0002_0002_009,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                this._diagnosisResult = 1;
                this.radio4K.IsChecked = true;
                this.radioNormal.IsChecked = false;
                this.radio4K.IsEnabled = true;
                this.radioNormal.IsEnabled = true;
            }
            else
            {
                // For example, a 32-bit OS with too little memory gives errcnt 2, and two lines
                // follow the header text. The radios are forced to Normal and disabled so 4K can't
                // be picked.
                MessageBox.Show(Properties.Resources.TAB_SET_0002_0002_010 + message, Properties.Resources.TAB_SET_0002_0002_009,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                this._diagnosisResult = 0;
                this.radio4K.IsChecked = false;
                this.radioNormal.IsChecked = true;
                this.radio4K.IsEnabled = false;
                this.radioNormal.IsEnabled = false;
            }
        }

        /// <summary>
        /// H265PCチェックボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void H265PcCheckBtn_Click(object sender, RoutedEventArgs e)
        {
            // Failures here set the count to 1 instead of adding to it, because only zero or
            // non-zero matters.
            var errCount = 0;                  //エラーカウント
            string message = null;

            // The H265 check uses the DXVAEnableVersion setting, and a result of 0 or below counts
            // as a failure.
            if (ConstantManager.Instance.CheckOSVersion(ConstantManager.Instance.GetAsString("DXVAEnableVersion")) <= 0)
            {
                errCount = 1;

                //OS規定バージョン外
                message += "\n" + SettingMessageResource.SYSTEM_INNER_DRAWING_H265DECODE_0001;
            }

            // The decode helper reports whether H265 DXVA can be used. A false result is a
            // failure.
            if (DecodeSizeCalculation.CheckUseActiveXApiEnableH265Dxva() == false)
            {
                errCount = 1;
                message += "\n" + SettingMessageResource.SYSTEM_INNER_DRAWING_H265DECODE_0002;
            }

            //エラー発生無しの場合はhardwareをON
            if (errCount == 0)
            {
                Window parentWindow = Window.GetWindow(this);

                ASMMessageBox msg = new ASMMessageBox(SettingMessageResource.SYSTEM_INNER_DRAWING_H265DECODE_0003, "",
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, parentWindow);

                msg.ShowDialog();

                // As with the PC check, the result reaches the registry only on save. The radios
                // show it now by selecting hardware and enabling both choices.
                this._diagnosisResultH265 = 1;
                this.radioHardware.IsChecked = true;
                this.radioSoftware.IsChecked = false;
                this.radioHardware.IsEnabled = true;
                this.radioSoftware.IsEnabled = true;
            }
            else
            {
                //エラー発生の場合は確認メッセージをダイアログ表示
                Window parentWindow = Window.GetWindow(this);

                // The failure dialog defaults to Cancel. The radios then fall back to software and
                // are disabled.
                ASMMessageBox msg = new ASMMessageBox(SettingMessageResource.SYSTEM_INNER_DRAWING_H265DECODE_0004 + message,
                    "", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.Cancel, parentWindow);

                msg.ShowDialog();

                this._diagnosisResultH265 = 0;
                this.radioHardware.IsChecked = false;
                this.radioSoftware.IsChecked = true;
                this.radioHardware.IsEnabled = false;
                this.radioSoftware.IsEnabled = false;
            }
        }

        /// <summary>
        /// 画像情報表示切替処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void swImageInfoDisplay_CheckChanged(object sender, RoutedEventArgs e)
        {
            // The cast requires the sender to be a SwitchButton.
            var button = (SwitchButton)sender;
            if (button.IsChecked)
            {
                // The warning shows only while the pointer is over the switch. When code sets
                // IsChecked without the pointer over it, as InitializeSetting does, no dialog
                // appears.
                if (button.IsMouseOver)
                {
                    Window parentWindow = Window.GetWindow(this);
                    ASMMessageBox msg = new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_CHG_DISPLAY_INFO,
                        SettingMessageResource.COM_MSG_WARNING_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning,
                        MessageBoxResult.OK, parentWindow);
                    msg.ShowDialog();
                }

                // The color combo can be used only while image info display is on.
                this.cmbImageInfoDisplayColor.IsEnabled = true;
            }
            else
            {
                this.cmbImageInfoDisplayColor.IsEnabled = false;
            }

            // Re-evaluates the bold labels and the update flag after each toggle.
            CheckInitValue();
        }

        /// <summary>
        /// 初期情報設定
        /// </summary>
        private void InitializeSetting()
        {
            // Read once and used by both the lineup and the destination switches to decide whether
            // the H265 decode area shows.
            int h265HardwareDecodeSetting = ConstantManager.Instance.GetAsInt("H265HardwareDecodeSetting");

            // L290 hides six areas. Its H265 decode area is visible only when
            // H265HardwareDecodeSetting is 1.
            switch (ConstantManager.Lineup)
            {
                case ConstantManager.LineupValue.L290:
                    SmoothFastPlayModeArea.Visibility = Visibility.Collapsed;
                    MicVolumeArea.Visibility = Visibility.Collapsed;
                    HierarchyArea.Visibility = Visibility.Collapsed;
                    CamSelectModeArea.Visibility = Visibility.Collapsed;
                    SnapshotArea.Visibility = Visibility.Collapsed;
                    MultiScreenPlayStreamArea.Visibility = Visibility.Collapsed;
                    if (h265HardwareDecodeSetting == 1)
                    {
                        H265DecodeModeArea.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        H265DecodeModeArea.Visibility = Visibility.Collapsed;
                    }

                    break;
                default:
                    break;
            }

            // Simple and Svr editions hide the decode mode and hierarchy areas. Their stored
            // values are still loaded and saved.
            switch (ConstantManager.Edition)
            {
                case ConstantManager.EditionType.Simple:
                case ConstantManager.EditionType.Svr:
                    DecodeModeArea.Visibility = Visibility.Collapsed;
                    HierarchyArea.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
            // The overseas destination hides both image info rows. On L300 it also applies the
            // H265 visibility rule.
            switch (ConstantManager.Destination)
            {
                case ConstantManager.DestinationType.Overseas:
                    ImageInfoDisplayColor.Visibility = Visibility.Collapsed;
                    ImageInfoDisplay.Visibility = Visibility.Collapsed;
                    if (ConstantManager.Lineup == ConstantManager.LineupValue.L300)
                    {
                        if (h265HardwareDecodeSetting == 1)
                        {
                            H265DecodeModeArea.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            H265DecodeModeArea.Visibility = Visibility.Collapsed;
                        }
                    }
                    break;
                default:
                    break;
            }

            // 背景色
            SetBackground();

            //Combobox　選択肢設定
            this.SettingComboBoxResource();

            //eyefeature対応　オプションがない場合は非表示
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.EyeFeatureFaceMatching))
            {
                // Without the EyeFeatureFaceMatching option the fisheye row is hidden. Its combo
                // values are still loaded below and written on save.
                FishEyeArea.Visibility = Visibility.Collapsed;
            }

            //HS　モードの場合は階層設定を無効化
            if (ConstantManager.Instance.GetAsInt("HSMode") == 1)
            {
                // In HS mode (1) the hierarchy label and radios are disabled. The stored hierarchy
                // value is still loaded and saved.
                this.textHierarchy.IsEnabled = false;
                this.radioEquipmentTree.IsEnabled = false;
                this.radioHierarchyTree.IsEnabled = false;
            }

            // ハーフトーン表示　ON/OFF
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "Halftone") ==
                0)
            {
                // Any non-zero stored value turns the switch on, so only 0 counts as off.
                swBtnHalftone.IsChecked = false;
            }
            else
            {
                swBtnHalftone.IsChecked = true;
            }

            //フルレンジ　ON/OFF
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "Fullrange") ==
                0)
            {
                swBtnFullrange.IsChecked = false;
            }
            else
            {
                swBtnFullrange.IsChecked = true;
            }

            // Drawmode 0 means GDI and any other value Direct2D, as the branches below read it.
            int draw_mode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting", "Drawmode");
            var osvs = Environment.OSVersion;
            // A major version below 6, or major 6 with a minor equal to NoDirect2DforWIN7, forces
            // GDI. For example, with that setting at 1, version 6.1 is forced and 6.2 is not.
            if (osvs.Version.Major < 6 ||
                (osvs.Version.Major == 6 && osvs.Version.Minor == ConstantManager.Instance.GetAsInt("NoDirect2DforWIN7")))
            {
                // 強制的にGDIモードにさせる
                if (draw_mode == 1)
                {
                    // A stored Direct2D (1) is rewritten as 0 and saved at once, so the registry
                    // matches the forced choice before the radios are set.
                    draw_mode = 0;
                    RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry(
                        "ASM300_Setting",
                        "Drawmode",
                        draw_mode);

                    RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry(
                        "ASM300_Setting");
                }

                // Direct2Dボタンをdisableにさせる
                radioDirect2D.IsEnabled = false;
                // Both draw mode radios are locked on such systems, so the user can't move back to
                // Direct2D.
                this.radioGDI.IsEnabled = false;
            }

            // oldDrawMode follows the loaded mode: true for GDI, false for Direct2D.
            if (draw_mode == 0)
            {
                this.radioDirect2D.IsChecked = false;
                this.radioGDI.IsChecked = true;
                this.oldDrawMode = true;
            }
            else
            {
                this.radioDirect2D.IsChecked = true;
                this.radioGDI.IsChecked = false;
                this.oldDrawMode = false;
            }

            int mic_volume = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting", "MicVolume");
            // SelectedValue is matched against the Value column set up in SettingComboBoxResource.
            cmbMicVolume.SelectedValue = mic_volume;

            int decodemode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "DecodeMode");
            this._diagnosisResult = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "DiagnosisResult");
            // 4K is selected only when both DecodeMode and DiagnosisResult are 1. For example,
            // DecodeMode 1 with DiagnosisResult 0 loads as Normal.
            if (decodemode == 1)
            {
                if (this._diagnosisResult == 1)
                {
                    this.radio4K.IsChecked = true;
                    this.radioNormal.IsChecked = false;
                }
                else
                {
                    this.radio4K.IsChecked = false;
                    this.radioNormal.IsChecked = true;
                }
            }
            else
            {
                this.radio4K.IsChecked = false;
                this.radioNormal.IsChecked = true;
            }

            // The radios can be used only after a passed diagnosis, whether loaded or run in this
            // session.
            if (this._diagnosisResult == 1)
            {
                this.radio4K.IsEnabled = true;
                this.radioNormal.IsEnabled = true;
            }
            else
            {
                this.radio4K.IsEnabled = false;
                this.radioNormal.IsEnabled = false;
            }

            int decodemodeh265 = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "H265DecodeMode");
            this._diagnosisResultH265 = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "H265DiagnosisResult");
            // The H265 radios follow the same rule: hardware only when both stored values are 1,
            // and enabled only when the diagnosis is 1.
            if (decodemodeh265 == 1)
            {
                if (this._diagnosisResultH265 == 1)
                {
                    this.radioHardware.IsChecked = true;
                    this.radioSoftware.IsChecked = false;
                }
                else
                {
                    this.radioHardware.IsChecked = false;
                    this.radioSoftware.IsChecked = true;
                }
            }
            else
            {
                this.radioHardware.IsChecked = false;
                this.radioSoftware.IsChecked = true;
            }

            if (this._diagnosisResultH265 == 1)
            {
                this.radioHardware.IsEnabled = true;
                this.radioSoftware.IsEnabled = true;
            }
            else
            {
                this.radioHardware.IsEnabled = false;
                this.radioSoftware.IsEnabled = false;
            }

            // 階層設定
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "HierarchyMode") == 0)
            {
                // 0 selects the equipment tree, and any other value the hierarchy tree.
                this.radioEquipmentTree.IsChecked = true;
                this.radioHierarchyTree.IsChecked = false;
            }
            else
            {
                this.radioEquipmentTree.IsChecked = false;
                this.radioHierarchyTree.IsChecked = true;
            }


            //カメラ画像表示方法設定
            int imageDisplayMethodMode = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "ImageDisplayMethodSetting");

            // Selected by Value (0 to 3), not by index.
            this.cmbImageDisplayMethod.SelectedValue = imageDisplayMethodMode;

            //音声出力ライブ再生
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "AudioLivePlay") == 0)
                swBtnAudio.IsChecked = false;
            else
                swBtnAudio.IsChecked = true;

            {
                // 滑らか再生モード
                if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                        "ASM300_Setting",
                        "SmoothFastPlay") == 0)
                {
                    // As with the other switches, only a stored 0 leaves smooth fast play off.
                    swBtnSmoothFastPlayMode.IsChecked = false;
                }
                else
                {
                    swBtnSmoothFastPlayMode.IsChecked = true;
                }
                // 魚眼補正分割モード　（追加）
                cmbFishEye.SelectedValue = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                        "ASM300_Setting",
                        "FishEyeDecodeMode");

                // 魚眼補正 and 6倍PTZ　（追加）
                cmbFishEyeDecodeEnabled.SelectedValue = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                       "ASM300_Setting",
                       "FishEyeDecodeEnabled");

                // スムースビュー機能
                if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                        "ASM300_Setting",
                        "SmoothView") == 0)
                {
                    // Only a stored 0 leaves smooth view off.
                    swBtnSmoothView.IsChecked = false;
                }
                else
                {
                    swBtnSmoothView.IsChecked = true;
                }
            }

            //カメラ欄複数回に伴うカメラ選択
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting",
                    "CameraSelectDisplay") == 0)
            {
                // 0 selects one-screen, and any other value select-area.
                this.radioOneScreen.IsChecked = true;
                this.radioSelectArea.IsChecked = false;
            }
            else
            {
                this.radioOneScreen.IsChecked = false;
                this.radioSelectArea.IsChecked = true;
            }

            //スナップ画像保存
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                    "ASM300_Setting", "ImageSave") == 0)
            {
                // 0 selects the displayed image, and any other value the original.
                this.radioDisplay.IsChecked = true;
                this.radioOriginal.IsChecked = false;
            }
            else
            {
                this.radioDisplay.IsChecked = false;
                this.radioOriginal.IsChecked = true;
            }

            //複数画面ストリーム設定
            cmbMultiScreenPlayStream.SelectedValue = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "PlayStreamMode");

            // Only 3 turns image info on and enables its color combo. Any other value turns both
            // off.
            switch (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "ImageInfoDisplay"))
            {
                case 3:
                    swImageInfoDisplay.IsChecked = true;
                    cmbImageInfoDisplayColor.IsEnabled = true;
                    break;
                default:
                    swImageInfoDisplay.IsChecked = false;
                    cmbImageInfoDisplayColor.IsEnabled = false;
                    break;
            }

            // Compared against the Value column of the color table, which has no
            // SelectedValuePath.
            var displayColor = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry(
                "ASM300_Setting",
                "ImageInfoDisplayColor");
            // Falls back to the first row when no row matches the stored color.
            cmbImageInfoDisplayColor.SelectedIndex = 0;
            int index = 0;
            // The loop counts positions and compares the first column (Value) of each DataRowView,
            // since this combo is selected by index. For example, if the stored value equals the
            // third row's Value, the index stops at 2.
            foreach (DataRowView item in cmbImageInfoDisplayColor.ItemsSource)
            {
                if ((int) item.Row.ItemArray[0] == displayColor)
                {
                    cmbImageInfoDisplayColor.SelectedIndex = index;
                    break;
                }

                index++;
            }

            // The snapshot is taken last, after every control is loaded, so the first comparison
            // bolds nothing and clears the update flag.
            KeepInitValue();
        }

        /// <summary>
        /// スイッチボタンチェック
        /// </summary>
        /// <param name="switchButton"></param>
        /// <returns></returns>
        private int SwitchButtonCheck(SwitchButton switchButton)
        {
            // Returns 1 only when the switch is on, and 0 otherwise.
            var number = 0;
            if (switchButton.IsChecked == true)
            {
                number = 1;
            }
            return number;
        }

        /// <summary>
        /// ラジオボタンチェック
        /// </summary>
        /// <param name="radioButton"></param>
        /// <returns></returns>
        private int RadioButtonCheck(RadioButton radioButton)
        {
            var number = 0;
            var check = radioButton.IsChecked;
            // Only a definite true gives 1. Both false and null (indeterminate) give 0.
            if (check.GetValueOrDefault() == true && check.HasValue)
            {
                number = 1;
            }

            return number;
        }

        /// <summary>
        /// Comboboxにリソース値設定
        /// </summary>
        private void SettingComboBoxResource()
        {
            //カメラ画像表示方法
            var dt_imdesplaymethod = new System.Data.DataTable("cmbImageDisplayMethod");
            // Each combo is bound to a DataTable with a display Text and an int Value.
            // SelectedValuePath "Value" makes SelectedValue return the number that is stored in
            // the registry.
            dt_imdesplaymethod.Columns.Add("Text", typeof (string)); // 選択リストに表示する文字
            dt_imdesplaymethod.Columns.Add("Value", typeof (int)); // ソース表示用
            dt_imdesplaymethod.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0001, 0);
            dt_imdesplaymethod.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0002, 1);
            dt_imdesplaymethod.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0003, 2);
            dt_imdesplaymethod.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0004, 3);
            // IListSource.GetList returns the table's default view, whose items are DataRowView.
            // This is the item type the color loop in InitializeSetting enumerates.
            cmbImageDisplayMethod.ItemsSource = ((IListSource)dt_imdesplaymethod).GetList();
            cmbImageDisplayMethod.DisplayMemberPath = "Text";
            cmbImageDisplayMethod.SelectedValuePath = "Value";

            //魚眼補正分割モード　（追加）
            var dt_fisheye = new System.Data.DataTable("cmbFishEye");
            dt_fisheye.Columns.Add("Text", typeof(string)); // 選択リストに表示する文字
            dt_fisheye.Columns.Add("Value", typeof(int)); // ソース表示用
            dt_fisheye.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0005, 0);
            dt_fisheye.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0006, 1);
            dt_fisheye.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0007, 2);
            dt_fisheye.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0014, 3);
            dt_fisheye.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0015, 4);
            cmbFishEye.ItemsSource = ((IListSource)dt_fisheye).GetList();
            cmbFishEye.DisplayMemberPath = "Text";
            cmbFishEye.SelectedValuePath = "Value";

            //魚眼補正 and 6倍PTZ　（追加）
            var dtFishEyeDecodeEnabled = new System.Data.DataTable("cmbFishEyeDecodeEnabled");
            dtFishEyeDecodeEnabled.Columns.Add("Text", typeof(string)); // 選択リストに表示する文字
            dtFishEyeDecodeEnabled.Columns.Add("Value", typeof(int)); // ソース表示用
            // Value 2 is listed before Value 1, so index 0 holds 2. The registry stores the value,
            // while change tracking compares the index.
            dtFishEyeDecodeEnabled.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0016, 2);
            dtFishEyeDecodeEnabled.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0017, 1);
            cmbFishEyeDecodeEnabled.ItemsSource = ((IListSource)dtFishEyeDecodeEnabled).GetList();
            cmbFishEyeDecodeEnabled.DisplayMemberPath = "Text";
            cmbFishEyeDecodeEnabled.SelectedValuePath = "Value";

            //マイクボリューム設定
            var dt_mic = new System.Data.DataTable("cmbMicVolume");
            dt_mic.Columns.Add("Text", typeof(string)); // 選択リストに表示する文字
            dt_mic.Columns.Add("Value", typeof(int)); // ソース表示用
            dt_mic.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0008, 0);
            dt_mic.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0009, 1);
            dt_mic.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0010, 2);
            cmbMicVolume.ItemsSource = ((IListSource)dt_mic).GetList();
            cmbMicVolume.DisplayMemberPath = "Text";
            cmbMicVolume.SelectedValuePath = "Value";

            //複数画面ストリーム設定
            var multiScreenPlayStreamTable = new System.Data.DataTable("cmbMultiScreenPlayStream");
            multiScreenPlayStreamTable.Columns.Add("Text", typeof(string)); // 選択リストに表示する文字
            multiScreenPlayStreamTable.Columns.Add("Value", typeof(int)); // ソース表示用
            multiScreenPlayStreamTable.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0011, 0);
            multiScreenPlayStreamTable.Rows.Add(SettingMessageResource.SYSTEM_SETTING_0002_0012, 1);
            cmbMultiScreenPlayStream.ItemsSource = ((IListSource)multiScreenPlayStreamTable).GetList();
            cmbMultiScreenPlayStream.DisplayMemberPath = "Text";
            cmbMultiScreenPlayStream.SelectedValuePath = "Value";

            // The color table has no Text column. Value is what gets stored, while Fill and Stroke
            // are brushes carried with each row for display.
            var dt = new System.Data.DataTable("cmbImageInfoDisplayColor");
            dt.Columns.Add("Value", typeof(int));
            dt.Columns.Add("Fill", typeof(Brush));
            dt.Columns.Add("Stroke", typeof(Brush));
            dt.Rows.Add(0xC8FF, new SolidColorBrush(GetArgbColor("#FF00C8FF")),
                new SolidColorBrush(GetArgbColor("#FF00C8FF")));
            dt.Rows.Add(0xFF, new SolidColorBrush(GetArgbColor("#FF0000FF")), new SolidColorBrush(GetArgbColor("#FF0000FF")));
            dt.Rows.Add(0xFFFF, new SolidColorBrush(GetArgbColor("#FF00FFFF")), new SolidColorBrush(GetArgbColor("#FF00FFFF")));
            dt.Rows.Add(0xFF00, new SolidColorBrush(GetArgbColor("#FF00FF00")), new SolidColorBrush(GetArgbColor("#FF00FF00")));
            dt.Rows.Add(0xFFFF00, new SolidColorBrush(GetArgbColor("#FFFFFF00")), new SolidColorBrush(GetArgbColor("#FFFFFF00")));
            dt.Rows.Add(0xFF0000, new SolidColorBrush(GetArgbColor("#FFFF0000")), new SolidColorBrush(GetArgbColor("#FFFF0000")));
            dt.Rows.Add(0xFF00FF, new SolidColorBrush(GetArgbColor("#FFFF00FF")), new SolidColorBrush(GetArgbColor("#FFFF00FF")));
            dt.Rows.Add(0xFFFFFF, new SolidColorBrush(GetArgbColor("#FFFFFFFF")), new SolidColorBrush(GetArgbColor("#FFFFFFFF")));
            // The last row has Value 0, a fully transparent fill and a white stroke brush.
            dt.Rows.Add(0, new SolidColorBrush(GetArgbColor("#00000000")), Brushes.White);
            cmbImageInfoDisplayColor.ItemsSource = ((IListSource)dt).GetList();
        }

        /// <summary>
        /// Parses a nine-character code that starts with "#" as four hex byte pairs. Any other
        /// length, or a "#" that is not at index 0, throws ArgumentOutOfRangeException, and non-hex
        /// digits make Convert.ToInt32 throw FormatException. The first pair is alpha, so a code
        /// starting "#80" gives alpha 128.
        /// </summary>
        public static Color GetArgbColor(string colorCode)
        {
            int p = colorCode.IndexOf("#", StringComparison.Ordinal);
            if (colorCode.Length != 9 || p != 0)
                throw new ArgumentOutOfRangeException();
            byte a = Convert.ToByte(Convert.ToInt32(colorCode.Substring(1, 2), 16));
            byte r = Convert.ToByte(Convert.ToInt32(colorCode.Substring(3, 2), 16));
            byte g = Convert.ToByte(Convert.ToInt32(colorCode.Substring(5, 2), 16));
            byte b = Convert.ToByte(Convert.ToInt32(colorCode.Substring(7, 2), 16));
            return Color.FromArgb(a, b, g, r);
        }

        /// <summary>
        /// 背景色を設定する
        /// </summary>
        private void SetBackground()
        {
            // Only visible Grid children advance the counter, so collapsed rows don't break the
            // alternation. For example, a visible, a collapsed and a visible row give a
            // transparent row and then one with the area brush.
            int i = 0;
            foreach (var child in BaseArea.Children)
            {
                // Children that are not Grids become null here and are skipped without changing
                // the stripe count.
                var grid = child as FrameworkElement as Grid;
                if (grid != null && grid.Visibility == Visibility.Visible)
                {
                    if (i % 2 == 0)
                    {
                        grid.Background = Brushes.Transparent;
                    }
                    else
                    {
                        grid.Background = ResourceAssistant.GetResources("ASMAreaBackgroundBrush") as Brush;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// 設定値が更新されたか確認
        /// </summary>
        /// <returns></returns>
        public bool SettingUpdateCheck()
        {
            // Returns the flag from the last CheckInitValue, KeepInitValue or clear.
            return bInitValue;
        }

        /// <summary>
        /// 設定値が更新されたか更新をクリア
        /// </summary>
        public void SettingUpdateCheckClear()
        {
            // Resets the flag and the bold labels but leaves the snapshot as it is. A later
            // CheckInitValue would bold the labels again if the controls still differ from it.
            bInitValue = false;
            // 各表示を通常化
            this.txtImageDisplayMethod.FontWeight = FontWeights.Normal;
            this.txtFishEye.FontWeight = FontWeights.Normal;
            this.txtFishEyeDecodeEnabled.FontWeight = FontWeights.Normal;
            this.txtSmoothFastPlayMode.FontWeight = FontWeights.Normal;
            this.txtBtnSmoothView.FontWeight = FontWeights.Normal;
            this.txtBtnHalftone.FontWeight = FontWeights.Normal;
            this.txtBtnFullrange.FontWeight = FontWeights.Normal;
            this.txtBtnAudio.FontWeight = FontWeights.Normal;
            this.textMicVolume.FontWeight = FontWeights.Normal;

            this.txtradioGDI.FontWeight = FontWeights.Normal;
            this.textDecodeMode.FontWeight = FontWeights.Normal;
            this.textH265DecodeMode.FontWeight = FontWeights.Normal;
            this.textHierarchy.FontWeight = FontWeights.Normal;

            this.textCamSelectMode.FontWeight = FontWeights.Normal;

            this.textSnapshot.FontWeight = FontWeights.Normal;
            this.textMultiScreenPlayStream.FontWeight = FontWeights.Normal;

            this.txtImageInfoDisplay.FontWeight = FontWeights.Normal;
            this.textImageInfoDisplayColor.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// 初期値を保持する
        /// </summary>
        private void KeepInitValue()
        {
            // Combo boxes are captured by position, so the comparison in CheckInitValue is by
            // index as well.
            cmbImageDisplayMethodSelectedIndex = cmbImageDisplayMethod.SelectedIndex;
            cmbFishEyeSelectedIndex = cmbFishEye.SelectedIndex;
            cmbFishEyeDecodeEnabledSelectedIndex = cmbFishEyeDecodeEnabled.SelectedIndex;
            swBtnSmoothFastPlayModeIsChecked = swBtnSmoothFastPlayMode.IsChecked;
            swBtnSmoothViewIsChecked = swBtnSmoothView.IsChecked;
            swBtnHalftoneIsChecked = swBtnHalftone.IsChecked;
            swBtnFullrangeIsChecked = swBtnFullrange.IsChecked;
            swBtnAudioIsChecked = swBtnAudio.IsChecked;
            cmbMicVolumeSelectedIndex = cmbMicVolume.SelectedIndex;
            // RadioButton.IsChecked is nullable, so it is stored as "== true", which counts null
            // as unchecked.
            radioGDIIsChecked = radioGDI.IsChecked == true;
            radioDirect2DIsChecked = radioDirect2D.IsChecked == true;
            radioNormalIsChecked = radioNormal.IsChecked == true;
            radio4KIsChecked = radio4K.IsChecked == true;
            radioEquipmentTreeIsChecked = radioEquipmentTree.IsChecked == true;
            radioHierarchyTreeIsChecked = radioHierarchyTree.IsChecked == true;
            radioOneScreenIsChecked = radioOneScreen.IsChecked == true;
            radioSelectAreaIsChecked = radioSelectArea.IsChecked == true;
            radioDisplayIsChecked = radioDisplay.IsChecked == true;
            radioOriginalIsChecked = radioOriginal.IsChecked == true;
            cmbMultiScreenPlayStreamSelectedIndex = cmbMultiScreenPlayStream.SelectedIndex;
            swImageInfoDisplayIsChecked = swImageInfoDisplay.IsChecked;
            cmbImageInfoDisplayColorSelectedIndex = cmbImageInfoDisplayColor.SelectedIndex;
            radioSoftwareIsChecked = radioSoftware.IsChecked == true;
            radioHardwareIsChecked = radioHardware.IsChecked == true;

            // After the new snapshot no control differs from it, so the check below bolds nothing
            // and raises SystemUpdateCheck with the flag false.
            bInitValue = false;
            CheckInitValue();
        }

        /// <summary>
        /// 設定値の更新チェック
        /// </summary>
        private void CheckInitValue()
        {
            // Each label turns UltraBold when its control differs from the snapshot. For radio
            // pairs, the shared label is bolded if either radio differs.
            this.txtImageDisplayMethod.FontWeight = this.cmbImageDisplayMethodSelectedIndex == this.cmbImageDisplayMethod.SelectedIndex
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtFishEye.FontWeight = this.cmbFishEyeSelectedIndex == this.cmbFishEye.SelectedIndex
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtFishEyeDecodeEnabled.FontWeight = this.cmbFishEyeDecodeEnabledSelectedIndex == this.cmbFishEyeDecodeEnabled.SelectedIndex
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtSmoothFastPlayMode.FontWeight = this.swBtnSmoothFastPlayModeIsChecked == this.swBtnSmoothFastPlayMode.IsChecked
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtBtnSmoothView.FontWeight = this.swBtnSmoothViewIsChecked == this.swBtnSmoothView.IsChecked
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtBtnHalftone.FontWeight = this.swBtnHalftoneIsChecked == this.swBtnHalftone.IsChecked
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtBtnFullrange.FontWeight = this.swBtnFullrangeIsChecked == this.swBtnFullrange.IsChecked
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtBtnAudio.FontWeight = this.swBtnAudioIsChecked == this.swBtnAudio.IsChecked
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textMicVolume.FontWeight = this.cmbMicVolumeSelectedIndex == this.cmbMicVolume.SelectedIndex
                ? FontWeights.Normal
                : FontWeights.UltraBold;

            this.txtradioGDI.FontWeight = this.radioGDIIsChecked == (this.radioGDI.IsChecked == true) &&
                                          this.radioDirect2DIsChecked == (this.radioDirect2D.IsChecked == true)
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textDecodeMode.FontWeight = this.radioNormalIsChecked == (this.radioNormal.IsChecked == true) &&
                                             this.radio4KIsChecked == (this.radio4K.IsChecked == true)
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textH265DecodeMode.FontWeight = this.radioSoftwareIsChecked == (this.radioSoftware.IsChecked == true) &&
                                             this.radioHardwareIsChecked == (this.radioHardware.IsChecked == true)
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textHierarchy.FontWeight = this.radioEquipmentTreeIsChecked == (this.radioEquipmentTree.IsChecked == true) &&
                                            this.radioHierarchyTreeIsChecked == (this.radioHierarchyTree.IsChecked == true)
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textCamSelectMode.FontWeight = this.radioOneScreenIsChecked == (this.radioOneScreen.IsChecked == true) &&
                                                this.radioSelectAreaIsChecked == (this.radioSelectArea.IsChecked == true)
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textSnapshot.FontWeight = this.radioDisplayIsChecked == (this.radioDisplay.IsChecked == true) &&
                                           this.radioOriginalIsChecked == (this.radioOriginal.IsChecked == true)
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textMultiScreenPlayStream.FontWeight = this.cmbMultiScreenPlayStreamSelectedIndex == this.cmbMultiScreenPlayStream.SelectedIndex
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.txtImageInfoDisplay.FontWeight = this.swImageInfoDisplayIsChecked == this.swImageInfoDisplay.IsChecked
                ? FontWeights.Normal
                : FontWeights.UltraBold;
            this.textImageInfoDisplayColor.FontWeight = this.cmbImageInfoDisplayColorSelectedIndex == this.cmbImageInfoDisplayColor.SelectedIndex
                ? FontWeights.Normal
                : FontWeights.UltraBold;

            // The update flag is taken from the label weights set just above, so this test must
            // run after them.
            if (this.txtImageDisplayMethod.FontWeight == FontWeights.UltraBold ||
                this.txtFishEye.FontWeight == FontWeights.UltraBold ||
                this.txtFishEyeDecodeEnabled.FontWeight == FontWeights.UltraBold ||
                this.txtSmoothFastPlayMode.FontWeight == FontWeights.UltraBold ||
                this.txtBtnSmoothView.FontWeight == FontWeights.UltraBold ||
                this.txtBtnHalftone.FontWeight == FontWeights.UltraBold ||
                this.txtBtnFullrange.FontWeight == FontWeights.UltraBold ||
                this.txtBtnAudio.FontWeight == FontWeights.UltraBold ||
                this.textMicVolume.FontWeight == FontWeights.UltraBold ||

                this.txtradioGDI.FontWeight == FontWeights.UltraBold ||
                this.textDecodeMode.FontWeight == FontWeights.UltraBold ||
                this.textH265DecodeMode.FontWeight == FontWeights.UltraBold ||
                this.textHierarchy.FontWeight == FontWeights.UltraBold ||

                this.textCamSelectMode.FontWeight == FontWeights.UltraBold ||

                this.textSnapshot.FontWeight == FontWeights.UltraBold ||
                this.textMultiScreenPlayStream.FontWeight == FontWeights.UltraBold ||
                this.txtImageInfoDisplay.FontWeight == FontWeights.UltraBold ||
                this.textImageInfoDisplayColor.FontWeight == FontWeights.UltraBold)
            {
                bInitValue = true; // trueで更新あり
            }
            else
            {
                bInitValue = false; // 更新なし
            }
            // Listeners are notified on every check, whether or not anything changed.
            NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.SystemUpdateCheck);
        }

        /// <summary>
        /// 設定値の更新チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckInitValue(object sender, RoutedEventArgs e)
        {
            // Overload for XAML event wiring. It ignores its arguments and runs the same
            // comparison.
            this.CheckInitValue();
        }
    }
}
