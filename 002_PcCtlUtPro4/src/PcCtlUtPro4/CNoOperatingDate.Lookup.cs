using System;

namespace PcCtlUtPro4
{
	public partial class CNoOperatingDate
	{
		/// <summary>
		/// The date (a boxed DateTime at midnight) that lies the given number of days after
		/// 2000-01-01.
		/// </summary>
		public static System.ValueType ToDateTime(int intDayOffset)
		{
			return new System.DateTime(2000,1,1).AddDays(intDayOffset);
		}

		/// <summary>
		/// True if the day of the given date (a boxed DateTime) is a no-operating date.
		/// </summary>
		public bool IsNoOperatingDate(System.ValueType dtDate)
		{
			return IsNoOperatingDate(f_GetDayOffset(dtDate));
		}

		/// <summary>
		/// Makes the day of the given date (a boxed DateTime) an operating day again.
		/// </summary>
		public void Remove(System.ValueType dtDate)
		{
			Remove(f_GetDayOffset(dtDate));
		}

		private int f_GetDayOffset(System.ValueType dtDate)
		{
			CNoOperatingDateData dt = new CNoOperatingDateData();
			dt.Date = dtDate;
			return dt.DayOffset;
		}
	}
}
