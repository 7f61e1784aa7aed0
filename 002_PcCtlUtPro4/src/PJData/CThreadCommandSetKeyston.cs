/*
 * Carries a request to set one keystone correction item. GainId and SubNumber pick the item,
 * AdjMode and Value say how and by how much to change it, and ReqAfterAdj asks for the 3D
 * correction values to be read again afterwards.
 */
using System;

namespace PJData
{
    /// <summary>
    /// 台形補正値設定
    /// </summary>
    public class CThreadCommandSetKeyston : CThreadCommandBase
    {
        public CThreadCommandSetKeyston()
        {
            m_command = ThreadCommand.SetKeyston;
        }

        /// <summary>3Dゲイン明細No</summary>
        private int m_Id;
        /// <summary>サブ番号</summary>
        private int m_SubNumber;
        /// <summary>調整モード</summary>
        private int m_Mode;
        /// <summary>値</summary>
        private Int16 m_Value;
        /// <summary>３Ｄ補正値を取得しなおすか</summary>
        private bool m_ReqAfterAdj;

        /// <summary>
        /// 3Dゲイン明細No
        /// </summary>
        public int GainId
        {
            // The keystone item id is a plain int.
            get
            {
                return m_Id;
            }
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
                // SubNumber is 0 until set and takes any int.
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
            // AdjMode is a plain int with no tie to GAIN_ADJUST_MODE, so any integer is stored; it
            // is 0 until set.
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
            // Int16 keeps Value within -32768 to 32767. Casting an int such as 33000 without
            // checked wraps it to -32536.
            set
            {
                m_Value = value;
            }
        }
        /// <summary>
        /// ３Ｄ補正値を取得しなおすか
        /// </summary>
        public bool ReqAfterAdj
        {
            get
            {
                return m_ReqAfterAdj;
            }
            // ReqAfterAdj is false unless set, so by default no re-read is requested.
            set
            {
                m_ReqAfterAdj = value;
            }
        }
    }
}
