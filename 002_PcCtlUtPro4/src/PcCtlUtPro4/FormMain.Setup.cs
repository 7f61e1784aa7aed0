using System;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>The main window's part for the setup window (lens, lamp set-ups, keystone).</summary>
	public partial class FormMain
	{
		protected internal CSetupFormManager m_SetupFormManager;
		protected internal System.Windows.Forms.ToolStripMenuItem mnuProjectorSetup;

		/// <summary>The reads whose end the setup window waits for.</summary>
		protected internal static readonly CThreadCommandBase.ThreadCommand[] SETUP_READ_COMMANDS = {
			CThreadCommandBase.ThreadCommand.GetSetupOptions, CThreadCommandBase.ThreadCommand.GetLampSetups,
			CThreadCommandBase.ThreadCommand.GetKeystons };

		/// <summary>
		/// The setup window's requests go to the data thread for the one projector it shows.
		/// </summary>
		partial void f_InitSetup()
		{
			m_SetupFormManager = new CSetupFormManager();
			m_SetupFormManager.lsvPjList = lsvPjList;
			m_SetupFormManager.GetSetupReauestProc = intID =>
				m_DataThread.Enqueue(new CDataThreadEventGetSetupOptions { TargetList = new int[] { intID } });
			m_SetupFormManager.SetLensShutterProc = (intID, intControl) =>
				m_DataThread.Enqueue(new CDataThreadEventSetLensShutter { TargetList = new int[] { intID }, Control = intControl });
			m_SetupFormManager.SetLensControlProc = (intID, intControl, intDirection) =>
				m_DataThread.Enqueue(new CDataThreadEventSetLensControl { TargetList = new int[] { intID }, Control = intControl, Direction = intDirection });
			m_SetupFormManager.SetLampModesProc = (intID, arrArgs) =>
				m_DataThread.Enqueue(new CDataThreadEventSetLampSetups { TargetList = new int[] { intID }, ArgsList = arrArgs });
			m_SetupFormManager.SetKeystonProc = (intID, intGainId, intSubNumber, intAdjMode, shtValue, blnReqAfterAdj) =>
				m_DataThread.Enqueue(new CDataThreadEventSetKeyston { TargetList = new int[] { intID }, GainId = intGainId, SubNumber = intSubNumber, AdjMode = intAdjMode, Value = shtValue, ReqAfterAdj = blnReqAfterAdj });
			mnuProjectorSetup = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorSetup", mnuProjectorSetup_Click);
			ReplyProcessed += f_RouteSetupReply;
			FormClosed += (s, e) => m_SetupFormManager.Dispose();
		}

		/// <summary>
		/// Opens the setup window for the first selected projector; while it is open for another
		/// projector (one window at most), that window comes to the front.
		/// </summary>
		protected internal void mnuProjectorSetup_Click(object sender, EventArgs e)
		{
			int[] ids = f_GetSelectedIDs();
			if (ids.Length == 0)
			{
				return;
			}
			m_SetupFormManager.ProjectorList = m_Data.m_colPjDatas;
			if (!m_SetupFormManager.OpenChild(ids[0], this, false))
			{
				FormSetup form = m_SetupFormManager.GetSetupForm(ids[0]);
				if (form != null)
				{
					form.Activate();
				}
			}
		}

		/// <summary>A finished or failed setup read goes to the setup window.</summary>
		protected internal void f_RouteSetupReply(CDataThreadEventBase reply)
		{
			CDataThreadEventCommandCompleted completed = reply as CDataThreadEventCommandCompleted;
			CDataThreadEventCommandErrorEnd errorEnd = reply as CDataThreadEventCommandErrorEnd;
			if (completed != null && Array.IndexOf(SETUP_READ_COMMANDS, completed.CmdId) >= 0)
			{
				m_SetupFormManager.f_OnCompleteGetSetup(completed.ItemID, false);
			}
			else if (errorEnd != null && Array.IndexOf(SETUP_READ_COMMANDS, errorEnd.CmdId) >= 0)
			{
				m_SetupFormManager.f_OnCompleteGetSetup(errorEnd.ItemID, true);
			}
		}
	}
}
