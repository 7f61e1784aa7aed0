namespace PcCtlUtPro4
{
    /// <summary>
    /// スケジュールログファイル記録有効・記録無効設設定メッセージ
    /// </summary>
    public class CDataThreadEventScheduleLogEnable : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// 有効にするかどうか
        /// </summary>
        protected bool m_blnEnable = false;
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
