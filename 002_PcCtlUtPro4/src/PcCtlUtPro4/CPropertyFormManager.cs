/*
 * Specialises the child-form manager base class for property windows. The constructor sets the
 * window limit from DEFAULT_MAX_PROPERTY, f_CreateForm supplies FormProperty instances, and
 * f_BeforeShow binds each one to its projector entry in ProjectorList and to the refresh-request
 * delegate. ProjectorList and GetParamReauestProc must be set before a form is prepared.
 * GetPropertyForm finds the open window for a projector number.
 */
using System.Collections;
using System.Windows.Forms;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>
	/// プロパティ画面を管理するクラス
	/// </summary>
	public class CPropertyFormManager : CChildFormManager
	{
		/// <summary>
		/// 同時に表示できるプロパティ画面の最大数
		/// </summary>
		public const int DEFAULT_MAX_PROPERTY = 1;

		/// <summary>
		/// プロジェクターのリスト
		/// </summary>
		protected SortedList m_colPjDatas;

		/// <summary>
		/// 呼び出し元へプロパティ情報更新を要求するメソッド
		/// </summary>
		protected FormProperty.GetParamRequestDelegate m_GetParamReauestProc;

		/// <summary>
		/// プロジェクターリストを参照・設定する
		/// </summary>
		/// <value>プロジェクターリスト</value>
		public SortedList ProjectorList
		{
			get
			{
				return m_colPjDatas;
			}
			set
			{
				m_colPjDatas = value;
			}
		}

		/// <summary>
		/// プロパティ情報要求メソッドを参照・設定する
		/// </summary>
		/// <value>プロパティ情報要求メソッド</value>
		public FormProperty.GetParamRequestDelegate GetParamReauestProc
		{
			get
			{
				return m_GetParamReauestProc;
			}
			set
			{
				m_GetParamReauestProc = value;
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public CPropertyFormManager()
		{
			bool blnNeedRelease = false ;

			try
			{
				m_intMaxChildCount = DEFAULT_MAX_PROPERTY;
				blnNeedRelease = true;
			}
			finally
			{
				// If the body throws before the flag is set, the partly built object is disposed
				// here.
				if ( ! blnNeedRelease )
				{
					this.Dispose( true );
				}
			}
		}

		/// <summary>
		/// プロパティ画面の生成
		/// </summary>
		/// <returns>
		/// 生成したプロパティ画面
		/// </returns>
		protected override Form f_CreateForm()
		{
			return new FormProperty();
		}

		/// <summary>
		/// プロパティ画面の子フォームと対象のプロジェクターを紐付け、初期化処理を行う
		/// </summary>
		/// <param name="data">プロパティ画面管理データ</param>
		protected override void f_BeforeShow(CChildFormManageData data)
		{
			// 子フォームと、プロジェクター情報を関連付ける
			FormProperty formProperty = (FormProperty)data.FormChild;
			// ProjectorList must hold a key equal to data.ID; otherwise IndexOfKey returns -1 and
			// GetByIndex throws ArgumentOutOfRangeException.
			formProperty.ProjectorData = (CProjectorDataThread)m_colPjDatas.GetByIndex(m_colPjDatas.IndexOfKey(data.ID));
			// The form passes this ID to the request delegate subscribed below, and that
			// subscription takes the delegate held now, so a later change to GetParamReauestProc
			// does not reach forms already prepared.
			formProperty.ID = data.ID;

			// フォームの処理を関連付ける
			formProperty.OnGetParamRequest += m_GetParamReauestProc;
		}

		/// <summary>
		/// プロパティ画面の初回表示後処理
		/// </summary>
		/// <param name="data">プロパティ画面管理データ</param>
		protected override void f_AfterShow(CChildFormManageData data)
		{
		}

		/// <summary>
		/// プロジェクター番号からプロパティ画面を取得する
		/// </summary>
		/// <param name="intID">プロジェクター番号</param>
		/// <returns>対応するプロパティ画面<br>
		/// プロパティ画面が存在しない場合は、null。</returns>
		public FormProperty GetPropertyForm(int intID)
		{
			FormProperty formProperty = null;
			foreach ( CChildFormManageData data in m_colChildForms.Values )
			{
				// Entries whose window no longer exists are skipped and the first match wins; null
				// means no open window for that number.
				if ( data.ID == intID && data.IsExisting )
				{
					formProperty = (FormProperty)data.FormChild;
					break;
				}
			}

			return formProperty;
		}
	}
}
