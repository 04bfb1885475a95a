/*
 * Shows the mail recipients from the remote database in a DataTable bound to lvwMailingList, with
 * a check box per row, a header check box, and Add/Edit/Delete buttons. DispMailSettings reloads
 * every row from GetMailSetting and restores check marks from _mailIDList by MailID, so checks
 * survive a reload. The row handler and chkMailingList_CheckedChanged each rebuild _mailIDList
 * from the table's check column. They use _listCheckingFlag and _headerCheckingFlag so that a
 * header change made by one is not processed again by the other. Button states are recomputed
 * after each selection change, dialog and delete.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ModelSeriesParts.UsersSetParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts
{
    /// <summary>
    /// MailPart.xaml の相互作用ロジック
    /// </summary>
    public partial class MailPart : Grid, IDisposable
    {
        /// <summary>
        /// Checked recipients, matched to rows by MailID rather than by reference; DispMailSettings
        /// reads it to restore checks, and both check handlers clear and refill it.
        /// </summary>
        private Collection<MailSettingData> _mailIDList = new Collection<MailSettingData>();

        /// <summary>
        /// The MailSettingData column keeps each row's source object so handlers can recover its
        /// MailID without another database read.
        /// </summary>
        private DataTable _mailListDataTalbe;
        /// <summary>
        /// True while chkMailingList_CheckedChanged rewrites every row, so
        /// MailList_CheckBox_Checked skips its own processing.
        /// </summary>
        private bool _headerCheckingFlag;
        /// <summary>
        /// True while MailList_CheckBox_Checked sets the header check box, so
        /// chkMailingList_CheckedChanged ignores that change.
        /// </summary>
        private bool _listCheckingFlag;

        // メール送信先の上限数
        private const int MAX_REGIST_COUNT = 100;

        // DataTableのカラム名
        private const string DT_COL_CHECK_STATUS = "IsChecked";
        private const string DT_COL_NAME = "Name";
        private const string DT_COL_MAIL_ADDRES = "MailAddress";
        private const string DT_COL_MAIL_SETTING_DATA = "MailSettingData";



        /// <summary>
        /// メール送信先
        /// </summary>
        public Collection<MailSettingData> MailIDList
        {
            get { return this._mailIDList; }
            // Replacing the collection changes which rows DispMailSettings marks as checked on its
            // next run; DispMailSettings itself tolerates null.
            set { this._mailIDList = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MailPart()
        {
            // InitializeComponent
            this.InitializeComponent();

            // DataTableを作成し、必要なカラムを追加する
            this._mailListDataTalbe = new DataTable("MailAddresDataList");
            // Columns are addressed only through the DT_COL_ constants, so a renamed column must
            // be changed there.
            this._mailListDataTalbe.Columns.Add(new DataColumn(DT_COL_CHECK_STATUS, typeof(bool)));
            this._mailListDataTalbe.Columns.Add(new DataColumn(DT_COL_NAME, typeof(string)));
            this._mailListDataTalbe.Columns.Add(new DataColumn(DT_COL_MAIL_ADDRES, typeof(string)));
            this._mailListDataTalbe.Columns.Add(new DataColumn(DT_COL_MAIL_SETTING_DATA, typeof(object)));

            // DataGridにDataTableを関連づける
            this.lvwMailingList.DataContext = this._mailListDataTalbe;

            // 初期化時のボタンの活性状態を設定する
            this.InitializeButtonEnabled();
        }


        /// <summary>
        /// lvwMailingListの選択変更イベント処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvwMailingList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection count decides whether Edit and Delete are usable, so it is re-evaluated on
            // every change.
            this.InitializeButtonEnabled();
        }

        #region ボタンクリックイベント
        /// <summary>
        /// AddClickイベント
        /// メール送信先の新規登録ダイアログを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // 新規登録ダイアログを表示する
            SenderSettingWindow diaolog = new SenderSettingWindow();
            // The dialog's result is ignored; the list is reloaded whether or not anything was
            // saved.
            diaolog.ShowDialog();

            // メール送信先リスト再表示
            this.DispMailSettings();

            // 初期化時のボタンの活性状態を設定する
            this.InitializeButtonEnabled();
        }

        /// <summary>
        /// EditClickイベント
        /// 選択されたメール送信先の修正ダイアログを表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModBtn_Click(object sender, RoutedEventArgs e)
        {
            // Index 0 relies on InitializeButtonEnabled enabling ModBtn only when exactly one row
            // is selected; an empty selection would throw here.
            MailSettingData data = this.GetSelectedSettings()[0];

            // 修正ダイアログを表示する
            SenderSettingWindow diaolog = new SenderSettingWindow(data.MailID, data.Name, data.MailAddr);
            diaolog.ShowDialog();

            // メール送信先リスト再表示
            this.DispMailSettings();

            // 初期化時のボタンの活性状態を設定する
            this.InitializeButtonEnabled();
        }

        /// <summary>
        /// Delete ClickEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void DelBtn_Click(object sender, RoutedEventArgs e)
        {
            // 通知先の変更を行うので、一旦、DB読み込みを待機する
            await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

            // The finally block releases the semaphore on every exit, including the non-admin and
            // cancel returns.
            try
            {
                // 削除するユーザーが管理者かどうか判定
                UserDataModel logOnUserModel = null;
                // Fetches the model of the logged-on user by UserSeq, so the permission check is
                // made on the operator.
                ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref logOnUserModel);
                // AdminFlag 0 stops the delete after a message; any other value continues.
                if (logOnUserModel.AdminFlag == 0)
                {
                    MessageBox.Show(Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0008,
                                       Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0006,
                                       MessageBoxButton.OK,
                                       MessageBoxImage.Asterisk,
                                       MessageBoxResult.OK,
                                       MessageBoxOptions.None);
                    return;
                }

                // 削除対象取得
                Collection<MailSettingData> mailTargetCourseList = this.GetSelectedSettings();
                // With nothing selected the method returns before the confirmation prompt.
                if (mailTargetCourseList.Count < 1)
                {
                    return;
                }

                // 削除対象IDリスト取得
                Collection<int> mailTargetIdList = new Collection<int>();
                // Only the MailIDs are passed to DeleteMailSetting.
                foreach (MailSettingData mailTargetCourse in mailTargetCourseList)
                {
                    mailTargetIdList.Add(mailTargetCourse.MailID);
                }

                // 「削除してもよろしいですか？」
                if (MessageBox.Show(SettingMessageResource.COM_MSG_TEXT_DELETE,
                        Lorvolin.Bus.Asx.Gui.ASM300AP.Properties.Resources.COMMON_0005,
                        MessageBoxButton.OKCancel,
                        MessageBoxImage.Question,
                        MessageBoxResult.OK,
                        MessageBoxOptions.None) == MessageBoxResult.Cancel)
                {
                    return;
                }

                // 指定したメール送信先を削除する
                ASDBRemoteObjectManager.Instance.ASDB.DeleteMailSetting(mailTargetIdList);

                // メール送信先リスト再表示
                this.DispMailSettings();

                // 初期化時のボタンの活性状態を設定する
                this.InitializeButtonEnabled();
            }
            finally
            {
                // 触れたリソースを解放する
                NotifySettingsAssistant.SemaphoreDataBaseAccess.Release();
            }
        }
        #endregion

        #region メール送信先用のチェックボックスチェックイベント処理
        /// <summary>
        /// メール送信先用のCheckBoxに対するチェックイベント処理。
        /// 編集内容を退避する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailList_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // 全量フラグがFALSEの場合、退避処理を行う
            if (!this._headerCheckingFlag)
            {
                this._listCheckingFlag = true;
                // CurrentItem identifies the row whose box was clicked; its MailID is then used to
                // find the matching DataRow.
                DataRowView dataRowView = (DataRowView)this.lvwMailingList.CurrentItem;
                if (dataRowView != null)
                {
                    bool check = false;

                    // 編集行のチェック情報を退避
                    MailSettingData setMailSettingData = (MailSettingData)dataRowView.Row.Field<object>(DT_COL_MAIL_SETTING_DATA);
                    // The list is rebuilt from the whole table in row order rather than adjusted
                    // by one entry.
                    this._mailIDList.Clear();
                    foreach (DataRow rowData in this._mailListDataTalbe.Rows)
                    {
                        MailSettingData viewMailSettingData = (MailSettingData)rowData[DT_COL_MAIL_SETTING_DATA];
                        if (viewMailSettingData.MailID == setMailSettingData.MailID)
                        {
                            // A null IsChecked converts to false.
                            rowData[DT_COL_CHECK_STATUS] = Convert.ToBoolean(((CheckBox)sender).IsChecked);
                            // Commits the edit so the new value is read back on the next line.
                            rowData.EndEdit();
                        }
                        // Example: rows A, B, C with A already checked and B just checked give
                        // _mailIDList = [A, B] and check = true.
                        if (Convert.ToBoolean(rowData[DT_COL_CHECK_STATUS]))
                        {
                            this._mailIDList.Add(viewMailSettingData);
                            check = true;
                        }
                    }

                    // The header shows checked when at least one row is checked, not only when all
                    // rows are; unchecking the last row clears it.
                    this.MailListHeaderChkBox.IsChecked = check;
                }
            }
            // Reset unconditionally, so a stale value cannot block later header changes.
            this._listCheckingFlag = false;
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 画面に表示するためのメール送信先情報を設定する
        /// </summary>
        public void DispMailSettings()
        {
            // メール送信先設定情報を取得
            Collection<MailSettingData> mailSettingDatas = new Collection<MailSettingData>();
            // The collection is filled through the ref parameter.
            ASDBRemoteObjectManager.Instance.ASDB.GetMailSetting(ref mailSettingDatas);

            // メール送信先情報をを設定
            this._mailListDataTalbe.Clear();
            bool check = false;
            foreach (MailSettingData mailSettingData in mailSettingDatas)
            {
                DataRow dataRow = this._mailListDataTalbe.NewRow();
                dataRow[DT_COL_NAME] = mailSettingData.Name;
                dataRow[DT_COL_MAIL_ADDRES] = mailSettingData.MailAddr;
                dataRow[DT_COL_MAIL_SETTING_DATA] = mailSettingData;
                // Each row starts unchecked and is set to true only if its MailID appears in
                // _mailIDList.
                dataRow[DT_COL_CHECK_STATUS] = false;

                // A null list simply leaves every row unchecked.
                if (this._mailIDList != null)
                {
                    // チェックフラグの表現判定
                    foreach (MailSettingData DispMailSettingData in this._mailIDList)
                    {
                        // Example: _mailIDList holds IDs 3 and 7 and the database returns 1, 3, 5;
                        // only the row for 3 is checked, and ID 7 is ignored.
                        if (mailSettingData.MailID == DispMailSettingData.MailID)
                        {
                            dataRow[DT_COL_CHECK_STATUS] = true;
                            check = true;
                            break;
                        }
                    }

                }
                this._mailListDataTalbe.Rows.Add(dataRow);
            }

            Action cmd = () =>
            {
                this._mailListDataTalbe.AcceptChanges();
            };
            // Dispatcher.Invoke runs AcceptChanges synchronously on the grid's thread, marking all
            // added rows unchanged.
            this.lvwMailingList.Dispatcher.Invoke(cmd);

            // 現在のメール送信先件数を表示する
            this.lblCount.Text = this.lvwMailingList.Items.Count.ToString() + "/" + MAX_REGIST_COUNT;
            // Checked if any restored row was checked, matching the rule used by the row handler.
            this.MailListHeaderChkBox.IsChecked = check;

        }

        /// <summary>
        /// メール送信先のチェックボックスのチェック変更イベント
        /// </summary>
        /// <param name="checkState">チェック状態</param>
        public void chkMailingList_CheckedChanged(bool checkState)
        {
            // リスト明細のチェックボックスのチェックチェン時は処理を行わない
            if (!this._listCheckingFlag)
            {
                // Makes MailList_CheckBox_Checked skip the per-row check events raised while rows
                // are rewritten.
                this._headerCheckingFlag = true;
                this._mailIDList.Clear();
                foreach (DataRow rowData in this._mailListDataTalbe.Rows)
                {
                    // Every row takes the header state; _mailIDList is refilled only for true, so
                    // false leaves it empty.
                    rowData[DT_COL_CHECK_STATUS] = checkState;
                    if (checkState)
                    {
                        MailSettingData DispMailSettingData = (MailSettingData)rowData[DT_COL_MAIL_SETTING_DATA];

                        this._mailIDList.Add(DispMailSettingData);
                    }
                }
                Action cmd = () =>
                {
                    this._mailListDataTalbe.AcceptChanges();
                };
                this.lvwMailingList.Dispatcher.Invoke(cmd);
            }
            // Cleared even when the call was ignored, so the flag never stays set.
            this._headerCheckingFlag = false;
        }
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// メール送信先のチェックボックスのすべてのチェック済み情報を取得する
        /// </summary>
        /// <returns>チェックされたメール送信先設定情報</returns>
        public Collection<MailSettingData> GetCheckedSettings()
        {
            // Reads the table's check column rather than _mailIDList, returning checked recipients
            // in table order.
            Collection<MailSettingData> returndata = new Collection<MailSettingData>();


            foreach (DataRow rowdata in this._mailListDataTalbe.Rows)
            {

                //メール送信先設定情報を取得
                MailSettingData DispMailSettingData;
                DispMailSettingData = (MailSettingData)rowdata[DT_COL_MAIL_SETTING_DATA];

                //チェックの入っている対象を返す
                if (Convert.ToBoolean(rowdata[DT_COL_CHECK_STATUS]))
                {
                    returndata.Add(DispMailSettingData);

                }

            }

            return returndata;
        }

        /// <summary>
        /// 選択されているセルの行を取得
        /// </summary>
        /// <returns>選択されている行のコレクション</returns>
        private Collection<MailSettingData> GetSelectedSettings()
        {

            Collection<MailSettingData> selectedSettings = new Collection<MailSettingData>();

            // Selection is separate from the check boxes: Edit and Delete act on selected rows,
            // not checked ones.
            foreach (object item in this.lvwMailingList.SelectedItems)
            {
                // 行情報を取得
                DataRowView dataRow = (DataRowView)item;


                MailSettingData data = (MailSettingData)dataRow[DT_COL_MAIL_SETTING_DATA];
                selectedSettings.Add(data);
            }


            return selectedSettings;
        }


        /// <summary>
        /// 初期化時のボタンの活性状態を設定する
        /// </summary>
        private void InitializeButtonEnabled()
        {
            // 新規登録できない場合は[新規登録]ボタン非活性
            if (this.lvwMailingList.Items.Count >= MAX_REGIST_COUNT)
            {
                this.AddBtn.IsEnabled = false;
            }
            else
            {
                this.AddBtn.IsEnabled = true;
            }

            // 選択項目が無い場合は[修正]及び[削除]ボタンを非活性
            if (this.lvwMailingList.SelectedItems.Count < 1)
            {
                this.ModBtn.IsEnabled = false;
                this.DelBtn.IsEnabled = false;
                // 複数選択されている場合は[修正]ボタンを非活性、[削除]ボタンを活性
            }
            else if (this.lvwMailingList.SelectedItems.Count > 1)
            {
                this.ModBtn.IsEnabled = false;
                this.DelBtn.IsEnabled = true;
                // 一つだけ選択されている場合は[修正]及び[削除]ボタンを活性
            }
            else
            {
                this.ModBtn.IsEnabled = true;
                this.DelBtn.IsEnabled = true;
            }
        }
        #endregion

        #region デストラクタ
        protected virtual void Dispose(bool disposing)
        {
            // Only managed cleanup happens; with disposing false nothing is released.
            if (disposing)
            {
                // マネージド状態を破棄します (マネージド オブジェクト)。
                if (this._mailListDataTalbe != null)
                {
                    // The table is disposed and the field set to null, so methods that use it must
                    // not run after Dispose.
                    this._mailListDataTalbe.Dispose();
                    this._mailListDataTalbe = null;
                }
            }
        }
        #endregion

        #region IDisposable メンバ

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            this.Dispose(true);
            // Disposal is already complete, so the object is removed from finalization.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
