/*
 * Shows the schedules held in a CScheduleManager in a modal dialog and lets the user add, edit,
 * delete, copy, paste, enable or disable them, or delete them all. The list view shows either
 * every schedule or only those for the group or projector picked in the target controls. The add,
 * edit, delete and paste paths share one order: change m_smScheduleManager, set m_blnChanged
 * unless the form is still initializing, rebuild the rows with f_UpdateScheduleList, reselect a
 * row, then refresh the buttons and the context menu. Delete, paste and delete-all replace the
 * manager object itself, so ScheduleManager must be read again after the dialog closes. The
 * projector list in m_Data is read only while holding the named mutex
 * CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonLib;
using PJData;


namespace PcCtlUtPro4
{
	/// <summary>
	/// スケジュール設定フォームクラス
	/// </summary>
	public partial class FormSchedule : System.Windows.Forms.Form
	{
		/// <summary>
		/// スケジュールリストの表示項目
		/// </summary>
		public enum SCHEDULELIST_SUBITEMS {
			NUMBER = 0,		/// スケジュールNo
			TARGET,			/// スケジュールターゲット
			SETTINGNAME,	/// プロジェクター設定名
			FUNCTION,		/// スケジュール機能
			ADVANCED,		/// スケジュール機能の詳細
			DURATION,		/// 実行期間
			TIME,			/// 実行時刻
			COMMENT,		/// コメント
			/// <summary>
			/// Count of the entries above (8). f_UpdateScheduleList uses it as the subitem array
			/// size, so it must stay last and match the columns added in f_InitScheduleListColumns.
			/// </summary>
			MAX_SUBITEM,
		}

		/// プロジェクターデータ
		protected CPcCtlUtPro4Data m_Data;

		/// <summary>
		/// プロジェクターデータ
		/// </summary>
		public CPcCtlUtPro4Data ProjectorData
		{
			get
			{
				return m_Data;
			}
			set
			{
				m_Data = value;
			}
		}

		/// ターゲット選択用プロジェクターの一覧
		protected ArrayList m_aryProjectors;

		/// <summary>
		/// 設定情報変更ありフラグ
		/// </summary>
		protected bool m_blnChanged;

		/// <summary>
		/// フォーム初期化中フラグ
		/// </summary>
		protected bool m_blnFormInit;

		/// フォーム用リソース
		protected CResourceAccess m_Resources;

		/// <summary>
		/// スケジュールマネージャ－
		/// </summary>
		protected CScheduleManager m_smScheduleManager;

		/// <summary>
		/// スケジュールマネージャ－
		/// </summary>
		public CScheduleManager ScheduleManager
		{
			get
			{
				return m_smScheduleManager;
			}
			set
			{
				m_smScheduleManager = value;
			}
		}

		/// <summary>
		/// 操作禁止期間
		/// </summary>
		protected CNoOperatingDate m_nodNoOperatingDate;

		/// <summary>
		/// 操作禁止期間
		/// </summary>
		public CNoOperatingDate NoOperatingDate
		{
			get
			{
				return m_nodNoOperatingDate;
			}
			set
			{
				m_nodNoOperatingDate = value;
			}
		}

		/// <summary>
		/// 設定情報変更ありフラグ
		/// </summary>
		public bool IsChanged
		{
			get
			{
				return m_blnChanged;
			}
			set
			{
				m_blnChanged = value;
			}
		}

		/// <summary>
		/// プロ通信スレッドアクセス用クラスプロパティ
		/// </summary>
		public CDataThread DataThread
		{
			get
			{
				return m_DataThread;
			}
			set
			{
				m_DataThread = value;
			}
		}

		/// <summary>
		/// プロ通信スレッドアクセス用クラス
		/// </summary>
		protected CDataThread m_DataThread;

		/// <summary>
		/// リストビューのカラムの並び替え用
		/// </summary>
		private CListViewItemComparer m_listViewItemSorter;

		/// <summary>
		/// 選択スケジュールコピー用
		/// </summary>
		protected CScheduleData m_CopyScheduleData;

        #region メンバ変数
        /// <summary>
        /// スケジュールリスト右クリックメニュー
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip ctxSchedule;
        private System.Windows.Forms.ToolStripMenuItem ctxScheduleEdit;
        private System.Windows.Forms.ToolStripMenuItem ctxScheduleDelete;
        private System.Windows.Forms.ToolStripMenuItem ctxScheduleAdd;
        private System.Windows.Forms.ToolStripMenuItem ctxScheduleCopy;
        private System.Windows.Forms.ToolStripMenuItem ctxSchedulePaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ctxScheduleAllDelete;
        private GroupBox grpTargetSelect;
        private ComboBox cmbTargetProjector;
        private ComboBox cmbTargetGroup;
        private RadioButton optTargetProjector;
        private RadioButton optTargetGroup;
        private Button btnNew;
        private ListView lsvSchedule;
        private CheckBox chkShowOnlySelectedTarget;
        private Button btnDelete;
        private Button btnEdit;
        private Button btnSubmit;
        private Button btnCancel;
        /// <summary>
        /// 必要なデザイナ変数
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region 初期化・終了化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">PC-Ctrlデータ</param>
        public FormSchedule(CPcCtlUtPro4Data data)
		{
			// Set to true only after every step below succeeds. If any step throws, for example a
			// null data argument at data.NoOperatingDate, the finally block disposes the base form
			// before the exception leaves the constructor.
			bool blnRtn = false;

			try
			{
				//
				// Windows フォーム デザイナ サポートに必要です。
				//
				this.InitializeComponent();

				// メンバ変数を定義
				this.m_aryProjectors = new ArrayList();

				// Source of every column title, combo text and message string used by this form.
				this.m_Resources = new CResourceAccess("PcCtlUtPro4Res");

				// スケジュールマネージャーを作成
				this.m_smScheduleManager = new CScheduleManager();

				// 操作禁止期間クラスのインスタンスを作成する
				this.m_nodNoOperatingDate = new CNoOperatingDate(data.NoOperatingDate);

				// 表示用PC-Ctrlデータをコピー
				this.m_Data = data;

				// 変更ありフラグOFF
				this.m_blnChanged = false;

				// フォーム初期化中フラグ
				this.m_blnFormInit = true;

				// Empty copy buffer: paste stays disabled until f_CopySchedule fills it.
				this.m_CopyScheduleData = null;

				// 正常に処理終了
				blnRtn = true;

			}
			finally
			{
				// Runs only when a step above threw, so a half-built form releases its window
				// resources.
				if (blnRtn == false)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Each owned object is disposed only if it exists. base.Dispose(true) sits in a
			// finally block so the form is still torn down if one of these Dispose calls throws.
			if (disposing)
			{
				try
				{
					// クラスのインスタンスを破棄する
					IDisposable disposableProjectors = this.m_aryProjectors as IDisposable;
					if (disposableProjectors != null)
					{
						disposableProjectors.Dispose();
					}

					if (this.m_Resources != null)
					{
						this.m_Resources.Dispose();
					}

					if (this.m_smScheduleManager != null)
					{
						this.m_smScheduleManager.Dispose();
					}

					if (this.m_nodNoOperatingDate != null)
					{
						this.m_nodNoOperatingDate.Dispose();
					}

					// The copied schedule is owned by this form and is released here along with
					// the manager.
					if (this.m_CopyScheduleData != null)
					{
						this.m_CopyScheduleData.Dispose();
					}

					if (this.components != null)
					{
						this.components.Dispose();
					}
				}
				finally
				{
					// 基本クラスで定義されているメソッドを呼び出す
					base.Dispose(true);
				}
			}
			else
			{
				// Finalizer path: only the base class cleans up, and no managed members are
				// touched.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// フォームロードイベント
		/// </summary>
		private void FormSchedule_Load(object sender, System.EventArgs e)
		{
			// The sorter has to exist before any rows are added, and the columns have to exist
			// before f_UpdateScheduleList fills their subitems.
			f_ScheduleListSortInit();
			f_InitScheduleListColumns();

			// Group targeting is the initial default; both target boxes are filled first.
			f_InitTargetGroup();
			f_InitTargetProjector();
			optTargetGroup.Checked = true;
			f_UpdateTargetSelectControls();
			f_UpdateScheduleList();
			f_UpdateButtons();
			f_UpdateNewButton();

			f_UpdateScheduleMenu();
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSchedule));
			this.grpTargetSelect = new System.Windows.Forms.GroupBox();
			this.cmbTargetProjector = new System.Windows.Forms.ComboBox();
			this.cmbTargetGroup = new System.Windows.Forms.ComboBox();
			this.optTargetProjector = new System.Windows.Forms.RadioButton();
			this.optTargetGroup = new System.Windows.Forms.RadioButton();
			this.btnNew = new System.Windows.Forms.Button();
			this.lsvSchedule = new System.Windows.Forms.ListView();
			this.ctxSchedule = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ctxScheduleCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxSchedulePaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ctxScheduleAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxScheduleEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxScheduleDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.ctxScheduleAllDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.chkShowOnlySelectedTarget = new System.Windows.Forms.CheckBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.ctxSchedule.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpTargetSelect
			// 
			resources.ApplyResources(this.grpTargetSelect, "grpTargetSelect");
			this.grpTargetSelect.Name = "grpTargetSelect";
			this.grpTargetSelect.TabStop = false;
			// 
			// cmbTargetProjector
			// 
			resources.ApplyResources(this.cmbTargetProjector, "cmbTargetProjector");
			this.cmbTargetProjector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTargetProjector.FormattingEnabled = true;
			this.cmbTargetProjector.Name = "cmbTargetProjector";
			this.cmbTargetProjector.SelectedIndexChanged += new System.EventHandler(this.cmbTargetProjector_SelectedIndexChanged);
			// 
			// cmbTargetGroup
			// 
			resources.ApplyResources(this.cmbTargetGroup, "cmbTargetGroup");
			this.cmbTargetGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTargetGroup.FormattingEnabled = true;
			this.cmbTargetGroup.Name = "cmbTargetGroup";
			this.cmbTargetGroup.SelectedIndexChanged += new System.EventHandler(this.cmbTargetGroup_SelectedIndexChanged);
			// 
			// optTargetProjector
			// 
			resources.ApplyResources(this.optTargetProjector, "optTargetProjector");
			this.optTargetProjector.Name = "optTargetProjector";
			this.optTargetProjector.TabStop = true;
			this.optTargetProjector.UseVisualStyleBackColor = true;
			this.optTargetProjector.CheckedChanged += new System.EventHandler(this.optTargetProjector_CheckedChanged);
			// 
			// optTargetGroup
			// 
			resources.ApplyResources(this.optTargetGroup, "optTargetGroup");
			this.optTargetGroup.Name = "optTargetGroup";
			this.optTargetGroup.TabStop = true;
			this.optTargetGroup.UseVisualStyleBackColor = true;
			this.optTargetGroup.CheckedChanged += new System.EventHandler(this.optTargetGroup_CheckedChanged);
			// 
			// btnNew
			// 
			resources.ApplyResources(this.btnNew, "btnNew");
			this.btnNew.Name = "btnNew";
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// lsvSchedule
			// 
			resources.ApplyResources(this.lsvSchedule, "lsvSchedule");
			this.lsvSchedule.CheckBoxes = true;
			this.lsvSchedule.ContextMenuStrip = this.ctxSchedule;
			this.lsvSchedule.FullRowSelect = true;
			this.lsvSchedule.GridLines = true;
			this.lsvSchedule.HideSelection = false;
			this.lsvSchedule.MultiSelect = false;
			this.lsvSchedule.Name = "lsvSchedule";
			this.lsvSchedule.UseCompatibleStateImageBehavior = false;
			this.lsvSchedule.View = System.Windows.Forms.View.Details;
			this.lsvSchedule.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lsvSchedule_ItemChecked);
			this.lsvSchedule.SelectedIndexChanged += new System.EventHandler(this.lsvSchedule_SelectedIndexChanged);
			this.lsvSchedule.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lsvSchedule_ColumnClick);
			// 
			// ctxSchedule
			// 
			resources.ApplyResources(this.ctxSchedule, "ctxSchedule");
			this.ctxSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxScheduleCopy,
            this.ctxSchedulePaste,
            this.toolStripSeparator1,
            this.ctxScheduleAdd,
            this.ctxScheduleEdit,
            this.ctxScheduleDelete,
            this.ctxScheduleAllDelete});
			this.ctxSchedule.Name = "ctxSchedule";
			this.ctxSchedule.ShowImageMargin = false;
			this.ctxSchedule.Opening += new System.ComponentModel.CancelEventHandler(this.ctxSchedule_Opening);
			// 
			// ctxScheduleCopy
			// 
			resources.ApplyResources(this.ctxScheduleCopy, "ctxScheduleCopy");
			this.ctxScheduleCopy.Name = "ctxScheduleCopy";
			this.ctxScheduleCopy.ShortcutKeyDisplayString = null;
			this.ctxScheduleCopy.Click += new System.EventHandler(this.ctxScheduleCopy_Click);
			// 
			// ctxSchedulePaste
			// 
			resources.ApplyResources(this.ctxSchedulePaste, "ctxSchedulePaste");
			this.ctxSchedulePaste.Name = "ctxSchedulePaste";
			this.ctxSchedulePaste.ShortcutKeyDisplayString = null;
			this.ctxSchedulePaste.Click += new System.EventHandler(this.ctxSchedulePaste_Click);
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// ctxScheduleAdd
			// 
			resources.ApplyResources(this.ctxScheduleAdd, "ctxScheduleAdd");
			this.ctxScheduleAdd.Name = "ctxScheduleAdd";
			this.ctxScheduleAdd.ShortcutKeyDisplayString = null;
			this.ctxScheduleAdd.Click += new System.EventHandler(this.ctxScheduleAdd_Click);
			// 
			// ctxScheduleEdit
			// 
			resources.ApplyResources(this.ctxScheduleEdit, "ctxScheduleEdit");
			this.ctxScheduleEdit.Name = "ctxScheduleEdit";
			this.ctxScheduleEdit.ShortcutKeyDisplayString = null;
			this.ctxScheduleEdit.Click += new System.EventHandler(this.ctxScheduleEdit_Click);
			// 
			// ctxScheduleDelete
			// 
			resources.ApplyResources(this.ctxScheduleDelete, "ctxScheduleDelete");
			this.ctxScheduleDelete.Name = "ctxScheduleDelete";
			this.ctxScheduleDelete.ShortcutKeyDisplayString = null;
			this.ctxScheduleDelete.Click += new System.EventHandler(this.ctxScheduleDelete_Click);
			// 
			// ctxScheduleAllDelete
			// 
			resources.ApplyResources(this.ctxScheduleAllDelete, "ctxScheduleAllDelete");
			this.ctxScheduleAllDelete.Name = "ctxScheduleAllDelete";
			this.ctxScheduleAllDelete.ShortcutKeyDisplayString = null;
			this.ctxScheduleAllDelete.Click += new System.EventHandler(this.ctxScheduleAllDelete_Click);
			// 
			// chkShowOnlySelectedTarget
			// 
			resources.ApplyResources(this.chkShowOnlySelectedTarget, "chkShowOnlySelectedTarget");
			this.chkShowOnlySelectedTarget.Name = "chkShowOnlySelectedTarget";
			this.chkShowOnlySelectedTarget.UseVisualStyleBackColor = true;
			this.chkShowOnlySelectedTarget.CheckedChanged += new System.EventHandler(this.chkShowOnlySelectedTarget_CheckedChanged);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnEdit
			// 
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnSubmit
			// 
			resources.ApplyResources(this.btnSubmit, "btnSubmit");
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.UseVisualStyleBackColor = true;
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FormSchedule
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.optTargetProjector);
			this.Controls.Add(this.cmbTargetProjector);
			this.Controls.Add(this.optTargetGroup);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.cmbTargetGroup);
			this.Controls.Add(this.btnSubmit);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.chkShowOnlySelectedTarget);
			this.Controls.Add(this.lsvSchedule);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.grpTargetSelect);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSchedule";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormSchedule_Load);
			this.Shown += new System.EventHandler(this.FormSchedule_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSchedule_FormClosing);
			this.ctxSchedule.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region ボタンイベント
		/// <summary>
		/// フォームが表示されたイベント
		/// </summary>
		private void FormSchedule_Shown(object sender, System.EventArgs e)
		{
			// From here on, edits set m_blnChanged. Anything done during Load, before the form is
			// shown, does not enable OK.
			m_blnFormInit = false; // フォーム初期化終了
		}

		/// <summary>
		/// フォームが閉じられようとしているイベント
		/// </summary>
		private void FormSchedule_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			switch (e.CloseReason)
			{
				case CloseReason.UserClosing:
					break;
			}
		}

		/// <summary>
		/// キャンセルボタンクリックイベント
		/// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            f_Cancel();
        }

		/// <summary>
		/// 新規作成ボタンクリックイベント
		/// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            f_NewSchedule();
        }

		/// <summary>
		/// 削除ボタンクリックイベント
		/// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            f_DeleteSchedule();
        }

		/// <summary>
		/// 編集ボタンクリックイベント
		/// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            f_EditSchedule();
        }

		/// <summary>
		/// OKボタンクリックイベント
		/// </summary>
        private void btnSubmit_Click(object sender, System.EventArgs e)
        {
            f_OK();
        }

		/// <summary>
		/// ターゲットグループチェック状態変更イベント
		/// </summary>
        private void optTargetGroup_CheckedChanged(object sender, System.EventArgs e)
        {
            // Switching radios raises CheckedChanged on both buttons, one turning off and one
            // turning on, so this refresh runs twice per switch.
            f_UpdateTargetSelectControls();
            cmbTargetProjector_SelectedIndexChanged(sender, e);
        }

		/// <summary>
		/// ターゲットプロジェクターチェック状態変更イベント
		/// </summary>
        private void optTargetProjector_CheckedChanged(object sender, System.EventArgs e)
        {
            f_UpdateTargetSelectControls();
            cmbTargetProjector_SelectedIndexChanged(sender, e);
        }

		/// <summary>
		/// ターゲットグループ選択状態変更イベント
		/// </summary>
        private void cmbTargetGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cmbTargetProjector_SelectedIndexChanged(sender, e);
        }

		/// <summary>
		/// ターゲットプロジェクター選択状態変更イベント
		/// </summary>
        private void cmbTargetProjector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shared refresh used by both combos and both radios. The rows are rebuilt only when
            // the filter checkbox is on, because otherwise the target choice does not change what
            // is listed.
            f_UpdateNewButton();
            if (chkShowOnlySelectedTarget.Checked)
            {
                f_UpdateScheduleList();
            }
            f_UpdateScheduleMenu();
        }

		/// <summary>
		/// 選択ターゲットのみ表示チェック状態変更イベント
		/// </summary>
        private void chkShowOnlySelectedTarget_CheckedChanged(object sender, System.EventArgs e)
        {
            f_UpdateScheduleList();
        }

		/// <summary>
		/// スケジュール選択状態変更イベント
		/// </summary>
        private void lsvSchedule_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Selection drives Edit/Delete, and through them the Copy, Edit and Delete menu items.
            f_UpdateButtons();
            f_UpdateNewButton();
            f_UpdateScheduleMenu();
        }

		/// <summary>
		/// アイテムチェック状態変更イベント
		/// </summary>
        private void lsvSchedule_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            // Also raised for rows added during a rebuild. f_CheckedSchedule then finds
            // data.Enable already equal to item.Checked and changes nothing.
            f_CheckedSchedule(e.Item);
        }

		/// <summary>
		/// カラム列選択イベント
		/// </summary>
		private void lsvSchedule_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			f_SortScheduleList(e.Column);
		}

		/// <summary>
		/// 右クリック表示イベント
		/// </summary>
        private void ctxSchedule_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            f_UpdateScheduleMenu();
        }

		/// <summary>
		/// 右クリック表示「追加」イベント
		/// </summary>
        private void ctxScheduleAdd_Click(object sender, System.EventArgs e)
        {
            f_NewSchedule();
        }

		/// <summary>
		/// 右クリック表示「編集」イベント
		/// </summary>
        private void ctxScheduleEdit_Click(object sender, System.EventArgs e)
        {
            f_EditSchedule();
        }

		/// <summary>
		/// 右クリック表示「削除」イベント
		/// </summary>
        private void ctxScheduleDelete_Click(object sender, System.EventArgs e)
        {
            f_DeleteSchedule();
        }

		/// <summary>
		/// 右クリック表示「コピー」イベント
		/// </summary>
        private void ctxScheduleCopy_Click(object sender, System.EventArgs e)
        {
            // Enable states are recomputed first, so the copy runs only if a row is still selected
            // at the moment of the click, not merely when the menu opened.
            f_UpdateButtons();
            f_UpdateNewButton();
            f_UpdateScheduleMenu();
            if (ctxScheduleCopy.Enabled == true)
            {
                f_CopySchedule();
                f_UpdateButtons();
                f_UpdateNewButton();
                f_UpdateScheduleMenu();
            }
        }

		/// <summary>
		/// 右クリック表示「貼り付け」イベント
		/// </summary>
        private void ctxSchedulePaste_Click(object sender, System.EventArgs e)
        {
            // Paste runs only if, after the refresh, New is allowed, a copied schedule exists and
            // its target is not full.
            f_UpdateButtons();
            f_UpdateNewButton();
            f_UpdateScheduleMenu();
            if (ctxSchedulePaste.Enabled == true)
            {
                f_PasteSchedule();
                f_UpdateButtons();
                f_UpdateNewButton();
                f_UpdateScheduleMenu();
            }
        }

		/// <summary>
		/// 右クリック表示「全削除」イベント
		/// </summary>
		private void ctxScheduleAllDelete_Click(object sender, System.EventArgs e)
		{
			f_AllDeleteSchedule();
		}

        /// <summary>
        /// スケジュール表示項目用メニュー状態更新
        /// </summary>
        private void f_UpdateScheduleMenu()
        {
            // Copy follows Edit, so it is available exactly when a row is selected.
            ctxScheduleCopy.Enabled = btnEdit.Enabled;
            if (btnNew.Enabled)
            {
                if (m_CopyScheduleData != null)
                {
                    String strSelectedTarget = m_CopyScheduleData.TargetName;
                    // Paste is refused when the copied schedule's own target already holds the
                    // maximum number of schedules, whatever target is currently selected in the
                    // form.
                    if (m_smScheduleManager.f_IsMaxSchedule(strSelectedTarget, true))
                    {
                        ctxSchedulePaste.Enabled = false;
                    }
                    else
                    {
                        ctxSchedulePaste.Enabled = true;
                    }
                }
                else
                {
                    ctxSchedulePaste.Enabled = false;
                }
            }
            else
            {
                ctxSchedulePaste.Enabled = false;
            }
            ctxScheduleAdd.Enabled = btnNew.Enabled;
            ctxScheduleEdit.Enabled = btnEdit.Enabled;
            ctxScheduleDelete.Enabled = btnDelete.Enabled;
            // Delete-all depends only on whether the manager holds any schedule, not on what the
            // filter shows.
            if (m_smScheduleManager.ScheduleData.Count > 0)
            {
                ctxScheduleAllDelete.Enabled = true;
            }
            else
            {
                ctxScheduleAllDelete.Enabled = false;
            }
        }
        #endregion

        #region スケジュールリスト制御メソッド
        /// <summary>
        /// スケジュールリストソートの初期化処理
        /// </summary>
        void f_ScheduleListSortInit()
        {
            // A single comparer is kept and reused. f_SortScheduleList only changes its Column
            // before sorting.
            this.m_listViewItemSorter = new CListViewItemComparer();
            this.m_listViewItemSorter.ColumnModes = new CListViewItemComparer.ComparerMode[]
			{
				CListViewItemComparer.ComparerMode.Integer,
				CListViewItemComparer.ComparerMode.String,
				CListViewItemComparer.ComparerMode.String,
				CListViewItemComparer.ComparerMode.String,
				CListViewItemComparer.ComparerMode.String,
				CListViewItemComparer.ComparerMode.String,
				CListViewItemComparer.ComparerMode.String,
				CListViewItemComparer.ComparerMode.String
			};

            // Assigning the sorter makes the list view keep the rows ordered by the comparer's
            // current column.
            this.lsvSchedule.ListViewItemSorter = m_listViewItemSorter;
        }

        /// <summary>
        /// スケジュールリストカラム制御メソッド
        /// </summary>
        void f_SortScheduleList(int intColumn)
        {
            ((CListViewItemComparer)(this.lsvSchedule.ListViewItemSorter)).Column = intColumn;
            // Sorts by the clicked column. Column 0 compares as integers, so "10" lands after "9"
            // rather than after "1".
            lsvSchedule.Sort();
        }
        #endregion

        #region プロ設定処理
        /// <summary>
        /// ダイアログのキャンセル処理を実行する
        /// </summary>
        void f_Cancel()
		{
			// btnCancel also carries DialogResult.Cancel and is the form's CancelButton, so Escape
			// ends here too.
			Close();
		}

		/// <summary>
		/// ダイアログのOK処理を実行する
		/// </summary>
		void f_OK()
		{
			// The result is set before Close so that ShowDialog returns OK.
			this.DialogResult = DialogResult.OK;

			// 閉じる
			Close();
		}
		
		/// <summary>
		/// スケジュールリストの表示カラムの初期化処理を実行する
		/// </summary>
		void f_InitScheduleListColumns()
		{
			// リストビューを一時的に描画処理を停止させる
			lsvSchedule.BeginUpdate();

			// カラムをクリアする
			lsvSchedule.Columns.Clear();

			// 値表示列
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnNumber"), 60);
			// Titles come from resources; widths are in pixels. The order of the Add calls must
			// match SCHEDULELIST_SUBITEMS and the ColumnModes array in f_ScheduleListSortInit.
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnTarget"), 110);
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnSettingName"), 110);
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnFunction"), 80);
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnAdvancedSetting"), 120);
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnDuration"), 160);
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnTime"), 50);
			lsvSchedule.Columns.Add(m_Resources.GetString("ScheduleListColumnComment"), 80);
			
			// リストビューの描画処理を再開する
			lsvSchedule.EndUpdate();
		}

		/// <summary>
		/// ターゲットグループ項目の初期化処理を実行する
		/// </summary>
		void f_InitTargetGroup()
		{
			// Built as a fresh list each time and bound as the combo's data source. The first
			// entry always stands for all projectors.
			ArrayList aryGroups = new ArrayList();

			// 全てのプロジェクター
			CProjectorGroup groupItem = new CProjectorGroup();
			// Group ID 0 marks the all-projectors entry.
			groupItem.m_intGroupID = 0;
			groupItem.m_FullPath = m_Resources.GetString("GroupTreeAllProjectors");
			aryGroups.Add(groupItem);

			// 各グループ
			foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
			{
				groupItem = new CProjectorGroup();
				groupItem.m_intGroupID = group.m_intGroupID;
				// The displayed path is the group prefix text, a backslash, then the group's full
				// path. f_IsSelectedTarget compares this displayed text with a group schedule's
				// TargetName.
				groupItem.m_FullPath = m_Resources.GetString("GroupTreeGroup") + "\\" + group.m_FullPath;
				aryGroups.Add(groupItem);
			}

			// Value and display members are set before DataSource so the binding uses them from
			// the start.
			cmbTargetGroup.ValueMember = "GroupIDString";
			cmbTargetGroup.DisplayMember = "FullPath";
			cmbTargetGroup.DataSource = aryGroups;
		}

		/// <summary>
		/// ターゲットプロジェクター項目の初期化処理を実行する
		/// </summary>
		void f_InitTargetProjector()
		{
			// Named mutex shared with other users of m_colPjDatas. WaitOne with Timeout.Infinite
			// blocks the UI thread until the list is free.
			Mutex mtx = new Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
			if (mtx.WaitOne(Timeout.Infinite, false))
			{
				try
				{
					// 全てのプロジェクター
					if (m_Data.m_colPjDatas.Count > 0)
					{
						foreach (CProjectorDataThread pjDataThread in m_Data.m_colPjDatas.Values)
						{
							// Only projectors whose CheckEnabled is true can be picked as a
							// target.
							if (pjDataThread.CheckEnabled)
							{
								this.m_aryProjectors.Add(pjDataThread);
							}
						}
						// With an empty projector collection this binding is skipped and the combo
						// stays empty. f_UpdateTargetSelectControls then disables the projector
						// radio.
						cmbTargetProjector.ValueMember = "ProjectorIDString";
						cmbTargetProjector.DisplayMember = "DisplayString";
						cmbTargetProjector.DataSource = m_aryProjectors;
					}
				}
				finally
				{
					mtx.ReleaseMutex();
				}
			}
		}

		/// <summary>
		/// Target項目コントロールの表示を更新する
		/// </summary>
		void f_UpdateTargetSelectControls()
		{
			// Only the combo matching the checked radio accepts input.
			cmbTargetGroup.Enabled = optTargetGroup.Checked;
			cmbTargetProjector.Enabled = optTargetProjector.Checked;

            // With no projectors the form is locked to group targeting. Setting
            // optTargetGroup.Checked, if it was off, raises CheckedChanged, which calls this
            // method again.
            if (m_Data.f_GetProjectorCount() == 0)
            {
                optTargetProjector.Enabled = false;
                optTargetGroup.Checked = true;
            }
		}

		/// <summary>
		/// ボタン制御処理を実行する
		/// </summary>
		void f_UpdateButtons()
		{
			// OK is enabled only after a change made once the form was shown.
			btnSubmit.Enabled = this.m_blnChanged;
			if (lsvSchedule.SelectedItems.Count == 0)
			{
				btnEdit.Enabled = false;
				btnDelete.Enabled = false;
			}
			else
			{
				btnEdit.Enabled = true;
				btnDelete.Enabled = true;
			}
		}

		/// <summary>
		/// 新規ボタン制御処理を実行する
		/// </summary>
		void f_UpdateNewButton()
		{
            bool blnNewSchedule = true;
            // New is blocked once the total schedule count, across all targets, reaches
            // CScheduleManager.SCHEDULECOUNT_MAX.
            if (m_smScheduleManager.ScheduleData.Count >= CScheduleManager.SCHEDULECOUNT_MAX)
            {
                blnNewSchedule = false;
            }
			btnNew.Enabled = blnNewSchedule;
		}

		/// <summary>
		/// Whether the schedule's target is the chosen group (by the name a group target
		/// records) or the chosen projector (by its ConnectName).
		/// </summary>
		bool f_IsSelectedTarget(CScheduleData data)
		{
			// Group schedules match by text. For example, a TargetName equal to the displayed path
			// of the selected group entry matches, and any projector schedule never matches in
			// group mode.
			if (optTargetGroup.Checked)
			{
				return data.TargetType == SCHEDULE_TARGET_TYPE.ST_GROUP && data.TargetName == cmbTargetGroup.Text;
			}
			// If the selected item is not a CProjectorData, or nothing is selected, pjData is null
			// and no schedule matches.
			CProjectorData pjData = cmbTargetProjector.SelectedItem as CProjectorData;
			return data.TargetType != SCHEDULE_TARGET_TYPE.ST_GROUP && pjData != null && data.TargetName == pjData.ConnectName;
		}

		/// <summary>
		/// スケジュールリスト表示内容更新
		/// </summary>
		void f_UpdateScheduleList()
		{
            // Rows are rebuilt from scratch on every call. The previous selection is lost, and
            // callers reselect a row afterwards.
            SortedList sl_Data = m_smScheduleManager.ScheduleData;

			// リストビューを一時的に描画処理を停止させる
            lsvSchedule.BeginUpdate();

			// 内容を全て削除する
            lsvSchedule.Items.Clear();

			// 追加中は並び替えを停止する
			IComparer sorter = lsvSchedule.ListViewItemSorter;
			// Detaching the sorter keeps each Add from re-sorting. Assigning it back afterwards
			// sorts the finished rows once.
			lsvSchedule.ListViewItemSorter = null;

			if (sl_Data.Count > 0)
			{
				string[] strSubItems;
				CScheduleData data;
				for (int i = 0; i < sl_Data.Count; i++)
				{
					data = (CScheduleData)sl_Data.GetByIndex(i); // スケジュールデータ
					// When filtering, schedules for other targets are skipped, but i still
					// advances, so the numbers keep gaps. For example, if only positions 0 and 2
					// match, the rows show "1" and "3".
					if (chkShowOnlySelectedTarget.Checked && !f_IsSelectedTarget(data))
					{
						continue;
					}
					// The array size matches the column count in f_InitScheduleListColumns.
					strSubItems = new string[(int)SCHEDULELIST_SUBITEMS.MAX_SUBITEM];
					// The number is the 1-based position in ScheduleData, not the row position in
					// the view.
					strSubItems[(int)SCHEDULELIST_SUBITEMS.NUMBER] = Convert.ToString(i + 1); // スケジュールNo
					strSubItems[(int)SCHEDULELIST_SUBITEMS.TARGET] = data.TargetName; // ターゲット名
					if (data.TargetType == SCHEDULE_TARGET_TYPE.ST_GROUP)
					{
						// Group targets have no single projector, so the setting-name column is
						// left blank.
						strSubItems[(int)SCHEDULELIST_SUBITEMS.SETTINGNAME] = "";	// プロジェクター設定名
					}
					else
					{
						// The setting name comes from the first projector whose ConnectName equals
						// the target name. If none matches, the subitem stays unset.
						Mutex mtx = new Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
						if (mtx.WaitOne(Timeout.Infinite, false))
						{
							try
							{
								foreach (CProjectorData pjData in m_Data.m_colPjDatas.Values)
								{
									if (pjData.ConnectName == data.TargetName)
									{
										strSubItems[(int)SCHEDULELIST_SUBITEMS.SETTINGNAME] = pjData.SettingName; // プロジェクター設定名
										break;
									}
								}
							}
							finally
							{
								mtx.ReleaseMutex();
							}
						}
					}
					strSubItems[(int)SCHEDULELIST_SUBITEMS.FUNCTION] = f_GetFunctionString(data); // スケジュール機能
					strSubItems[(int)SCHEDULELIST_SUBITEMS.ADVANCED] = f_GetAdvancedSettingString(data); // スケジュール機能の詳細
					strSubItems[(int)SCHEDULELIST_SUBITEMS.DURATION] = f_GetDurationString(data); // 実行期間
					strSubItems[(int)SCHEDULELIST_SUBITEMS.TIME] = f_GetTimeString(data); // 実行時刻
					strSubItems[(int)SCHEDULELIST_SUBITEMS.COMMENT] = data.Comment; // コメント

					ListViewItem lsviAdd = new ListViewItem(strSubItems);
					// Name holds i, the position in ScheduleData. Other methods parse it back with
					// UInt32.Parse to look the schedule up.
					lsviAdd.Name = i.ToString(); // スケジュールデータ配列Index
					lsviAdd.Checked = data.Enable;
					
					lsvSchedule.Items.Add(lsviAdd);
				}
			}

			// 並び替えを再開する
			lsvSchedule.ListViewItemSorter = sorter;

			// リストビューの描画処理を再開する
			lsvSchedule.EndUpdate();
		}

		/// <summary>
		/// スケジュール新規作成処理
		/// </summary>
		void f_NewSchedule()
		{
			// The new schedule starts at the current virtual time of m_DataThread, so DataThread
			// must be set before New is used. The manager is changed only if the dialog returns
			// OK.
			FormScheduleEdit frmEdit = new FormScheduleEdit(m_smScheduleManager, FormScheduleEdit.EDITMODE.EM_ADD, m_Data, m_Resources.GetString("FormScheduleAddTitle"));

			// スケジュールのデフォルト値に現在日時を設定する
			CScheduleData data = new CScheduleData(m_DataThread.VirtualTime.GetNowTime());
			frmEdit.ScheduleData = data;  // 転送用

			if (frmEdit.ShowDialog() == DialogResult.OK)
			{
				// スケジュールデータに追加
				m_smScheduleManager.f_AddSchedule(frmEdit.ScheduleData, true);

				// A change made during initialization leaves the OK button state as it was.
				if (m_blnFormInit == false)
				{
					m_blnChanged = true;	// 変更ありフラグON
				}
				// m_blnFormInit is held true through the refresh so that row check events cannot
				// set m_blnChanged. The previous value is restored at the end.
				bool blnInit = m_blnFormInit;
				m_blnFormInit = true;

				// 表示の更新
				f_UpdateScheduleList();

				// 新しく作った設定を選択する
				string strNewKey = m_smScheduleManager.ScheduleData.GetKey(lsvSchedule.Items.Count - 1).ToString();
				// Selects the row whose Name equals the ScheduleData key found at position
				// lsvSchedule.Items.Count - 1. For example, with 3 rows listed, that is the key at
				// index 2.
				foreach (ListViewItem item in lsvSchedule.Items)
				{
					if (item.Name == strNewKey)
					{
						item.Selected = true;
						lsvSchedule.EnsureVisible(item.Index);
					}
				}
				f_UpdateButtons();
				f_UpdateNewButton();
				f_UpdateScheduleMenu();

				m_blnFormInit = blnInit;
			}
		}

		/// <summary>
		/// スケジュール編集処理
		/// </summary>
		void f_EditSchedule()
		{
			// Requires a selected row; Edit is enabled only when one exists.
			int intScheduleIndex = lsvSchedule.Items.IndexOf(lsvSchedule.SelectedItems[0]);
			int intSelect = m_smScheduleManager.ScheduleData.IndexOfKey(UInt32.Parse(lsvSchedule.SelectedItems[0].Name));
			CScheduleData data = (CScheduleData)m_smScheduleManager.ScheduleData.GetByIndex(intSelect);

			// 編集ダイアログを表示
			FormScheduleEdit frmEdit = new FormScheduleEdit(m_smScheduleManager, FormScheduleEdit.EDITMODE.EM_EDIT, m_Data, m_Resources.GetString("FormScheduleEditTitle"));
			// The dialog works on a copy. The stored schedule is overwritten through f_SetData
			// only on OK, so Cancel leaves it unchanged.
			frmEdit.ScheduleData = new CScheduleData(data);  // 転送用
			if (frmEdit.ShowDialog() == DialogResult.OK)
			{
				// 編集画面からデータを転送
				data.f_SetData(frmEdit.ScheduleData);

				if (m_blnFormInit == false)
				{
					m_blnChanged = true;	// 変更ありフラグON
				}
				bool blnInit = m_blnFormInit;
				m_blnFormInit = true;

				// 表示の更新
				f_UpdateScheduleList();

				// The rebuilt list is sorted again, so the edited schedule's row is found by its
				// Name (its index in ScheduleData), not by its old position.
				intScheduleIndex = lsvSchedule.Items.IndexOfKey(intSelect.ToString());
				// Reselecting scrolls the edited row into view and re-enables Edit and Delete
				// through f_UpdateButtons.
				lsvSchedule.Items[intScheduleIndex].Selected = true;
				lsvSchedule.EnsureVisible(intScheduleIndex);
				f_UpdateButtons();
				f_UpdateNewButton();
				f_UpdateScheduleMenu();

				m_blnFormInit = blnInit;
			}
		}

		/// <summary>
		/// スケジュール有効処理
		/// </summary>
		void f_CheckedSchedule(ListViewItem item)
		{
			// 対象のスケジュールデータを取得する
			int intSelect = m_smScheduleManager.ScheduleData.IndexOfKey(UInt32.Parse(item.Name));
			// The row's Name is parsed as a key and resolved with IndexOfKey to the stored
			// schedule.
			CScheduleData data =
				(CScheduleData)m_smScheduleManager.ScheduleData.GetByIndex(intSelect);

			// A check change is stored only if the schedule is allowed to be enabled and the value
			// actually differs. Identical values leave m_blnChanged untouched.
			if (f_IsCheckedSchedule(data) == true)
			{
				if (data.Enable != item.Checked)
				{
					data.Enable = item.Checked;

					if (m_blnFormInit == false)
					{
						m_blnChanged = true;	// 変更ありフラグON
					}
					bool blnInit = m_blnFormInit;
					m_blnFormInit = true;

					// コントロールの内容を更新する
					f_UpdateButtons();

					m_blnFormInit = blnInit;
				}
			}
			else
			{
				// Not allowed: the checkbox is put back to the stored Enable value, so the row
				// cannot show a state the data does not have.
				item.Checked = data.Enable;
			}
		}

		/// <summary>
		/// スケジュール削除処理
		/// </summary>
		void f_DeleteSchedule()
		{
			// The prompt shows the row's number column. Cancel is the default button, so pressing
			// Enter does not delete.
			if (MessageBox.Show(string.Format(m_Resources.GetString("ScheduleMsgDeleteScheduleMessage"), lsvSchedule.SelectedItems[0].SubItems[0].Text), m_Resources.GetString("PcCtlUtPro4MsgTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
			{
				// The view position is kept so that a nearby row can be selected after the
				// rebuild.
				int intIndex = lsvSchedule.Items.IndexOf(lsvSchedule.SelectedItems[0]);
				m_smScheduleManager.f_RemoveSchedule(UInt32.Parse(lsvSchedule.SelectedItems[0].Name));

                // The remaining schedules are re-added, as copies and in their current order, to a
                // new manager. The old manager is then disposed, and ScheduleManager returns the
                // new instance from then on.
                CScheduleManager cDel_work = new CScheduleManager();
                for (int cnt = 0; cnt < m_smScheduleManager.ScheduleData.Count; cnt++)
                {
                    CScheduleData cCopySchedule = new CScheduleData((CScheduleData)m_smScheduleManager.ScheduleData.GetByIndex(cnt));
                    cDel_work.f_AddSchedule(cCopySchedule, true);
                }
                m_smScheduleManager.Dispose();
                m_smScheduleManager = cDel_work;

				if (m_blnFormInit == false)
				{
					m_blnChanged = true;	// 変更ありフラグON
				}
				bool blnInit = m_blnFormInit;
				m_blnFormInit = true;

				// コントロールの内容を更新する
				f_UpdateScheduleList();
				// The same position is reselected while rows follow it; otherwise the last row is.
				// For example, deleting row 2 of 5 selects the new row 2, and deleting row 4 of 5
				// selects row 3.
				if (lsvSchedule.Items.Count > 0)
				{
					if (lsvSchedule.Items.Count - 1 > intIndex)
					{
						lsvSchedule.Items[intIndex].Selected = true;
						lsvSchedule.EnsureVisible(intIndex);
					}
					else
					{
						lsvSchedule.Items[lsvSchedule.Items.Count - 1].Selected = true;
						lsvSchedule.EnsureVisible(lsvSchedule.Items.Count - 1);
					}
				}
				f_UpdateButtons();
				f_UpdateNewButton();
				f_UpdateScheduleMenu();

				m_blnFormInit = blnInit;
			}
		}

		/// <summary>
		/// スケジュール機能情報取得
		/// </summary>
		/// <param name="data">入力値</param>
		/// <returns>テキスト</returns>
		string f_GetFunctionString(CScheduleData data)
		{
			string strRes = null;

			// Power on and off share one category text, as do all blank on/off pairs. Function
			// values not listed return null.
			switch ((SCHEDULE_FUNCTION_TYPE)data.Function)
			{
				case SCHEDULE_FUNCTION_TYPE.SF_POWERON:			// 起動
				case SCHEDULE_FUNCTION_TYPE.SF_POWEROFF:		// 終了
					strRes = m_Resources.GetString("ScheduleEditComboItemPower");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_PICTUREMUTEON:	// 映像ブランク
				case SCHEDULE_FUNCTION_TYPE.SF_PICTUREMUTEOFF:
				case SCHEDULE_FUNCTION_TYPE.SF_SOUNDMUTEON:		// 音声ブランク
				case SCHEDULE_FUNCTION_TYPE.SF_SOUNDMUTEOFF:
				case SCHEDULE_FUNCTION_TYPE.SF_OSDON:			// オンスクリーン表示
				case SCHEDULE_FUNCTION_TYPE.SF_OSDOFF:
				case SCHEDULE_FUNCTION_TYPE.SF_ALLBLANKON:		// 映像音声OSD
				case SCHEDULE_FUNCTION_TYPE.SF_ALLBLANKOFF:
					strRes = m_Resources.GetString("ScheduleEditComboItemMute");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_CHANGEINPUT:		// 入力信号
					strRes = m_Resources.GetString("ScheduleEditComboItemSignalSelect");
					break;
			}
			return strRes;
		}

		/// <summary>
		/// スケジュール機能の詳細情報取得
		/// </summary>
		/// <param name="data">入力値</param>
		/// <returns>テキスト</returns>
		string f_GetAdvancedSettingString(CScheduleData data)
		{
			string strRes = null;

			switch ((SCHEDULE_FUNCTION_TYPE)data.Function)
			{
				case SCHEDULE_FUNCTION_TYPE.SF_POWERON:			// 起動
					strRes = m_Resources.GetString("ScheduleEditComboItemPowerOn");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_POWEROFF:		// 終了
					strRes = m_Resources.GetString("ScheduleEditComboItemPowerOff");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_PICTUREMUTEON:	// 映像ブランク
					strRes = m_Resources.GetString("ScheduleEditComboItemPictureMuteON");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_PICTUREMUTEOFF:
					strRes = m_Resources.GetString("ScheduleEditComboItemPictureMuteOFF");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_SOUNDMUTEON:		// 音声ブランク
					strRes = m_Resources.GetString("ScheduleEditComboItemSoundMuteON");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_SOUNDMUTEOFF:
					strRes = m_Resources.GetString("ScheduleEditComboItemSoundMuteOFF");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_OSDON:			// オンスクリーン表示
					strRes = m_Resources.GetString("ScheduleEditComboItemOSDMuteON");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_OSDOFF:
					strRes = m_Resources.GetString("ScheduleEditComboItemOSDMuteOFF");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_ALLBLANKON:		// 映像音声OSD
					strRes = m_Resources.GetString("ScheduleEditComboItemAllMuteON");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_ALLBLANKOFF:
					strRes = m_Resources.GetString("ScheduleEditComboItemAllMuteOFF");
					break;
				case SCHEDULE_FUNCTION_TYPE.SF_CHANGEINPUT:		// 入力信号
					// The input change shows the terminal name. A terminal value not listed leaves
					// the result null.
					switch((SCHEDULE_CHANGEINPUT_TYPE)data.InputTerminal)
					{
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_COMPUTER_1:
							strRes = m_Resources.GetString("MainMultiSignalSelectComputer1");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_COMPUTER_2:
							strRes = m_Resources.GetString("MainMultiSignalSelectComputer2");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_COMPUTER_3:
							strRes = m_Resources.GetString("MainMultiSignalSelectComputer3");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_VIDEO_1:
							strRes = m_Resources.GetString("MainMultiSignalSelectVideo1");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_S_VIDEO_1:
							strRes = m_Resources.GetString("MainMultiSignalSelectSVideo1");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_COMPONENT_3:
							strRes = m_Resources.GetString("MainMultiSignalSelectComponent3");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_DIGITAL:
							strRes = m_Resources.GetString("MainMultiSignalSelectDigital");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_DIGITAL2:
							strRes = m_Resources.GetString("MainMultiSignalSelectDigital2");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_DIGITAL3:
							strRes = m_Resources.GetString("MainMultiSignalSelectDigital3");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_VIEWER:
							strRes = m_Resources.GetString("MainMultiSignalSelectViewer");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_LAN1:
							strRes = m_Resources.GetString("MainMultiSignalSelectLAN1");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_USBDISPLAY:
							strRes = m_Resources.GetString("MainMultiSignalSelectUSBDisplay");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_APPS:
							strRes = m_Resources.GetString("MainMultiSignalSelectAPPS");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_STEREO_DVI:
							strRes = m_Resources.GetString("MainMultiSignalSelectStereoDVI");
							break;
						case SCHEDULE_CHANGEINPUT_TYPE.SCIT_LAN2:
							strRes = m_Resources.GetString("MainMultiSignalSelectLAN2");
							break;
					}
					break;
			}
			return strRes;
		}

        /// <summary>
        /// スケジュール有効無効情報取得
        /// </summary>
        /// <param name="data">入力値</param>
        /// <returns>テキスト</returns>
        string f_GetEnableString(CScheduleData data)
		{
			// Chooses between the valid and invalid resource texts based on data.Enable.
			string strRes;

			// 取得文字列
			if (data.Enable == true)
			{
				strRes = m_Resources.GetString("ScheduleValidateValid");
			}
			else
			{
				strRes = m_Resources.GetString("ScheduleValidateInvalid");
			}

			return strRes;
		}

		/// <summary>
		/// スケジュールコピー
		/// </summary>
		void f_CopySchedule()
		{
			// Only one copied schedule is held; a new copy disposes the previous one.
			if (m_CopyScheduleData != null)
			{
				m_CopyScheduleData.Dispose();
				m_CopyScheduleData = null;
			}
			// A key that is not found gives -1, and then no copy is made and the buffer stays
			// empty.
			int intSelect = m_smScheduleManager.ScheduleData.IndexOfKey(UInt32.Parse(lsvSchedule.SelectedItems[0].Name));
			if (intSelect >= 0)
			{
				CScheduleData data = (CScheduleData)m_smScheduleManager.ScheduleData.GetByIndex(intSelect);
				if (data != null)
				{
					// Paste builds yet another CScheduleData from this buffer, so one copy can be
					// pasted any number of times.
					m_CopyScheduleData = new CScheduleData(data);
				}
			}
		}

		/// <summary>
		/// スケジュール貼り付け
		/// </summary>
		void f_PasteSchedule()
		{
			int intIndex;
			// With no selection the paste goes after every listed row. With a selection it goes at
			// that row's view position, pushing the selected schedule down.
			if (lsvSchedule.SelectedItems.Count == 0)
			{
				if (lsvSchedule.Items.Count > 0)
				{
					intIndex = lsvSchedule.Items.Count;
				}
				else
				{
					intIndex = 0;
				}
			}
			else
			{
				intIndex = lsvSchedule.Items.IndexOf(lsvSchedule.SelectedItems[0]);
			}

            // いったん1個ずつずれたリスト内容を作成
            CScheduleManager cDel_work = new CScheduleManager();
            // Rebuild in three parts: copies of positions 0 to intIndex-1, the pasted schedule,
            // then the rest. For example, A, B, C with row 1 selected becomes A, pasted, B, C.
            for (int cnt = 0; cnt < intIndex; ++cnt)
            {
                CScheduleData cCopySchedule = new CScheduleData((CScheduleData)m_smScheduleManager.ScheduleData.GetByIndex(cnt));
                cDel_work.f_AddSchedule(cCopySchedule, true);
            }
            CScheduleData cCopy = new CScheduleData(m_CopyScheduleData);
            cDel_work.f_AddSchedule(cCopy, true);
            // Positions from intIndex onward follow the pasted schedule unchanged.
            for (int cnt = intIndex; cnt < m_smScheduleManager.ScheduleData.Count; ++cnt)
            {
                CScheduleData cCopySchedule = new CScheduleData((CScheduleData)m_smScheduleManager.ScheduleData.GetByIndex(cnt));
                cDel_work.f_AddSchedule(cCopySchedule, true);
            }
            // The old manager is disposed, and ScheduleManager now returns cDel_work.
            m_smScheduleManager.Dispose();
            m_smScheduleManager = cDel_work;

			if (m_blnFormInit == false)
			{
				m_blnChanged = true;	// 変更ありフラグON
			}
			bool blnInit = m_blnFormInit;
			m_blnFormInit = true;

			// コントロールの内容を更新する
			f_UpdateScheduleList();
			// For example, pasting at 1 into 3 rows gives 4 rows, and 3 > 1 selects row 1. Pasting
			// with no selection into 3 rows gives intIndex 3, and 3 > 3 fails, so the last row is
			// selected.
			if (lsvSchedule.Items.Count - 1 > intIndex)
			{
				lsvSchedule.Items[intIndex].Selected = true;
				lsvSchedule.EnsureVisible(intIndex);
			}
			else
			{
				lsvSchedule.Items[lsvSchedule.Items.Count - 1].Selected = true;
				lsvSchedule.EnsureVisible(lsvSchedule.Items.Count - 1);
			}

			f_UpdateButtons();
			f_UpdateNewButton();
			f_UpdateScheduleMenu();

			m_blnFormInit = blnInit;
		}

		/// <summary>
		/// スケジュールチェック処理
		/// </summary>
		/// <param name="ScheduleData">データ</param>
		/// <returns>有効化できる場合true</returns>
		bool f_IsCheckedSchedule(CScheduleData ScheduleData)
		{
			bool blnRet = true;
			// A one-time schedule with no weekday bits set cannot be enabled. Every other
			// combination can.
			if ((ScheduleData.DurationType == SCHEDULE_DURATION_TYPE.SDT_ONCE)
				&& (ScheduleData.DayOfWeekBits == 0))
			{
				blnRet = false;
			}
			return blnRet;
		}

		/// <summary>
		/// 全スケジュール削除処理
		/// </summary>
		void f_AllDeleteSchedule()
		{
			if (MessageBox.Show(m_Resources.GetString("ScheduleMsgAllDeleteScheduleMessage"), m_Resources.GetString("PcCtlUtPro4MsgTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
			{
				// The new, empty manager replaces the old one, which is disposed. ScheduleManager
				// then returns the empty instance.
				CScheduleManager cDel_work = new CScheduleManager();
				m_smScheduleManager.Dispose();
				m_smScheduleManager = cDel_work;

				if (m_blnFormInit == false)
				{
					m_blnChanged = true;	// 変更ありフラグON
				}
				bool blnInit = m_blnFormInit;
				m_blnFormInit = true;

				// コントロールの内容を更新する
				f_UpdateScheduleList();
				f_UpdateButtons();
				f_UpdateNewButton();
				f_UpdateScheduleMenu();

				m_blnFormInit = blnInit;
			}
		}
		#endregion
	}
}
