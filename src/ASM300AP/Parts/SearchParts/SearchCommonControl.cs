using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.Gui.LiveMonitorIP.FromMain.ImageAreaUC;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// What the REC event, VMD and thumbnail searches share: the callbacks to the main window, the kind of the last
    /// search and the date and time pickers.
    /// </summary>
    public class SearchCommonControl
    {
        /// <summary>
        /// Plays a search result on the operation tab.
        /// </summary>
        public delegate void StartPlayEvent(ImageInfo imageinfo, AsDateTime playTime, SdSearchStatus sdSearchStatus, bool writeLog, ConstantManager.CallControls callControl);

        /// <summary>
        /// Stops the images shown besides the operation tab's (report entry, reporting, POS).
        /// </summary>
        public delegate void StopElseImageAreaEvent();

        /// <summary>
        /// Kind of the search last made.
        /// </summary>
        public enum KindOfSearch
        {
            /// <summary>No search yet.</summary>
            None,
            /// <summary>REC event search.</summary>
            Event,
            /// <summary>VMD search.</summary>
            Vmd,
            /// <summary>Thumbnail search.</summary>
            Thum,
        }

        /// <summary>
        /// The last search, kept so that it can be shown again.
        /// </summary>
        public struct SearchInfoData
        {
            /// <summary>Kind of the search.</summary>
            public KindOfSearch searchType;

            /// <summary>Unit of the targets of the REC event search.</summary>
            public RECEventSearchPart.EventSearchUnit eventSearchUnit;

            /// <summary>Condition of the REC event search.</summary>
            public SearchCondition eventSearchCondition;

            /// <summary>Condition of the VMD search.</summary>
            public SearchCondition vmdSearchCondition;

            /// <summary>Condition of the thumbnail search.</summary>
            public SearchCondition thumbnailSearchCondition;
        }

        /// <summary>
        /// Text of an hour in the hour boxes.
        /// </summary>
        /// <param name="hour">0-23.</param>
        /// <param name="twelveHour">True for the AM/PM notation.</param>
        public static string FormatHour(int hour, bool twelveHour)
        {
            if (!twelveHour)
            {
                return hour.ToString("00", CultureInfo.InvariantCulture);
            }
            return (hour < 12 ? "AM " : "PM ") + (hour % 12).ToString("00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Date and time set by a date picker, an hour box (hour = its index) and a minute box (its text).
        /// </summary>
        /// <returns>The date and time, or null when one of them is not set.</returns>
        public static DateTime? GetDateTime(DateTime? date, int hourIndex, string minuteText)
        {
            int minute;
            if (date == null || hourIndex < 0 || hourIndex > 23
                || !int.TryParse(minuteText, NumberStyles.Integer, CultureInfo.InvariantCulture, out minute) || minute < 0 || minute > 59)
            {
                return null;
            }
            return date.Value.Date.AddHours(hourIndex).AddMinutes(minute);
        }

        /// <summary>
        /// The still picture of a camera its recorder gives: of now, or of its recording at a time.
        /// </summary>
        /// <param name="equipmentId">The recorder.</param>
        /// <param name="cameraId">The camera.</param>
        /// <param name="localTime">Time of the recording on the recorder's clock (null: now).</param>
        /// <returns>The picture; null when the recorder gives none.</returns>
        public static System.Drawing.Bitmap GetCameraImage(int equipmentId, int cameraId, DateTime? localTime)
        {
            Logic.DataModel.OperationDataModel.EquipmentModel equipment = FW.Equipments.EquipmentManager.Instance.GetEquipment(equipmentId);
            if (equipment == null)
            {
                return null;
            }
            return Assistants.ImageAssistant.GetSnapshot(equipment, equipment.CameraList.Values.FirstOrDefault(c => c.CameraId == cameraId),
                localTime == null ? (DateTime?)null : FW.Equipments.EquipmentManager.ToAsDateTime(equipmentId, localTime.Value).Gmt);
        }

        /// <summary>
        /// Fills the hour boxes (24 hours, in the notation of the settings) and the minute boxes (00-59).
        /// </summary>
        public void SetMarkAtDateTime(ComboBox startHour, ComboBox endHour, ComboBox startMinute, ComboBox endMinute)
        {
            bool twelveHour = Assistants.RegistryAssistant.Instance.TimeNotation != 0;
            foreach (ComboBox hour in new[] { startHour, endHour })
            {
                hour.Items.Clear();
                for (int i = 0; i < 24; i++)
                {
                    hour.Items.Add(FormatHour(i, twelveHour));
                }
            }
            foreach (ComboBox minute in new[] { startMinute, endMinute })
            {
                minute.Items.Clear();
                for (int i = 0; i < 60; i++)
                {
                    minute.Items.Add(i.ToString("00", CultureInfo.InvariantCulture));
                }
                minute.IsEditable = false;
            }
        }

        /// <summary>
        /// Shows the hour of a time in an hour box.
        /// </summary>
        public void SetDisplaySearchHour(ComboBox hour, DateTime time)
        {
            hour.SelectedIndex = time.Hour;
        }

        /// <summary>
        /// Shows a time in a date picker, an hour box and a minute box.
        /// </summary>
        public void SetDisplayDateTime(DatePicker date, ComboBox hour, ComboBox minute, DateTime time)
        {
            date.SelectedDate = time.Date;
            hour.SelectedIndex = time.Hour;
            minute.SelectedIndex = time.Minute;
        }
    }
}
