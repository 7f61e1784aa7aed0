/*
 * A thread command whose constructor only sets m_command to ThreadCommand.AllUpdate.
 */
namespace PJData
{
    /// <summary>全取得</summary>
    public class CThreadCommandAllUpdate : CThreadCommandBase
    {
        public CThreadCommandAllUpdate()
        {
            m_command = ThreadCommand.AllUpdate;
        }
    }
}
