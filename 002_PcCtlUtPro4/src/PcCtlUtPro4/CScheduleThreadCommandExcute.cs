/*
 * Concrete schedule-thread commands: each constructor sets its own kind, and each class adds only
 * the payload that kind needs. Times are held as System.ValueType, so a value arrives boxed and is
 * null until assigned, and the receiver has to cast it back to the type it was boxed as. SetResult
 * and ExcuteRetry name a schedule entry by a uint key, AddLog carries schedule data with a status
 * and error text, and ExcuteRetryCheck carries nothing beyond its kind.
 */
using System;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandExecute : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandExecute() { m_command = ThreadCommand.Execute; }

        protected System.ValueType m_Date;

        public System.ValueType Date
        {
            get { return (m_Date); }
            set { m_Date = value; }
        }
    }

    public class CScheduleThreadCommandSetLogPath : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandSetLogPath() { m_command = ThreadCommand.SetLogPath; }

        protected string m_strLogPath;

        public string LogPath
        {
            get { return (m_strLogPath); }
            set { m_strLogPath = value; }
        }
    }

    public class CScheduleThreadCommandSetLogEnable : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandSetLogEnable() { m_command = ThreadCommand.SetLogEnable; }

        protected Boolean m_blnLogEnable;

        public Boolean LogEnable
        {
            get { return (m_blnLogEnable); }
            set { m_blnLogEnable = value; }
        }
    }

    public class CScheduleThreadCommandSetResult : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandSetResult() { m_command = ThreadCommand.SetResult; }

        /// <summary>
        /// Key of the schedule entry that the Status value applies to.
        /// </summary>
        protected uint m_IdxKey;

        public uint IdxKey
        {
            get { return (m_IdxKey); }
            set { m_IdxKey = value; }
        }

        protected CScheduleData.STATUS_TYPE m_stStatus;

        public CScheduleData.STATUS_TYPE Status
        {
            get { return (m_stStatus); }
            set { m_stStatus = value; }
        }
    }

    public class CScheduleThreadCommandDateTimeUpdate : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandDateTimeUpdate() { m_command = ThreadCommand.DateTimeUpdate; }

        /// <summary>
        /// Flag sent alongside dtTime; dtTime has no default time and stays null unless set.
        /// </summary>
        protected Boolean m_DateUpdate;

        public Boolean DateUpdate
        {
            get { return (m_DateUpdate); }
            set { m_DateUpdate = value; }
        }

        protected System.ValueType m_dtTime;

        public System.ValueType dtTime
        {
            get { return (m_dtTime); }
            set { m_dtTime = value; }
        }
    }

    public class CScheduleThreadCommandAddLog : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandAddLog() { m_command = ThreadCommand.AddLog; }

        /// <summary>
        /// Int32 id carried next to ScheduleData; nothing here checks its range.
        /// </summary>
        protected Int32 m_CommID;

        public Int32 CommID
        {
            get { return (m_CommID); }
            set { m_CommID = value; }
        }

        protected CScheduleData m_ScheduleData;

        public CScheduleData ScheduleData
        {
            get { return (m_ScheduleData); }
            set { m_ScheduleData = value; }
        }

        protected System.ValueType m_dtTime;

        public System.ValueType dtTime
        {
            get { return (m_dtTime); }
            set { m_dtTime = value; }
        }

        protected CScheduleData.STATUS_TYPE m_Status;
        public CScheduleData.STATUS_TYPE Status
        {
            get { return (m_Status); }
            set { m_Status = value; }
        }

        /// <summary>
        /// Error text for the entry; null unless the sender sets it.
        /// </summary>
        protected String m_ErrorMsg;
        public String ErrorMsg
        {
            get { return (m_ErrorMsg); }
            set { m_ErrorMsg = value; }
        }
    }

    public class CScheduleThreadCommandExcuteRetry : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandExcuteRetry() { m_command = ThreadCommand.ExcuteRetry; }

        /// <summary>
        /// Declared UInt32 while the property uses uint; both are the same type, so no conversion
        /// happens.
        /// </summary>
        protected UInt32 m_IdxKey;

        public uint IdxKey
        {
            get { return (m_IdxKey); }
            set { m_IdxKey = value; }
        }

        protected Int32 m_CommID;

        public Int32 CommID
        {
            get { return (m_CommID); }
            set { m_CommID = value; }
        }
    }

    public class CScheduleThreadCommandExcuteRetryCheck : CScheduleThreadCommandBase
    {
        /// <summary>
        /// No payload: the kind alone tells the receiver what to do.
        /// </summary>
        public CScheduleThreadCommandExcuteRetryCheck() { m_command = ThreadCommand.ExcuteRetryCheck; }
    }

    /// <summary>
    /// Not a command: it doesn't derive from CScheduleThreadCommandBase and has no kind, and its
    /// public fields are set directly.
    /// </summary>
    public class SCHEDULE_EXCUTE_RETRY_INFO
    {
        public UInt32 ScheduleKey;
        public Int32 CommID;
    }
}
