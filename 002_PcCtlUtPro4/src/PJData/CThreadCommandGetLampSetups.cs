/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetLampSetups.
 */
namespace PJData
{
    /// <summary>ランプ設定取得</summary>
    public class CThreadCommandGetLampSetups : CThreadCommandBase
    {
        public CThreadCommandGetLampSetups()
        {
            m_command = ThreadCommand.GetLampSetups;
        }
    }
}
