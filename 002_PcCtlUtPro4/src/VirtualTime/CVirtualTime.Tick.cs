using System;

namespace VirtualTime
{
	public partial class CVirtualTime
	{
        /// <summary>
        /// Timer tick, once a second while started. The time is the system clock, or with
        /// VirtualTimeApplay, VirtualDate plus VirtualSecond seconds, where each tick adds
        /// VirtualTimeIncrease to VirtualSecond. Against LastDateTime, a new date raises
        /// OnDateChange (and sets DateChangeEvent), then a new minute raises OnMinuteChange; the
        /// time is kept in LastDateTime.
        /// </summary>
        protected void OnTimerUpdateDelay(object source, System.Timers.ElapsedEventArgs e)
        {
            // Ticks come from the thread pool; the lock keeps a slow handler from overlapping the
            // next tick.
            lock (m_TimerUpdate)
            {
                if (!m_VirtualTimeStart)
                {
                    return;
                }
                System.DateTime dtNow;
                if (m_VirtualTimeApplay)
                {
                    m_VirtualSecond += m_VirtualTimeIncrease;
                    dtNow = ((System.DateTime)m_VirtualDate).AddSeconds(m_VirtualSecond);
                }
                else
                {
                    dtNow = System.DateTime.Now;
                }
                System.DateTime dtLast = (System.DateTime)m_LastDateTime;
                m_LastDateTime = dtNow;
                if (dtNow.Date != dtLast.Date)
                {
                    m_DateChangeEvent = true;
                    if (OnDateChange != null)
                    {
                        OnDateChange(dtNow);
                    }
                }
                if (dtNow.Date != dtLast.Date || dtNow.Hour != dtLast.Hour || dtNow.Minute != dtLast.Minute)
                {
                    if (OnMinuteChange != null)
                    {
                        OnMinuteChange(dtNow);
                    }
                }
            }
        }
	}
}
