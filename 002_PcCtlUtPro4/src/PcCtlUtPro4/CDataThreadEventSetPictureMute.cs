/*
 * Message carrying the picture mute status to apply as an int, stored unchecked; its int[]
 * TargetList hides the base byte[] field, so read it through this type.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// 映像ミュート状態設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetPictureMute : CDataThreadEventBase
    {
        /// <summary>
        /// 映像ミュートステイタス
        /// </summary>
        private int m_PictureMuteStatus;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// 映像ミュートステイタス
        /// </summary>
        public int PictureMuteStatus
        {
            get { return m_PictureMuteStatus; }
            set { m_PictureMuteStatus = value; }
        }
        #endregion

        #region パブリック関数

        #endregion
        #endregion
    }

}
