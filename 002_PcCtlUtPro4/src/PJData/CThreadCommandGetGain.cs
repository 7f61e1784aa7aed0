using System.Collections.Generic;

namespace PJData
{
    /// <summary>
    /// IDで指定したゲインを連続取得する
    /// </summary>
    public class CThreadCommandGetGain: CThreadCommandBase
    {
        public CThreadCommandGetGain()
        {
            m_command = ThreadCommand.GetGain;
            m_gainIDList = new List<GAIN_DETAIL_NO>();
        }

        /// <summary>ゲイン値調整ゲイン明細No</summary>
        private List<GAIN_DETAIL_NO> m_gainIDList;
        /// <summary>3Dゲイン</summary>
        private bool m_3DGain;

        /// <summary>
        /// ゲイン値調整ゲイン明細No
        /// </summary>
        public List<GAIN_DETAIL_NO> GainIDList
        {
            // The property has no setter: the constructor creates the list, callers add the ids.
            get
            {
                return m_gainIDList;
            }
        }
    }
}
