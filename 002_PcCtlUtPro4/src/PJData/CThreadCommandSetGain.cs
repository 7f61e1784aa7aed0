/*
 * Carries a request to set one picture or sound gain: which item, a sub number, whether the value
 * is absolute or relative, and the value itself.
 */
using System;

namespace PJData
{
    /// <summary>SetGain</summary>
    public class CThreadCommandSetGain: CThreadCommandBase
    {
        public CThreadCommandSetGain()
        {
            m_command = ThreadCommand.SetGain;
        }

        /// <summary>ゲイン値調整ゲイン明細No. (GDN_BRIGHT(0)/GDN_CONTRAST(1)/GDN_COLOR(2)/GDN_HUE(3)/GDN_SHARP(4)/GDN_VOLUME(5))</summary>
        private GAIN_DETAIL_NO m_GainID;
        /// <summary>サブ番号</summary>
        private int m_SubNumber;
        /// <summary>ゲイン値調整モード(絶対値(0)/相対値(1))</summary>
        private GAIN_ADJUST_MODE m_Mode;
        /// <summary>調整値</summary>
        private Int16 m_Value;

        /// <summary>
        /// ゲイン値調整ゲイン明細No. (GDN_BRIGHT(0)/GDN_CONTRAST(1)/GDN_COLOR(2)/GDN_HUE(3)/GDN_SHARP(4)/GDN_VOLUME(5))
        /// </summary>
        public GAIN_DETAIL_NO GainID
        {
            get
            {
                return m_GainID;
            }
            // The enum setter accepts any int cast to GAIN_DETAIL_NO, including MAX_GDN (6) or
            // higher, neither of which is a gain item.
            set
            {
                m_GainID = value;
            }
        }

        /// <summary>
        /// サブ番号
        /// </summary>
        public int SubNumber
        {
            get
            {
                return m_SubNumber;
            }
            set
            {
                m_SubNumber = value;
            }
        }

        /// <summary>
        /// ゲイン値調整モード(絶対値(0)/相対値(1))
        /// </summary>
        public GAIN_ADJUST_MODE Mode
        {
            get
            {
                return m_Mode;
            }
            // An unset Mode is GAM_ABSOLUTE (0) and an unset GainID is GDN_BRIGHT (0), so a
            // command built without them targets brightness with an absolute value.
            set
            {
                m_Mode = value;
            }
        }

        /// <summary>
        /// 調整値
        /// </summary>
        public Int16 Value
        {
            get
            {
                return m_Value;
            }
            // Under GAM_RELATIVE the value is a signed offset such as -3 or +3. Under GAM_ABSOLUTE
            // it is the target itself, and Int16 bounds both to -32768 to 32767.
            set
            {
                m_Value = value;
            }
        }
    }
}
