namespace PcCtlUtPro4
{
    /// <summary>
    /// ログファイル記録有効・記録無効設定メッセージ
    /// </summary>
    public class CDataThreadEventLogEnable : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// 有効にするかどうか
        /// </summary>
        protected bool m_blnEnable = false;

        // プロパティ
        /// <summary>
        /// 有効にするかどうか
        /// </summary>
        public bool Enable
        {
            get { return m_blnEnable; }
            set { m_blnEnable = value; }
        }
    }
}
