/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetProjectorName.
 */
namespace PJData
{
    /// <summary>プロジェクター名取得</summary>
    public class CThreadCommandGetProjectorName : CThreadCommandBase
    {
        public CThreadCommandGetProjectorName()
        {
            m_command = ThreadCommand.GetProjectorName;
        }
    }
}
