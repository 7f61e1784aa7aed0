namespace PcCtlUtPro4
{
    /// <summary>
    /// 命令の処理状態・メッセージ
    /// </summary>
    public class CDataThreadEventCommandProgress : CDataThreadEventBase
    {
        /// <summary>
        /// 明令ＩＤ
        /// </summary>
        private int m_ItemID;
        /// <summary>
        /// 処理値
        /// </summary>
        private int m_ProgressValue;
        /// <summary>
        /// 処理Ｍａｘ
        /// </summary>
        private int m_ProgressMax;

        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// 命令ＩＤ
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }
        /// <summary>
        /// 処理値
        /// </summary>
        public int ProgressValue
        {
            get { return m_ProgressValue; }
            set { m_ProgressValue = value; }
        }
        /// <summary>
        /// 処理Ｍａｘ
        /// </summary>
        public int ProgressMax
        {
            get { return m_ProgressMax; }
            set { m_ProgressMax = value; }
        }
        #endregion
        #endregion
    }

}
