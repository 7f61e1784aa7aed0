using System;
using System.Windows.Forms;
using ScheduleFile;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The main window's part for the schedule: the schedule list, the no-operating dates, and
	/// the start and stop of the schedule.
	/// </summary>
	public partial class FormMain
	{
		protected internal ToolStripMenuItem mnuSchedule;
		protected internal ToolStripMenuItem mnuScheduleSetting;
		protected internal ToolStripMenuItem mnuScheduleNoOperatingDate;
		protected internal ToolStripMenuItem mnuScheduleStart;
		protected internal ToolStripMenuItem mnuScheduleStop;

		partial void f_InitSchedule()
		{
			mnuSchedule = new ToolStripMenuItem(m_Resources.GetString("MainMenuSchedule"));
			mnuSchedule.Name = "MainMenuSchedule";
			mnuMain.Items.Insert(mnuMain.Items.IndexOf(mnuTools), mnuSchedule);
			mnuScheduleSetting = f_AddMenuItem(mnuSchedule.DropDownItems, "MainMenuScheduleSetting", mnuScheduleSetting_Click);
			mnuScheduleNoOperatingDate = f_AddMenuItem(mnuSchedule.DropDownItems, "MainMenuScheduleNoOperatingDate", mnuScheduleNoOperatingDate_Click);
			mnuSchedule.DropDownItems.Add(new ToolStripSeparator());
			mnuScheduleStart = f_AddMenuItem(mnuSchedule.DropDownItems, "MainMenuScheduleStart", (s, e) => f_SetScheduleExecution(true));
			mnuScheduleStop = f_AddMenuItem(mnuSchedule.DropDownItems, "MainMenuScheduleStop", (s, e) => f_SetScheduleExecution(false));
			f_UpdateScheduleMenu();
			// A start (also the one at start-up) has built the coming tasks: the pane shows them.
			ReplyProcessed += reply =>
			{
				if (reply is CDataThreadEventScheduleStart)
				{
					f_UpdateScheduleList();
					f_UpdateScheduleMenu();
				}
			};
		}

		/// <summary>Start is offered while the schedule stands still, Stop while it runs.</summary>
		protected internal void f_UpdateScheduleMenu()
		{
			mnuScheduleStart.Enabled = !m_Data.ScheduleIsInExecution;
			mnuScheduleStop.Enabled = m_Data.ScheduleIsInExecution;
		}

		/// <summary>
		/// Starts or stops the schedule through the data thread; the choice is kept, so the next
		/// start of the program starts the schedule again or not.
		/// </summary>
		protected internal void f_SetScheduleExecution(bool blnStart)
		{
			if (blnStart)
			{
				m_DataThread.Enqueue(new CDataThreadEventScheduleStart { ThreadEvent = CDataThreadEventBase.DataThreadEvent.ScheduleStart, Date = m_DataThread.VirtualTime.GetNowTime() });
			}
			else
			{
				m_DataThread.Enqueue(new CDataThreadEventBase { ThreadEvent = CDataThreadEventBase.DataThreadEvent.ScheduleStop });
			}
			m_Data.ScheduleIsInExecution = blnStart;
			m_Data.WriteRegistryFunc(CPcCtlUtPro4Reg.MODE_SCHEDULEAUTOEXECUTE);
			f_UpdateScheduleMenu();
		}

		/// <summary>
		/// The schedule list edits a copy of the schedule. On OK the copy becomes the schedule, is
		/// saved to the schedule file and, while the schedule runs, its coming tasks are rebuilt.
		/// </summary>
		protected internal void mnuScheduleSetting_Click(object sender, EventArgs e)
		{
			using (FormSchedule form = new FormSchedule(m_Data))
			{
				form.DataThread = m_DataThread;
				form.ScheduleManager = new CScheduleManager(m_Data.ScheduleManager);
				if (form.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				m_Data.ScheduleManager = form.ScheduleManager;
				// The form disposes the manager it holds last; the program keeps it.
				form.ScheduleManager = null;
			}
			CScheduleFile file = new CScheduleFile();
			file.Schedule = m_Data.ScheduleManager;
			file.SaveScheduleFile(m_Data.ScheduleFilePath, false);
			if (m_Data.ScheduleIsInExecution)
			{
				f_SetScheduleExecution(true);
			}
		}

		/// <summary>
		/// The calendar edits a copy of the no-operating dates; on OK the copy takes their place
		/// and is stored.
		/// </summary>
		protected internal void mnuScheduleNoOperatingDate_Click(object sender, EventArgs e)
		{
			using (FormSettingNoOperatingDate form = new FormSettingNoOperatingDate(FormSettingNoOperatingDate.CALENDARMODE.CM_MULTISELECT))
			{
				form.NoOperatingDate = new CNoOperatingDate(m_Data.NoOperatingDate);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					m_Data.NoOperatingDate = form.NoOperatingDate;
					m_Data.WriteRegistryAll();
				}
			}
		}
	}
}
