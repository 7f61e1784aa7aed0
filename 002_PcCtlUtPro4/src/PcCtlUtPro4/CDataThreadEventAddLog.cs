using System;

namespace PcCtlUtPro4
{
    /// <summary>
    /// ログ追加・メッセージ
    /// </summary>
    public class CDataThreadEventAddLog : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// ログ記録時の時刻
        /// </summary>
        protected System.ValueType m_dtLogTime = null;

        /// <summary>
        /// 送信先
        /// </summary>
        protected string m_strTarget = "";

        /// <summary>
        /// Sendof<BR />
        /// Receive = 0<BR />
        /// Send    = 1<BR />
        /// </summary>
        protected int m_intDirection = 0;

        /// <summary>
        /// 送信データ
        /// </summary>

        protected byte[] m_aryData = null;

        /// <summary>
        /// 送信データの長さ
        /// </summary>
        protected int m_intLength = 0;

        // プロパティ
        /// <summary>
        /// 送信データ
        /// </summary>
        public byte[] Data
        {
            get { return m_aryData; }
            set { m_aryData = value; }
        }
        /// <summary>
        /// Sendof<BR />
        /// Receive = 0<BR />
        /// Send    = 1<BR />
        /// </summary>
        public int Direction
        {
            get { return m_intDirection; }
            set { m_intDirection = value; }
        }
        /// <summary>
        /// 送信先
        /// </summary>
        public string Target
        {
            get { return m_strTarget; }
            set { m_strTarget = value; }
        }
        /// <summary>
        /// ログ記録時の時刻
        /// </summary>
        public System.ValueType LogTime
        {
            get { return m_dtLogTime; }
            set { m_dtLogTime = value; }
        }
        /// <summary>
        /// 送信データの長さ
        /// </summary>
        public int Length
        {
            get { return m_intLength; }
            set { m_intLength = value; }
        }
    }
}
