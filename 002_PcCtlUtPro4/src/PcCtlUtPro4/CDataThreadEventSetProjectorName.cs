/*
 * Message carrying a new projector name; the string may be null or any length since the class
 * checks nothing, and its int[] TargetList hides the base byte[] field.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// プロジェクタ名称設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetProjectorName : CDataThreadEventBase
    {
        /// <summary>
        /// プロジェクタ名称
        /// </summary>
        private string m_ProjectorName;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// プロジェクタ名称
        /// </summary>
        public string ProjectorName
        {
            get { return m_ProjectorName; }
            set { m_ProjectorName = value; }
        }
        #endregion
        #endregion
    }
}
