/*
 * Carries a speaker mute request. State is an int, 0 (OFF) unless set, and 1 is ON per its field
 * comment; other integers are stored unchecked.
 */
namespace PJData
{
    /// <summary>SetSoundMute</summary>
    public class CThreadCommandSetSoundMute : CThreadCommandBase
    {
        public CThreadCommandSetSoundMute()
        {
            m_command = ThreadCommand.SetSoundMute;
        }

        /// <summary>スピーカー音消音(OFF(0)/ON(1))</summary>
        private int m_State;

        /// <summary>
        /// スピーカー音消音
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
