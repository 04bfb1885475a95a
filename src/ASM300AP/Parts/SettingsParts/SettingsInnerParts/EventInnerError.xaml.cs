/*
 * Edits the error-event settings, an error display flag and an audio notification mode, loading
 * them from the database into a radio button and a combo box and saving them back. The combo items
 * come from a local DataTable of text/value rows, and the repeat-audio row is added only for the
 * ASM300 lineup. Saving waits on a shared semaphore, and for a user whose AdminFlag is 0 it only
 * shows a message and stops. Otherwise it writes the model, announces an Event settings change,
 * marks the database as unsynced and shows a saved-and-restart dialog. Dispose releases the
 * DataTable.
 */
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using SettingDataModel = Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// EventInnerError.xaml の相互作用ロジック
    /// </summary>
    public partial class EventInnerError : Grid, IDisposable
    {
        #region 定数
        /// <summary>
        /// These column names are used both to build the table and as
        /// DisplayMemberPath/SelectedValuePath, so the two uses must stay the same.
        /// </summary>
        private const string DISPLAY_NAME = "Text";
        private const string VALUE_NAME = "Value";
        private const string TABLE_NAME_AUDIO_TYPE = "AudioTypeTable";

        /// <summary>
        /// 通知しない
        /// </summary>
        private const int ITEM_AUDIO_TYPE_0 = 0;

        /// <summary>
        /// 一度だけ音声
        /// </summary>
        private const int ITEM_AUDIO_TYPE_1 = 1;

        /// <summary>
        /// 繰り返し音声
        /// </summary>
        private const int ITEM_AUDIO_TYPE_2 = 2;
        #endregion

        #region フィールド
        /// <summary>
        /// Replaced by the database read in InitializeSetting; afterwards it supplies the
        /// ManagementSeq that the save copies.
        /// </summary>
        private SettingDataModel.ErrorSettingModel _errorInfo = new SettingDataModel.ErrorSettingModel();
        private DataTable _audioTimeItems = new DataTable();
        #endregion

        public EventInnerError()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent because it fills cmbAudio and rdoError.
            InitializeSetting();

            //Viewerの場合、GUIを変更する
            UserDataModel user = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out user);
            if (user.AdminFlag == 0)
            {
                // Users with AdminFlag 0 get a disabled Set button; the click handler checks the
                // flag again before saving.
                btnSet.IsEnabled = false;
            }
        }

        private async void btnSet_Click(object sender, RoutedEventArgs e)
        {
            // The semaphore is shared through NotifySettingsAssistant, so this save waits for any
            // other holder before it touches the database.
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            // The try starts only after the wait succeeds, so finally releases only a slot this
            // handler actually holds.
            try
            {
                // ログオン者権限がViewer(Admin=0)の場合に、保存時の単一メッセージをOKを表示しない。
                UserDataModel user = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out user);
                if (user.AdminFlag == 0)
                {
                    MessageBox.Show(Properties.Resources.COMMON_0008,
                        Properties.Resources.COMMON_0006,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None);
                    // Returning inside the try still runs finally, so the semaphore is released on
                    // this path too.
                    return;
                }

                // A fresh model built from the controls is saved rather than _errorInfo, which
                // keeps the loaded values.
                SettingDataModel.ErrorSettingModel errorInfo = SetEventErrorInfo();
                ASDBRemoteObjectManager.Instance.ASDB.UpdateErrorInfo(errorInfo);

                //プロセスを通知   
                NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.Event);

                //ASM_DBのみ更新というフラグを立てる
                MasterWindow._dbUnsyncFlg = true;

                // The hosting window is passed to the dialog as its owner.
                Window window = Window.GetWindow(this);
                ASMMessageBox ctrl = new ASMMessageBox(
                    Properties.SettingMessageResource.COM_MSG_TEXT_SAVED_AND_RESTART,
                    Properties.SettingMessageResource.COM_MSG_TITLE_SAVED_AND_RESTART,
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk,
                    MessageBoxResult.OK,
                    window);
                ctrl.ShowDialog();
            }
            finally
            {
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }

        #region 初期設定処理
        private void InitializeSetting()
        {
            //DBから情報取得
            _audioTimeItems = GetAudioTime();
            // Binds the combo to the table rows: Text is shown and Value is the selected value.
            cmbAudio.ItemsSource = _audioTimeItems.AsDataView();
            cmbAudio.DisplayMemberPath = DISPLAY_NAME;
            cmbAudio.SelectedValuePath = VALUE_NAME;
            // The out parameter replaces the field's initial empty model with the stored settings.
            ASDBRemoteObjectManager.Instance.ASDB.GetErrorInfoSetting(out _errorInfo);
            DispEventErrorInfo();
        }

        /// <summary>
        /// 音声種類の情報をセットします。
        /// </summary>
        /// <returns>音声種別の情報</returns>
        private DataTable GetAudioTime()
        {
            DataTable dataTable = new DataTable(TABLE_NAME_AUDIO_TYPE);

            dataTable.Columns.Add(DISPLAY_NAME);
            // Typed int, so a selected row's Value unboxes correctly in the (int) cast at save
            // time and matches the stored integer status.
            dataTable.Columns.Add(VALUE_NAME, typeof(int));

            dataTable.Rows.Add(
                Properties.SettingMessageResource.EVT_CTL_AUDIO_TYPE_0,
                ITEM_AUDIO_TYPE_0);
            dataTable.Rows.Add(
                Properties.SettingMessageResource.EVT_CTL_AUDIO_TYPE_1,
                ITEM_AUDIO_TYPE_1);
            // On any other lineup the combo holds only the "no notification" and "play once" rows,
            // 0 and 1.
            if (ConstantManager.Lineup == ConstantManager.ProductName.ASM300)
            {
                dataTable.Rows.Add(
                    Properties.SettingMessageResource.EVT_CTL_AUDIO_TYPE_2,
                    ITEM_AUDIO_TYPE_2);
            }
            return dataTable;
        }

        /// <summary>
        /// 画面に各設定情報を表示します。
        /// </summary>
        private void DispEventErrorInfo()
        {
            rdoError.IsChecked = _errorInfo.TroubleDispFlag;
            // Selects the row whose Value equals the stored status, e.g. 1 selects the play-once
            // row.
            cmbAudio.SelectedValue = _errorInfo.TroubleSoundOutStatus;
        }
        #endregion

        /// <summary>
        /// 画面に入力された設定情報の取得を行う
        /// </summary>
        /// <returns>モデル</returns>
        private SettingDataModel.ErrorSettingModel SetEventErrorInfo()
        {
            SettingDataModel.ErrorSettingModel eventErrorInfo = new SettingDataModel.ErrorSettingModel();
            eventErrorInfo.ManagementSeq = _errorInfo.ManagementSeq;
            eventErrorInfo.TroubleDispFlag = rdoError.IsChecked;
            // Unboxes the int Value cell of the selected row, so an item must be selected when
            // saving.
            eventErrorInfo.TroubleSoundOutStatus = (int)cmbAudio.SelectedValue;
            return eventErrorInfo;
        }

        /// <summary>
        /// Only the managed DataTable is released; nothing is done when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_audioTimeItems != null)
                {
                    _audioTimeItems.Dispose();
                    _audioTimeItems = null;
                }
            }
        }
        #region IDisposableメンバ

        public void Dispose()
        {
            Dispose(true);
            // Suppresses finalization, since Dispose(true) has already released the table.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
