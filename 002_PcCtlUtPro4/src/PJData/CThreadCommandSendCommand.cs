/*
 * Wraps a raw byte sequence to send as a command. SendCommand is null until set, and the property
 * stores and returns the caller's array itself, so later edits to that array show through.
 */
namespace PJData
{
    /// <summary>SendCommand</summary>
    public class CThreadCommandSendCommand: CThreadCommandBase
    {
        public CThreadCommandSendCommand()
        {
            m_command = ThreadCommand.SendCommand;
        }

        /// <summary>送出コマンド列</summary>
        private byte[] m_SendCommand;

        /// <summary>
        /// 送出コマンド列
        /// </summary>
        public byte[] SendCommand
        {
            get
            {
                return m_SendCommand;
            }
            set
            {
                m_SendCommand = value;
            }
        }
    }
}
