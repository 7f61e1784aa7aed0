/*
 * Relays Start calls to the running application. CStartService derives from MarshalByRefObject so
 * it can be called by reference across application domains, and it forwards its arguments to the
 * single CStartServiceCtrl, which raises StartServiceEvent. If SetControl has supplied a control,
 * the event is raised on that control's thread through a blocking Invoke; otherwise it runs on the
 * caller's thread.
 */
using System;
using System.Windows.Forms;

namespace StartServices
{
#region コントローラ

	/// <summary>
	/// スタート・サービスイベントコントローラ
	/// </summary>
	public class CStartServiceCtrl
	{
#region フィールド

		/// <summary>
		/// 単一インスタンス格納用フィールド
		/// </summary>
		static CStartServiceCtrl m_sscStartServiceCtrl;

		/// <summary>
		/// スレッド処理完了時の召喚先コントロール
		/// </summary>
		System.Windows.Forms.Control m_ctrCtrl;

#endregion

#region イベント

		/// <summary>
		/// スタート・サービスのイベント
		/// </summary>
		public event StartServiceHandler StartServiceEvent;
#endregion

		/// <summary>
		/// コントローラクラスのデフォルトコンストラクタ
		/// </summary>
		private CStartServiceCtrl()
		{
		}

		/// <summary>
		/// スタート・サービスのコントローラクラスの取得
		/// </summary>
		/// <returns>コントローラのインスタンス</returns>
		public static CStartServiceCtrl GetInstance()
		{
			// Double-checked creation: the null test is repeated inside the lock so racing callers
			// create only one instance. The mutex is named and therefore system-wide, but the
			// instance field is per process.
			if (m_sscStartServiceCtrl == null)
			{
				System.Threading.Mutex
					mutexLock = new System.Threading.Mutex(false, "_StartServicesMutex");
				if (mutexLock.WaitOne(-1, false))
				{
					try
					{
						if (m_sscStartServiceCtrl == null)
							m_sscStartServiceCtrl = new CStartServiceCtrl();
					}
					finally
					{
						mutexLock.ReleaseMutex();
					}
				}
			}
			return m_sscStartServiceCtrl;
		}

		/// <summary>
		/// スレッド処理完了時にInvokeで召喚するコントロールを設定
		/// </summary>
		/// <param name="ctrl">スレッド処理完了時にInvokeで召喚するコントロール</param>
		public void SetControl(Control ctrl)
		{
			m_ctrCtrl = ctrl;
		}

		/// <summary>
		/// スタート・サービスイベントを発生させる
		/// </summary>
		/// <param name="args">引数群</param>
		internal void Send(string[] args)
		{
			// Invoke blocks until StartServiceMethod has run on the control's thread, and it needs
			// the control's handle to exist. args must not be null, because CStartServiceEventArgs
			// clones it.
			if (m_ctrCtrl != null)
			{
				object[] objs = new object[]{
											 this,
											 new CStartServiceEventArgs(args)
										 };
				m_ctrCtrl.Invoke(new StartServiceHandler(StartServiceMethod), objs);
			}
			else
			{
				// Without a control, the event is raised directly on the calling thread, which may
				// not be the UI thread.
				if (StartServiceEvent != null)
				{
					StartServiceEvent(this, new CStartServiceEventArgs(args));
				}
			}
		}

		/// <summary>
		/// 実際に呼ばれるスタート・サービスメソッド
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">引数</param>
		private void StartServiceMethod(object sender, CStartServiceEventArgs e)
		{
			// Checked again because subscribers may be removed between Send and this marshalled
			// call.
			if (StartServiceEvent != null)
			{
				StartServiceEvent(sender, e);
			}
		}
	}

#endregion

#region クライアント

	/// <summary>
	/// スタート・サービスを使用するためのクライアント
	/// 外部プロセスから呼ぶためのインスタンスマネージャを使用可能にするために、
	/// MarshalByRefObjectクラスから継承しています
	/// </summary>
	public class CStartService : MarshalByRefObject,
							 StartServices.IStartService
	{
		/// <summary>
		/// スタート・サービス用のStart処理
		/// </summary>
		/// <param name="args">Startにてstring型配列で渡された外部引数</param>
		public virtual void Start(string[] args)
		{
			StartServices.CStartServiceCtrl
				.GetInstance().Send(args);
		}
	}
#endregion

}
