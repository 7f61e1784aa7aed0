/*
 * Message holding a shutter control value as an int, stored as given.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// シャッター設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetLensShutter : CDataThreadEventBase
    {
        /// <summary>
        /// シャッター状態
        /// </summary>
        private int m_Control;
		/// <summary>
		/// Hides the base byte[] TargetList; read it through this type.
		/// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// シャッター状態
        /// </summary>
        public int Control
        {
            get { return m_Control; }
            set { m_Control = value; }
        }
        #endregion
        #endregion
    }
}
