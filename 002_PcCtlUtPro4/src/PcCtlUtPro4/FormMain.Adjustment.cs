using System;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The main window's part for the property and adjustment screens: each opens for the
	/// selected projector through its manager, its requests go to the data thread, and the
	/// replies of its reads come back to it.
	/// </summary>
	public partial class FormMain
	{
		protected internal CPropertyFormManager m_PropertyForms;
		protected internal CAdjustmentFormManager m_AdjustmentForms;
		protected internal ToolStripMenuItem mnuProjectorProperty;
		protected internal ToolStripMenuItem mnuProjectorAdjustment;

		/// <summary>The reads whose end the adjustment screen waits for.</summary>
		protected internal static readonly CThreadCommandBase.ThreadCommand[] GAIN_READ_COMMANDS = {
			CThreadCommandBase.ThreadCommand.GetAllGain, CThreadCommandBase.ThreadCommand.Get3DGain,
			CThreadCommandBase.ThreadCommand.Get3DOption, CThreadCommandBase.ThreadCommand.GetBrightness,
			CThreadCommandBase.ThreadCommand.GetContrast, CThreadCommandBase.ThreadCommand.GetColor,
			CThreadCommandBase.ThreadCommand.GetHue, CThreadCommandBase.ThreadCommand.GetSharp,
			CThreadCommandBase.ThreadCommand.GetVolume };

		/// <summary>The reads of what the property screen shows.</summary>
		protected internal static readonly CThreadCommandBase.ThreadCommand[] STATUS_READ_COMMANDS = {
			CThreadCommandBase.ThreadCommand.AllUpdate, CThreadCommandBase.ThreadCommand.GetStatus };

		partial void f_InitAdjustment()
		{
			// The property screen shows the name, lamp and filter times, the signal and the
			// remarks: its refresh is the full read.
			m_PropertyForms = new CPropertyFormManager();
			m_PropertyForms.ProjectorList = m_Data.m_colPjDatas;
			m_PropertyForms.GetParamReauestProc = intID => m_DataThread.Enqueue(new CDataThreadEventAutoAllUpdate { TargetList = new int[] { intID } });
			m_AdjustmentForms = new CAdjustmentFormManager();
			m_AdjustmentForms.ProjectorList = m_Data.m_colPjDatas;
			m_AdjustmentForms.GetGainReauestProc = (intID, item) => m_DataThread.Enqueue(f_GetGainRequest(new int[] { intID }, item));
			m_AdjustmentForms.SetGainReauestProc = (intID, item, intParam) => m_DataThread.Enqueue(f_SetGainRequest(new int[] { intID }, item, intParam));

			mnuProjectorProperty = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorProperty", (s, e) => f_OpenChild(m_PropertyForms));
			mnuProjectorAdjustment = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorAdjustment", (s, e) => f_OpenChild(m_AdjustmentForms));
			lsvPjList.DoubleClick += (s, e) => f_OpenChild(m_PropertyForms);
			ReplyProcessed += f_RouteToChildForms;
			FormClosed += (s, e) =>
			{
				m_PropertyForms.Dispose();
				m_AdjustmentForms.Dispose();
			};
		}

		/// <summary>Opens the manager's screen for the first selected projector.</summary>
		protected internal void f_OpenChild(CChildFormManager manager)
		{
			int[] ids = f_GetSelectedIDs();
			if (ids.Length > 0)
			{
				manager.OpenChild(ids[0], this, false);
			}
		}

		/// <summary>
		/// The read of an adjustment item: all gains (with the 3D items for RG_ALL_WITH3D), one
		/// picture gain, a white balance (sub number in _3D_WHTBAL_SUBID order) or colour
		/// temperature gain, or a 3D option (_3D_PARAM_ID order).
		/// </summary>
		protected internal static CDataThreadEventBase f_GetGainRequest(int[] ids, FormAdjustment.REQUESTED_GAIN item)
		{
			switch (item)
			{
				case FormAdjustment.REQUESTED_GAIN.RG_ALL:
				case FormAdjustment.REQUESTED_GAIN.RG_ALL_WITH3D:
					return new CDataThreadEventGetAllGain { TargetList = ids, Gain3D = item == FormAdjustment.REQUESTED_GAIN.RG_ALL_WITH3D };
				case FormAdjustment.REQUESTED_GAIN.RG_BRIGHTNESS:
					return new CDataThreadEventGetBrightness { TargetList = ids };
				case FormAdjustment.REQUESTED_GAIN.RG_CONTRAST:
					return new CDataThreadEventGetContrast { TargetList = ids };
				case FormAdjustment.REQUESTED_GAIN.RG_COLOR:
					return new CDataThreadEventGetColor { TargetList = ids };
				case FormAdjustment.REQUESTED_GAIN.RG_HUE:
					return new CDataThreadEventGetHue { TargetList = ids };
				case FormAdjustment.REQUESTED_GAIN.RG_SHARPNESS:
					return new CDataThreadEventGetSharpness { TargetList = ids };
				case FormAdjustment.REQUESTED_GAIN.RG_VOLUME:
					return new CDataThreadEventGetVolume { TargetList = ids };
				case FormAdjustment.REQUESTED_GAIN.RG_COLOR_TEMPERATURE:
					return new CDataThreadEventGet3DGain { TargetList = ids, GainId = (int)_3D_GAIN_ID.COLOR_TEMPERATURE, SubNumber = (int)_3D_COL_TEMP_SUBID.NONE };
			}
			if (item < FormAdjustment.REQUESTED_GAIN.RG_COLOR_TEMPERATURE)
			{
				return new CDataThreadEventGet3DGain { TargetList = ids, GainId = (int)_3D_GAIN_ID.WHITE_BALANCE, SubNumber = item - FormAdjustment.REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_R };
			}
			return new CDataThreadEventGet3DOption { TargetList = ids, Id = item - FormAdjustment.REQUESTED_GAIN.RG_3D_DARK_TIME + (int)_3D_PARAM_ID.DARK_TIME };
		}

		/// <summary>The setting of an adjustment item to intParam, numbered as for its read.</summary>
		protected internal static CDataThreadEventBase f_SetGainRequest(int[] ids, FormAdjustment.REQUESTED_GAIN item, int intParam)
		{
			switch (item)
			{
				case FormAdjustment.REQUESTED_GAIN.RG_BRIGHTNESS:
					return new CDataThreadEventSetBrightness { TargetList = ids, Param = intParam };
				case FormAdjustment.REQUESTED_GAIN.RG_CONTRAST:
					return new CDataThreadEventSetContrast { TargetList = ids, Param = intParam };
				case FormAdjustment.REQUESTED_GAIN.RG_COLOR:
					return new CDataThreadEventSetColor { TargetList = ids, Param = intParam };
				case FormAdjustment.REQUESTED_GAIN.RG_HUE:
					return new CDataThreadEventSetHue { TargetList = ids, Param = intParam };
				case FormAdjustment.REQUESTED_GAIN.RG_SHARPNESS:
					return new CDataThreadEventSetSharpness { TargetList = ids, Param = intParam };
				case FormAdjustment.REQUESTED_GAIN.RG_VOLUME:
					return new CDataThreadEventSetVolume { TargetList = ids, Param = intParam };
			}
			CDataThreadEventBase read = f_GetGainRequest(ids, item);
			if (read is CDataThreadEventGet3DGain gain)
			{
				return new CDataThreadEventSet3DGain { TargetList = ids, GainId = gain.GainId, SubNumber = gain.SubNumber,
					AdjMode = (int)CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, Value = (short)intParam };
			}
			return new CDataThreadEventSet3DOption { TargetList = ids, Id = ((CDataThreadEventGet3DOption)read).Id, Value = intParam };
		}

		/// <summary>
		/// A finished gain read (completed or failed) ends the adjustment screen's wait, then it
		/// shows the values; a finished status read refreshes the property screen; progress goes
		/// to both screens' own progress handling.
		/// </summary>
		protected internal void f_RouteToChildForms(CDataThreadEventBase reply)
		{
			int intID;
			CThreadCommandBase.ThreadCommand command;
			switch (reply)
			{
				case CDataThreadEventCommandCompleted completed:
					intID = completed.ItemID;
					command = completed.CmdId;
					break;
				case CDataThreadEventCommandErrorEnd errorEnd:
					intID = errorEnd.ItemID;
					command = errorEnd.CmdId;
					break;
				case CDataThreadEventCommandProgress progress:
					m_AdjustmentForms.GetAdjustmentForm(progress.ItemID)?.f_UpdateParam();
					m_PropertyForms.GetPropertyForm(progress.ItemID)?.f_UpdateParam();
					return;
				default:
					return;
			}
			if (Array.IndexOf(GAIN_READ_COMMANDS, command) >= 0 && m_AdjustmentForms.GetAdjustmentForm(intID) != null)
			{
				m_AdjustmentForms.f_OnCompleteGetGain(intID);
				m_AdjustmentForms.GetAdjustmentForm(intID).f_UpdateParam();
			}
			if (Array.IndexOf(STATUS_READ_COMMANDS, command) >= 0)
			{
				m_PropertyForms.GetPropertyForm(intID)?.f_UpdateParam();
			}
		}
	}
}
