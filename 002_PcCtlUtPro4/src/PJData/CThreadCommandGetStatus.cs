/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetStatus.
 */
namespace PJData
{
    /// <summary>状態取得</summary>
    public class CThreadCommandGetStatus : CThreadCommandBase
    {
        public CThreadCommandGetStatus()
        {
            m_command = ThreadCommand.GetStatus;
        }
    }
}
