using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Lorvolin.Bus.Asx.FW.APLogLib;
using Lorvolin.Bus.Asx.FW.Common;
using Lorvolin.Bus.Asx.FW.DateLib;
using Lorvolin.Bus.Asx.FW.Equipments;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Lorvolin.Bus.Asx.Logic.Equipments;

namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts
{
    /// <summary>
    /// Runs REC event and VMD searches on the recorders of the targets and turns their answers into result rows.
    /// </summary>
    public class SearchManager : IDisposable
    {
        /// <summary>
        /// Event kind of the SD memory backups; its results are played from the SD card.
        /// </summary>
        public const string EVENT_SD_BACKUP = "SDBACKUP";

        /// <summary>
        /// Event name shown for the SD memory backups (the operation tab plays these from the SD card).
        /// </summary>
        public const string EVENT_NAME_SD = "SD";

        private const string DATE_TIME_FORMAT = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// Sensitivity the recorder takes (1 to 10) for each level of the screen (Level 1 to Level 4).
        /// </summary>
        private static readonly int[] VMD_SENSITIVITY = { 1, 4, 7, 10 };

        /// <summary>
        /// Seconds of each mask interval of the screen (15 minutes to 48 hours).
        /// </summary>
        private static readonly int[] VMD_MASK_SECONDS = { 900, 1800, 3600, 7200, 14400, 28800, 43200, 86400, 172800 };

        /// <summary>
        /// Gives the event search command of a recorder (null when it has none).
        /// </summary>
        private static IEventSearch GetEventSearch(int equipmentId)
        {
            CommandInfo info = EquipmentManager.Instance.QueryCommand(equipmentId, EquipmentManager.COMMAND_EVENT_SEARCH);
            return info.CommandStatus == CommandStatus.Success ? info.Command as IEventSearch : null;
        }

        /// <summary>
        /// Recorders that could not be asked in the last search.
        /// </summary>
        public List<int> FailedEquipments { get; } = new List<int>();

        /// <summary>
        /// What each recorder of the last search answered: searched with the number of results, or not searched.
        /// </summary>
        internal List<SearchResultDataGridViewModel> RecorderResults { get; } = new List<SearchResultDataGridViewModel>();

        /// <summary>
        /// Searches the recorded events of the condition's targets.
        /// </summary>
        /// <param name="condition">The condition (its check must have passed).</param>
        /// <returns>The matching events, newest first.</returns>
        public SearchResultCollection SearchEvents(SearchCondition condition)
        {
            return Search(condition, (search, targets, from, to) =>
                search.SearchEvents(targets.Select(t => t.ChannelId).ToArray(), from, to, condition.EventKinds.ToArray(), condition.Text));
        }

        /// <summary>
        /// Searches the VMD events of the condition's one target.
        /// </summary>
        /// <param name="condition">The condition (its check must have passed).</param>
        /// <returns>The matching events, newest first.</returns>
        public SearchResultCollection SearchVmd(SearchCondition condition)
        {
            // An area not searched goes as sensitivity 0 (off).
            int[] sensitivity = Enumerable.Range(0, 4).Select(i => condition.VmdAreas[i] ? VMD_SENSITIVITY[condition.Sensitivity[i]] : 0).ToArray();
            return Search(condition, (search, targets, from, to) =>
            {
                var all = new Collection<RecEventInfo>();
                foreach (SearchTargetEquipmentInfo target in targets)
                {
                    foreach (RecEventInfo info in search.SearchVmd(target.ChannelId, from, to, sensitivity, VMD_MASK_SECONDS[condition.MaskInterval]))
                    {
                        all.Add(info);
                    }
                }
                return all;
            });
        }

        /// <summary>
        /// Ends the searches.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private SearchResultCollection Search(SearchCondition condition,
            Func<IEventSearch, List<SearchTargetEquipmentInfo>, AsDateTime, AsDateTime, Collection<RecEventInfo>> ask)
        {
            FailedEquipments.Clear();
            RecorderResults.Clear();
            var rows = new List<SearchListViewItemViewModel>();
            foreach (int equipmentId in condition.Targets.EquipmentIds)
            {
                List<SearchTargetEquipmentInfo> targets = condition.Targets.Where(t => t.EquipmentId == equipmentId).ToList();
                string recorderName = targets[0].EquipmentName;
                IEventSearch search = GetEventSearch(equipmentId);
                if (search == null)
                {
                    FailedEquipments.Add(equipmentId);
                    RecorderResults.Add(new SearchResultDataGridViewModel(recorderName, Properties.MainAPResource.SEARCH_RECORDER_NG, string.Empty));
                    continue;
                }
                int found = rows.Count;
                try
                {
                    AsDateTime from = EquipmentManager.ToAsDateTime(equipmentId, condition.StartTime);
                    AsDateTime to = EquipmentManager.ToAsDateTime(equipmentId, condition.EndTime);
                    foreach (RecEventInfo info in ask(search, targets, from, to))
                    {
                        SearchTargetEquipmentInfo target = targets.FirstOrDefault(t => t.ChannelId == info.CameraCh);
                        if (target != null && condition.MatchesStream(info.Stream) && condition.MatchesText(info.Text))
                        {
                            rows.Add(ToRow(info, target));
                        }
                    }
                    RecorderResults.Add(new SearchResultDataGridViewModel(recorderName, Properties.MainAPResource.SEARCH_RECORDER_OK,
                        (rows.Count - found).ToString(CultureInfo.InvariantCulture)));
                }
                catch (Exception ex)
                {
                    APLog.Print("SearchManager", APLog.LogLevel.Error, "Search() equipment=" + equipmentId + " " + ex.Message);
                    FailedEquipments.Add(equipmentId);
                    RecorderResults.Add(new SearchResultDataGridViewModel(recorderName, Properties.MainAPResource.SEARCH_RECORDER_NG, string.Empty));
                }
            }
            return new SearchResultCollection(rows);
        }

        /// <summary>
        /// Result row of a recorder event.
        /// </summary>
        public static SearchListViewItemViewModel ToRow(RecEventInfo info, SearchTargetEquipmentInfo target)
        {
            DateTime local = info.Time.LocalTime;
            string eventName = info.EventKind == EVENT_SD_BACKUP ? EVENT_NAME_SD : info.EventKind;
            string stream = info.Stream == 2 ? Properties.MainAPResource.REC_SEARCH_STREAM2 : Properties.MainAPResource.REC_SEARCH_STREAM1;
            return new SearchListViewItemViewModel(local, info.Time.Gmt, local.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture),
                info.Time.TimeZone, info.Time.Summertime, target.EquipmentName, target.CameraName, eventName,
                target.EquipmentId, target.CameraId, target.ChannelId, info.Text ?? string.Empty, stream);
        }
    }
}
