/*
 * Both methods go through m_IniFileAccess with the same set of keys, so a section written by
 * f_SetScheduleData reads back through f_GetScheduleData to the same values, except for parts the
 * keys cannot hold: the milliseconds of both dates and the days and milliseconds of Time. Reading
 * has to be given a new CScheduleData's values as defaults, so it only replaces what the section
 * actually contains.
 */
using System;
using PcCtlUtPro4;

namespace ScheduleFile
{
	public partial class CScheduleFile
	{
		/// <summary>
		/// Reads one schedule from its section. A missing key keeps the value of a new schedule.
		/// Dates are stored as Year to Second keys, the time as Hour to Second keys, and the
		/// enums, weekday bits and flags (0 or 1) as numbers.
		/// </summary>
		protected CScheduleData f_GetScheduleData(string Section)
		{
			CScheduleData data = new CScheduleData();
			// One string is reused for both text keys; GetIniString returns its result through
			// this ref, which is then copied into the schedule.
			string strValue = null;

			data.TargetType = (CScheduleData.TARGET_TYPE)m_IniFileAccess.GetIniInt(Section, TargetType_Key, (int)data.TargetType);
			// The current TargetName is passed as the default, so when the key is missing the name
			// of a new schedule comes back in strValue.
			m_IniFileAccess.GetIniString(Section, TargetName_Key, data.TargetName, ref strValue);
			data.TargetName = strValue;
			data.Function = (CScheduleData.FUNCTION_ID)m_IniFileAccess.GetIniInt(Section, Function_Key, (int)data.Function);
			data.InputTerminal = (CScheduleData.INPUTTERMINAL_ID)m_IniFileAccess.GetIniInt(Section, InputTerminal_Key, (int)data.InputTerminal);
			data.DurationType = (CScheduleData.DURATION_TYPE)m_IniFileAccess.GetIniInt(Section, DurationType_Key, (int)data.DurationType);

			// Each part falls back on its own, so a section that lacks only the month key gets the
			// new schedule's month combined with the stored year and day; if the result is not a
			// valid date, the DateTime constructor throws ArgumentOutOfRangeException.
			DateTime dtStart = (DateTime)data.StartDay;
			data.StartDay = new DateTime(
				m_IniFileAccess.GetIniInt(Section, StartDayYear_Key, dtStart.Year),
				m_IniFileAccess.GetIniInt(Section, StartDayMonth_Key, dtStart.Month),
				m_IniFileAccess.GetIniInt(Section, StartDayDay_Key, dtStart.Day),
				m_IniFileAccess.GetIniInt(Section, StartDayHour_Key, dtStart.Hour),
				m_IniFileAccess.GetIniInt(Section, StartDayMinute_Key, dtStart.Minute),
				m_IniFileAccess.GetIniInt(Section, StartDaySecond_Key, dtStart.Second));
			DateTime dtFinish = (DateTime)data.FinishDay;
			data.FinishDay = new DateTime(
				m_IniFileAccess.GetIniInt(Section, FinishDayYear_Key, dtFinish.Year),
				m_IniFileAccess.GetIniInt(Section, FinishDayMonth_Key, dtFinish.Month),
				m_IniFileAccess.GetIniInt(Section, FinishDayDay_Key, dtFinish.Day),
				m_IniFileAccess.GetIniInt(Section, FinishDayHour_Key, dtFinish.Hour),
				m_IniFileAccess.GetIniInt(Section, FinishDayMinute_Key, dtFinish.Minute),
				m_IniFileAccess.GetIniInt(Section, FinishDaySecond_Key, dtFinish.Second));
			// TimeSpan(hours, minutes, seconds) does not reject values outside the clock ranges
			// but adds them up, so Hour 1, Minute 90, Second 0 reads as 2:30:00.
			TimeSpan tsTime = (TimeSpan)data.Time;
			data.Time = new TimeSpan(
				m_IniFileAccess.GetIniInt(Section, ExecuteTimeHour_Key, tsTime.Hours),
				m_IniFileAccess.GetIniInt(Section, ExecuteTimeMinute_Key, tsTime.Minutes),
				m_IniFileAccess.GetIniInt(Section, ExecuteTimeSecond_Key, tsTime.Seconds));

			data.DayOfWeekBits = (byte)m_IniFileAccess.GetIniInt(Section, DayOfWeek_Key, data.DayOfWeekBits);
			// Any value other than 0 reads as true, so a stored 2 enables the schedule just as 1
			// does.
			data.Enable = m_IniFileAccess.GetIniInt(Section, Enable_Key, data.Enable ? 1 : 0) != 0;
			data.UseFinishDay = m_IniFileAccess.GetIniInt(Section, UseFinishDay_Key, data.UseFinishDay ? 1 : 0) != 0;
			m_IniFileAccess.GetIniString(Section, Comment_Key, data.Comment, ref strValue);
			data.Comment = strValue;
			// The enum casts accept any number, so a stored value that is not defined in the enum
			// still becomes that value without an error.
			data.Status = (CScheduleData.STATUS_TYPE)m_IniFileAccess.GetIniInt(Section, ExecuteStatus_Key, (int)data.Status);
			return data;
		}

		/// <summary>
		/// Writes one schedule to its section, in the form f_GetScheduleData reads. The names
		/// and the comment are quoted, so their spaces survive.
		/// </summary>
		protected void f_SetScheduleData(string Section, CScheduleData data)
		{
			DateTime dtStart = (DateTime)data.StartDay;
			DateTime dtFinish = (DateTime)data.FinishDay;
			TimeSpan tsTime = (TimeSpan)data.Time;

			m_IniFileAccess.SetIniInt(Section, TargetType_Key, (int)data.TargetType);
			m_IniFileAccess.SetIniString(Section, TargetName_Key, data.TargetName, true);
			m_IniFileAccess.SetIniInt(Section, Function_Key, (int)data.Function);
			m_IniFileAccess.SetIniInt(Section, InputTerminal_Key, (int)data.InputTerminal);
			m_IniFileAccess.SetIniInt(Section, DurationType_Key, (int)data.DurationType);
			m_IniFileAccess.SetIniInt(Section, StartDayYear_Key, dtStart.Year);
			m_IniFileAccess.SetIniInt(Section, StartDayMonth_Key, dtStart.Month);
			m_IniFileAccess.SetIniInt(Section, StartDayDay_Key, dtStart.Day);
			m_IniFileAccess.SetIniInt(Section, StartDayHour_Key, dtStart.Hour);
			m_IniFileAccess.SetIniInt(Section, StartDayMinute_Key, dtStart.Minute);
			m_IniFileAccess.SetIniInt(Section, StartDaySecond_Key, dtStart.Second);
			m_IniFileAccess.SetIniInt(Section, FinishDayYear_Key, dtFinish.Year);
			m_IniFileAccess.SetIniInt(Section, FinishDayMonth_Key, dtFinish.Month);
			m_IniFileAccess.SetIniInt(Section, FinishDayDay_Key, dtFinish.Day);
			m_IniFileAccess.SetIniInt(Section, FinishDayHour_Key, dtFinish.Hour);
			m_IniFileAccess.SetIniInt(Section, FinishDayMinute_Key, dtFinish.Minute);
			m_IniFileAccess.SetIniInt(Section, FinishDaySecond_Key, dtFinish.Second);
			// Hours is only the 0 to 23 part of the TimeSpan, so a Time of 25:00:00 is written as
			// Hour 1 and reads back as 1:00:00.
			m_IniFileAccess.SetIniInt(Section, ExecuteTimeHour_Key, tsTime.Hours);
			m_IniFileAccess.SetIniInt(Section, ExecuteTimeMinute_Key, tsTime.Minutes);
			m_IniFileAccess.SetIniInt(Section, ExecuteTimeSecond_Key, tsTime.Seconds);
			m_IniFileAccess.SetIniInt(Section, DayOfWeek_Key, data.DayOfWeekBits);
			// Booleans are written as 0 or 1, which matches the non-zero test used when reading.
			m_IniFileAccess.SetIniInt(Section, Enable_Key, data.Enable ? 1 : 0);
			m_IniFileAccess.SetIniInt(Section, UseFinishDay_Key, data.UseFinishDay ? 1 : 0);
			m_IniFileAccess.SetIniString(Section, Comment_Key, data.Comment, true);
			m_IniFileAccess.SetIniInt(Section, ExecuteStatus_Key, (int)data.Status);
		}
	}
}
