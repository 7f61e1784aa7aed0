/*
 * Loads and saves the no-operating dates as the multi-string value Days, one decimal day offset
 * per entry. Read and Write in the main part of the class open the NoOperatingDate subkey and hand
 * it to these two methods.
 */
using System;
using System.Collections;
using Microsoft.Win32;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The settings store's part for the no-operating dates, kept apart because it needs
	/// CNoOperatingDate: the value Days of ...\NoOperatingDate holds their day offsets.
	/// </summary>
	public partial class CPcCtlUtPro4Reg
	{
		private CNoOperatingDate m_nodNoOperatingDate = new CNoOperatingDate();

		public CNoOperatingDate NoOperatingDate
		{
			get { return m_nodNoOperatingDate; }
			set { m_nodNoOperatingDate = value; }
		}

		partial void f_ReadNoOperatingDate(RegistryKey key)
		{
			// A missing key, or a Days value of another kind, keeps the current set; a stored list
			// replaces it whole, skipping entries that are not integers.
			string[] strDays = (key == null) ? null : key.GetValue("Days") as string[];
			if (strDays != null)
			{
				CNoOperatingDate nod = new CNoOperatingDate();
				foreach (string strDay in strDays)
				{
					int intDay;
					if (int.TryParse(strDay, out intDay))
					{
						nod.Add(intDay);
					}
				}
				m_nodNoOperatingDate = nod;
			}
			else if (m_nodNoOperatingDate == null)
			{
				m_nodNoOperatingDate = new CNoOperatingDate();
			}
		}

		partial void f_WriteNoOperatingDate(RegistryKey key)
		{
			if (m_nodNoOperatingDate == null)
			{
				return;
			}
			ArrayList arrDays = new ArrayList();
			// Each key is written as its decimal text, for Read's int.TryParse to take back.
			foreach (object objDay in m_nodNoOperatingDate.Data.Keys)
			{
				arrDays.Add(Convert.ToInt32(objDay).ToString());
			}
			key.SetValue("Days", (string[])arrDays.ToArray(typeof(string)), RegistryValueKind.MultiString);
		}
	}
}
