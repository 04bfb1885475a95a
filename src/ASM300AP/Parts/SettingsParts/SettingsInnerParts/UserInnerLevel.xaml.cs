using System;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// The level page of the user settings: one row of functions for each operation level. The
    /// administrators' level (LV0) has every function and is shown for reference; levels LV1 to LV10 are
    /// read from and saved to the database.
    /// A heading row above the rows names the function of each column.
    /// </summary>
    public partial class UserInnerLevel : Grid
    {
        /// <summary>Width of the column that names the level of a row.</summary>
        private static readonly GridLength LEVEL_COLUMN_WIDTH = new GridLength(60);

        /// <summary>Creates the page and reads the levels.</summary>
        public UserInnerLevel()
        {
            InitializeComponent();
            InitializeSetting();
        }

        /// <summary>Reads every level again; only an administrator can save.</summary>
        public void InitializeSetting()
        {
            LevelList.Children.Clear();

            UserLevelControl administrators = new UserLevelControl { Level = Level.LV0, TextColumnWidth = LEVEL_COLUMN_WIDTH, IsEnabled = false };
            administrators.SetUserLevelZero();
            LevelList.Children.Add(administrators);
            LineUp(administrators);
            // a heading over each function column the rows show (the rows' cells are in column order)
            foreach (UIElement heading in LevelHeading.Children)
            {
                heading.Visibility = administrators.Children[Grid.GetColumn(heading)].Visibility;
            }

            foreach (Level level in Enum.GetValues(typeof(Level)))
            {
                if (level == Level.LV0)
                {
                    continue;
                }
                LevelSettingModel levelSetting = new LevelSettingModel();
                ASDBRemoteObjectManager.Instance.ASDB.GetLevelSetting((int)level, ref levelSetting);
                UserLevelControl control = new UserLevelControl { Level = level, TextColumnWidth = LEVEL_COLUMN_WIDTH };
                control.SetUserLevel(levelSetting);
                LevelList.Children.Add(control);
                LineUp(control);
            }

            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
            SaveBtn.IsEnabled = user.AdminFlag != 0;
        }

        /// <summary>Gives the row's columns the widths of the heading's columns they stand under.</summary>
        private void LineUp(UserLevelControl row)
        {
            for (int i = 0; i < row.ColumnDefinitions.Count; i++)
            {
                row.ColumnDefinitions[i].SharedSizeGroup = LevelHeading.ColumnDefinitions[i].SharedSizeGroup;
            }
        }

        private async void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();
            try
            {
                UserDataModel user = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref user);
                if (user.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008, Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
                    return;
                }

                bool saved = true;
                foreach (UserLevelControl control in LevelList.Children)
                {
                    if (control.Level != Level.LV0)
                    {
                        saved &= ASDBRemoteObjectManager.Instance.ASDB.UpdateLevelSetting((int)control.Level, control.GetUserLevel()) == 0;
                    }
                }
                if (!saved)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0013, Properties.Resources.COMMON_0014,
                        MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
                    return;
                }

                ASMMessageBox dialog = new ASMMessageBox(SettingResource.USER_SETTING_PART_0006, SettingResource.USER_SETTING_PART_0005,
                    MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, Window.GetWindow(this));
                dialog.ShowDialog();

                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.User);
                MasterWindow._dbUnsyncFlg = true;
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
    }
}
