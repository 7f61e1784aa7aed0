namespace PcCtlUtPro4
{
    /// <summary>
    /// データ送信状態・メッセージ
    /// </summary>
    public class CDataThreadEventCommandSend : CDataThreadEventBase
    {
        /// <summary>
        /// 明令ＩＤ
        /// </summary>
        private int m_ItemID;
        /// <summary>
        /// 送信データ
        /// </summary>
        private byte[] m_SendData;
        /// <summary>
        /// 送信データサイズ
        /// </summary>
        private int m_SendDataLen;

        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// 明令ＩＤ
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }
        /// <summary>
        /// 送信データ
        /// </summary>
        public byte[] SendData
        {
            get { return m_SendData; }
            set { m_SendData = value; }
        }
        /// <summary>
        /// 送信データサイズ
        /// </summary>
        public int SendDataLen
        {
            get { return m_SendDataLen; }
            set { m_SendDataLen = value; }
        }
        #endregion
        #endregion
    }

}
