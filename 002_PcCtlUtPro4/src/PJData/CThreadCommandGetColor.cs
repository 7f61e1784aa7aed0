/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetColor.
 */
namespace PJData
{
    /// <summary>GetColor</summary>
    public class CThreadCommandGetColor : CThreadCommandBase
    {
        public CThreadCommandGetColor()
        {
            m_command = ThreadCommand.GetColor;
        }
    }
}
