/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetSourceInformation2,
 * nothing else.
 */
namespace PJData
{
    /// <summary>GetSourceInformation2</summary>
    public class CThreadCommandGetSourceInformation2 : CThreadCommandBase
    {
        public CThreadCommandGetSourceInformation2()
        {
            m_command = ThreadCommand.GetSourceInformation2;
        }
    }
}
