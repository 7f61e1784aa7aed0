/*
 * Manages the Adjustment child window. The open count is capped at one, and a new FormAdjustment
 * is created when asked. Before the form is shown, it receives the projector entry whose key
 * equals the child's ID, plus the two gain request delegates held here. Callers fill ProjectorList
 * and both delegate properties before any form is shown. Gain completion notices arrive through
 * f_OnCompleteGetGain, which finds the open form by ID and forwards the call.
 */
using System.Collections;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Adjustmentフォーム管理クラス
	/// </summary>
	public class CAdjustmentFormManager
		: CChildFormManager
	{
		#region Constant

		/// <summary>
		/// 同時に開けるAdjustmentフォームの個数
		/// </summary>
		public const int DEFAULT_MAX_ADJUSTMENT = 1;

		#endregion

		#region Field

		/// <summary>
		/// ProjectorDataの辞書を表すプロパティ
		/// </summary>
		protected SortedList m_colPjDatas;
		/// <summary>
		/// ゲイン要求メソッドのイベント
		/// </summary>
		protected FormAdjustment.GetGainRequestDelegate m_GetGainReauestProc;
		/// <summary>
		/// ゲインセット要求メソッドのイベント
		/// </summary>
		protected FormAdjustment.SetGainRequestDelegate m_SetGainReauestProc;

		#endregion

		#region Property

		/// <summary>
		/// ProjectorDataの辞書を表すプロパティ
		/// </summary>
		public SortedList ProjectorList
		{
			// Keys are the child IDs looked up in f_BeforeShow. Values are cast to
			// PJData.CProjectorDataThread there.
			get { return m_colPjDatas; }
			set { m_colPjDatas = value; }
		}

		/// <summary>
		/// ゲイン要求メソッドのイベント
		/// </summary>
		public FormAdjustment.GetGainRequestDelegate GetGainReauestProc
		{
			// Read only when a form is about to be shown, so assigning a new delegate later does
			// not reach forms already open.
			get { return m_GetGainReauestProc; }
			set { m_GetGainReauestProc = value; }
		}
		/// <summary>
		/// ゲインセット要求メソッドのイベント
		/// </summary>
		public FormAdjustment.SetGainRequestDelegate SetGainReauestProc
		{
			get { return m_SetGainReauestProc; }
			set { m_SetGainReauestProc = value; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CAdjustmentFormManager()
			: base()
		{
			System.Boolean
				blnComp = false;

			try
			{
				// データの（String型、Integer型）初期化.
				m_intMaxChildCount = DEFAULT_MAX_ADJUSTMENT;
				blnComp = true;
			}
			finally
			{
				// blnComp is still false only when the assignment above threw; the object is then
				// disposed before the exception propagates.
				if (blnComp == false)
				{
					// 失敗処理.
					this.Dispose(true);
				}
			}
		}

		#endregion

		#region Override Method

		/// <summary>
		/// CreateFormメソッド
		/// </summary>
		/// <returns>Form</returns>
		protected override Form f_CreateForm()
		{
			// Returns a new form on each call. f_BeforeShow casts e.FormChild back to
			// FormAdjustment, so this type and that cast must match.
			return new FormAdjustment();
		}

		/// <summary>
		/// BeforeShowメソッド
		/// </summary>
		/// <param name="e">CChildFormManageData</param>
		protected override void f_BeforeShow(CChildFormManageData e)
		{
			FormAdjustment
				fmAdjustment;

			// The lookup below needs e.ID to be a key of ProjectorList: SortedList.IndexOfKey
			// returns -1 for a missing key, and GetByIndex(-1) throws ArgumentOutOfRangeException.
			fmAdjustment = (FormAdjustment)e.FormChild;	// アクセスしやすいように型を変える.

			// ProjectorData設定
			fmAdjustment.ProjectorData = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(m_colPjDatas.IndexOfKey(e.ID));
			
			fmAdjustment.ID = e.ID;

			// ゲインに関するメソッドのイベント登録
			fmAdjustment.OnGetGainRequest += m_GetGainReauestProc;
			fmAdjustment.OnSetGainRequest += m_SetGainReauestProc;

		}

		/// <summary>
		/// AfterShowメソッド
		/// </summary>
		/// <param name="e">CChildFormManageData</param>
		protected override void f_AfterShow(CChildFormManageData e)
		{
		}

		#endregion

		#region Method

		/// <summary>
		/// 引数IDのFormAdjustment型のインスタンスを返します。
		/// </summary>
		/// <param name="intID">Adjustment画面のID</param>
		/// <returns>FormAdjust型のインスタンス、ない場合はnull</returns>
		public FormAdjustment GetAdjustmentForm(int intID)
		{
			FormAdjustment
				fmAdjustment = null;

			foreach (CChildFormManageData i in m_colChildForms.Values)
			{
				// Takes the first entry whose ID matches and whose form still exists. Entries for
				// closed forms are passed over, so null comes back when none is open.
				if (i.ID == intID && i.IsExisting == true)
				{
					fmAdjustment = (FormAdjustment)i.FormChild;
					break;
				}
			}

			return fmAdjustment;	// 該当Formがない場合はNULLが返されます。
		}

		/// <summary>
		/// ゲインの取得完了通知メソッド
		/// </summary>
		/// <param name="dataID">データID</param>
		public void f_OnCompleteGetGain(int dataID)
		{
			FormAdjustment
				fmAdjustment;

			fmAdjustment = this.GetAdjustmentForm(dataID);
			// A completion notice for an ID with no open form is dropped without effect.
			if (fmAdjustment != null)
				fmAdjustment.f_CompleteGetGain();

		}

		#endregion
	}
}
