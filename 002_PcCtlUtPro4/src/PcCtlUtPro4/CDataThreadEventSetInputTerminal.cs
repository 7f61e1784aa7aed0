namespace PcCtlUtPro4
{
    /// <summary>
    /// 入力端子切替設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetInputTerminal : CDataThreadEventBase
    {
        /// <summary>
        /// 入力端子状態
        /// </summary>
        private int m_InputTerminal;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// 入力端子状態
        /// </summary>
        public int InputTerminal
        {
            get { return m_InputTerminal; }
            set { m_InputTerminal = value; }
        }
        #endregion
        #endregion
    }
}
