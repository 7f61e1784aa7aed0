using System;
using System.Drawing;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
	public partial class FormSettingNoOperatingDate
	{
		/// <summary>One cell of the calendar grid: its label, whether it can be picked, and its day.</summary>
		public class CalenderDateControlProperty
		{
			public Label ctlDayLabel;
			public bool blnEnabled;
			/// <summary>The cell's day, in days since 1 January of FIRST_YEAR.</summary>
			public int dtDate;
		}

		/// <summary>Marks a no-operating day, as the blank icon cannot be seen.</summary>
		static readonly Color NOOPERATINGDATE_BACKCOLOR = Color.LightPink;

		/// <summary>The same day of the month before (or its last day), not before FIRST_YEAR.</summary>
		private void f_GoLastMonth()
		{
			System.DateTime dtCurrent = f_GetCurrentSelect();
			if (dtCurrent.Year > FIRST_YEAR || dtCurrent.Month > 1)
			{
				f_SetCurrentDay((System.ValueType)dtCurrent.AddMonths(-1));
			}
		}

		/// <summary>The same day of the month after (or its last day), not after LAST_YEAR.</summary>
		private void f_GoNextMonth()
		{
			System.DateTime dtCurrent = f_GetCurrentSelect();
			if (dtCurrent.Year < LAST_YEAR || dtCurrent.Month < 12)
			{
				f_SetCurrentDay((System.ValueType)dtCurrent.AddMonths(1));
			}
		}

		/// <summary>Makes the date (a boxed DateTime) the current one and shows its month.</summary>
		private void f_SetCurrentDay(System.ValueType dtDate)
		{
			m_dtCurrentSelect = ((System.DateTime)dtDate).Date;
			f_UpdateCarendar();
			f_UpdateButtonEnable();
		}

		/// <summary>The current date, today when none is set.</summary>
		private System.DateTime f_GetCurrentSelect()
		{
			return (m_dtCurrentSelect == null) ? System.DateTime.Today : ((System.DateTime)m_dtCurrentSelect).Date;
		}

		/// <summary>
		/// Fills the six weeks, Sunday first, around the current date's month: days of the month
		/// can be picked, other days are grey. The current day has a frame; a no-operating day
		/// has the icon and a coloured back.
		/// </summary>
		private void f_UpdateCarendar()
		{
			System.DateTime dtCurrent = f_GetCurrentSelect();
			System.DateTime dtFirst = new System.DateTime(dtCurrent.Year, dtCurrent.Month, 1);
			System.DateTime dtCell = dtFirst.AddDays(-(int)dtFirst.DayOfWeek);
			System.DateTime dtBase = new System.DateTime(FIRST_YEAR, 1, 1);
			System.DateTime dtLast = new System.DateTime(LAST_YEAR, 12, 31);

			lblCarendarMonth.Text = dtFirst.ToString("Y");
			for (int intI = 0; intI < MAX_CALENDAR_DAYS; intI++, dtCell = dtCell.AddDays(1))
			{
				CalenderDateControlProperty cell = m_aryCalenderDateControlProperty[intI];
				Label lblDay = cell.ctlDayLabel;
				cell.dtDate = (dtCell - dtBase).Days;
				cell.blnEnabled = dtCell.Month == dtCurrent.Month && dtCell >= dtBase && dtCell <= dtLast;
				bool blnNoOperating = m_NoOperatingDate.IsNoOperatingDate(cell.dtDate);

				lblDay.Text = dtCell.Day.ToString();
				if (!cell.blnEnabled)
				{
					lblDay.ForeColor = SystemColors.GrayText;
				}
				else if (dtCell.DayOfWeek == DayOfWeek.Sunday)
				{
					lblDay.ForeColor = Color.Red;
				}
				else if (dtCell.DayOfWeek == DayOfWeek.Saturday)
				{
					lblDay.ForeColor = Color.Blue;
				}
				else
				{
					lblDay.ForeColor = SystemColors.WindowText;
				}
				lblDay.ImageIndex = blnNoOperating ? 0 : -1;
				lblDay.BackColor = blnNoOperating ? NOOPERATINGDATE_BACKCOLOR : SystemColors.Window;
				lblDay.BorderStyle = (dtCell == dtCurrent) ? BorderStyle.FixedSingle : BorderStyle.None;
			}
			btnLastMonth.Enabled = dtFirst > dtBase;
			btnNextMonth.Enabled = dtFirst.AddMonths(1) <= dtLast;
		}
	}
}
