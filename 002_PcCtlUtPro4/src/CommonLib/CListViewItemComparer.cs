/*
 * Sorts ListView rows by one column, reading each sub-item's text in a chosen mode: as a string,
 * an integer, a parsed date, a date with a per-column format and culture, or a dotted IPv4
 * address. A further mode compares the row image index instead. Compare works out the mode and
 * computes a raw result, then applies Order: Descending negates the result, and None makes every
 * pair equal. The Column setter also handles header clicks, because assigning the current column
 * again flips the direction. The per-column arrays are set through write-only properties and are
 * indexed by column number.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

namespace CommonLib
{
	/// <summary>
	/// ListView項目逆転用クラス
	/// </summary>
	internal class CListViewItemComparer : IComparer
	{
		/// <summary>
		/// Controls how Compare reads the sub-item text. Integer, DateTime, DateTime2 and IPAddress
		/// all fall back to plain string comparison when parsing throws.
		/// </summary>
		public enum ComparerMode
		{
			String,
			Integer,
			DateTime,
			DateTime2,
			ImageIndex,
			IPAddress
		}

		#region プロパティ

		/// <summary>
		/// 列番号
		/// </summary>
		private int _column;
		
		/// <summary>
		/// ソートの種類
		/// </summary>
		private SortOrder _order;

		/// <summary>
		/// モード
		/// </summary>
		private ComparerMode _mode;

		/// <summary>
		/// 各列のモード配列
		/// </summary>
		private ComparerMode[] _columnModes;

		/// <summary>
		/// 各列のDateTime2フォーマット配列
		/// </summary>
		private string[] _columnDateTime2Format;

		/// <summary>
		/// 各列のDateTime2カルチャー配列
		/// </summary>
		private string[] _columnDateTime2Culture;

        /// <summary>
        /// 列番号取得
        /// </summary>
		public int Column
		{
			get	{ return _column; }
			// Assigning the same column again toggles between Ascending and Descending, and None
			// stays None. Assigning a different column keeps the current direction.
			set
			{
				if(_column == value)
				{
					switch(_order)
					{
					case SortOrder.Ascending:
						_order = SortOrder.Descending;
						break;
					case SortOrder.Descending:
						_order = SortOrder.Ascending;
						break;
					}
				}
				_column = value;
			}
		}

        /// <summary>
        /// ソート順取得
        /// </summary>
        public SortOrder Order
		{
			get	{ return _order; }
			set	{ _order = value; }
		}

        /// <summary>
        /// モード取得
        /// </summary>
        public ComparerMode Mode
		{
			get	{ return _mode; }
			set	{ _mode = value; }
		}

        /// <summary>
        /// 各列のモード配列設定
        /// </summary>
        public ComparerMode[] ColumnModes
		{
			set	{ _columnModes = value; }
		}

        /// <summary>
        /// 各列のDateTime２フォーマット配列設定
        /// </summary>
        public string[] ColumnDateTime2Format
        {
            set { _columnDateTime2Format = value; }
        }

        /// <summary>
        /// 各列のDateTime２カルチャー配列設定
        /// </summary>
        public string[] ColumnDateTime2Culture
        {
            set { _columnDateTime2Culture = value; }
        }

		#endregion

        /// <summary>
        /// 既定のデフォルトコンストラクタ
        /// </summary>
		public CListViewItemComparer()
			: base()
		{
			_column = 0;
			_order = SortOrder.Ascending;
			_mode = ComparerMode.String;
		}

        /// <summary>
        /// 初期化付きデフォルトコンストラクタ
        /// </summary>
        /// <param name="mode">ソートモード</param>
		public CListViewItemComparer(int column, SortOrder order, ComparerMode mode)
			: base()
		{
			this._column = column;
			this._order = order;
			this._mode = mode;
		}

		#region IComparerインターフェイスの実装

        /// <summary>
        /// 比較
        /// </summary>
        /// <remarks>
        /// DateTimeのパースに関しては、かなり大雑把です。
        /// </remarks>
        public virtual int Compare(Object x, Object y)
		{
			int result = 0;

			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;

			// When per-column modes are set and cover the current column, the chosen mode is
			// written into _mode. It then stays in effect and shows through Mode. A column past
			// the end of the array uses whatever _mode last held.
			if(_columnModes != null)
			{
				// 列毎モードを有効にしているならば、列毎のモードを取ってくる
				if(_columnModes.Length > _column)
				{
					_mode = _columnModes[_column];
				}
			}

			switch(_mode)
			{
			case ComparerMode.String:
				result = string.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
				break;
			case ComparerMode.Integer:
				try
				{
					// Only the sign of the difference matters. For example, "10" against "9" gives
					// 1, while the string fallback for non-numeric text compares character by
					// character.
					result = Int32.Parse(itemX.SubItems[_column].Text)
						- Int32.Parse(itemY.SubItems[_column].Text);
				}
				catch (Exception)
				{
					result = string.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
				}
				break;
			case ComparerMode.DateTime:
				try
				{
					DateTime dtY = DateTime.Parse(itemY.SubItems[_column].Text);
					result = DateTime.Compare(DateTime.Parse(itemX.SubItems[_column].Text), dtY);
				}
				catch (Exception)
				{
					result = string.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
				}
				break;
			case ComparerMode.DateTime2:
				try
				{
					// The format and the culture come from the arrays at the column index, and the
					// culture honours user overrides. If either array is unset or too short, or
					// the text does not match the format exactly, the exception falls through to
					// string comparison.
					CultureInfo ci = new CultureInfo(_columnDateTime2Culture[_column], true);
					DateTime dtY = DateTime.ParseExact(itemY.SubItems[_column].Text,
						_columnDateTime2Format[_column], ci);
					result = DateTime.Compare(DateTime.ParseExact(itemX.SubItems[_column].Text,
						_columnDateTime2Format[_column], ci), dtY);
				}
				catch (Exception)
				{
					result = string.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
				}
				break;
			case ComparerMode.ImageIndex:
				// Ignores the column and compares the rows' own icon indices.
				result = itemX.ImageIndex - itemY.ImageIndex;
				break;
			case ComparerMode.IPAddress:
				try
				{
					result = CompareIP(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
				}
				catch (Exception)
				{
					result = string.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
				}
				break;
			}

			// Applied after the mode result, so the fallback string comparisons are also reversed
			// or cleared here.
			switch(_order)
			{
			case SortOrder.Descending:
				result = -(result);
				break;
			case SortOrder.None:
				result = 0;
				break;
			}

			return result;
		}

        /// <summary>
        /// IPアドレス比較
        /// </summary>
        /// <param name="strX">IPアドレス</param>
        /// <param name="strY">IPアドレス</param>
        /// <returns>負:strXが小さい、0:等しい、正:strYが小さい</returns>
		protected int CompareIP(string strX, string strY)
		{
			string[] sX = strX.Split('.');
			string[] sY = strY.Split('.');
			if(sX.Length == 4 && sY.Length == 4)
			{
				for(int i=0; i<4; i++)
				{
					int y = Int32.Parse(sY[i]);
					int x = Int32.Parse(sX[i]);
					if(x != y)
					{
						return x - y;
					}
				}
				return 0;
			}
			else
			{
				throw new Exception();
			}
		}

		#endregion
	}
}
