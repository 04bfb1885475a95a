/*
 * Holds the system settings tabs, removes some of them depending on the product lineup and enabled
 * options, and applies tooltip settings to its own resources. SettingUpdateCheck asks each of the
 * nine inner panels whether its values differ from the remembered ones, bolds the header of each
 * panel that reports a change, and returns true if any panel does. SettingUpdateCheckClear tells
 * every panel to drop what it holds and resets every header to normal weight. The database layout
 * panel loads its data each time its tab is selected.
 */
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Logic.RegistryRemoteObject;
using static Lorvolin.Bus.Asx.FW.Common.LicenceKeyManage;

#pragma warning disable 1591

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// SystemSettingPart.xaml の相互作用ロジック
    /// </summary>
    public partial class SystemSettingPart : Grid
    {
        #region 定数

        /// <summary>
        /// Registry value under "ASM300_Setting"; a value of 0 turns tooltips off, and any other
        /// value turns them on.
        /// </summary>
        private const string TOOLTIP_MODE_KEY_NAME = "ToolTipDisplay";

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SystemSettingPart()
        {
            InitializeComponent();

            // ASM300 loses only the text visibility tabs whose options are absent. Every other
            // lineup always loses five tabs but keeps the ASR text visibility tab.
            if (ConstantManager.Lineup == ConstantManager.LineupType.ASM300)
            {
                // ASRモード文字設定が不要な場合はタブを削除
                // ASRモード
                if (false == ConstantManager.OptionList.Contains(OptionFunction.ASRTextVisibilityDisplay))
                {
                    // Removing the tab only hides it, because the panel fields remain set and
                    // SettingUpdateCheck and SettingUpdateCheckClear still call the hidden panels.
                    SystemSettingTab.Items.Remove(TextVisibilitySettingTab);
                }
                // MORモード
                if (false == ConstantManager.OptionList.Contains(OptionFunction.MORTextVisibilityDisplay))
                {
                    SystemSettingTab.Items.Remove(TextVisibilitySettingMORTab);
                }
            }
            else
            {
                // ASM_200の場合は予めデザインのみ存在するタブを削除しておく

                // GUI設定
                SystemSettingTab.Items.Remove(GuiSettingTabItem);
                // タイムライン設定
                SystemSettingTab.Items.Remove(TimeLineTabItem);
                // ディレクトリサービス
                SystemSettingTab.Items.Remove(DirectryServiceTabItem);
                // 表示文字設定:MORモード
                SystemSettingTab.Items.Remove(TextVisibilitySettingMORTab);
                // データベース設定
                SystemSettingTab.Items.Remove(LayoutTabItem);
            }
            // ツールチップの設定を反映します。
            SetToolTip();
        }

        /// <summary>
        /// マウスオーバー時のツールチップ表示有無、表示開始時間、表示時間を設定する。
        /// </summary>
        public void SetToolTip()
        {
            // ツールチップ表示有無を設定
            if (RegistryRemoteObjectManager.Instance.ASDB.GetIntRegistry("ASM300_Setting", TOOLTIP_MODE_KEY_NAME) == 0)
            {
                this.Resources["ToolTipIsEnabled"] = false;
            }
            else
            {
                // Any nonzero value enables tooltips, e.g. 1 or 2. The delay and duration
                // constants read next are multiplied by 1000, so a constant of 2 becomes 2000, the
                // millisecond unit used by WPF tooltip timing.
                this.Resources["ToolTipIsEnabled"] = true;
            }

            // ツールチップ表示開始時間を設定
            this.Resources["ToolTipInitialShowDelay"] = ConstantManager.Instance.GetAsInt("SystemTooltipInitialShowDelay") * 1000;
            // ツールチップ表示時間を設定
            this.Resources["ToolTipShowDuration"] = ConstantManager.Instance.GetAsInt("SystemTooltipShowDuration") * 1000;
        }

        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 記憶している値と内容が異なるかのチェックを行います
        /// </summary>
        /// <returns></returns>
        public bool SettingUpdateCheck()
        {
            // Every panel is asked in turn, so each header's weight is refreshed even after an
            // earlier panel has reported a change.
            bool isUpdate = false;
            bool isUpdateSysBasic = SysBasic.SettingUpdateCheck();
            HeaderSystemInnerBasic.FontWeight = isUpdateSysBasic ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysDrawing = SysDrawing.SettingUpdateCheck();
            HeaderSystemInnerDrawing.FontWeight = isUpdateSysDrawing ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysGUI = SysGUI.SettingUpdateCheck();
            HeaderSystemInnerGUI.FontWeight = isUpdateSysGUI ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysLayout = SysLayout.SettingUpdateCheck();
            HeaderSystemInnerLayout.FontWeight = isUpdateSysLayout ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysPerformance = SysPerformance.SettingUpdateCheck();
            HeaderSystemInnerPerformance.FontWeight = isUpdateSysPerformance ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysTimeLine = SysTimeLine.SettingUpdateCheck();
            HeaderSystemInnerTimeLine.FontWeight = isUpdateSysTimeLine ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysDirectory = SysDirectory.SettingUpdateCheck();
            HeaderSystemInnerDirectory.FontWeight = isUpdateSysDirectory ? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysTextSetting = SysTextSetting.SettingUpdateCheck();
            HeaderSystemInnerTextSetting.FontWeight = isUpdateSysTextSetting? FontWeights.UltraBold : FontWeights.Normal;

            bool isUpdateSysTextSettingMOR = SysTextSettingMOR.SettingUpdateCheck();
            HeaderSystemInnerTextSettingMOR.FontWeight = isUpdateSysTextSettingMOR ? FontWeights.UltraBold : FontWeights.Normal;

            // Non-short-circuit ORs over values that are already computed; the result is true if
            // at least one of the nine panels reports a change.
            if (!(isUpdateSysBasic
                | isUpdateSysDrawing
                | isUpdateSysGUI
                | isUpdateSysLayout
                | isUpdateSysPerformance
                | isUpdateSysTimeLine
                | isUpdateSysDirectory
                | isUpdateSysTextSetting
                | isUpdateSysTextSettingMOR))
            {
                isUpdate = false;
            }
            else
            {
                isUpdate = true;
            }

            return isUpdate;
        }

        /// <summary>
        /// 新しく保持している値をクリアします
        /// </summary>
        public void SettingUpdateCheckClear()
        {
            SysBasic.SettingUpdateCheckClear();
            HeaderSystemInnerBasic.FontWeight = FontWeights.Normal;

            SysDrawing.SettingUpdateCheckClear();
            HeaderSystemInnerDrawing.FontWeight = FontWeights.Normal;

            SysGUI.SettingUpdateCheckClear();
            HeaderSystemInnerGUI.FontWeight = FontWeights.Normal;

            SysLayout.SettingUpdateCheckClear();
            HeaderSystemInnerLayout.FontWeight = FontWeights.Normal;

            SysPerformance.SettingUpdateCheckClear();
            HeaderSystemInnerPerformance.FontWeight = FontWeights.Normal;

            SysTimeLine.SettingUpdateCheckClear();
            HeaderSystemInnerTimeLine.FontWeight = FontWeights.Normal;

            SysDirectory.SettingUpdateCheckClear();
            HeaderSystemInnerDirectory.FontWeight = FontWeights.Normal;

            SysTextSetting.SettingUpdateCheckClear();
            HeaderSystemInnerTextSetting.FontWeight = FontWeights.Normal;

            SysTextSettingMOR.SettingUpdateCheckClear();
            HeaderSystemInnerTextSettingMOR.FontWeight = FontWeights.Normal;
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// DB設定選択時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutTabItem_Selected(object sender, RoutedEventArgs e)
        {
            // Requires the selected tab's content to be a Border whose Child is a
            // SystemInnerLayout.
            var tabItem = sender as TabItem;
            var border = tabItem.Content as Border;
            var layoutControl = border.Child as SystemInnerLayout;
            // Runs on every selection, so the layout data is reloaded each time the tab is opened.
            layoutControl.LoadDataBase();
        }

        #endregion
    }
}
