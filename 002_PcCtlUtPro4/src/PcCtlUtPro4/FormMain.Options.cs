using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The main window's part for the options: the dialog, the transport and schedule logs, the
	/// automatic update and the list imported at start.
	/// </summary>
	public partial class FormMain
	{
		/// <summary>Sends AutoAllUpdate to the enabled projectors every AutoUpdateInterval minutes.</summary>
		protected internal Timer m_AutoUpdateTimer;

		partial void f_InitOptions()
		{
			f_AddMenuItem(mnuTools.DropDownItems, "MainMenuToolsOption", mnuToolsOption_Click);
			m_AutoUpdateTimer = new Timer();
			m_AutoUpdateTimer.Tick += (s, e) => f_AutoUpdate();
			f_ApplyOptionSetting();

			COptionSetting option = m_Data.OptionSetting;
			if (option.BootImport && option.BootImportPath.Length > 0 && File.Exists(option.BootImportPath)
				&& m_Data.LoadUserList(option.BootImportPath) >= 0)
			{
				f_UpdateTree();
				f_UpdateList();
			}
		}

		/// <summary>
		/// The dialog writes into the settings before it validates them, so it gets a copy; on
		/// OK the copy becomes the settings, is stored and takes effect.
		/// </summary>
		protected internal void mnuToolsOption_Click(object sender, EventArgs e)
		{
			using (FormOptionSetting form = new FormOptionSetting())
			{
				form.OptionSetting = new COptionSetting(m_Data.OptionSetting);
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					m_Data.OptionSetting = form.OptionSetting;
					m_Data.WriteRegistryAll();
					f_ApplyOptionSetting();
				}
			}
		}

		/// <summary>Hands the log settings to the data thread and sets the update timer.</summary>
		protected internal void f_ApplyOptionSetting()
		{
			COptionSetting option = m_Data.OptionSetting;
			m_DataThread.Enqueue(new CDataThreadEventChangeLogPath { Path = option.TransportLogPath });
			m_DataThread.Enqueue(new CDataThreadEventLogEnable { Enable = option.SaveTransportLog });
			m_DataThread.Enqueue(new CDataThreadEventScheduleChangeLogPath { Path = option.ScheduleLogPath });
			m_DataThread.Enqueue(new CDataThreadEventScheduleLogEnable { Enable = option.SaveScheduleLog });
			m_AutoUpdateTimer.Stop();
			if (option.ProjectorInfoAutoUpdate)
			{
				m_AutoUpdateTimer.Interval = Math.Max(1, option.AutoUpdateInterval) * 60000;
				m_AutoUpdateTimer.Start();
			}
		}

		/// <summary>Refreshes every enabled projector.</summary>
		protected internal void f_AutoUpdate()
		{
			ArrayList enabled = new ArrayList();
			foreach (CProjectorDataThread thread in m_Data.m_colPjDatas.Values)
			{
				if (thread.CheckEnabled)
				{
					enabled.Add(thread.DataID);
				}
			}
			if (enabled.Count > 0)
			{
				m_DataThread.Enqueue(new CDataThreadEventAutoAllUpdate { TargetList = (int[])enabled.ToArray(typeof(int)) });
			}
		}
	}
}
