/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetHourMeter.
 */
namespace PJData
{
    /// <summary>GetHourMeter</summary>
    public class CThreadCommandGetHourMeter : CThreadCommandBase
    {
        public CThreadCommandGetHourMeter()
        {
            m_command = ThreadCommand.GetHourMeter;
        }
    }
}
