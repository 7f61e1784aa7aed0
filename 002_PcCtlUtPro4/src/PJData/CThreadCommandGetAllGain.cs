/*
 * Carries a request to read every gain at once; Gain3D, false unless set, is its only parameter
 * and is stored as given.
 */
namespace PJData
{
    /// <summary>
    /// 全ゲインを得る
    /// </summary>
    public class CThreadCommandGetAllGain : CThreadCommandBase
    {
        public CThreadCommandGetAllGain()
        {
            m_command = ThreadCommand.GetAllGain;
        }

        /// <summary>3Dゲイン</summary>
        private bool m_3DGain;

        /// <summary>
        /// 3Dゲイン
        /// </summary>
        public bool Gain3D
        {
            get
            {
                return m_3DGain;
            }
            set
            {
                m_3DGain = value;
            }
        }
    }
}
