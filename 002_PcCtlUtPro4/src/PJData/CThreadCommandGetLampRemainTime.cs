/*
 * Carries a request for the remaining lamp time. The byte Lamp is 0 unless set, which its field
 * comment lists as all lamps; 1 selects lamp 1.
 */
namespace PJData 
{
    /// <summary>GetLampRemainTime</summary>
    public class CThreadCommandGetLampRemainTime : CThreadCommandBase
    {
        public CThreadCommandGetLampRemainTime()
        {
            m_command = ThreadCommand.GetLampRemainTime;
        }

        /// <summary>対象ランプ（0:全ランプ 1:ランプ1 ...）</summary>
        private byte m_Lamp;

        /// <summary>
        /// 対象ランプ（0:全ランプ 1:ランプ1 ...）
        /// </summary>
        public byte Lamp
        {
            get
            {
                return m_Lamp;
            }
            set
            {
                m_Lamp = value;
            }
        }
    }
}
