/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetContrast.
 */
namespace PJData
{
    /// <summary>GetContrast</summary>
    public class CThreadCommandGetContrast : CThreadCommandBase
    {
        public CThreadCommandGetContrast()
        {
            m_command = ThreadCommand.GetContrast;
        }
    }
}
