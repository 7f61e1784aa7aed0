/*
 * Carries a request to read one 3D option setting, chosen by Id, which stays 0 unless the caller
 * sets it before passing the command on.
 */
namespace PJData 
{
    /// <summary>
    /// 3Dオプション取得
    /// </summary>
    public class CThreadCommandGet3DOption: CThreadCommandBase
    {
        public CThreadCommandGet3DOption()
        {
            m_command = ThreadCommand.Get3DOption;
        }

        /// <summary>3Dオプションゲイン明細No</summary>
        private int m_Id;

        /// <summary>
        /// 3Dオプションゲイン明細No
        /// </summary>
        public int Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }
    }
}
