/*
 * Holds a projector's error state: a main error word, an extra error word, a lamp/filter error
 * word and an error text. The bit constants and LAMP_FILTER_ERROR flags name single bits. The Is…
 * properties test bits directly in the stored words, so setting a status property changes what
 * they report at once.
 */
using System;
using System.Runtime.InteropServices;

namespace PJData
{
    public class CPJErrorStatus
    {
        #region Enums

        /// <summary>
        /// The flag values are the bits that IsLifeLamp1Error, IsLifeLamp2Error and
        /// IsLifeFilterError test, and they can be combined: 0x05 means a lamp 1 error and a filter
        /// error.
        /// </summary>
        public enum LAMP_FILTER_ERROR
        {
            LFE_FILTERERROR = 0x04,
            LFE_LAMP2ERROR = 0x02,
            LFE_LAMP1ERROR = 0x01,
            LFE_NOERROR = 0x00
        }
        
        #endregion
        #region Constants

        public const int ERRBIT0 = 0x000001;
        public const int ERRBIT1 = 0x000002;
        public const int ERRBIT2 = 0x000004;
        public const int ERRBIT3 = 0x000008;
        public const int ERRBIT4 = 0x000010;
        public const int ERRBIT5 = 0x000020;
        public const int ERRBIT6 = 0x000040;
        public const int ERRBIT7 = 0x000080;
        public const int ERRBIT8 = 0x000100;
        public const int ERRBIT9 = 0x000200;
        public const int ERRBIT10 = 0x000400;
        public const int ERRBIT11 = 0x000800;
        public const int ERRBIT12 = 0x001000;
        public const int ERRBIT13 = 0x002000;
        public const int ERRBIT14 = 0x004000;
        public const int ERRBIT15 = 0x008000;
        public const int ERRBIT16 = 0x010000;
        public const int ERRBIT17 = 0x020000;
        public const int ERRBIT18 = 0x040000;
        public const int ERRBIT19 = 0x080000;
        public const int ERRBIT20 = 0x100000;
        public const int ERRBIT21 = 0x200000;
        public const int ERRBIT22 = 0x400000;
        public const int ERRBIT23 = 0x800000;
        public const int ERRBIT24 = 0x1000000;
        public const int ERRBIT25 = 0x2000000;
        public const int ERRBIT26 = 0x4000000;
        public const int ERRBIT27 = 0x8000000;
        public const int ERRBIT28 = 0x10000000;
        public const int ERRBIT29 = 0x20000000;
        public const int ERRBIT30 = 0x40000000;
        /// <summary>
        /// 0x80000000 is beyond int's range, so the unchecked cast makes it int.MinValue, which is
        /// the sign bit.
        /// </summary>
        public const int ERRBIT31 = unchecked((int)0x80000000);

        #endregion
        #region Class VARS

        protected int m_lngErrorSts;
        protected int m_lngExtraErrorSts;

        protected int m_lngLampFilterErrorSts;
        protected String m_strName;

        #endregion
        #region Properties

        public int ErrorStatus
        {
            get
            {
                return this.m_lngErrorSts;
            }
            set
            {
                this.m_lngErrorSts = value;
            }
        }

        public int LampFilterErrorStatus
        {
            get
            {
                return this.m_lngLampFilterErrorSts;
            }
            set
            {
                this.m_lngLampFilterErrorSts = value;
            }
        }

        public String ErrorString
        {
            get
            {
                return this.m_strName;
            }
            set
            {
                this.m_strName = value;
            }
        }

        /// <summary>
        /// Cuts the text at the first line feed, then cuts what is left at a carriage return.
        /// Example: "Lamp\r\nCover" becomes "Lamp", while text with a "\r" but no "\n" is returned
        /// whole. Length is read first, so the text must not be null.
        /// </summary>
        public String FirstLineErrorString
        {
            get
            {
                String tmp = this.m_strName;
                if (tmp.Length > 0)
                {
                    if (tmp.IndexOf("\n") != -1)
                    {
                        tmp = tmp.Substring(0, tmp.IndexOf("\n"));
                        if (tmp.IndexOf("\r") != -1)
                        {
                            tmp = tmp.Substring(0, tmp.IndexOf("\r"));
                        }
                    }
                }
                return tmp;
            }
        }

        public bool IsLifeLamp1Error
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Tests bit 0, matching LFE_LAMP1ERROR; the two properties below test bits 1 and 2
                // the same way.
                return ((this.m_lngLampFilterErrorSts >> 0) & 0x1) != 0;
            }
        }

        public bool IsLifeLamp2Error
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ((this.m_lngLampFilterErrorSts >> 1) & 0x1) != 0;
            }
        }

        public bool IsLifeFilterError
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ((this.m_lngLampFilterErrorSts >> 2) & 0x1) != 0;
            }
        }

        public int ExtraErrorStatus
        {
            get
            {
                return this.m_lngExtraErrorSts;
            }
            set
            {
                this.m_lngExtraErrorSts = value;
            }
        }

        public bool IsExtraError
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Reads bit 15 (ERRBIT15, 0x8000) of the main ErrorStatus, not ExtraErrorStatus.
                // Example: ErrorStatus 0x8001 gives true, and 0x0001 gives false.
                return ((this.m_lngErrorSts >> 15) & 0x1) != 0;
            }
        }

        #endregion
        #region Class Constructors & Destructors

        /// <summary>
        /// Starts with all three words at zero and an empty text, so FirstLineErrorString works
        /// until someone sets ErrorString to null.
        /// </summary>
        public CPJErrorStatus()
        {
            this.m_lngErrorSts = 0;
            this.m_lngExtraErrorSts = 0;
            this.m_lngLampFilterErrorSts = 0;
            this.m_strName = "";
        }
        #endregion
    }
}
