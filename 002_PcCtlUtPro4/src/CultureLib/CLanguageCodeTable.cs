using System;
using System.Globalization;
using System.Threading;

namespace CultureLib
{
	/// <summary>
	/// The languages the program knows, the one in use, and the UI culture that goes with it.
	/// </summary>
	public class CLanguageCodeTable
	{
		/// <summary>
		/// Language codes. The numbers carry no meaning; CProfile maps them with a switch.
		/// </summary>
		public enum LANGUAGE_CODE
		{
			LC_ENGLISH = 0,
			LC_JAPANESE,
			LC_CHINESE,
			LC_GERMAN,
			LC_FRENCH,
			LC_ITALIAN,
			LC_SPANISH,
			LC_SWEDISH,
			LC_FINNISH,
			LC_NORWEGIAN,
			LC_DUTCH,
			LC_TURKISH,
			LC_POLISH,
			LC_RUSSIAN,
			LC_GREEK,
			LC_KOREAN,
			LC_HUNGARIAN,
			LC_PORTUGUESE,
			LC_CZECH,
			LC_ARABIC,
			LC_DANISH,
		}

		/// <summary>
		/// Two-letter ISO 639-1 code of each language, in LANGUAGE_CODE order. It is both the
		/// argument that selects the language and the base of its culture name.
		/// </summary>
		private static readonly string[] s_strIsoCodes =
		{
			"en", "ja", "zh", "de", "fr", "it", "es", "sv", "fi", "no", "nl",
			"tr", "pl", "ru", "el", "ko", "hu", "pt", "cs", "ar", "da",
		};

		/// <summary>
		/// UI culture of each language, in LANGUAGE_CODE order ("no" alone is not a culture on
		/// every runtime, so Norwegian uses Bokmal).
		/// </summary>
		private static readonly string[] s_strCultureNames =
		{
			"en", "ja", "zh-CN", "de", "fr", "it", "es", "sv", "fi", "nb-NO", "nl",
			"tr", "pl", "ru", "el", "ko", "hu", "pt", "cs", "ar", "da",
		};

		private LANGUAGE_CODE m_lcCurrentLanguageCode = LANGUAGE_CODE.LC_ENGLISH;

		/// <summary>The language in use; English until something sets it.</summary>
		public LANGUAGE_CODE CurrentLanguageCode
		{
			get { return m_lcCurrentLanguageCode; }
			set { m_lcCurrentLanguageCode = value; }
		}

		/// <summary>
		/// Sets the language from a command-line value: a two-letter code such as "en" or "ja",
		/// in any case, optionally followed by a region ("ja-JP", "zh_CN").
		/// </summary>
		/// <param name="strArg">the value, or null when no language was given</param>
		/// <returns>0 when the language was set; -1 for null, empty or unknown values, leaving
		/// the current language as it was</returns>
		public int SetLanguageCodeByArg(string strArg)
		{
			if (string.IsNullOrEmpty(strArg))
			{
				return -1;
			}
			string strCode = strArg.Trim().ToLowerInvariant();
			int intPos = strCode.IndexOfAny(new char[] { '-', '_' });
			if (intPos >= 0)
			{
				strCode = strCode.Substring(0, intPos);
			}
			int intIndex = Array.IndexOf(s_strIsoCodes, strCode);
			if (intIndex < 0)
			{
				return -1;
			}
			m_lcCurrentLanguageCode = (LANGUAGE_CODE)intIndex;
			return 0;
		}

		/// <summary>
		/// Makes the culture of CurrentLanguageCode the UI culture of this thread and the default
		/// UI culture of threads started later, so that resource look-ups on worker threads use it
		/// too.
		/// </summary>
		public void SetCulture()
		{
			CultureInfo ci = new CultureInfo(s_strCultureNames[(int)m_lcCurrentLanguageCode]);
			Thread.CurrentThread.CurrentUICulture = ci;
			CultureInfo.DefaultThreadCurrentUICulture = ci;
		}
	}
}
