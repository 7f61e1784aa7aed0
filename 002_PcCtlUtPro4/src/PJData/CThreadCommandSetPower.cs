/*
 * Carries a power request. State is an int code, and an unset State is 0, which the field comment
 * names POWER_ON, so a command built without State carries that code.
 */
namespace PJData
{
    /// <summary>SetPower</summary>
    public class CThreadCommandSetPower : CThreadCommandBase
    {
        public CThreadCommandSetPower()
        {
            m_command = ThreadCommand.SetPower;
        }

        /// <summary>動作状態(POWER_ON(0)/POWER_READY(1)/POWER_COOLING(2)/POWER_WARNING(3)/POWER_REGIST_ERROR(4)/POWER_FAILUER(8)/POWER_COOLING_FAILUER(10)/POWER_EMERGENCY(16))</summary>
        private int m_State;

        /// <summary>
        /// 動作状態
        /// </summary>
        public int State
        {
            get
            {
                return m_State;
            }
            set
            {
                m_State = value;
            }
        }
    }
}
