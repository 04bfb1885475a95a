/*
 * Handles how the main window reacts to search results, opens the settings tab and the help file,
 * restores saved tab layouts, saves window state on a timer and drives the database sync check.
 * Search events look for the first OperationTabItem in Tab_Dragablez and pass the request to its
 * content controls. A click in the search list builds an ImageInfo for OneStroke play, holding the
 * SearchModeControl exclusion lock while it does so. The settings button either opens the tab
 * directly or, for the CAP30 lineup, goes through a login dialog whose close handler checks the
 * result and authority before SettingTabCreate. A timer reads _check.Result and may offer DBSync,
 * which backs up the working master file to a temp path and runs the copy in a WorkProgressDialog
 * while the database semaphore is held.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Dragablz;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ExclusionControl;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchPanelParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SettingsParts.SettingsInnerParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain;
using Lorvolin.Bus.Asx.Logic;
using Lorvolin.Bus.Asx.Logic.ASMServicesManagerService;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using ImageInfo = Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC.ImageInfo;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
  /// <summary>
  /// MasterWindow.xaml の相互作用ロジック
  /// </summary>
  public partial class MasterWindow : MetroWindow
  {
    #region 検索関連

    /// <summary>
    /// Acts only on the first OperationTabItem among the window's tabs; if there is none, nothing
    /// plays and no exclusion is ended here. The play call runs synchronously and
    /// EndExclusionCtlNty, given the caller's control id, then closes the exclusion the caller
    /// took, as SearchListView_ItemMouseDown does.
    /// </summary>
    public void Search_OneStrokePlayForSearchEvent(ImageInfo imageinfo, AsDateTime playTime, SdSearchStatus sdSearchStatus, bool writeLog, ConstantManager.CallControls callControl)
    {
      foreach (var tabitem in this.Tab_Dragablez.Items)
      {
        if (tabitem is OperationTabItem tab)
        {
          //検索結果のOneStroke再生
          tab.OperationTabItemContent.commonControl.OneStrokePlayForSearch(imageinfo, playTime, sdSearchStatus, writeLog);
          //UIスレッドで
          Dispatcher.BeginInvoke(new Action(() =>
          {
            //解除を発火させるならプロパティを直接叩かないと、スタティック対象から外れるのでNG：tab.IsSelected = true;タブを解除では発火しない
            tab.IsSelected = true;
          }));
          //プロセス再生終了
          tab.OperationTabItemContent.LiveIPAssist.WcfCtl.EndExclusionCtlNty(callControl);
          break;
        }
      }
    }
    /// <summary>
    /// Uses the same first-OperationTabItem lookup as the play event and stops the image area
    /// report entry on that tab only.
    /// </summary>
    private void Search_StopElseImageAreaEvent()
    {
      foreach (var tabitem in this.Tab_Dragablez.Items)
      {
        if (tabitem is OperationTabItem tab)
        {
          tab.OperationTabItemContent.displayControl.StopImageAreaReportEntry();
          break;
        }
      }
    }
    /// <summary>
    /// Stops playback on the first OperationTabItem only; other operation tabs are left running.
    /// </summary>
    private void Search_StopPlayEvent()
    {
      foreach (var tabitem in this.Tab_Dragablez.Items)
      {
        if (tabitem is OperationTabItem tab)
        {
          tab.OperationTabItemContent.displayControl.StopPlay();
          break;
        }
      }
    }
    /// <summary>
    /// Clears the image area of the first OperationTabItem only; nothing happens when no such tab
    /// exists.
    /// </summary>
    private void Search_ClearImageAreaEvent()
    {
      foreach (var tabitem in this.Tab_Dragablez.Items)
      {
        if (tabitem is OperationTabItem tab)
        {
          tab.OperationTabItemContent.displayControl.ClearImageArea();
          break;
        }
      }
    }
    private void RECEventSearch_TabView(bool run)
    {
    }
    private void VMDSearch_TabView(bool run)
    {
      // The search TabControl is addressed by position: index 1 is read as the VMD tab and index 0
      // as the REC event tab, so reordering its items changes which tab these casts hit.
      TabItem tabVMD = (TabItem)_searchTabItem.SearchContent.SearchTabControl.Items.GetItemAt(1);

      if (run)
      {
        tabVMD.Visibility = Visibility.Visible;
      }
      else
      {
        // When the VMD tab is hidden, selection moves to index 0 so that a collapsed tab is not
        // left selected.
        tabVMD.Visibility = Visibility.Collapsed;
        // 一覧上の制御
        TabItem tabRECEvent = (TabItem)_searchTabItem.SearchContent.SearchTabControl.Items.GetItemAt(0);
        if (!tabRECEvent.IsSelected)
        {
          tabRECEvent.IsSelected = true;
        }
      }
    }
    private void ThumbnailSearch_TabView(bool run)
    {
      // Same pattern as VMDSearch_TabView, with index 2 read as the thumbnail tab and index 0 as
      // the fallback selection when it is hidden.
      TabItem tabThumbnail = (TabItem)_searchTabItem.SearchContent.SearchTabControl.Items.GetItemAt(2);

      if (run)
      {
        tabThumbnail.Visibility = Visibility.Visible;
      }
      else
      {
        tabThumbnail.Visibility = Visibility.Collapsed;
        // 一覧上の制御
        TabItem tabRECEvent = (TabItem)_searchTabItem.SearchContent.SearchTabControl.Items.GetItemAt(0);
        if (!tabRECEvent.IsSelected)
        {
          tabRECEvent.IsSelected = true;
        }
      }
    }

    #endregion


    /// <summary>
    /// 設定画面を表示
    /// </summary>
    /// <param name="sender"></param>
    private void SettingTabButton_Click(object sender, RoutedEventArgs e)
    {
      // The open branch runs only when settings are not shown yet and the user holds the
      // setting-reference permission. In every other case the first existing SettingTabItem is
      // selected, and if there is none, nothing opens.
      if (SettingContent.IsSettingShown == false && FW.Account.PermissionController.Instance.QueryCommandCategory(UserLevelControl.CATEGORY_TYPE_SETTING_REF))
      {
        // 設定画面移動の追加
        if (ConstantManager.Lineup == ConstantManager.LineupID.CAP30)
        {
          // Hides the main window of each LiveIP child process of opeItem before the login dialog;
          // this method does not show them again.
          foreach (var process in opeItem.OperationTabItemContent.LiveIPAssist.LiveIP)
          {
            opeItem.OperationTabItemContent.LiveIPAssist.HideChildProcess(process.MainWindowHandle);
          }

          MoveTabSettingLogin();
        }
        else
        {
          SettingTabCreate();
        }
      }
      else
      {
        foreach (var tabitem in this.Tab_Dragablez.Items)
        {
          if (tabitem is SettingTabItem tab)
          {
            tab.IsSelected = true;
            break;
          }
        }
      }
      // The flyout closes only when the click came from its setup button, matched by Name. sender
      // must be a Button, because the as-cast gives null otherwise. Loaded priority lets the close
      // run after the pending layout work.
      if ((sender as Button).Name == this._menuFlyout.SetupButton.Name)
      {
        //Flyoutとグループタブの重なり優先順位を調整するためFlyout閉じる
        this.Dispatcher.BeginInvoke(new Action(() =>
        {
          this._menuFlyout.Close();
        }), DispatcherPriority.Loaded);
      }
    }

    /// <summary>
    /// 設定タブ移動
    /// </summary>
    private async void MoveTabSettingLogin()
    {
      // Only shows the login dialog and subscribes to its DialogClosed; the settings tab is
      // created later in SettingLoginDialog_DialogClosed, depending on the result.
      var dg = await this.ShowLoginDialogAsync(this.Language.Get(MainAPResource.M_DIALOG_LOGIN), this.Language.Get(MainAPResource.M_DIALOG_PASSWORD), MainAPResource.MahAppsMetroLoginDialogSetting);
      dg.DialogClosed += new DialogStateChangedEventHandler(this.SettingLoginDialog_DialogClosed);
    }
    /// <summary>
    /// ダイアログ最小化時処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void SettingLoginDialog_DialogClosed(object sender, DialogStateChangedEventArgs e)
    {
      try
      {
        // The checks run in order, so an OK login below ADMIN level is refused here with a
        // no-authority message. The OK branch further down is therefore reached only at ADMIN or
        // higher.
        if ((((LoginDialogResultState)e.Data).Result == LoginResult.OK) && (Password.UserPassed < ConstantManager.AuthorityLevel.ADMIN))
        {
          await this.ShowMessageAsync("", this.Language.Get(MainAPResource.M_DIALOG_NOAUTHORITY));
          if (MainWindow.CheckAndRecoveryApLogStatus())
          {
            APLog.RnoteOverLorvolinAPP("警告：認証取得できない");
          }
          return;
        }
        else if (((LoginDialogResultState)e.Data).Result == LoginResult.Cancel)
        {
          return;
        }
        else if (((LoginDialogResultState)e.Data).Result == LoginResult.Error)
        {
          await this.ShowMessageAsync("", this.Language.Get(MainAPResource.M_DBACCESS_ERROR));
          return;
        }
        else if (((LoginDialogResultState)e.Data).Result == LoginResult.Fail)
        {
          return;
        }
        else if (((LoginDialogResultState)e.Data).Result == LoginResult.OK) 
        {
          // A NotAvailableUntil later than now means the account is still locked. The %1%
          // placeholder in the message is replaced by that time, and the tab does not open.
          if(DateTime.Compare(DateTime.Now, Password.NotAvailableUntil) < 0)
          {
            var message = this.Language.Get(MainAPResource.G_INVALID_PASSWORD_7029);
            message = message.Replace("%1%", Password.NotAvailableUntil.ToString());
            await this.ShowMessageAsync("", message);
            return;
          }
          if (MainWindow.CheckAndRecoveryApLogStatus())
          {
            APLog.RnoteOverUSER("設定画面表示ボタン押下。認証成功");
          }
        }
        // Reached only from the OK branch, since every listed non-OK result returns above; a
        // result value not covered by these branches would also fall through to here.
        if (MainWindow.CheckAndRecoveryApLogStatus())
        {
          APLog.RnoteOverUSER("設定画面表示成功");
        }
        SettingTabCreate();
      }
      catch(Exception ex)
      {
        // Any exception, including a failed cast of e.Data, is logged and not rethrown, so no
        // settings tab opens.
        APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "Error : " + ex);
      }
    }

    /// <summary>
    /// 設定変更パスワードダイアログ最小化時処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void SettingChangePasswordDialog_DialogClosed(object sender, DialogStateChangedEventArgs e)
    {
      // After OK, the tab opens only if there is no UserEditing.tmp marker in the settings INI
      // folder and the account is not flagged as unsupported.
      if (((ChangePasswordDialogResultState)e.Data).Result == ChangePasswordResult.OK)
      {
        if (MainWindow.CheckAndRecoveryApLogStatus())
        {
          APLog.RnoteOverUSER("設定変更ユーザ パスワード確認OK。");
        }

        // The marker path is plain concatenation, so SettingsINIFilePath must already end with a
        // directory separator.
        if (File.Exists(ConstantManager.Instance.GetAsString("SettingsINIFilePath") + "UserEditing.tmp"))
        {
          var message = this.Language.Get(MainAPResource.MNT_LOGIN_BUSY);
          var dialog = await this.ShowMessageAsync("", message);
          return;
        }

        // A NotAvailableUntil on or after this fixed far-future moment marks an unsupported user.
        // Such a user gets SalvoHelper on the application's main window, message 7028 and a
        // warning log instead of the tab.
        DateTime NotAvailableUntilNow = new DateTime(9998, 12, 25, 0, 0, 0);
        //非対応ユーザの場合
        if (DateTime.Compare(Password.NotAvailableUntil, NotAvailableUntilNow) >= 0)
        {
          MasterWindow parent = (MasterWindow)System.Windows.Application.Current.MainWindow;
          SalvoHelperLogic.SalvoHelper( parent, SalvoHelperLogic.SalvoASMType.ASM300AP);
          await this.ShowMessageAsync("", this.Language.Get(MainAPResource.G_INVALID_PASSWORD_7028));
          APLog.PrintEx("ASM300", APLog.LogLevel.WARNING, "ASM300 警告：認証失敗",false);
        }
        else
        {
          // 設定変更タブ作成
          SettingTabCreate();
        }
        return;
      }
      else if (((ChangePasswordDialogResultState)e.Data).Result == ChangePasswordResult.Cancel)
      {
        if (MainWindow.CheckAndRecoveryApLogStatus())
        {
          APLog.RnoteOverUSER("設定変更ユーザ パスワード確認 キャンセル。");
        }
        return;
      }
      else if (((ChangePasswordDialogResultState)e.Data).Result == ChangePasswordResult.Fail)
      {
        // The warning is always logged, while the user note is written only when
        // CheckAndRecoveryApLogStatus succeeds.
        APLog.PrintEx("ASM300", APLog.LogLevel.WARNING, "ASM300 警告：認証失敗",false);
        if (MainWindow.CheckAndRecoveryApLogStatus())
        {
          APLog.RnoteOverUSER("設定変更ユーザ パスワード確認 認証失敗。" + "Wrong semi-null w");
        }
        return;
      }
      else if (((ChangePasswordDialogResultState)e.Data).Result == ChangePasswordResult.Error)
      {
        await this.ShowMessageAsync("", this.Language.Get(MainAPResource.M_DBACCESS_ERROR));
        return;
      }
    }

    /// <summary>
    /// 設定変更ユーザ用設定画面のオープン
    /// </summary>
    private void SettingTabCreate()
    {
      // Each call adds a new SettingTabItem without looking for an existing one, and selects only
      // that tab.
      SettingTabItem setting = new SettingTabItem();
      this.Tab_Dragablez.Items.Add(setting);

      // 設定タブ表示時に当該タブのみ選択状態にする。
      setting.IsSelected = true;
    }

    private void TabRegenerate(BackupTabType tabtype, WindowStateBackupInfo state)
    {
      // Restores the saved tabs of one backup type into the window whose Tag equals state.Tag, or
      // into a new ChildWindow when none matches. LiveMonitor1 to 4 all map to the full type name
      // of LiveTabItem. That name is compared with each saved entry's Tab string, and unmapped
      // types leave tabName empty, so nothing is done.
      string tabName;
      switch (tabtype)
      {
        case BackupTabType.LiveMonitor1:
        case BackupTabType.LiveMonitor2:
        case BackupTabType.LiveMonitor3:
        case BackupTabType.LiveMonitor4:
          tabName = typeof(LiveTabItem).ToString();
          break;
        case BackupTabType.MapMonitor:
          tabName = typeof(MapTabItem).ToString();
          break;
        case BackupTabType.SearchScreen:
          tabName = typeof(SearchTabItem).ToString();
          break;
        default:
          tabName = string.Empty;
          break;
      }
      if (tabName.Length != 0)
      {
        bool isAssign = false;
        foreach (Window w in System.Windows.Application.Current.Windows)
        {
          if (w.Tag != null)
          {
            // The unbox cast requires every window Tag that is not null to hold a uint; a Tag of
            // any other type throws InvalidCastException.
            uint? uiTag = (uint?)w.Tag;
            if (uiTag != null)
            {
              if (uiTag == state.Tag)
              {
                if (w is MasterWindow mw)
                {
                  foreach (var ts in state.Tabs)
                  {
                    if (ts.Tab == tabName)
                    {
                      // All matching entries go into this window, and the scan carries on over
                      // every window, so each window with the same tag receives them.
                      this.SetTabItems(mw.Tab_Dragablez.Items, ts, mw.IsFullscreenMode, true);
                      isAssign = true;
                    }
                  }
                }
                if (w is ChildWindow cw)
                {
                  foreach (var ts in state.Tabs)
                  {
                    if (ts.Tab == tabName)
                    {
                      this.SetTabItems(cw.Tab_Dragablez.Items, ts, cw.IsFullscreenMode, true);
                      isAssign = true;
                    }
                  }
                }
              }
            }
          }
        }
        if (isAssign == false)
        {
          // The new window is placed manually with the saved scale, position and size and takes
          // the next _tagCount as its Tag. Unlike the matched case, every entry in state.Tabs is
          // added, not only those of tabName, and the WindowState is applied after Show.
          var ch = new ChildWindow(state.Scale, state.Scale);
          ch.WindowStartupLocation = WindowStartupLocation.Manual;
          ch.ChangeScale(state.Scale);
          ch.Top = state.Top;
          ch.Left = state.Left;
          ch.Width = state.Width;
          ch.Height = state.Height;
          ch.Tag = _tagCount++;
          ch.TempFullscreenMode = state.FullscreenMode;
          foreach (var ts in state.Tabs)
          {
            this.SetTabItems(ch.Tab_Dragablez.Items, ts, ch.IsFullscreenMode, true);
          }
          ch.Show();
          ch.WindowState = (WindowState)state.WindowStatus;
        }
      }
    }

    /// <summary>
    /// ヘルプボタン押下
    /// </summary>
    /// <param name="sender"></param>
    private void HelpButton_Click(object sender, RoutedEventArgs e)
    {
      //ヘルプ起動中でなければ
      if (this._helpProcess == null)
      {
        //カルチャ情報のChmを読む
        var cultureInfoString = RegistryAssistant.Instance.Culture;
        // A culture of "ja" selects the jp help file and any other culture falls back to en; for
        // example "fr" opens VideoSurveillanceSoftware_en.chm under .\help.
        if (cultureInfoString == "ja")
        {
          cultureInfoString = "jp";
        }
        else
        {
          cultureInfoString = "en";
        }
        string helpFile = @".\help\" + "VideoSurveillanceSoftware_" + cultureInfoString + ".chm";
        //Chm存在すれば
        if (File.Exists(helpFile))
        {
          ProcessStartInfo psInfo = new ProcessStartInfo();
          psInfo.FileName = Path.GetFullPath(helpFile);
          psInfo.WorkingDirectory = Path.GetDirectoryName(psInfo.FileName);
          // _helpProcess stays set until helpProcess_Exited clears it, so further clicks do
          // nothing while help is open. A missing file starts nothing and leaves it null.
          this._helpProcess = Process.Start(psInfo);
          _helpProcess.Exited += new EventHandler(helpProcess_Exited);
          // Exited fires only once EnableRaisingEvents is true; without a SynchronizingObject it
          // is raised on a thread-pool thread, not the UI thread.
          _helpProcess.EnableRaisingEvents = true;
        }
      }
    }

    private void helpProcess_Exited(object sender, EventArgs e)
    {
      this._helpProcess = null;
    }

    /// <summary>
    /// 検索一覧マウスダウン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SearchListView_ItemMouseDown(object sender, RoutedEventArgs e)
    {
      // IsEnableAppear tells finally whether to keep the exclusion. It becomes true when the lock
      // could not be taken, or after the play call, which ends the lock itself through
      // EndExclusionCtlNty. If any step in between throws, it stays false and finally releases the
      // lock.
      bool IsEnableAppear = false;
      try
      {
        //操作排他中なら処理しない
        if (ExclusionControlManage.Instance.GetExclusionControl(ConstantManager.CallControls.SearchModeControl, opeItem.OperationTabItemContent) == false)
        {
          IsEnableAppear = true;
          return;
        }

        APLog.RnoteOverUSER("検索パネルの検索一覧クリック");

        // With no selected item the cast gives null and the next line throws; the empty catch
        // swallows that, and the lock is released in finally.
        SearchListViewItemViewModel searchListVM = (SearchListViewItemViewModel)((SearchListView)sender).SelectedItem;
        ImageInfo imageInfoo = new ImageInfo();
        imageInfoo.equipmentID = searchListVM.EquipmentID;
        imageInfoo.equipmentName = DisplayControl.GetEquipmentName(searchListVM.EquipmentID);
        imageInfoo.equipmentType = DisplayControl.GetEquipmentType(searchListVM.EquipmentID);
        imageInfoo.cameraCH = searchListVM.ChannelId;
        imageInfoo.cameraID = searchListVM.CameraID;
        imageInfoo.cameraName = DisplayControl.GetCameraName(searchListVM.CameraID);
        imageInfoo.type = COMMAND_TYPE_LIVE;
        imageInfoo.iconType = Lorvolin.Bus.Asx.FW.Equipments.EquipmentManager.Instance.GetInfo(searchListVM.EquipmentID, ICON_TYPE, default);

        // OneStroke再生用に画像情報を作る
        imageInfoo.additionImageInfo.alarmMessage = "";
        imageInfoo.getTarget = (int)StreamType.MULTI;
        // Stream
        int streamType = (int)StreamType.SINGLE;    // ClientConfigIPのenum StreamTypeに合わせて

        // 画像連番（カメラ側で同時録画をしている場合表示ストリームを特定する用）
        if (searchListVM.Stream.Equals(MainAPResource.REC_SEARCH_STREAM2))
        {
          streamType = (int)StreamType.DOUBLE;
        }
        imageInfoo.streamType = streamType;

        // 再生モード
        imageInfoo.isLive = false;

        // 実時刻逆転再生時のSD判定
        SdSearchStatus sdSearchStatus = SdSearchStatus.NONE;
        // Only an EventName of exactly "SD" sets SdSearchStatus.SD; every other event plays with
        // NONE.
        if (searchListVM.EventName.Equals("SD"))
        {
          sdSearchStatus = SdSearchStatus.SD;
        }
        // The list's DateTime is converted per equipment into an AsDateTime, which is the play
        // start time passed to the OneStroke event.
        var timedate = EquipmentManager.ToAsDateTime(searchListVM.EquipmentID, searchListVM.DateTime);

        Search_OneStrokePlayForSearchEvent(imageInfoo, timedate, sdSearchStatus, true, ConstantManager.CallControls.SearchModeControl);
        IsEnableAppear = true;
      }
      catch (Exception)
      {
      }
      finally
      {
        if (IsEnableAppear == false)
        {
          ExclusionControlManage.Instance.ReleaseExclusionControl(ConstantManager.CallControls.SearchModeControl, this.OpeItem.OperationTabItemContent);
        }
      }
    }
    /// <summary>
    /// メインウィンドウステートファイル保存タイマー設定
    /// </summary>
    private void WindowStateWriteTimer_Tick(object sender, EventArgs e)
    {
      APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "Start");
      Console.WriteLine("WindowStateWriteTimer_Tick");
      // The timer stops itself before writing, so each Start gives at most one write, even when
      // the write throws.
      this._windowStateWriteTimer.Stop();
      try
      {
        WindowStateAssistant.WriteWindowStateInfo();
      }
      catch (Exception ex)
      {
        APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "Error : " + ex);
        Console.WriteLine("WindowStateWriteTimer_Tick" + ex);
      }
    }
    //タイマー処理
    private async void DBSyncCheckTimer_Tick(object sender, EventArgs e)
    {
      DBSyncCheck();
    }
    private async Task DBSyncCheck()
    {
      //  初回実行時にコントロールタスク実行
      if (_check.Result == -1)
      {
        // A Result of -1 means no check has run yet, so ControlTask is started only then. This
        // call is outside the try, and the switch below reads whatever Result holds afterwards.
        _check.ControlTask();
      }

      try
      {
        switch (_check.Result)
        {
          //バックアップサーバのデータベースの更新なし
          case 0:
          // Code 0 and any code not listed offer the sync only while SyncTimeStatus is set. DBSync
          // runs synchronously up to its first await, so the flag is cleared after its
          // confirmation dialog closes, and later ticks skip the offer.
          default:
            //  初回実行時に同期処理を実行
            if (_check.SyncTimeStatus)
            {
              _check.SyncFinish = true;

              DBSync(_check.ActiveServerTime);
              _check.SyncTimeStatus = false;
            }

            break;

          //データベースの更新あり
          case 1:

            //・ダイアログ停止
            //・制御サーバへ切り替えのお知らせ
            this.IsHitTestVisible = false;
            // The window ignores mouse input until the user acknowledges the switch notice, then
            // SyncFinish is cleared.
            await this.ShowMessageAsync("", this.Language.Get(MainAPResource.MNT_CTL_MNG_CTL_OVER_INFORMATION), MessageDialogStyle.Affirmative);
            this.IsHitTestVisible = true;

            _check.SyncFinish = false;
            break;

          //制御サーバ同期確認異常（ターミナル側で実行し続けると起こる可能性あり）
          case 2:
            // FinishProcess(2) runs only while SyncFinish is true and the flag is cleared first,
            // so repeated code-2 ticks finish once.
            if (_check.SyncFinish)
            {
              _check.SyncFinish = false;
              _check.FinishProcess(2);
            }
            break;
        }
      }
      catch (Exception ex)
      {
        APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "DBSyncCheck() Error : " + ex);
        dbSyncCheckTimerStartStop();
      }
    }

    /// <summary>
    /// 再起動
    /// </summary>
    private async void DBSync(DateTime dtTmp)
    {
      string msatertmpbak = string.Empty;

      APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "DBSyncCheckStart(DBSync)");
      try
      {
        var parent = this; ;
        // Asks with a modal ASMMessageBox whose default is Cancel. When the DataContext is an
        // AsmWindowViewModel its size is scaled, for example a width of 400 with ScaleX 1.5
        // becomes 600.
        var dialog = new ASMMessageBox(MainAPResource.MF_MSG_DBSYNC, "", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.Cancel);
        dialog.Loaded += Window_Loaded;
        dialog.Owner = (Window)parent;
        dialog.DataContext = parent.DataContext;
        if (parent.DataContext is AsmWindowViewModel windowViewModel)
        {
          dialog.Width = dialog.Width * windowViewModel.ScaleX;
          dialog.Height = dialog.Height * windowViewModel.ScaleY;
        }

        dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        dialog.ShowActivated = true;
        dialog.ShowDialog();

        uint result = 1;
        // OK maps to result 0, which runs the sync; any other answer maps to 2 and returns without
        // changes.
        if (dialog.Result == MessageBoxResult.OK)
        {
          result = 0;
        }
        else
        {
          result = 2;
        }
        dialog.Loaded -= Window_Loaded;
        dialog = null;
        switch (result)
        {
          //同期する
          case 0:

            _progress = new ProgressSetting();
            _progress.ShowProgressBar(parent, SettingMessageResource.MNT_CTL_MNG_PROG_LOAD, ProgressCanceled);

            // 一時ファイル:旧マスタデータベースバックアップの格納先（AP固有データ）
            msatertmpbak = Path.GetTempPath() + "masterloadDBTmp.bak";

            // ﾏｽﾀﾊﾞｯｸｱｯﾌﾟﾌｧｲﾙパス(Workingﾌｫﾙﾀﾚｺｰﾀﾞｰ)
            var pathwork = ConstantManager.Instance.GetAsString("CSVFilePath") + "masterDB.bak";

            // 一時ファイルに現在のマスタデータベース情報を格納
            try
            {
              // 一時ファイル既存確認時、削除する
              if (File.Exists(msatertmpbak))
              {
                // Any old temp copy is deleted first, because File.Copy without the overwrite flag
                // throws when the target already exists.
                File.Delete(msatertmpbak);
              }

              // 現在のマスタバックアップデータベース情報を格納する。
              if (File.Exists(pathwork))
              {
                // If masterDB.bak is absent no temp copy is made, yet SyncDBData still receives
                // the temp path.
                File.Copy(pathwork, msatertmpbak);
              }
            }
            catch (Exception eas)
            {
              // A failed delete or copy closes the progress bar, shows error 2 and stops before
              // any connection is dropped.
              _progress.CloseProgressBar();

              dispProcErrorMessage(2);
              return;
            }

            // _wpd keeps the same dialog for ProgressCanceled and the handlers, while wpd disposes
            // it when the using block ends after RunWork returns.
            using (var wpd = _wpd = new WorkProgressDialog())
            {
              this.Cursor = Cursors.Wait;
              _wpd.ProgressChanged += new ProgressChangedEventHandler(_wpd_ProgressChanged);
              _wpd.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_wpd_RunWorkerCompleted);
              //呼び出し元がどのメソッドでも良いように、共通メソッドも呼んでおく
              NotifySettingsAssistant.OnNotifySettingsChanged(SettingsType.TerminateChild);

              var masterWindow = Application.Current.MainWindow as MasterWindow;

              // Remote objects and events are disconnected and alarm dialogs disabled before
              // SyncDBData starts working on the database.
              masterWindow.RemoteObjectDisconnect();
              masterWindow.EventDisconnect();
              masterWindow.AlarmEventControl?.SetAllAlarmDialogIsEnabled(false);

              // task_mode 2 is set, then the await frees the UI thread until
              // SemaphoreDataBaseAccess can be taken. No code in this method releases the
              // semaphore afterwards.
              _check.SyncDBData(msatertmpbak, _wpd);
              task_mode = 2;
              //処理中に操作を受け付けないようにする。
              await NotifySettingsAssistant.SemaphoreDataBaseAccess.WaitAsync();

              // Input is blocked on the window that contains this control for the whole time the
              // worker runs.
              Window.GetWindow( this ).IsHitTestVisible = false;
              wpd.RunWork(); 
            }

            break;

          //同期しない
          case 1:
            break;
          //エラーキャンセル
          case 2:
            break;

        }
        return;
      }
      catch (Exception ex)
      {
        APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "Error : " + ex);
        Console.WriteLine("DBSyncCheckTimer_Tick(DBSync)" + ex);
        dbSyncCheckTimerStartStop();
      }
    }

    //プログレスバーキャンセルボタン押下時
    private void ProgressCanceled()
    {
      // Works only while _wpd holds the sync dialog, which is the case once DBSync has assigned
      // it.
      _wpd.cancel();
    }

    private String getMasterDBUpdateDT(String path)
    {
      // Only checks File.Exists and logs any exception; it returns an empty string in every case,
      // which its own comment treats as no update.
      String updateDT = "";

      // アクセス判定のためファイルの存在確認のみ
      try
      {
        bool isExists = File.Exists(path);
      }
      catch (Exception ex)
      {
        APLog.PrintEx("ASM300", APLog.LogLevel.ALL, "Error : " + ex);
      }
      //アクセスエラー時、更新なしで返す。

      return updateDT;
    }

    // ワーキングフォルダ更新
    private void _wpd_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      if (this._progress != null)
      {
        // Passes the worker's percent straight to the progress bar, and is skipped while no
        // progress bar exists.
        this._progress.ProgressChange(e.ProgressPercentage);
      }
    }

    // ワーキングフォルダ更新
    private void _wpd_ProgressChangedSave(object sender, ProgressChangedEventArgs e)
    {
      if (this._progress != null)
      {
        int percent = e.ProgressPercentage;
        // 50 percent is a hand-off point. When Result is 0, SaveDBDataLocal runs and this handler
        // polls _maintenance.Progress every 100 ms to fill the 50 to 100 range, leaving only when
        // it equals exactly 100. FinishProcess(Result) then runs at 50 for any Result, and every
        // other percent is forwarded as is.
        if (percent == 50)
        {
          if (_check.Result == 0)
          {
            _maintenance.SaveDBDataLocal();
            //(50 ～ 100％）
            while (true)
            {
              _progress.ProgressChange(_maintenance.Progress);
              if (_maintenance.Progress == 100)
              {
                break;
              }
              Thread.Sleep(100);
            }
          }
          _check.FinishProcess(_check.Result);
        }
        else
        {
          _progress.ProgressChange(percent);
        }
      }
    }
  }
}
