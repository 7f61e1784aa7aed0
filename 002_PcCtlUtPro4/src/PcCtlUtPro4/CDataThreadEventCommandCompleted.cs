namespace PcCtlUtPro4
{
    /// <summary>
    /// 命令の処理が正常完了・メッセージ
    /// </summary>
    public class CDataThreadEventCommandCompleted : CDataThreadEventBase
    {
        /// <summary>
        /// 明令ＩＤ
        /// </summary>
        private int m_ItemID;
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
        #endregion

        #region パブリック関数

        #endregion
        #endregion
    }

}
