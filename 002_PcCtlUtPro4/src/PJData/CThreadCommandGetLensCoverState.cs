/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetLensCoverState.
 */
namespace PJData
{
    /// <summary>レンズカバー状態取得</summary>
    public class CThreadCommandGetLensCoverState : CThreadCommandBase
    {
        public CThreadCommandGetLensCoverState()
        {
            m_command = ThreadCommand.GetLensCoverState;
        }
    }
}
