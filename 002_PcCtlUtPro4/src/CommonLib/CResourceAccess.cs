using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace CommonLib
{
	/// <summary>
	/// Reads the strings of one resource set embedded in the program (for example
	/// "PcCtlUtPro4Res" reads PcCtlUtPro4Res.resources) in the UI culture.
	/// </summary>
	public class CResourceAccess : IDisposable
	{
		private ResourceManager m_ResourceManager;
		private CultureInfo m_Culture;

		/// <param name="baseName">the set's base name, which is its logical name without
		/// ".resources"</param>
		public CResourceAccess(string baseName)
		{
			m_ResourceManager = new ResourceManager(baseName, Assembly.GetExecutingAssembly());
			InitCulture();
		}

		/// <summary>
		/// Takes the current UI culture again, after the language has changed.
		/// </summary>
		public void InitCulture()
		{
			m_Culture = CultureInfo.CurrentUICulture;
		}

		/// <summary>
		/// Returns the text of a key. It never throws: a missing key, a missing set or a disposed
		/// object give the key itself, so callers that format or show the text keep working.
		/// </summary>
		public string GetString(string key)
		{
			try
			{
				return m_ResourceManager.GetString(key, m_Culture) ?? key;
			}
			catch (Exception)
			{
				return key;
			}
		}

		public void Dispose()
		{
			if (m_ResourceManager != null)
			{
				m_ResourceManager.ReleaseAllResources();
			}
		}
	}
}
