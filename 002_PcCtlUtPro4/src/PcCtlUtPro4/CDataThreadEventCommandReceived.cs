namespace PcCtlUtPro4
{
    /// <summary>
    /// データ受信状態・メッセージ
    /// </summary>
    public class CDataThreadEventCommandReceived : CDataThreadEventBase
    {
        /// <summary>
        /// 明令ＩＤ
        /// </summary>
        private int m_ItemID;
        /// <summary>
        /// 受信データ
        /// </summary>
        private byte[] m_ReceivedData;
        /// <summary>
        /// 受信データサイズ
        /// </summary>
        private int m_ReceivedDataLen;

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
        /// 受信データ
        /// </summary>
        public byte[] ReceivedData
        {
            get { return m_ReceivedData; }
            set { m_ReceivedData = value; }
        }
        /// <summary>
        /// 受信データサイズ
        /// </summary>
        public int ReceivedDataLen
        {
            get { return m_ReceivedDataLen; }
            set { m_ReceivedDataLen = value; }
        }
        #endregion
        #endregion
    }

}
