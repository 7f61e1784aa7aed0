/*
 * Carries one lens operation as two ints: Control for the value and Direction for its direction.
 */
namespace PJData 
{
    /// <summary>
    /// レンズコントロール
    /// </summary>
    public class CThreadCommandSetLensControl : CThreadCommandBase
    {
        public CThreadCommandSetLensControl()
        {
            m_command = ThreadCommand.SetLensControl;
        }

        /// <summary>コントロール値</summary>
        private int m_Control;
        /// <summary>方向</summary>
        private int m_Direction;

        /// <summary>
        /// コントロール値
        /// </summary>
        public int Control
        {
            get
            {
                return m_Control;
            }
            // Both fields start at 0 and are stored without checks. A command sent without setting
            // them carries Control 0 and Direction 0, so the caller must assign both.
            set
            {
                m_Control = value;
            }
        }
        /// <summary>
        /// 方向
        /// </summary>
        public int Direction
        {
            get
            {
                return m_Direction;
            }
            set
            {
                m_Direction = value;
            }
        }
    }
}
