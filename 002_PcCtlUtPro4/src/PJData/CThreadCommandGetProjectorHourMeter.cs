/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetProjectorHourMeter,
 * nothing else.
 */
namespace PJData
{
    /// <summary>GetProjectorHourMeter</summary>
    public class CThreadCommandGetProjectorHourMeter : CThreadCommandBase
    {
        public CThreadCommandGetProjectorHourMeter()
        {
            m_command = ThreadCommand.GetProjectorHourMeter;
        }
    }
}
