using System;
using System.Collections;
using PJData;

namespace PJData
{
	/// <summary>
	/// プロジェクタ・エラー・ステータスリスト
	/// </summary>
	public class CPJErrorStatusList : IDisposable
	{
		#region フィールド
		/// <summary>
		/// エラーステータスリスト
		/// </summary>
		protected ArrayList m_ErrorsList;
		#endregion

		#region プロパティ
		/// <summary>
		/// Returns the live list rather than a copy, so changes made through it change this object.
		/// </summary>
		public ArrayList ErrorsList
		{
			get{return m_ErrorsList;}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 初期化
		/// </summary>
		public CPJErrorStatusList()
		{
			// Created here so Add and Clear never meet a null list.
			m_ErrorsList = new ArrayList();
		}
		#endregion

		#region メソッド
		/// <summary>
		/// リストを解放
		/// </summary>
		private void ReleaseList()
		{
			(m_ErrorsList as IDisposable)?.Dispose();
		}

		/// <summary>
		/// ステータスを追加
		/// </summary>
		/// <param name="ErrorStatus"></param>
		public void Add(CPJErrorStatus ErrorStatus)
		{
			// Null and repeated entries are stored as given.
			m_ErrorsList.Add(ErrorStatus);
		}

		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			// Empties the same list object, so references taken from ErrorsList stay valid.
			m_ErrorsList.Clear();
		}
		#endregion

		#region リソースを管理するメソッド
		/// <summary>
		/// マネージド リソースを開放するために Dispose() をオーバーライドします
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{ 
			if(disposing) 
			{ 
				(m_ErrorsList as IDisposable)?.Dispose();
			} 
			else 
			{ 
				ReleaseList();
			} 
		}

		#region IDisposable メンバ

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#endregion
	}
}
