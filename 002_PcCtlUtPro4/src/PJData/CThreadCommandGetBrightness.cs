/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetBrightness.
 */
namespace PJData
{
    /// <summary>GetBrightness</summary>
    public class CThreadCommandGetBrightness : CThreadCommandBase
    {
        public CThreadCommandGetBrightness()
        {
            m_command = ThreadCommand.GetBrightness;
        }
    }
}
