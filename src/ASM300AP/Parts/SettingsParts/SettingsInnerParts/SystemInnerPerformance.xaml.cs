/*
 * Shows two refresh-rate settings and lets an administrator save them: the JPEG/VGA rate comes
 * from the database performance record and the HD300 rate from the "ASM300_Setting" registry
 * section. Construction fills the text boxes and takes a snapshot of the loaded text. Saving waits
 * on a shared semaphore, checks the admin flag again, and validates both fields against ranges
 * read from constants. It then writes the database record and the registry value and raises
 * settings notifications. When either rate differs from its stored value, a RebootChild
 * notification replaces the "saved" message. Change tracking compares the current text with the
 * snapshot, bolds the labels of changed fields, sets bInitValue and raises a SystemUpdateCheck
 * notification.
 */
using System;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using System.Windows.Input;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// SystemInnerPerformance.xaml の相互作用ロジック
    /// </summary>
    public partial class SystemInnerPerformance
    {
        #region Class members.
        /// <summary>
        /// パフォーマンス設定情報を保持
        /// </summary>
        private PerformanceSettingModel _performanceInfo = new PerformanceSettingModel();
        #endregion

        #region privateメンバ
        /// <summary>
        /// 設定更新チェック用の変数
        /// </summary>
        private string textJpegVgaText;
        /// <summary>
        /// 設定更新チェック用の変数
        /// </summary>
        private string textHD300Text;
        /// <summary>
        /// 設定を更新したかどうかのフラグ
        /// </summary>
        private bool bInitValue;
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        public SystemInnerPerformance()
        {
            // InitializeComponent has to run first, because InitializeSetting writes into text
            // boxes that the XAML creates.
            this.InitializeComponent();
            this.InitializeSetting();
            UserDataModel userInfo = null;
            // A user with AdminFlag 0 sees the Save button disabled; the click handler still
            // checks the flag again on its own.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userInfo);
            if (userInfo.AdminFlag == 0)
            {
                SaveBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// [Process]ボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private async void SaveBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // This handler shares the semaphore with other settings parts so their database
            // accesses don't overlap. The finally block releases it on every exit path, including
            // the early returns below.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                bool innerSetFlg = false;
                UserDataModel userInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userInfo);
                // The flag is read again at save time, and a non-admin user returns here before
                // anything is written.
                if (userInfo.AdminFlag == 0)
                {
                    System.Windows.MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    return;
                }

                // The Int32.Parse calls further down only run after this check has accepted both
                // fields.
                if (!CheckSystemPerformanceInfo())
                {
                    System.Windows.MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxOptions.None);
                    return;
                }

                // Check Setting pramter change
                PerformanceSettingModel performanceInfo = new PerformanceSettingModel();
                // The stored record is read before the update so its rate can be compared. For
                // example, a stored 10 and an entered 15 set innerSetFlg, while an entered 10
                // leaves it false.
                ASDBRemoteObjectManager.Instance.ASDB.GetPerformanceInfo(out performanceInfo);
                int oldJpegVgaRefreshRate = performanceInfo.ReceptionFrameRate;

                // The new model carries only ManagementSeq and ReceptionFrameRate, both built by
                // SetSystemPerformanceInfo.
                PerformanceSettingModel performanceInfo_new = this.SetSystemPerformanceInfo();
                ASDBRemoteObjectManager.Instance.ASDB.UpdatePerformanceInfo(performanceInfo_new);

                if (oldJpegVgaRefreshRate != performanceInfo_new.ReceptionFrameRate)
                {
                    innerSetFlg = true;
                }

                // The old registry value is read before SetIntRegistry overwrites it, so the
                // comparison below can tell whether the value changed.
                int oldHD300RefreshRate = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "HD300RefreshRate");
                int newHD300RefreshRate = Int32.Parse(this.textHD300.Text);
                RegistryRemoteObjectManager.Instance.ASDB.SetIntRegistry("ASM300_Setting", "HD300RefreshRate", newHD300RefreshRate);

                if (oldHD300RefreshRate != newHD300RefreshRate)
                {
                    innerSetFlg = true;
                }
                // The section is saved only after the set, so the new HD300 value is part of what
                // gets saved.
                RegistryRemoteObjectManager.Instance.ASDB.SaveRegistry("ASM300_Setting");

                // The plain "saved" dialog appears only when neither rate changed. If a rate
                // changed, the RebootChild notification below is raised instead.
                if (false == innerSetFlg)
                {
                    System.Windows.Window windowSelf = System.Windows.Window.GetWindow(this);
                    ASMMessageBox messageBox = new ASMMessageBox(Properties.SettingResource.USER_SETTING_PART_0006, Properties.SettingResource.USER_SETTING_PART_0005, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK, windowSelf);
                    messageBox.ShowDialog();
                }

                Assistants.NotifySettingsAssistant.OnNotifySettingsChanged(TabItems.SettingsType.System);
                // Raised after every successful save, whether or not a rate changed.
                MasterWindow._dbUnsyncFlg = true;
                if (innerSetFlg == true)
                {
                    // The wait cursor covers only the RebootChild notification, which this handler
                    // awaits nowhere, so the notification runs synchronously between the two
                    // cursor changes.
                    this.Cursor = Cursors.Wait;
                    Assistants.NotifySettingsAssistant.OnNotifySettingsChanged(TabItems.SettingsType.RebootChild);
                    this.Cursor = Cursors.Arrow;
                }
                // 更新チェック用のフラグを初期化
                this.SettingUpdateCheckClear();
                // 変更前の値を更新
                this.KeepInitValue();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 初期設定を行う
        /// </summary>
        private void InitializeSetting()
        {
            // This call replaces _performanceInfo. Its ManagementSeq is later copied into the
            // model that SetSystemPerformanceInfo builds.
            ASDBRemoteObjectManager.Instance.ASDB.GetPerformanceInfo(out _performanceInfo);
            this.textJpegVga.Text = _performanceInfo.ReceptionFrameRate.ToString();

            // The registry integer is shown as its plain string, so a value of 30 appears as "30".
            int HD300RefreshRate = RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", "HD300RefreshRate");
            this.textHD300.Text = HD300RefreshRate.ToString();

            // 変更前の値を保持
            this.KeepInitValue();
        }

        /// <summary>
        /// システム設定情報 パフォーマンスのスレッドレート値をチェックする
        /// </summary>
        /// <returns>チェック結果</returns>
        private bool CheckSystemPerformanceInfo()
        {
            // デフォルトに戻す
            System.Windows.Media.Brush ASMControlBackgroundBrush
                = Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.ResourceAssistant.GetResources("ASMControlBackgroundBrush") as System.Windows.Media.Brush;

            // NG時の色
            System.Windows.Media.Brush ASMStatusNGControlBackgroundBrush
                = Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as System.Windows.Media.Brush;

            // 判定用フラグチェック
            bool chkFlg = false;

            // 動作レートのチェック
            int minAllFrameRate = ConstantManager.Instance.GetAsInt("MinAllFrameRate");
            // The JPEG/VGA field is checked against MinAllFrameRate..MaxAllFrameRate. If it fails,
            // it is tinted with the NG brush and the HD300 field is not checked at all.
            int maxAllFrameRate = ConstantManager.Instance.GetAsInt("MaxAllFrameRate");

            CheckInputString checkAllFrameRate;

            checkAllFrameRate = new CheckFrameRate(this.textJpegVga.Text, 1, 3, minAllFrameRate, maxAllFrameRate);
            if (!checkAllFrameRate.CheckInputData())
            {
                // NG時の色に設定
                this.textJpegVga.Background = ASMStatusNGControlBackgroundBrush;
                return chkFlg = false;
            }
            else
            {
                // The default brush is restored only if the NG brush is currently set, so any
                // other background is left as it is.
                if (this.textJpegVga.Background.Equals(ASMStatusNGControlBackgroundBrush))
                {
                    this.textJpegVga.Background = ASMControlBackgroundBrush;
                }

                minAllFrameRate = ConstantManager.Instance.GetAsInt("HD300MinAllFrameRate");
                maxAllFrameRate = ConstantManager.Instance.GetAsInt("HD300MaxAllFrameRate");
                // The HD300 field uses its own HD300Min/MaxAllFrameRate constants.
                checkAllFrameRate = new CheckFrameRate(this.textHD300.Text, 1, 2, minAllFrameRate, maxAllFrameRate);

                if (!checkAllFrameRate.CheckInputData())
                {
                    // NG時の色に設定
                    this.textHD300.Background = ASMStatusNGControlBackgroundBrush;
                    return chkFlg = false;
                }
                else
                {
                    if (this.textHD300.Background.Equals(ASMStatusNGControlBackgroundBrush))
                    {
                        this.textHD300.Background = ASMControlBackgroundBrush;
                    }

                    chkFlg = true;
                }
            }

            // This is reached only on the success path, where chkFlg has been set to true.
            return chkFlg;
        }

        /// <summary>
        /// システム設定情報 Performance情報を作成
        /// </summary>
        /// <returns>パフォーマンス設定情報</returns>
        private PerformanceSettingModel SetSystemPerformanceInfo()
        {
            // ManagementSeq comes from the record loaded at construction and is not reloaded here.
            PerformanceSettingModel performanceInfo = new PerformanceSettingModel();
            // パフォーマンス設定Seq
            performanceInfo.ManagementSeq = _performanceInfo.ManagementSeq;

            // 動作レート
            performanceInfo.ReceptionFrameRate = int.Parse(this.textJpegVga.Text.Trim());

            // Any other fields of PerformanceSettingModel stay at their defaults in the returned
            // model.
            return performanceInfo;
        }

        #region 設定更新チェック用メソッド
        /// <summary>
        /// 設定を更新したかどうかのフラグを参照する
        /// </summary>
        /// <returns>設定を更新したかどうかのフラグの参照値</returns>
        public bool SettingUpdateCheck()
        {
            // The value is true when at least one label was bolded by the last CheckInitValue.
            return this.bInitValue;
        }

        /// <summary>
        /// 設定を更新したかどうかのフラグをデフォルト値に戻す
        /// フラグ「bInitValue」を「false」に戻す
        /// </summary>
        public void SettingUpdateCheckClear()
        {
            // This does not reset the snapshot. After a save the handler calls KeepInitValue so
            // the snapshot matches the saved text.
            this.bInitValue = false;
            this.textbJpegVga.FontWeight = System.Windows.FontWeights.Normal;
            this.textbHD300.FontWeight = System.Windows.FontWeights.Normal;
        }

        /// <summary>
        /// 変更前の値を保持する
        /// </summary>
        private void KeepInitValue()
        {
            // After taking the snapshot, CheckInitValue runs immediately, which leaves both labels
            // normal, sets bInitValue to false and raises SystemUpdateCheck.
            this.textJpegVgaText = this.textJpegVga.Text;
            this.textHD300Text = this.textHD300.Text;
            this.bInitValue = false;
            this.CheckInitValue();
        }

        /// <summary>
        /// 設定値に変更があったかのチェックを行う
        /// </summary>
        private void CheckInitValue()
        {
            // The comparison is on raw strings, so "10" and " 10" count as a change even though
            // both parse to 10.
            this.textbJpegVga.FontWeight = this.textJpegVgaText == this.textJpegVga.Text ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.UltraBold;
            this.textbHD300.FontWeight = this.textHD300Text == this.textHD300.Text ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.UltraBold;
            // 各値に変更があった場合
            if (this.textbJpegVga.FontWeight == System.Windows.FontWeights.UltraBold || this.textbHD300.FontWeight == System.Windows.FontWeights.UltraBold)
            {
                // 設定を更新したことにする
                this.bInitValue = true;
            }
            else
            {
                // 設定を更新したかったことにする
                this.bInitValue = false;
            }
            // The notification is raised on every check, whether anything changed or not.
            Assistants.NotifySettingsAssistant.OnNotifySettingsChanged(TabItems.SettingsType.SystemUpdateCheck);
        }

        /// <summary>
        /// 入力値変更時、初期値と入力値変更を比較
        /// 各要素のEventからは使用できない
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void CheckInitValue(object sender, System.Windows.RoutedEventArgs e)
        {
            // This event-handler form only forwards to the parameterless check.
            this.CheckInitValue();
        }
        #endregion
    }
}
