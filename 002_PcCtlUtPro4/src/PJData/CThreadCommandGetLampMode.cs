/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetLampMode.
 */
namespace PJData
{
    /// <summary>ランプモード取得</summary>
    public class CThreadCommandGetLampMode : CThreadCommandBase
    {
        public CThreadCommandGetLampMode()
        {
            m_command = ThreadCommand.GetLampMode;
        }
    }
}
