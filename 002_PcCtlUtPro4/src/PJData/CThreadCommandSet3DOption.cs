/*
 * Carries a request to set one 3D option: Id picks the option and Value gives its new setting.
 * Both are plain ints that start at 0 and are stored without any range check.
 */
namespace PJData 
{
    /// <summary>
    /// 3Dオプション設定
    /// </summary>
    public class CThreadCommandSet3DOption: CThreadCommandBase
    {
        public CThreadCommandSet3DOption()
        {
            m_command = ThreadCommand.Set3DOption;
        }

        private int m_Id;
        private int m_Value;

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
        public int Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
    }
}
