/*
 * Runs a WPF licence registration dialog: the user types a key into four four-character boxes, and
 * the key is checked, stored and written to the registry. After that the application either
 * reboots itself or asks the DB server to reboot. The constructor shows the machine identifier in
 * hyphenated groups and applies any saved window scale. Key filtering and automatic focus moves
 * keep the boxes to letters and digits, and the register button is enabled only when every box
 * holds exactly four characters. Registration runs through the LicenceKeyManage singleton in
 * order: pattern match, integrity check, provisional add, combination check, deletion of
 * superseded entries, final add and registry write. The combination result in retInt decides the
 * prompts, the deletions and whether the app reboots itself.
 */
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Exceptions;
using Lorvolin.Bus.Asx.FW.RemoteObjects;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.FromMain;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.AsServices;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.SMRemoteObject;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs
{
    /// <summary>
    /// LicenceRegistWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class LicenceRegistWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Base size at scale 1.0; AdjustWindowScale multiplies both values, so a scale of 1.5
        /// gives a 652.5 by 480 window.
        /// </summary>
        private const int WINDOW_HEIGHT = 320;
        private const int WINDOW_WIDTH = 435;
		#region コンストラクタ

		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		public LicenceRegistWindow()
        {
            InitializeComponent();
            dispMPRID();
            // Without saved state the window keeps the sizes declared in XAML; otherwise the
            // master window's stored scale is reused so the dialog matches it.
            ASMWindowState state = WindowStateAssistant.ReadWindowStateInfo();
            if (state != null)
            {
                AdjustWindowScale(state.MasterWindowInfo.Scale);
            }

        }
        #endregion
        /// <summary>
        /// Receives the display size as a percentage and marshals the rescale onto the UI thread
        /// with Dispatcher.Invoke, so it can be called from other threads; for example 125 becomes
        /// a scale of 1.25.
        /// </summary>
        public void SvDisplaySizeNtyEvent(int size)
        {
            this.Dispatcher.Invoke(
                new Action<int>(delegate (int arg1) {
                    double scale = size / 100.0;
                    AdjustWindowScale(scale);
                }),
                size);
        }
        /// <summary>
        /// 表示サイズ変更
        /// </summary>
        /// <param name="scale"></param>
        public void AdjustWindowScale(double scale)
        {
            // The minimum sizes are raised together with the actual size, so the user cannot
            // shrink the window below the scaled base size.
            this.MinWidth = WINDOW_WIDTH * scale;
            this.MinHeight = WINDOW_HEIGHT * scale;
            this.Width = WINDOW_WIDTH * scale;
            this.Height = WINDOW_HEIGHT * scale;
            // A LayoutTransform takes part in measuring and arranging, so the scaled content grows
            // with the resized window instead of being clipped.
            LicenceRegist.LayoutTransform = new ScaleTransform(scale, scale);
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ソフトウェアレンダリングモードへ変更する
            Window wnd = sender as Window;
            if (wnd != null)
            {
                // Puts this window's HWND into software-only rendering.
                var source = PresentationSource.FromVisual(wnd) as HwndSource;
                HwndTarget c = source.CompositionTarget;
                if (c.RenderMode != RenderMode.SoftwareOnly)
                {
                    c.RenderMode = RenderMode.SoftwareOnly;
                }
            }

            // All four key boxes share one key filter, and it is attached here in Loaded; focus
            // then starts in the first box.
            RegKey01.PreviewKeyDown += new KeyEventHandler(txtRegistrationKey_PreviewKeyDown);
            RegKey02.PreviewKeyDown += new KeyEventHandler(txtRegistrationKey_PreviewKeyDown);
            RegKey03.PreviewKeyDown += new KeyEventHandler(txtRegistrationKey_PreviewKeyDown);
            RegKey04.PreviewKeyDown += new KeyEventHandler(txtRegistrationKey_PreviewKeyDown);
            RegKey01.Focus();
        }

        /// <summary>
        /// Enter starts registration directly when the button is enabled, passing nulls because the
        /// handler uses neither argument. Return is not in any allowed set below, so it is also
        /// marked handled and never reaches the text box.
        /// </summary>
        private void txtRegistrationKey_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && RegistButton.IsEnabled)
            {
                this.RegistButton_PreviewMouseLeftButtonDown(null, null);
            }

            // Swallowing IME-processed keys keeps composed input, such as full-width characters,
            // out of the boxes.
            if (e.Key == Key.ImeProcessed)
            {
                e.Handled = true;
            }
            else if (e.SystemKey != Key.None)
            {
                // Any key reported through SystemKey, such as Alt combinations, is blocked.
                e.Handled = true;
            }
            else if (e.Key == Key.Tab)
            {
                // 何もしない
            }
            else
            {
                // 英数字のみ入力できるように
                Key input = e.Key;

                // シフト押下有りの場合
                if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    // A～Zをチェック。それ以外はだめ
                    if (Key.A <= input && input <= Key.Z)
                    {
                    }
                    else
                    {
						// With Shift as the only modifier, only letters pass, so shifted digits
						// and punctuation are rejected. Combinations such as Ctrl+Shift fall into
						// the unshifted branch instead.
						e.Handled = true;
					}
                }
                // シフト押下なしの場合
                else
                {
                    // A～Z, 0～9, テンキー0～9, backspace以外はだめ
                    if (Key.A <= input && input <= Key.Z)
                    {
                    }
                    else if (Key.D0 <= input && input <= Key.D9)
                    {
                    }
                    else if (Key.NumPad0 <= input && input <= Key.NumPad9)
                    {
                    }
                    else if (input == Key.Back)
                    {
                    }
                    else
                    {
                        // Everything outside letters, top-row digits, keypad digits and Backspace
                        // is blocked here, including Delete and the arrow keys, so Backspace is
                        // the only editing key left.
                        e.Handled = true;
                    }
				}
			}
		}
        private void RegKey01_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Focus moves on once the box reaches its XAML MaxLength. With MaxLength 0, meaning no
            // limit, this test is true on every change.
            if (RegKey01.Text.Length >= RegKey01.MaxLength)
            {
                RegKey02.Focus();
            }
            // Runs on every change, including deletions, so the button turns off again as soon as
            // any box drops below four characters.
            RegistButtonIsEnabled();
        }

        private void RegKey02_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (RegKey02.Text.Length >= RegKey02.MaxLength)
            {
                RegKey03.Focus();
            }
            RegistButtonIsEnabled();
        }

        private void RegKey03_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (RegKey03.Text.Length >= RegKey03.MaxLength)
            {
                RegKey04.Focus();

            }
            RegistButtonIsEnabled();
        }

        private void RegKey04_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (RegKey04.Text.Length >= RegKey04.MaxLength)
            {
                // The last full box hands focus to the register button instead of another box.
                RegistButton.Focus();
            }
            RegistButtonIsEnabled();
        }

        /// <summary>
        /// 登録ボタンの有効無効制御
        /// </summary>
        private void RegistButtonIsEnabled()
        {
            // The length of 4 is fixed here and does not follow MaxLength. For example, "ABCD",
            // "1234", "EFGH", "5678" enables the button, but a box holding "ABC" disables it.
            if (
                (!string.IsNullOrEmpty(RegKey01.Text) && RegKey01.Text.Length == 4) &&
                (!string.IsNullOrEmpty(RegKey02.Text) && RegKey02.Text.Length == 4) &&
                (!string.IsNullOrEmpty(RegKey03.Text) && RegKey03.Text.Length == 4) &&
                (!string.IsNullOrEmpty(RegKey04.Text) && RegKey04.Text.Length == 4)
                )
            {
                // Reached only when all four lengths are exactly four.
                RegistButton.IsEnabled = true; ;
            }
            else
            {
                RegistButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Registration entry point, reached by a mouse press on the button or by Enter in a key
        /// box. It adds the key provisionally, confirms it, rewrites it as final and triggers a
        /// restart; on rejection it removes the provisional entry.
        /// </summary>
        private void RegistButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //「シリアル番号＋登録キー」の組み合わせチェック・登録キー情報の登録
			bool isPassedCheckRegistKey = false;
            // The dialog reports success only if both this flag and isPassedCheckRegistKey end up
            // true.
            bool isPassedCheckRegistKeyMain = false;
            string strASMType = string.Empty;
            string strOptionKey = string.Empty;
            string strOptionRegistrationDateKey = string.Empty;
            string strTermKey = string.Empty;
            // Holds the CheckRegistKeyCombinationMain result; it stays 0 if that check is never
            // reached, and 0 leads to the input-error message at the end.
            int retInt = 0;
            int retASMcheck = 0;
            bool pcheckKey = false;

            // Builds the 16-character key, for example "ABCD"+"1234"+"EFGH"+"5678" gives
            // "ABCD1234EFGH5678".
            string strRegistrationKey = RegKey01.Text + RegKey02.Text + RegKey03.Text + RegKey04.Text;

			List<RegistKeyInfoMain> lModelMain = new List<RegistKeyInfoMain>();
			List<RegistKeyInfoMain> lDelModelMain = new List<RegistKeyInfoMain>();
			// Zero ticks until CheckRegistKeyCombinationMain fills it, so the provisional add
			// below receives this zero date.
			DateTime newRegistDateMain = new DateTime(0);
			RegistKeyInfoOption newOption = default(RegistKeyInfoOption);
			List<RegistKeyInfoOption> lDelModelOption = new List<RegistKeyInfoOption>();

            //「シリアル番号＋登録キー」の組み合わせチェック
            if (!LicenceKeyManage.Instance.GetCheckRegistKeyInfo(strRegistrationKey, ref strASMType, ref strOptionKey, ref strOptionRegistrationDateKey, ref strTermKey))
            {
                // 登録キー情報：全パターンのチェック結果が不一致の場合
            }
            else
            {
                //登録キーの整合性チェック
                if (!LicenceKeyManage.Instance.CheckRegistKeyIntegrity(strOptionKey, strTermKey, ref pcheckKey, ref retASMcheck))
                {
                    // 整合性不正
                }
                else
                {
                    // The integrity call has to succeed and also set pcheckKey; either failure
                    // leaves the key rejected.
                    if (!pcheckKey)
                    {
                        // 登録キーが不正な場合
                    }
                    else
                    {
                        // This flag also marks that the provisional add below has run, which the
                        // error path relies on before deleting the key.
                        isPassedCheckRegistKey = true;
                    }
                }

                // Stores the key provisionally, with a fourth argument of 0, before the
                // combination check; the final add later passes 1.
                if (isPassedCheckRegistKey)
                {
                    //登録キー情報の格納
                    if (retASMcheck == 1)
                    {
                        // For retASMcheck 1 or 3 the fifth argument is 0, and for any other value
                        // it is 1.
                        LicenceKeyManage.Instance.AddRegistKeyInfo(strASMType, strOptionKey, strRegistrationKey, 0, 0, newRegistDateMain);
                    }
                    else if (retASMcheck == 3)
                    {
                        LicenceKeyManage.Instance.AddRegistKeyInfo(strASMType, strOptionKey, strRegistrationKey, 0, 0, newRegistDateMain);
                    }
                    else
                    {
                        LicenceKeyManage.Instance.AddRegistKeyInfo(strASMType, strOptionKey, strRegistrationKey, 0, 1, newRegistDateMain);
                    }

                    // 現地設定されている機器の取得
                    string strMessage = "";
                    // The list is only inspected when the call returns 0.
                    Collection<EquipmentModel> colEquipment = new Collection<EquipmentModel>();
                    // The scan stops at the first device that is neither ASR500 nor ASF900 and
                    // sets a caution text, which is passed into the combination check.
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref colEquipment) == 0)
                    {
                        // ASR500/ASF900以外の機器が存在するかチェック
                        foreach (EquipmentModel colEquipmentModel in colEquipment)
                        {
                            if (colEquipmentModel.CatalogName != "ASR500" &&
                                colEquipmentModel.CatalogName != "ASF900")
                            {
                                // 注意メッセージを設定
                                strMessage = MainAPResource.COM_MSG_TEXT_REGISTKEY_NOT_ASR500_EQUIPMENT;
                                break;
                            }
                        }
                    }

					// The three resource strings, together with strMessage, go to the combination
					// check for the messages it shows itself.
					List<string> lstStr = new List<string>();
					lstStr.Add(MainAPResource.COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG1);
					lstStr.Add(MainAPResource.COM_MSG_TEXT_REGISTKEY_DEL_LISENCE_MSG2);
					lstStr.Add(MainAPResource.CID_MSG_REG_TITLE);
					// Fills lModelMain, lDelModelMain, newRegistDateMain and newOption through ref
					// parameters.
					retInt = LicenceKeyManage.Instance.CheckRegistKeyCombinationMain(ref lModelMain, ref lDelModelMain, ref newRegistDateMain, ref newOption, strMessage, lstStr);
					// Results 1 and 2 pass without asking the user.
					if (retInt == 1 || retInt == 2)
					{
                        //「シリアル番号＋登録キー_MAIN」の組み合わせチェック
                        isPassedCheckRegistKeyMain = true;
					}
					else
					{
                        // Results 3 to 6 need user confirmation. 3 shows CONFIRMATION5, 4 and 6
                        // show CAL_0007, and 5 shows CONFIRMATION1.
                        if (retInt == 3 || retInt == 4 || retInt == 5 || retInt == 6)
                        {
                            string messageStrCheck = null;
                            if (retInt == 3)
                            {
                                messageStrCheck = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION5;
                            }
                            else if (retInt == 4 || retInt == 6)
                            {
                                messageStrCheck = Properties.Resources.CAL_0007;
                            }
                            else
                            {
                                messageStrCheck = SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY_CONFIRMATION1;
                            }
                            
                            if (MessageBox.Show(messageStrCheck, SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_ENTRY_CONFIRMATION1, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK, MessageBoxOptions.None) == MessageBoxResult.OK)
                            {
                                // 「OK」が押下された場合
                                foreach (RegistKeyInfoOption delModel in LicenceKeyManage.Instance.RegistKeyInfoOption)
                                {
                                    // After OK, every registered option except function number 10
                                    // is queued for deletion.
                                    if (delModel.Function != 10)
                                    {
                                        // 機能番号10以外のオプションは削除対象とする
                                        lDelModelOption.Add(delModel);
                                    }
                                }
                                    isPassedCheckRegistKeyMain = true;
                                }
                                else
                            {
                                // 「キャンセル」が押下されたら処理中断
                                // 登録キー情報削除を行う
                                LicenceKeyManage.Instance.DeleteRegistKeyInfo(strRegistrationKey, "", 0);
                                    // Cancel removes the provisional key and leaves the dialog
                                    // open for another attempt.
                                    return;
                                }
                        }
                        else if (retInt == -1)
                        {
                            // 組み合わせの不備
                            // 登録キー情報削除を行う
                            LicenceKeyManage.Instance.DeleteRegistKeyInfo(strRegistrationKey, "", 0);
                        }
                    }
                }
            }
            // Success path. It removes superseded entries, stores the key as final, writes the
            // registry and reinitialises devices. It then restarts either this application or the
            // service manager.
            if (isPassedCheckRegistKey && isPassedCheckRegistKeyMain)
            {
                //登録完了通知
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY1 + "\r\n" +
                                SettingMessageResource.COM_MSG_TEXT_REGISTKEY_ENTRY2,
                                SettingMessageResource.COM_MSG_CAPTION_REGISTKEY_ENTRY,
                                MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);

                // 登録情報キー格納のうえ、レジストリに登録
                LicenceKeyManage.SoftCategory category;

				// 既存に存在する登録は削除
				foreach (var ch in lDelModelMain)
				{
					// Deletes the main entries that the combination check reported as replaced.
					LicenceKeyManage.Instance.DeleteRegistKeyInfoMain(ch, 1);
				}

				// 組み合わせ不整合であった場合は、追加情報を削除
				if (retInt == 2 || retInt == 3 || retInt == 4 || retInt == 5 || retInt == 6)
				{
					// For result 2 only the newly added option is removed. For 3 to 6 the list
					// holds the options the user agreed to delete.
					if (retInt == 2)
					{
						lDelModelOption.Add(newOption);
					}

					foreach (var ch in lDelModelOption)
					{
					LicenceKeyManage.Instance.DeleteRegistKeyInfoOption(ch, 1);
                        LicenceKeyManage.Instance.DeleteRegistry(ch.RegistKey, newOption.RegistrationDate.ToString(), 3);
                        // Each entry is checked right after its registry write. If the registry is
                        // not ready, the user is told to reinstall and the method stops, and
                        // deletions already done stay done.
                        if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                        {
                            System.Windows.MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }
					}
				}

				// The category is derived from the ASM type and passed to CreateRegistry as an
				// int.
				category = default(LicenceKeyManage.SoftCategory);
                LicenceKeyManage.Instance.CheckRegistKeyAsmType(strASMType, ref category);

                // レジストリへの登録
                if (retASMcheck == 1)
                {
                    // The final add passes 1 as the fourth argument. Here only retASMcheck 1 takes
                    // the 0 branch, whereas the provisional add also grouped 3 with it.
                    LicenceKeyManage.Instance.AddRegistKeyInfo(strASMType, strOptionKey, strRegistrationKey, 1, 0, newRegistDateMain);
                    LicenceKeyManage.Instance.CreateRegistry(strASMType, 0, (int)category, newRegistDateMain);

                    // Same check as above: a failed registry write aborts the flow after a
                    // reinstall message, leaving the key already added.
                    if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                    {
                        System.Windows.MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }
                else
                {
                    // For every retASMcheck other than 1, both the add and the registry write pass
                    // 1.
                    LicenceKeyManage.Instance.AddRegistKeyInfo(strASMType, strOptionKey, strRegistrationKey, 1, 1, newRegistDateMain);

                    LicenceKeyManage.Instance.CreateRegistry(strASMType, 1, (int)category, newRegistDateMain);

                    if (LicenceKeyManage.Instance.RegistryAccessReady == false)
                    {
                        System.Windows.MessageBox.Show(SettingMessageResource.ERR_MSG_REINSTALL, MainAPResource.ERR_MSG_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }


                // 機器情報初期化を行う
                try
                {
                    // The outer catch ignores every failure in device initialisation, so
                    // registration still finishes.
                    UserDataModel userdata = null;
                    ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userdata);
                    EquipmentInitializer.Initialize(userdata.UserId);

                    try
                    {
                        ((ServiceRemoteObject)RemoteObjectManager.Instance.GetRemoteObjectClient("ServiceRemoteObject")).InitializeLorvolinAlarmReceiver();
                    }
                    catch (Exception)
                    {
                        // If the alarm receiver cannot be initialised, the service is restarted,
                        // and the warning appears only when restart returns true.
                        if (RestartService.restart())
                        {
                            MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_SERVICE_ERR, SettingMessageResource.COM_MSG_CAPTION_SERVICE_ERR, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                        }
                    }
                }
                catch (Exception)
                {
                }

                Collection<EquipmentModel> w_lst_equipmentStructures = new Collection<EquipmentModel>();
                // Reloads the registered information so that Category below reflects the key just
                // written.
                LicenceKeyManage.Instance.GetRegistry();

                // Category 3 removes every stored device except ASR500 and ASF900.
                if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 3)
                {
                    //現在データベースに格納されている機器情報のリストを取得（ASR500/ASF900以外は全て削除）
                    if (ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfoAllList(ref w_lst_equipmentStructures) == 0)
                    {
                        foreach (EquipmentModel w_equipmentModel in w_lst_equipmentStructures)
                        {
                            if (w_equipmentModel.CatalogName != "ASR500" && w_equipmentModel.CatalogName != "ASF900")
                                ASDBRemoteObjectManager.Instance.ASDB.DeleteEquipmentInfo(w_equipmentModel);

                        }
                    }
                }

                // 所定の組み合わせ結果の場合は再起動する
                if (retInt == 3 || retInt == 4 || retInt == 6)
                {
                    // The dialog is closed before the copy loop and the self-reboot.
                    Close();
                    // DBサーバからアプリ用DBへコピーを行う
                    // エラー時は3回まで再試行する
                    bool ok = false;
                    // Up to three attempts, one second apart. After the third failure an error is
                    // logged and the flow continues as if the copy had succeeded.
                    int retryCount = 0;
                    while (!ok)
                    {
                        try
                        {

                            SMRemoteObjectManager.Instance.DBMaintenance.InitDBDataForLite();
                            ok = true;
                        }
                        catch (Exception)
                        {
                            // The logged count is zero-based, so the attempts appear as 0, 1 and
                            // 2.
                            APLog.Print("LicenceRegistWindow", APLog.LogLevel.TRACE, "RegistButton_PreviewMouseLeftButtonDown:InitDBDataForLite() miss:" + retryCount.ToString());
                            System.Threading.Thread.Sleep(1000);
                            retryCount++;
                            if (retryCount == 3)
                            {
                                APLog.Print("LicenceRegistWindow", APLog.LogLevel.ERROR, "RegistButton_PreviewMouseLeftButtonDown:InitDBDataForLite() Failed");
                                ok = true;
                            }
                        }
                    }



                    // 登録形態が5の場合には、CALサーバへ起動状態を通知します
                    if (LicenceKeyManage.Instance.RegistKeyInfoMainRegisted.Category == 5)
                    {
                        // The ?. operator skips the CAL server notice when there is no master
                        // window.
                        App.MasterWindow?.ConnectionCalServer(ConcurrentAccessLicenseManager.Instance.GetValue("RetryCount"), true, false, true);
                    }
                    // Reached after the copy loop has ended, whether or not the copy succeeded.
                    ExceptionManager.RebootMe();
                }

                //DBサーバへ再起動を依頼
                ASDBRemoteObjectManager.Instance.ASDB.ASMServiceManagerReboot();
                // ダイアログをtrueで閉じる
                DialogResult = true;

                // The dialog result is true only on this success path; CancelButton sets false.
                Close();

            }
            else if (retInt != -1)
            {
                // Shown for every failure except -1, which has already deleted the key without a
                // message.
                MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR1 + "\r\n" +
                                SettingMessageResource.COM_MSG_TEXT_REGISTKEY_INPUT_ERROR2,
                                SettingMessageResource.COM_MSG_CAPTION_INPUTERR,
                                MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                // Blocks the UI thread for three seconds after the message box is dismissed.
                Thread.Sleep(3000);
                RegKey01.Focus();

                // Only a key that passed the first checks was stored provisionally, so only that
                // case needs deleting.
                if (isPassedCheckRegistKey)
                {
                    //登録キー情報削除
                    LicenceKeyManage.Instance.DeleteRegistKeyInfo(strRegistrationKey, null, 0);
                }
            }
        }

        /// <summary>
        /// Cancel closes the dialog with a false result and changes no stored key.
        /// </summary>
        private void CancelButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ダイアログをfalseで閉じる
            DialogResult = false;

            Close();
        }


        /// <summary>
        /// Shows the machine identifier split into four groups. For example "0123456789ABCDEF" is
        /// shown as "0123-4567-89AB-CDEF".
        /// </summary>
        private void dispMPRID()
        {
            string strMPRID = LicenceKeyManage.Instance.MPRIDInfo;
            // Any length other than 16 leaves the field empty.
            if (strMPRID.Length == 16)
            {
                // 4文字ごとにハイフンで区切って表示する
                StringBuilder targetText = new StringBuilder();
                targetText.Append(strMPRID.Substring(0,4));
                targetText.Append("-");
                targetText.Append(strMPRID.Substring(4,4));
                targetText.Append("-");
                targetText.Append(strMPRID.Substring(8,4));
                targetText.Append("-");
                targetText.Append(strMPRID.Substring(12,4));
                
                this.txtMPRID.Text = targetText.ToString();
            }
            else
            {
                this.txtMPRID.Text = string.Empty;
            }
        }
    }
}
