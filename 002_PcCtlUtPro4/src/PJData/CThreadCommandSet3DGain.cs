/*
 * Carries a request to set one 3D gain: GainId and SubNumber pick the item, AdjMode gives the
 * adjust mode and Value gives a signed 16-bit amount.
 */
using System;

namespace PJData 
{
    /// <summary>
    /// 3Dゲイン設定
    /// </summary>
    public class CThreadCommandSet3DGain: CThreadCommandBase
    {
        public CThreadCommandSet3DGain()
        {
            m_command = ThreadCommand.Set3DGain;
        }

        /// <summary>オプションID</summary>
        private int m_Id;
        /// <summary>サブ番号</summary>
        private int m_SubNumber;
        /// <summary>調整モード</summary>
        private int m_Mode;
        /// <summary>値</summary>
        private Int16 m_Value;

        /// <summary>
        /// オプションID
        /// </summary>
        public int GainId
        {
            get
            {
                return m_Id;
            }
            // GainId is a plain int, so any id is stored without checking it against a known item
            // list.
            set
            {
                m_Id = value;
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
        /// 調整モード
        /// </summary>
        public int AdjMode
        {
            get
            {
                return m_Mode;
            }
            // AdjMode is a plain int rather than GAIN_ADJUST_MODE, so nothing limits it to the two
            // modes that enum defines; its default 0 equals GAM_ABSOLUTE's value.
            set
            {
                m_Mode = value;
            }
        }
        /// <summary>
        /// 値
        /// </summary>
        public Int16 Value
        {
            get
            {
                return m_Value;
            }
            // Value spans -32768 to 32767. A larger int must be cast by the caller, and an
            // unchecked cast wraps, so 40000 becomes -25536.
            set
            {
                m_Value = value;
            }
        }
    }
}
