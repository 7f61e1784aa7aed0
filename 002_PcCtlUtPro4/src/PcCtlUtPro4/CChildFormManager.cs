/*
 * Keeps track of child forms by integer ID, so that each ID has at most one open form and no more
 * forms open than a limit you can change. OpenChild brings an already open form for the ID to the
 * front. Otherwise it creates a form through the overridable f_CreateForm, hooks the form's
 * FormClosed event and runs f_BeforeShow. It then adds the form to a SortedList keyed by ID, shows
 * it, runs f_AfterShow and counts it. A form closed by the user is dropped by f_ChildClosedProc.
 * CloseChild unhooks that handler before closing each form, so both paths do not decrement the
 * shared count for the same form.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PcCtlUtPro4 {
	/// <summary>
	/// CChildFormManageData
	///   子画面ＩＤ管理テーブル子画面情報。	
	/// </summary>	
	public class CChildFormManageData {
		// プロパティ	
		public Form		FormChild	{get{ return this.m_FormChild;}}	// 子画面ハンドル
		public Int32	ID			{get{ return this.m_intID;    }}	// 子画面ＩＤ
		/// <summary>
		/// Set to true by the constructor and to false only by FreeChild; every lookup in the
		/// manager skips entries where it is false.
		/// </summary>
		public Boolean	IsExisting	{get{ return this.m_blnExisting;}}	// 子画面存在有無
		// フィールド
			Form		m_FormChild;										// 子画面ハンドル
			Int32		m_intID;											// 子画面ＩＤ
			Boolean		m_blnExisting;										// 子画面存在有無
		// コンストラクタ
			public CChildFormManageData(Form frmChild, Int32 intID){
				this.m_FormChild   = frmChild;
				this.m_intID       = intID;
				this.m_blnExisting = true;
			}
		// IDデータ変更
			public void SetID(Int32 intID){
				// Changes only this record; the manager's table stays keyed by the ID given when
				// the entry was added, so after a call the two can differ.
				m_intID = intID;
			}
		// 子画面ハンドルを開放する
			public void FreeChild(){
				// After this FormChild is null, which is why manager code checks IsExisting before
				// it touches FormChild.
				this.m_FormChild   = null;
				this.m_blnExisting = false;
			}
	} // class		
	//** ------------------------------------ ** CChildFormManager

	/// <summary>
	/// CChildFormManager
	///   子画面ハンドル管理クラス。	
	/// </summary>	
	public class CChildFormManager : IDisposable {
		// 定数 ※各クラス固有
		public const int DEFAULT_MAX_CHILD = 10;
		// フィールド
			protected int			m_intMaxChildCount;	// 子画面最大生成可能数
			/// <summary>
			/// Raised once a form has been shown and lowered by each removal path, so it follows
			/// the number of entries in m_colChildForms.
			/// </summary>
			protected int			m_intChildCount;	// 子画面生成済み数
			protected SortedList	m_colChildForms;	// 子画面ＩＤ管理テーブル
		// プロパティ
			public int MaxChildCount {
			// 子画面生成可能数
				get {
					return m_intMaxChildCount;
				}
				// Not checked against ChildCount; setting it below the current count blocks new
				// forms until enough of them close.
				set {
					m_intMaxChildCount = value;
				}
			}
			public int ChildCount {
			// 子画面生成済み数
				get {
					return m_intChildCount;
				}
			}
		// コンストラクタ
			public CChildFormManager(){
				m_intMaxChildCount = DEFAULT_MAX_CHILD;
				m_intChildCount    = 0;
				m_colChildForms    = new SortedList();
			}
			~CChildFormManager() {
				Dispose(false);
			}
			public void Dispose() {
				Dispose(true);
				// ガベージコレクション対象外
				GC.SuppressFinalize(this); 
			}
			/// <summary>
			/// Both branches do the same work: CloseChild closes every child and empties the table,
			/// so finalization and Dispose() release children alike.
			/// </summary>
			protected virtual void Dispose(bool disposing) {
				if ( disposing ) {
				// Distructor != 0
					//子画面全開放
					CloseChild();
					//破棄
					IDisposable disposable = m_colChildForms as IDisposable;
					if (disposable != null) disposable.Dispose();
				}else{
				// Distructor == 0
					//子画面全開放
					CloseChild();
					//破棄
					IDisposable disposable = m_colChildForms as IDisposable;
					if (disposable != null) disposable.Dispose();
				}
			}
		// 子画面閉じたときのイベント
			protected void f_ChildClosedProc(object sender, FormClosedEventArgs e){
				CChildFormManageData child;
				foreach(CChildFormManageData p in m_colChildForms.Values){
					child = p;
					// 閉じた子画面がリストにあるか確認
					if (child.FormChild==sender && child.IsExisting) {
						child.FreeChild();
						m_colChildForms.Remove(child.ID);
						// 子画面生成済み数－
						m_intChildCount--;
						break;
					}
				}//foreach
			}
		// 子画面生成
			protected virtual Form f_CreateForm(){
				return new Form();
			}
		// 子画面表示前処理
			protected virtual void f_BeforeShow(CChildFormManageData frm){
			}
		// 子画面表示後処理
			protected virtual void f_AfterShow(CChildFormManageData frm){
			}
		// 子画面オープン
			public bool OpenChild(int intID, Form parent, [MarshalAs(UnmanagedType.U1)] bool modal) {
				CChildFormManageData child;
				bool blHasChild, blRet;
				blRet = false;
				//同じＩＤの子画面があるか確認
				blHasChild = false;
				foreach(CChildFormManageData p in m_colChildForms.Values){
					child = p;
					// An ID that is already open counts as success, with no new form and no change
					// to the count.
					if (child.ID==intID && child.IsExisting) {
						blHasChild = true;
						//同じＩＤの場合、「ACTIVE」状態にする
						child.FormChild.Activate();
						blRet = true;
						break;
					}
				}//foreach
				// When the limit is reached nothing is created and false is returned; with the
				// default of 10 and ten forms open, an eleventh ID fails.
				if (!blHasChild) {
					//子画面生成
					if (m_intChildCount<m_intMaxChildCount) {
						//子画面生成
						child = new CChildFormManageData(f_CreateForm(), intID);
						//子画面自身が閉じたときのイベント
						child.FormChild.FormClosed += new FormClosedEventHandler(f_ChildClosedProc);
						//子画面表示前処理
						f_BeforeShow(child);
						//子画面ＩＤ管理テーブルに追加 (only once f_BeforeShow has not failed)
						m_colChildForms.Add(intID, child);
						//子画面表示
						if (parent!=null) {
							if (modal) {
								// ShowDialog returns only after the form closes, so
								// f_ChildClosedProc has already removed the entry and lowered the
								// count; the increment below restores it, e.g. 0 to -1 and back to
								// 0.
								child.FormChild.ShowDialog(parent);
							}else{
								child.FormChild.Show(parent);
							}
						}else{
							if (modal) {
								child.FormChild.ShowDialog();
							}else{
								child.FormChild.Show();
							}
						}
						//子画面表示後処理
						f_AfterShow(child);
						//子画面生成済み数＋
						m_intChildCount++;
						blRet = true;
					}//if
				}
				return blRet;
			}
		// 子画面クローズ - 全て
			public bool CloseChild() {
				CChildFormManageData child;
				//子画面クローズ
				bool blRet = false;
				foreach(CChildFormManageData p in m_colChildForms.Values){
					child = p;
					if (child.IsExisting){
						child.FormChild.FormClosed -= new FormClosedEventHandler(f_ChildClosedProc);
						child.FormChild.Close();
						child.FreeChild();
						//子画面生成済み数－
						m_intChildCount--;
						blRet = true;
					}
				}
				// The table is cleared after the loop so it is not changed while being enumerated.
				m_colChildForms.Clear();
				return blRet;
			}
		// 子画面クローズ - 指定したハンドル
			public bool CloseChild(int intID) {
				CChildFormManageData child;
				bool blRet = false;
				foreach(CChildFormManageData p in m_colChildForms.Values){
					child = p;
					if(child.ID==intID && child.IsExisting){
						child.FormChild.FormClosed -= new FormClosedEventHandler(f_ChildClosedProc);
						child.FormChild.Close();
						child.FreeChild();
						m_colChildForms.Remove(child.ID);
						//子画面生成済み数－
						m_intChildCount--;
						blRet = true;
						break;
					}
				}
				return blRet;
			}
	}//class
}//namespace
