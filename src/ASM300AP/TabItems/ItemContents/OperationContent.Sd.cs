using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents
{
    /// <summary>
    /// The SD tab: the recordings of the selected camera's SD memory card on the quick play date, checked and downloaded
    /// through the download queue.
    /// </summary>
    public partial class OperationContent
    {
        private const string COMMAND_TYPE_CAMERA_SDCGIDOWNLOAD = "SDMemoryCardCgiOperation";
        private const string SD_TIME_FORMAT = "yyyyMMddHHmmss";

        /// <summary>The recordings listed, as the download takes them.</summary>
        private readonly List<LogListInfo> _sdLogList = new List<LogListInfo>();

        /// <summary>The rows of the SD grid, which the grid edits when a row is ticked.</summary>
        private readonly ObservableCollection<sdlogfile> _sdLogRows = new ObservableCollection<sdlogfile>();

        /// <summary>The camera the list is of.</summary>
        private ImageInfo _sdLogCamera;

        /// <summary>
        /// Lists the recordings of one day from the SD card of the selected area's camera. The old
        /// list is cleared first, so a failed query leaves the grid empty rather than showing
        /// another camera's recordings.
        /// </summary>
        private void SdListButton_Click(object sender, RoutedEventArgs e)
        {
            _sdLogList.Clear();
            _sdLogRows.Clear();
            SdLogDataGrid.ItemsSource = _sdLogRows;
            _sdLogCamera = _commonData._areaInfo[_commonData._selectArea].imageInfo;
            CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(_sdLogCamera.equipmentID, COMMAND_TYPE_CAMERA_SDCGIDOWNLOAD);
            // Without the SD command the list stays empty, and the download button then does
            // nothing.
            if (commandInfo.CommandStatus != CommandStatus.Success)
            {
                return;
            }
            // No date picked means today; the time of day is dropped.
            DateTime day = (QuickPlayDatePicker.SelectedDate ?? DateTime.Today).Date;
            string from = EquipmentManager.ToAsDateTime(_sdLogCamera.equipmentID, day).Gmt.ToString(SD_TIME_FORMAT, CultureInfo.InvariantCulture);
            // The range ends at the day's last second: the next midnight less one second.
            string to = EquipmentManager.ToAsDateTime(_sdLogCamera.equipmentID, day.AddDays(1).AddSeconds(-1)).Gmt.ToString(SD_TIME_FORMAT, CultureInfo.InvariantCulture);
            var list = new GetMp4ListInfoCommon();
            if (!((ICameraFtpDownload)commandInfo.Command).getMp4List(from, to, false, ref list) || list.Error != 0)
            {
                MessageBox.Show(Properties.MainAPResource.MF_MSG_SD_RECORD_CONNECT_ERR, Properties.MainAPResource.MF_MSG_SD_RECORD_LIST_ERR_TITLE,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            string fileName = "", dir = "", time = "", dispTime = "", listType = "";
            for (int i = 0; i < list.StreamNum; i++)
            {
                list.GetRecord(i, ref fileName, ref dir, ref time, ref dispTime, ref listType);
                // A recording lasts until the next one starts (the last one until the end of the day).
                _sdLogList.Add(new LogListInfo { AlarmDate = dispTime, SendCGIAlarmType = listType, RecStartDate = time, RecEndDate = to, sdDevice = 1 });
                // Each recording's end is the next one's start, in the order the card returns
                // them. Indexes line up because one entry is added per record.
                if (i > 0)
                {
                    _sdLogList[i - 1].RecEndDate = time;
                }
                _sdLogRows.Add(new sdlogfile { check = false, TimeDate = dispTime });
            }
        }

        private void SdDownloadButton_Click(object sender, RoutedEventArgs e)
        {
            // There is nothing to do before a list was taken, or when it came back empty.
            if (_sdLogList.Count == 0)
            {
                return;
            }
            CommandInfo commandInfo = EquipmentManager.Instance.QueryCommand(_sdLogCamera.equipmentID, COMMAND_TYPE_CAMERA_SDCGIDOWNLOAD);
            // A camera that opens a download session takes the recordings by their start (new SD); the others by their files.
            if (commandInfo.CommandStatus == CommandStatus.Success && ((ICameraFtpDownload)commandInfo.Command).Uid.Length > 0)
            {
                _downloadCommonControl.NewSDDownloadProcess(SdLogDataGrid, _sdLogList, 0, _sdLogCamera, _sdLogCamera.cameraCH.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                _downloadCommonControl.OldSDDownloadProcess(SdLogDataGrid, _sdLogList, null, _sdLogCamera, false, 0, 1);
            }
        }
    }
}
