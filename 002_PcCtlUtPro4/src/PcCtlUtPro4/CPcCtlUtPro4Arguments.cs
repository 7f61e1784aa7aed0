using System;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The program's command line. Switches start with '/' or '-' and are read in any case:
	/// "/lang:xx" picks the language (xx as CLanguageCodeTable.SetLanguageCodeByArg takes it, for
	/// example "/lang:ja"), "/bootimport" turns on the import-at-start option. Other arguments
	/// are ignored; a later switch wins over an earlier one.
	/// </summary>
	public class CPcCtlUtPro4Arguments : CArguments
	{
		private const string ARG_LANGUAGE = "lang:";
		private const string ARG_BOOTIMPORT = "bootimport";

		// No initializers: the base constructor runs f_Analyze before they would run.
		private string m_strLanguage;
		private bool m_blnBootImport;

		/// <param name="args">the arguments of Main</param>
		public CPcCtlUtPro4Arguments(string[] args) : base(args)
		{
		}

		/// <summary>The value of "/lang:", or null when it was not given.</summary>
		public string Language
		{
			get { return m_strLanguage; }
		}

		/// <summary>True when "/bootimport" was given.</summary>
		public bool BootImport
		{
			get { return m_blnBootImport; }
		}

		protected override void f_Analyze()
		{
			if (m_args == null)
			{
				return;
			}
			foreach (string strArg in m_args)
			{
				if (strArg == null || strArg.Length < 2 || (strArg[0] != '/' && strArg[0] != '-'))
				{
					continue;
				}
				string strSwitch = strArg.Substring(1);
				if (strSwitch.StartsWith(ARG_LANGUAGE, StringComparison.OrdinalIgnoreCase))
				{
					m_strLanguage = strSwitch.Substring(ARG_LANGUAGE.Length);
				}
				else if (string.Equals(strSwitch, ARG_BOOTIMPORT, StringComparison.OrdinalIgnoreCase))
				{
					m_blnBootImport = true;
				}
			}
		}
	}
}
