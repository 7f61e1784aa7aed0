using System;
using System.Collections;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The date is held boxed as ValueType; callers must store a DateTime for day offsets to be
	/// computed.
	/// </summary>
	public class CNoOperatingDateData
	{
		public System.ValueType Date
		{
			get {return m_dtDate;}
			set {m_dtDate = value;}
		}
		/// <summary>
		/// Days from 2000-01-01 to the date, the time of day left out.
		/// </summary>
		public int DayOffset
		{
			get {return (((System.DateTime)m_dtDate).Date - new System.DateTime(2000,1,1)).Days;}
		}

		protected System.ValueType m_dtDate;
	}

	public partial class CNoOperatingDate : IDisposable
	{
		public SortedList Data
		{
			get {return m_colNoOperatingDate;}
		}

		protected SortedList m_colNoOperatingDate;
		/// <summary>
		/// One flag per day from 2000-01-01 to 2050-12-31, indexed by day offset, giving
		/// constant-time lookup alongside the sorted list.
		/// </summary>
		protected bool[] m_blnNoOperatingDateSearchList;

		public CNoOperatingDate (CNoOperatingDate nod)
		{
			SortedList wkColNoOperatingDate = nod.m_colNoOperatingDate;
			// Shallow copy: the list is new but the CNoOperatingDateData entries are shared with
			// the source.
			m_colNoOperatingDate = new SortedList(wkColNoOperatingDate);
			m_blnNoOperatingDateSearchList = (bool[])nod.m_blnNoOperatingDateSearchList.Clone();
		}

		public CNoOperatingDate ()
		{
			m_colNoOperatingDate = new SortedList();

			System.DateTime wkDateMax = new System.DateTime(2050,12,31); 
			System.DateTime wkDateMin = new System.DateTime(2000,1,1); 
			// 2000-01-01 to 2050-12-31 spans 18627 days, so with the end day included the array
			// holds 18628 flags, offsets 0 to 18627.
			TimeSpan wkTs = new TimeSpan(wkDateMax.Ticks - wkDateMin.Ticks);
			m_blnNoOperatingDateSearchList = new bool[wkTs.Days + 1];
		}

		// Use C# destructor syntax for finalization code.
		~CNoOperatingDate ()
		{
			// Simply call Dispose(false).
			Dispose (false);
			m_blnNoOperatingDateSearchList = null;
		}
		// Implement IDisposable.
		public void Dispose ()
		{
			Dispose (true);
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize (this);
			m_blnNoOperatingDateSearchList = null;
		}


		public void Add(int intDayOffset)
		{
			System.ValueType wkDateTime = ToDateTime(intDayOffset);
			Add (wkDateTime);
		}

		/// <summary>
		/// Duplicates are ignored. An offset outside the flag range reads as not set, so it passes
		/// this check and then throws on the array write below.
		/// </summary>
		public void Add(System.ValueType dtNoOperatingDate)
		{
			if (IsNoOperatingDate (dtNoOperatingDate) == false)
			{
				CNoOperatingDateData dt = new CNoOperatingDateData();
				dt.Date = dtNoOperatingDate;
				m_colNoOperatingDate.Add (dt.DayOffset, dt);
				m_blnNoOperatingDateSearchList[dt.DayOffset] = true;
			}
		}
		public void Remove(int intDayOffset)
		{
			// Removing an absent offset leaves the list unchanged, but an offset outside the flag
			// range throws on the array write.
			m_colNoOperatingDate.Remove (intDayOffset);
			m_blnNoOperatingDateSearchList[intDayOffset] = false;
		}
		public bool IsNoOperatingDate(int intDayOffset)
		{
			// Out-of-range offsets, including negatives, count as normal operating days instead of
			// throwing.
			if (intDayOffset >= 0 && intDayOffset < m_blnNoOperatingDateSearchList.Length)
			{
				return m_blnNoOperatingDateSearchList[intDayOffset];
			}
			else
			{
				return false;
			}
		}
		
		protected virtual void Dispose (bool disposing)
		{
			if (disposing == true)
			{
				// Release disposable objects used by this instance.
				m_blnNoOperatingDateSearchList = null;
			}
			// Release unmanaged resources. If disposing is false, 
			// only the following code is executed. 
		}
	}
}
