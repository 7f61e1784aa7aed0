/*
 * Carries a picture mute request. State is an int code; the field comment lists values from 0 for
 * OFF up to 51 with gaps between them, and an unset State is 0.
 */
namespace PJData
{
    /// <summary>SetPictureMute</summary>
    public class CThreadCommandSetPictureMute : CThreadCommandBase
    {
        public CThreadCommandSetPictureMute()
        {
            m_command = ThreadCommand.SetPictureMute;
        }

        /// <summary>投写画面消音(OFF(0)/Video(17)/Black(32)/AV-mute(33)/HDMF1(49)/HDMF2(50)/HDMF3(51))</summary>
        private int m_State;

        /// <summary>
        /// 投写画面消音
        /// </summary>
        public int State
        {
            get
            {
                return m_State;
            }
            set
            {
                m_State = value;
            }
        }
    }
}
