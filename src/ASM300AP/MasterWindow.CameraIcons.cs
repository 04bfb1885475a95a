/*
 * Builds the main window's tabs from saved tab-state records and keeps the window's logo, scale
 * and camera error icons in step with settings and device state. SetTabItems turns one record into
 * a live, map, search or settings tab. Lineup, licence options, monitor limits and user
 * permissions decide whether it is built, and the new tab's events are wired to handlers on this
 * window. SetLogo picks a title logo resource by edition and a logo switch, and ChangeScale pushes
 * one scale factor to every tab, the view model, the title bar height and the minimum window size.
 * The SetCameraIcon family walks tree view models recursively and sets IsError either on leaves
 * matching a camera ID, or on a matching equipment node and the leaves under it; the equipment
 * variants keep a boolean field set during their own recursion, so each must start with that field
 * false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Dragablz;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Flyouts;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts.SearchCommonControl;
using System.Security.Principal;
using Lorvolin.Bus.Asx.Logic.Setting;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.FW.Common;
using OperationDataModel = Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
    /// <summary>
    /// メインウィンドウ
    /// </summary>
    public partial class MasterWindow : MetroWindow
    {
        /// <summary>
        /// Creates at most one tab for the record tab and appends it to items. When isFull is false
        /// the new tab copies tab.IsSelected. search decides how the live slot is chosen: true
        /// scans the four monitor slots for the first usable one, false treats tab.TabId as a
        /// one-based slot number.
        /// </summary>
        private void SetTabItems(ItemCollection items, Assistants.TabStateInfo tab, bool isFull, bool search = true)
        {
            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "Start Tab=" + tab.Tab);
            // Live, map and search tabs are built only on the ASM300 lineup; on other lineups only
            // the settings check further down runs.
            if (ConstantManager.Lineup == ConstantManager.LineupType.ASM300)
            {
                // Tab kinds are matched by string, so tab.Tab must hold the namespace-qualified
                // name that typeof(...).ToString() yields for LiveTabItem, MapTabItem,
                // SearchTabItem or SettingTabItem.
                if (typeof(LiveTabItem).ToString() == tab.Tab)
                {
                    // check becomes true only when a usable live slot is found, and
                    // liveTabItemCounter ends as that slot's one-based number, which picks the
                    // live field filled below. If the condition below fails, both keep their
                    // initial values and no live tab is added.
                    bool check = false;//ライブアイテムかチェックする
                    int liveTabItemCounter = 0;
                    
                    
                    // A live tab needs both a positive system-wide LiveMonitorMax and the
                    // multi-viewer licence option; otherwise the counter stays 0 and nothing is
                    // built.
                    if (RegistryAssistant.Instance.SystemSettingData.LiveMonitorMax > 0 && 
                        ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASM300WithMultiViewerOption))
                    {//オプション有
                        MaxMonitorSettingModel data = new MaxMonitorSettingModel();
                        OperationDataModel.UserDataModel userData = null;
                        // The next line reads userData.AdminFlag, so this call has to fill
                        // userData for the logged-on user's sequence number.
                        ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, ref userData);
                        // AdminFlag 1 takes the shared setting from GetMaxMonitorSetting. A
                        // non-admin gets its own MaxMonitorInfo only with the per-user viewer
                        // option, and otherwise gets the same shared setting.
                        if (userData.AdminFlag == 1)
                        {//ユーザ毎の設定ではなく、管理者用の設定
                            ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref data);
                        }
                        else if (ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASM300UserViewerSettingOption))
                        {//一般ユーザでユーザ毎のオプション有り
                            data = userData.MaxMonitorInfo;
                        }
                        else
                        {//一般ユーザでユーザ毎のオプション無し
                            ASDBRemoteObjectManager.Instance.ASDB.GetMaxMonitorSetting(ref data);
                        }

                        // Search mode takes the first slot, in order 0 to 3, whose monitor maximum
                        // is positive and whose LiveIpIndex bit reads false.
                        if (search)
                        {
                            // The counter is raised before the test, so at the break it equals
                            // index + 1. Example: LiveMonitorMax 0, Live1MonitorMax 4 and
                            // LiveIpIndex.Get(1) false. Index 0 raises the counter to 1 and is
                            // skipped; index 1 raises it to 2, sets check and breaks, so
                            // _live2TabItem is built. If no slot qualifies, the loop ends with
                            // counter 4 and check false.
                            for (int index = 0; index < 4; index++)
                            {
                                liveTabItemCounter++;
                                int viewMax = 0;
                                // Slot indexes 0 to 3 map to LiveMonitorMax, Live1MonitorMax,
                                // Live2MonitorMax and Live3MonitorMax; the restore path below
                                // repeats this mapping and both must change together.
                                switch (index)
                                {
                                    case 0:
                                        viewMax = data.LiveMonitorMax;
                                        break;
                                    case 1:
                                        viewMax = data.Live1MonitorMax;
                                        break;
                                    case 2:
                                        viewMax = data.Live2MonitorMax;
                                        break;
                                    case 3:
                                        viewMax = data.Live3MonitorMax;
                                        break;
                                }
                                if (0 < viewMax && false == OperationContent.LiveIpIndex.Get(index))
                                {//起動時に有効なライブ
                                    check = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Restore mode uses tab.TabId as the one-based slot: TabId 3 reads
                            // Live2MonitorMax and LiveIpIndex bit 2. A TabId outside 1 to 4
                            // matches no case, so viewMax stays 0 and the method returns.
                            liveTabItemCounter = tab.TabId;
                            int viewMax = 0;
                            switch (tab.TabId - 1)
                            {
                                case 0:
                                    viewMax = data.LiveMonitorMax;
                                    break;
                                case 1:
                                    viewMax = data.Live1MonitorMax;
                                    break;
                                case 2:
                                    viewMax = data.Live2MonitorMax;
                                    break;
                                case 3:
                                    viewMax = data.Live3MonitorMax;
                                    break;
                            }
                            // Returning here also skips the settings-tab step and
                            // dbSyncCheckTimerStartStop at the end of the method.
                            if (viewMax <= 0)
                            {
                                return;
                            }
                            // A set LiveIpIndex bit only leaves check false. The method then adds
                            // no live tab but still goes on to the settings step and the timer
                            // call.
                            if (false == OperationContent.LiveIpIndex.Get(tab.TabId - 1))
                            {
                                check = true;
                            }                            
                        }
                    }

                    // Without the multi-live option only slot 1 may open. A counter above 1
                    // returns here and skips everything after it. In search mode this includes the
                    // case where no slot qualified and the counter reached 4.
                    if (false == ConstantManager.OptionList.Contains(LicenceKeyManage.OptionFunction.ASM300WithMultiLiveOption) &&
                        1 < liveTabItemCounter)
                    {
                        return;
                    }   

                    if (check)
                    {
                        // Each slot fills its own field, _live1TabItem to _live4TabItem, so up to
                        // four live tabs can be kept at once; a counter outside 1 to 4 adds
                        // nothing.
                        switch (liveTabItemCounter)
                        {
                            case 1:
                                if (search)
                                {
                                    // Search mode passes -1 as LiveTabItem's second argument,
                                    // restore mode passes the zero-based slot TabId - 1; the same
                                    // choice is repeated in each case.
                                    this._live1TabItem = new LiveTabItem(this._isTabWindowable, -1);
                                }
                                else
                                {
                                    this._live1TabItem = new LiveTabItem(this._isTabWindowable, tab.TabId - 1);
                                }
                                
                                // The slot number is appended to the header after a space, so slot
                                // 2 ends in " 2".
                                this._live1TabItem.TabHeaderText.Text += $" {liveTabItemCounter}";
                                items.Add(this._live1TabItem);
                                // When isFull is true IsSelected is not touched here; otherwise
                                // the saved selection is restored.
                                if (false == isFull)
                                {
                                    this._live1TabItem.IsSelected = tab.IsSelected;
                                }
                                break;
                            case 2:
                                if (search)
                                {
                                    this._live2TabItem = new LiveTabItem(this._isTabWindowable, -1);
                                }
                                else
                                {
                                    this._live2TabItem = new LiveTabItem(this._isTabWindowable, tab.TabId - 1);
                                }
                                
                                this._live2TabItem.TabHeaderText.Text += $" {liveTabItemCounter}";
                                items.Add(this._live2TabItem);
                                if (false == isFull)
                                {
                                    this._live2TabItem.IsSelected = tab.IsSelected;
                                }
                                break;
                            case 3:
                                if (search)
                                {
                                    this._live3TabItem = new LiveTabItem(this._isTabWindowable, -1);
                                }
                                else
                                {
                                    this._live3TabItem = new LiveTabItem(this._isTabWindowable,  tab.TabId - 1);
                                }
                                
                                this._live3TabItem.TabHeaderText.Text += $" {liveTabItemCounter}";
                                items.Add(this._live3TabItem);
                                if (false == isFull)
                                {
                                    this._live3TabItem.IsSelected = tab.IsSelected;
                                }
                                break;
                            case 4:
                                if (search)
                                {
                                    this._live4TabItem = new LiveTabItem(this._isTabWindowable, -1);
                                }
                                else
                                {
                                    this._live4TabItem = new LiveTabItem(this._isTabWindowable, tab.TabId - 1);
                                }
                                
                                this._live4TabItem.TabHeaderText.Text += $" {liveTabItemCounter}";
                                items.Add(this._live4TabItem);
                                if (false == isFull)
                                {
                                    this._live4TabItem.IsSelected = tab.IsSelected;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (typeof(MapTabItem).ToString() == tab.Tab)
                {
                    // The map tab is skipped while MapContent.IsMapShown is true.
                    if (false == MapContent.IsMapShown)
                    {
                        var mapTab = new MapTabItem(this._isTabWindowable);
                        // The map content gets this window as Master, and camera mouse-down on the
                        // map goes to MapCamera_MouseDownEvent.
                        mapTab.MapTabItemContent.Master = this;
                        mapTab.MapTabItemContent.MapCameraMouseDown += new TabItems.ItemContents.MapContent.MapCameraMouseUpEvent(MapCamera_MouseDownEvent);
                        // Error state is merged from the operation tab's device tree into the new
                        // map tree. opeItem and its DeviceTreeView must therefore be set up before
                        // a map tab is built.
                        MergeTreeDeviceError(mapTab.MapTabItemContent, mapTab.MapTabItemContent.MapTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, opeItem.OperationTabItemContent.DeviceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>);
                        items.Add(mapTab);
                        if (false == isFull)
                        {
                            mapTab.IsSelected = tab.IsSelected;
                        }
                        // _mapTabItem is assigned before SetCameraIconDelegate and the two casts
                        // below, which all read this field rather than the local mapTab.
                        this._mapTabItem = mapTab;
                        //マップタブのカメラアイコンのコントローラーセット
                        this._alarmEventControl.SetCameraIconDelegate(this._mapTabItem);
                        //マップのカメラアイコンのコントローラーセット
                        ((MapTabItem)this._mapTabItem).MapTabItemContent.CameraIconOperateAux += new MainApEquipmentAuxEventHandler(CameraIconOperateAuxEvent);
                        ((MapTabItem)this._mapTabItem).MapTabItemContent.CameraIconReset += new MainApEquipmentIconResetEventHandler(CameraIconResetEvent);
                    }
                }
                else if (typeof(SearchTabItem).ToString() == tab.Tab)
                {
                    // The search tab is built only when no search content is shown and the
                    // logged-on user has the "play" command category; otherwise nothing is added
                    // for this record.
                    if (false == TabItems.ItemContents.SearchContent.IsSearchShown)
                    {
                        if(PermissionController.Instance.QueryCommandCategory("play") )
                        {
                            var searchTab = new SearchTabItem(this._isTabWindowable);
                            //解像度変更後も更新後の状態を維持するために、再生停止ボタンの状態を復元する
                            searchTab.SearchContent.RECEventSearch.recEventSearchControl.SearchInfo = this._researchInfo;
                            // All three search views receive _researchInfo, so the Event, VMD and
                            // thumbnail views start from one saved search state.
                            searchTab.SearchContent.VMDSearch.vmdSearchControl.SearchInfo = this._researchInfo;
                            searchTab.SearchContent.ThumbnailSearch.thumbnailSearchControl.SearchInfo = this._researchInfo;
                            //検索タブを復元する
                            if (this._researchInfo.searchType == KindOfSearch.Event)
                            {
                                // The sub-tab index follows searchType: Event 0, Vmd 1, Thum 2.
                                // Any other searchType leaves SearchTabControl at its default
                                // index.
                                searchTab.SearchContent.SearchTabControl.SelectedIndex = 0;   
                            }
                            else if (this._researchInfo.searchType == KindOfSearch.Vmd)
                            {
                                searchTab.SearchContent.SearchTabControl.SelectedIndex = 1;
                            }
                            else if (this._researchInfo.searchType == KindOfSearch.Thum)
                            {
                                searchTab.SearchContent.SearchTabControl.SelectedIndex = 2;
                            }
                            
                            // After the tab is in items, each view's StartPlay, StopPlay and
                            // StopElseImageArea are routed to the same window handlers, so
                            // playback started from any search view goes through one path.
                            items.Add(searchTab);

                            //検索画面のコントロールのイベントの追加
                            //Eventタブ
                           
                            searchTab.SearchContent.RECEventSearch.StartPlay += Search_OneStrokePlayForSearchEvent;
                            searchTab.SearchContent.RECEventSearch.StopElseImageArea += Search_StopElseImageAreaEvent;
                            searchTab.SearchContent.RECEventSearch.StopPlay += Search_StopPlayEvent;
                            // List clicks in the Event and VMD views are both handled by
                            // SearchList_MouseLeftButtonDown on mouse button up.
                            searchTab.SearchContent.RECEventSearch.SearchListDataGrid.MouseLeftButtonUp += SearchList_MouseLeftButtonDown;

                            // Each view's TabView goes to its own window handler:
                            // RECEventSearch_TabView, VMDSearch_TabView or
                            // ThumbnailSearch_TabView.
                            searchTab.SearchContent.RECEventSearch.TabView += RECEventSearch_TabView;
                            //VMDタブ
                            searchTab.SearchContent.VMDSearch.SearchListDataGrid.MouseLeftButtonUp += SearchList_MouseLeftButtonDown;
                            searchTab.SearchContent.VMDSearch.ClearOperationMonitorImageArea += Search_ClearImageAreaEvent;
                            searchTab.SearchContent.VMDSearch.StopElseImageArea += Search_StopElseImageAreaEvent;
                            searchTab.SearchContent.VMDSearch.StartPlay += Search_OneStrokePlayForSearchEvent;
                            searchTab.SearchContent.VMDSearch.StopPlay += Search_StopPlayEvent;
                            searchTab.SearchContent.VMDSearch.TabView += VMDSearch_TabView;
                            
                            //Thumbnailタブ
                            searchTab.SearchContent.ThumbnailSearch.ClearOperationMonitorImageArea += Search_ClearImageAreaEvent;
                            searchTab.SearchContent.ThumbnailSearch.StopElseImageArea += Search_StopElseImageAreaEvent;
                            searchTab.SearchContent.ThumbnailSearch.StartPlay += Search_OneStrokePlayForSearchEvent;
                            searchTab.SearchContent.ThumbnailSearch.StopPlay += Search_StopPlayEvent;
                            searchTab.SearchContent.ThumbnailSearch.TabView += ThumbnailSearch_TabView;
                            // Double-clicking a thumbnail calls SaveResearchInfoForThumbnail; the
                            // lambda ignores sender and event args.
                            searchTab.SearchContent.ThumbnailSearch.ThumbnailListBox.MouseDoubleClick += (s, a) => SaveResearchInfoForThumbnail();
                            if (false == isFull)
                            {
                                searchTab.IsSelected = tab.IsSelected;
                            }

                            // _searchTabItem is set only after every handler is attached and
                            // selection is restored.
                            this._searchTabItem = searchTab;
                        }                        
                    }
                }
            }

            // The settings tab is considered on every lineup except ASM290. It needs operate level
            // 1 and is skipped while SettingContent.IsSettingShown is true.
            if (typeof(SettingTabItem).ToString() == tab.Tab && PermissionController.Instance.LogOnUserInfo.OperateLevelInfo.OperateLevel == 1
                &&  ConstantManager.Lineup != ConstantManager.LineupType.ASM290  && false == TabItems.ItemContents.SettingContent.IsSettingShown)
            {
                //タブアイテム設定画面
                var settingTab = new SettingTabItem();
                items.Add(settingTab);
                // Unlike the other tabs, selection is copied from tab.IsSelected even when isFull
                // is true.
                settingTab.IsSelected = tab.IsSelected;
            }
            // Reached by every path that did not return early, including records whose tab.Tab
            // matched no tab type.
            dbSyncCheckTimerStartStop();

            APLog.PrintEx("ASM300", APLog.LogLevel.Info, "End");
        }

        /// <summary>
        /// The logo
        /// </summary>
        public void SetLogo(int sw = -1)
        {
            // sw picks the variant. -1 follows RegistryAssistant.Instance.Logo: 0 gives the _NONE
            // resources, any other value the full ones. 0 forces the _NONE set and 1 the full set.
            // Any other sw, or an edition outside the listed cases, leaves logo null, and that
            // null is then assigned to LogoArea.Child.
            FrameworkElement logo = null;
            switch (sw)
            {
                case -1:
                    // Editions share resources in pairs: the plain and THAI editions, DEMO_Y and
                    // DEMO_Y_THAI, and LITE and LITE_SHOPPING; DEMO_R stands alone.
                    if (RegistryAssistant.Instance.Logo == 0)
                    {
                        switch (ConstantManager.Edition)
                        {
                            case ConstantManager.EditionType.ASM300AP:
                            case ConstantManager.EditionType.ASM300AP_THAI:
                                // If the resource is not a FrameworkElement the as cast gives
                                // null, which also empties the logo area.
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_NONE") as FrameworkElement;
                                break;
                            case ConstantManager.EditionType.ASM300AP_DEMO_R:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_R_NONE") as FrameworkElement;
                                break;
                            case ConstantManager.EditionType.ASM300AP_DEMO_Y:
                            case ConstantManager.EditionType.ASM300AP_DEMO_Y_THAI:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_Y_NONE") as FrameworkElement;
                                break;
                            case ConstantManager.EditionType.ASM300AP_LITE:
                            case ConstantManager.EditionType.ASM300AP_LITE_SHOPPING:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_LITE_NONE") as FrameworkElement;
                                break;
                        }
                    }
                    else
                    {
                        switch (ConstantManager.Edition)
                        {
                            case ConstantManager.EditionType.ASM300AP:
                            case ConstantManager.EditionType.ASM300AP_THAI:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO") as FrameworkElement;
                                break;
                            case ConstantManager.EditionType.ASM300AP_DEMO_R:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_R") as FrameworkElement;
                                break;
                            case ConstantManager.EditionType.ASM300AP_DEMO_Y:
                            case ConstantManager.EditionType.ASM300AP_DEMO_Y_THAI:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_Y") as FrameworkElement;
                                break;
                            case ConstantManager.EditionType.ASM300AP_LITE:
                            case ConstantManager.EditionType.ASM300AP_LITE_SHOPPING:
                                logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_LITE") as FrameworkElement;
                                break;
                        }
                    }
                    break;
                // Case 0 repeats the -1 branch for a registry value of 0, and case 1 the branch
                // for any other value, so a renamed resource must be changed in both places.
                case 0:
                    switch (ConstantManager.Edition)
                    {
                        case ConstantManager.EditionType.ASM300AP:
                        case ConstantManager.EditionType.ASM300AP_THAI:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_NONE") as FrameworkElement;
                            break;
                        case ConstantManager.EditionType.ASM300AP_DEMO_R:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_R_NONE") as FrameworkElement;
                            break;
                        case ConstantManager.EditionType.ASM300AP_DEMO_Y:
                        case ConstantManager.EditionType.ASM300AP_DEMO_Y_THAI:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_Y_NONE") as FrameworkElement;
                            break;
                        case ConstantManager.EditionType.ASM300AP_LITE:
                        case ConstantManager.EditionType.ASM300AP_LITE_SHOPPING:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_LITE_NONE") as FrameworkElement;
                            break;
                    }
                    break;
                case 1:
                    switch (ConstantManager.Edition)
                    {
                        case ConstantManager.EditionType.ASM300AP:
                        case ConstantManager.EditionType.ASM300AP_THAI:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO") as FrameworkElement;
                            break;
                        case ConstantManager.EditionType.ASM300AP_DEMO_R:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_R") as FrameworkElement;
                            break;
                        case ConstantManager.EditionType.ASM300AP_DEMO_Y:
                        case ConstantManager.EditionType.ASM300AP_DEMO_Y_THAI:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_DEMO_Y") as FrameworkElement;
                            break;
                        case ConstantManager.EditionType.ASM300AP_LITE:
                        case ConstantManager.EditionType.ASM300AP_LITE_SHOPPING:
                            logo = ResourceAssistant.GetResources("TITLE_ASM300_LOGO_LITE") as FrameworkElement;
                            break;
                    }
                    break;
            }
            // Assigning the child replaces whatever logo was shown before.
            this.LogoArea.Child = logo;
        }

        /// <summary>
        /// スケール値を変更する処理を呼び出す
        /// </summary>
        private void ChangeScale(double scale)
        {
            // Every AsmTabItem in the dragablz tab control is rescaled first; items of other types
            // are skipped by the as cast.
            foreach (var item in Tab_Dragablez.Items)
            {
                AsmTabItem asmTabItem = item as AsmTabItem;
                if (asmTabItem != null)
                {
                    asmTabItem.ExecParentScaling(scale);
                }
            }

            // Without an AsmWindowViewModel data context only the tab items are rescaled; the
            // title bar, minimum size, flyout and alarm control stay as they were.
            AsmWindowViewModel asmWindowViewModel = this.DataContext as AsmWindowViewModel;

            if (asmWindowViewModel != null)
            {
#region 灰色文字の表示用にスケール倍率を保持
                asmWindowViewModel.ScaleX = scale;
#endregion

                // Both axes get the same factor here, so the scaling is uniform.
                asmWindowViewModel.ScaleY = scale;

                // Example: a caption height of 30 at scale 1.25 gives 37.5, which Math.Round's
                // default to-even rounding turns into 38.
                this.TitlebarHeight = (int)Math.Round(this.CAPTION_HEIGHT * scale);

                // Minimum size is updated only when both resources exist. Each is cast directly to
                // double, so both must be stored as doubles.
                if (Application.Current.Resources.Contains("WindowMinWidth") && Application.Current.Resources.Contains("WindowMinHeight"))
                {
                    double ResourceMinWidth = (double)Application.Current.Resources["WindowMinWidth"];
                    double ResourceMinHeight = (double)Application.Current.Resources["WindowMinHeight"];
                    // The scaled minimum is capped at the virtual screen size. With WindowMinWidth
                    // 1024 and a virtual width of 1920, scale 1.5 gives 1536, but scale 2 gives
                    // 2048, which is capped to 1920. Height is handled the same way.
                    if (ResourceMinWidth * asmWindowViewModel.ScaleX > SystemParameters.VirtualScreenWidth)
                    {
                        this.MinWidth = SystemParameters.VirtualScreenWidth;
                    }
                    else
                    {
                        this.MinWidth = ResourceMinWidth * asmWindowViewModel.ScaleX;
                    }

                    if (ResourceMinHeight * asmWindowViewModel.ScaleY > SystemParameters.VirtualScreenHeight)
                    {
                        this.MinHeight = SystemParameters.VirtualScreenHeight;
                    }
                    else
                    {
                        this.MinHeight = ResourceMinHeight * asmWindowViewModel.ScaleY;
                    }
                }

                //メニューフライアウトを開いている場合は、リサイズを行う
                if (_menuFlyout != null && _menuFlyout.IsVisible)
                {
                    // The open flyout gets the window's current actual size and the new scale; a
                    // null or hidden flyout is skipped.
                    _menuFlyout.AdjustSize(this.ActualWidth, this.ActualHeight, scale);
                }
                //カメラアイコン自動送り機能サイズ調整
                if (this.AlarmEventControl != null)
                {
                    // The alarm event control is repositioned last, after scale, title bar and
                    // minimum size are applied.
                    this.AlarmEventControl.SetLocation();
                }
            }
        }
        
        /// <summary>
        /// データモデルを使ってカメラアイコンを修正する
        /// </summary>
        /// <param name="items">アイコンの対象</param>
        /// <param name="cameraId">カメラID数</param>
        /// <param name="error">エラー情報</param>
        private void SetCameraIcon(IEnumerable<AsmTreeViewModel> items, int cameraId, bool error)
        {
            // A null collection ends this branch of the recursion. Only nodes without children are
            // compared with cameraId, so a parent whose own CameraID matches is not updated. Every
            // matching leaf in the whole tree gets IsError = error, not just the first.
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {
                // Nodes with children are walked into, so cameras at any depth are reached.
                if (item.Items.Count > 0)
                {
                    SetCameraIcon(item.Items, cameraId, error);
                }
                else
                {
                    if (item.CameraID == cameraId)
                    {
                        item.IsError = error;
                    }
                }
            }
        }

        /// <summary>
        /// データモデルを使ってマップのカメラアイコンを修正する
        /// </summary>
        /// <param name="items">アイコンの対象</param>
        /// <param name="cameraId">カメラID数</param>
        /// <param name="error">エラー情報</param>
        private void SetMapCameraIcon(IEnumerable<AsmTreeViewModel> items, int cameraId, bool error)
        {
            // Same leaf-only walk as SetCameraIcon, applied to the map tree.
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {
                if (item.Items.Count > 0)
                {
                    SetMapCameraIcon(item.Items, cameraId, error);
                }
                else
                {
                    if (item.CameraID == cameraId)
                    {
                        item.IsError = error;
                    }
                }
            }
        }

        /// <summary>
        /// データモデルを使って録画検索画面のカメラアイコンを修正する
        /// </summary>
        /// <param name="items">アイコンの対象</param>
        /// <param name="cameraId">カメラID数</param>
        /// <param name="error">エラー情報</param>
        private void SetSearchCameraIcon(IEnumerable<CheckTreeViewModel> items, int cameraId, bool error)
        {
            // Same leaf-only walk, over the search screen's CheckTreeViewModel tree.
            if (items == null)
            {
                return;
            }
            foreach (CheckTreeViewModel item in items)
            {
                if (item.Items.Count > 0)
                {
                    SetSearchCameraIcon(item.Items, cameraId, error);
                }
                else
                {
                    if (item.CameraID == cameraId)
                    {
                        item.IsError = error;
                    }
                }
            }
        }
        
        /// <summary>
        /// 録画検索画面のデータモデルを使ってカメラアイコを修正する
        /// </summary>
        /// <param name="items">アイコンの対象</param>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="error">エラー情報</param>
        private void SetSearchCameraIconAll(IEnumerable<CheckTreeViewModel> items, int equipmentId, bool error)
        {
            // Marks a matching equipment node and every leaf below it. _checkSearchEquipment is a
            // field used as a flag across the recursion: it must be false on entry and is reset to
            // false after each matched subtree.
            if (items == null)
            {
                return;
            }
            foreach (CheckTreeViewModel item in items)
            {
                // While the flag is on, a nested node with the same EquipmentID is not a new match
                // and falls to the branches below. Its leaves are still marked, but if it has
                // children the node itself is not.
                if ((item.EquipmentID == equipmentId) && !_checkSearchEquipment)
                {//指定のEquipmentIDを検知したら、しかも初回だったら
                    _checkSearchEquipment = true;//状態変数をセット
                    // Children are marked before the matched node itself. The flag is cleared only
                    // after both, so later siblings are again tested against equipmentId.
                    this.SetSearchCameraIconAll(item.Items, equipmentId, error);//再帰的に呼ぶ
                    item.IsError = error;
                    _checkSearchEquipment = false;//もとの状態にして終了
                }
                else if (item.Items.Count > 0)
                {//まだChildrenがいると
                    // Outside a matched subtree the walk keeps searching deeper for the equipment
                    // node.
                    this.SetSearchCameraIconAll(item.Items, equipmentId, error);//再帰的に呼ぶ
                    
                }
                else
                {//Children終了時
                    // A leaf is marked here only while the flag is on, that is, when it lies under
                    // a matched node. A leaf whose own EquipmentID matches while the flag is off
                    // took the first branch and was marked there.
                    if (_checkSearchEquipment)
                    {//状態変数が見つけたときになっていると
                        item.IsError = error;
                    }
                }
            }
        }

        /// <summary>
        /// データモデルを使ってカメラアイコンを修正する
        /// </summary> 
        /// <param name="items">アイコンの対象</param>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="error">エラー情報</param>
        private void SetCameraIconAll(IEnumerable<AsmTreeViewModel> items, int equipmentId, bool error)
        {   
            // Same pattern as SetSearchCameraIconAll, with _checkEquipment as the flag. Example
            // with equipmentId 5: root (ID 0) has children and is walked into. Its child recorder
            // (ID 5) matches with the flag off and sets the flag, so its camera leaves are all set
            // to IsError = error whatever their own IDs. The recorder is then marked and the flag
            // cleared, so a following sibling with ID 7 is left alone.
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {   
                if ((item.EquipmentID == equipmentId) && !_checkEquipment)
                {//指定のEquipmentIDを検知したら、しかも初回だったら
                    _checkEquipment = true;//状態変数をセット
                    this.SetCameraIconAll(item.Items, equipmentId, error);//再帰的に呼ぶ
                    item.IsError = error;
                    _checkEquipment = false;//もとの状態にして終了
                }
                else if (item.Items.Count > 0)
                {//まだChildrenがいると
                    this.SetCameraIconAll(item.Items, equipmentId, error);//再帰的に呼ぶ
                    
                }
                else
                {//Children終了時
                    if (_checkEquipment)
                    {//状態変数が見つけたときになっていると
                        item.IsError = error;
                    }
                }
            }
        }

        /// <summary>
        /// データモデルを使ってマップのカメラアイコンを修正する
        /// </summary>
        /// <param name="items">アイコンの対象</param>
        /// <param name="equipmentId">機器ID</param>
        /// <param name="error">エラー情報</param>
        private void SetMapCameraIconAll(IEnumerable<AsmTreeViewModel> items, int equipmentId, bool error)
        {
            // Map-tree copy of SetCameraIconAll. It keeps its state in its own field,
            // _checkMapEquipment, separate from the flags of the other two walks.
            if (items == null)
            {
                return;
            }
            foreach (AsmTreeViewModel item in items)
            {
                if ((item.EquipmentID == equipmentId) && !_checkMapEquipment)
                {//指定のEquipmentIDを検知したら、しかも初回だったら
                    _checkMapEquipment = true;//状態変数をセット
                    this.SetMapCameraIconAll(item.Items, equipmentId, error);//再帰的に呼ぶ
                    item.IsError = error;
                    _checkMapEquipment = false;//もとの状態にして終了
                }
                else if (item.Items.Count > 0)
                {//まだChildrenがいると
                    this.SetMapCameraIconAll(item.Items, equipmentId, error);//再帰的に呼ぶ
                    
                }
                else
                {//Children終了時
                    if (_checkMapEquipment)
                    {//状態変数が見つけたときになっていると
                        item.IsError = error;
                    }
                }
            }
        }
    }
}
