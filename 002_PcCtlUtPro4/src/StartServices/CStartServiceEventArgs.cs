using System;

namespace StartServices
{
	/// <summary>
	/// スタート・サービスで使用されるイベント発生のための引数クラス
	/// </summary>
	public class CStartServiceEventArgs : EventArgs
	{
		/// <summary>
		/// スタート・サービスの引数.
		/// </summary>
		private string[] _args;

		/// <summary>
		/// 引数を持つコンストラクタ
		/// </summary>
		/// <param name="args">スタート・サービスの引数群</param>
		public CStartServiceEventArgs(string[] args)
		{
			// The array is copied so later changes by the caller do not reach the event handlers;
			// a null array throws here.
			_args = (string[])args.Clone();
		}

		/// <summary>
		/// 引数なしのコンストラクタ
		/// </summary>
		public CStartServiceEventArgs()
		{
			_args = new string[0];
		}

		/// <summary>
		/// スタート・サービスの引数群
		/// </summary>
		public string[] Args
		{
			get
			{
				return _args;
			}
			set
			{
				// Setting also stores a copy, and throws on null.
				_args = (string[])value.Clone();
			}
		}
	}
}
