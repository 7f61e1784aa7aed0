/*
 * Carries the parameters of a connect request: a device name and number, a device type, and
 * whether the caller waits for the connection to complete.
 */
using System;
using PelviNex;

namespace PJData
{
    /// <summary>接続</summary>
    public class CThreadCommandConnect: CThreadCommandBase
    {
        public CThreadCommandConnect()
        {
            // Only the command kind is set here; the fields keep their initial values below until
            // a caller changes them.
            m_command = ThreadCommand.Connect;
        }

        /// <summary>
        /// Name and Number start empty rather than null, so reading an unset one needs no null
        /// check.
        /// </summary>
        private string m_Name = "";
        private string m_Number = "";
        /// <summary>
        /// DeviceType comes from PelviNex, and IpProjector is used when Type is never set.
        /// </summary>
        private DeviceType m_Type = DeviceType.IpProjector;
        /// <summary>接続完了を待つか</summary>
        private bool m_Blocking = false;

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }
        public string Number
        {
            get
            {
                return m_Number;
            }
            set
            {
                m_Number = value;
            }
        }
        public DeviceType Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }
        public bool Blocking
        {
            get
            {
                return m_Blocking;
            }
            set
            {
                m_Blocking = value;
            }
        }
    }
}
