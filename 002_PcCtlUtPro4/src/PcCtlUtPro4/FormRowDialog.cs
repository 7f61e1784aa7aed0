using System.Drawing;
using System.Windows.Forms;

using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// A dialog laid out in code as rows of captioned controls above an OK and a Cancel button;
	/// the texts come from PcCtlUtPro4Res.
	/// </summary>
	public class FormRowDialog : Form
	{
		protected const int ROW_HEIGHT = 22;		// 1行の高さ
		protected const int MARGIN = 12;			// 余白

		protected CResourceAccess m_Resources;	// リソース管理クラス
		protected readonly int m_intLabelWidth;	// 項目名の幅
		protected readonly int m_intEditWidth;	// 入力欄の幅

		protected FormRowDialog(int intLabelWidth, int intEditWidth)
		{
			m_Resources = new CResourceAccess("PcCtlUtPro4Res");
			m_intLabelWidth = intLabelWidth;
			m_intEditWidth = intEditWidth;
		}

		/// <summary>The dialog's inner width.</summary>
		protected int DialogWidth
		{
			get { return MARGIN + m_intLabelWidth + m_intEditWidth + MARGIN; }
		}

		/// <summary>
		/// Adds a control with its caption: a radio button or check box takes the caption itself
		/// and the whole width, any other control gets a label on its left.
		/// </summary>
		/// <param name="intIndent">how far the row is moved right</param>
		/// <param name="intLines">the control's height in rows</param>
		protected T f_AddRow<T>(T ctl, string strName, string strKey, int intIndent, int intLines, ref int intY) where T : Control
		{
			ctl.Name = strName;
			if (ctl is ButtonBase)
			{
				ctl.Text = m_Resources.GetString(strKey);
				ctl.SetBounds(MARGIN + intIndent, intY, m_intLabelWidth + m_intEditWidth - intIndent, ROW_HEIGHT);
			}
			else
			{
				Label lbl = new Label();
				lbl.Name = "lbl" + strName.Substring(3);
				lbl.Text = m_Resources.GetString(strKey);
				lbl.SetBounds(MARGIN + intIndent, intY + 3, m_intLabelWidth - intIndent - 6, ROW_HEIGHT * intLines);
				this.Controls.Add(lbl);
				ctl.SetBounds(MARGIN + m_intLabelWidth, intY, m_intEditWidth, ROW_HEIGHT * intLines);
			}
			this.Controls.Add(ctl);
			intY += ROW_HEIGHT * intLines + 6;
			return ctl;
		}

		/// <summary>
		/// Adds a button at the given place.
		/// </summary>
		protected Button f_AddButton(string strName, string strKey, int intX, int intY, int intWidth)
		{
			Button btn = new Button();
			btn.Name = strName;
			btn.Text = m_Resources.GetString(strKey);
			btn.SetBounds(intX, intY, intWidth, 26);
			this.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// Adds OK and Cancel at the bottom right below the rows and makes the form a fixed dialog
		/// of that size; OK's Click is the caller's.
		/// </summary>
		protected void f_FinishLayout(out Button btnOK, string strOKKey, out Button btnCancel, string strCancelKey, int intY, string strTitleKey)
		{
			btnCancel = f_AddButton("btnCancel", strCancelKey, DialogWidth - MARGIN - 80, intY, 80);
			btnOK = f_AddButton("btnOK", strOKKey, DialogWidth - MARGIN - 166, intY, 80);
			btnCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(DialogWidth, intY + btnOK.Height + MARGIN);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = m_Resources.GetString(strTitleKey);
		}
	}
}
