/*
 * Message asking for one 3D parameter, chosen by GainId and SubNumber; the event kind and ID are
 * set through the inherited properties.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// ステイタス取得・メッセージ
    /// </summary>
    public class CDataThreadEventGet3DGain : CDataThreadEventBase
    {
        /// <summary>
        /// ゲインＩＤ
        /// </summary>
        private int m_Id;
        private int m_SubNumber;
		/// <summary>
		/// This int[] hides the base class's byte[] TargetList, so read it through this type.
		/// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// ゲインＩＤ
        /// </summary>
        public int GainId
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        public int SubNumber
        {
            get { return m_SubNumber; }
            set { m_SubNumber = value; }
        }
        #endregion
        #endregion
    }

}
