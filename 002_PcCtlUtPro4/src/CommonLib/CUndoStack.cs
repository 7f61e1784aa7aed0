/*
 * Keeps a fixed-size circular buffer of edit records for undo and redo, tracked by three indexes
 * into one array. AddEvent writes at the current index and moves it on. It also drops any redo
 * entries by pulling the last index back to the current one, and pushes the first index forward
 * when the buffer wraps onto it. Undo steps the current index back toward the first index and Redo
 * steps it forward toward the last; UndoRef and RedoRef read the same slots without moving
 * anything. Equal indexes mean nothing to undo or redo.
 */
using System;
using System.Windows.Forms;

namespace CommonLib
{
	/// <summary>
	/// Undo/Redo 用の編集履歴を管理するクラス
	/// </summary>
	public class CUndoStack : IDisposable
	{
		/// <summary>
		/// Undo用情報列オブジェクト配列
		/// </summary>
		protected object[] m_objEventStacks;
		
		/// <summary>
		/// Undo/Redoの現在の基準位置
		/// </summary>
		protected int m_intPositionCurrent;
		
		/// <summary>
		/// Undoで取り消し可能な最初の位置
		/// </summary>
		protected int m_intPositionFirst;
		
		/// <summary>
		/// Redoでやり直し可能な最後の位置
		/// </summary>
		protected int m_intPositionLast;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="intEventStackSize">履歴を記録する最大数</param>
		public CUndoStack(int intEventStackSize)
		{
			// A current index equal to the first index means empty, so at most size minus one
			// records stay undoable; a size of 1 keeps none, and a size of 0 makes AddEvent index
			// out of range.
			m_objEventStacks = new object[intEventStackSize];
		}

		/// <summary>
		/// 管理リストをクリアする
		/// Undo/Redoで参照されていた記録内容は無効になるので、
		/// 新しい記録が入力された場合は、本メソッドを実行し、
		/// 再入力とすることが望ましい。
		/// </summary>
		public void Clear()
		{
			// Only the indexes are reset; old records stay in the array until overwritten, but
			// equal indexes make Undo, Redo, CanUndo and CanRedo treat the history as empty.
			m_intPositionCurrent	= 0 ;
			m_intPositionFirst		= 0 ;
			m_intPositionLast		= 0 ;
		}
		
		/// <summary>
		/// 新しい編集情報列の入力を行う
		/// </summary>
		/// <param name="objEvent">編集情報</param>
		public void AddEvent(Object objEvent)
		{
			m_objEventStacks[m_intPositionCurrent] = objEvent ;

			m_intPositionCurrent++ ;
			if( m_intPositionCurrent == m_objEventStacks.Length )
				m_intPositionCurrent = 0 ;

			m_intPositionLast = m_intPositionCurrent ;
			
			// The write has wrapped onto the oldest record, so first moves on and that record is
			// lost. Example with size 3 after adding A, B, C: C goes to slot 2, current and last
			// wrap to 0, which equals first, so first becomes 1 and only B and C remain undoable.
			if( m_intPositionLast == m_intPositionFirst )
			{
				m_intPositionFirst++ ;
				if( m_intPositionFirst == m_objEventStacks.Length )
					m_intPositionFirst = 0 ;
			}
		}
		
		/// <summary>
		/// Undo
		/// </summary>
		/// <returns>Undoされたオブジェクト</returns>
		public Object Undo()
		{
			int		intEventPosition ;
			
			intEventPosition = m_intPositionCurrent ;
			if( intEventPosition == m_intPositionFirst )
				return( null );
			
			intEventPosition -- ;
			m_intPositionCurrent = intEventPosition ;
			if( intEventPosition < 0 )
				m_intPositionCurrent = m_objEventStacks.Length - 1 ;
			
			// The record just before the old current index is returned, and its slot becomes the
			// one the next Redo hands back.
			return( m_objEventStacks[m_intPositionCurrent] ) ;
		}
		
		/// <summary>
		/// Redo
		/// </summary>
		/// <returns>Redoされた情報列オブジェクト</returns>
		public Object Redo()
		{
			int		intEventPosition ;
			
			intEventPosition = m_intPositionCurrent ;
			if( intEventPosition == m_intPositionLast )
				return( null );
			
			Object objReturn = m_objEventStacks[intEventPosition] ;
			
			m_intPositionCurrent = intEventPosition + 1 ;
			if( m_intPositionCurrent == m_objEventStacks.Length )
				m_intPositionCurrent = 0 ;
			
			return( objReturn ) ;
		}
		
		/// <summary>
		/// Undoされた情報列オブジェクトを参照する。
		/// </summary>
		/// <param name="intPos">参照する位置</param>
		/// <returns>intPos:0 は Undo内の最新情報。
		/// それ以下の値は、Undoされた情報を引用した場合の
		/// 位置指定する。</returns>
		public Object UndoRef(int intPos)
		{
			if( intPos <= 0 )
				return( null ) ;

			// intPos 1 gives the record the next Undo would return, 2 the one before it; null
			// comes back if the walk reaches the first index before enough steps.
			int	intTemp = m_intPositionCurrent ;
			int	intFirst = m_intPositionFirst ;
			do 
			{
				if( intTemp == intFirst )
					return( null ) ;

				intTemp -- ;
				if( intTemp < 0 )
					intTemp = m_objEventStacks.Length - 1 ;

				intPos -- ;
			}
			while( intPos > 0 ) ;

			return( m_objEventStacks[intTemp] ) ;
		}
		
		/// <summary>
		/// Redo 可能なフィールド情報列オブジェクトを参照する
		/// </summary>
		/// <param name="intPos">参照する位置</param>
		/// <returns>intPos:0 位置は Redo中の最新情報。
		/// 正の値は、新しい情報へ向かって
		/// 伸びる数値を取る。</returns>
		public Object RedoRef(int intPos)
		{
			int		intTemp ;
			
			if( intPos <= 0 )
				return( null ) ;

			// intPos 1 reads the slot at the current index, the record the next Redo returns;
			// larger values move forward intPos minus 1 slots, giving null if the walk meets the
			// last index before a step.
			intTemp = m_intPositionCurrent ;
			if( intPos > 1 )
			{
				int intLast = m_intPositionLast ;
				
				do 
				{
					if( intTemp == intLast )
						return( null ) ;

					intTemp ++ ;
					if( intTemp == m_objEventStacks.Length )
						intTemp = 0 ;

					intPos -- ;
				}
				while( intPos > 1 ) ;
			}

			return( m_objEventStacks[intTemp] ) ;
		}
		
		/// <summary>
		/// Undoが呼び出し可能かどうかを表すBool値を返す
		/// </summary>
		/// <returns>Undoが呼び出し可能なときは、true<br>
		/// Undoが呼び出し可能ではないときは、false</returns>
		public bool CanUndo()
		{
			return( m_intPositionCurrent != m_intPositionFirst ) ;
		}
		
		/// <summary>
		/// Redoが呼び出し可能かどうかを表すBool値を返す
		/// </summary>
		/// <returns>Redoが呼び出し可能なときは、true<br>
		/// Redoが呼び出し可能ではないときは、false</returns>
		public bool CanRedo()
		{
			return( m_intPositionCurrent != m_intPositionLast ) ;
		}

		/// <summary>
		/// オブジェクトの終了処理
		/// </summary>
		/// <param name="blnDisposing">終了方式の指定</param>
		protected virtual void Dispose(bool blnDisposing)
		{
			if( blnDisposing )
			{
				m_objEventStacks = null ;
			}
			else
			{
				m_objEventStacks = null ;
			}
		}
		/// <summary>
		/// オブジェクトの廃棄処理
		/// </summary>
		public void Dispose()
		{
			Dispose(true) ;
			System.GC.SuppressFinalize(this) ;
		}
	}
}
