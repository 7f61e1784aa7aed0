/*
 * Tracks the progress of one schedule run across its target projectors. m_Detailes maps an int
 * CommId to a CScheduleExcuteAdminInfoSub that holds that projector's execution status.
 * IsTergetPjCompleted answers for one CommId and IsExcuteScheduleCompleted for the whole run.
 * InitAdminInfo, also called from both Dispose branches, disposes and drops every entry so the
 * object can be reused.
 */
using System;

namespace PcCtlUtPro4
{
	/// <summary>
	/// CScheduleExcuteAdminInfo ‚Ì äT Ž¾Å‚·B
	/// </summary>
	public class CScheduleExcuteAdminInfo : IDisposable
	{
		/// <summary>
		/// Ž¾s ó Â
		/// </summary>
		public enum EX_STATUS
		{ ST_COMPLETED = 2, ST_PROCESSING = 1, ST_UNEXECUTION = 0 };
		//Ž¾s ó Â
		protected EX_STATUS m_ExStatus;
		//Ž¾úÚ½ÄÚÙÄÞ×ÌßªÄ×½ —ˆÊ¯Ä(I—¹‚µ‚Ä‚¢‚é“s“xžÆÀ°VÞ‚·‚é)
		//<key="CommId" value="CScheduleExcuteAdminInfoSub">
		protected System.Collections.SortedList m_Detailes;
		public EX_STATUS ExStatus
		{
			get
			{
				return m_ExStatus;
			}
			set
			{
				m_ExStatus = value;
			}
		}
		public System.Collections.SortedList Detailes
		{
			get
			{
				return m_Detailes;
			}
			set
			{
				m_Detailes = value;
			}
		}

/**********************************************************/
/*	‡— 						 							  */
/*		    ComIdðÊÆÂß•ÊÌßÄÞÏ°ÀÚ°•ð‘Î‚Ìˆó‚É•ÛŽ‚·‚é	  */
/*		    s–È——Žžˆ—ó‹µÛ‚·	 										  */
/*		ÐÒÀ ³â°ð¼Òµ­ÄÞÜ‚è¬¼Ý¾Ù‚·‚é                           */
/**********************************************************/
		public CScheduleExcuteAdminInfo()
		{
			m_ExStatus = EX_STATUS.ST_UNEXECUTION;
			// Keys must be int CommId values, because IsTergetPjCompleted looks them up with an
			// int; mixing key types makes the SortedList comparisons throw.
			m_Detailes = new System.Collections.SortedList();
		}

/**********************************************************/
/*	Žp¨ 						 							  */
/*		•s—v‚ÈCScheduleExcuteAdminInfoSub‚ð‰ð•ú‚·‚é	  */
/**********************************************************/
		/// <summary>
		/// •s—v‚É‚È‚Á‚½ƒŠƒ\[ƒX‚ð”jŠü‚µ‚Ü‚·B
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				InitAdminInfo();
			}
			else
			{
				InitAdminInfo();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			// “Æ©‚ÉŒÄ‚Ño‚µ‚Ü‚·Bª•iˆ—‚EVisual Studio ‚É‚Í•K—v‚Å‚·B
			GC.SuppressFinalize(this);
		}


/**********************************************************/
/*	‡— 													  */
/*		ÐÛÆ¸ÄúÚ½Ä°ÌßÅ°Ìß×ÝÃÞ°À°•ð‰Šú‰»‚·‚é			  */
/**********************************************************/
		public void InitAdminInfo()
		{
			m_ExStatus = EX_STATUS.ST_UNEXECUTION;
			foreach(CScheduleExcuteAdminInfoSub clsDetail in m_Detailes.Values)
			{
				clsDetail.Dispose();
			}
			m_Detailes.Clear();
		}

/**********************************************************/
/*	‡— 						 							  */
/*		comIdÌßÄÞÏ°ÀÚ°•ªÐÛÆ¸ÄúÚ½ÄÏÝÄÞÜÜ‚©‚ð’² ×‚é	  */
/**********************************************************/
		public bool IsTergetPjCompleted(int CommId)
		{
			CScheduleExcuteAdminInfoSub clsSub = null;
			int Index;
			bool blnRtn = false;

			// IndexOfKey gives -1 when the CommId has no entry, so an unknown projector reads as
			// not completed.
			Index = m_Detailes.IndexOfKey(CommId);
			if(0 <= Index)
			{
				clsSub = (CScheduleExcuteAdminInfoSub)m_Detailes.GetByIndex(Index);
				if(null != clsSub)
				{
					switch(clsSub.Status)
					{
						// Success, error and no-action all count as finished; unexecuted,
						// processing and retry leave the result false.
						case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_SUCCESS:
						case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_ERROR:
						case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_NOACTION:
							blnRtn = true;
							break;
					}
				}
			}
			return blnRtn;
		}

/**********************************************************/
/*	‡— 						 							  */
/*		Ðß¼ÞÙ°ÙÊÞÝÄÞÐ¯Ä° š•ÊÌŽÀsó‹µÍ­Ä—¹Ò°²  */
/*		ØÂÝÄÞÜÜ‚©‚ð’²‚×‚é							  	  */
/**********************************************************/
		public unsafe bool IsExcuteScheduleCompleted(int* RsltSts)
		{
			// Starts as completed and successful, so an empty list returns true with ST_COMPLETED
			// (1).
			bool	blnRtn = true;
			CScheduleData.STATUS_TYPE	wStatus = CScheduleData.STATUS_TYPE.ST_COMPLETED;

			foreach(CScheduleExcuteAdminInfoSub clsSub in m_Detailes.Values)
			{
				switch(clsSub.Status)
				{
					// Any error or no-action marks the whole run ST_FAILED, but the scan goes on,
					// since a later entry may still be running.
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_ERROR:
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_NOACTION:
						wStatus = CScheduleData.STATUS_TYPE.ST_FAILED;
						break;
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_SUCCESS:
						break;
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_UNEXECUTION:
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_PROCESSING:
					// Unexecuted, processing, retry or any other status means the run is still
					// going, so the loop stops and RsltSts is left untouched. For example,
					// {SUCCESS, ERROR} returns true with 2 (ST_FAILED), while {SUCCESS, RETRY}
					// returns false.
					default:
						blnRtn = false;
						break;
				}
				if(false == blnRtn)
				{
					break;
				}
			}
			// RsltSts must point at writable int memory; it is written only when true is returned.
			if(true == blnRtn)
			{
				*RsltSts = (int)wStatus;
			}
			return blnRtn;
		}

	}
}
