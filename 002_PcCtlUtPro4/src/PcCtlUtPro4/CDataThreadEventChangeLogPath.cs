namespace PcCtlUtPro4
{
    /// <summary>
    /// ログ出力先変更・メッセージ
    /// </summary>
    public class CDataThreadEventChangeLogPath : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// ログの出力先
        /// </summary>
        protected string m_strPath = "";

        // プロパティ
        /// <summary>
        /// ログの出力先
        /// </summary>
        public string Path
        {
            get { return m_strPath; }
            set { m_strPath = value; }
        }
    }
}
