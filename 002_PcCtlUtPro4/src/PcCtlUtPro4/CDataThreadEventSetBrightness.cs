/*
 * Message carrying a single int Param, plus an int[] TargetList that hides the base byte[] field.
 */
namespace PcCtlUtPro4
{
	public class CDataThreadEventSetBrightness : CDataThreadEventBase
	{
		private int m_intParam;
		public int[] TargetList;
		#region  インターフェイス設計
		#region プロパティ
		public int Param
		{
			get
			{
				return m_intParam;
			}
			set
			{
				m_intParam=value;
			}
		}
		#endregion
		#endregion
	}
}
