using System;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandExecute : CScheduleThreadCommandBase
    {
        protected System.ValueType m_Date;

        public System.ValueType Date
        {
            get { return (m_Date); }
            set { m_Date = value; }
        }
    }

    public class CScheduleThreadCommandSetLogPath : CScheduleThreadCommandBase
    {
        protected string m_strLogPath;

        public string LogPath
        {
            get { return (m_strLogPath); }
            set { m_strLogPath = value; }
        }
    }

    public class CScheduleThreadCommandSetLogEnable : CScheduleThreadCommandBase
    {
        protected Boolean m_blnLogEnable;

        public Boolean LogEnable
        {
            get { return (m_blnLogEnable); }
            set { m_blnLogEnable = value; }
        }
    }

    public class CScheduleThreadCommandSetResult : CScheduleThreadCommandBase
    {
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

        protected String m_ErrorMsg;
        public String ErrorMsg
        {
            get { return (m_ErrorMsg); }
            set { m_ErrorMsg = value; }
        }
    }

    public class CScheduleThreadCommandExcuteRetry : CScheduleThreadCommandBase
    {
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

    public class SCHEDULE_EXCUTE_RETRY_INFO
    {
        public UInt32 ScheduleKey;
        public Int32 CommID;
    }
}
