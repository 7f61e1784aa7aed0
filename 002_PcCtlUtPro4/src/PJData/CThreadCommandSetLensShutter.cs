/*
 * Carries a lens shutter request as a single int Control, which is 0 until set and is stored
 * without any range check.
 */
namespace PJData 
{
    /// <summary>
    /// レンズシャッター
    /// </summary>
    public class CThreadCommandSetLensShutter : CThreadCommandBase
    {
        public CThreadCommandSetLensShutter()
        {
            m_command = ThreadCommand.SetLensShutter;
        }

        /// <summary>コントロール値</summary>
        private int m_Control;

        /// <summary>
        /// コントロール値
        /// </summary>
        public int Control
        {
            get
            {
                return m_Control;
            }
            set
            {
                m_Control = value;
            }
        }
    }
}
