/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetRunningStatus.
 */
namespace PJData
{
    /// <summary>動作状態取得</summary>
    public class CThreadCommandGetRunningStatus : CThreadCommandBase
    {
        public CThreadCommandGetRunningStatus()
        {
            m_command = ThreadCommand.GetRunningStatus;
        }
    }
}
