/*
 * Message carrying a Key and a CommID for a scheduled command-thread run.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// スケジュールされたコマンドスレット実行・メッセージ
    /// </summary>
    public class CDataThreadEventScheduleExecute : CDataThreadEventBase
    {
        // メンバ変数
        protected uint m_Key;
        /// <summary>
        /// Like m_Key, this stays 0 until set, and the class checks neither value.
        /// </summary>
        protected int m_CommID;  

        /// <summary>
        /// キー
        /// </summary>
        public uint Key
        {
            get { return m_Key; }
            set { m_Key = value; }
        }
        /// <summary>
        /// コマンドスレットのＩＤ
        /// </summary>
        public int CommID
        {
            get { return m_CommID; }
            set { m_CommID = value; }
        }
        
    }
}
