/*
 * Options dialog that edits a COptionSetting. On Load it copies the settings into the controls. On
 * OK it copies them back while validating the three paths and the auto update interval, and
 * reports every failure at once from a bit mask of ERROR_CODE flags. The object in OptionSetting
 * is both source and target, so the caller assigns it before the form loads and reads it after
 * DialogResult.OK. Check boxes enable their own edit fields, and path fields are filled by browse
 * dialogs or drag and drop within the length limits of COptionSetting. The bulk import row appears
 * only when ShowImportOption is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Summary description for FormOptionSetting.
	/// </summary>
	public class FormOptionSetting : Form
	{

		#region Constant
		/// <summary>
		/// 自動更新時間間隔最大値
		/// </summary>
		public const int AUTOUPDATEINTERVAL_MAX = 60;
		/// <summary>
		/// 自動更新時間間隔最小値
		/// </summary>
		public const int AUTOUPDATEINTERVAL_MIN = 1;
		#endregion

		/// <summary>
		/// 画面での入力値にエラーがないか確認を行った場合のエラーコードを表します。
		/// </summary>
		/// <remarks>２つ以上、エラーがあった場合フラグのOR結果が返されます。</remarks>
		/// <example>
		///	Dim nerr as Integer
		///	nerr = f_UpdateData(False)
		///	If (nerr and ERROR_OVERTRANSPORTLOGPATH) <> 0 Then
		///		'データ記録ログ保存先のパスエラーがあります。
		///	End If
		///	If (nerr and ERROR_TRANSPORTLOGPATH) <> 0 Then
		///		'データ記録ログ保存先のパスがフルパスではありません。
		///	End If
		///	If (nerr and ERROR_UPDATEINTERVAL) <> 0 Then
		///		'自動更新間隔が数値ではない、または、1-60の範囲内にありません。
		///	End If
		///	If (nerr and ERROR_SCHEDULELOGPATH) <> 0 Then
		///		'スケジュールログ保存先のパスがフルパスではありません。
		///	End If
		///	If (nerr and ERROR_OVERSCHEDULELOGPATH) <> 0 Then
		///		'スケジュールログ保存先のパスエラーがあります。
		///	End If
		///	If (nerr and ERROR_BOOTIMPORTPATH) <> 0 Then
		///		' DLP Cinemaタブの一括登録リストのパスがフルパスではありません。
		///	End If
		///	If (nerr and ERROR_OVERBOOTIMPORTPATH) <> 0 Then
		///		' DLP Cinemaタブの一括登録リストのパスエラーがあります。
		///	End If
		/// </example>
		public enum ERROR_CODE
		{
			/// <summary>
			/// DLP Cinemaタブの一括登録リストのパスエラーがあります。
			/// </summary>
			EC_OVERBOOTIMPORTPATH		= 0x40,
			/// <summary>
			/// スケジュールログ保存先のパスエラーがあります。
			/// </summary>
			EC_OVERSCHEDULELOGPATH		= 0x20,
			/// <summary>
			/// データ記録ログ保存先のパスエラーがあります。
			/// </summary>
			EC_OVERTRANSPORTLOGPATH		= 0x10,
			/// <summary>
			/// DLP Cinemaタブの一括登録リストのパスがフルパスではありません。
			/// </summary>
			EC_BOOTIMPORTPATH			= 0x8,
			/// <summary>
			/// 自動更新間隔が数値ではない、または、1-60の範囲内にありません。
			/// </summary>
			EC_UPDATEINTERVAL			= 0x4,
			/// <summary>
			/// スケジュールログ保存先のパスがフルパスではありません。
			/// </summary>
			EC_SCHEDULELOGPATH			= 0x2,
			/// <summary>
			/// データ記録ログ保存先のパスがフルパスではありません。
			/// </summary>
			EC_TRANSPORTLOGPATH			= 0x1,
			/// <summary>
			/// チェック結果が正常の場合。
			/// </summary>
			EC_NONE						= 0,
		}

		#region Field

		/// <summary>
		/// オプション設定を表すCOptionSetting型プロパティ
		/// </summary>
		protected COptionSetting m_optOptionSetting;
		/// <summary>
		/// フォームが表示された状態かを保持するフラグ
		/// </summary>
		protected bool m_IsShown;

		#endregion

		#region Property

		/// <summary>
		/// オプション設定を表すCOptionSetting型プロパティ
		/// </summary>
		public COptionSetting OptionSetting
		{
			// Controls are filled from this object only during Load, so assigning another one
			// afterwards does not refresh the form. OK writes into whichever object is set at that
			// moment.
			get { return m_optOptionSetting; }
			set { m_optOptionSetting = value; }
		}

		#endregion

		#region Control
		private System.Windows.Forms.TextBox edtSaveScheduleLog;
		private System.Windows.Forms.Button btnSaveScheduleLog;
		private System.Windows.Forms.CheckBox chkSaveScheduleLog;
		private System.Windows.Forms.Button btnBootImport;
		private System.Windows.Forms.TextBox edtBootImport;
		private System.Windows.Forms.CheckBox chkBootImport;
		
		private CResourceAccess				m_Resources;	// リソース管理クラス
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.CheckBox chkAppExitByMainClose;
		private System.Windows.Forms.CheckBox chkSaveTransportLog;
		private System.Windows.Forms.TextBox edtSaveTransportLog;
		private System.Windows.Forms.Button btnSaveTransportLog;
		private System.Windows.Forms.CheckBox chkAutoUpdate;
		private System.Windows.Forms.TextBox edtAutoUpdateInterval;
		private System.Windows.Forms.Label lblAutoUpdateInterval;
		private System.Windows.Forms.Label lblAutoUpdateInterval2;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FormOptionSetting()
		{
			System.Boolean
				blnComp = false;

			try
			{
				InitializeComponent();

				// データ初期化
				m_optOptionSetting = new COptionSetting();

				// Dialog titles, messages and the file filter are all read through this object by
				// resource name.
				m_Resources	= new CResourceAccess("PcCtlUtPro4Res");

				// Stays false through Load, so the bulk import warning in
				// chkBootImport_CheckedChanged is not raised while Load fills the check boxes.
				m_IsShown = false;
				blnComp = true;
			}
			finally
			{
				// Reached with blnComp false only when a step above threw; the partly built form
				// is disposed before the exception propagates.
				if (blnComp == false)
				{
					// 失敗処理.
					this.Dispose(true);
				}
			}
		}
		#endregion

		#region Private Method

		/// <summary>
		/// FormOptionSetting_Loadイベント
		/// </summary>
		/// <remarks></remarks>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void FormOptionSetting_Load(Object sender, EventArgs e)
		{
			// コントロール初期化
			f_InitControls();

			// 更新.
			f_UpdateData(true);
		}

		/// <summary>
		/// FormOptionSetting_Shownイベント
		/// </summary>
		/// <remarks></remarks>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void FormOptionSetting_Shown(Object sender, EventArgs e)
		{
			// Shown follows Load, so from here on CheckedChanged events come from the user rather
			// than from f_UpdateData(true).
			m_IsShown = true;
		}

		/// <summary>
		/// btnOK_Clickイベント
		/// </summary>
		/// <remarks></remarks>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void btnOK_Click(Object sender, EventArgs e)
		{
			// Collects one message line per set error flag, in a fixed order, joined by CRLF. For
			// example, a result of 0x5 (EC_TRANSPORTLOGPATH | EC_UPDATEINTERVAL) yields the
			// transport log path message followed by the update interval message.
			String
				strWork = "";
			Int32
				intUpdateResult;

			// 更新.
			intUpdateResult = f_UpdateData(false);
			// f_UpdateData(false) has already written each field that passed into
			// m_optOptionSetting. The settings object therefore changes even when errors are shown
			// below and the dialog stays open.
			if ((intUpdateResult & (Int32)ERROR_CODE.EC_TRANSPORTLOGPATH) != 0)
			{
				if(strWork.Length > 0)
					strWork += "\r\n";
				strWork += m_Resources.GetString("OptionMsgTransportLogPathErrorMessage");
			}
			if ((intUpdateResult & (Int32)ERROR_CODE.EC_OVERTRANSPORTLOGPATH) != 0)
			{
				if(strWork.Length > 0)
					strWork += "\r\n";
				strWork += 
					String.Format(m_Resources.GetString("OptionMsgOverFlowTransportLogPathMessage")
					, COptionSetting.MAX_TRANSPORTLOGPATH
					);
			}
			if ((intUpdateResult & (Int32)ERROR_CODE.EC_SCHEDULELOGPATH) != 0)
			{
				if(strWork.Length > 0)
					strWork += "\r\n";
				strWork += m_Resources.GetString("OptionMsgScheduleLogPathErrorMessage");
			}
			if ((intUpdateResult & (Int32)ERROR_CODE.EC_OVERSCHEDULELOGPATH) != 0)
			{
				if(strWork.Length > 0)
					strWork += "\r\n";
				strWork += 
					String.Format(m_Resources.GetString("OptionMsgOverFlowScheduleLogPathMessage")
					, COptionSetting.MAX_SCHEDULELOGPATH
					);
			}
			// Both bounds fill the message, 1 and 60, whether the text was not a number or was out
			// of range.
			if ((intUpdateResult & (Int32)ERROR_CODE.EC_UPDATEINTERVAL) != 0)
			{
				if(strWork.Length > 0)
					strWork += "\r\n";
				strWork += 
					String.Format(m_Resources.GetString("OptionMsgUpdateIntervalErrorMessage")
					, AUTOUPDATEINTERVAL_MIN
					, AUTOUPDATEINTERVAL_MAX
					);
			}
			// Boot import flags are reported only when that row is visible. f_UpdateData skips the
			// row otherwise, so those flags cannot be set then.
			if (m_optOptionSetting.ShowImportOption)
			{
				if ((intUpdateResult & (Int32)ERROR_CODE.EC_BOOTIMPORTPATH) != 0)
				{
					if(strWork.Length > 0)
						strWork += "\r\n";
					strWork += m_Resources.GetString("OptionMsgBootImportPathErrorMessage");
				}
				if ((intUpdateResult & (Int32)ERROR_CODE.EC_OVERBOOTIMPORTPATH) != 0)
				{
					if(strWork.Length > 0)
						strWork += "\r\n";
					strWork += 
						String.Format(m_Resources.GetString("OptionMsgOverFlowBootImportPathMessage")
						, COptionSetting.MAX_BOOTIMPORTPATH
						);
				}
			}

			// Any message keeps the dialog open so the fields can be corrected; only an empty
			// message sets DialogResult.OK and closes.
			if (strWork.Length > 0)
			{
				//エラー・メッセージ表示.
				MessageBox.Show(strWork
					, m_Resources.GetString("PcCtlUtPro4MsgTitle")
					, MessageBoxButtons.OK
					, MessageBoxIcon.Hand
					);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}


		/// <summary>
		/// btnCancel_Clickイベント
		/// </summary>
		/// <remarks>フォーム・クローズ</remarks>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void btnCancel_Click(Object sender, EventArgs e)
		{
			//フォーム・クローズ.
			this.Close();
		}

		/// <summary>
		/// データ記録ログ保存先選択
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void btnSaveTransportLog_Click(Object sender, EventArgs e)
		{

			String
				strSelectedPath;
			FolderBrowserDialog
				fdbFolderDlg = new FolderBrowserDialog();
			// One handler serves both browse buttons, since InitializeComponent also wires
			// btnSaveScheduleLog.Click here. The sender decides which text box, description and
			// length limit apply.
			bool isScheduleLog = btnSaveScheduleLog.Equals(sender);


			if (isScheduleLog)
			{
				fdbFolderDlg.Description = m_Resources.GetString("OptionMsgSelectScheduleLogPath");
			}
			else
			{
				fdbFolderDlg.Description = m_Resources.GetString("OptionMsgSelectTransportLogPath");
			}
			fdbFolderDlg.RootFolder = Environment.SpecialFolder.Desktop;
			if (isScheduleLog)
			{
				// The browser opens at the folder already typed in the matching box.
				fdbFolderDlg.SelectedPath = this.edtSaveScheduleLog.Text;
			}
			else
			{
				fdbFolderDlg.SelectedPath = this.edtSaveTransportLog.Text;
			}
			fdbFolderDlg.ShowNewFolderButton = true;

			if (fdbFolderDlg.ShowDialog(this) == DialogResult.OK)
			{
				strSelectedPath = fdbFolderDlg.SelectedPath;
				// A folder longer than the matching limit is rejected with a message, and the text
				// box keeps its previous value.
				if(strSelectedPath.Length> (isScheduleLog ? COptionSetting.MAX_SCHEDULELOGPATH : COptionSetting.MAX_TRANSPORTLOGPATH))
				{
				
					//エラー・メッセージ表示.
					String message;
					if (isScheduleLog)
					{
						message = String.Format(m_Resources.GetString("OptionMsgOverFlowScheduleLogPathMessage")
							, COptionSetting.MAX_SCHEDULELOGPATH
							);
					}
					else
					{
						message = String.Format(m_Resources.GetString("OptionMsgOverFlowTransportLogPathMessage")
							, COptionSetting.MAX_TRANSPORTLOGPATH
							);
					}

					MessageBox.Show(message
						, m_Resources.GetString("PcCtlUtPro4MsgTitle")
						, MessageBoxButtons.OK
						, MessageBoxIcon.Hand
						);
				}
				else if (isScheduleLog)
				{
					this.edtSaveScheduleLog.Text = strSelectedPath;
				}
				else
				{
					this.edtSaveTransportLog.Text = strSelectedPath;
				}

			}
		}

		/// <summary>
		/// 一括登録リストファイル選択
		/// </summary>
		/// <param name="sender">イベントの発生元</param>
		/// <param name="e">イベント引数</param>
		private void btnBootImport_Click(Object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();

			ofd.FileName = "user.lst";
			// Opens in the folder of the current path, or in the Personal folder when the box is
			// empty.
			if(this.edtBootImport.Text != "")
			{
				ofd.InitialDirectory = Path.GetDirectoryName(this.edtBootImport.Text);
			}
			else
			{
				ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			ofd.Filter = m_Resources.GetString("UserListFileFilter");
			ofd.FilterIndex = 1;
			// RestoreDirectory puts the process's current directory back after the dialog closes.
			ofd.RestoreDirectory = true;
			ofd.CheckPathExists = true;

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				// Unlike the folder browser, no length check happens here. f_UpdateData flags an
				// over-long path when OK is pressed with the import row shown.
				this.edtBootImport.Text = ofd.FileName;
			}
		}

		/// <summary>
		/// データ記録ログ保存先パス選択変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void chkSaveTransportLog_CheckedChanged(Object sender, EventArgs e)
		{
			// 編集コントロールの有効無効設定.
			this.f_UpdateEnable();
		}
		/// <summary>
		/// スケジュールログ保存パス選択変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void chkSaveScheduleLog_CheckedChanged(Object sender, EventArgs e)
		{
			// 編集コントロールの有効無効設定.
			this.f_UpdateEnable();
		}
		/// <summary>
		/// 自動更新選択変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void chkAutoUpdate_CheckedChanged(Object sender, EventArgs e)
		{
			// 編集コントロールの有効無効設定.
			this.f_UpdateEnable();
		}

		
		/// <summary>
		/// 一括登録リスト読み込み選択変更
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void chkBootImport_CheckedChanged(Object sender, EventArgs e)
		{
			Boolean
				blnChecked;

			// Unchecking, or checking during Load, skips the warning and only refreshes the
			// enabled states.
			blnChecked = this.chkBootImport.Checked; 
		
			// メッセージ表示.
			if(blnChecked == true && m_IsShown == true)
			{
				MessageBox.Show(m_Resources.GetString("OptionMsgBootImportAlertMessage")
					, m_Resources.GetString("PcCtlUtPro4MsgTitle")
					, MessageBoxButtons.OK
					, MessageBoxIcon.Warning
					);
			}

			// 編集コントロールの有効無効設定.
			this.f_UpdateEnable();
		}

		/// <summary>
		/// data transfer保存先パスドロップ
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void edtSaveTransportLog_DragDrop(Object sender, DragEventArgs e)
		{
			// Takes dropped text or the first dropped file path, and ignores it when longer than
			// MAX_TRANSPORTLOGPATH. Whether it is an existing folder is tested only in DragOver,
			// which decides whether a drop is allowed.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				if (((String)e.Data.GetData(typeof(String))).Length
					<= COptionSetting.MAX_TRANSPORTLOGPATH)
				{
					this.edtSaveTransportLog.Text = (String)e.Data.GetData(typeof(String));
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				String[]
					strFiles;

				strFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
				if (((String)strFiles.GetValue(0)).Length
					<= COptionSetting.MAX_TRANSPORTLOGPATH)
				{
					this.edtSaveTransportLog.Text = (String)strFiles.GetValue(0);
				}
			}

		}

		/// <summary>
		/// data transfer保存先パスのドラッグオーバー
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void edtSaveTransportLog_DragOver(Object sender, DragEventArgs e)
		{
			// A copy drop is allowed only for a single existing folder within
			// MAX_TRANSPORTLOGPATH, given either as text or as a file drop. Drags that also carry
			// a UniformResourceLocator (URL) format fall through to None.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				if (Directory.Exists((String)e.Data.GetData(typeof(String))) &&
					((String)e.Data.GetData(typeof(String))).Length
					<= COptionSetting.MAX_TRANSPORTLOGPATH)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop) &&
				!e.Data.GetDataPresent("UniformResourceLocator"))
			{
				String[]
					strFiles;

				strFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
				// Several dropped items are refused even if the first one is a valid folder.
				if (strFiles.Length == 1 &&
					Directory.Exists((String)strFiles.GetValue(0)) &&
					((String)strFiles.GetValue(0)).Length
					<= COptionSetting.MAX_TRANSPORTLOGPATH)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// スケジュールログ保存先パスドロップ
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void edtSaveScheduleLog_DragDrop(Object sender, DragEventArgs e)
		{
			// Same rules as the transport log drop, with MAX_SCHEDULELOGPATH as the limit.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				if (((String)e.Data.GetData(typeof(String))).Length
					<= COptionSetting.MAX_SCHEDULELOGPATH)
				{
					this.edtSaveScheduleLog.Text = (String)e.Data.GetData(typeof(String));
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				String[]
					strFiles;

				strFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
				if (((String)strFiles.GetValue(0)).Length
					<= COptionSetting.MAX_SCHEDULELOGPATH)
				{
					this.edtSaveScheduleLog.Text = (String)strFiles.GetValue(0);
				}
			}

		}

		/// <summary>
		/// スケジュールログ保存先パスのドラッグオーバー
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void edtSaveScheduleLog_DragOver(Object sender, DragEventArgs e)
		{
			// Same rules as the transport log drag over, with MAX_SCHEDULELOGPATH as the limit.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				if (Directory.Exists((String)e.Data.GetData(typeof(String))) &&
					((String)e.Data.GetData(typeof(String))).Length
					<= COptionSetting.MAX_SCHEDULELOGPATH)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop) &&
				!e.Data.GetDataPresent("UniformResourceLocator"))
			{
				String[]
					strFiles;

				strFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
				if (strFiles.Length == 1 &&
					Directory.Exists((String)strFiles.GetValue(0)) &&
					((String)strFiles.GetValue(0)).Length
					<= COptionSetting.MAX_SCHEDULELOGPATH)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// 一括登録リスト保存先パスドロップ
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void edtBootImport_DragDrop(Object sender, DragEventArgs e)
		{
			// Same as the other drop handlers, with MAX_BOOTIMPORTPATH as the limit.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				if (((String)e.Data.GetData(typeof(String))).Length
					<= COptionSetting.MAX_BOOTIMPORTPATH)
				{
					this.edtBootImport.Text = (String)e.Data.GetData(typeof(String));
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				String[]
					strFiles;

				strFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
				if (((String)strFiles.GetValue(0)).Length
					<= COptionSetting.MAX_BOOTIMPORTPATH)
				{
					this.edtBootImport.Text = (String)strFiles.GetValue(0);
				}
			}

		}

		/// <summary>
		/// 一括登録リストのドラッグオーバー
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">イベント引数</param>
		private void edtBootImport_DragOver(Object sender, DragEventArgs e)
		{
			// No existence check here, unlike the folder targets. Any single path or text within
			// MAX_BOOTIMPORTPATH is allowed, because this field holds a file path, as
			// btnBootImport_Click shows.
			if (e.Data.GetDataPresent(typeof(String)))
			{
				if (((String)e.Data.GetData(typeof(String))).Length
					<= COptionSetting.MAX_BOOTIMPORTPATH)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop) &&
				!e.Data.GetDataPresent("UniformResourceLocator"))
			{
				String[]
					strFiles;

				strFiles = (String[])e.Data.GetData(DataFormats.FileDrop);
				if (strFiles.Length == 1 &&
					((String)strFiles.GetValue(0)).Length
					<= COptionSetting.MAX_BOOTIMPORTPATH)
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// コントロールを表示状態によって初期値に戻します。
		/// </summary>
		/// <remarks></remarks>
		private void f_InitControls()
		{
			// Runs once from Load. With the import row hidden, the form loses 42 pixels of height,
			// and OK and Cancel move up by the same amount so they keep their place above the
			// bottom edge. Calling it again would shrink the form a second time.
			if(!m_optOptionSetting.ShowImportOption)
			{
				this.Height = this.Height - 42;
				btnOK.Top = btnOK.Top - 42;
				btnCancel.Top = btnCancel.Top - 42;
				chkBootImport.Visible = false;
				edtBootImport.Visible = false;
				btnBootImport.Visible = false;
			}
		}

		/// <summary>
		/// f_UpdateDataメソッド
		/// </summary>
		/// <remarks></remarks>
		/// <param name="blnSetControl">コントロールとプロパティのいずれか設定するかのフラグ</param>
		/// <returns>エラーコードを表すInteger型</returns>
		private int f_UpdateData(bool blnSetControl)
		{

			// With blnSetControl true, it copies settings into the controls and returns EC_NONE.
			// With false, it copies controls into settings and ORs in one flag per failed check.
			// For example, with both boxes checked, a relative schedule path plus an interval of 0
			// gives 0x2 | 0x4 = 0x6.
			int intErrorCode = (int)ERROR_CODE.EC_NONE;

			if (blnSetControl == true)
			{
				// プロパティからコントロールに設定します。.
				this.chkAppExitByMainClose.Checked = m_optOptionSetting.Resident;
				this.chkAutoUpdate.Checked = m_optOptionSetting.ProjectorInfoAutoUpdate;
				this.chkSaveTransportLog.Checked = m_optOptionSetting.SaveTransportLog;
				this.edtSaveTransportLog.Text = m_optOptionSetting.TransportLogPath;
				int intInterval = m_optOptionSetting.AutoUpdateInterval;
				this.edtAutoUpdateInterval.Text = intInterval.ToString();
				this.chkSaveScheduleLog.Checked = m_optOptionSetting.SaveScheduleLog;
				this.edtSaveScheduleLog.Text = m_optOptionSetting.ScheduleLogPath;
				if (m_optOptionSetting.ShowImportOption)
				{
					// 逐次登録オプション.
					this.chkBootImport.Checked = m_optOptionSetting.BootImport;
					this.edtBootImport.Text = m_optOptionSetting.BootImportPath;
				}

				// 編集コントロールの有効無効設定.
				this.f_UpdateEnable();
			}
			else
			{
				// コントロールからプロパティに設定します。
				this.m_optOptionSetting.Resident = this.chkAppExitByMainClose.Checked;
				this.m_optOptionSetting.ProjectorInfoAutoUpdate = this.chkAutoUpdate.Checked;
				this.m_optOptionSetting.SaveTransportLog = this.chkSaveTransportLog.Checked;
				// A relative path is an error only while logging is checked. The length limit
				// applies even when the box is unchecked, and the path is stored only if both
				// tests pass.
				if (!Path.IsPathRooted(this.edtSaveTransportLog.Text) 
					&& this.chkSaveTransportLog.Checked)
				{

					// Plain assignment is enough here because this is the first check and the code
					// is still EC_NONE.
					intErrorCode = (int)ERROR_CODE.EC_TRANSPORTLOGPATH;

				}
				else if (this.edtSaveTransportLog.Text.Length
					> COptionSetting.MAX_TRANSPORTLOGPATH)
				{

					intErrorCode = (int)ERROR_CODE.EC_OVERTRANSPORTLOGPATH;

				}
				else
				{
					m_optOptionSetting.TransportLogPath = this.edtSaveTransportLog.Text;
				}

				try
				{
					// The parsed value is stored before the range check below, so an out-of-range
					// number such as 90 stays in the settings even though OK is refused. A
					// non-number leaves the previous interval in place.
					m_optOptionSetting.AutoUpdateInterval = Int32.Parse(this.edtAutoUpdateInterval.Text);
				}
				catch (System.Exception )
				{
					// Parse failures count only while auto update is checked; otherwise the bad
					// text is ignored and the old interval stays.
					if (this.chkAutoUpdate.Checked)
					{
						intErrorCode |= (int)ERROR_CODE.EC_UPDATEINTERVAL;
					}
				}
				// This tests the stored interval, which after a failed parse is the previous
				// value. The flag is ORed, so setting it twice changes nothing.
				if ( m_optOptionSetting.AutoUpdateInterval > AUTOUPDATEINTERVAL_MAX ||
					 m_optOptionSetting.AutoUpdateInterval < AUTOUPDATEINTERVAL_MIN )
				{
					if (this.chkAutoUpdate.Checked)
					{
						intErrorCode |= (int)ERROR_CODE.EC_UPDATEINTERVAL;
					}
				}
				this.m_optOptionSetting.SaveScheduleLog =  this.chkSaveScheduleLog.Checked;
				// Same pattern as the transport log path, with MAX_SCHEDULELOGPATH.
				if (!Path.IsPathRooted(this.edtSaveScheduleLog.Text)
					&& this.chkSaveScheduleLog.Checked)
				{

					intErrorCode |= (int)ERROR_CODE.EC_SCHEDULELOGPATH;

				}
				else if (this.edtSaveScheduleLog.Text.Length
					> COptionSetting.MAX_SCHEDULELOGPATH)
				{

					intErrorCode |= (int)ERROR_CODE.EC_OVERSCHEDULELOGPATH;

				}
				else
				{
					m_optOptionSetting.ScheduleLogPath = this.edtSaveScheduleLog.Text;
				}
				// The import row is read back only when visible; with ShowImportOption false,
				// BootImport and BootImportPath keep their values.
				if (m_optOptionSetting.ShowImportOption)
				{
					// 逐次登録オプション.
					this.m_optOptionSetting.BootImport = this.chkBootImport.Checked;
					if (!Path.IsPathRooted(this.edtBootImport.Text) 
						&& this.chkBootImport.Checked)
					{

						intErrorCode |= (int)ERROR_CODE.EC_BOOTIMPORTPATH;

					}
					else if (this.edtBootImport.Text.Length
						> COptionSetting.MAX_BOOTIMPORTPATH)
					{

						intErrorCode |= (int)ERROR_CODE.EC_OVERBOOTIMPORTPATH;

					}
					else
					{
						m_optOptionSetting.BootImportPath = this.edtBootImport.Text;
					}
				}
			}

			return intErrorCode;
		}

		/// <summary>
		/// 編集フィールドの有効無効設定を行います。
		/// </summary>
		/// <remarks></remarks>
		private void f_UpdateEnable()
		{
			// データ記録ログ保存先
			this.edtSaveTransportLog.Enabled = this.chkSaveTransportLog.Checked;
			// Each edit field and its browse button follow their check box. f_UpdateData still
			// reads the text of a disabled field, so the length limit applies to it too.
			this.btnSaveTransportLog.Enabled = this.chkSaveTransportLog.Checked;

			// スケジュールログ保存先
			this.edtSaveScheduleLog.Enabled = this.chkSaveScheduleLog.Checked;
			this.btnSaveScheduleLog.Enabled = this.chkSaveScheduleLog.Checked;

			// 自動更新間隔
			this.edtAutoUpdateInterval.Enabled = this.chkAutoUpdate.Checked;

			// 一括登録リストファイル.
			this.edtBootImport.Enabled = this.chkBootImport.Checked;
			this.btnBootImport.Enabled = this.chkBootImport.Checked;
		}

		#endregion

		#region Dispose 関連

		/// <summary>
		/// マネージ、ネイティブ双方のリソースの解放を行います。
		/// </summary>
		/// <param name="disposing">マネージ、ネイティブいずれかのリソースの解放を行うかのフラグ</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The finally block makes sure base.Dispose runs even if disposing the components
				// throws.
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// ベース クラスのDisposeメソッドを呼び出します。
					base.Dispose(true);
				}
			}
			else
			{
				// On the finalizer path only the base cleanup runs, since managed objects such as
				// components may already be finalized.
				base.Dispose(false);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// コンストラクタの初期化
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOptionSetting));
			this.btnCancel = new System.Windows.Forms.Button();
			this.chkAppExitByMainClose = new System.Windows.Forms.CheckBox();
			this.chkSaveTransportLog = new System.Windows.Forms.CheckBox();
			this.edtSaveTransportLog = new System.Windows.Forms.TextBox();
			this.btnSaveTransportLog = new System.Windows.Forms.Button();
			this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
			this.edtAutoUpdateInterval = new System.Windows.Forms.TextBox();
			this.lblAutoUpdateInterval = new System.Windows.Forms.Label();
			this.lblAutoUpdateInterval2 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.edtSaveScheduleLog = new System.Windows.Forms.TextBox();
			this.btnSaveScheduleLog = new System.Windows.Forms.Button();
			this.chkSaveScheduleLog = new System.Windows.Forms.CheckBox();
			this.btnBootImport = new System.Windows.Forms.Button();
			this.edtBootImport = new System.Windows.Forms.TextBox();
			this.chkBootImport = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// chkAppExitByMainClose
			// 
			resources.ApplyResources(this.chkAppExitByMainClose, "chkAppExitByMainClose");
			this.chkAppExitByMainClose.Name = "chkAppExitByMainClose";
			this.chkAppExitByMainClose.UseVisualStyleBackColor = true;
			// 
			// chkSaveTransportLog
			// 
			resources.ApplyResources(this.chkSaveTransportLog, "chkSaveTransportLog");
			this.chkSaveTransportLog.Name = "chkSaveTransportLog";
			this.chkSaveTransportLog.UseVisualStyleBackColor = true;
			this.chkSaveTransportLog.CheckedChanged += new System.EventHandler(this.chkSaveTransportLog_CheckedChanged);
			// 
			// edtSaveTransportLog
			// 
			this.edtSaveTransportLog.AllowDrop = true;
			resources.ApplyResources(this.edtSaveTransportLog, "edtSaveTransportLog");
			this.edtSaveTransportLog.Name = "edtSaveTransportLog";
			this.edtSaveTransportLog.DragOver += new System.Windows.Forms.DragEventHandler(this.edtSaveTransportLog_DragOver);
			this.edtSaveTransportLog.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtSaveTransportLog_DragDrop);
			// 
			// btnSaveTransportLog
			// 
			resources.ApplyResources(this.btnSaveTransportLog, "btnSaveTransportLog");
			this.btnSaveTransportLog.Name = "btnSaveTransportLog";
			this.btnSaveTransportLog.UseVisualStyleBackColor = true;
			this.btnSaveTransportLog.Click += new System.EventHandler(this.btnSaveTransportLog_Click);
			// 
			// chkAutoUpdate
			// 
			resources.ApplyResources(this.chkAutoUpdate, "chkAutoUpdate");
			this.chkAutoUpdate.Name = "chkAutoUpdate";
			this.chkAutoUpdate.UseVisualStyleBackColor = true;
			this.chkAutoUpdate.CheckedChanged += new System.EventHandler(this.chkAutoUpdate_CheckedChanged);
			// 
			// edtAutoUpdateInterval
			// 
			resources.ApplyResources(this.edtAutoUpdateInterval, "edtAutoUpdateInterval");
			this.edtAutoUpdateInterval.Name = "edtAutoUpdateInterval";
			// 
			// lblAutoUpdateInterval
			// 
			resources.ApplyResources(this.lblAutoUpdateInterval, "lblAutoUpdateInterval");
			this.lblAutoUpdateInterval.Name = "lblAutoUpdateInterval";
			// 
			// lblAutoUpdateInterval2
			// 
			resources.ApplyResources(this.lblAutoUpdateInterval2, "lblAutoUpdateInterval2");
			this.lblAutoUpdateInterval2.Name = "lblAutoUpdateInterval2";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// edtSaveScheduleLog
			// 
			this.edtSaveScheduleLog.AllowDrop = true;
			resources.ApplyResources(this.edtSaveScheduleLog, "edtSaveScheduleLog");
			this.edtSaveScheduleLog.Name = "edtSaveScheduleLog";
			this.edtSaveScheduleLog.DragOver += new System.Windows.Forms.DragEventHandler(this.edtSaveScheduleLog_DragOver);
			this.edtSaveScheduleLog.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtSaveScheduleLog_DragDrop);
			// 
			// btnSaveScheduleLog
			// 
			resources.ApplyResources(this.btnSaveScheduleLog, "btnSaveScheduleLog");
			this.btnSaveScheduleLog.Name = "btnSaveScheduleLog";
			this.btnSaveScheduleLog.UseVisualStyleBackColor = true;
			this.btnSaveScheduleLog.Click += new System.EventHandler(this.btnSaveTransportLog_Click);
			// 
			// chkSaveScheduleLog
			// 
			resources.ApplyResources(this.chkSaveScheduleLog, "chkSaveScheduleLog");
			this.chkSaveScheduleLog.Name = "chkSaveScheduleLog";
			this.chkSaveScheduleLog.UseVisualStyleBackColor = true;
			this.chkSaveScheduleLog.CheckedChanged += new System.EventHandler(this.chkSaveScheduleLog_CheckedChanged);
			// 
			// btnBootImport
			// 
			resources.ApplyResources(this.btnBootImport, "btnBootImport");
			this.btnBootImport.Name = "btnBootImport";
			this.btnBootImport.UseVisualStyleBackColor = true;
			this.btnBootImport.Click += new System.EventHandler(this.btnBootImport_Click);
			// 
			// edtBootImport
			// 
			this.edtBootImport.AllowDrop = true;
			resources.ApplyResources(this.edtBootImport, "edtBootImport");
			this.edtBootImport.Name = "edtBootImport";
			this.edtBootImport.DragOver += new System.Windows.Forms.DragEventHandler(this.edtBootImport_DragOver);
			this.edtBootImport.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtBootImport_DragDrop);
			// 
			// chkBootImport
			// 
			resources.ApplyResources(this.chkBootImport, "chkBootImport");
			this.chkBootImport.Name = "chkBootImport";
			this.chkBootImport.UseVisualStyleBackColor = true;
			this.chkBootImport.CheckedChanged += new System.EventHandler(this.chkBootImport_CheckedChanged);
			// 
			// FormOptionSetting
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnBootImport);
			this.Controls.Add(this.edtBootImport);
			this.Controls.Add(this.chkBootImport);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblAutoUpdateInterval2);
			this.Controls.Add(this.lblAutoUpdateInterval);
			this.Controls.Add(this.edtAutoUpdateInterval);
			this.Controls.Add(this.chkAutoUpdate);
			this.Controls.Add(this.btnSaveScheduleLog);
			this.Controls.Add(this.btnSaveTransportLog);
			this.Controls.Add(this.edtSaveScheduleLog);
			this.Controls.Add(this.edtSaveTransportLog);
			this.Controls.Add(this.chkSaveScheduleLog);
			this.Controls.Add(this.chkSaveTransportLog);
			this.Controls.Add(this.chkAppExitByMainClose);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOptionSetting";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormOptionSetting_Load);
			this.Shown += new System.EventHandler(this.FormOptionSetting_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
