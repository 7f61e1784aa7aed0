/*
 * Carries a request for a MAC address. Network picks the network by byte code; an unset value is
 * 0, which its field comment lists as the built-in LAN, while 3 selects the external one.
 */
namespace PJData
{
    /// <summary>GetMacAddress</summary>
    public class CThreadCommandGetMacAddress: CThreadCommandBase
    {
        public CThreadCommandGetMacAddress()
        {
            m_command = ThreadCommand.GetMacAddress;
        }

        /// <summary>ネットワーク種別（0:内臓LAN 3:外付けLAN）</summary>
        private byte m_bytNetwork;

        /// <summary>
        /// ネットワーク種別（0:内臓LAN 3:外付けLAN）
        /// </summary>
        public byte Network
        {
            get
            {
                return m_bytNetwork;
            }
            set
            {
                m_bytNetwork = value;
            }
        }
    }
}
