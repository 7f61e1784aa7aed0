/*
 * Carries a request to switch the input terminal, with Signal as the terminal code.
 */
namespace PJData 
{
    /// <summary>SetInputTerminal</summary>
    public class CThreadCommandSetInputTerminal : CThreadCommandBase
    {
        public CThreadCommandSetInputTerminal()
        {
            m_command = ThreadCommand.SetInputTerminal;
        }

        /// <summary>選択端子(DEVICE_SIGNAL_VIDEO(0)/DEVISE_SIGNAL_SVIDEO(1)/DEVISE_SIGNAL_COMPONENT(2)/DEVISE_SIGNAL_RGB(3)/DEVISE_SIGNAL_DVI(4)/DEVISE_SIGNAL_HDMI(6)/DEVISE_SIGNAL_RGB2(7)/DEVISE_SIGNAL_DVI2(8)/DEVISE_SIGNAL_HDMI2(9)/DEVISE_SIGNAL_LAN(13))</summary>
        private int m_Signal;

        /// <summary>
        /// 選択端子
        /// </summary>
        public int Signal
        {
            get
            {
                return m_Signal;
            }
            // The codes are not contiguous: the field comment skips 5 and 10 to 12. An unset
            // Signal is 0, the video input, and nothing rejects a code outside the list.
            set
            {
                m_Signal = value;
            }
        }
    }
}
