/*
 * Holds one list-view column's settings: a fixed ID plus a name, width, display position and
 * visibility that callers may change. Instances are built from all five values, from an ID, name
 * and width with defaults, or copied field by field from another instance.
 */
namespace PcCtlUtPro4
{
	/// <summary>
	/// CListViewColumnStatus の概要の説明です。.
	/// </summary>
	public class CListViewColumnStatus
	{
		private int m_intID;
		private string m_strName;
		private int m_intWidth;
		private int m_intDisplayIndex;
		private bool m_blVisible;
		
		/// <summary>
		/// Read-only, so only a constructor can set the ID.
		/// </summary>
		public int ID
		{
			get	{ return m_intID; }
		}
		public string Name 
		{ 
			get { return m_strName; } 
			set { m_strName = value; } 
		}
		public int Width 
		{ 
			get { return m_intWidth; } 
			set { m_intWidth = value; } 
		}
		public int DisplayIndex 
		{ 
			get { return m_intDisplayIndex; } 
			set { m_intDisplayIndex = value; } 
		}
		public bool Visible 
		{ 
			get { return m_blVisible; } 
			set { m_blVisible = value; } 
		}

		//コピーコンストラクタ
		public CListViewColumnStatus(CListViewColumnStatus status)
		{
			m_intID = status.m_intID;
			m_strName = status.m_strName;
			m_intWidth = status.m_intWidth;
			m_intDisplayIndex = status.m_intDisplayIndex;
			m_blVisible = status.m_blVisible;
		}
		public CListViewColumnStatus(int intID, string strName, int intWidth, int intDisplayIndex, bool blVisible)
		{
			m_intID = intID;
			m_strName = strName;
			m_intWidth = intWidth;
			m_intDisplayIndex = intDisplayIndex;
			m_blVisible = blVisible;
		}
		public CListViewColumnStatus(int intID, string strName, int intWidth)
		{
			this.m_intID = intID;
			this.m_strName = strName;
			this.m_intWidth = intWidth;
			// The column starts visible at a display position equal to its ID; for example, ID 3
			// gives DisplayIndex 3.
			this.m_intDisplayIndex = intID;
			this.m_blVisible = true;
		}
	}
}
