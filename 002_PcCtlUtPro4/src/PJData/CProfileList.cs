/*
 * Loads projector model profiles from an INI source into a list keyed by model code, then finds
 * the profile that fits a model's identifying bytes. Each constructor picks the source: a given
 * stream, a named file beside the executing assembly, or the default file name there. It also
 * picks whether profiles are built with a given language. It then calls f_LoadProfile once and
 * stores the inverse of its result for IsError. f_LoadProfile checks the header's magic code,
 * reads the header strings, builds one CProfile per key in the Models section and reads a
 * lens-control option; f_GetProfile then searches the loaded list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using IniFile;
using CommonLib;
using CultureLib;

namespace PJData
{
    public class CProfileList : IDisposable
    {
        public const string PROFILE_NAME = "Profile.ini";
		
		public const string PROFILE_PATH = "\\CALTETIX Projector User Supportware\\PC Control Utility Pro 4\\";

        public const string HEAD_SECTION = "Header Info";
        public const string MODELS_SECTION = "Models";
        public const string FILE_MAGIC_CODE = "258-0017-686-1-5F";
        public const int PROFILE_VT80ID = 0x030006;		
        public const int PROFILE_VT90ID = 0x030007;

        public const string SETUP_OPTION = "Setup Option";

        /// <summary>
        /// Keyed by model code, with the dummy profile under CProfile.DUMMY_PROFILECODE. SortedList
        /// keeps entries in key order, and that order decides both the search order and the
        /// fallback entry in f_GetProfile.
        /// </summary>
        protected SortedList m_colProfiles;

        protected String m_strSpecifiedProfileName;
        protected StreamReader m_StreamReader;

        protected bool m_blnUseSpecifiedProfileName;
        protected bool m_blnUseProfileStream;
        protected CIniFileAccess m_IniFileAccess;

        protected bool m_blnIsErr;

        protected String m_strMagicCode;
        
		protected String	m_strRevision;
        protected String m_strProfileVersion;
        protected String m_strExtraVersion;
        protected String m_strCopyrightYear;

        /// <summary>
        /// When true, each CProfile is built with m_lcLanguageCode; only the constructors that take
        /// a language set it.
        /// </summary>
        protected bool m_blnSingleProfileMode;
        protected CLanguageCodeTable.LANGUAGE_CODE m_lcLanguageCode;

        protected bool m_blnLensCtrlSupported;

        public SortedList Profiles
        {
            get { return m_colProfiles; }
        }

        public bool IsError
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_blnIsErr; }
        }

        public String MagicCode
        {
            get
            {
                return m_strMagicCode;
            }
        }

        public String Revision
        {
            get
            {
                return m_strRevision;
            }
        }

        public String ProfileVersion
        {
            get
            {
                return m_strProfileVersion;
            }
        }

        public String ExtraVersion
        {
            get
            {
                return m_strExtraVersion;
            }
        }

        public String CopyrightYear
        {
            get
            {
                return m_strCopyrightYear;
            }
        }

        public bool IsLensCtrl
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_blnLensCtrlSupported; }
        }

        /// <summary>
        /// Reads from the caller's stream in single-language mode; the stream is stored as given
        /// and only read from here.
        /// </summary>
        public CProfileList(StreamReader stream, CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            m_colProfiles = new SortedList();
            m_StreamReader = stream;
            m_blnUseProfileStream = true;
            m_blnSingleProfileMode = true;
            m_lcLanguageCode = lcLanguage;
            m_blnLensCtrlSupported = false;

            m_blnIsErr = !f_LoadProfile();

        }
        public CProfileList(String strFileName, CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            m_colProfiles = new SortedList();
            m_strSpecifiedProfileName = strFileName;

            m_blnUseSpecifiedProfileName = true;
            m_blnUseProfileStream = false;
            m_blnSingleProfileMode = true;
            m_lcLanguageCode = lcLanguage;
            m_blnLensCtrlSupported = false;

            m_blnIsErr = !f_LoadProfile();
        }
        public CProfileList(CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            m_colProfiles = new SortedList();
            m_strSpecifiedProfileName = CProfileList.PROFILE_NAME;
            m_blnUseSpecifiedProfileName = false;
            m_blnUseProfileStream = false;
            m_blnSingleProfileMode = true;
            m_lcLanguageCode = lcLanguage;
            m_blnLensCtrlSupported = false;

            m_blnIsErr = !f_LoadProfile();
        }
        /// <summary>
        /// Like the stream constructor above, but profiles are built without a language and the
        /// stored language is English.
        /// </summary>
        public CProfileList(StreamReader stream)
        {
            m_colProfiles = new SortedList();
            m_StreamReader = stream;
            m_blnUseProfileStream = true;
            m_blnSingleProfileMode = false;
            m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            m_blnLensCtrlSupported = false;

            m_blnIsErr = !f_LoadProfile();
        }
        public CProfileList(String strFileName)
        {
            m_colProfiles = new SortedList();
            m_strSpecifiedProfileName = strFileName;

            m_blnUseSpecifiedProfileName = true;
            m_blnUseProfileStream = false;
            m_blnSingleProfileMode = false;
            m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            m_blnLensCtrlSupported = false;

            m_blnIsErr = !f_LoadProfile();

        }
        /// <summary>
        /// Loads PROFILE_NAME from the assembly directory in multi-profile mode;
        /// m_blnUseProfileStream is not set, so it keeps its default of false.
        /// </summary>
        public CProfileList()
        {
            m_colProfiles = new SortedList();
            m_strSpecifiedProfileName = CProfileList.PROFILE_NAME;
            m_blnUseSpecifiedProfileName = false;
            m_blnSingleProfileMode = false;
            m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            m_blnLensCtrlSupported = false;

            m_blnIsErr = !f_LoadProfile();
        }

        /// <summary>
        /// Disposes the profile list only if it implements IDisposable.
        /// </summary>
        ~CProfileList()
        {
            if (m_colProfiles is IDisposable)
            {
                ((IDisposable)m_colProfiles).Dispose();
            }
        }

        /// <summary>
        /// Joins the executing assembly's directory and the name with a backslash: directory D and
        /// name "x.ini" give "D\x.ini".
        /// </summary>
        protected String f_GetProfilePath(string filename)
        {

            return (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + filename);
        }

        protected String f_GetProfilePath()
        {
            string path = PROFILE_NAME;

            return (Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + path);
        }

        /// <summary>
        /// Returns false at the first failure and keeps whatever entries were already added. Header
        /// fields and the lens flag not yet reached keep their earlier values.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool f_LoadProfile()
        {
			string strDatString=null;
            string strProfilePath = null;

            strDatString = null;

            CProfile profile;

            // A stream source needs no path, so strProfilePath stays null in that case.
            if (!m_blnUseProfileStream)
            {
                if (m_blnUseSpecifiedProfileName)
                {
                    string exedir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    strProfilePath = exedir + "\\" + m_strSpecifiedProfileName;
                }
                else
                {
                    strProfilePath = f_GetProfilePath();
                }
            }

            // The list is cleared and reseeded on every load, so it always holds at least the
            // dummy entry, even when loading fails; f_GetProfile relies on this for its fallback.
            m_colProfiles.Clear();

            m_colProfiles.Add(CProfile.DUMMY_PROFILECODE, new CProfile(m_lcLanguageCode));

            try
            {
                if (m_blnUseProfileStream)
                {
                    m_IniFileAccess = new CIniFileAccess(m_StreamReader);
                }
                else
                {
                    // Files detected as UTF-16 LE are opened as UTF-16; all others are read as
                    // Shift_JIS.
                    if (CFileIO.IsUTF16LE(strProfilePath))
                    {
                        m_IniFileAccess = new CIniFileAccess(strProfilePath, "UTF-16");
                    }
                    else
                    {
                        m_IniFileAccess = new CIniFileAccess(strProfilePath, "shift_jis");
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while opening the stream or file makes the load fail.
                return false;
            }

            //Fetch Magic String
            m_IniFileAccess.GetIniString(HEAD_SECTION, "MagicCode", "", ref strDatString);
            // The magic code must match exactly, case included; a missing key yields the ""
            // default and fails the load.
            if (strDatString != FILE_MAGIC_CODE)
            {
                return false;
            }
            m_strMagicCode = strDatString;
			
            //Fetch Revision
            m_IniFileAccess.GetIniString(HEAD_SECTION, "RevCode", "", ref strDatString);
            m_strRevision = strDatString;

            //Fetch Profile Version
            m_IniFileAccess.GetIniString(HEAD_SECTION, "ProfileVersion", "---", ref strDatString);
            // Only ProfileVersion has a non-empty default, "---"; the other header values default
            // to "".
            m_strProfileVersion = strDatString;

            //Fetch Profile Extra Version
            m_IniFileAccess.GetIniString(HEAD_SECTION, "ExtraVersion", "", ref strDatString);
            m_strExtraVersion = strDatString;

            //Fetch Copyright Year
            m_IniFileAccess.GetIniString(HEAD_SECTION, "CopyrightYear", "", ref strDatString);
            m_strCopyrightYear = strDatString;

            //Fetch Available Model Keys
            ArrayList colKeyName = new ArrayList();
            m_IniFileAccess.GetIniKeys(MODELS_SECTION, ref colKeyName);
            
            // Runs in the key order that GetIniKeys returns. Every model key must load, and model
            // codes must be unique, because SortedList.Add throws on a key already present.
            foreach(string strModelName in colKeyName)
            {
                if (m_blnSingleProfileMode)
                {
                    profile = new CProfile(m_IniFileAccess, m_lcLanguageCode);
                }
                else
                {
                    profile = new CProfile(m_IniFileAccess);
                }
                if (!profile.f_LoadProfile(strModelName))
                {
                    return false;
                }
                m_colProfiles.Add(profile.ModelCode, profile);
            }

            //Fetch setup options
            m_IniFileAccess.GetIniString(SETUP_OPTION, "LensCtrlSupported", "", ref strDatString);
            // A missing or empty option counts as false; "true" in any letter case turns lens
            // control on, and every other text turns it off.
            if (strDatString == "")
            {
                strDatString = "FALSE";
            }
            m_blnLensCtrlSupported = (strDatString.ToUpper() == "TRUE");

            return true;
        }

        /// <summary>
        /// Picks the first profile in key order whose Model, Type and Year equal the given bytes.
        /// Base must also equal bytBase, except when the profile's ModelCodeLen is 6, in which case
        /// Base is not compared. With no match, dst gets the first entry by key order and the
        /// method returns false, so callers must check the result rather than dst.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool f_GetProfile(byte bytModel, byte bytType, byte bytYear, byte bytBase, ref CProfile dst)
        {
            CProfile objProfile = null;
            foreach (CProfile tmpProfile in m_colProfiles.Values)
            {
                if (tmpProfile.Model == bytModel && tmpProfile.Type == bytType && tmpProfile.Year == bytYear)
                {
                    if (tmpProfile.ModelCodeLen == 6 || tmpProfile.Base == bytBase)
                    {
                        objProfile = tmpProfile;
                        break;
                    }
                }
            }

            if (objProfile != null)
            {
                dst = objProfile;
                return true;
            }

            dst = (CProfile)m_colProfiles.GetByIndex(0);

            return false;
        }

        #region IDisposable Member

        /// <summary>
        /// Whatever e is, disposes the profile list when it implements IDisposable.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool e)
        {
            if (e)
            {
                if (m_colProfiles is IDisposable)
                {
                    ((IDisposable)m_colProfiles).Dispose();
                }
            }
            else
            {
                if (m_colProfiles is IDisposable)
                {
                    ((IDisposable)m_colProfiles).Dispose();
                }
            }
        }

        public void Dispose()
        {
            // Disposing here and then suppressing the finalizer keeps the list from being disposed
            // a second time by ~CProfileList.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
