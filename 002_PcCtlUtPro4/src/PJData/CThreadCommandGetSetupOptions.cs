/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetSetupOptions.
 */
namespace PJData
{
    /// <summary>設定メニュー状態取得</summary>
    public class CThreadCommandGetSetupOptions : CThreadCommandBase
    {
        public CThreadCommandGetSetupOptions()
        {
            m_command = ThreadCommand.GetSetupOptions;
        }
    }
}
