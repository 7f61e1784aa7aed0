/*
 * Message setting one 3D option: Id chooses the option and Value holds the number to apply, while
 * the base properties give the event kind and ID.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// ３Ｄステイタス設定・メッセージ
    /// </summary>
    public class CDataThreadEventSet3DOption : CDataThreadEventBase
    {
        /// <summary>
        /// オプションＩＤ
        /// </summary>
        private int m_Id;
		/// <summary>
		/// Hides the base class's byte[] TargetList, so code holding the object as
		/// CDataThreadEventBase reads that field instead.
		/// </summary>
		public int[] TargetList;
        /// <summary>
        /// モード
        /// </summary>
        private int m_Value;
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
        /// <summary>
        /// モード
        /// </summary>
        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        #endregion

        #region パブリック関数

        #endregion
        #endregion
    }

}
