/*
 * Keeps a switchable clock: GetNowTime returns the real time unless VirtualTimeApplay is on, in
 * which case it returns the stored LastDateTime. A one-second System.Timers.Timer is created
 * stopped in each constructor, started by Start and stopped by Stop, and its Elapsed event goes to
 * OnTimerUpdateDelay. The virtual date, last time and settings are held in ValueType and plain
 * fields exposed through properties with no checks. Dispose stops, unhooks and releases the timer.
 */
using System;
using System.Runtime.InteropServices;

namespace VirtualTime
{
    /// <summary>
    /// 仮想時計クラス
    /// </summary>
	public partial class CVirtualTime : IDisposable
	{
        #region 定義
        /// <summary>
        /// Handlers receive the time typed as ValueType and must unbox it to the struct they
        /// expect.
        /// </summary>
        public delegate void DateChangeEventDelegate(ValueType NowDateTime);
        public delegate void MinuteChangeEventDelegate(ValueType NowDateTime);
        public event DateChangeEventDelegate OnDateChange;
        public event MinuteChangeEventDelegate OnMinuteChange;
        #endregion
        #region 定数定義
        protected const int FIRST_YEAR = 2000;
        protected const int LAST_YEAR = 2050;
        /// <summary>
        /// Tick period in milliseconds.
        /// </summary>
        protected const int INTERVAL_TIMERUPDATEDELAY = 1000;
        #endregion
        #region 変数領域
        protected bool m_VirtualTimeApplay;
        protected bool m_VirtualTimeMode;
        protected bool m_VirtualDateMode;
        protected int m_VirtualTimeIncrease;
        protected int m_VirtualSecond;
        /// <summary>
        /// Both start as the same boxed DateTime.Now in the default constructor, but the setters
        /// accept any ValueType, so readers must check the type before unboxing.
        /// </summary>
        protected System.ValueType m_VirtualDate;
        protected System.ValueType m_LastDateTime;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the handler can run
        /// alongside calls to GetNowTime or the property setters.
        /// </summary>
        protected System.Timers.Timer m_TimerUpdate;
        protected bool m_DateChangeEvent = false;
		protected bool m_VirtualTimeStart = false;

        //----------------------------------- P R O P E R T Y  ------------------------
        #endregion
        /// <summary>
        /// 仮想時計機能オン/オフ取得・設定
        /// </summary>
        public bool VirtualTimeApplay
        {
            get
            {
                return m_VirtualTimeApplay;
            }
            set
            {
                m_VirtualTimeApplay=value;
            }
        }
        /// <summary>
        /// 仮想時刻モード取得・設定
        /// </summary>
        public bool VirtualTimeMode
        {
            get
            {
                return m_VirtualTimeMode;
            }
            set
            {
                m_VirtualTimeMode=value;
            }
        }
        /// <summary>
        /// 仮想日付モード取得・設定
        /// </summary>
        public bool VirtualDateMode
        {
            get
            {
                return m_VirtualDateMode;
            }
            set
            {
                m_VirtualDateMode=value;
            }
        }
        /// <summary>
        /// 仮想時計増加量取得・設定
        /// </summary>
        public int VirtualTimeIncrease
        {
            get
            {
                return m_VirtualTimeIncrease;
            }
            set
            {
                m_VirtualTimeIncrease=value;
            }
        }
        /// <summary>
        /// 仮想時計秒取得・設定
        /// </summary>
        public int VirtualSecond
        {
            get
            {
                return m_VirtualSecond;
            }
            set
            {
                m_VirtualSecond=value;
            }
        }
        /// <summary>
        /// 仮想時計取得・設定
        /// </summary>
        public System.ValueType VirtualDate 
        {
            get
            {
                return m_VirtualDate;
            }
            set
            {
                m_VirtualDate=value;
            }
        }

        /// <summary>
        /// 仮想時刻最終取得値取得・設定
        /// </summary>
        public System.ValueType LastDateTime
        {
            get
            {
                return m_LastDateTime;
            }
            set
            {
                m_LastDateTime=value;
            }
        }
        /// <summary>
        /// 日付変更状態取得・設定
        /// </summary>
        public bool DateChangeEvent
        {
            get
            {
                return m_DateChangeEvent;
            }
            set
            {
                m_DateChangeEvent=value;
            }
        }
        //--------------------------- C O N S T R U C T O R --------------
        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="VTime">コピー元</param>
		public CVirtualTime(CVirtualTime VTime)
		{
			// Copies all settings and times from VTime; a null VTime throws NullReferenceException
			// here.
			m_VirtualTimeApplay=VTime.m_VirtualTimeApplay;
			m_VirtualTimeMode=VTime.m_VirtualTimeMode;
			m_VirtualDateMode=VTime.m_VirtualDateMode;
			m_VirtualTimeIncrease=VTime.m_VirtualTimeIncrease;
			m_VirtualSecond=VTime.m_VirtualSecond;
			m_VirtualDate=VTime.m_VirtualDate;
            m_LastDateTime=VTime.m_LastDateTime;
			// The copy starts stopped with the date-change flag cleared, whatever state the source
			// was in.
			m_DateChangeEvent=false;
			m_VirtualTimeStart=false;
            //タイマー
            m_TimerUpdate = new System.Timers.Timer(INTERVAL_TIMERUPDATEDELAY);
            // Each object gets its own timer, so stopping the source does not stop the copy.
            m_TimerUpdate.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerUpdateDelay);
            // Created disabled; nothing ticks until Start is called.
            m_TimerUpdate.Enabled=false;
		}
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CVirtualTime()
        {
            //変数
			m_VirtualTimeApplay=false;
            m_VirtualTimeMode=false;
            m_VirtualDateMode=true;
            m_VirtualTimeIncrease=1;
            m_VirtualSecond=0;
            // Now is read once so VirtualDate and LastDateTime start equal; with VirtualTimeApplay
            // off, GetNowTime ignores both anyway.
            System.ValueType now=System.DateTime.Now;
            m_VirtualDate=now;
            m_LastDateTime=now;
			m_DateChangeEvent=false;
			m_VirtualTimeStart=false;
            //タイマー
            m_TimerUpdate = new System.Timers.Timer(INTERVAL_TIMERUPDATEDELAY);
            m_TimerUpdate.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerUpdateDelay);
            m_TimerUpdate.Enabled=false;
        }
        #region イベント

		/// <summary>
		/// タイマスタート
		/// </summary>
        public void Start()
        {
            //日付更新イベント
            m_DateChangeEvent=false;
			// Start resets the second counter and the date-change flag on each call, so calling it
			// while running restarts the count rather than being ignored.
			m_VirtualTimeStart=true;
            m_VirtualSecond=0;
            // Interval is set before enabling, so the first Elapsed comes about 1000 ms after
            // Start.
            m_TimerUpdate.Interval=INTERVAL_TIMERUPDATEDELAY;
            m_TimerUpdate.Enabled=true;
        }
		/// <summary>
		/// タイマストップ
		/// </summary>
        public void Stop()
        {
			m_VirtualTimeStart=false;
            // An Elapsed callback already queued on the thread pool may still run after this
            // returns.
            m_TimerUpdate.Enabled=false;
        }
		/// <summary>
		/// 現在時刻取得
		/// </summary>
        public System.ValueType GetNowTime()
        {
			// With the virtual clock off, the real local time is returned boxed; otherwise the
			// stored LastDateTime is returned as is, so it only moves when something assigns it.
			if(!m_VirtualTimeApplay)
			{
                return System.DateTime.Now;
			}
			else
			{
				return m_LastDateTime;
			}
        }

		/// <summary>
		/// 終了メソッド
		/// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bFromUserCode)
        {
            // Only the call from Dispose() with true releases the timer; false does nothing here.
            if (bFromUserCode && m_TimerUpdate != null)
            {
                m_VirtualTimeStart=false;
                m_TimerUpdate.Enabled=false;
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in the constructor.
                m_TimerUpdate.Elapsed -= new System.Timers.ElapsedEventHandler(OnTimerUpdateDelay);
                m_TimerUpdate.Dispose();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime no finalization is needed after the timer has been released.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
