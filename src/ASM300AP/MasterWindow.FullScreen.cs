/*
 * Switches the main window into and out of a borderless full-screen layout, either directly or
 * behind a temporary DummyWindow that covers the window's screen while the layout changes
 * underneath it. Both methods queue their work on the window's Dispatcher. They first record the
 * new mode, then reshape the window and its tabs, and finally notify the live service through
 * WcfCtl calls. Several steps are chained with nested BeginInvoke calls at Loaded and SystemIdle
 * priority, so queued layout and rendering finish before the next step runs. When leaving full
 * screen, a callControl other than None is ended with EndExclusionCtlNty only after all other
 * restore work; the entering paths return before reaching that call.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;

using MahApps.Metro.Controls;
using WpfScreen = System.Windows.Forms.Screen;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP
{
	/// <summary>
	/// MasterWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MasterWindow : MahApps.Metro.Controls.MetroWindow, IWin32Window
	{
        /// <summary>
        /// Shows a DummyWindow sized to the screen that holds this window, and does the layout work
        /// from its ContentRendered handler, so the changes happen while the dummy is on top.
        /// _prevWindowState, saved on entry, decides on both paths whether the normal-size
        /// rectangle has to be written back.
        /// </summary>
        private void ChangeFullscreenModeWithDummyWindow(OperationTabItem opeTab, bool mode, ConstantManager.CallControls callControl)
        {
            // The whole body is queued rather than run inline, so a caller returns before any
            // window property has changed.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The mode is stored in three places: the dependency property for bindings, the
                // field tested just below, and the flag in opeItem's common data.
                SetValue(IsFullscreenModeProperty, mode);
                _isFullscreenMode = mode;
                opeItem.OperationTabItemContent._commonData._flgFullScreenForm = _isFullscreenMode;

                if (_isFullscreenMode)
                {
                    IgnoreTaskbarOnMaximize = true; // タスクバーの下に黒線が出る問題を抑止
                    // Saved before any state change, so drawWindow and the leaving path can return
                    // the window to Normal or Maximized as it was.
                    _prevWindowState = WindowState;

                    // Takes the window's current rectangle, truncating the doubles to int, and
                    // asks Windows Forms for the screen holding the largest part of it. Bounds is
                    // that screen's full area including the taskbar; for example, a second monitor
                    // at Left 1920 gives an area starting at X 1920.
                    System.Drawing.Rectangle area = WpfScreen.FromRectangle(new System.Drawing.Rectangle((int)Left, (int)Top, (int)Width, (int)Height)).Bounds;

                    // The dummy covers the whole screen, so the resizing and restyling of this
                    // window below it happen out of sight.
                    var dummy = new DummyWindow(this);
                    dummy.Top = area.Top;
                    dummy.Left = area.Left;
                    dummy.Width = area.Width;
                    dummy.Height = area.Height;
                    // 通常の最大化解除時に移動後のウィンドウサイズが変わってしまう問題を抑止する
                    double tempTop = Top;
                    double tempLeft = Left;
                    // RestoreBounds holds the size the window had before it was maximized, so
                    // width and height come from it while Top and Left are the current values.
                    double tempWidth = RestoreBounds.Width;
                    double tempHeight = RestoreBounds.Height;
                    // Run last, at SystemIdle priority from the ContentRendered handler, to put
                    // back the default resize mode, the default style and the saved window state.
                    Action drawWindow = () =>
                    {
                        ResizeMode = DEFAULT_RESIZE_MODE;
                        WindowStyle = DEFAULT_WINDOW_STYLE;
                        // Passing through Normal first makes assigning a Maximized
                        // _prevWindowState a real change of state, so maximizing is applied again
                        // with the restored window style.
                        WindowState = WindowState.Normal;
                        WindowState = _prevWindowState;
                        // 通常の最大化解除時に移動後のウィンドウサイズが変わってしまう問題を抑止する
                        if (_prevWindowState == WindowState.Maximized)
                        {
                            // 前回がフルスクリーンでない最大化だったなら直前値へ戻して対策する
                            WindowInfo.SetNormalWindowRectangle(Handle, new System.Drawing.Rectangle((int)tempLeft, (int)tempTop, (int)tempWidth, (int)tempHeight));
                        }

                    };
                    // Runs once the dummy has drawn its first frame. Each awaited BeginInvoke
                    // inside lets queued work finish before the next step, and the dummy is closed
                    // only at the very end.
                    dummy.ContentRendered += async (sss, eee) =>
                    {
                        // 通常の最大化解除時に移動後のウィンドウサイズが変わってしまう問題を抑止する
                        if (_prevWindowState == WindowState.Maximized)
                        {
                            // While the dummy is showing, the normal-size rectangle is set to the
                            // full screen area; drawWindow later overwrites it with the saved
                            // values.
                            WindowInfo.SetNormalWindowRectangle(Handle, area);
                        }

						if ((int)ConstantManager.Lineup == 300)
						{
							// PlayState Live or Stop maps to SdSearchStatus.Live, and every other
							// play state maps to Resume.
							opeTab.OperationTabItemContent.commonControl.SetDisplaySdPlayMode((opeTab.OperationTabItemContent._commonData.PlayState == PlayStateType.Live || opeTab.OperationTabItemContent._commonData.PlayState == PlayStateType.Stop)? SdSearchStatus.Live: SdSearchStatus.Resume);
							//フルスクリーン前が通常モードの場合はSD検索表示にする
							if (opeTab.OperationTabItemContent._commonData.SetSdSearchResultIndispCount == 0)
							{
								// A SetSdSearchResultIndispCount of 0 brings back the toolbar,
								// control panel and status grid. A count of 1 instead shows the SD
								// result date-time control and the result tab area, and clears
								// both second-search flags. Any other value changes neither group.
								opeTab.OperationTabItemContent.ToolBarListBox.Visibility = System.Windows.Visibility.Visible;
								opeTab.OperationTabItemContent.ControlPanelArea.Visibility = System.Windows.Visibility.Visible;
								opeTab.OperationTabItemContent.StatusGrid.Visibility = System.Windows.Visibility.Visible;

								opeTab.OperationTabItemContent.userLevelResourceControl.ExpandtlpControl(true);
								opeTab.OperationTabItemContent.userLevelResourceControl.SetGuiSetting();
							}
							else if (opeTab.OperationTabItemContent._commonData.SetSdSearchResultIndispCount == 1)
                            {
                                opeTab.OperationTabItemContent.ucSdResultDateTiemControl.Visibility = System.Windows.Visibility.Visible;
                                opeTab.OperationTabItemContent.ucSdResultDateTiemControl.IsEnabled = true;
                                opeTab.OperationTabItemContent.SdResultTabCtrlArea.Visibility = System.Windows.Visibility.Visible;
                                opeTab.OperationTabItemContent.SetInitializeCloseResultTabMenu();
                                opeTab.OperationTabItemContent._secondSdSearch = false;
                                opeTab.OperationTabItemContent.SwitchSdResultSecound = false;
                            }
                        }

                        IgnoreTaskbarOnMaximize = false; // タスクバーの下に黒線が出る問題を抑止

                        // Awaiting PullTopMost at Loaded priority, which is below Render, makes
                        // the title-bar and tab changes that follow wait until the layout and
                        // rendering queued so far have been processed.
                        await Dispatcher.BeginInvoke(new Action(DataTextBlock.PullTopMost), DispatcherPriority.Loaded);
                        AsmWindowViewModel context = DataContext as AsmWindowViewModel;
                        // The title bar height scales with the view model's ScaleX. For example, a
                        // CAPTION_HEIGHT of 30 at ScaleX 1.25 gives 37.5, which Math.Round's
                        // default to-even rounding turns into 38. DataContext has to be an
                        // AsmWindowViewModel here, since the result of the as cast is
                        // dereferenced.
                        TitlebarHeight = (int)Math.Round(CAPTION_HEIGHT * context.ScaleX);
                        // A zero margin puts the tab headers back inside the visible area after
                        // full-screen mode hid them with a negative top margin.
                        Tab_Dragablez.Margin = new Thickness(0,0,0,0);
                        Tab_Dragablez.IsTabStop = true;
                        MenuButtonArea.IsEnabled = true;

                        if (opeTab != null)
                        {
                            if ((int)ConstantManager.Lineup == 300)
                            {
                                // With Lineup 300, the operation content is told to use the main
                                // context menu, and every LiveTabItem among the tabs gets
                                // ToSetting2B; items of any other type are skipped.
                                opeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.MainMenu);
                                foreach (var item in Tab_Dragablez.Items)
                                {
                                    if (item is LiveTabItem)
                                    {
                                        (item as LiveTabItem).LiveTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.ToSetting2B);
                                    }
                                }

                            }
                            if((int)ConstantManager.Lineup == 290)
                            {
                                // With Lineup 290, FullScreenNty(0) is sent through OpeItem
                                // instead of changing context menus.
                                OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(0);
                            }
                            // Only a sequence timer that exists and is running is stopped and
                            // reset; the audio is suspended first when the "SequenceAudioStop"
                            // setting reads 1.
                            if (opeTab.OperationTabItemContent.displayControl.SequenceTimer != null)
                            {
                                if (opeTab.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
                                {
                                    if (ConstantManager.Instance.GetAsInt("SequenceAudioStop") == 1)
                                    {
                                        opeTab.OperationTabItemContent.LiveIPAssist.WcfCtl.AudioStopNty(SvAudioStopNtyData.AudioStatus.Suspend);
                                    }
                                    opeTab.OperationTabItemContent.displayControl.FullScreenFormHide();
                                    opeTab.OperationTabItemContent.displayControl.SequenceTimer.Stop();
                                    opeTab.OperationTabItemContent.displayControl.SequenceTimer.FirstSequenceStart = true;
                                    opeTab.OperationTabItemContent.displayControl.SequenceTimer.ShowNextGroup(false);
                                }
                            }

                        }

                        // SystemIdle is the lowest dispatcher priority, so drawWindow runs only
                        // after all pending rendering and input work, and the dummy is
                        // force-closed only once drawWindow has finished.
                        await Dispatcher.BeginInvoke(drawWindow, DispatcherPriority.SystemIdle);
                        dummy.ForcedClose();
                    };
                    // Closing the dummy ends ShowDialog; activating and focusing then hand
                    // keyboard focus back to this window.
                    dummy.Closed += (s, eee) =>
                    {
                        Activate();
                        Focus();
                    };
                    // ShowDialog runs a nested message loop, so the ContentRendered handler above
                    // runs through to ForcedClose before this call returns.
                    dummy.ShowDialog();
                    // Returning here means the entering path never reaches EndExclusionCtlNty.
                    return;
                }

                // Leaving full screen queues a second step at Loaded priority, so the mode change
                // above is processed before the dummy appears.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Drawing.Rectangle area = WpfScreen.FromRectangle(new System.Drawing.Rectangle((int)Left, (int)Top, (int)Width, (int)Height)).Bounds;
                    var dummy = new DummyWindow(this);
                    dummy.Top = area.Top;
                    dummy.Left = area.Left;
                    dummy.Width = area.Width;
                    dummy.Height = area.Height;

                    // 通常の最大化解除時に移動後のウィンドウサイズが変わってしまう問題を抑止する
                    double tempTop = 0;
                    double tempLeft = 0;
                    double tempWidth = 0;
                    double tempHeight = 0;
                    // The values stay 0 unless the window was maximized before full screen, and
                    // they are used only under that same condition, so a zero rectangle is never
                    // written.
                    if (_prevWindowState == WindowState.Maximized)
                    {
                        // 前回がフルスクリーンでない最大化だったなら直前値を保存しておく
                        tempTop = Top;
                        tempLeft = Left;
                        tempWidth = RestoreBounds.Width;
                        tempHeight = RestoreBounds.Height;
                    }

                    // Follows the same order as on entry: write the screen area as the normal
                    // rectangle, restore the panels, restore the window style and state, fix the
                    // title bar and tabs, and notify the service. The dummy is closed only after
                    // RefreshAfterDummyWindow has run.
                    dummy.ContentRendered += async (sender, e) =>
                    {
                        if (_prevWindowState == WindowState.Maximized)
                        {
                            WindowInfo.SetNormalWindowRectangle(Handle, area);
                        }

						if ((int)ConstantManager.Lineup == 300)
						{
							opeTab.OperationTabItemContent.commonControl.SetDisplaySdPlayMode((opeTab.OperationTabItemContent._commonData.PlayState == PlayStateType.Live || opeTab.OperationTabItemContent._commonData.PlayState == PlayStateType.Stop) ? SdSearchStatus.Live : SdSearchStatus.Resume);

							// With Lineup 300, every panel hidden for full screen is shown again,
							// including the top toolbar tray and both separators, regardless of
							// SetSdSearchResultIndispCount.
							opeTab.OperationTabItemContent.ToolBarListBox.Visibility = System.Windows.Visibility.Visible;
							opeTab.OperationTabItemContent.ControlPanelArea.Visibility = System.Windows.Visibility.Visible;
							opeTab.OperationTabItemContent.StatusGrid.Visibility = System.Windows.Visibility.Visible;
							opeTab.OperationTabItemContent.TopToolBarTray.Visibility = System.Windows.Visibility.Visible;
							opeTab.OperationTabItemContent.MenuSepalator.Visibility = System.Windows.Visibility.Visible;
							opeTab.OperationTabItemContent.ControlSepalator.Visibility = System.Windows.Visibility.Visible;
							opeTab.OperationTabItemContent.userLevelResourceControl.SetOpeInitDisplay();

							opeTab.OperationTabItemContent.userLevelResourceControl.ExpandtlpControl(true);
							opeTab.OperationTabItemContent.userLevelResourceControl.SetGuiSetting();
						}

						IgnoreTaskbarOnMaximize = false; // タスクバーの下に黒線が出る問題を抑止
                        // The style and state restore is awaited at Loaded priority here, unlike
                        // the entry path, where it waits until SystemIdle, so the title bar and
                        // tab changes below follow it.
                        await Dispatcher.BeginInvoke(new Action(() =>
                        {
                            ResizeMode = DEFAULT_RESIZE_MODE;
                            WindowStyle = DEFAULT_WINDOW_STYLE;
                            WindowState = WindowState.Normal;
                            WindowState = _prevWindowState;
                            // 通常の最大化解除時に移動後のウィンドウサイズが変わってしまう問題を抑止する
                            if (_prevWindowState == WindowState.Maximized)
                            {
                                // Writes back the normal-size rectangle saved before the dummy
                                // appeared, replacing the screen-wide rectangle set at the start
                                // of the handler.
                                WindowInfo.SetNormalWindowRectangle(Handle, new System.Drawing.Rectangle((int)tempLeft, (int)tempTop, (int)tempWidth, (int)tempHeight));
                            }
                        }), DispatcherPriority.Loaded);
                        AsmWindowViewModel context = DataContext as AsmWindowViewModel;
                        TitlebarHeight = (int)Math.Round(CAPTION_HEIGHT * context.ScaleX);
                        Tab_Dragablez.Margin = new Thickness(0, 0, 0, 0);
                        Tab_Dragablez.IsTabStop = true;
                        MenuButtonArea.IsEnabled = true;

                        if (opeTab != null)
                        {
							if ((int)ConstantManager.Lineup == 300)
							{
								opeTab.OperationTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.MainMenu);
								foreach (var item in Tab_Dragablez.Items)
								{
									if (item is LiveTabItem)
									{
										(item as LiveTabItem).LiveTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.ToSetting2B);
									}
								}
							}
							if ((int)ConstantManager.Lineup == 290)
							{
								OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(0);
							}
							if (opeTab.OperationTabItemContent.displayControl.SequenceTimer != null && opeTab.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
							{
								if (1 == ConstantManager.Instance.GetAsInt("SequenceAudioStop"))
								{
									opeTab.OperationTabItemContent.LiveIPAssist.WcfCtl.AudioStopNty(SvAudioStopNtyData.AudioStatus.Suspend);
								}
								opeTab.OperationTabItemContent.displayControl.FullScreenFormHide();
								opeTab.OperationTabItemContent.displayControl.SequenceTimer.Stop();
								opeTab.OperationTabItemContent.displayControl.SequenceTimer.FirstSequenceStart = true;
								opeTab.OperationTabItemContent.displayControl.SequenceTimer.ShowNextGroup(false);
							}
                        }

                        // RefreshAfterDummyWindow runs at SystemIdle, after all other queued work,
                        // and the dummy closes only after it.
                        await Dispatcher.BeginInvoke(new Action(RefreshAfterDummyWindow), DispatcherPriority.SystemIdle);
                        dummy.ForcedClose();
                    };
                    dummy.ShowDialog();

                    // ShowDialog has returned by now, so the exclusive control named by
                    // callControl is ended only after the dummy has closed and the window has been
                    // restored.
                    if (callControl != ConstantManager.CallControls.None)
                    {
                        OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.EndExclusionCtlNty(callControl);
                    }
                }), DispatcherPriority.Loaded);
            }));
        }

        /// <summary>
        /// Applies full-screen changes straight to this window, with no covering window. The
        /// entering path reshapes the window at once; the leaving path restores the title bar, tabs
        /// and panels and calls RefreshAfterFullscreen.
        /// </summary>
        private void ChangeFullscreenModeDirectly(OperationTabItem opeTab, bool mode, ConstantManager.CallControls callControl)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetValue(IsFullscreenModeProperty, mode);
                _isFullscreenMode = mode;
                opeItem.OperationTabItemContent._commonData._flgFullScreenForm = _isFullscreenMode;

                if (_isFullscreenMode)
                {
                    IgnoreTaskbarOnMaximize = true; // タスクバーの下に黒線が出る問題を抑止
                    // Saved as the state to return to; the dummy-window leaving path reads it.
                    _prevWindowState = WindowState;
                    // A maximized window is first set to Normal, so the Maximized assignment below
                    // is a real change and takes effect with the borderless style.
                    if (WindowState == WindowState.Maximized)
                    {
                        WindowState = WindowState.Normal;
                    }
                    ResizeMode = ResizeMode.NoResize;
                    WindowStyle = WindowStyle.None;
                    WindowState = WindowState.Maximized;
                    TitlebarHeight = 0;
                    // A negative top margin of TAB_HEADER_HEIGHT + 2 pulls the tab headers above
                    // the window's edge so that only the content shows; for example, a header
                    // height of 30 gives a top margin of -32.
                    Tab_Dragablez.Margin = new Thickness(0, -1 * (TAB_HEADER_HEIGHT + 2), 0, 0);
                    Tab_Dragablez.IsTabStop = false;
                    MenuButtonArea.IsEnabled = false;

                    // Panels are collapsed only for Lineup 300 with a non-null opeTab; other
                    // lineups keep them as they are.
                    if (opeTab != null && (int)ConstantManager.Lineup == 300)
                    {
                        opeTab.OperationTabItemContent.TopToolBarTray.Visibility = System.Windows.Visibility.Collapsed;
                        opeTab.OperationTabItemContent.ToolBarListBox.Visibility = System.Windows.Visibility.Collapsed;
                        opeTab.OperationTabItemContent.ControlPanelArea.Visibility = System.Windows.Visibility.Collapsed;
                        opeTab.OperationTabItemContent.SetMenuPanelState(false, true);
                        opeTab.OperationTabItemContent.SetControlPanelState(false);
                        opeTab.OperationTabItemContent.MenuSepalator.Visibility = System.Windows.Visibility.Collapsed;
                        opeTab.OperationTabItemContent.ControlSepalator.Visibility = System.Windows.Visibility.Collapsed;
                        opeTab.OperationTabItemContent.StatusGrid.Visibility = System.Windows.Visibility.Collapsed;
                        // The service is switched to the full-screen context menu after the panels
                        // are hidden.
                        opeTab.OperationTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.FullScreen);
                    }

                    // Activation and focus wait until SystemIdle, so they follow the window
                    // restyling that the changes above have queued.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Activate();
                        Focus();
                    }), DispatcherPriority.SystemIdle);
                    // Entering ends here without calling EndExclusionCtlNty.
                    return;
                }

                // The leaving work runs at Loaded priority in an async lambda, so each await hands
                // control back to the dispatcher between steps.
                Dispatcher.BeginInvoke(new Action(async () =>
                {
                    IgnoreTaskbarOnMaximize = false; // タスクバーの下に黒線が出る問題を抑止
                    // RefreshAfterFullscreen is awaited, so the title bar, margin and panel
                    // changes below come after it.
                    await Dispatcher.BeginInvoke(new Action(RefreshAfterFullscreen), DispatcherPriority.Loaded);
                    AsmWindowViewModel context = DataContext as AsmWindowViewModel;
                    TitlebarHeight = (int)Math.Round(CAPTION_HEIGHT * context.ScaleX);
                    Tab_Dragablez.Margin = new Thickness(0, 0, 0, 0);
                    Tab_Dragablez.IsTabStop = true;
                    MenuButtonArea.IsEnabled = true;

                    if (opeTab != null)
                    {
                        if ((int)ConstantManager.Lineup == 300)
                        {
                            opeTab.OperationTabItemContent.commonControl.SetDisplaySdPlayMode((opeTab.OperationTabItemContent._commonData.PlayState == PlayStateType.Live || opeTab.OperationTabItemContent._commonData.PlayState == PlayStateType.Stop) ? SdSearchStatus.Live : SdSearchStatus.Resume);
                            opeTab.OperationTabItemContent.ToolBarListBox.Visibility = System.Windows.Visibility.Visible;
                            opeTab.OperationTabItemContent.ControlPanelArea.Visibility = System.Windows.Visibility.Visible;
                            opeTab.OperationTabItemContent.StatusGrid.Visibility = System.Windows.Visibility.Visible;
                            opeTab.OperationTabItemContent.userLevelResourceControl.ExpandtlpControl(true);
                            opeTab.OperationTabItemContent.userLevelResourceControl.SetGuiSetting();
                        }
                        if ((int)ConstantManager.Lineup == 300)
                        {
                            opeTab.OperationTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.MainMenu);
                            foreach (var item in Tab_Dragablez.Items)
                            {
                                if (item is LiveTabItem)
                                {
                                    (item as LiveTabItem).LiveTabItemContent.LiveIPAssist.WcfCtl.SetContextMenuNty(SvSetContextMenuNtyData.ContextMenuType.ToSetting2B);
                                }
                            }
                        }
                        if ((int)ConstantManager.Lineup == 290)
                        {
                            OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.FullScreenNty(0);
                        }
                        if (opeTab.OperationTabItemContent.displayControl.SequenceTimer != null && opeTab.OperationTabItemContent.displayControl.SequenceTimer.IsEnabled)
                        {
                            if (1 == ConstantManager.Instance.GetAsInt("SequenceAudioStop"))
                            {
                                opeTab.OperationTabItemContent.LiveIPAssist.WcfCtl.AudioStopNty(SvAudioStopNtyData.AudioStatus.Suspend);
                            }
                            opeTab.OperationTabItemContent.displayControl.FullScreenFormHide();
                            opeTab.OperationTabItemContent.displayControl.SequenceTimer.Stop();
                            opeTab.OperationTabItemContent.displayControl.SequenceTimer.FirstSequenceStart = true;
                            opeTab.OperationTabItemContent.displayControl.SequenceTimer.ShowNextGroup(false);
                        }
                    }

                    // As in the dummy-window path, the exclusive control is ended last, after the
                    // restore steps and the notifications.
                    if (callControl != ConstantManager.CallControls.None)
                    {
                        OpeItem.OperationTabItemContent.LiveIPAssist.WcfCtl.EndExclusionCtlNty(callControl);
                    }
                }), DispatcherPriority.Loaded);
            }));
        }
    }
}
