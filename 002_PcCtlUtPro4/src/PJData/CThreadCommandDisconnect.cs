/*
 * A thread command whose constructor only sets m_command to ThreadCommand.Disconnect.
 */
namespace PJData
{
    /// <summary>切断</summary>
    public class CThreadCommandDisconnect : CThreadCommandBase
    {
        public CThreadCommandDisconnect()
        {
            m_command = ThreadCommand.Disconnect;
        }
    }
}
