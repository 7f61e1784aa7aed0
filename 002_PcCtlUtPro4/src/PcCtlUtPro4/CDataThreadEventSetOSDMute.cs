/*
 * Message carrying the OSD mute status to apply, as an int with no range check; its TargetList is
 * an int[] that hides the base byte[] field.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// OSDミュート状態設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetOSDMute : CDataThreadEventBase
    {
        /// <summary>
        /// OSDミュートステイタス
        /// </summary>
        private int m_OSDMuteStatus;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// OSDミュートステイタス
        /// </summary>
        public int OSDMuteStatus
        {
            get { return m_OSDMuteStatus; }
            set { m_OSDMuteStatus = value; }
        }
        #endregion
        #endregion
    }

}
