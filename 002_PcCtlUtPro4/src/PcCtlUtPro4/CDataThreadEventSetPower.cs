/*
 * Message carrying the power state to apply as an int, with no range check; its int[] TargetList
 * hides the base byte[] field, so it is only visible through this type.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// 電源設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetPower : CDataThreadEventBase
    {
        /// <summary>
        /// 電源状態
        /// </summary>
        private int m_PowerStatus;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// 電源状態
        /// </summary>
        public int PowerStatus
        {
            get { return m_PowerStatus; }
            set { m_PowerStatus = value; }
        }
        #endregion

        #region パブリック関数
        #endregion
        #endregion
    }

}
