/*
 * A thread command whose constructor only sets m_command to ThreadCommand.SetPowerToggle.
 */
namespace PJData
{
    /// <summary>SetPowerToggle</summary>
    public class CThreadCommandSetPowerToggle : CThreadCommandBase
    {
        public CThreadCommandSetPowerToggle()
        {
            m_command = ThreadCommand.SetPowerToggle;
        }
    }
}
