/*
 * Validates the six time ranges on a schedule view model, three schedule recording ranges and
 * three event recording ranges, and marks which of them are in error. CheckSchedule first runs
 * CheckScheduleDateTime on each range, setting that range's error flag either way, and calls
 * CheckOverlap only when all six pass. CheckOverlap converts every range to minutes since midnight
 * at a fixed index from 0 to 5 and looks for conflicting pairs. It flags both members of a pair
 * through setErrorFlag, which relies on the same index order. A value of -1 in the hour and minute
 * fields marks a range as unset.
 */
using System.Collections.Generic;

using Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel;

using System.Windows;
using Lorvolin.Bus.Asx.FW.APLogLib;



namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    public static partial class DeviceSettingAssistant
    {
        /// <summary>
        /// Schedule等の時間のチェック
        /// </summary>
        /// <param name="schVm">パネルのビューモデル</param>
        /// <returns>True or False</returns>
        public static bool CheckSchedule(ScheduleViewModel schVm)
        {

            APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Start");
            
            // Starts as true and is only ever lowered, so one bad range makes the whole check fail
            // while the remaining ranges are still checked and flagged.
            bool result = true;
            // With a null view model no range is checked and result stays true, and CheckOverlap
            // below also returns true for null, so the method reports success.
            if (schVm != null)
            {
				// Each of the six blocks writes its own flag in both outcomes, so a flag left from
				// an earlier call is cleared once that range is valid again.
				if (CheckScheduleDateTime(schVm.ScheduleRecordRange1StartHour, schVm.ScheduleRecordRange1StartMinute,
                                          schVm.ScheduleRecordRange1EndHour, schVm.ScheduleRecordRange1EndMinute))
                {
                    schVm.IsSch1Error = false;
                }
                else
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Schedule 1 invalid.");
                    result = false;
                    schVm.IsSch1Error = true;
                }

				if (CheckScheduleDateTime(schVm.ScheduleRecordRange2StartHour, schVm.ScheduleRecordRange2StartMinute,
                                          schVm.ScheduleRecordRange2EndHour, schVm.ScheduleRecordRange2EndMinute))
                {
                    schVm.IsSch2Error = false;
                }
                else
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Schedule 2 invalid.");
                    result = false;
                    schVm.IsSch2Error = true;
                }

				if (CheckScheduleDateTime(schVm.ScheduleRecordRange3StartHour, schVm.ScheduleRecordRange3StartMinute,
                                          schVm.ScheduleRecordRange3EndHour, schVm.ScheduleRecordRange3EndMinute))
                {
                    schVm.IsSch3Error = false;
                }
                else
                {
                    APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Schedule 3 invalid.");
                    result = false;
                    schVm.IsSch3Error = true;
                }

				// The event ranges get the same per-range check as the schedule ranges. Whether
				// they may overlap the schedule ranges is decided later in CheckOverlap by
				// IsNXSeries.
				if (CheckScheduleDateTime(schVm.EventRecordRange1StartHour, schVm.EventRecordRange1StartMinute,
										  schVm.EventRecordRange1EndHour, schVm.EventRecordRange1EndMinute))
				{
					schVm.IsEve1Error = false;
				}
				else
				{
					APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Event 1 invalid.");
					result = false;
					schVm.IsEve1Error = true;
				}
				if (CheckScheduleDateTime(schVm.EventRecordRange2StartHour, schVm.EventRecordRange2StartMinute,
										  schVm.EventRecordRange2EndHour, schVm.EventRecordRange2EndMinute))
				{
					schVm.IsEve2Error = false;
				}
				else
				{
					APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Event 2 invalid.");
					result = false;
					schVm.IsEve2Error = true;
				}
				if (CheckScheduleDateTime(schVm.EventRecordRange3StartHour, schVm.EventRecordRange3StartMinute,
										  schVm.EventRecordRange3EndHour, schVm.EventRecordRange3EndMinute))
				{
					schVm.IsEve3Error = false;
				}
				else
				{
					APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Event 3 invalid.");
					result = false;
					schVm.IsEve3Error = true;
				}
            }

            //overlap check.
            if (result)
            {
                // Overlap is tested only once every range is individually valid, so each range is
                // either fully unset or has a start strictly before its end. CheckOverlap only
                // raises flags, and the pass above has just set all six to false.
                result = CheckOverlap(schVm);
            }

            // The final outcome of both stages is logged on every call.
            APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Result = " + result.ToString());
            return result;  
        }

        /// <summary>
        /// 時間範囲の妥当性チェック
        /// </summary>
        private static bool CheckScheduleDateTime(int startHour, int startMin, int endHour, int endMin)
        {
            // Times are compared as minutes since midnight, hour * 60 + minute; for example 08:30
            // becomes 510 and 17:00 becomes 1020.
            bool result = true;

            // A range with all four parts at -1 is unset and counts as valid.
            if (startHour == -1 && startMin == -1 && endHour == -1 && endMin == -1)
            {
                result = true;
            }
            else if (startHour == -1 || startMin == -1 || endHour == -1 || endMin == -1)
            {
                // A range with only some parts at -1 is half-entered and is rejected.
                result = false;
            }
            else if (startHour * 60 + startMin == endHour * 60 + endMin)
            {
                // A range whose start and end fall on the same minute has zero length and is
                // rejected, so the next test in effect requires the end to be later than the
                // start.
                result = false;
            }
            else if ((endHour * 60 + endMin) - (startHour * 60 + startMin) >= 0)
            {
                // The bound 1440 is 24 * 60, so an end of 24:00 passes while 24:01 (1441) fails.
                // The minute fields themselves are not range-checked here.
                if (startHour * 60 + startMin <= 1440 && endHour * 60 + endMin <= 1440)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // An end earlier than the start is rejected, so a range such as 23:00 to 01:00
                // (1380 to 60) cannot wrap past midnight.
                result = false;
            }

            return result;
        

        }



        /// <summary>
        /// Schedule重複チェック
        /// </summary>
        public static bool CheckOverlap(ScheduleViewModel schVm)
        {
            if (schVm != null)
            {
                // These are parallel lists with one entry per range in fixed order: indexes 0 to 2
                // are schedule ranges 1 to 3 and indexes 3 to 5 are event ranges 1 to 3.
                // setErrorFlag and the loop bounds below depend on this order and on both lists
                // holding six entries.
                List<int> iStartList = new List<int>();
                List<int> iEndList = new List<int>();

                // Only the hour is tested for -1. An unset start or end is stored as -1 instead of
                // hour * 60 + minute, which would give -61.
                if (schVm.ScheduleRecordRange1StartHour == -1)
                {                    
                    iStartList.Add(-1);
                }
                else
                {
                    // For example, 13:45 is stored as 13 * 60 + 45 = 825.
                    iStartList.Add(schVm.ScheduleRecordRange1StartHour * 60 + schVm.ScheduleRecordRange1StartMinute);
                }

                if (schVm.ScheduleRecordRange1EndHour == -1)
                {
                    iEndList.Add(-1);
                }
                else
                {
                    iEndList.Add(schVm.ScheduleRecordRange1EndHour * 60 + schVm.ScheduleRecordRange1EndMinute);
                }

                if (schVm.ScheduleRecordRange2StartHour == -1)
                {
                    iStartList.Add(-1);
                }
                else
                {
                    iStartList.Add(schVm.ScheduleRecordRange2StartHour * 60 + schVm.ScheduleRecordRange2StartMinute);
                }

                if (schVm.ScheduleRecordRange2EndHour == -1)
                {
                    iEndList.Add(-1);
                }
                else
                {
                    iEndList.Add(schVm.ScheduleRecordRange2EndHour * 60 + schVm.ScheduleRecordRange2EndMinute);
                }

                if (schVm.ScheduleRecordRange3StartHour == -1)
                {
                    iStartList.Add(-1);
                }
                else
                {
                    iStartList.Add(schVm.ScheduleRecordRange3StartHour * 60 + schVm.ScheduleRecordRange3StartMinute);
                }

                if (schVm.ScheduleRecordRange3EndHour == -1)
                {
                    iEndList.Add(-1);
                }
                else
                {
                    iEndList.Add(schVm.ScheduleRecordRange3EndHour * 60 + schVm.ScheduleRecordRange3EndMinute);
                }

                if (schVm.EventRecordRange1StartHour == -1)
                {
                    iStartList.Add(-1);
                }
                else
                {
                    iStartList.Add(schVm.EventRecordRange1StartHour * 60 + schVm.EventRecordRange1StartMinute);
                }

                if (schVm.EventRecordRange1EndHour == -1)
                {
                    iEndList.Add(-1);
                }
                else
                {
                    iEndList.Add(schVm.EventRecordRange1EndHour * 60 + schVm.EventRecordRange1EndMinute);
                }

                if (schVm.EventRecordRange2StartHour == -1)
                {
                    iStartList.Add(-1);
                }
                else
                {
                    iStartList.Add(schVm.EventRecordRange2StartHour * 60 + schVm.EventRecordRange2StartMinute);
                }

                if (schVm.EventRecordRange2EndHour == -1)
                {
                    iEndList.Add(-1);
                }
                else
                {
                    iEndList.Add(schVm.EventRecordRange2EndHour * 60 + schVm.EventRecordRange2EndMinute);
                }

                if (schVm.EventRecordRange3StartHour == -1)
                {
                    iStartList.Add(-1);
                }
                else
                {
                    iStartList.Add(schVm.EventRecordRange3StartHour * 60 + schVm.EventRecordRange3StartMinute);
                }

                if (schVm.EventRecordRange3EndHour == -1)
                {
                    iEndList.Add(-1);
                }
                else
                {
                    iEndList.Add(schVm.EventRecordRange3EndHour * 60 + schVm.EventRecordRange3EndMinute);
                }

                // With IsNXSeries set, all six ranges form one pool, so a schedule range may not
                // overlap an event range. Otherwise schedule ranges are compared only with each
                // other, and event ranges only with each other.
                if (schVm.IsNXSeries)
                {
                    for (int i = 0; i < iStartList.Count; i++)
                    {
                        int tempStartTime = iStartList[i];
                        int tempEndTime = iEndList[i];

                        // An unset range is skipped as the outer range. As the inner range its -1
                        // values never fall strictly inside a range that passed
                        // CheckScheduleDateTime and never equal its start or end, so it cannot
                        // cause a conflict.
                        if (iStartList[i] != -1)
                        {
                            for (int j = 0; j < iStartList.Count; j++)
                            {
                                if (i != j)
                                {
                                    // The three tests, in order, ask whether the other range
                                    // starts strictly inside this one, ends strictly inside it, or
                                    // shares its start or end. For example, 08:00–12:00 (480–720)
                                    // against 11:00–13:00 (660–780) fails the first test because
                                    // 480 < 660 < 720. Ranges that only touch, such as 480–600 and
                                    // 600–720, pass all three. Each pair is visited in both
                                    // orders, so a range lying wholly inside another is caught
                                    // when the outer one is at i; for example, 480–720 against
                                    // 540–600 fails because 480 < 540 < 720.
                                    if (tempStartTime < iStartList[j] && iStartList[j] < tempEndTime)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap(StartTime) invalid.");
                                        // Both ranges of the first conflicting pair are flagged
                                        // and the method returns at once, so at most one pair is
                                        // flagged per call even when several conflicts exist.
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                    else if (tempStartTime < iEndList[j] && iEndList[j] < tempEndTime)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap(EndTime) invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                    else if (tempStartTime == iStartList[j] || tempEndTime == iEndList[j])
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The bounds 0 to 3 here and 3 to 6 below are the schedule and event halves of
                    // the lists, so these loops compare ranges only within the same half.
                    for (int i = 0; i < 3; i++)
                    {
                        int tempStartTime = iStartList[i];
                        int tempEndTime = iEndList[i];

                        if (iStartList[i] != -1)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                if (i != j)
                                {
                                    if (tempStartTime < iStartList[j] && iStartList[j] < tempEndTime)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap(StartTime) invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                    else if (tempStartTime < iEndList[j] && iEndList[j] < tempEndTime)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap(EndTime) invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                    else if (tempStartTime == iStartList[j] || tempEndTime == iEndList[j])
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                }
                            }
                        }
                    }

                    // Event ranges use the same three tests among themselves. A conflict here is
                    // reported only if none was found among the schedule ranges.
                    for (int i = 3; i < 6; i++)
                    {
                        int tempStartTime = iStartList[i];
                        int tempEndTime = iEndList[i];

                        if (iStartList[i] != -1)
                        {
                            for (int j = 3; j < 6; j++)
                            {
                                if (i != j)
                                {
                                    if (tempStartTime < iStartList[j] && iStartList[j] < tempEndTime)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap(StartTime) invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                    else if (tempStartTime < iEndList[j] && iEndList[j] < tempEndTime)
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap(EndTime) invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                    else if (tempStartTime == iStartList[j] || tempEndTime == iEndList[j])
                                    {
                                        APLog.PrintEx("ASM300", APLog.LogLevel.ERROR, "Overlap invalid.");
                                        setErrorFlag(i, schVm);
                                        setErrorFlag(j, schVm);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no conflict is found, and also when schVm is null. In both cases no
            // flag is changed.
            return true;
        }

        /// <summary>
        /// Maps a list index from CheckOverlap to that range's error flag: 0 to 2 are schedules 1
        /// to 3 and 3 to 5 are events 1 to 3. It only ever sets a flag to true; clearing is left to
        /// the per-range pass in CheckSchedule.
        /// </summary>
        private static void setErrorFlag(int value, ScheduleViewModel schVm)
        {
            switch (value)
            {
                case 0:
                    schVm.IsSch1Error = true;
                    break;
                case 1:
                    schVm.IsSch2Error = true;
                    break;
                case 2:
                    schVm.IsSch3Error = true;
                    break;
                case 3:
                    schVm.IsEve1Error = true;
                    break;
                case 4:
                    schVm.IsEve2Error = true;
                    break;
                case 5:
                    schVm.IsEve3Error = true;
                    break;
                // Any other index is ignored and no flag changes.
                default:
                    break;
            }
        }
    }
}
