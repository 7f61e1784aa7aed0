using System;
using System.Text;

namespace PcCtlUtPro4
{
	public partial class FormSchedule
	{
		/// <summary>
		/// The list's name for CScheduleData.TARGET_TYPE, kept as constants of that type so that a
		/// schedule's TargetType compares with them.
		/// </summary>
		public static class SCHEDULE_TARGET_TYPE
		{
			public const CScheduleData.TARGET_TYPE ST_GROUP = CScheduleData.TARGET_TYPE.TT_GROUP;
		}

		/// <summary>
		/// The list's name for CScheduleData.DURATION_TYPE. SDT_ONCE is the weekday schedule: one
		/// with no weekday chosen never runs, so its enable box cannot be changed, as in the edit
		/// dialog.
		/// </summary>
		public static class SCHEDULE_DURATION_TYPE
		{
			public const CScheduleData.DURATION_TYPE SDT_ONCE = CScheduleData.DURATION_TYPE.DT_DAYOFWEEK;
		}

		/// <summary>The schedule functions, valued as CScheduleData.FUNCTION_ID.</summary>
		public enum SCHEDULE_FUNCTION_TYPE
		{
			SF_POWERON = (int)CScheduleData.FUNCTION_ID.FID_POWERON,
			SF_POWEROFF = (int)CScheduleData.FUNCTION_ID.FID_POWEROFF,
			SF_PICTUREMUTEON = (int)CScheduleData.FUNCTION_ID.FID_PICMUTEON,
			SF_PICTUREMUTEOFF = (int)CScheduleData.FUNCTION_ID.FID_PICMUTEOFF,
			SF_SOUNDMUTEON = (int)CScheduleData.FUNCTION_ID.FID_SNDMUTEON,
			SF_SOUNDMUTEOFF = (int)CScheduleData.FUNCTION_ID.FID_SNDMUTEOFF,
			SF_OSDON = (int)CScheduleData.FUNCTION_ID.FID_OSDMUTEON,
			SF_OSDOFF = (int)CScheduleData.FUNCTION_ID.FID_OSDMUTEOFF,
			SF_ALLBLANKON = (int)CScheduleData.FUNCTION_ID.FID_ALLMUTEON,
			SF_ALLBLANKOFF = (int)CScheduleData.FUNCTION_ID.FID_ALLMUTEOFF,
			SF_CHANGEINPUT = (int)CScheduleData.FUNCTION_ID.FID_INPUTCHANGE
		}

		/// <summary>The input terminals of the input change, valued as CScheduleData.INPUTTERMINAL_ID.</summary>
		public enum SCHEDULE_CHANGEINPUT_TYPE
		{
			SCIT_COMPUTER_1 = (int)CScheduleData.INPUTTERMINAL_ID.IID_COMPUTER1,
			SCIT_COMPUTER_2 = (int)CScheduleData.INPUTTERMINAL_ID.IID_COMPUTER2,
			SCIT_COMPUTER_3 = (int)CScheduleData.INPUTTERMINAL_ID.IID_COMPUTER3,
			SCIT_VIDEO_1 = (int)CScheduleData.INPUTTERMINAL_ID.IID_VIDEO1,
			SCIT_S_VIDEO_1 = (int)CScheduleData.INPUTTERMINAL_ID.IID_SVIDEO1,
			SCIT_COMPONENT_3 = (int)CScheduleData.INPUTTERMINAL_ID.IID_COMPONENT3,
			SCIT_DIGITAL = (int)CScheduleData.INPUTTERMINAL_ID.IID_DIGITAL,
			SCIT_DIGITAL2 = (int)CScheduleData.INPUTTERMINAL_ID.IID_DIGITAL2,
			SCIT_DIGITAL3 = (int)CScheduleData.INPUTTERMINAL_ID.IID_DIGITAL3,
			SCIT_VIEWER = (int)CScheduleData.INPUTTERMINAL_ID.IID_VIEWER,
			SCIT_LAN1 = (int)CScheduleData.INPUTTERMINAL_ID.IID_LAN1,
			SCIT_USBDISPLAY = (int)CScheduleData.INPUTTERMINAL_ID.IID_USBDISPLAY,
			SCIT_APPS = (int)CScheduleData.INPUTTERMINAL_ID.IID_APPS,
			SCIT_STEREO_DVI = (int)CScheduleData.INPUTTERMINAL_ID.IID_STEREO_DVI,
			SCIT_LAN2 = (int)CScheduleData.INPUTTERMINAL_ID.IID_LAN2
		}

		/// <summary>The resource keys of the weekday names, Sunday first (bit 1 shifted by the day).</summary>
		static readonly string[] DAYOFWEEK_KEYS = {
			"ScheduleDaySunday", "ScheduleDayMonday", "ScheduleDayTuesday", "ScheduleDayWednesday",
			"ScheduleDayThursday", "ScheduleDayFriday", "ScheduleDaySaturday" };

		/// <summary>
		/// When the schedule runs: the names of its weekdays, or its date, or its first and last
		/// date when it has a finish date.
		/// </summary>
		string f_GetDurationString(CScheduleData data)
		{
			if (data.DurationType == CScheduleData.DURATION_TYPE.DT_DAYOFWEEK)
			{
				StringBuilder sbDays = new StringBuilder();
				for (int intDay = 0; intDay < DAYOFWEEK_KEYS.Length; intDay++)
				{
					if ((data.DayOfWeekBits & (1 << intDay)) != 0)
					{
						sbDays.Append(sbDays.Length == 0 ? "" : ", ").Append(m_Resources.GetString(DAYOFWEEK_KEYS[intDay]));
					}
				}
				return sbDays.ToString();
			}
			string strStart = ((DateTime)data.StartDay).ToShortDateString();
			if (!data.UseFinishDay)
			{
				return strStart;
			}
			return string.Format(m_Resources.GetString("ScheduleDurationPeriod"), strStart, ((DateTime)data.FinishDay).ToShortDateString());
		}

		/// <summary>The time of day the schedule runs, as hh:mm.</summary>
		string f_GetTimeString(CScheduleData data)
		{
			return ((TimeSpan)data.Time).ToString(@"hh\:mm");
		}
	}
}
