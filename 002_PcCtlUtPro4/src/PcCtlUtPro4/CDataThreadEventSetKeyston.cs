namespace PcCtlUtPro4
{
	/// <summary>
	/// パラメータ設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetKeyston : CDataThreadEventBase
    {
        /// <summary>
        /// ＩＤ
        /// </summary>
        private int m_Id;
		/// <summary>
		/// Hides the base byte[] TargetList, so set it through this type.
		/// </summary>
		public int[] TargetList;
        /// <summary>
        /// サブ番号
        /// </summary>
        private int m_SubNumber;
        /// <summary>
        /// モード
        /// </summary>
        private int m_Mode;
        /// <summary>
        /// 値
        /// </summary>
        private short m_Value;
        /// <summary>
        /// When true, a read request follows the adjustment so the shown value can be refreshed.
        /// </summary>
        private bool m_ReqAfterAdj;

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
        /// <summary>
        /// サブ番号
        /// </summary>
        public int SubNumber
        {
            get { return m_SubNumber; }
            set { m_SubNumber = value; }
        }
        /// <summary>
        /// モード
        /// </summary>
        public int AdjMode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }
        /// <summary>
        /// 値
        /// </summary>
        public short Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        /// <summary>
        /// 調整命令送信完了後にリクエストを送信するかどうか
        /// </summary>
        public bool ReqAfterAdj
        {
            get { return m_ReqAfterAdj; }
            set { m_ReqAfterAdj = value; }
        }
        #endregion

        #region パブリック関数

        #endregion
        #endregion
    }
}
