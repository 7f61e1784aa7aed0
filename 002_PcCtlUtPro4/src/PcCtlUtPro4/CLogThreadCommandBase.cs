/*
 * Command objects handed to the logging worker thread. The base carries only the command kind. The
 * add-log command adds the data bytes, length, direction, target and time of one entry, and the
 * abort command fixes its kind in its constructor. The worker dispatches on Command, so the kind
 * alone decides how an object is handled.
 */
using System;

namespace PcCtlUtPro4
{
    public class CLogThreadCommandBase
    {
        #region Constants

        /// <summary>
        /// ThreadCommandMax is one past the last real kind, not a command itself.
        /// </summary>
        public enum ThreadCommand
        {
            AddLog = 0,
            Abort = 1,
            ThreadCommandMax = 2
        }

        #endregion Constants




        #region Members

        protected ThreadCommand m_command;

        #endregion Members




        #region Public Methods

        public ThreadCommand Command
        {
            get { return (m_command); }
            set { m_command = value; }
        }

        #endregion Public Methods
    }




    /// <summary>
    /// Its constructor never sets m_command, so Command stays at the enum default 0, which is
    /// AddLog.
    /// </summary>
    public class CLogThreadCommandAddLog : CLogThreadCommandBase
    {
        private byte[] m_aryData = null;
        private int m_intLength;
        private int m_intDirection;
        private string m_strTarget = null;
        private ValueType m_dtLogTime;


        public byte[] Data
        {
            get { return (m_aryData); }
            set { m_aryData = value; }
        }

        public int Direction
        {
            get { return (m_intDirection); }
            set { m_intDirection = value; }
        }

        public string Target
        {
            get { return (m_strTarget); }
            set { m_strTarget = value; }
        }

        public ValueType LogTime
        {
            get { return (m_dtLogTime); }
            set { m_dtLogTime = value; }
        }

        public int Length
        {
            get { return (m_intLength); }
            set { m_intLength = value; }
        }

    }
}

namespace PcCtlUtPro4
{
    public class CLogThreadCommandAbort : CLogThreadCommandBase
    {
        public CLogThreadCommandAbort()
        {
            m_command = ThreadCommand.Abort;
        }
    }
}
