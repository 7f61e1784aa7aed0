/*
 * Carries a scheduled power request: the state code, a schedule id and the time the action runs.
 * It also implements IThreadCommandSchedule.
 */
using System;

namespace PJData
{
    /// <summary>SetPower</summary>
    public class CThreadCommandSetPowerSchedule : CThreadCommandBase, IThreadCommandSchedule
    {
        public CThreadCommandSetPowerSchedule()
        {
            m_command = ThreadCommand.SetPowerSchedule;
        }

        /// <summary>動作状態(EN_ST_OFF:ON, EN_ST_ON/READY:待機, EN_ST_OFF:OFF) </summary>
        private int m_State;
        /// <summary>(短縮形1～4)</summary>
        private int m_ScheduleId;
        /// <summary>機能実行時間(IN_EFCDAY) </summary>
        private System.ValueType m_ExcDateTime;

        /// <summary>
        /// 動作状態(EN_ST_OFF:ON, EN_ST_ON/READY:待機, EN_ST_OFF:OFF) 
        /// </summary>
        public int State
        {
            get
            {
                return m_State;
            }
            // State takes the EN_ST code from its field comment as a plain int and is 0 until set;
            // no other check applies.
            set
            {
                m_State = value;
            }
        }
        /// <summary>
        /// 短縮形1～4
        /// </summary>
        public int ScheduleId
        {
            get
            {
                return m_ScheduleId;
            }
            // ScheduleId accepts any int, so staying within 1 to 4 rests on the caller.
            set
            {
                m_ScheduleId = value;
            }
        }
        /// <summary>
        /// 機能実行時間(IN_EFCDAY) 
        /// </summary>
        public System.ValueType ExcDateTime
        {
            get
            {
                return m_ExcDateTime;
            }
            // Assigning a struct here boxes it, and the field stays null if never set. A reader
            // must unbox to the exact struct type stored.
            set
            {
                m_ExcDateTime = value;
            }
        }
    }
}
