/*
 * Carries a request to read one 3D gain, chosen by GainId and SubNumber.
 */
namespace PJData 
{
    /// <summary>
    /// 3Dゲイン取得
    /// </summary>
    public class CThreadCommandGet3DGain : CThreadCommandBase
    {
        /// <summary>
        /// Only Command is fixed here. GainId and SubNumber stay 0 until the caller assigns them,
        /// so an unset request asks for item 0, sub number 0.
        /// </summary>
        public CThreadCommandGet3DGain()
        {
            m_command = ThreadCommand.Get3DGain;
        }

        /// <summary>3Dゲイン明細No</summary>
        private int m_Id;
        /// <summary>サブ番号</summary>
        private int m_SubNumber;

        /// <summary>
        /// 3Dゲイン明細No
        /// </summary>
        public int GainId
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
        /// <summary>
        /// サブ番号
        /// </summary>
        public int SubNumber
        {
            get
            {
                return m_SubNumber;
            }
            set
            {
                m_SubNumber = value;
            }
        }
    }
}
