using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace PcCtlUtPro4
{
    public partial class CScheduleThread
    {
        /// <summary>
        /// Name of the schedule log in the log path: one file a day, by the date of the result.
        /// </summary>
        protected const string LOG_FILE_NAME_FORMAT = "Schedule_{0:yyyyMMdd}.log";
        /// <summary>
        /// Byte widths of the padded log fields, each comma included.
        /// </summary>
        protected const int LOG_WIDTH_TARGET = 80;
        protected const int LOG_WIDTH_PROJECTOR = 40;
        protected const int LOG_WIDTH_TASK = 40;

        /// <summary>
        /// Starts each task of the execute list that is due at the minute of NowDateTime and has
        /// not run yet: one ExecuteSchedule(key, projector ID) for each projector of its target.
        /// On a no-operating date, or with no projector to run on, the task ends as no action.
        /// </summary>
        private void f_CheckExcuteData(ValueType NowDateTime)
        {
            DateTime dtNow = (DateTime)NowDateTime;
            bool blnNoOperatingDate = (m_Data.NoOperatingDate != null && m_Data.NoOperatingDate.IsNoOperatingDate(NowDateTime));

            for (int loop1 = 0; loop1 < m_ExcuteData.Count; loop1++)
            {
                UInt32 ulKey = (UInt32)m_ExcuteData.GetKey(loop1);
                CScheduleData data = (CScheduleData)m_ExcuteData.GetByIndex(loop1);
                TimeSpan tsTime = (TimeSpan)data.Time;
                if (data.ExcuteAdminInfo.ExStatus != CScheduleExcuteAdminInfo.EX_STATUS.ST_UNEXECUTION ||
                    tsTime.Hours != dtNow.Hour || tsTime.Minutes != dtNow.Minute)
                {
                    continue;
                }
                ArrayList arrCommID = blnNoOperatingDate ? new ArrayList() : f_GetTargetProjectorIDs(data);
                if (arrCommID.Count == 0)
                {
                    //休止日、又は、対象プロジェクタ無し
                    data.ExcuteAdminInfo.ExStatus = CScheduleExcuteAdminInfo.EX_STATUS.ST_COMPLETED;
                    CScheduleThreadCommandSetResult cmd = new CScheduleThreadCommandSetResult();
                    cmd.IdxKey = ulKey;
                    cmd.Status = CScheduleData.STATUS_TYPE.ST_NOACTION;
                    SetResultProc(cmd);
                    continue;
                }
                // Every projector is marked before the first request goes out, so an early
                // result cannot find the task complete.
                data.ExcuteAdminInfo.ExStatus = CScheduleExcuteAdminInfo.EX_STATUS.ST_PROCESSING;
                foreach (int CommID in arrCommID)
                {
                    CScheduleExcuteAdminInfoSub subData = new CScheduleExcuteAdminInfoSub();
                    subData.Status = CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_PROCESSING;
                    data.ExcuteAdminInfo.Detailes[CommID] = subData;
                }
                foreach (int CommID in arrCommID)
                {
                    if (ExecuteSchedule != null)
                    {
                        ExecuteSchedule(ulKey, CommID);
                    }
                }
            }
        }

        /// <summary>
        /// Projector IDs of a task's target: the projector whose connect name is the target, all
        /// projectors for the all-projectors label, or the projectors registered to the group
        /// whose "GroupTreeGroup\path" label is the target.
        /// </summary>
        private ArrayList f_GetTargetProjectorIDs(CScheduleData data)
        {
            ArrayList arrCommID = new ArrayList();
            if (data.TargetType == CScheduleData.TARGET_TYPE.TT_PROJECTOR)
            {
                PJData.CProjectorData pjData = m_Data.GetProjectorDataByConnectName(data.TargetName);
                if (pjData != null)
                {
                    arrCommID.Add(pjData.DataID);
                }
                return arrCommID;
            }
            Mutex m = new Mutex(false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS);
            if (m.WaitOne(-1, false))
            {
                try
                {
                    if (data.TargetName == m_Resources.GetString("GroupTreeAllProjectors"))
                    {
                        arrCommID.AddRange(m_Data.m_colPjDatas.Keys);
                    }
                    else
                    {
                        foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
                        {
                            if (m_Resources.GetString("GroupTreeGroup") + "\\" + group.m_FullPath == data.TargetName)
                            {
                                arrCommID.AddRange(group.m_RegisteredProjectorID.Values);
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    m.ReleaseMutex();
                }
            }
            return arrCommID;
        }

        /// <summary>
        /// Appends one line for one projector's result to the day's log file in the log path
        /// (code page 932), then raises ScheduleLogSaved. The line holds the time, then the
        /// target, the projector's setting name and the task, each padded to its byte width,
        /// then the status, the error message and the comment, all separated by commas.
        /// </summary>
        private void f_AddLogProc(int CommID, CScheduleData data, ValueType dtTime, CScheduleData.STATUS_TYPE Status, string strErrorMsg)
        {
            DateTime dtLog = (DateTime)dtTime;
            PJData.CProjectorData pjData = m_Data.f_GetProjectorData(CommID);
            StringBuilder strLine = new StringBuilder();
            strLine.Append(dtLog.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + ", ");
            strLine.Append(f_ProcessesCharacter(data.TargetName + ",", LOG_WIDTH_TARGET));
            strLine.Append(f_ProcessesCharacter((pjData != null ? pjData.SettingName : "") + ",", LOG_WIDTH_PROJECTOR));
            strLine.Append(f_ProcessesCharacter(f_GetScheduleTaskString(data) + ",", LOG_WIDTH_TASK));
            strLine.Append(f_GetScheduleStatusString(Status));
            strLine.Append(strErrorMsg + ", ");
            strLine.Append(data.Comment);
            strLine.Append("\r\n");
            try
            {
                Directory.CreateDirectory(m_LogPath);
                File.AppendAllText(Path.Combine(m_LogPath, String.Format(LOG_FILE_NAME_FORMAT, dtLog)), strLine.ToString(), Encoding.GetEncoding(LOG_ENCODING_NUM));
            }
            catch (Exception)
            {
                // A log that cannot be written must not end the worker thread.
                return;
            }
            if (ScheduleLogSaved != null)
            {
                ScheduleLogSaved();
            }
        }
    }
}
