/*
 * Message carrying an untyped ArrayList of lamp settings; readers must cast each element, and the
 * list stays null until assigned.
 */
using System.Collections;

namespace PcCtlUtPro4
{
	/// <summary>
	/// ランプ切替状態設定・メッセージ
	/// </summary>
	public class CDataThreadEventSetLampSetups : CDataThreadEventBase
	{
		/// <summary>
		/// ランプ切替状態リスト
		/// </summary>
		private System.Collections.ArrayList m_Args;
		public int[] TargetList;
		#region  インターフェイス設計

		#region プロパティ

		/// <summary>
		/// ランプ切替状態リスト
		/// </summary>
		public System.Collections.ArrayList ArgsList
		{
			get { return m_Args; }
			set { m_Args = value; }
		}

		#endregion
		#endregion
	}
}
