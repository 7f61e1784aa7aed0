namespace PcCtlUtPro4
{
    /// <summary>
    /// ＳＭＴＰメール送信・メッセージ
    /// </summary>
    public class CDataThreadEventSMTPSend : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// メール設定値
        /// </summary>
        protected CMailSetting m_MailSetting = null;
        /// <summary>
        /// サブジェクト
        /// </summary>
        protected string m_strSubject = "";

        /// <summary>
        /// 本文
        /// </summary>
        protected string m_strBody = "";

        // プロパティ
        /// <summary>
        /// メール設定値
        /// </summary>
        public CMailSetting MailSetting
        {
            get { return m_MailSetting; }
            set { m_MailSetting = value; }
        }
        /// <summary>
        /// サブジェクト
        /// </summary>
        public string Subject
        {
            get { return m_strSubject; }
            set { m_strSubject = value; }
        }
        /// <summary>
        /// 本文
        /// </summary>
        public string Body
        {
            get { return m_strBody; }
            set { m_strBody = value; }
        }
    }
}
