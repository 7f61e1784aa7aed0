/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetUsageInformation,
 * nothing else.
 */
namespace PJData
{
    /// <summary>GetUsageInformation</summary>
    public class CThreadCommandGetUsageInformation : CThreadCommandBase
    {
        public CThreadCommandGetUsageInformation()
        {
            m_command = ThreadCommand.GetUsageInformation;
        }
    }
}
