/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetKeystons.
 */
namespace PJData
{
    /// <summary>台形補正値取得</summary>
    public class CThreadCommandGetKeystons : CThreadCommandBase
    {
        public CThreadCommandGetKeystons()
        {
            m_command = ThreadCommand.GetKeystons;
        }
    }
}
