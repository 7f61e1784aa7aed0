/*
 * A thread command whose constructor only sets m_command to ThreadCommand.GetSharp.
 */
namespace PJData
{
    /// <summary>GetSharp</summary>
    public class CThreadCommandGetSharp : CThreadCommandBase
    {
        public CThreadCommandGetSharp()
        {
            m_command = ThreadCommand.GetSharp;
        }
    }
}
