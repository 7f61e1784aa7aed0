/*
 * A thread command whose constructor only sets m_command to Abort.
 */
namespace PJData
{
    /// <summary>中断</summary>
    public class CThreadCommandAbort : CThreadCommandBase
    {
        public CThreadCommandAbort()
        {
            m_command = ThreadCommand.Abort;
        }
    }
}
