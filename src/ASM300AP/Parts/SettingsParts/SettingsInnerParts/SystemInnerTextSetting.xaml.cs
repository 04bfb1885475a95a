/// <summary>
/// SystemInnerTextSetting.xaml の相互作用ロジック
/// </summary>
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// ASM360 用表示文字の設定 クラス
    /// </summary>
    public partial class SystemInnerTextSetting
    {
        #region private Member
        
        // 設定更新チェック用の変数
        private bool TextVisibilityTglIsChecked;
        // 設定更新チェック用の変数
        private string FontSizeTextText;
        // 設定更新チェック用の変数
        private int DispPositionSelectedIndex;
        // 設定を更新したかどうかのフラグ
        private bool bInitValue;
                
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        public SystemInnerTextSetting()
        {
            // InitializeComponent has to run before InitializeSetting, which fills controls
            // created by the XAML.
            this.InitializeComponent();
            this.InitializeSetting();
            UserDataModel userInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userInfo);
            // A non-admin user (AdminFlag 0) sees Save disabled, and the click handler checks the
            // flag again.
            if (userInfo.AdminFlag == 0) 
            {
                SaveBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// [Save]ボタンクリックイベント
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // The shared semaphore keeps this save from overlapping other settings database
            // access. It is released in finally, including on the early returns.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                // A fresh model is used, and only its font size, flag and position are filled in
                // before the update.
                DispTextSettingModel dispTextSettingModel = new DispTextSettingModel();
                UserDataModel userInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userInfo);
                // The flag is checked again at save time, and a non-admin user returns before any
                // write.
                if (userInfo.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.None);
                    return;
                }

                // オプション機能契約をしていない場合にだけチェックを行う
                if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.OptionLPR))
                {
                    // The font size is validated only when the LPR option is absent. When the
                    // option is present, the font-size row is collapsed and the field is saved
                    // without validation.
                    if (!CheckSystemDispTextInfo())
                    {
                        // 入力チェック結果NGの場合空欄は文字サイズ
                        MessageBox.Show(Properties.Resources.TAB_SET_0002_0005_001, "", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.None);
                        return;
                    }
                }
                int temp;
                // If parsing fails, temp stays 0. For example, text "ab" saved with the LPR option
                // present stores a font size of 0.
                _ = int.TryParse(FontSizeText.Text, out temp);
                dispTextSettingModel.DispTextFontSize = temp;
                dispTextSettingModel.DispTextFlag = TextVisibilityTgl.IsChecked;
                // SelectedValue is the Int32 Value column of the selected row, because
                // SelectedValuePath is "Value".
                dispTextSettingModel.DispTextPosition = (int)DispPosition.SelectedValue;
                ASDBRemoteObjectManager.Instance.ASDB.UpdateDispTextSetting(dispTextSettingModel);

                Window windowSelf = null;
                // The System notification and the unsynchronised flag are set before the dialog,
                // whichever lineup is in use.
                Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants.NotifySettingsAssistant.OnNotifySettingsChanged(TabItems.SettingsType.System);
                MasterWindow._dbUnsyncFlg = true;
                // Lineup 300 shows the plain "saved" message, and every other lineup shows the
                // saved-and-restart message.
                if ((int)ConstantManager.Lineup == 300)
                {
                    windowSelf = Window.GetWindow(this);
                    ASMMessageBox messageBox = new ASMMessageBox(Properties.SettingResource.USER_SETTING_PART_0006, Properties.SettingResource.USER_SETTING_PART_0005, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, windowSelf);
                    messageBox.ShowDialog();
                }
                else
                {
                    windowSelf = Window.GetWindow(this);
                    ASMMessageBox messageBox = new ASMMessageBox(SettingMessageResource.COM_MSG_TEXT_SAVED_AND_RESTART, SettingMessageResource.COM_MSG_TITLE_SAVED_AND_RESTART, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, windowSelf);
                    messageBox.ShowDialog();
                }
                // 更新チェック用のフラグを初期化
                this.SettingUpdateCheckClear();
                // 変更前の値を更新
                this.KeepInitValue();
            }
            finally
            {
                // This runs on every exit from the try block, so the semaphore is always released
                // once per successful wait.
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        /// <summary>
        /// 初期設定を行う
        /// </summary>
        private void InitializeSetting()
        {
            // オプション機能契約をしていない場合、LPR初期設定
            if (!ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.OptionLPR))
            {
                // Without the LPR option, the visibility text block is hidden and the toggle's
                // label text is replaced. With the option, only the font-size area is collapsed.
                this.VisibilityTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                this.TextVisibilityTextBlock.Text = SettingMessageResource.SYSTEM_SETTING_0008_0001;
            }
            else
            {
                this.FontSizeArea.Visibility = System.Windows.Visibility.Collapsed;
            }

            // Striping runs after the visibility changes above, so the collapsed rows are skipped.
            this.SetBackground();

            DispTextSettingModel dispTextSettingModel = new DispTextSettingModel();
            // The stored font size, flag and position fill the controls below.
            ASDBRemoteObjectManager.Instance.ASDB.GetDispTextSetting(out dispTextSettingModel);

            // コンボボックスデータバインド
            this.SettingComboBoxResource();

            // The combo box is bound before SelectedValue is assigned further down, so the stored
            // position is matched to a row by its Value. A value outside 0..5 selects nothing.
            if (dispTextSettingModel.DispTextFlag)
                this.TextVisibilityTgl.IsChecked = true;
            else
                this.TextVisibilityTgl.IsChecked = false;
            // The "d" format gives a plain integer, so 12 becomes "12".
            this.FontSizeText.Text = dispTextSettingModel.DispTextFontSize.ToString("d");

            // 表示位置設定
            this.DispPosition.SelectedValue = dispTextSettingModel.DispTextPosition;

            // 変更前の値を保持
            this.KeepInitValue();
        }

        /// <summary>
        /// コンボボックス登録
        /// </summary>
        private void SettingComboBoxResource() 
        {

            // The table has a Text column and an Int32 Value column, and it is the combo box's
            // item source.
            DataTable dt = new DataTable("DispPositionTable");
            DataColumn column;
            DataRow row;
            column = new DataColumn();
            column.ColumnName = "Text";
            column.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(column);
            column = new DataColumn();
            column.ColumnName = "Value";
            column.DataType = System.Type.GetType("System.Int32");
            dt.Columns.Add(column);

            // The six rows map stored positions 0 to 5 to their resource texts, in that order.
            dt.Rows.Add(new object[] { SettingMessageResource.SYSTEM_SETTING_0008_0002, 0 });
            dt.Rows.Add(new object[] { SettingMessageResource.SYSTEM_SETTING_0008_0003, 1 });
            dt.Rows.Add(new object[] { SettingMessageResource.SYSTEM_SETTING_0008_0004, 2 });
            dt.Rows.Add(new object[] { SettingMessageResource.SYSTEM_SETTING_0008_0005, 3 });
            dt.Rows.Add(new object[] { SettingMessageResource.SYSTEM_SETTING_0008_0006, 4 });
            dt.Rows.Add(new object[] { SettingMessageResource.SYSTEM_SETTING_0008_0007, 5 });
            // dt : IEnumerable型の名前付きリスト        
            DispPosition.ItemsSource = dt.DefaultView;
            // ( )内に表示するカラム名
            DispPosition.DisplayMemberPath = "Text";
            // Because of this path, SelectedValue reads and writes the integer position instead of
            // the row.
            DispPosition.SelectedValuePath = "Value";
        }

        /// <summary>
        /// テキスト設定情報のチェック
        /// </summary>
        /// <returns>チェック結果True:異常なし</returns>
        private bool CheckSystemDispTextInfo()
        {
            // デフォルトに戻す
            Brush ASMControlBackgroundBrush
                = ResourceAssistant.GetResources("ASMControlBackgroundBrush") as Brush;

            // NG時の色
            Brush ASMStatusNGControlBackgroundBrush
                = ResourceAssistant.GetResources("ASMStatusNGControlBackgroundBrush") as Brush;

            // 文字サイズのチェック
            CheckInputString checkFontSize;
            // A failure tints the field with the NG brush and returns false, and the caller then
            // shows the warning.
            checkFontSize = new CheckFontSize(this.FontSizeText.Text, 1, 3);
            if (!checkFontSize.CheckInputData())
            {
                // NG時の色に設定
                this.FontSizeText.Background = ASMStatusNGControlBackgroundBrush;
                return false;
            }

            // The default brush is restored only when the NG brush is currently applied.
            if (this.FontSizeText.Background.Equals(ASMStatusNGControlBackgroundBrush))
            {
                this.FontSizeText.Background = ASMControlBackgroundBrush;
            }

            // The method returns true when the check passed, after any NG tint has been cleared.
            return true;
        }

        /// <summary>
        /// パネルのグレーバック制御
        /// </summary>
        private void SetBackground()
        {
            // The counter only counts visible Grid children, so the stripes stay alternating
            // around collapsed rows. For example, with visible A, collapsed B and visible C, A
            // becomes transparent and C gets the area brush.
            int iCounter = 0;
            foreach (var child in BaseArea.Children)
            {
                Grid target = child as Grid;
                if (target != null && target.Visibility == Visibility.Visible)
                {
                    if (iCounter % 2 == 0)
                    {
                        target.Background = Brushes.Transparent;
                    }
                    else
                    {
                        target.Background = ResourceAssistant.GetResources("ASMAreaBackgroundBrush") as Brush;
                    }
                    iCounter++;
                }
            }
        }

        #region 設定更新チェック用メソッド
        /// <summary>
        /// 設定を更新したかどうかのフラグを参照する
        /// </summary>
        /// <returns>設定を更新したかどうかのフラグの参照値</returns>
        public bool SettingUpdateCheck()
        {
            // The value is true when any of the three labels was bolded by the last
            // CheckInitValue.
            return this.bInitValue;
        }

        /// <summary>
        /// 設定を更新したかどうかのフラグをデフォルト値に戻す
        /// フラグ「bInitValue」を「false」に戻す
        /// </summary>
        public void SettingUpdateCheckClear()
        {
            // This does not touch the snapshot. The save handler calls KeepInitValue afterwards so
            // the snapshot matches the saved values.
            this.bInitValue = false;
            this.TextVisibilityTextBlock.FontWeight = System.Windows.FontWeights.Normal;
            this.FontSizeTextBlock.FontWeight = System.Windows.FontWeights.Normal;
            this.textDispPosition.FontWeight = System.Windows.FontWeights.Normal;
        }

        /// <summary>
        /// 変更前の値を保持する
        /// </summary>
        private void KeepInitValue()
        {
            // The snapshot is taken after the controls are filled. After a save it is taken again
            // so the saved values become the new baseline.
            this.TextVisibilityTglIsChecked = this.TextVisibilityTgl.IsChecked;
            this.FontSizeTextText = this.FontSizeText.Text;
            // The position is compared by its index, not its value. With the rows in fixed order 0
            // to 5, the index equals the value.
            this.DispPositionSelectedIndex = this.DispPosition.SelectedIndex;
            this.bInitValue = false;
            this.CheckInitValue();
        }

        /// <summary>
        /// 設定値に変更があったかのチェックを行う
        /// </summary>
        private void CheckInitValue()
        {
            // Each label is bolded only when its control differs from the snapshot. The font-size
            // text is compared as a raw string, so "12" and "012" count as different.
            this.TextVisibilityTextBlock.FontWeight = this.TextVisibilityTglIsChecked == this.TextVisibilityTgl.IsChecked ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.UltraBold;
            this.FontSizeTextBlock.FontWeight = this.FontSizeTextText == this.FontSizeText.Text ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.UltraBold;
            this.textDispPosition.FontWeight = this.DispPositionSelectedIndex == this.DispPosition.SelectedIndex ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.UltraBold;
            // 各値に変更があった場合
            if (this.TextVisibilityTextBlock.FontWeight == System.Windows.FontWeights.UltraBold || this.FontSizeTextBlock.FontWeight == System.Windows.FontWeights.UltraBold || this.textDispPosition.FontWeight == System.Windows.FontWeights.UltraBold)
            {
                // 設定を更新したことにする
                this.bInitValue = true;
            }
            else
            {
                // 設定を更新したかったことにする
                this.bInitValue = false;
            }
            // SystemUpdateCheck is raised on every check, even when nothing changed.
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
