/*
 * Carries a request to turn the on-screen display mute off or on. State is an int, 0 (OFF) unless
 * set, with 1 for ON per its field comment.
 */
namespace PJData
{
    /// <summary>SetOSDMute</summary>
    public class CThreadCommandSetOSDMute : CThreadCommandBase
    {
        public CThreadCommandSetOSDMute()
        {
            m_command = ThreadCommand.SetOSDMute;
        }

        /// <summary>OSD表示消音(OFF(0)/ON(1))</summary>
        private int m_state;

        /// <summary>
        /// OSD表示消音
        /// </summary>
        public int State
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
            }
        }
    }
}
