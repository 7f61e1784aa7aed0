/*
 * Message carrying the sound mute status to apply as an int, stored unchecked; its int[]
 * TargetList hides the base byte[] field, so reach it through this type.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// 音声ミュート状態設定・メッセージ
    /// </summary>
    public class CDataThreadEventSetSoundMute : CDataThreadEventBase
    {
        /// <summary>
        /// 音声ミュートステイタス
        /// </summary>
        private int m_SoundMuteStatus;
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        /// <summary>
        /// 音声ミュートステイタス
        /// </summary>
        public int SoundMuteStatus
        {
            get { return m_SoundMuteStatus; }
            set { m_SoundMuteStatus = value; }
        }
        #endregion

        #region パブリック関数

        #endregion
        #endregion
    }

}
