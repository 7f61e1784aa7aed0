/*
 * Keeps double buffering on permanently for a list view: the DoubleBuffered override always
 * reports true and ignores assignments, so no caller can switch it off.
 */
using System.Windows.Forms;

namespace PcCtlUtPro4
{
	/// <summary>
	/// <para>ListViewにダブルバッファリングを適用するようにカスタマイズしたユーザコントロールクラスを表します。</para>
	/// </summary>
	public class CCustomListView : ListView
	{
		/// <summary>
		/// CCustomListViewクラスの初期化を行います。
		/// </summary>
		public CCustomListView()
			:base()
		{
			bool blnComp = false;

			try
			{
				// This goes to the overridden setter, which ignores it; buffering comes from the
				// getter returning true.
				this.DoubleBuffered = true;
				blnComp = true;
			}
			finally
			{
				// 失敗時、明示的にDispose呼び出し.
				if (false == blnComp)
				{
					Dispose(true);
				}
			}
		}

		/// <summary>
		/// ダブルバッファリングを行うかどうかの判定値を取得・設定します。
		/// </summary>
		protected override bool DoubleBuffered
		{
			get
			{
				return true;
			}
			set
			{
				// 常にダブルバッファリングを行うため、何もしない.
			}
		}
	}
}
