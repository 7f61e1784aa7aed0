/*
 * Carries a scheduled on-screen display mute request: the mute state code, a schedule id and the
 * execution time. It also implements IThreadCommandSchedule.
 */
using System;

namespace PJData 
{
    /// <summary>SetOSDMute</summary>
    public class CThreadCommandSetOSDMuteSchedule : CThreadCommandBase, IThreadCommandSchedule
    {
        public CThreadCommandSetOSDMuteSchedule()
        {
            m_command = ThreadCommand.SetOSDMuteSchedule;
        }

/// <summary>OSD表示消音(EN_ST_OFF:ON, EN_ST_ON:OFF) </summary>
        private int m_state;
        /// <summary>(短縮形1～4) </summary>
        private int m_ScheduleId;
        /// <summary>機能実行時間(IN_EFCDAY) </summary>
        private System.ValueType m_ExcDateTime;

        /// <summary>
        /// OSD表示消音(EN_ST_OFF:ON, EN_ST_ON:OFF) 
        /// </summary>
        public int State
        {
            get
            {
                return m_state;
            }
            // State is an int holding one of the EN_ST codes named in its field comment; nothing
            // checks it, and it is 0 until set.
            set
            {
                m_state = value;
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
            // ScheduleId is stored unchecked, so the 1 to 4 range in its comment is kept only by
            // the caller.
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
            // ExcDateTime is null until set. Any struct assigned here is boxed, and a reader must
            // unbox it to that same struct type.
            set
            {
                m_ExcDateTime = value;
            }
        }
    }
}
