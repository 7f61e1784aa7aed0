/*
 * Message asking for all gain values, with Gain3D as the only added setting.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// ステイタス取得・メッセージ
    /// </summary>
    public class CDataThreadEventGetAllGain : CDataThreadEventBase
    {
        /// <summary>
        ///  ゲインＦ／Ｗ取得フラグ
        /// </summary>
        private bool m_3DGain;
		/// <summary>
		/// Hides the base byte[] TargetList; read it through this type.
		/// </summary>
		public int[] TargetList;
        #region  インターフェイス設計

        #region プロパティ

        /// <summary>
        /// ゲインＦ／Ｗ取得フラグ
        /// </summary>
        public bool Gain3D
        {
            get { return m_3DGain; }
            set { m_3DGain = value; }
        }
        #endregion
        #endregion
    }

}
