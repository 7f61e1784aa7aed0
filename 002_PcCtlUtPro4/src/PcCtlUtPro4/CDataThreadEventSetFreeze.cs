/*
 * Message carrying a freeze status as a plain int; the class does not check its range.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// フリーズステイタス取得・メッセージ
    /// </summary>
    public class CDataThreadEventSetFreeze : CDataThreadEventBase
    {
        /// <summary>
        /// フリーズステイタス
        /// </summary>
        private int m_FreezeStatus;
		/// <summary>
		/// Hides the base byte[] TargetList; read through this type.
		/// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// フリーズステイタス
        /// </summary>
        public int FreezeStatus
        {
            get { return m_FreezeStatus; }
            set { m_FreezeStatus = value; }
        }
        #endregion
        #endregion
    }
}
