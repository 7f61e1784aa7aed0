/*
 * Message asking for one 3D option, picked by Id; the event kind and ID come from the inherited
 * properties.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// ステイタス取得・メッセージ
    /// </summary>
    public class CDataThreadEventGet3DOption : CDataThreadEventBase
    {
        /// <summary>
        /// オプションＩＤ
        /// </summary>
        private int m_Id;
		/// <summary>
		/// Hides the base byte[] TargetList; a base-typed reference sees the other field.
		/// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// オプションＩＤ
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        #endregion

        #region パブリック関数

        #endregion
        #endregion
    }

}
