/*
 * Part of OperationContent that starts a tab's first monitor view, fills time pickers and sends
 * camera-title display settings to the live control, plus a helper that turns a tab kind into its
 * display label. StartMonitor reads the start settings from the database, picks one set by the tab
 * group id, and selects the saved group or sequence by calling the tree items' click handlers
 * directly. SetCameraTitle combines a font size read from the database with the flag and position
 * from the registry settings, then sends them through the live IP control. The BitArray and the
 * four shared memory managers are static, so every OperationContent instance shares them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.DataModel.SettingDataModel;
using Lorvolin.Bus.Asx.Logic.WcfLiveIP.Server.Data;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    #region Definitions

    static class TabNameExt
    {
        /// <summary>
        /// Indexes a fixed array by the enum's integer value, so the array order must match
        /// TabNameType: NO gives an empty string, OPE the operation monitor label and LIVE the live
        /// monitor label. Any value outside 0 to 2 throws IndexOutOfRangeException. A new array is
        /// built on each call.
        /// </summary>
        public static string DisplayName(this OperationContent.TabNameType tabName)
        {
            return (new string[] {
                string.Empty,
                "操作モニター",
                "ライブモニター",
            })[(int)tabName];
        }
    }

    #endregion Definitions

    /// <summary>
    /// OperationContent.xaml の相互作用ロジック
    /// </summary>
    public partial class OperationContent : Border, IDisposable
    {
        /// <summary>
        /// The values 0, 1 and 2 match both the label array in DisplayName and the case labels in
        /// StartMonitor. Tab group ids 3 and 4, also handled there, have no member here.
        /// </summary>
        public enum TabNameType
        {
            NO,
            OPE,
            LIVE,
        }

        /// <summary>
        /// Four flags that start false. Because the field is static, every instance reads and
        /// writes the same bits.
        /// </summary>
        public static System.Collections.BitArray LiveIpIndex = new System.Collections.BitArray(4, false);

        #region PlayListThumbnailImageControl0

        /// <summary>
        /// Each member's position is the image's index, so inserting or reordering members shifts
        /// the index of every later image.
        /// </summary>
        public enum MainFrmImageIdx
        {
            imgIdxTab01CamOn,				//[タブ]モニター／カメラ [したアクティブ]
            imgIdxTab01CamOff,				//[タブ]モニター／カメラ
            imgIdxTab02HddOn,				//[タブ]録画再生／HDD [したアクティブ]
            imgIdxTab02HddOff,				//[タブ]録画再生／HDD
            imgIdxTab02SdOn,				//[タブ]録画再生／SD [したアクティブ]
            imgIdxTab02SdOff,				//[タブ]録画再生／SD
            imgIdxTab01NoneOff,				//[タブ](Lite版でのモニター／カメラタブの替わりに表示)
            imgIdxTab02NoneOff,				//[タブ]録画再生／HDD・SD(Lite版での録画再生／HDD・SDタブの替わりに表示)
            imgIdxOpenpanelOpen,			//[丸ボタン][パネル展開]
            imgIdxOpenpanelClose,			//[上ボタン][パネル格納]
            imgIdxTittleAsm200,				//[タイトルロゴ]ASM200(Full版用)
            imgIdxTittleAsm200Demo,			//[タイトルロゴ]Demo(Full版用)
            imgIdxTittleAsm200DemoOption,	//[タイトルロゴ]Demoと重なったOption表記(Full版用)
            imgIdxT4,						//[LED]再生時間：4桁目
            imgIdxT16a,						//[LED]a16進数：午前表記時の16進LED表記
            imgIdx3StaLive,					//[LED]ライブ
            imgIdx3StaPlay,					//[LED]再生
            imgIdx3StaPlay2,				//[LED]再生[lite版用]
            imgIdx3StaFf,					//[LED]ファストフォワード
            imgIdx3StaFf2,					//[LED]ファストフォワード[lite版用]
            imgIdx3StaPause,				//[LED]一時停止
            imgIdxsdPlay,					//[LED] SD録画再生＞再生
            imgIdxsdPlay2,					//[LED] SD録画再生＞再生(Lite)
            imgIdxsdFf,						//[LED] SD録画再生＞早送り
            imgIdxsdFf2,					//[LED] SD録画再生＞早送り(Lite)
            imgIdxsdPause,					//[LED] SD録画再生＞一時停止
            imgIdx3StaStep0,				//[LED]
            imgIdx3StaStep1,				//[LED]
            imgIdx3StaStep2,				//[LED]
            imgIdx3StaStep3,				//[LED]
            imgIdx3StaStep4,				//[LED]
            imgIdx3StaStep5,				//[LED]
            imgIdx3StaStep6,				//[LED]
            imgIdx3StaStep7,				//[LED]
            imgIdx3StaCopyOff,				//[LED]
            imgIdx3StaCopy,					//[LED]
            imgIdx3StaDeleOff,				//[LED]
            imgIdx3StaDele,					//[LED]
            imgIdx3StaRecOff,				//[LED]
            imgIdx3StaRec01,				//[LED]
            imgIdxALMg,						//[LED]ALM
            imgIdxALM,						//[LED]ALM
            imgIdxERRg,						//[LED]ERR
            imgIdxERR,						//[LED]ERR
            imgIdxSDblue,					//[LED] SD
            imgIdxSDred,					//[LED] SD
            imgIdx3Sta,						//[LED]17px LED block
            imgIdx3DateAm,					//[LED]AMPM表記
            imgIdx3DatePm,					//[LED]AMPM表記
            imgIdxMic,						//[音声] マイク有効
            imgIdxMicMute,					//[音声] マイクミュート(あるときない黒)
            imgIdxMicMuteg,					//[音声] マイクミュート有効
            imgIdxSound,					//[音声] スピーカー有効
            imgIdxSoundMute,				//[音声] スピーカーミュート(あるときない黒)
            imgIdxSoundMuteg,				//[音声] スピーカーミュート有効
            imgIdxT0901,					//[丸ボタン][サイドパネル格納]
            imgIdxT0902,					//[丸ボタン][サイドパネル展開]
            imgIdx3StaBuffOff,				//[LED]再生バッファリング非動作中表示
            imgIdx3StaBuff,					//[LED]再生バッファリング動作中表示
        };



        #endregion


        #region Members

        /// <summary>
        /// Start null and are static, so all instances share the same four managers.
        /// </summary>
        static SharedMemoryManager _sharedMemoryManager1 = null;
        static SharedMemoryManager _sharedMemoryManager2 = null;
        static SharedMemoryManager _sharedMemoryManager3 = null;
        static SharedMemoryManager _sharedMemoryManager4 = null;

        #endregion Members

        #region Privates

        /// <summary>
        /// Writes a single space rather than an empty string into the recorder and camera name
        /// label.
        /// </summary>
        void ResetDateTime()
        {
            RecorderAndCamNameTextBlock.Text = " ";
        }

        /// <summary>
        /// WcfCtl is used here without the null check that StartMonitor makes, so the live control
        /// must already exist when this runs.
        /// </summary>
        void SetCameraTitle()
        {
            var data = new DispTextSettingModel();
            // The model is passed by ref so the call can fill it in. Only its DispTextFontSize is
            // used below.
            ASDBRemoteObjectManager.Instance.ASDB.GetDispTextSetting(ref data);
            var enhancementData = new SvVisibleEnhancementNtyData();
            enhancementData.textDisp = RegistryAssistant.Instance.SystemSettingData.CameraTitleUseFlag;
            enhancementData.fontSize = data.DispTextFontSize;
            enhancementData.pos = RegistryAssistant.Instance.SystemSettingData.CameraTitlePosition;

            // Tags the data as a CameraTitle enhancement, so the live control applies the on/off
            // flag, font size and position to camera titles.
            this._liveIP_Assist.WcfCtl.VisibleEnhancementNty(SvVisibleEnhancementNtyData.EnhancementType.CameraTitle, enhancementData);
        }

        /// <summary>
        /// Each pair becomes a ComboBoxItem that shows Value and keeps Key in Tag for reading back.
        /// A separate item is built for each box because a WPF element can have only one parent.
        /// </summary>
        void AddDateTimeComboBoxHourContents(KeyValuePair<int, string> pair)
        {
            HourComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
            DLStartHourComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
            DLEndHourComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
        }
        void AddDateTimeComboBoxMinuteContents(KeyValuePair<int, string> pair)
        {
            MinuteComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
            DLStartMinComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
            DLEndMinComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
        }
        /// <summary>
        /// Seconds go only to the download start and end boxes. The time picker that gets
        /// HourComboBox and MinuteComboBox has no seconds box.
        /// </summary>
        void AddDateTimeComboBoxSecondContents(KeyValuePair<int, string> pair)
        {
            DLStartSecComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
            DLEndSecComboBox.Items.Add(new ComboBoxItem { Content = pair.Value, Tag = pair.Key });
        }

        #endregion Privates

        private delegate void DelegateCreateLiveIP(TabNameType tabName, bool reboot, int tabId, bool clear);
        /// <summary>
        /// Chooses the saved start target for this tab and selects it through the same handlers a
        /// user click would fire.
        /// </summary>
        private void StartMonitor()
        {
            UserDataModel userData = null;
            // The user record is fetched every time but used only when the tab group is 0.
            ASDBRemoteObjectManager.Instance.ASDB.GetUserInfo(PermissionController.Instance.LogOnUserInfo.UserSeq, out userData);
            var liveMonitorData = new LiveMonitorSettingModel();
            ASDBRemoteObjectManager.Instance.ASDB.GetLiveMonitorInfo(out liveMonitorData);
            // Works on a copy of the tab group so the KittenXP override below leaves _tabGrpId
            // unchanged.
            var tabGrp = this._tabGrpId;
            if (ConstantManager.Lineup == ConstantManager.ProductLineup.KittenXP)
            {
                // On KittenXP the group is forced to 1 (OPE), so the unsuffixed start settings are
                // always used.
                tabGrp = 1;
            }
            int startMonitorGrpId = 0;
            int startMonitorSequenceId = 0;
            int startMonitorStatus = 0;
            // Group 1 reads the unsuffixed fields, 2 reads the ones ending in 1, 3 those ending in
            // 2 and 4 those ending in 3. All four share one StartMonitorStatus. Group 0 uses the
            // user's settings. Any other id leaves all three at 0, which takes the group branch
            // and looks up group id 0.
            switch (tabGrp)
            {
                case (int)TabNameType.OPE:
                    startMonitorGrpId = liveMonitorData.StartGroupSeq;
                    startMonitorSequenceId = liveMonitorData.StartSequenceSeq;
                    startMonitorStatus = liveMonitorData.StartMonitorStatus;
                    break;
                case (int)TabNameType.LIVE:
                    startMonitorGrpId = liveMonitorData.StartGroupSeq1;
                    startMonitorSequenceId = liveMonitorData.StartSequenceSeq1;
                    startMonitorStatus = liveMonitorData.StartMonitorStatus;
                    break;
                case 3:
                    startMonitorGrpId = liveMonitorData.StartGroupSeq2;
                    startMonitorSequenceId = liveMonitorData.StartSequenceSeq2;
                    startMonitorStatus = liveMonitorData.StartMonitorStatus;
                    break;
                case 4:
                    startMonitorGrpId = liveMonitorData.StartGroupSeq3;
                    startMonitorSequenceId = liveMonitorData.StartSequenceSeq3;
                    startMonitorStatus = liveMonitorData.StartMonitorStatus;
                    break;
                case (int)TabNameType.NO:
                    startMonitorGrpId = userData.StartMonitorGroup;
                    startMonitorSequenceId = userData.StartMonitorSequence;
                    startMonitorStatus = userData.StartMonitorStatus;
                    break;
            }
            // Status 0 means start on a group; any other value means start on a sequence. For
            // example, on tab 2 with StartMonitorStatus 1 and StartSequenceSeq1 7, sequence 7 is
            // selected.
            if (startMonitorStatus == 0)
            {
                var treeViewItem = GetGroupTreeViewItem(GroupTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, startMonitorGrpId);
                if (treeViewItem != null)
                {
                    // Passing null event args runs the group click logic without a mouse event. If
                    // no item matches, nothing is selected.
                    GroupListBoxItem_PreviewMouseLeftButtonDown(treeViewItem, null);
                    if (ConstantManager.Lineup == ConstantManager.ProductLineup.KittenXP)
                    {
                        // Only on KittenXP, and only when this tab is selected, the master window
                        // switches to fullscreen and the live control is sent a fullscreen notice
                        // of 1 if it exists.
                        if (TabSelected)
                        {
                            (Window.GetWindow(this) as MasterWindow).SetFullscreenMode(true, ConstantManager.CallControls.INVALID);
                            if (_liveIP_Assist.WcfCtl != null)
                            {
                                _liveIP_Assist.WcfCtl.FullScreenNty(1);
                            }
                        }
                    }
                }
            }
            else
            {
                // The sequence branch looks in the sequence tree, not the group tree.
                var sequenceItem = GetSequenceTreeViewItem(SequenceTreeView.ItemsSource as IEnumerable<AsmTreeViewModel>, startMonitorSequenceId);
                if (sequenceItem != null)
                {
                    // This reuses the sequence click handler the same way as the group branch
                    // does. If no item matches, the call is skipped.
                    SequenceListBoxItem_PreviewMouseLeftButtonDown(sequenceItem, null);
                }
            }
        }
    }
}
