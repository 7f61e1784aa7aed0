/*
 * Owns the list of schedule entries, keyed by UInt32. f_AddSchedule adds only while there are
 * fewer than 1000 entries overall and fewer than 1000 for that target name. f_AddExpandSchedule
 * adds to the same list under looser limits of 7000 overall and 420 per target, and takes its key
 * from the list count. The read methods filter the list by target name, by group or projector
 * membership, or by a given moment. They either return entries under their original keys or pass
 * each enabled entry to f_ExpandSchedules to fill a new list.
 */
using System;
using System.Collections;


namespace PcCtlUtPro4
{
	/// <summary>
	/// CScheduleManager ‚Ì äT Ž¾Å‚·B
	/// </summary>
	public partial class CScheduleManager : IDisposable
	{
		//ÜºÞÙŽg×pŒÂÚÝÀ°•ÝÃÞÈÝæ°
		public const int SCHEDULECOUNT_MAX = 1000;
		//1ÀÛÞ¯Ä“–‚½‚èÌŒÂÚÝÀ°•
		public const int SCHEDULECOUNT_ONETARGETMAX = 1000;

		//ÜºÞÙÃÞ°À¾ÝÌÞ×¸ÄKeyŽžÆÌÞÌß½È°ÃÞ
		public const int SCHEDULEKEYBIT_HOUR = 6;
		public const int SCHEDULEKEYBIT_MINUTE = 0;
		//ÜºÞÙÃÞ°À¾ÝÌÞ×¸ÄKeyÃÞÞ¸ÌÞ‰Â”Û
		public const int SCHEDULEKEYBIT_ENABLE = 11;
		//~¯Ä‚ÅÝÂÄÌ×Ù½ÄÞ¾ÝÏÄÞñÝ½Ú×°ž³ž­²¸ÁØÂÝÄÞÜÜÍÌÞ×¸Ä¿°ÄÞ‚·‚é
		public const int SCHEDULE_EXPAND_COUNT_MAX = SCHEDULECOUNT_MAX * 7;
		/// <summary>
		/// SCHEDULE_EXPAND_COUNT_MAX is 1000 × 7 = 7000.
		/// </summary>
		public const int SCHEDULE_EXPAND_COUNT_ONETARGETMAX = 420;
		//ÜºÞÙÃÞ°À¾ÝÌÞ×¸ÄÊÞÀèÇ°ÌÞ
		//<CScheduleData>
		// ’Ç‰Á ‚©‚ç‚Ü‚ÅŠO•”‚Ì‚à‚Ì
		protected System.Collections.SortedList m_colScheduleData;
		protected CommonLib.CResourceAccess m_Resources;
		public System.Collections.SortedList ScheduleData
		{
			get
			{
				return m_colScheduleData;
			}
			set
			{
				m_colScheduleData = value;
			}
		}

		/// <summary>
		/// Copies each schedule through the CScheduleData copy constructor, so every copy has reset
		/// execution tracking. The copies are renumbered 0, 1, 2 … in the source's key order, so
		/// the original keys are not kept and the 1000 limits are not checked.
		/// </summary>
		public CScheduleManager( CScheduleManager data )
		{
			m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");

			m_colScheduleData = new System.Collections.SortedList();

			foreach( CScheduleData clsData in data.m_colScheduleData.Values )
			{
				CScheduleData clsNewData = new CScheduleData( clsData );
				this.m_colScheduleData.Add( f_MakeScheduleKey( this.m_colScheduleData, false ), clsNewData );
			}
			return;
		}

/**********************************************************/
/*	‡— 						 							  */
/*		ÜºÞÙÃÞ°À¾ÝÌÞ×¸ÄÅ°š«ÀÞ¹Æ³°ù½ÀÞÝ½ÄÞÝ¾¯Ä—“Á­»ù·À*/
/**********************************************************/
		public CScheduleManager()
		{
			//‚±‚±‚ðƒ {ƒ^ƒ“‚ÉÚÝ¸ÛÌÞÝ‚É‚¨‚¢‚ÄüƒAƒ‰ƒ“ÄÞ×Ûëß½Î³‚ÌÄÞ–³B
			// ÚÝ¸ÛÌÞÝÞ×‹Ä¶¸ÄÌÞÝ½ÄÜ‚½‚ÍÊÅ°¸ÞÚÝ¸ÛÌÞÝ¶°½Ï‚©‚ç“ü¸«‚Ü‚¹‚ñB
			m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");

			m_colScheduleData = new System.Collections.SortedList();
		}

/**********************************************************/
/*	Žp¨ 						 							  */
/*		•s—v‚È×®Üº°Ù‚ð–¾Ž¦—“Á­»ù·ÀÞ‚·‚é  */
/**********************************************************/
		/// <summary>
		/// •s—v‚É‚È‚Á‚½ƒŠƒ\[ƒX‚ð”jŠü‚µ‚Ü‚·B
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				IDisposable disposable = m_colScheduleData as IDisposable;
				if(null != disposable)
				{
					disposable.Dispose();
				}
			}
			else 
			{
				IDisposable disposable = m_colScheduleData as IDisposable;
				if(null != disposable)
				{
					disposable.Dispose();
				}
			}
		}
		public void Dispose()
		{
			Dispose(true);
			// “Æ©‚ÉŒÄ‚Ño‚µ‚Ü‚·Bª•iˆ—‚EVisual Studio ‚É‚Í•K—v‚Å‚·B
			GC.SuppressFinalize(this);
		}

		
		/// <summary>
		/// ŽŸ‚É ×²Ä¸×¸Ì×‰Â”Û¯ÀfÝÄÞßÏÎÝÀfÞÝœác§½¸ÄÜÜÍœáß¼÷½‚Ì×‰Â”Û¿½ÏðÀ°Ï¾
		/// </summary>
		/// <param name="data"></param>
		/// <param name="EmptyCheck"></param>
		/// <returns></returns>
		protected UInt32 f_MakeScheduleKey( SortedList data, bool EmptyCheck )
		{
			UInt32 ulKey;
			// Keys {0,1} give 2 straight away. Keys {0,1,3} (Count 3 taken) and {0,2} (Count 2
			// taken) fall into the search and give 2 and 1. Keys {0,5} give 2, not 1, because
			// Count is free. When all of 0..999 are taken, the loop ends at 1000.
			if(true == EmptyCheck || data.ContainsKey((UInt32)data.Count))
			{
				for(ulKey = 0; ulKey < SCHEDULECOUNT_MAX; ulKey++)
				{
					if( false == data.ContainsKey(ulKey) )
					{
						break;
					}
				}
			}
			else
			{
				// Count is free while keys are exactly 0..Count-1. After a removal it can be taken,
				// and then the search above gives the lowest free key.
				ulKey = (uint)data.Count;
			}
			return ulKey;
		}

		/// <summary>
		/// Group schedules match only when their TargetName equals strTarget. Projector schedules
		/// match when their TargetName is one of the strings in GrpPjList, which must then be
		/// non-null; strTarget is not used for them.
		/// </summary>
		protected bool f_IsTargetScheduleData(CScheduleData data, string strTarget, ArrayList GrpPjList)
		{
			bool blnRtn = false;
			if(data.TargetType == CScheduleData.TARGET_TYPE.TT_GROUP)
			{
				if(data.TargetName == strTarget)
				{
					blnRtn = true;
				}
			}
			else if(data.TargetType == CScheduleData.TARGET_TYPE.TT_PROJECTOR)
			{
				for(int nIndex = 0; nIndex < GrpPjList.Count; nIndex++)
				{
					if(data.TargetName == (string)GrpPjList[nIndex])
					{
						blnRtn = true;
						break;
					}
				}
			}
			return blnRtn;
		}
		
		/// <summary>
		/// Œ»s“_‚æ‚èÌß¸•WŒ½Ú³ÌžÝÃÞ°^üƒÎÞ×ÝÀ°‚ÉŠY“–‚·‚éƒŒ_Ÿ°Ñ¼®Ý‚ð$­»I‚¾‚P 
		/// </summary>
		/// <param name="strTarget"></param>
		protected bool f_IsMaxExpandSchedule( string strTarget )
		{
			// The comparisons are strict, so exactly 7000 entries overall or 420 for one target
			// still return false; only 7001 or 421 return true.
			if( m_colScheduleData.Count > SCHEDULE_EXPAND_COUNT_MAX )
			{
				return true;
			}
			else if( this.f_GetSchedulesCount( strTarget ) > SCHEDULE_EXPAND_COUNT_ONETARGETMAX )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// ŽŸ‚É ×²Ä¸×¸Ì×‰Â”Û¯ÀfÝÄÞßÏÎÝÀfÞÝœác§½¸ÄÜÜÍœáß¼÷½‚Ì×‰Â”Û¿½ÏðÀ°Ï¾
		/// </summary>
		/// <param name="colList"></param>
		/// <param name="EmptyCheck"></param>
		/// <returns></returns>
		protected UInt32 f_MakeExpandScheduleKey( SortedList colList, bool EmptyCheck )
		{
			UInt32 ulKey;
			// With EmptyCheck, the lowest free key below 7000 is used. Otherwise the key is Count
			// with no collision check, which avoids duplicates only while the keys are exactly
			// 0..Count-1.
			if(true == EmptyCheck)
			{
				for(ulKey = 0; ulKey < SCHEDULE_EXPAND_COUNT_MAX; ulKey++)
				{
					if( false == colList.ContainsKey(ulKey) )
					{
						break;
					}
				}
			}
			else
			{
				ulKey = (uint)colList.Count;
			}
			return ulKey;
		}
		/// <summary>
		///  ×Ý¸Ä³°ù½ÀÞÝ¯ÀfÝÄÞ×ÝÀ°—”Œ¾³²İÄÞ›ÐÛ·°ªÐÛÆ¸ÄúÚ½ÄÍÝÃÞ°Ùˆ×ßÝÀºªÜººìŠ·°Ý¼¾Ù
		///  ÐÛÆ¸ÄúÚ½Ä‰Â”Û“_¬³(PC)ž²¾³²İÄÞ×ÅÆÝÀèÜÏÝºÞ×ÝªðñÝ½Ä•ÛÃÞØÖÀ°Ï¡ 
		/// </summary>
		/// <param name="strTarget"></param>
		/// <param name="EqualSign"></param>
		/// <returns></returns>
		public bool f_IsMaxSchedule(string strTarget, bool EqualSign)
		{
			// EqualSign true asks whether the list is full, and false asks whether it is over the
			// limit. With exactly 1000 entries, the first returns true and the second false.
			if(true == EqualSign)
			{
				if(this.m_colScheduleData.Count >= SCHEDULECOUNT_MAX )
				{
					return true;
				}
				else if( this.f_GetSchedulesCount( strTarget ) >= SCHEDULECOUNT_ONETARGETMAX )
				{
					return true;
				}
			}
			else
			{
				if(this.m_colScheduleData.Count > SCHEDULECOUNT_MAX )
				{
					return true;
				}
				else if( this.f_GetSchedulesCount( strTarget ) > SCHEDULECOUNT_ONETARGETMAX )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ×Ý¸Ä³°ù½ÀÞÝ¯ÀfÝÄÞSortedList“–‚É³°ù½ÀÞÝÃÞ°À¾ÝÌÞ×¸ÄÆÀ°Ê¾½ÄÞ
		/// </summary>
		/// <param name="data"></param>
		/// <param name="EmptyCheck">“]ÙË¯ÀfÝÄÞ½ÄÀ—ÀÞ²¸ÄÜÜÍÌ—‚¶ÞÆ±»¯Ä</param>
		public void f_AddSchedule(CScheduleData data, bool EmptyCheck)
		{
			string strTarget = data.TargetName;
			// The list stops at 1000 entries. When at the limit, nothing is added and no error is
			// reported.
			if( this.m_colScheduleData.Count < SCHEDULECOUNT_MAX )
			{
				// The per-target count comes from f_GetSchedulesCount by exact TargetName.
				// EmptyCheck true makes f_MakeScheduleKey take the lowest free key instead of
				// Count.
				if( this.f_GetSchedulesCount( strTarget ) < SCHEDULECOUNT_ONETARGETMAX )
				{
					m_colScheduleData.Add( f_MakeScheduleKey( m_colScheduleData, EmptyCheck ), data );
				}
			}
		}

		/// <summary>
		/// ÜºÞÙ³°ù½ÀÞÝ—×ÝÀ°Œ­ÇÀÛ
		/// </summary>
		/// <param name="ulKey"></param>
		public void f_RemoveSchedule( UInt32 ulKey )
		{
			// An absent key gives index -1, and RemoveAt then throws ArgumentOutOfRangeException.
			// f_MakeScheduleKey handles the gap left behind.
			m_colScheduleData.RemoveAt( m_colScheduleData.IndexOfKey(ulKey) );
		}

		/// <summary>
		/// ÀÌ«²½ÄÞ³°ù½ÀÞÝ—List–¾³°ù½ÀÞÝ•Ô‚·
		/// </summary>
		/// <param name="strTarget"></param>
		/// <returns></returns>
		public System.Collections.SortedList f_GetSchedules(string strTarget)
		{
			System.Collections.SortedList clsNewList = new System.Collections.SortedList();

			// Matching is by exact TargetName, so group schedules are not found through their
			// projectors. The key is recovered through IndexOfValue, so the result keeps the
			// manager's keys.
			foreach(CScheduleData clsData in m_colScheduleData.Values)
			{
				if(clsData.TargetName == strTarget)
				{
					clsNewList.Add( m_colScheduleData.GetKey( m_colScheduleData.IndexOfValue(clsData) ), clsData);
				}
			}
			return clsNewList;
		}
		/// <summary>
		/// ÀÌ«²½ÄÞ“–ÏÝÄÞ³°ù½ÀÞÝ—List¢§ªÐÛÆ¸ÄúÚ½Ä(ŒÝÜÀLİÓÞ½Ü°¼®Ý‚Ìˆó)—“ªÆÅ°À
		/// </summary>
		/// <param name="strTarget"></param>
		/// <returns></returns>
		public System.Collections.SortedList f_GetExpandSchedulesAWeek(string strTarget, ArrayList GrpPjList, ValueType dtNow)
		{
			bool blnTarget;
			System.Collections.SortedList clsNewList = new System.Collections.SortedList();

			foreach(CScheduleData clsData in m_colScheduleData.Values)
			{
				//¼®Ý	³°ù½ÀÞÝ˜­ÕÖÍÏÈ³°ù½ÀÞÝ—£ÝË
				if(clsData.Enable == false)
				{
					continue;
				}

				// When strTarget is the localized all-projectors name, every enabled schedule is
				// taken without checking its target.
				if(strTarget == m_Resources.GetString("GroupTreeAllProjectors"))
				{
					blnTarget = true;
				}
				else
				{
					blnTarget = f_IsTargetScheduleData(clsData, strTarget, GrpPjList);
				}
				//TGÞ²Ì×Ìß°Ý¼®ÝÝÄÞ³°ù½ÀÞÝ‚Ì‚Ý˜­Õ
				if(true == blnTarget)
				{
					// f_ExpandSchedules receives dtNow, this schedule and clsNewList by ref, with
					// false for the DateUpdate flag that MakeExpandSchedules passes through from
					// its caller.
					f_ExpandSchedules(dtNow, clsData, ref clsNewList, false);
				}
			}
			return clsNewList;
		}

		/// <summary>
		///  Ö²¶²½ÐÛÆ¸ÄúÚ½Ä Ð¯¸ÀÌß°À—³°ù½ÀÞÝÃÞ°À¾ÝÌÞ×¸Ä¼ÀÝÂÞ¦°¼®ÝÝÄÞ–¾ÏÝÄÞŽwÀÊÞÙÃÞ°¿½ÏðÜº¯ÄÎÝÎß¹Ä¯ÀŽÀ
		///  ³°ù½ÀÞÝÐÎÝÀÞ¯Ä—“][Œݸ¸Ý·ºÞÝÉÙÆ°¼¿²Ù’†’†‚Ü‚è‚Ü‚·]
		/// </summary>
		/// <param name="dtDateTime"></param>
		/// <returns></returns>
		public System.Collections.SortedList GetSpecifiedDateTimeSchedule(ValueType dtDateTime)
		{
			System.Collections.SortedList clsNewList = new System.Collections.SortedList();

			foreach(CScheduleData clsData in m_colScheduleData.Values)
			{
				//¼®Ý	³°ù½ÀÞÝ˜­ÕÖÍÏÈ³°ù½ÀÞÝ—£ÝË
				if(clsData.Enable == false)
				{
					continue;
				}
				// Disabled schedules are never checked; matches keep their key from the manager's
				// list.
				if(true == f_IsSpecifiedDateTimeSchedule(clsData, dtDateTime))
				{
					//Ý¸ÄÃÞ°À¾ÝÌÞ×¸Ä˜­Õ
					clsNewList.Add( m_colScheduleData.GetKey( m_colScheduleData.IndexOfValue(clsData) ), clsData );
				}
			}
			return clsNewList;
		}

		/// <summary>
		/// ·°Ý¼¾Ù—³°ù½ÀÞÝÃÞ°À¾ÝÌÞ×¸ÄÆÀ°ÜºÞÙÃÞ°À¾ÝÌÞ×¸ÄÑÔ¼¬³ÔÂÎ®ÝÀÞ¯ÀüÔÀÞ¯³°ù½ÀÞÝÍ
		/// ¶¼éÈÝ×Ì×˜AÀßÝÀ
		/// </summary>
		public System.Collections.SortedList MakeExpandSchedules(ValueType dtNow, bool DateUpdate)
		{
			SortedList	clsSchedules = new SortedList();

			foreach(CScheduleData clsData in m_colScheduleData.Values)
			{
				//¼®Ý	³°ù½ÀÞÝ˜­ÕÖÍÏÈ³°ù½ÀÞÝ—£ÝË
				if(clsData.Enable == false)
				{
					continue;
				}
				//˜Am	Ð¯¸ÀÌß°À—³°ù½ÀÞÝ–ØÉâ°ÞŽ‚µ‚Ä–·°Ý¼®Ý—ÀÞ×°Ù‚·‚é
				f_ExpandSchedules(dtNow, clsData, ref clsSchedules, DateUpdate);
			}
			return clsSchedules;
		}

		/// <summary>
		/// ·°Ý¼¾Ù—  ÀÌ«²½ÄÞ“–ÏÝÄÞ³°ù½ÀÞÝ‚ðüÐÛÆ¸ÄúÚ½Ä(·°Ý¼®ÝÀÞ×°Ù½ÀÞÝÃÞ°À¾ÝÌÞ×¸Ä)ÆÀ°•Ô‚·
		/// </summary>
		/// <param name="strTarget"></param>
		/// <param name="GrpPjList"></param>
		/// <returns></returns>
		public System.Collections.SortedList GetExpandSchedulesTarget(string strTarget, ArrayList GrpPjList)
		{
			System.Collections.SortedList clsscheduleList = new System.Collections.SortedList();
			bool blnTarget = false;

			// Unlike f_GetExpandSchedulesAWeek, this includes disabled schedules and adds entries
			// as they are, without expanding them. Keys run 0, 1, 2 … in list order, because
			// clsscheduleList only grows through f_MakeExpandScheduleKey using Count.
			foreach(CScheduleData clsData in m_colScheduleData.Values)
			{
				if(strTarget == m_Resources.GetString("GroupTreeAllProjectors"))
				{
					blnTarget = true;
				}
				else
				{
					blnTarget = f_IsTargetScheduleData(clsData, strTarget, GrpPjList);
				}
				//TGÞ²Ì×Ìß°Ý¼®ÝÝÄÞ³°ù½ÀÞÝ‚Ì‚Ý˜­Õ
				if(true == blnTarget)
				{
					clsscheduleList.Add( this.f_MakeExpandScheduleKey(clsscheduleList , false) , clsData );
				}
			}

			return clsscheduleList;
		}
		/// <summary>
		/// ·°Ý¼¾Ù—  ×Ý¸Ä³°ù½ÀÞÝ¯ÀfÝÄÞ›ÇÞÀ°·°Ý¼®Ý—SortedList“–‚É³°ù½ÀÞÝÃÞ°À¾ÝÌÞ×¸ÄÆÀ°Ê¾½ÄÞ
		/// </summary>
		/// <param name="data"></param>
		public void f_AddExpandSchedule(CScheduleData data)
		{
			UInt32 ulKey;
			string strTarget = data.TargetName;
		
			// The limits are inclusive, so the add still happens at 7000 entries overall or 420
			// for the target; the list can reach 7001 and a target 421.
			if( this.m_colScheduleData.Count <= SCHEDULE_EXPAND_COUNT_MAX )
			{
				if( this.f_GetSchedulesCount( strTarget ) <= SCHEDULE_EXPAND_COUNT_ONETARGETMAX )
				{
					// The key is Count with no free-slot search; if that key already exists,
					// SortedList.Add throws ArgumentException.
					ulKey = (UInt32)m_colScheduleData.Count;
					m_colScheduleData.Add( ulKey, data );
				}
			}
		}

		/// <summary>
		/// ŽwÀÊÞÙ³°ù½ÀÞÝÌßÀÞÝÄÀÞ²¯Ä¸Æ°•Ô‚·
		/// </summary>
		/// <param name="strTarget"></param>
		/// <returns></returns>
		public int f_GetSchedulesCount(string strTarget)
		{
			int nCount = 0;
			// Counts exact TargetName matches only, enabled or not; an empty list or an unknown
			// name gives 0.
			foreach(CScheduleData clsData in m_colScheduleData.Values)
			{
				if(clsData.TargetName == strTarget)
				{
					nCount++;
				}
			}
			return nCount;
		}

	}
}
