/*
 * Lets the user choose which detail columns of the projector list are shown, in what order and at
 * what width. The caller fills m_arrPjListDetailColumns and m_arrPjListDetailColumnsDefault with
 * CListViewColumnStatus entries before the form loads. Load installs a comparer that sorts by
 * display position and copies the entries into lsvDetails. Each row holds its column's width, ID,
 * display position and visibility as text in zero-width subitems 1 to 4, and the buttons, check
 * boxes and width box edit these. Only OK writes the rows back to the working list, while the
 * defaults button replaces that list at once.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CommonLib;

namespace PcCtlUtPro4
{
	//** ------------------------------------ ** FormChooseProjectorListColumn

	/// <summary>
	/// FormChooseProjectorListColumn
	///   プロジェクタリスト詳細情報列選択ダイアログ クラス。	
	/// </summary>	
	public class FormChooseProjectorListColumn : Form {
		// フィールド
			//el コンポーネント
			private Button			btnInit;
			private Button			btnOK;
			private Button			btnCancel;
			private Label			lblInformation;
			private Button			btnMoveUp;
			private Button			btnMoveDown;
			private Button			btnShow;
			private Button			btnHide;
			private TextBox			edtWidth;
			private Label			lblWidth;
			private Label			lblHorizon;
			private ListView		lsvDetails;
			private System.ComponentModel.Container components = null;	// 必要なデザイナ変数
			//el 内部データ
			public	ArrayList		m_arrPjListDetailColumns;				// プロジェクタリスト詳細情報列設定
			public	ArrayList		m_arrPjListDetailColumnsDefault;		// プロジェクタリスト詳細情報列設定(規定値)
			public	CResourceAccess	m_Resources;							// 多言語対応リソース

		/// <summary>
		/// Created in Load; each lsvDetails.Sort call orders rows with it, so row order matches
		/// display position.
		/// </summary>
		private CListViewItemComparer	m_listViewItemSorter;				//リストビュー並替えオブジェクト

		public FormChooseProjectorListColumn(){
		// コンストラクタ
			bool blCreate = false;
			// If InitializeComponent or loading resources throws, blCreate stays false and the
			// finally block disposes the partly built form while the exception propagates.
			try{
				//For Windows フォーム デザイナ サポートのメソッド
				InitializeComponent();
				//リソース情報初期化
				m_Resources = new CResourceAccess("PcCtlUtPro4Res");
				//配列生成
				m_arrPjListDetailColumns        = new ArrayList();
				m_arrPjListDetailColumnsDefault = new ArrayList();
				//生成成功
				blCreate = true;
			}finally{
				//例外のため生成失敗
				if(!blCreate) base.Dispose(true);
			}
		}

		protected override void Dispose(bool disposing){
			if( disposing ){
				if( m_Resources != null ) {
					m_Resources.Dispose();
				}
				if( components != null ){
					components.Dispose();
				}
				//配列削除
				IDisposable disposableColumns = m_arrPjListDetailColumns as IDisposable;
				if( disposableColumns != null ) disposableColumns.Dispose();
				IDisposable disposableColumnsDefault = m_arrPjListDetailColumnsDefault as IDisposable;
				if( disposableColumnsDefault != null ) disposableColumnsDefault.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コードの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChooseProjectorListColumn));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblInformation = new System.Windows.Forms.Label();
			this.btnMoveUp = new System.Windows.Forms.Button();
			this.btnMoveDown = new System.Windows.Forms.Button();
			this.btnShow = new System.Windows.Forms.Button();
			this.btnHide = new System.Windows.Forms.Button();
			this.edtWidth = new System.Windows.Forms.TextBox();
			this.lblWidth = new System.Windows.Forms.Label();
			this.lblHorizon = new System.Windows.Forms.Label();
			this.lsvDetails = new System.Windows.Forms.ListView();
			this.btnInit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.BackgroundImage = null;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = null;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblInformation
			// 
			this.lblInformation.AccessibleDescription = null;
			this.lblInformation.AccessibleName = null;
			resources.ApplyResources(this.lblInformation, "lblInformation");
			this.lblInformation.Font = null;
			this.lblInformation.Name = "lblInformation";
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.AccessibleDescription = null;
			this.btnMoveUp.AccessibleName = null;
			resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
			this.btnMoveUp.BackgroundImage = null;
			this.btnMoveUp.Font = null;
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.UseVisualStyleBackColor = true;
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.AccessibleDescription = null;
			this.btnMoveDown.AccessibleName = null;
			resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
			this.btnMoveDown.BackgroundImage = null;
			this.btnMoveDown.Font = null;
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.UseVisualStyleBackColor = true;
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// btnShow
			// 
			this.btnShow.AccessibleDescription = null;
			this.btnShow.AccessibleName = null;
			resources.ApplyResources(this.btnShow, "btnShow");
			this.btnShow.BackgroundImage = null;
			this.btnShow.Font = null;
			this.btnShow.Name = "btnShow";
			this.btnShow.UseVisualStyleBackColor = true;
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			// 
			// btnHide
			// 
			this.btnHide.AccessibleDescription = null;
			this.btnHide.AccessibleName = null;
			resources.ApplyResources(this.btnHide, "btnHide");
			this.btnHide.BackgroundImage = null;
			this.btnHide.Font = null;
			this.btnHide.Name = "btnHide";
			this.btnHide.UseVisualStyleBackColor = true;
			this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
			// 
			// edtWidth
			// 
			this.edtWidth.AccessibleDescription = null;
			this.edtWidth.AccessibleName = null;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.BackgroundImage = null;
			this.edtWidth.Font = null;
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.TextChanged += new System.EventHandler(this.edtWidth_TextChanged);
			// 
			// lblWidth
			// 
			this.lblWidth.AccessibleDescription = null;
			this.lblWidth.AccessibleName = null;
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Font = null;
			this.lblWidth.Name = "lblWidth";
			// 
			// lblHorizon
			// 
			this.lblHorizon.AccessibleDescription = null;
			this.lblHorizon.AccessibleName = null;
			resources.ApplyResources(this.lblHorizon, "lblHorizon");
			this.lblHorizon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblHorizon.Font = null;
			this.lblHorizon.Name = "lblHorizon";
			// 
			// lsvDetails
			// 
			this.lsvDetails.AccessibleDescription = null;
			this.lsvDetails.AccessibleName = null;
			resources.ApplyResources(this.lsvDetails, "lsvDetails");
			this.lsvDetails.BackgroundImage = null;
			this.lsvDetails.CheckBoxes = true;
			this.lsvDetails.Font = null;
			this.lsvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lsvDetails.HideSelection = false;
			this.lsvDetails.MultiSelect = false;
			this.lsvDetails.Name = "lsvDetails";
			this.lsvDetails.UseCompatibleStateImageBehavior = false;
			this.lsvDetails.View = System.Windows.Forms.View.Details;
			this.lsvDetails.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lsvDetails_ItemChecked);
			this.lsvDetails.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lsvDetails_ItemCheck);
			this.lsvDetails.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lsvDetails_ItemSelectionChanged);
			// 
			// btnInit
			// 
			this.btnInit.AccessibleDescription = null;
			this.btnInit.AccessibleName = null;
			resources.ApplyResources(this.btnInit, "btnInit");
			this.btnInit.BackgroundImage = null;
			this.btnInit.Font = null;
			this.btnInit.Name = "btnInit";
			this.btnInit.UseVisualStyleBackColor = true;
			this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
			// 
			// FormChooseProjectorListColumn
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnInit);
			this.Controls.Add(this.lsvDetails);
			this.Controls.Add(this.lblHorizon);
			this.Controls.Add(this.edtWidth);
			this.Controls.Add(this.lblWidth);
			this.Controls.Add(this.lblInformation);
			this.Controls.Add(this.btnHide);
			this.Controls.Add(this.btnShow);
			this.Controls.Add(this.btnMoveDown);
			this.Controls.Add(this.btnMoveUp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormChooseProjectorListColumn";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormChooseProjectorListColumn_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormChooseProjectorListColumn_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		//-- コントロールイベント ------ 
		private void FormChooseProjectorListColumn_Load(object sender, EventArgs e){
		// ロード
			//リストビュー並替えオブジェクト初期化
			m_listViewItemSorter = new CListViewItemComparer();
			// One mode for each subitem, in the same order as the five columns added in
			// f_UpdateColumnData; display position uses Integer so that 10 sorts after 9 rather
			// than after 1.
			m_listViewItemSorter.ColumnModes = new CListViewItemComparer.ComparerMode[] {
				CListViewItemComparer.ComparerMode.String,		//名称
				CListViewItemComparer.ComparerMode.Integer,		//横幅
				CListViewItemComparer.ComparerMode.Integer,		//列ＩＤ
				CListViewItemComparer.ComparerMode.Integer,		//表示位置
				CListViewItemComparer.ComparerMode.String		//表示有無
			};
			m_listViewItemSorter.Column = 3;						//項目並替え列(表示位置)
			m_listViewItemSorter.Order  = SortOrder.Ascending;		//項目並替え順(昇順)
			// The sorter must be set before the list is filled, because f_UpdateColumnData calls
			// Sort.
			lsvDetails.ListViewItemSorter = m_listViewItemSorter;
			//リスト初期化
			this.f_InitDetailList();
			//ボタン初期化
			this.f_UpdateButtons();
		}
		private void FormChooseProjectorListColumn_FormClosed(object sender, FormClosedEventArgs e){
		// 破棄
				//無処理
		}
		/// <summary>
		/// This is the only place where rows are written back; the button's DialogResult.OK is what
		/// the caller sees.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e){
		// 設定
			//表示列データ更新
			this.f_UpdateColumnData(true);
			//親フォーム更新
			this.Close();
		}
		private void btnCancel_Click(object sender, System.EventArgs e){
		// 取消
			//親フォームに反映しない
			this.Close();
		}
		private void btnMoveUp_Click(object sender, System.EventArgs e){
		// 項目を１つ上へ
			f_ItemMove(true);
		}
		private void btnMoveDown_Click(object sender, System.EventArgs e) {
		// 項目を１つ下へ
			f_ItemMove(false);
		}
		private void btnShow_Click(object sender, System.EventArgs e) {
		// 表示する
			f_SetCheck(true);
		}
		private void btnHide_Click(object sender, System.EventArgs e) {
		// 表示しない
			f_SetCheck(false);
		}
		private void btnInit_Click(object sender, System.EventArgs e){
		// 規定値に設定
			f_SetInitialize();
		}
		private void lsvDetails_ItemChecked(object sender, ItemCheckedEventArgs e) {
		// 項目チェック時、ボタンを更新
			f_UpdateButtons();
		}
		private void lsvDetails_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e) {
		// 項目選択時、ボタンを更新、幅を更新
			f_UpdateButtons();
			f_UpdateWidth();
		}
		/// <summary>
		/// Runs before a check state changes and counts the rows that are checked now; with one or
		/// none checked the new state is forced to Checked, so the last visible column cannot be
		/// hidden. With three rows and one checked, unchecking that row is undone, while checking
		/// another goes through.
		/// </summary>
		private void lsvDetails_ItemCheck(object sender, ItemCheckEventArgs e) {
		// 項目チェック時、ボタンを更新
		// UTPRO4 - CheckedListBox.ItemCheck のかわりに ListView.ItemCheck で「表示」を変更するときのガードを追加
			int intCount;
			intCount = 0;
			foreach(ListViewItem item in lsvDetails.Items){
				if(item.Checked){
					intCount++;
				}
			}
			if(intCount <= 1){
				e.NewValue = CheckState.Checked;
			}
		}
		private void edtWidth_TextChanged(object sender, EventArgs e) {
		// 項目横幅更新
			if(lsvDetails.SelectedItems.Count != 0){
				// Text that is not an integer is stored as 0; filling edtWidth from f_UpdateWidth
				// also lands here and writes the same value back.
				int intValue = f_GetValueStringInt(edtWidth);
				lsvDetails.SelectedItems[0].SubItems[1].Text = intValue.ToString();
			}
		}
			//-- クラス内メソッド ------ 
		private void f_InitDetailList(){
		// リスト初期化
			//列データ取得
			this.f_UpdateColumnData(false);
		}
		private void f_UpdateButtons(){
		// 「上へ」「下へ」「表示する」「表示しない」ボタン更新
			if(lsvDetails.SelectedItems.Count != 0){
				// MultiSelect is false, so this loop sees at most one row; after Sort the first
				// and last rows hold the lowest and highest display positions.
				foreach(ListViewItem item in lsvDetails.SelectedItems){
					//上へ
					btnMoveUp.Enabled = (item != lsvDetails.Items[0]);
					//下へ
					btnMoveDown.Enabled = (item != lsvDetails.Items[lsvDetails.Items.Count - 1]);
					//表示する(項目をチェック状態にする)
					btnShow.Enabled = item.Checked == false;
					//表示しない(項目を非チェック状態にする)
					btnHide.Enabled = item.Checked;
				}
			}else{
				btnMoveUp.Enabled = false;
				btnMoveDown.Enabled = false;
				btnShow.Enabled = false;
				btnHide.Enabled = false;
			}
		}
		private void f_UpdateWidth(){
		// 横幅更新
			if(lsvDetails.SelectedItems.Count != 0){
				foreach(ListViewItem item in lsvDetails.SelectedItems){
					// Subitem 1 always holds an integer string, since f_UpdateColumnData and
					// edtWidth_TextChanged both write int.ToString().
					f_SetValueStringInt(edtWidth, Int32.Parse(item.SubItems[1].Text));
				}
			}else{
				edtWidth.Text = "";
			}
		}
		private void f_SetValueStringInt(TextBox edtTarget, int num) {
		// データセット(横幅)
			edtTarget.Text = num.ToString();
		}
		private int f_GetValueStringInt(TextBox edtTarget) {
		// データ取得(横幅)
		//   パースエラー時０
		//	 ※詳細リストでは入力値の妥当性をチェックしていないため、文字データ
		//     も許可。そのため、パースエラー発生。正しく動作するように、規定値
		//     ０を設定。
			int intValue;
			try {
				intValue = Int32.Parse(edtTarget.Text);
			}catch(Exception) {
				intValue = 0;
			}
			return intValue;
		}
		private void f_SetCheck(bool blChecked) {
		// 表示有無更新
			if(lsvDetails.SelectedItems.Count != 0){
				// Setting Checked raises ItemCheck, which refuses to hide the only visible column,
				// and then ItemChecked refreshes the buttons.
				foreach(ListViewItem item in lsvDetails.SelectedItems){
					item.Checked = blChecked;
				}
			}
		}
		private void f_ItemMove(bool blUp) {
		//「上へ」「下へ」ボタン押下時の処理
	       int intSelect = 0, intPos = 0;
			//選択中項目取得
			if(lsvDetails.SelectedItems.Count != 0){
				foreach(ListViewItem item in lsvDetails.SelectedItems){
					// Positions must run from 0 to Count-1 with no gaps; the top and bottom checks
					// below depend on that.
					intSelect = Int32.Parse(item.SubItems[3].Text);		//表示位置
					if(blUp){//上へ
						if(intSelect == 0){
							//一番上の項目の場合は無処理
							return;
						}
						intPos = (intSelect - 1);						//更に上へ
					}else{//下へ
						if((intSelect + 1) >= lsvDetails.Items.Count){
							//一番下の項目の場合は無処理
							return;
						}
						intPos = (intSelect + 1);						//更に下へ
					}
				}
				lsvDetails.BeginUpdate();
				//項目入れ替え要求イベントの呼び出し
				//  項目入れ替えはリスト項目の表示位置(SubItems[3])を交換する。
				foreach(ListViewItem item in lsvDetails.Items) {
					// Swaps two position values: moving the row at 2 up gives it 1 and gives 2 to
					// the row that was at 1; Sort then reorders the rows to match.
					if(Int32.Parse(item.SubItems[3].Text) == intSelect){
						 item.SubItems[3].Text = intPos.ToString();
					}else if(Int32.Parse(item.SubItems[3].Text) == intPos){
						 item.SubItems[3].Text = intSelect.ToString();
					}
				}
				lsvDetails.Sort();
				//選択中項目へスクロール
				lsvDetails.SelectedItems[0].EnsureVisible();
				lsvDetails.EndUpdate();
			}
			//ボタン更新
			this.f_UpdateButtons();
		}
		private void f_UpdateColumnData(bool blView2Data){
		//  リストビューからデータに反映blView2Data＝Trueまたはデータから
		//  リストビューに反映blView2Data＝False
			if(blView2Data){
				foreach (ListViewItem item in lsvDetails.Items) {
					// Rows are matched to settings by column ID; a row whose ID matches no setting
					// is skipped.
					int intID = Int32.Parse(item.SubItems[2].Text);		//列ＩＤ
					foreach(CListViewColumnStatus column in m_arrPjListDetailColumns){
						if(column.ID == intID){
							column.DisplayIndex = Int32.Parse(item.SubItems[3].Text);
							column.Width        = Int32.Parse(item.SubItems[1].Text);
							// Visibility comes from the check box, not subitem 4, which is only
							// read while the list is filled.
							column.Visible      = item.Checked;
							break;
						}
					}
				}
			}else{
				string[] strSubItems = new string[5];
				lsvDetails.BeginUpdate();
				// Clear removes columns as well as items, so all five are added again; only Name
				// gets a visible width, and the other four hold data.
				lsvDetails.Clear();
				lsvDetails.Columns.Add("Name", lsvDetails.Width - 50);
				lsvDetails.Columns.Add("Width", 0);
				lsvDetails.Columns.Add("ID", 0);
				lsvDetails.Columns.Add("DisplayIndex", 0);
				lsvDetails.Columns.Add("Visible", 0);
				foreach(CListViewColumnStatus column in m_arrPjListDetailColumns){
					strSubItems[0] = column.Name;
					strSubItems[1] = column.Width.ToString();
					strSubItems[2] = column.ID.ToString();
					strSubItems[3] = column.DisplayIndex.ToString();
					strSubItems[4] = column.Visible.ToString();
					ListViewItem item = new ListViewItem(strSubItems);
					lsvDetails.Items.Add(item);
				}

				foreach(ListViewItem item in lsvDetails.Items){
					// Subitem 4 was written by Boolean.ToString, so it is compared with TrueString
					// ignoring case.
					if(item.SubItems[4].Text.ToUpper() == Boolean.TrueString.ToUpper()){
						item.Checked = true;
					}
				}
				// Sort puts rows in display-position order through the comparer set in Load.
				lsvDetails.Sort();
				lsvDetails.EndUpdate();
			}
		}
		private void f_SetInitialize() {
		// 規定値に設定
			//確認メッセージ
			if(MessageBox.Show(
					string.Format(
							m_Resources.GetString("ChooseColumnMsgSetDefaultMessage"),
							32
					),
					m_Resources.GetString("PcCtlUtPro4MsgTitle"),
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2
			) == DialogResult.OK) {
				//一致する列情報を初期化
				m_arrPjListDetailColumns.Clear();
				// Builds a new CListViewColumnStatus from each default entry, so the working list
				// never holds the default list's own objects.
				foreach(CListViewColumnStatus p in m_arrPjListDetailColumnsDefault){
					m_arrPjListDetailColumns.Add(new CListViewColumnStatus(p));
				}
				// The working list has already been replaced at this point, so pressing Cancel
				// afterwards does not bring back the earlier settings.
				this.f_UpdateColumnData(false);
			}
		}
	}//class
}//namespace
