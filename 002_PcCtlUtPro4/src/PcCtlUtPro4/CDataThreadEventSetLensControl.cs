/*
 * Message for a lens move, holding a control value and a direction as plain ints that the class
 * stores without checking.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// レンズ設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetLensControl : CDataThreadEventBase
    {
        /// <summary>
        /// レンズ調整状態
        /// </summary>
        private int m_Control;
        /// <summary>
        /// 方向
        /// </summary>
        private int m_Direction;
		/// <summary>
		/// Hides the base class's byte[] TargetList; a CDataThreadEventBase reference would see
		/// that field, not this list.
		/// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// レンズ調整状態
        /// </summary>
        public int Control
        {
            get { return m_Control; }
            set { m_Control = value; }
        }
        /// <summary>
        /// 方向
        /// </summary>
        public int Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }
        #endregion
        #endregion
    }
}
