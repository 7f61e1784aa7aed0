/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetErrorStatus.
 */
namespace PJData
{
    /// <summary>エラー情報取得</summary>
    public class CThreadCommandGetErrorStatus : CThreadCommandBase
    {
        public CThreadCommandGetErrorStatus()
        {
            m_command = ThreadCommand.GetErrorStatus;
        }
    }
}
