using System;
using System.Collections;

namespace PcCtlUtPro4
{
	public partial class CScheduleManager
	{
		/// <summary>
		/// Adds to colList one copy of the schedule for each time it runs in the seven days that
		/// start at the minute of dtNow (a boxed DateTime). Each copy is a date schedule whose
		/// StartDay and FinishDay hold the date and time of that run, with the status not yet
		/// executed, keyed by the list's count. Copies stop once the list holds
		/// SCHEDULE_EXPAND_COUNT_MAX entries or SCHEDULE_EXPAND_COUNT_ONETARGETMAX for the target.
		/// DateUpdate (true when called for a new day) gives the same copies.
		/// </summary>
		protected void f_ExpandSchedules(ValueType dtNow, CScheduleData data, ref SortedList colList, bool DateUpdate)
		{
			System.DateTime dtFrom = (System.DateTime)dtNow;
			dtFrom = dtFrom.Date.AddHours(dtFrom.Hour).AddMinutes(dtFrom.Minute);
			System.DateTime dtTo = dtFrom.AddDays(7);
			System.TimeSpan tsTime = (System.TimeSpan)data.Time;
			int nTargetCount = 0;

			foreach(CScheduleData clsData in colList.Values)
			{
				if(clsData.TargetName == data.TargetName)
				{
					nTargetCount++;
				}
			}
			// Day 7 counts too: its run lies in the window when it is earlier than dtNow's time.
			for(int nDay = 0; nDay <= 7; nDay++)
			{
				System.DateTime dtDay = dtFrom.Date.AddDays(nDay);
				System.DateTime dtExecute = dtDay + tsTime;
				if(dtExecute < dtFrom || dtExecute >= dtTo || false == f_IsSpecifiedDateTimeSchedule(data, dtDay))
				{
					continue;
				}
				if(colList.Count >= SCHEDULE_EXPAND_COUNT_MAX || nTargetCount >= SCHEDULE_EXPAND_COUNT_ONETARGETMAX)
				{
					break;
				}
				CScheduleData clsNewData = new CScheduleData(data);
				clsNewData.DurationType = CScheduleData.DURATION_TYPE.DT_DATE;
				clsNewData.StartDay = dtExecute;
				clsNewData.FinishDay = dtExecute;
				clsNewData.UseFinishDay = false;
				clsNewData.Status = CScheduleData.STATUS_TYPE.ST_UNEXECUTION;
				colList.Add(f_MakeExpandScheduleKey(colList, false), clsNewData);
				nTargetCount++;
			}
		}

		/// <summary>
		/// True if the schedule runs on the date of dtDateTime (a boxed DateTime; its time is not
		/// compared): a weekday schedule when that weekday's bit is set, a date schedule when the
		/// date is its start day, or lies from its start day to its finish day.
		/// </summary>
		protected bool f_IsSpecifiedDateTimeSchedule(CScheduleData data, ValueType dtDateTime)
		{
			System.DateTime dtDay = ((System.DateTime)dtDateTime).Date;
			if(data.DurationType == CScheduleData.DURATION_TYPE.DT_DAYOFWEEK)
			{
				return (data.DayOfWeekBits & (1 << (int)dtDay.DayOfWeek)) != 0;
			}
			System.DateTime dtStart = ((System.DateTime)data.StartDay).Date;
			System.DateTime dtFinish = data.UseFinishDay ? ((System.DateTime)data.FinishDay).Date : dtStart;
			return (dtStart <= dtDay && dtDay <= dtFinish);
		}
	}
}
