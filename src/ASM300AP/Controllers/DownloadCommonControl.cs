/*
 * Turns the operator's download choices into entries for a separate download queue process, and
 * keeps the download tree's camera and equipment icons in step with device status. For time-range
 * downloads, DownloadProcess turns the checked tree nodes into per-camera device records and
 * refuses option combinations the chosen recorders cannot serve. It then asks for a target folder,
 * expands each record into file names through the equipment's download command, optionally renames
 * them, and hands them to DownloadQueueing. The two SD paths build the same file records from rows
 * checked in an SD log grid and use the same queueing step. DownloadQueueing reaches the queue
 * through the DownloadQueueClientWcfCtrl singleton, connecting first when needed with a size
 * derived from the window scale. The last chosen folder is kept per instance, and a static flag
 * carries state through the recursive equipment icon update.
 */
using Lorvolin.Bus.Asx.FW.Account;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Dialogs;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Manager;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Properties;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Gui.GuiLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Lorvolin.Bus.Asx.Logic.Equipments;
using Lorvolin.Bus.Asx.Logic.Setting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers.DownloadCommonControl;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Controllers
{
    public class DownloadCommonControl
    {

        /// <summary>
        /// Owning content. Its DownloadTreeView supplies the tree that the icon methods walk, and
        /// Window.GetWindow on it finds the window used as dialog owner and scale source. The
        /// constructor does not check it for null.
        /// </summary>
        private OperationContent _ownerContent = null;
        public DownloadCommonControl(OperationContent owner)
        {
            _ownerContent = owner;
        }

        /// <summary>
        /// Pushes one DateTime into a date picker and three combo boxes by selected index, so each
        /// box must list its values from 0 upward in order. DownloadProcess later reads the hour
        /// back by index but the minute and second by item text, so those items must also read as
        /// the numbers themselves.
        /// </summary>
        public void SeDisplaytDateTime(DateTime dt, DatePicker DateDatePicker, ComboBox HourCmbBox, ComboBox MinCmbBox, ComboBox SecCmbBox)
        {
            SetDisplayDate(DateDatePicker, dt);
            SetDisplayHour(HourCmbBox, dt);
            SetDisplayMinute(MinCmbBox, dt);
            SetDisplaySecond(SecCmbBox, dt);
        }
        public void SetDisplayDate(DatePicker DateDatePiker, DateTime dt)
        {       
            // Only the date part goes to the picker; the time of day goes to the combo boxes.
            DateDatePiker.SelectedDate = dt.Date;
        }

        public void SetDisplayHour(ComboBox cb, DateTime dt)
        {
            // DateTime.Hour already lies in 0 to 23, so the guard passes and the selected index
            // becomes the hour; e.g. 14:05:09 selects index 14.
            int hour = Convert.ToInt32(dt.Hour);
            if (hour >= 0 && hour < 24)
            {
                cb.SelectedIndex = hour;
            }
        }

        public void SetDisplayMinute(ComboBox cb, DateTime dt)
        {
            // Same pattern as the hour: minute 5 selects index 5, which DownloadProcess later
            // reads back through the item text.
            int min = Convert.ToInt32(dt.Minute);
            if (min >= 0 && min < 60)
            {
                cb.SelectedIndex = min;
            }
        }

        public void SetDisplaySecond(ComboBox cb, DateTime dt)
        {
            // Second 9 selects index 9; as with the minute box, the item text must parse as that
            // same number.
            int sec = Convert.ToInt32(dt.Second);
            if (sec >= 0 && sec < 60)
            {
                cb.SelectedIndex = sec;
            }
        }
        public void SetDiaplayFormat(ComboBox cb, int index)
        {
            // Leaves the current selection untouched when the box is disabled or the index falls
            // outside the item list; e.g. index 3 on a three-item box is ignored.
            if (cb.IsEnabled && index >= 0 && index < cb.Items.Count)
            {
                cb.SelectedIndex = index;
            }
        }

        //--------------------------------
        // ビデオダウンロードCommon
        //--------------------------------
        private const string AM = "AM";
        private const string PM = "PM";
        /// <summary>
        /// Command names passed to EquipmentManager.QueryCommand. The plain and HTTP download names
        /// are cast to IFtpDownload and the two SD names to ICameraFtpDownload. The HTTP name is
        /// also read as a constant key in CreateDownloadFileInfos.
        /// </summary>
        private const string COMMAND_TYPE_DOWNLOAD = "Download";
        private const string COMMAND_TYPE_HTTP_DOWNLOAD = "HttpDownload";
        private const string COMMAND_TYPE_CAMERA_SDCGIDOWNLOAD = "SDMemoryCardCgiOperation";
        private const string COMMAND_TYPE_CAMERA_SDDOWNLOAD = "SDMemoryCardOperation";
        /// <summary>
        /// Serves as the connect argument in StartupConnect, where it equals the size
        /// DownloadQueueing derives for scale 1.0. It is also the page size in
        /// GetSelectFileList_S2_Amba, where a page of exactly this many records means another page
        /// is requested.
        /// </summary>
        private const int SEARCH_NUM = 100;
        /// <summary>
        /// Static, so one value is shared by every instance. It is true only while SetCameraIconAll
        /// is inside the subtree of the matching equipment node, which tells the nested calls to
        /// mark leaves.
        /// </summary>
        private static bool _checkEquipment = false;
        /// <summary>
        /// Last folder accepted in a folder dialog, preset as the starting folder of the next
        /// dialog on any of the three download paths.
        /// </summary>
        private string _downloadSelectedPath = "";
        /// <summary>
        /// Window scale last passed on to the queue process. The property compares it in whole
        /// percent, so 1.0 stands for a display size of 100.
        /// </summary>
        private double _downloadQueueDisplayScale = 1.0;

        //--------------------------------
        // ダウン
        //--------------------------------
        public static void StartupConnect()
        {
            // Connects only when a queue server exists and no connection is open, so once a
            // connection is open, repeated calls make no further Connect call.
            if (DownloadQueueClientWcfCtrl.Instance.IsExistServer)
            {
                if (!DownloadQueueClientWcfCtrl.Instance.IsConnected)
                {
                    DownloadQueueClientWcfCtrl.Instance.Connect(SEARCH_NUM);
                }
            }
        }

        public void DownloadProcess(TreeView DownloadTreeView, DatePicker StartDatePicker, ComboBox StartHourComboBox, ComboBox StartMinComboBox, ComboBox StartSecComboBox, DatePicker EndDatePicker, ComboBox EndHourComboBox, ComboBox EndMinComboBox, ComboBox EndSecComboBox,
            CheckBox ViewerCheckBox, CheckBox AudioCheckBox, CheckBox ReservedSDCheckBox, CheckBox FileNameChangeCheckBox, ComboBox FormatTypeComboBox)
        {
            // Logs the class and method name at debug level on entry; the other download methods
            // follow the same pattern.
            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + "()");       
            // Builds the range from the picker's date, the hour by selected index, and the minute
            // and second by item text. SelectedDate.Value throws when no date is picked and
            // Convert.ToInt32 throws on text that is not a number, so both pickers need a date and
            // the boxes need a selection.
            DateTime downloadFromDateTime = new DateTime((int)StartDatePicker.SelectedDate.Value.Year, (int)StartDatePicker.SelectedDate.Value.Month, (int)StartDatePicker.SelectedDate.Value.Day, 
                Convert.ToInt32(StartHourComboBox.SelectedIndex), Convert.ToInt32(StartMinComboBox.Text), Convert.ToInt32(StartSecComboBox.Text));
            DateTime downloadToDateTime = new DateTime((int)EndDatePicker.SelectedDate.Value.Year, (int)EndDatePicker.SelectedDate.Value.Month, (int)EndDatePicker.SelectedDate.Value.Day,
                Convert.ToInt32(EndHourComboBox.SelectedIndex), Convert.ToInt32(EndMinComboBox.Text), Convert.ToInt32(EndSecComboBox.Text));

            // CheckBox.IsChecked is a nullable bool; comparing with true treats both unchecked and
            // indeterminate as false.
            bool isViewerChecked = ViewerCheckBox.IsChecked == true;
            bool isAudioChecked = AudioCheckBox.IsChecked == true;
            bool isReservedSDChecked = ReservedSDCheckBox.IsChecked == true;
            bool isFileNameChecked = FileNameChangeCheckBox.IsChecked == true;
            // Passed on unchanged; CreateDownloadFileInfos casts it to the EXTENSION enum, so the
            // order of the box items must match that enum's values.
            int formatType = FormatTypeComboBox.SelectedIndex;
            DownLoadSettingModel downloadSetting = null;
            // The stored download setting supplies the download type passed on below. The property
            // is read without a null check, so the lookup must return a setting.
            ASDBRemoteObjectManager.Instance.ASDB.GetDownLoadSetting(ref downloadSetting);

            DownloadProcess(DownloadTreeView, downloadFromDateTime, downloadToDateTime, isViewerChecked, isAudioChecked, isReservedSDChecked, isFileNameChecked, formatType, downloadSetting.N3rDlMethodNx);
        }

        public void ResetDownloadTreeCameraIcon(int camID)
        {
            // ItemsSource is read as CheckTreeViewModel nodes; if it holds anything else the cast
            // gives null and the walk stops at once.
            var items = _ownerContent.DownloadTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>;
            ResetCameraIcon(items, camID);
        }
        /// <summary>
        /// Descends into every node that has children and compares only leaves. On the first
        /// matching leaf in a list it clears IsError and returns, which ends only that list. The
        /// caller's loop carries on, so a matching leaf under another branch is still cleared.
        /// Branch nodes keep their own IsError.
        /// </summary>
        private void ResetCameraIcon(IEnumerable<CheckTreeViewModel> items, int camID)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item.Items.Count > 0)
                {
                    ResetCameraIcon(item.Items, camID);
                }
                else
                {
                    if (item.CameraID == camID)
                    {
                        item.IsError = false;
                        return;
                    }      
                }
            }
          }

        public void SetCameraIcon(int cameraId, bool error)
        {
            var items = _ownerContent.DownloadTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>;
            SetCameraIcon(items, cameraId, error);
            
        }
        /// <summary>
        /// Unlike ResetCameraIcon, continue keeps scanning after a match, so every leaf with this
        /// camera ID gets the new state. Branch nodes are only descended and are not marked
        /// themselves.
        /// </summary>
        private void SetCameraIcon(IEnumerable<CheckTreeViewModel> items, int cameraId, bool error)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item.Items.Count > 0)
                {
                    SetCameraIcon(item.Items, cameraId, error);
                }
                else
                {
                    if (item.CameraID == cameraId)
                    {
                        item.IsError = error;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Marks a whole equipment subtree. E.g. for equipment 5 with cameras A and B,
        /// SetCameraIconAll(5, true) sets A, B and the equipment node itself to error.
        /// </summary>
        public void SetCameraIconAll(int equipmentId, bool error)
        {
            var items = _ownerContent.DownloadTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>;
            SetCameraIconAll(items, equipmentId, error);

        }
        /// <summary>
        /// The first node whose EquipmentID matches turns the static flag on, so the nested call
        /// marks every leaf below it. That node's own IsError is set after its children, then the
        /// flag is cleared. Outside such a subtree, leaves are left alone. While the flag is on, a
        /// nested node with the same ID is not treated as a new root, so inner branch nodes are
        /// descended but not marked.
        /// </summary>
        private void SetCameraIconAll(IEnumerable<CheckTreeViewModel> items, int equipmentId, bool error)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item.EquipmentID == equipmentId && !_checkEquipment)
                {
                    _checkEquipment = true;
                    SetCameraIconAll(item.Items, equipmentId, error);
                    item.IsError = error;
                    _checkEquipment = false;
                }
                else
                {
                    if (item.Items.Count > 0)
                    {
                        SetCameraIconAll(item.Items, equipmentId, error);
                    }
                    else
                    {
                        // Reached only for leaves; the flag tells whether this leaf lies under the
                        // matching equipment node.
                        if (_checkEquipment)
                        {
                            item.IsError = error;
                            continue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// IDs of zero or below are ignored and no tree walk is made for them.
        /// </summary>
        public void UpdateEquipmentIcon(int equipmentId, FailOverStatus status)
        {
            if (equipmentId > 0)
            {
                var items = _ownerContent.DownloadTreeView.ItemsSource as IEnumerable<CheckTreeViewModel>;
                UpdateEquipmentIcon(items, equipmentId, status);
            }
        }
        /// <summary>
        /// A matching node gets all four icon properties from ResourceAssistant, whether it is a
        /// branch or a leaf. Branches are descended even when they do not match, so matches at any
        /// depth are updated. The expanded icons reuse the normal and selected images.
        /// </summary>
        private void UpdateEquipmentIcon(IEnumerable<CheckTreeViewModel> items, int equipmentId, FailOverStatus status)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                if (item.Items.Count > 0)
                {
                    if (item.EquipmentID == equipmentId)
                    {
                        item.Icon = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        item.IconExpanded = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        
                    }
                    UpdateEquipmentIcon(item.Items, equipmentId, status);
                }
                else
                {
                    if (item.EquipmentID == equipmentId)
                    {
                        item.Icon = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelected = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                        item.IconExpanded = ResourceAssistant.GetEquipmentIcon(equipmentId, status);
                        item.IconSelectionExpanded = ResourceAssistant.GetEquipmentSelectedIcon(equipmentId, status);
                    }
                }
            }
        }

        /// <summary>
        /// ・通常のダウンロード
        /// </summary>
        /// <param name="DownloadTarget"></param>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <param name="isViewerChecked"></param>
        /// <param name="isAudioChecked"></param>
        /// <param name="isSDChecked"></param>
        /// <param name="isFileNameChecked"></param>
        /// <param name="formatType"></param>
        /// <param name="downloadType"></param>
        /// <param name="downloadPath"></param>
        /// <param name="isQuickDownload"></param>
        public void DownloadProcess(ItemsControl DownloadTarget, DateTime fromDateTime, DateTime toDateTime, bool isViewerChecked, bool isAudioChecked, bool isSDChecked,
            bool isFileNameChecked, int formatType, int downloadType, string downloadPath = null, bool isQuickDownload = false)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + "()");
            // Caps the span at 1440 minutes, one day. From 10:00:00 to 10:00:00 the next day is
            // accepted; to 10:00:01 the next day is refused with a warning and nothing is queued.
            if (fromDateTime.AddMinutes(1440) < toDateTime)
            {
                MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_START_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // デバイス選択の条件をチェック
            var downloadList = new List<DownloadDeviceInfo>();
            // deviceCount counts recorders that contributed cameras and, after folder handling,
            // distinct equipment IDs. equipmentID remembers the last such recorder, and
            // isFolderCheck records whether any checked top-level node was a folder.
            int deviceCount = 0;
            int equipmentID = 0;
            bool isFolderCheck = false;
            // Only top-level nodes are read here; their children are reached through the recorder
            // branch below or through the recursive folder helper. Every entry must be a
            // CheckTreeViewModel, or the foreach cast throws.
            foreach (CheckTreeViewModel deviceItem in DownloadTarget.ItemsSource)
            {
                if (deviceItem.IsChecked == true)
                {
                    // A node with an equipment ID and no camera ID is treated as a recorder. Each
                    // of its checked cameras becomes one record whose Index is this recorder's
                    // position among checked recorders; e.g. the second checked recorder gives its
                    // cameras Index 1.
                    if (deviceItem.EquipmentID != 0 && deviceItem.CameraID == 0)
                    {
                        int subDeviceCount = 0;
                        foreach (CheckTreeViewModel subDeviceItem in deviceItem.Items)
                        {
                            if (subDeviceItem.IsChecked)
                            {
                                CameraModel cameraModel = null;
                                // The camera record supplies the channel number that is later sent
                                // with the file-name query.
                                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(subDeviceItem.CameraID, ref cameraModel);
                                var downloadDeviceInfo = new DownloadDeviceInfo()
                                {
                                    Index = deviceCount,
                                    CatalogName = "",
                                    EquipmentID = deviceItem.EquipmentID,
                                    RecorderName = deviceItem.Title,
                                    CameraID = subDeviceItem.CameraID,
                                    CameraCH = cameraModel.ChannelId,
                                    CameraName = subDeviceItem.Title,
                                    ASR500AudioError = false,
                                };
                                downloadList.Add(downloadDeviceInfo);
                                subDeviceCount++;
                            }
                        }
                        // A checked recorder with no checked camera stops the whole process with a
                        // warning, even when other checked nodes are valid.
                        if (subDeviceCount > 0)
                        {
                            deviceCount++;
                            equipmentID = deviceItem.EquipmentID;
                        }
                        else
                        {
                            MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_CAMERA_NONE, MainAPResource.MF_MSG_DOWNLOAD_CAMERA_NONE_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    else if (deviceItem.CameraID != 0)
                    {
                        // A camera checked directly at top level is resolved through its camera
                        // record. It keeps Index 0 and does not add to deviceCount, and an
                        // equipment-and-camera pair already in the list is not added twice.
                        var downloadDeviceInfo = GetDownloadDeviceInfoOfFolder(deviceItem);
                        if (downloadDeviceInfo != null)
                        {
                            bool addList = true;
                            foreach (var download in downloadList)
                            {
                                if (downloadDeviceInfo.EquipmentID == download.EquipmentID &&
                                    downloadDeviceInfo.CameraID == download.CameraID)
                                {
                                    addList = false;
                                    break;
                                }
                            }
                            if (addList)
                                downloadList.Add(downloadDeviceInfo);
                        }
                    }
                    else
                    {
                        // フォルダがチェックされている場合
                        isFolderCheck = true;
                        // Collects checked cameras at any depth under the folder into the same
                        // list, skipping equipment-and-camera pairs already present.
                        downloadList = GetDownloadDeviceInfoListOfFolder(deviceItem.Items, downloadList);
                    }
                }
            }

            // フォルダチェック時の録画装置の選択とデバイスのインデックス再割り当て
            if (isFolderCheck)
            {
                // Gives each distinct equipment ID one index in first-seen order, continuing from
                // deviceCount, and renumbers entries from recorder nodes too. E.g. with
                // deviceCount 1 and entries for equipment 5, 5 and 7, equipment 5 gets 1 and 7
                // gets 2, leaving deviceCount at 3.
                Dictionary<int, int> deviceDic = new Dictionary<int, int>();
                foreach (var curDevice in downloadList)
                {
                    if (!deviceDic.ContainsKey(curDevice.EquipmentID))
                    {
                        deviceDic.Add(curDevice.EquipmentID, deviceCount);
                        deviceCount++;
                    }
                    curDevice.Index = deviceDic[curDevice.EquipmentID];
                }
                // 単一証していたらサーバー名を設定
                if (deviceCount == 1)
                {
                    // With exactly one recorder in total, its ID is taken from the first entry so
                    // that the single-server checks below can load it.
                    equipmentID = downloadList[0].EquipmentID;
                }
            }

            // 単一サーバーの場合のチェック
            if (deviceCount == 1)
            {
                // These catalog name checks run only when exactly one recorder is involved, and
                // they refuse option combinations that device type cannot serve. With several
                // recorders, unsupported devices are dropped or refused one by one in the next
                // loop instead. equipmentInfo is used without a null check, so the lookup must
                // succeed.
                EquipmentModel equipmentInfo = null;
                if (equipmentID != 0)
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(equipmentID, ref equipmentInfo);

                // ダウンロード設定＆デバイスタイプによるダウンロード可否判定
                if (isAudioChecked)
                {
                    // For the network-disk catalog name, a quick download silently drops audio and
                    // continues, while a normal download is refused with a message.
                    if (string.Compare(equipmentInfo.CatalogName, "ND300") == 0)
                    {
                        if (isQuickDownload)
                        {
                            isAudioChecked = false;
                        }
                        else
                        {
                            //「音声ダウンロードが選択されていますが、NetworkDiskではダウンロードできません。」
                            MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_AUDIO_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                    // Same rule for the VI catalog name. isAudioChecked is changed only in this
                    // method, and that changed value is what later reaches the file-name query and
                    // the queue.
                    if (string.Compare(equipmentInfo.CatalogName, "VI") == 0)
                    {
                        if (isQuickDownload)
                        {
                            isAudioChecked = false;
                        }
                        else
                        {
                            //「音声ダウンロードが選択されていますが、VIサーバーではダウンロードできません。」
                            MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_VISERVER_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);

                            return;
                        }
                    }
                }
                // With the SD option, the listed catalog names are refused outright; for any other
                // type, asking for audio at the same time is refused.
                if (isSDChecked)
                {
                    if (string.Compare(equipmentInfo.CatalogName, "HD300") == 0
                        || string.Compare(equipmentInfo.CatalogName, "HD600") == 0
                        || string.Compare(equipmentInfo.CatalogName, "NV200") == 0)
                    {
                        //「ネットワークカメラのSDカードが指定されました。ネットワークカメラからSDカードをダウンロードできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_SD_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else if (string.Compare(equipmentInfo.CatalogName, "ASR500") == 0)
                    {
                        //「ASR500のSDカードが指定されました。ダウンロードできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_ASR500_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else if (string.Compare(equipmentInfo.CatalogName, "VI") == 0)
                    {
                        //「VIサーバーのSDカードが指定されました。ダウンロードできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_VISERVER_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    else if (isAudioChecked)
                    {
                        //「SDダウンロードで音声ダウンロードが指定されました。音声はダウンロードできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_AUDIO_SD_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }
                // The viewer option is refused for the two catalog names checked here.
                if (isViewerChecked)
                {
                    if (string.Compare(equipmentInfo.CatalogName, "ASR500") == 0)
                    {
                        //「ASR500が指定されました。ビューワのダウンロードはできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_ASR500_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);

                        return;
                    }
                    else if (string.Compare(equipmentInfo.CatalogName, "VI") == 0)
                    {
                        //「VIサーバーが指定されました。ビューワのダウンロードはできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_VISERVER_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);

                        return;
                    }
                }
            }

            // ダウンロード設定＆デバイスタイプによるダウンロード可否判定及びダウンロードリストアップ
            var optionalDownloadList = new List<DownloadDeviceInfo>();
            // Maps a recorder Index to that recorder's IP address. Cameras of one recorder share
            // an entry, so Count is the number of recorders kept. CreateDownloadFileInfos uses it
            // to decide how to shape file names.
            var recorderList = new Dictionary<int, string>();
            // Set when any device, kept or skipped, carries the VI catalog name; it triggers the
            // waiting confirmation below.
            bool includeVIServer = false;

            foreach (var device in downloadList)
            {
                EquipmentModel equipmentInfo = null;
                // Each record's equipment is loaded again and used without a null check, so every
                // record needs a nonzero equipment ID that resolves.
                if (device.EquipmentID != 0)
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(device.EquipmentID, ref equipmentInfo);

                if (string.Compare(equipmentInfo.CatalogName, "VI") == 0)
                {
                    includeVIServer = true;
                }

                // In SD mode, devices whose catalog name cannot serve SD are skipped without a
                // message, so a mixed selection downloads only from the others. Audio together
                // with SD still refuses the whole run.
                if (isSDChecked)
                {
                    if (string.Compare(equipmentInfo.CatalogName, "HD300") == 0
                        || string.Compare(equipmentInfo.CatalogName, "HD600") == 0
                        || string.Compare(equipmentInfo.CatalogName, "NV200") == 0
                        || string.Compare(equipmentInfo.CatalogName, "ASR500") == 0
                        || string.Compare(equipmentInfo.CatalogName, "VI") == 0
                        )
                    {
                        continue;
                    }
                    if (isAudioChecked)
                    {
                        //「SDダウンロードで音声ダウンロードが指定されました。音声はダウンロードできません。処理を中止します。」
                        MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_AUDIO_SD_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                }

                // CatalogName is filled in here after being left empty when the record was made;
                // CreateDownloadFileInfos reads it to decide whether to keep the camera channel.
                device.CatalogName = equipmentInfo.CatalogName;
                optionalDownloadList.Add(device);
                // Indexer assignment, so a second camera of the same recorder overwrites the same
                // entry with the same address.
                recorderList[device.Index] = equipmentInfo.IPAddress;
            }
            if (optionalDownloadList.Count <= 0)
            {
                // 注意：SDが指定されていない場合ここに入ることは無い
                // ASR500が指定されていた場合
                //「SDダウンロードを指定しましたが、個別カメラが選択されていません。処理を中止します。」
                MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_SD_ERR, MainAPResource.MF_MSG_DOWNLOAD_START_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // ＶＩサーバーのダウンロード待機確認
            if (includeVIServer && !isQuickDownload && MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_VISERVER_ASERT, MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                // Cancel on the waiting confirmation for VI devices ends the process before any
                // folder is chosen; quick downloads are not asked.
                return;
            }


            // 保存先の確認
            var downloadFileInfoList = new List<DownloadFileInfo>();
            // Without a given path, the operator picks a folder in a loop. Cancelling the dialog
            // ends the process. When CreateDownloadFileInfos reports cancel, such as a refused
            // overwrite or a failed name check, the dialog opens again for another folder. The
            // folder is remembered as soon as it is accepted, before its files are checked.
            if (downloadPath == null)
            {
                bool dlg_loop = true;
                while (dlg_loop)
                {
                    using (var download_folder_dialog = new System.Windows.Forms.FolderBrowserDialog())
                    {
                        download_folder_dialog.Description = MainAPResource.MF_ETC_DOWNLOAD_FOLDER;
                        download_folder_dialog.SelectedPath = _downloadSelectedPath;

                        if (download_folder_dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        {
                            dlg_loop = false;
                            return;
                        }

                        _downloadSelectedPath = download_folder_dialog.SelectedPath;
                        dlg_loop = CreateDownloadFileInfos( optionalDownloadList, recorderList, fromDateTime, toDateTime, isAudioChecked, isSDChecked, formatType,
                                        download_folder_dialog.SelectedPath, isFileNameChecked, ref downloadFileInfoList, downloadType);
                    }
                }
            }
            else if (CreateDownloadFileInfos(optionalDownloadList, recorderList, fromDateTime, toDateTime, isAudioChecked, isSDChecked, formatType,
                                        downloadPath, isFileNameChecked, ref downloadFileInfoList, downloadType))
            {
                // With a given path there is no retry: a cancel result from
                // CreateDownloadFileInfos ends the process.
                return;
            }

            // 保存ファイル名の確認
            if (isFileNameChecked && optionalDownloadList.Count == 1 && downloadFileInfoList.Count > 0)
            {
                // Renaming is offered only for a single device with at least one file, the same
                // case in which CreateDownloadFileInfos skipped its overwrite question. A
                // cancelled rename dialog ends the process without queueing.
                if (!ChangeSaveFileNames( downloadFileInfoList))
                    return;
            }

            // ダウンロードキューイング
            DownloadQueueing(downloadFileInfoList, isViewerChecked, isAudioChecked, isSDChecked, null, "" ,"", isFileNameChecked);
        }


        /// <summary>
        /// Queues a given list of file names for one recorder and camera without the selection
        /// checks of DownloadProcess. Each name becomes both the download name and the save name in
        /// downloadPath. The download type comes from the stored download setting, and CameraCH
        /// stays at its default.
        /// </summary>
        public void DownloadProcessReport(Collection<string> downloadFilesName, int equipmentID, string recorderName, string CameraName, bool isViewerChecked, 
            bool isAudioChecked, bool isSDChecked, int formatType, bool nameChanged, string downloadPath = null)
        {
            var downloadFileInfoList = new List<DownloadFileInfo>();

            DownLoadSettingModel downloadSetting = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetDownLoadSetting(ref downloadSetting);

            for (int i = 0; i < downloadFilesName.Count; i++)
            {
                var downloadFileInfo = new DownloadFileInfo()
                {
                    EquipmentID = equipmentID,
                    DirPath = downloadPath,
                    DownloadFileName = downloadFilesName[i],
                    SaveFileName = downloadFilesName[i],
                    RecorderName = recorderName,
                    CameraName = CameraName,
                    FormatType = formatType,
                    ASR500AudioError = false,
                    DownloadType = downloadSetting.N3rDlMethodNx,
                };
                downloadFileInfoList.Add(downloadFileInfo);
            }

            // ダウンロードキューイング
            DownloadQueueing(downloadFileInfoList, isViewerChecked, isAudioChecked, isSDChecked, null, "","", nameChanged);

        }

        /// <summary>
        /// Expands each device record into the files that cover the time range. It returns true
        /// when the operator cancelled or a name check failed, after which the caller either
        /// reopens the folder dialog or stops. The list is cleared first and may be left partly
        /// filled on cancel. Devices whose command query does not succeed, or that have no
        /// recordings in the range, add nothing.
        /// </summary>
        private bool CreateDownloadFileInfos(List<DownloadDeviceInfo> downloadList, Dictionary<int, string> recorderList, DateTime fromDateTime, DateTime toDateTime,
            bool isAudioChecked, bool isSDChecked, int formatType, string selectedPath, bool isFileNameChecked, ref List<DownloadFileInfo> downloadFileInfoList, int downloadType)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + "()");
            
            if (downloadFileInfoList != null)
                downloadFileInfoList.Clear();
            bool isCancel = false;
            bool isRepitionCheck = false;
            foreach (var device in downloadList)
            {
                int equipmentID = device.EquipmentID;
                int[] cameraCH = new int[] { device.CameraCH };
                // Times are converted per equipment, so each recorder receives the range in its
                // own AsDateTime form.
                AsDateTime download_from = EquipmentManager.ToAsDateTime(device.EquipmentID, fromDateTime);
                AsDateTime download_to = EquipmentManager.ToAsDateTime(device.EquipmentID, toDateTime);

                // The plain command is the default. The HTTP one is used only when the HSMode
                // constant is "1" or the HttpDownload constant is nonzero, and the equipment also
                // reports support for that command.
                string downloadCommandType = COMMAND_TYPE_DOWNLOAD;
                if ((ConstantManager.Instance.GetAsString("HSMode") == "1") ||
                     (ConstantManager.Instance.GetAsInt(COMMAND_TYPE_HTTP_DOWNLOAD) != 0))
                {
                    if (EquipmentManager.Instance.IsQueryCommand(equipmentID, COMMAND_TYPE_HTTP_DOWNLOAD))
                    {
                        downloadCommandType = COMMAND_TYPE_HTTP_DOWNLOAD;
                    }
                }

                CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(equipmentID, downloadCommandType);
                if (commandInfo.CommandStatus == CommandStatus.SUCCESS)
                {
                    IFtpDownload ownerComponent = (IFtpDownload)commandInfo.Command;
                    // formatType is cast straight to EXTENSION; equipment that cannot deliver MP4
                    // falls back to N3R whatever format was chosen.
                    EXTENSION downloadExtension = (EXTENSION)formatType;
                    if (!DeviceSettingAssistant.IsMp4DownloadableDevice(equipmentID))
                    {
                        downloadExtension = EXTENSION.N3R;
                    }
                    // The query covers the single channel in cameraCH and includes audio when
                    // isAudioChecked is set. ChangeSaveFileNames later numbers media names and
                    // .n3a names separately.
                    Collection<string> outDownloadList = ownerComponent.GetDownloadFileNames(cameraCH, download_from, download_to, isAudioChecked, downloadExtension);

                    // 録画が0件の場合、早抜け
                    if (outDownloadList.Count == 0)
                        continue;

                    // パス無しファイル名を取得
                    string tmpFileName = outDownloadList[0];
                    // Finds the prefix before the third underscore from the end of the first name.
                    // E.g. "REC_01_02_03.n3r" has underscores at 3, 6 and 9, so the prefix is
                    // "REC". The first name needs at least three underscores, and its prefix
                    // length is applied to every name.
                    int lastIndex = tmpFileName.LastIndexOf("_");
                    lastIndex = tmpFileName.LastIndexOf("_", lastIndex - 1);
                    lastIndex = tmpFileName.LastIndexOf("_", lastIndex - 1);
                    string fileNameWithoutPath = tmpFileName.Substring(0, lastIndex);
                    // With one recorder, the prefix and its underscore are cut from every name, so
                    // "REC_01_02_03.n3r" becomes "01_02_03.n3r".
                    if (recorderList.Count == 1)
                    {
                        for (int i = 0; i < outDownloadList.Count; i++)
                        {
                            outDownloadList[i] = outDownloadList[i].Substring(fileNameWithoutPath.Length + 1);
                        }
                    }
                    else
                    {
                        // With several recorders, the prefix is compared with the addresses of
                        // recorders at lower indexes. If cnt earlier ones match, "(cnt+1)" is
                        // inserted after the prefix; e.g. a second recorder with the same address
                        // turns "REC_01_02_03.n3r" into "REC(2)_01_02_03.n3r", keeping the two
                        // recorders' files apart in one folder.
                        int cnt = 0;
                        for (int i = 0; i < device.Index; i++)
                        {
                            if (recorderList.ContainsKey(i) && recorderList[i] == fileNameWithoutPath)
                            {
                                cnt++;
                            }
                        }
                        if (cnt > 0)
                        {
                            string tmpStr = (cnt + 1).ToString();
                            for (int j = 0; j < outDownloadList.Count; j++)
                            {
                                outDownloadList[j] = outDownloadList[j].Insert(fileNameWithoutPath.Length, "(" + tmpStr + ")");
                            }
                        }
                    }

                    // 保存フォルダーにおける重複チェック
                    // 警告アリで停止では、他のサーバー分が正常に動作しない可能性がある為
                    int retVal = 0;
                    // A result of 1 means a name already exists in the folder and -1 that the
                    // names could not be built; any other value continues without asking.
                    retVal = ownerComponent.CheckFileNameINFolder(outDownloadList, selectedPath, isSDChecked);
                    //確認
                    if (retVal == 1)
                    {
                        // The overwrite question is asked at most once per call. It is skipped for
                        // a single device with renaming on, because ChangeSaveFileNames checks for
                        // existing files after the new name is chosen. OK accepts overwriting for
                        // the remaining devices as well; Cancel stops with a cancel result.
                        if (!isRepitionCheck && (downloadList.Count > 1 || !isFileNameChecked))
                        {
                            if (MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_REPETITION_ERR, MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) == MessageBoxResult.OK)
                            {
                                isRepitionCheck = true;
                            }
                            else
                            {
                                isCancel = true;
                                break;
                            }
                        }
                    }
                    else if (retVal == -1)
                    {
                        //ファイル名作成失敗Alert
                        MessageBox.Show(MainAPResource.BURN_FAILES, MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                        // A failed name check shows an error and also returns cancel, so with a
                        // dialog-chosen folder the operator is asked for another folder.
                        isCancel = true;
                        break;
                    }

                    for (int i = 0; i < outDownloadList.Count; i++)
                    {
                        // One record per file name, with the shaped name as both download and save
                        // name. The channel is kept only when the device's catalog name contains
                        // the multisensor marker; otherwise 0 is sent.
                        var downloadFileInfo = new DownloadFileInfo()
                        {
                            EquipmentID = device.EquipmentID,
                            DirPath = selectedPath,
                            DownloadFileName = outDownloadList[i],
                            SaveFileName = outDownloadList[i],
                            RecorderName = device.RecorderName,
                            CameraName = device.CameraName,
                            CameraCH = device.CatalogName.Contains("MULTISENSOR_CAMERA") ? device.CameraCH : 0,
                            FormatType = formatType,
                            ASR500AudioError = device.ASR500AudioError,
                            DownloadType = downloadType,
                        };
                        downloadFileInfoList.Add(downloadFileInfo);
                    }
                }
            }
            return isCancel;
        }

        /// <summary>
        /// Asks for one base name and derives every save name from it, returning false when the
        /// operator cancels the name dialog. The dialog is sized by the owner window's scale,
        /// centred on it, and starts with the name last entered, so the operator can retry after
        /// refusing an overwrite.
        /// </summary>
        private bool ChangeSaveFileNames(List<DownloadFileInfo> downloadFileInfoList)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + "()");

            //SaveFileNames作成処理
            Window _downloadReNameWindow = Window.GetWindow(_ownerContent);
            var viewModel = _downloadReNameWindow.DataContext as AsmWindowViewModel;
            var scaleX = 1.0;
            var scaleY = 1.0;
            if (viewModel != null)
            {
                scaleX = viewModel.ScaleX;
                scaleY = viewModel.ScaleY;
            }
            // The first file's save name without its extension is the initial suggestion.
            string defaultName = Path.GetFileNameWithoutExtension(downloadFileInfoList[0].SaveFileName);
            List<string> savefiles;
            while (true)
            {
                // A new window is built on each pass because a closed WPF window cannot be shown
                // again.
                var DownloadReNameWindow = new DownloadReNameWindow();

                DownloadReNameWindow.Owner = _downloadReNameWindow;
                DownloadReNameWindow.DataContext = _downloadReNameWindow.DataContext;

                DownloadReNameWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                DownloadReNameWindow.ShowActivated = true;
                // Width and Height are multiplied from the fresh window's own defaults, so the
                // scale does not compound across passes.
                DownloadReNameWindow.Width *= scaleX;
                DownloadReNameWindow.Height *= scaleY;
                DownloadReNameWindow.FileName = defaultName;

                if (DownloadReNameWindow.ShowDialog() != true)
                    return false;

                defaultName = DownloadReNameWindow.FileName;
                savefiles = new List<string>();
                // Media and audio files are numbered separately: for base name X and files a.n3r,
                // b.n3r and c.n3a, the names are X.n3r, X(2).n3r and X.n3a. The extension test is
                // case-sensitive and only these four extensions produce a name, so each file needs
                // one of them for names and files to line up by position below.
                int mediaCnt = 1;
                int audioCnt = 1;
                foreach (var save in downloadFileInfoList)
                {
                    string extension = Path.GetExtension(save.SaveFileName);
                    if (string.Compare(extension, ".n3r") == 0
                        || string.Compare(extension, ".mp4") == 0
                        || string.Compare(extension, ".avi") == 0)
                    {
                        if (mediaCnt == 1)
                            savefiles.Add(Path.Combine(save.DirPath, string.Format("{0}{1}", defaultName, Path.GetExtension(save.SaveFileName))));
                        else
                            savefiles.Add(Path.Combine(save.DirPath, string.Format("{0}({2}){1}", defaultName, Path.GetExtension(save.SaveFileName), mediaCnt)));
                        mediaCnt++;
                    }
                    if (string.Compare(extension, ".n3a") == 0)
                    {
                        if (audioCnt == 1)
                            savefiles.Add(Path.Combine(save.DirPath, string.Format("{0}{1}", defaultName, Path.GetExtension(save.SaveFileName))));
                        else
                            savefiles.Add(Path.Combine(save.DirPath, string.Format("{0}({2}){1}", defaultName, Path.GetExtension(save.SaveFileName), audioCnt)));
                        audioCnt++;
                    }
                }
                // Any existing target asks for overwrite confirmation: OK keeps the names, and
                // Cancel loops back to the name dialog.
                var overwrite = false;
                foreach (var chk in savefiles)
                {
                    if (File.Exists(chk))
                    {
                        overwrite = true;
                        break;
                    }
                }
                if (!overwrite ||
                    MessageBox.Show(MainAPResource.MF_MSG_DOWNLOAD_REPETITION_ERR, MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) == MessageBoxResult.OK)
                {
                    break;
                }
                savefiles.Clear();
            }

            // Save names are assigned by position and reduced to the bare file name, since DirPath
            // already holds the folder.
            for (int i = 0; i < downloadFileInfoList.Count; i++)
            {
                downloadFileInfoList[i].SaveFileName = Path.GetFileName(savefiles[i]);
            }
            savefiles.Clear();
            return true;
        }


        /// <summary>
        /// Sends each file record to the queue process. downloadList is null for ordinary
        /// downloads. For SD downloads it must line up with the file list, because entry i is sent
        /// alone with file i. uid and channel are passed through unchanged for every record.
        /// </summary>
        public void DownloadQueueing(List<DownloadFileInfo> downloadFileInfoList, bool isViewer, bool isAudio, bool isReservedSD,
            Collection<SDDownloadInfo> downloadList, string uid,string channel, bool nameChanged)
        {
            APLog.Print("ASM300Ap", APLog.LogLevel.DEBUG, MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + "()");
            
            var downloadQueueWcfCtrl = DownloadQueueClientWcfCtrl.Instance;

            // ダウンロードキューイングの起動
            if (downloadQueueWcfCtrl.IsNeedConnect)
            {
                // Connecting needs the owning window for its scale; without one the method returns
                // and nothing is queued.
                var window = Window.GetWindow(_ownerContent);
                if (window == null)
                    return;

                var viewModel = window.DataContext as AsmWindowViewModel;
                if (viewModel != null)
                {
                    // Going through the property may also start the background size notification
                    // when the whole-percent scale changed.
                    DownloadQueueDisplayScale = viewModel.ScaleX;
                }
                // The connect argument is the scale in whole percent; e.g. ScaleX 1.25 gives 125.
                int w = (int)(100 * DownloadQueueDisplayScale);
                downloadQueueWcfCtrl.Connect(w);
            }

            #region ダウンロードキューイング実施中操作

            // ダウンロードキューイングに要求できる件数
            int requireCount = downloadFileInfoList.Count;

            //キューイング済み件数、キューイングの最大件数
            int countQueueing = 0;
            // SvQueueingCountReq fills these with the entries already queued and the queue
            // maximum. The check below compares the request size with the maximum.
            int maxCountQueueing = 0;

            // キューイング数を取得
            // キューイング中の制御はここ以外に記載する必要は無い
            //   キューイング中の制御はDownloadQueueing側で実施するため
            downloadQueueWcfCtrl.SvQueueingCountReq(out countQueueing, out maxCountQueueing);

            // ダウンロードキューイングに入りきらない場合
            if (maxCountQueueing < requireCount)
            {
                // “ダウンロードキューイングの最大数を超える為、ダウンロードキューイングに入りません。”
                string msg = Resources.DOWNLOAD_0001;
                string title = Resources.COMMON_0005;
                MessageBox.Show(msg, title, MessageBoxButton.OK, MessageBoxImage.Information);
                // A request larger than the maximum is refused as a whole with an information
                // message, so nothing is partly queued.
                return;
            }

            // 要求を送る
            int loopCount = 0;
            foreach (var downloadFileInfo in downloadFileInfoList)
            {
                // tmpName is the save name sent to the queue, while DownloadFileName stays the
                // name on the device.
                string tmpName = string.Empty;
                string recorderIPAdd = string.Empty;
                EquipmentModel equipmentInfo = new EquipmentModel();
                // フォルダー分け機能ONの時はフォルダー名を変更して登録
                if (ConstantManager.Instance.GetAsInt("MultiDownloadFolder") == 1)
                {
                    // When the MultiDownloadFolder constant is 1, every occurrence of the
                    // equipment's IPAddress followed by "_" is removed from the save name; e.g.
                    // "ADDR_file.mp4" becomes "file.mp4" when IPAddress is "ADDR".
                    ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(downloadFileInfo.EquipmentID, ref equipmentInfo);
                    recorderIPAdd = equipmentInfo.IPAddress;
                    tmpName = downloadFileInfo.SaveFileName.Replace(recorderIPAdd + "_", "");
                }
                else
                {
                    tmpName = downloadFileInfo.SaveFileName;
                }

                // Ordinary downloads pass the null list through unchanged.
                if (downloadList == null)
                {
                    downloadQueueWcfCtrl.SvDownloadInformationNty(downloadFileInfo.EquipmentID, downloadFileInfo.DirPath, downloadFileInfo.DownloadFileName,
                                             isViewer, isAudio, isReservedSD, downloadFileInfo.ASR500AudioError, tmpName, downloadFileInfo.RecorderName, downloadFileInfo.CameraName, downloadFileInfo.FormatType, downloadList, uid,
                                             channel,nameChanged,downloadFileInfo.CameraCH,downloadFileInfo.DownloadType);
                }
                else
                {
                    // SD downloads get a one-element collection holding the SD entry at the same
                    // position as this file, so the SD list must be at least as long as the file
                    // list.
                    var tmpDLlist = new Collection<SDDownloadInfo>();
                    tmpDLlist.Add(downloadList[loopCount]);

                    downloadQueueWcfCtrl.SvDownloadInformationNty(downloadFileInfo.EquipmentID, downloadFileInfo.DirPath, downloadFileInfo.DownloadFileName,
                                             isViewer, isAudio, isReservedSD, downloadFileInfo.ASR500AudioError, tmpName, downloadFileInfo.RecorderName, downloadFileInfo.CameraName, downloadFileInfo.FormatType, tmpDLlist, uid,
                                             channel,nameChanged,downloadFileInfo.CameraCH,downloadFileInfo.DownloadType);
                }
                loopCount++;
            }
            #endregion
        }

        #region ダウンロード関連

        /// <summary>
        /// Routes a new scale through the property, so the queue is told only when the
        /// whole-percent size changes.
        /// </summary>
        public void ChangeDownloadQueueDisplaySize(double scale)
        {
            DownloadQueueDisplayScale = scale;
        }

        //--------------------------------
        // プロパティ
        //--------------------------------
        public double DownloadQueueDisplayScale
        {
            get
            {
                return _downloadQueueDisplayScale;
            }
            set
            {
                // Compares truncated percentages. From 1.0 to 1.004, both give 100 and the new
                // value is not even stored; from 1.0 to 1.25, 100 differs from 125 and the update
                // goes ahead.
                int current = (int)(100 * _downloadQueueDisplayScale);
                int next = (int)(100 * value);
                if (current != next)
                {
                    _downloadQueueDisplayScale = value;
                    // The notification runs as a task with the percentage passed as state, and the
                    // setter returns without waiting for the connect or the message. When no queue
                    // server exists, the task sends nothing.
                    Task tsk = Task.Factory.StartNew((object state) =>
                    {
                        var display_size = (int)state;
                        if (DownloadQueueClientWcfCtrl.Instance.IsExistServer)
                        {
                            if (!DownloadQueueClientWcfCtrl.Instance.IsConnected)
                            {
                                DownloadQueueClientWcfCtrl.Instance.Connect(display_size);
                            }
                            DownloadQueueClientWcfCtrl.Instance.SvDisplaySizeNty(display_size);
                        }
                    }, next);
                }
            }
        }
        #endregion
        #region SDダウンロード関連
        //---------------------------------------------------------------------------------
        //	機能		：SDカードダウンロード開始処理(SDログ一覧からのダウン) NewSD用
        //	注意		：
        //	引数		：
        //　戻り値	：
        //---------------------------------------------------------------------------------
        public int NewSDDownloadProcess(DataGrid dgvAlarm, List<LogListInfo> logAllListInfo, int sdslot_mode, ImageInfo imageInfo, string channel)
        {
            APLog.Print("DownloadCommonControl", APLog.LogLevel.DEBUG, "NewSDDownloadProcess()");
          
            // Returns the last GetDownloadFileID result, which that method leaves at 0. The dialog
            // loop ends when files are queued, the dialog is cancelled, no rows match or the name
            // check fails; a refused overwrite opens the dialog again.
            int retVal = 0;
            bool dlg_loop = true;
            while (dlg_loop)
            {
                var fd_dialog = new System.Windows.Forms.FolderBrowserDialog();
                fd_dialog.Description = "";
                fd_dialog.SelectedPath = _downloadSelectedPath;
                if (fd_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    
                    Collection<string> SelectFileList = new Collection<string>();
                    Collection<SDDownloadInfo> downloadList = new Collection<SDDownloadInfo>();

                    // Every checked row adds the log entries whose AlarmDate equals its TimeDate,
                    // and the grid items must be sdlogfile rows. SelectFileList and downloadList
                    // grow together, one SD entry per name, which DownloadQueueing relies on by
                    // position.
                    for (int i = 0; i < dgvAlarm.Items.Count; i++)
                    {
                        if (((sdlogfile)dgvAlarm.Items[i]).check)
                        {
                            retVal = GetDownloadFileID(((sdlogfile)dgvAlarm.Items[i]).TimeDate, sdslot_mode, logAllListInfo, ref SelectFileList, ref downloadList);
                            if (retVal != 0)
                            {
                                break;
                            }
                        }
                    }

                    if (SelectFileList.Count > 0)
                    {
                        Collection<string> listFileName = new Collection<string>();
                        var Iindex = -1;
                        string filename = string.Empty;
                        for (int i = 0; i < SelectFileList.Count; i++)
                        {
                            // Only the part after the last "/" goes to the folder check; e.g.
                            // "a/b/c.mp4" gives "c.mp4", and names without "/" pass as they are.
                            if (SelectFileList[i].Contains("/"))
                            {
                                Iindex = SelectFileList[i].LastIndexOf("/") + 1;
                                filename = SelectFileList[i].Substring(Iindex, SelectFileList[i].Length - Iindex);
                                listFileName.Add(filename);
                            }
                            else
                            {
                                listFileName.Add(SelectFileList[i]);
                            }
                        }

                        int retVal2 = 0;
                        string uid = null;

                        var _downloadlist = new List<DownloadFileInfo>();
                        // The SD CGI command supplies the duplicate check and the Uid sent with
                        // the queue request. If the query fails or throws, retVal2 stays 0 and uid
                        // may stay null, and the files are still queued through the no-conflict
                        // branch.
                        CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(imageInfo.equipmentID, COMMAND_TYPE_CAMERA_SDCGIDOWNLOAD);
                        if (commandInfo.CommandStatus == CommandStatus.SUCCESS)
                        {
                            try
                            {
                                ICameraFtpDownload httpDownLoadComponent = (ICameraFtpDownload)commandInfo.Command;
                                retVal2 = httpDownLoadComponent.CheckFileNameINFolder(listFileName, fd_dialog.SelectedPath);
                                uid = httpDownLoadComponent.Uid; ;
                            }
                            catch (Exception ex)
                            {
                                APLog.Print("MainAp", APLog.LogLevel.DEBUG, "SDLogListDispPortalCGIForm.SDLogListDispPortalCGIForm() Exception=" + ex.ToString());
                            }
                        }
                        // A duplicate asks before overwriting; Cancel leaves dlg_loop set, so the
                        // folder dialog opens again.
                        if (retVal2 == 1)
                        {
                            if (System.Windows.MessageBox.Show(
                                MainAPResource.MF_MSG_DOWNLOAD_REPETITION_ERR,
                                MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) == System.Windows.MessageBoxResult.OK)
                            {
                                for (int i = 0; i < SelectFileList.Count; i++)
                                {
                                    // サブカメラに切り替える可能性があるので、チャンネル指定を引数から行う
                                    CameraModel cameraInfo = null;
                                    // The camera record is read once per file. The channel itself
                                    // comes from imageInfo rather than the camera record, and it
                                    // is kept only when the record's catalog name contains the
                                    // multisensor marker.
                                    ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(imageInfo.cameraID, ref cameraInfo);
                                    var downloadInfo = new DownloadFileInfo()
                                    {
                                        EquipmentID = imageInfo.equipmentID,
                                        DirPath = fd_dialog.SelectedPath,
                                        DownloadFileName = SelectFileList[i],
                                        SaveFileName = SelectFileList[i],
                                        RecorderName = "",
                                        CameraName = imageInfo.cameraName,
                                        CameraCH = cameraInfo.CatalogName.Contains("MULTISENSOR_CAMERA") ? imageInfo.cameraCH : 0,
                                        FormatType = 1,
                                        ASR500AudioError = false,
                                        DownloadType = -1,
                                    };
                                    _downloadlist.Add(downloadInfo);
                                }
                                // The start is written to the operation log before queueing, and
                                // the folder is remembered only after the files are queued.
                                OperationLogWriter.Write("OPE_LOG_SD_DOWNLOAD_START", imageInfo.equipmentID, imageInfo.cameraID, "OPE_LOG_FORMNAME_MAIN");
                                // ダウンロードキューイング
                                DownloadQueueing(_downloadlist, false, false, false, downloadList, uid, channel, false);
                                _downloadSelectedPath = fd_dialog.SelectedPath;
                                dlg_loop = false;
                            }

                        }
                        else if (retVal2 == -1)
                        {
                            MessageBox.Show(MainAPResource.BURN_FAILES,
                                MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.No);
                            // A failed name check shows an error and leaves the dialog loop at
                            // once.
                            break;
                        }
                        else
                        {
                            // No conflict reported: the same records are built and queued without
                            // asking.
                            for (int i = 0; i < SelectFileList.Count; i++)
                            {
                                // サブカメラに切り替える可能性があるので、チャンネル指定を引数から行う
                                CameraModel cameraInfo = null;
                                ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(imageInfo.cameraID, ref cameraInfo);
                                var downloadInfo = new DownloadFileInfo()
                                {
                                    EquipmentID = imageInfo.equipmentID,
                                    DirPath = fd_dialog.SelectedPath,
                                    DownloadFileName = SelectFileList[i],
                                    SaveFileName = SelectFileList[i],
                                    RecorderName = "",
                                    CameraName = imageInfo.cameraName,
                                    CameraCH = cameraInfo.CatalogName.Contains("MULTISENSOR_CAMERA") ? imageInfo.cameraCH : 0,
                                    FormatType = 1,
                                    ASR500AudioError = false,
                                    DownloadType = -1,
                                };
                                _downloadlist.Add(downloadInfo);
                            }
                            OperationLogWriter.Write("OPE_LOG_SD_DOWNLOAD_START", imageInfo.equipmentID, imageInfo.cameraID, "OPE_LOG_FORMNAME_MAIN");
                            // ダウンロードキューイング
                            DownloadQueueing(_downloadlist, false, false, false, downloadList, uid, channel, false);
                            _downloadSelectedPath = fd_dialog.SelectedPath;
                            dlg_loop = false;

                        }

                    }
                    else
                    {
                        // ファイルが選択されていない場合。
                        dlg_loop = false;
                    }
                }
                else
                {
                    dlg_loop = false;
                }
                fd_dialog.Dispose();
                fd_dialog = null;

            }
            return retVal;
        }

        /// <summary>
        /// Matches by exact string equality on AlarmDate and adds the row's time string itself as
        /// the file name. The matching log entry supplies an SD entry with its alarm type, start
        /// date and slot. Several log entries with the same AlarmDate add several pairs. Error is
        /// never changed, so the result is always 0.
        /// </summary>
        private int GetDownloadFileID(string dispAlarmtime, int mode, List<LogListInfo> logAllListInfo, ref Collection<string> SelectFileList, ref Collection<SDDownloadInfo> downloadList)
        {
            APLog.Print("MainAp", APLog.LogLevel.DEBUG, "SDLogListDispPortalCGIForm.GetDownloadFileID()");
           
            //SD録画装置の撮影IDを作成する。
            int Error = 0;

            foreach (LogListInfo strDispAlarmtime in logAllListInfo)
            {
                if (dispAlarmtime == strDispAlarmtime.AlarmDate)
                {
                    SelectFileList.Add(dispAlarmtime);
                    SDDownloadInfo downlodItem = default(SDDownloadInfo);
                    downlodItem.type = strDispAlarmtime.SendCGIAlarmType;
                    downlodItem.sDate = strDispAlarmtime.RecStartDate;
                    downlodItem.sdslot = strDispAlarmtime.sdDevice;
                    downloadList.Add(downlodItem);
                }
            }

            return Error;
        }
        ///---------------------------------------------------------------------------------
        //	機能		：SDカードダウンロード開始処理(SDログ一覧からのダウン) 旧SD(V.RAPTOR用)
        //	注意		：
        //	引数		：
        //　戻り値	：
        //---------------------------------------------------------------------------------
        public int OldSDDownloadProcess(DataGrid dgvAlarm, List<LogListInfo> logAllListInfo
            , List<FoFtpFileListInfoDisp> fFtpFileList, ImageInfo imageInfo, bool stream2, int lastSearchType, int dlProcType)
        {
            // Returns the error from GetSelectFileList_S2_Amba, or 0. dlProcType 0 uses the SD
            // operation command and a local file list; any other value uses the SD CGI command and
            // pages the list over HTTP. The components and uid are declared outside the loop, so a
            // repeated pass keeps the last ones obtained.
            bool dlg_loop = true;
            int retval = 0;
            ICameraFtpDownload httpDownLoadComponent_g2 = null;
            ICameraFtpDownload httpDownLoadComponent_s2 = null;

            string uid = "";
            
            while (dlg_loop)
            {
                var fd_dialog = new System.Windows.Forms.FolderBrowserDialog();
                fd_dialog.Description = MainAPResource.MF_ETC_FTPDOWNLOAD_FOLDER;
                fd_dialog.SelectedPath = _downloadSelectedPath;
                if (fd_dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (dlProcType == 0)
                    {
                        CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(imageInfo.equipmentID, COMMAND_TYPE_CAMERA_SDDOWNLOAD);
                        if (commandInfo.CommandStatus == CommandStatus.SUCCESS)
                        {
                            try
                            {
                                httpDownLoadComponent_g2 = (ICameraFtpDownload)commandInfo.Command;
                            }
                            catch (Exception ex)
                            {
                                APLog.Print("SDLogListDispForm", APLog.LogLevel.DEBUG, "SDLogListDispForm() Exception=" + ex.ToString());
                            }
                        }
                        // Without a component the first path cannot check names, so it warns and
                        // leaves the loop.
                        if (httpDownLoadComponent_g2 == null)
                        {
                            MessageBox.Show(MainAPResource.MF_MSG_SD_RECORD_CONNECT_ERR, MainAPResource.MF_MSG_SD_RECORD_LIST_ERR_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                            break;
                        }
                    }
                    else
                    {
                        // On the CGI path a missing component shows up later: the list call inside
                        // GetSelectFileList_S2_Amba throws and is reported as a connection error.
                        // No files are returned, which ends the loop.
                        CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(imageInfo.equipmentID, COMMAND_TYPE_CAMERA_SDCGIDOWNLOAD);
                        if (commandInfo.CommandStatus == CommandStatus.SUCCESS)
                        {
                            try
                            {
                                httpDownLoadComponent_s2 = (ICameraFtpDownload)commandInfo.Command;
                            }
                            catch (Exception ex)
                            {
                                APLog.Print("SDLogListDispForm", APLog.LogLevel.DEBUG, "SDLogListDispForm() Exception=" + ex.ToString());
                            }
                        }
                    }

                    Collection<string> SelectFileList = new Collection<string>();

                    // サーバー種類に処理を分ける(g2:CF, s2,AmbaSD:Amba)
                    if (dlProcType == 0)
                    {
                        //録画だけ取得
                        GetSelectFileList(dgvAlarm, fFtpFileList, ref SelectFileList);
                    }
                    else
                    {
                        //録画データのリスト取得(HTTP通信)
                        retval = GetSelectFileList_S2_Amba(httpDownLoadComponent_s2, dgvAlarm, logAllListInfo, imageInfo, stream2, lastSearchType, ref SelectFileList);
                        // A nonzero error from the list query ends the loop and becomes the return
                        // value.
                        if (retval != 0)
                        {
                            break;
                        }
                    }
                    
                    if (SelectFileList.Count > 0)
                    {
                        Collection<string> listFileName = new Collection<string>();
                        var Iindex = -1;
                        string filename = string.Empty;
                        for (int i = 0; i < SelectFileList.Count; i++)
                        {
                            if (SelectFileList[i].Contains("/"))
                            {
                                Iindex = SelectFileList[i].LastIndexOf("/") + 1;
                                filename = SelectFileList[i].Substring(Iindex, SelectFileList[i].Length - Iindex);
                                listFileName.Add(filename);
                            }
                            else
                            {
                                listFileName.Add(SelectFileList[i]);
                            }
                        }

                        int retVal2 = 0;
                        if (dlProcType == 0)
                        {
                            // The duplicate check and the Uid come from the component of the path
                            // in use.
                            retVal2 = httpDownLoadComponent_g2.CheckFileNameINFolder(listFileName, fd_dialog.SelectedPath);
                            uid = httpDownLoadComponent_g2.Uid;
                        }
                        else
                        {
                            retVal2 = httpDownLoadComponent_s2.CheckFileNameINFolder(listFileName, fd_dialog.SelectedPath);
                            uid = httpDownLoadComponent_s2.Uid;
                        }

                        // Same outcomes as in NewSDDownloadProcess: OK queues, Cancel reopens the
                        // folder dialog, and -1 shows an error and leaves.
                        if (retVal2 == 1)
                        {
                            if (System.Windows.MessageBox.Show(
                                MainAPResource.MF_MSG_DOWNLOAD_REPETITION_ERR,
                                MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel) == System.Windows.MessageBoxResult.OK)
                            {
                                var _downloadList = new List<DownloadFileInfo>();
                                for (int i = 0; i < SelectFileList.Count; i++)
                                {
                                    // Here the save name is the part after the last "/" while the
                                    // download name keeps the full entry. No SD list or channel is
                                    // sent, and CameraCH keeps its default.
                                    var downloadFileInfo = new DownloadFileInfo()
                                    {
                                        EquipmentID=imageInfo.equipmentID,
                                        DirPath = fd_dialog.SelectedPath,
                                        DownloadFileName = SelectFileList[i],
                                        SaveFileName = listFileName[i],
                                        RecorderName = "",
                                        CameraName = imageInfo.cameraName,
                                        FormatType = 1,
                                        ASR500AudioError = false,
                                        DownloadType = -1,
                                };
                                    _downloadList.Add(downloadFileInfo);
                                }
                                OperationLogWriter.Write("OPE_LOG_SD_DOWNLOAD_START", imageInfo.equipmentID,imageInfo.cameraID,"OPE_LOG_FORMNAME_MAIN");
                                // ダウンロードキューイング
                                DownloadQueueing(_downloadList,false, false, false, null, uid,"", false);
                                _downloadSelectedPath = fd_dialog.SelectedPath;
                                dlg_loop = false;
                            }
                        }
                        else if (retVal2 == -1)
                        {
                            MessageBox.Show(MainAPResource.BURN_FAILES,
                                MainAPResource.MF_MSG_CONFIRMATION_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.No);
                            break;
                        }
                        else
                        {
                            var _downloadList = new List<DownloadFileInfo>();
                            for (int i = 0; i < SelectFileList.Count; i++)
                            {
                                var downloadFileInfo = new DownloadFileInfo()
                                {
                                    EquipmentID = imageInfo.equipmentID,
                                    DirPath = fd_dialog.SelectedPath,
                                    DownloadFileName = SelectFileList[i],
                                    SaveFileName = listFileName[i],
                                    RecorderName = "",
                                    CameraName = imageInfo.cameraName,
                                    FormatType = 1,
                                    ASR500AudioError = false,
                                    DownloadType = -1,
                                };
                                _downloadList.Add(downloadFileInfo);
                            }
                            OperationLogWriter.Write("OPE_LOG_SD_DOWNLOAD_START", imageInfo.equipmentID, imageInfo.cameraID, "OPE_LOG_FORMNAME_MAIN");
                            // ダウンロードキューイング
                            DownloadQueueing(_downloadList,false, false, false, null, uid,"", false);
                            _downloadSelectedPath = fd_dialog.SelectedPath;
                            dlg_loop = false;
                        }
                    }
                    else
                    {
                        // ファイルが選択されていない場合。
                        dlg_loop = false;
                    }
                }
                else
                {
                    dlg_loop = false;
                }
                fd_dialog.Dispose();
                fd_dialog = null;

            }
            return retval;

        }

        //---------------------------------------------------------------------------------
        //	機能		：録画リスト取得(V.RAPTOR専用)
        //	注意		：
        //	引数		：
        //　戻り値	：
        //---------------------------------------------------------------------------------
        private void GetSelectFileList(DataGrid dgvAlarm, List<FoFtpFileListInfoDisp> fFtpFileList, ref Collection<string> SelectFileList)
        {
            // Collects the file paths of FTP entries whose alarm time equals a checked row's time.
            // Both strings are parsed with the invariant culture, so the same instant written
            // differently still matches, and text that cannot be parsed throws FormatException.
            // Each path is added once.
            Collection<string> selectFileList = new Collection<string>();
            System.Collections.Generic.List<string> keylist = new System.Collections.Generic.List<string>();
            int index = 0;
            for (index = 0; index < dgvAlarm.Items.Count; index++)
            {
                if (((sdlogfile)dgvAlarm.Items[index]).check == true) {
                    keylist.Add(((sdlogfile)dgvAlarm.Items[index]).TimeDate);
                }
            }

            foreach (string str1 in keylist)
            {
                foreach (FoFtpFileListInfoDisp str2 in fFtpFileList)
                {
                    DateTime dt1 = DateTime.Parse(str1, System.Globalization.CultureInfo.InvariantCulture);
                    DateTime dt2 = DateTime.Parse(str2.cAlarmDate, System.Globalization.CultureInfo.InvariantCulture);
                    
                    if (dt1 == dt2)
                    {
                        if (!selectFileList.Contains(str2.cFilePath))
                        {
                            selectFileList.Add(str2.cFilePath);
                        }
                    }
                }
            }
            // The caller's collection is replaced only when something matched; otherwise it keeps
            // what it held.
            if (selectFileList.Count != 0)
            {
                SelectFileList = selectFileList;
            }
        }

        //---------------------------------------------------------------------------------
        //	機能		：録画リスト取得(HTTP通信利用、HD400/MN400/Amba版 SD録画)
        //	注意		：
        //	引数		：
        //　戻り値	：
        //---------------------------------------------------------------------------------
        private int GetSelectFileList_S2_Amba(ICameraFtpDownload httpDownLoadComponent,DataGrid dgvAlarm,
                                                List<LogListInfo> logAllListInfo, ImageInfo imageInfo, bool stream2, int lastSearchType, ref Collection<string> SelectFileList)
        {
            // Pages the recording list of each matching log entry and collects display times,
            // filtered by type. lastSearchType 0 takes all entries, 1 keeps entries whose type is
            // not "MN/SC", and 2 keeps only "MN/SC"; other values keep none. Returns the device's
            // error code, or 0.
            int retval = 0;
            int loopCount = 0;
            Collection<string> selectFileList = new Collection<string>();
            System.Collections.Generic.List<string> keylist = new System.Collections.Generic.List<string>();
            int number = SEARCH_NUM;
            bool connectError = false;

            for (loopCount = 0; loopCount < dgvAlarm.Items.Count; loopCount++)
            {
                if (((sdlogfile)dgvAlarm.Items[loopCount]).check == true)
                {
                    keylist.Add(((sdlogfile)dgvAlarm.Items[loopCount]).TimeDate);
                }
            }

            foreach (string str1 in keylist)
            {
                foreach (LogListInfo logDataList in logAllListInfo)
                {
                    if (str1 == logDataList.AlarmDate)
                    {
                        // Each log entry starts from its recording start, and paging continues
                        // while a call returns exactly SEARCH_NUM records; e.g. pages of 100, 100
                        // and 37 take three calls. Each call starts from whatever LatestRecording
                        // holds at that point.
                        number = SEARCH_NUM;
                        GetMp4ListInfoCommon getMp4List = new GetMp4ListInfoCommon();
                        getMp4List.LatestRecording = logDataList.RecStartDate;

                        // SearchMp4List(func30_mp4ListSearch)から応用
                        // 録画リスト読み込みループ
                        while (number == SEARCH_NUM)
                        {
                            try
                            {
                                //録画データのリスト取得
                                bool ret30 = httpDownLoadComponent.getMp4List(getMp4List.LatestRecording, logDataList.RecEndDate, stream2, ref getMp4List);
                                number = getMp4List.StreamNum;
                                // A nonzero error code becomes the result and stops paging for
                                // this entry; the outer loop stops once the inner scan is done.
                                if (getMp4List.Error != 0)
                                {
                                    retval = getMp4List.Error;
                                    break;
                                }
                                if (ret30 == true)
                                {
                                    string FileName = "";
                                    string Dir = "";
                                    string Time = "";
                                    string DispTime = "";
                                    string Listtype = "";
                                    for (int i = 0; i < getMp4List.StreamNum; i++)
                                    {
                                        getMp4List.GetRecord(i, ref FileName, ref Dir, ref Time, ref DispTime, ref Listtype);
                                        // Display times already collected are skipped, so
                                        // overlapping pages or log entries add each time only
                                        // once.
                                        if (!selectFileList.Contains(DispTime))
                                        {
                                            if (Listtype == "MN/SC")
                                            {
                                                if (lastSearchType == 0 || lastSearchType == 2)
                                                {
                                                    selectFileList.Add(DispTime);
                                                }
                                            }
                                            else
                                            {
                                                if (lastSearchType == 0 || lastSearchType == 1)
                                                {
                                                    selectFileList.Add(DispTime);
                                                }
                                            }

                                        }
                                    }
                                }
                                if (retval != 0)
                                {
                                    break;
                                }


                            }
                            catch (Exception)
                            {
                                // Any exception counts as a connection error: the warning is shown
                                // once and both loops stop.
                                connectError = true;
                                break;
                            }
                        }

                    }

                    if (connectError)
                    {
                        MessageBox.Show(
                            MainAPResource.MF_MSG_SD_RECORD_CONNECT_ERR,
                            MainAPResource.MF_MSG_SD_RECORD_LIST_ERR_TITLE,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        break;
                    }

                }//foreach (LogListInfo logDataList in logAllListInfo)

                if (retval != 0 || connectError)
                {
                    break;
                }
            }

            // As in GetSelectFileList, the caller's collection is replaced only when something was
            // found.
            if (selectFileList.Count != 0)
            {
                SelectFileList = selectFileList;
            }

            return retval;
        }
        #endregion

        /// <summary>
        /// Builds a device record for a camera node from its camera record and that camera's
        /// equipment record, returning null when either lookup gives null. The recorder name comes
        /// from the equipment record, not the tree. DownloadProcess fills in CatalogName later and
        /// renumbers Index when a folder was checked.
        /// </summary>
        private DownloadDeviceInfo GetDownloadDeviceInfoOfFolder(CheckTreeViewModel subItem)
        {
            DownloadDeviceInfo downloadDeviceInfo = null;

            CameraModel cameraInfo = null;
            ASDBRemoteObjectManager.Instance.ASDB.GetCameraInfo(subItem.CameraID, ref cameraInfo);
            if (null != cameraInfo)
            {
                EquipmentModel equipmentInfo = null;
                ASDBRemoteObjectManager.Instance.ASDB.GetEquipmentInfo(cameraInfo.EquipmentId, ref equipmentInfo);
                if (null != equipmentInfo)
                {
                    downloadDeviceInfo = new DownloadDeviceInfo();
                    downloadDeviceInfo.Index = 0;
                    downloadDeviceInfo.CatalogName = "";
                    downloadDeviceInfo.EquipmentID = equipmentInfo.EquipmentId;
                    downloadDeviceInfo.RecorderName = equipmentInfo.EquipmentName;
                    downloadDeviceInfo.CameraID = subItem.CameraID;
                    downloadDeviceInfo.CameraCH = cameraInfo.ChannelId;
                    downloadDeviceInfo.CameraName = subItem.Title;
                    downloadDeviceInfo.ASR500AudioError = false;
                }
            }
            return downloadDeviceInfo;
        }

        /// <summary>
        /// Walks a folder's children. Checked nodes with an equipment ID are taken as cameras,
        /// checked nodes without one as subfolders to descend into, and unchecked nodes are skipped
        /// along with their whole subtree. The same list is filled and returned, and an
        /// equipment-and-camera pair already present is not added again.
        /// </summary>
        private List<DownloadDeviceInfo> GetDownloadDeviceInfoListOfFolder(IEnumerable<CheckTreeViewModel> subItems, List<DownloadDeviceInfo> deviceList)
        {
            if (null != subItems)
            {
                foreach (var subItem in subItems)
                {
                    if (subItem.IsChecked)
                    {
                        if (subItem.EquipmentID != 0)
                        {
                            var downloadDeviceInfo = GetDownloadDeviceInfoOfFolder(subItem);
                            if (downloadDeviceInfo != null)
                            {
                                bool addList = true;
                                foreach (var device in deviceList)
                                {
                                    if (downloadDeviceInfo.EquipmentID == device.EquipmentID &&
                                        downloadDeviceInfo.CameraID == device.CameraID)
                                    {
                                        addList = false;
                                        break;
                                    }
                                }
                                if (addList)
                                    deviceList.Add(downloadDeviceInfo);
                            }
                        }
                        else
                        {
                            deviceList = GetDownloadDeviceInfoListOfFolder(subItem.Items, deviceList);
                        }
                    }
                }
            }
            return deviceList;
        }
    }
}
