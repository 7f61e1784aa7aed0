/*
 * Carries a scheduled input switch: the terminal code, a schedule id and the time the action runs.
 * Besides the base class it implements IThreadCommandSchedule.
 */
using System;

namespace PJData 
{
    /// <summary>SetInputTerminal</summary>
    public class CThreadCommandSetInputTerminalSchedule : CThreadCommandBase, IThreadCommandSchedule
    {
        public CThreadCommandSetInputTerminalSchedule()
        {
            m_command = ThreadCommand.SetInputTerminalSchedule;
        }

        /// <summary>選択端子</summary>
        private int m_Signal;
        /// <summary>(短縮形1～4) </summary>
        private int m_ScheduleId;
        /// <summary>機能実行時間(IN_EFCDAY) </summary>
        private System.ValueType m_ExcDateTime;

        /// <summary>
        /// 選択端子
        /// </summary>
        public int Signal
        {
            get
            {
                return m_Signal;
            }
            set
            {
                m_Signal = value;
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
            // ScheduleId is not range checked, so values outside the 1 to 4 noted in its comment
            // are stored as given.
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
            // ExcDateTime is typed System.ValueType, so any struct is boxed on assignment, and the
            // field is null until set. A reader must unbox to the exact struct type stored, or the
            // cast throws InvalidCastException.
            set
            {
                m_ExcDateTime = value;
            }
        }

    }
}
