/*
 * A thread command whose constructor only sets m_command to GetHue.
 */
namespace PJData
{
    /// <summary>GetHue</summary>
    public class CThreadCommandGetHue : CThreadCommandBase
    {
        public CThreadCommandGetHue()
        {
            m_command = ThreadCommand.GetHue;
        }
    }
}
