/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetVolume.
 */
namespace PJData
{
    /// <summary>GetVolume</summary>
    public class CThreadCommandGetVolume : CThreadCommandBase
    {
        public CThreadCommandGetVolume()
        {
            m_command = ThreadCommand.GetVolume;
        }
    }
}
