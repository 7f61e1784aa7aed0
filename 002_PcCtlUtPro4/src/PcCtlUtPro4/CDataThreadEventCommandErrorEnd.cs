namespace PcCtlUtPro4
{
    /// <summary>
    /// 命令の処理が異常終了・メッセージ
    /// </summary>
    public class CDataThreadEventCommandErrorEnd : CDataThreadEventBase
    {
        /// <summary>
        /// 明令ＩＤ
        /// </summary>
        private int m_ItemID;
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string m_ErrorMsg;
        /// <summary>
        /// エラーコード
        /// </summary>
        private int m_ErrorCode;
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
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMsg
        {
            get { return m_ErrorMsg; }
            set { m_ErrorMsg = value; }
        }
        /// <summary>
        /// エラーコード
        /// </summary>
        public int ErrorCode
        {
            // The error code is stored as given. This class does not check that ErrorCode and
            // ErrorMsg agree.
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }
        #endregion
        #endregion
    }

}
