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
        /// <summary>
        /// コマンドＩＤ
        /// </summary>
        private PJData.CThreadCommandBase.ThreadCommand m_cmdID;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// コマンドＩＤ: which projector-thread command ended, so the window can route the reply.
        /// </summary>
        public PJData.CThreadCommandBase.ThreadCommand CmdId
        {
            get { return m_cmdID; }
            set { m_cmdID = value; }
        }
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
