using System;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>The main window's part for the search of projectors on the serial ports.</summary>
	public partial class FormMain
	{
		protected internal ToolStripMenuItem mnuProjectorSearchSerial;

		partial void f_InitSerialSearch()
		{
			mnuProjectorSearchSerial = f_AddMenuItem(mnuProjector.DropDownItems, "MainMenuProjectorSearchSerial", mnuProjectorSearchSerial_Click);
		}

		/// <summary>The search dialog registers each projector that it finds.</summary>
		protected internal void mnuProjectorSearchSerial_Click(object sender, EventArgs e)
		{
			using (FormAutoSearchSerial form = new FormAutoSearchSerial())
			{
				form.OnHitSerialSearch += f_RegisterSerialProjector;
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// A projector found is registered under its model name
		/// (an automatic name when it has none) with the baud rate at which it answered, stored in
		/// the user list, shown, connected and read.
		/// </summary>
		protected internal void f_RegisterSerialProjector(string strPort, string strName, string strBaud)
		{
			CProjectorDataThread thread = m_Data.AddProjector(string.IsNullOrEmpty(strName) ? null : strName, PelviNex.DeviceType.SERIAL,
				CProjectorData.TYPE_LAN.IP, strPort, strBaud, true, "");
			if (thread == null)
			{
				return;
			}
			m_Data.SaveUserList();
			f_UpdateTree();
			f_UpdateList();
			f_ConnectAndUpdate(new int[] { thread.DataID });
		}
	}
}
