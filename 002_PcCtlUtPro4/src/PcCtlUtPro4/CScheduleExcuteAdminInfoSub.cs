/*
 * Holds one projector's execution status and two counters for one schedule run. IsRetryMax and
 * IsRetryTime compare those counters against fixed limits, and InitStatus returns the object to
 * its constructed state.
 */
using System;

namespace PcCtlUtPro4
{
	/// <summary>
	/// CScheduleExcuteAdminInfoSub2 ‚Ì äT 	¾Å‚·B
	/// </summary>
	public class CScheduleExcuteAdminInfoSub : IDisposable
	{
		public enum EXCUTE_STATUS
		{
			EX_NOACTION		= 5,
			EX_ERROR			= 4,
			EX_SUCCESS		= 3,
			EX_RETRY			= 2,
			EX_PROCESSING	= 1,
			EX_UNEXECUTION	= 0
		};
		/// <summary>
		/// IsRetryMax is true once Retry reaches 2, and IsRetryTime is true once RetryCounter
		/// reaches 3. Nothing in this class increments either counter, so callers raise them
		/// through the properties.
		/// </summary>
		public const int EXCUTE_RETRY_MAX = 2;
		public const int EXCUTE_RETRY_TIME = 3;
		//Â s ó Â
		protected EXCUTE_STATUS m_Status;
		//Š®—¹‚·‚é‚Ü‚Åƒfƒ‹ƒ^
		protected int m_Retry;
		//Š®—¹‚·‚é‚Ü‚Å‚Ì‹–—eŽžŠÔƒJƒEƒ“ƒ^
		protected int m_RetryCounter;
		public EXCUTE_STATUS Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
			}
		}
		public int Retry
		{
			get
			{
				return m_Retry;
			}
			set
			{
				m_Retry = value;
			}
		}
		public int RetryCounter
		{
			get
			{
				return m_RetryCounter;
			}
			set
			{
				m_RetryCounter = value;
			}
		}

		public CScheduleExcuteAdminInfoSub()
		{
			m_Status = EXCUTE_STATUS.EX_UNEXECUTION;
			m_Retry = 0;
			m_RetryCounter = 0;
		}

		/// <summary>
		/// Sets the same values as the constructor, so a reset object cannot be told apart from a
		/// new one.
		/// </summary>
		public void InitStatus()
		{
			m_Status = EXCUTE_STATUS.EX_UNEXECUTION;
			m_Retry = 0;
			m_RetryCounter = 0;
		}

		public bool IsRetryMax()
		{
			return (m_Retry >= EXCUTE_RETRY_MAX);
		}
		public bool IsRetryTime()
		{
			return (m_RetryCounter >= EXCUTE_RETRY_TIME);
		}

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
	}
}
