/*
 * Carries a request to turn freeze on or off. State is an int, 0 by default, which the field
 * comment gives as OFF; 1 is ON.
 */
namespace PJData
{
    /// <summary>SetFreeze</summary>
    public class CThreadCommandSetFreeze : CThreadCommandBase
    {
        public CThreadCommandSetFreeze()
        {
            m_command = ThreadCommand.SetFreeze;
        }

        /// <summary>静止画(OFF(0)/ON(1))</summary>
        private int m_state;

        /// <summary>
        /// 静止画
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
