/*
 * Carries a scheduled speaker mute request: the state, a schedule id and the execution time. It
 * also implements IThreadCommandSchedule.
 */
using System;

namespace PJData 
{
    /// <summary>SetSoundMute</summary>
    public class CThreadCommandSetSoundMuteSchedule : CThreadCommandBase, IThreadCommandSchedule
    {
        public CThreadCommandSetSoundMuteSchedule()
        {
            m_command = ThreadCommand.SetSoundMuteSchedule;
        }

        /// <summary>スピーカー音(EN_ST_OFF:OFF, EN_ST_ON:ON) </summary>
        private int m_State;
        /// <summary>(短縮形1～4) </summary>
        private int m_ScheduleId;
        /// <summary>機能実行時間(IN_EFCDAY) </summary>
        private System.ValueType m_ExcDateTime;

        /// <summary>
        /// スピーカー音(EN_ST_OFF:OFF, EN_ST_ON:ON) 
        /// </summary>
        public int State
        {
            get
            {
                return m_State;
            }
            // State holds EN_ST_OFF or EN_ST_ON as a plain int and is 0 until set, so nothing
            // rejects other values.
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
            // ScheduleId is stored as given, so the 1 to 4 range in its comment is up to the
            // caller.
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
            // An unset ExcDateTime is null. Any struct assigned is boxed, and reading it back
            // needs an unbox to that exact type.
            set
            {
                m_ExcDateTime = value;
            }
        }
    }
}
