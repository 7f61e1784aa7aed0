/*
 * Holds the settings of one schedule entry: its target (a group or a projector, by name), the
 * function and input terminal, a duration type with a weekday bit mask, start and finish days, and
 * a time of day, plus enable flag, comment and status. The default constructor builds an entry for
 * one hour from now, aimed at the all-projectors group. The copy constructor and f_SetData copy
 * every setting, but the copy always starts with reset execution tracking in ExcuteAdminInfo. Days
 * and time are kept boxed as ValueType, so readers must unbox them.
 */
using System;

namespace PcCtlUtPro4
{
	/// <summary>
	/// CScheduleData ‚Ì äT Ž¾Å‚·B
	/// </summary>
	public partial class CScheduleData : IDisposable
	{
		//‘ÎÛ‹æ•ª
		public enum TARGET_TYPE{ TT_GROUP, TT_PROJECTOR };
		//ŒãŠú‹@”\
		public enum FUNCTION_ID{
			/// <summary>
			/// Numbering starts at 1 and goes up by one, so FID_INPUTCHANGE is 11; zero is not a
			/// member.
			/// </summary>
			FID_POWERON = 1,
			FID_POWEROFF,
			FID_PICMUTEON,
			FID_PICMUTEOFF,
			FID_SNDMUTEON,
			FID_SNDMUTEOFF,
			FID_OSDMUTEON,
			FID_OSDMUTEOFF,
			FID_ALLMUTEON,
			FID_ALLMUTEOFF,
			FID_INPUTCHANGE
		};
		//“üŒû’[ŽqID
		public enum INPUTTERMINAL_ID{
			/// <summary>
			/// Members without a value take the previous one plus one: COMPUTER2 and COMPUTER3 are
			/// 2 and 3, DIGITAL2 and DIGITAL3 are 27 and 28, LAN1 is 32. The values are not in
			/// declaration order.
			/// </summary>
			IID_COMPUTER1 = 1, 
			IID_COMPUTER2,
			IID_COMPUTER3,
			IID_DIGITAL = 26,
			IID_DIGITAL2,
			IID_DIGITAL3,
			IID_VIDEO1 = 6,
			IID_SVIDEO1 = 11,
			IID_COMPONENT3 = 18,
			IID_VIEWER = 31,
			IID_LAN1,
			IID_LAN2 = 191,
			IID_USBDISPLAY = 34,
			IID_APPS = 35,
			IID_STEREO_DVI = 46
		};
		//ŒÄo‹æ•ª
		public enum DURATION_TYPE{
			DT_DAYOFWEEK,
			DT_DATE
		};
		//“úŠú‘I‘ð•
		public enum DAYOFWEEK_BIT{
			/// <summary>
			/// Each day has one bit, equal to 1 shifted left by its System.DayOfWeek number (Sunday
			/// 0 to Saturday 6), so several days combine with | into DayOfWeekBits.
			/// </summary>
			DBIT_SUNDAY = 1,
			DBIT_MONDAY = 2,
			DBIT_TUESDAY = 4,
			DBIT_WEDNESDAY = 8,
			DBIT_THURSDAY = 16,
			DBIT_FRIDAY = 32,
			DBIT_SATURDAY = 64
		};
		//s ó Â
		public enum STATUS_TYPE{ ST_COMPLETED = 1, ST_FAILED = 2, ST_NOACTION = 3, ST_UNEXECUTION = 0, ST_BLANK = ST_UNEXECUTION };
		/// <summary>
		/// CScheduleManager.f_IsTargetScheduleData matches TT_GROUP entries by TargetName alone and
		/// TT_PROJECTOR entries by finding TargetName in a projector name list.
		/// </summary>
		protected TARGET_TYPE m_TargetType;
		protected string m_strTargetName;
		protected FUNCTION_ID m_Function;
		protected INPUTTERMINAL_ID m_InputTerminal;
		protected DURATION_TYPE m_DurationType;
		// DateTime ½ÚÇÞÎÝ¼®Ý‚ÌLinux(MONO)ŽÀ‘•‚Í‚Ü‚¾•s“®‚È‚Ì‚Å
		// ‚»‚Ì‘Š“–‚Ì int64 l‚ðŽg—p‚·‚é	(”Pl‚É“ü‚ê‚Ä‚¨‚­‚¾‚¯ˆ—‚ÍˆÒ‚ç‚È‚¢)
		protected ValueType m_dtStartDay;
		/// <summary>
		/// As the default constructor sets them, StartDay and FinishDay hold boxed DateTime values
		/// and Time holds a boxed TimeSpan.
		/// </summary>
		protected ValueType m_dtFinishDay;
		// TimeSpan ½ÚÇÞÎÝ¼®Ý‚ÌLinux(MONO)ŽÀ‘•‚Í‚Ü‚¾•s“®‚È‚Ì‚Å
		// ‚»‚Ì‘Š“–‚Ì int64 l‚ðŽg—p‚·‚é	(”Pl‚É“ü‚ê‚Ä‚¨‚­‚¾‚¯ˆ—‚ÍˆÒ‚ç‚È‚¢)
		protected ValueType m_tsTime;
		/// <summary>
		/// Bit mask of DAYOFWEEK_BIT values; the default constructor sets exactly one bit.
		/// </summary>
		protected byte m_bytDayOfWeekBits;
		protected bool m_blnEnable;
		protected bool m_blnUseFinishDay;
		protected string m_strComment;
		protected STATUS_TYPE	m_stStatus;			
		protected CScheduleExcuteAdminInfo m_ExcuteAdminInfo;
		protected CommonLib.CResourceAccess m_Resources;
		public TARGET_TYPE TargetType
		{
			get
			{
				return m_TargetType;
			}
			set
			{
				m_TargetType = value;
			}
		}
		public string TargetName
		{
			get
			{
				return m_strTargetName;
			}
			set
			{
				m_strTargetName = value;
			}
		}
		public FUNCTION_ID Function
		{
			get
			{
				return m_Function;
			}
			set
			{
				m_Function = value;
			}
		}
		public INPUTTERMINAL_ID InputTerminal
		{
			get
			{
				return m_InputTerminal;
			}
			set
			{
				m_InputTerminal = value;
			}
		}
		public DURATION_TYPE DurationType
		{
			get
			{
				return m_DurationType;
			}
			set
			{
				m_DurationType = value;
			}
		}
		public ValueType StartDay
		{
			get
			{
				return m_dtStartDay;
			}
			set
			{
				m_dtStartDay = value;
			}
		}
		public ValueType FinishDay
		{
			get
			{
				return m_dtFinishDay;
			}
			set
			{
				m_dtFinishDay = value;
			}
		}
		public ValueType Time
		{
			get
			{
				return m_tsTime;
			}
			set
			{
				m_tsTime = value;
			}
		}
		public byte DayOfWeekBits
		{
			get
			{
				return m_bytDayOfWeekBits;
			}
			set
			{
				m_bytDayOfWeekBits = value;
			}
		}
		public bool Enable
		{
			get
			{
				return m_blnEnable;
			}
			set
			{
				m_blnEnable = value;
			}
		}
		public bool UseFinishDay
		{
			get
			{
				return m_blnUseFinishDay;
			}
			set
			{
				m_blnUseFinishDay = value;
			}
		}
		public string Comment
		{
			get
			{
				return m_strComment;
			}
			set
			{
				m_strComment = value;
			}
		}
		public STATUS_TYPE Status
		{
			get
			{
				return m_stStatus;
			}
			set
			{
				m_stStatus = value;
			}
		}
		public CScheduleExcuteAdminInfo ExcuteAdminInfo
		{
			get
			{
				return m_ExcuteAdminInfo;
			}
			set
			{
				m_ExcuteAdminInfo = value;
			}
		}

/**********************************************************/
/*	‡ —             				 					  */
/*		ÃÞ°À¾ÝÌÞ×¸ÄÌÞÝ½Ä×¸Þ								  */
/**********************************************************/
		public CScheduleData(CScheduleData data)
		{
			// The fields start null here, so f_SetData creates a new ExcuteAdminInfo for the copy;
			// m_Resources is not assigned on this path and stays null.
			f_SetData(data);
		}

/**********************************************************/
/*	‡ —             				 					  */
/*	ÃÞ°À¸ÄÞÌâÞº°Ù»¯Ä¸Æ°šÃÞ°À¾ÝÌÞ×¸ÄÆÀ°×•ÛŽ‚µ	  */
/*		‚Ü‚·B												  */
/**********************************************************/
		public CScheduleData()
		{
			//‚±‚±‚ðƒ {ƒ^ƒ“‚ÉÚÝ¸ÛÌÞÝ‚É‚¨‚¢‚ÄüƒAƒ‰ƒ“ÄÞ×Ûëß½Î³‚ÌÄÞ–³B
			// ÚÝ¸ÛÌÞÝÞ×‹Ä¶¸ÄÌÞÝ½ÄÜ‚½‚ÍÊÅ°¸ÞÚÝ¸ÛÌÞÝ¶°½Ï‚©‚ç“ü¸«‚Ü‚¹‚ñB
			m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");

			m_TargetType = TARGET_TYPE.TT_GROUP;
			// The localized all-projectors name from the PcCtlUtPro4Res resources;
			// CScheduleManager compares against this same string to select every schedule.
			m_strTargetName = m_Resources.GetString("GroupTreeAllProjectors");
			m_Function = FUNCTION_ID.FID_POWERON;
			m_InputTerminal = INPUTTERMINAL_ID.IID_COMPUTER1;
			m_DurationType = DURATION_TYPE.DT_DAYOFWEEK;

			// Start, finish and time all default to one hour from now, so a new entry points to a
			// moment that has not yet passed.
			m_dtStartDay = System.DateTime.Now.AddHours(1);
			m_dtFinishDay = System.DateTime.Now.AddHours(1);
			m_tsTime = System.DateTime.Now.AddHours(1).TimeOfDay;

			// The DayOfWeek of the hour-ahead moment picks the single bit. For example, a
			// Wednesday gives 1 << 3 = 8 = DBIT_WEDNESDAY. Near midnight, the hour ahead can fall
			// on the next day.
			m_bytDayOfWeekBits = (byte)(1 << (int)(System.DateTime.Now.AddHours(1).DayOfWeek));

			m_blnEnable = true;
			m_blnUseFinishDay = false;
			m_strComment = "";
			m_stStatus = STATUS_TYPE.ST_UNEXECUTION;		
			m_ExcuteAdminInfo = new CScheduleExcuteAdminInfo();
		}

/**********************************************************/
/*	Žp¨ 						 							  */
/*		•s—v‚È×®Üº°Ù‚ð–¾Ž¦‚µ‚Ä‰ð•ú‚·‚é	  */
/**********************************************************/
		/// <summary>
		/// •s—v‚É‚È‚Á‚½ƒŠƒ\[ƒX‚ð”jŠü‚µ‚Ü‚·B
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
		public void Dispose()
		{
			Dispose(true);
			// “Æ©‚ÉŒÄ‚Ño‚µ‚Ü‚·Bª•iˆ—‚EVisual Studio ‚É‚Í•K—v‚Å‚·B
			GC.SuppressFinalize(this);
		}

/**********************************************************/
/*	‡— 													  */
/*		í¯Ì×ÝÃÞ°À¾ÝÌÞ×¸ÄÆ°ÌŽóœ¾ÙÅ°²¼®ÝÛÝÃÞ°–“À°²  */
/**********************************************************/
		public void f_SetData(CScheduleData data)
		{
			this.m_TargetType = data.m_TargetType;
			this.m_strTargetName = data.m_strTargetName;
			this.m_Function = data.m_Function;
			this.m_InputTerminal = data.m_InputTerminal;
			this.m_DurationType = data.m_DurationType;
				
			this.m_dtStartDay = data.m_dtStartDay;
			this.m_dtFinishDay = data.m_dtFinishDay;
			this.m_tsTime = data.m_tsTime;

			this.m_bytDayOfWeekBits = data.m_bytDayOfWeekBits;

			this.m_blnEnable = data.m_blnEnable;
			this.m_blnUseFinishDay = data.m_blnUseFinishDay;
			this.m_strComment = data.m_strComment;
			this.m_stStatus = data.m_stStatus;
			// Execution tracking is not copied from data. The existing object, or a new one when
			// there is none as in the copy constructor, is reset by InitAdminInfo, which disposes
			// its entries and sets the status back to unexecuted.
			if(m_ExcuteAdminInfo == null)
			{
				m_ExcuteAdminInfo = new CScheduleExcuteAdminInfo();
			}
			m_ExcuteAdminInfo.InitAdminInfo();
		}

	}
}
