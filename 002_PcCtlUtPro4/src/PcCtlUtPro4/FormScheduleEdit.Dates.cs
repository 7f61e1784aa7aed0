using System;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	public partial class FormScheduleEdit
	{
		/// <summary>An item of the dialog's lists: the text shown and the value it stands for.</summary>
		public class CListItem
		{
			private string m_strDisplay;
			private int m_intValue;

			public CListItem(string strDisplay, int intValue)
			{
				m_strDisplay = strDisplay;
				m_intValue = intValue;
			}

			public string Display
			{
				get { return m_strDisplay; }
			}

			public int Value
			{
				get { return m_intValue; }
			}
		}

		/// <summary>The start date is picked in the calendar.</summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			object objDate = f_PickDate(m_dtStartCurrent, "ScheduleEditStartDateTitle");
			if (objDate != null)
			{
				m_dtStartCurrent = (DateTime)objDate;
				f_UpdateDateLimit();
			}
		}

		/// <summary>The finish date is picked in the calendar.</summary>
		private void btnFinish_Click(object sender, EventArgs e)
		{
			object objDate = f_PickDate(m_dtFinishCurrent, "ScheduleEditFinishDateTitle");
			if (objDate != null)
			{
				m_dtFinishCurrent = (DateTime)objDate;
				f_UpdateDateLimit();
			}
		}

		/// <summary>
		/// Opens the calendar on the date to pick one; returns the date picked (a boxed DateTime
		/// at midnight), or null when the calendar is cancelled.
		/// </summary>
		private object f_PickDate(DateTime dtCurrent, string strTitleKey)
		{
			using (FormSettingNoOperatingDate frmCalendar = new FormSettingNoOperatingDate(FormSettingNoOperatingDate.CALENDARMODE.CM_SINGLESELECT, m_Resources.GetString(strTitleKey)))
			{
				frmCalendar.CurrentSelect = dtCurrent;
				if (frmCalendar.ShowDialog(this) != DialogResult.OK)
				{
					return null;
				}
				return ((DateTime)frmCalendar.CurrentSelect).Date;
			}
		}

		/// <summary>
		/// Keeps the start date from today to the last day, and the finish date from the start
		/// date to the last day, and shows both.
		/// </summary>
		private void f_UpdateDateLimit()
		{
			if (m_dtStartCurrent < m_dtStartMin)
			{
				m_dtStartCurrent = m_dtStartMin;
			}
			if (m_dtStartCurrent > m_dtStartMax)
			{
				m_dtStartCurrent = m_dtStartMax;
			}
			m_dtFinishMin = m_dtStartCurrent;
			if (m_dtFinishCurrent < m_dtFinishMin)
			{
				m_dtFinishCurrent = m_dtFinishMin;
			}
			if (m_dtFinishCurrent > m_dtFinishMax)
			{
				m_dtFinishCurrent = m_dtFinishMax;
			}
			edtStart.Text = m_dtStartCurrent.ToShortDateString();
			edtFinish.Text = m_dtFinishCurrent.ToShortDateString();
		}

		/// <summary>
		/// With blnSave false the controls show m_ScheduleData; with blnSave true m_ScheduleData
		/// takes what the controls hold.
		/// </summary>
		private void f_UpdateData(bool blnSave)
		{
			CheckBox[] chkDays = { chkSunday, chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday };
			CScheduleData data = m_ScheduleData;
			if (blnSave)
			{
				if (optTargetGroup.Checked)
				{
					data.TargetType = CScheduleData.TARGET_TYPE.TT_GROUP;
					data.TargetName = cmbTargetGroup.Text;
				}
				else
				{
					data.TargetType = CScheduleData.TARGET_TYPE.TT_PROJECTOR;
					data.TargetName = m_Data.f_GetProjectorData(int.Parse((string)cmbTargetProjector.SelectedValue)).ConnectName;
				}
				// An input change keeps the terminal apart; the other details are the function.
				int intAdvanced = (int)cmbAdvancedSetting.SelectedValue;
				if ((int)cmbFunction.SelectedValue == (int)CScheduleData.FUNCTION_ID.FID_INPUTCHANGE)
				{
					data.Function = CScheduleData.FUNCTION_ID.FID_INPUTCHANGE;
					data.InputTerminal = (CScheduleData.INPUTTERMINAL_ID)intAdvanced;
				}
				else
				{
					data.Function = (CScheduleData.FUNCTION_ID)intAdvanced;
				}
				data.DurationType = (CScheduleData.DURATION_TYPE)cmbDayOfTheWeekDate.SelectedIndex;
				byte bytDays = 0;
				for (int intDay = 0; intDay < chkDays.Length; intDay++)
				{
					if (chkDays[intDay].Checked)
					{
						bytDays |= (byte)(1 << intDay);
					}
				}
				data.DayOfWeekBits = bytDays;
				TimeSpan tsTime = new TimeSpan((int)udcHour.Value, (int)udcMinute.Value, 0);
				data.Time = tsTime;
				data.StartDay = m_dtStartCurrent.Date + tsTime;
				data.FinishDay = m_dtFinishCurrent.Date + tsTime;
				data.UseFinishDay = chkFinishDate.Checked;
				data.Enable = chkEnable.Checked;
				data.Comment = edtComment.Text;
				return;
			}

			if (data.TargetType == CScheduleData.TARGET_TYPE.TT_GROUP)
			{
				optTargetGroup.Checked = true;
				cmbTargetGroup.SelectedIndex = Math.Max(0, cmbTargetGroup.FindStringExact(data.TargetName));
			}
			else
			{
				optTargetProjector.Checked = true;
				foreach (CProjectorDataThread thread in m_aryProjectors)
				{
					if (thread.ConnectName == data.TargetName)
					{
						cmbTargetProjector.SelectedValue = thread.ProjectorIDString;
						break;
					}
				}
			}
			f_UpdateTargetSelectControls();

			// Power and the mutes are chosen by their first item; the detail list follows.
			CScheduleData.FUNCTION_ID fidGroup = CScheduleData.FUNCTION_ID.FID_PICMUTEON;
			int intAdvancedValue = (int)data.Function;
			if (data.Function == CScheduleData.FUNCTION_ID.FID_POWERON || data.Function == CScheduleData.FUNCTION_ID.FID_POWEROFF)
			{
				fidGroup = CScheduleData.FUNCTION_ID.FID_POWERON;
			}
			else if (data.Function == CScheduleData.FUNCTION_ID.FID_INPUTCHANGE)
			{
				fidGroup = CScheduleData.FUNCTION_ID.FID_INPUTCHANGE;
				intAdvancedValue = (int)data.InputTerminal;
			}
			cmbFunction.SelectedValue = (int)fidGroup;
			f_UpdateAdvancedSetting();
			cmbAdvancedSetting.SelectedValue = intAdvancedValue;

			// The weekdays come before the mode, which decides whether the enable box can change.
			for (int intDay = 0; intDay < chkDays.Length; intDay++)
			{
				chkDays[intDay].Checked = (data.DayOfWeekBits & (1 << intDay)) != 0;
			}
			cmbDayOfTheWeekDate.SelectedIndex = (int)data.DurationType;
			f_SelectDayOfWeekDate((int)data.DurationType);

			m_dtStartCurrent = ((DateTime)data.StartDay).Date;
			m_dtFinishCurrent = ((DateTime)data.FinishDay).Date;
			f_UpdateDateLimit();
			chkFinishDate.Checked = data.UseFinishDay;
			f_UpdateDateEnable();

			TimeSpan tsShown = (TimeSpan)data.Time;
			udcHour.Value = tsShown.Hours;
			udcMinute.Value = tsShown.Minutes;
			chkEnable.Checked = data.Enable;
			edtComment.Text = data.Comment;
		}
	}
}
