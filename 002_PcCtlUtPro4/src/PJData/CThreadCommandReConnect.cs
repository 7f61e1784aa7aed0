/*
 * A thread command whose constructor only sets m_command to ThreadCommand.ReConnect.
 */
namespace PJData
{
    /// <summary>再接続</summary>
    public class CThreadCommandReConnect : CThreadCommandBase
    {
        public CThreadCommandReConnect()
        {
            m_command = ThreadCommand.ReConnect;
        }
    }
}
