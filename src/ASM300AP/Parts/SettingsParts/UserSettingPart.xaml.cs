/*
 * Holds the user settings tabs and removes three of them on the ASM200 lineup. Selecting the
 * basic-settings tab or the registration tab makes that panel reload its data.
 */
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Common;

#pragma warning disable 1591

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts
{
    /// <summary>
    /// UserSettingPart.xaml の相互作用ロジック
    /// </summary>
    public partial class UserSettingPart : Grid
    {
        #region コンストラクタ

        public UserSettingPart()
        {
            InitializeComponent();

            // Only ASM200 removes these tabs. On every other lineup they stay, and their Selected
            // handlers refresh the basic settings panel and the registration panel, which skips
            // its refresh while it is editing.
            if (ConstantManager.Lineup == ConstantManager.LineupType.ASM200)
            {
                Tab.Items.Remove(BasicUserSettingTabItem);
                Tab.Items.Remove(LevelSettingTabItem);
                Tab.Items.Remove(UserRegistTabItem);
            }
        }

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// ユーザ登録選択時ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserRegistTabItem_Selected(object sender, RoutedEventArgs e)
        {
            // 登録・修正中にユーザ一覧を更新しない
            if (!RegUser.IsEditing)
            {
                // データ更新
                RegUser.InitializeSetting();
            }
        }

        /// <summary>
        /// ユーザ基本設定選択時ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BasicUserSettingTabItem_Selected(object sender, RoutedEventArgs e)
        {
            // データ更新
            BasicSetting.InitializeSetting();
        }
        #endregion
    }
}
