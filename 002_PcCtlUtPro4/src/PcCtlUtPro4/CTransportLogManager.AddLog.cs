using System;
using System.IO;
using System.Text;

namespace PcCtlUtPro4
{
    public partial class CTransportLogManager
    {
        /// <summary>Direction values of CDataThreadEventAddLog.</summary>
        private static readonly string[] DIRECTION_NAMES = { "Receive", "Send" };

        /// <summary>
        /// Appends one line (time, target, direction, the data in hex) to the day's log file
        /// "Transport_yyyyMMdd.log" in LogPath. Nothing is written while logging is disabled.
        /// Returns 0 on success, below 0 when the file cannot be written.
        /// </summary>
        protected int _AddLogProc(bool blProcessError, CLogThreadCommandBase cmd)
        {
            CLogThreadCommandAddLog addCmd = (CLogThreadCommandAddLog)cmd;
            if (!m_blnEnable || string.IsNullOrEmpty(m_strLogPath))
            {
                return 0;
            }
            DateTime dtTime = (addCmd.LogTime != null) ? (DateTime)addCmd.LogTime : DateTime.Now;
            StringBuilder sbLine = new StringBuilder();
            sbLine.Append(dtTime.ToString("yyyy/MM/dd HH:mm:ss.fff"));
            sbLine.Append('\t').Append(addCmd.Target);
            sbLine.Append('\t').Append(DIRECTION_NAMES[addCmd.Direction == 1 ? 1 : 0]).Append('\t');
            int intLength = (addCmd.Data == null) ? 0 : Math.Min(addCmd.Length, addCmd.Data.Length);
            for (int i = 0; i < intLength; i++)
            {
                sbLine.Append(addCmd.Data[i].ToString("X2"));
                sbLine.Append(i + 1 < intLength ? " " : "");
            }
            try
            {
                Directory.CreateDirectory(m_strLogPath);
                string strFile = Path.Combine(m_strLogPath, "Transport_" + dtTime.ToString("yyyyMMdd") + ".log");
                using (StreamWriter writer = new StreamWriter(strFile, true, Encoding.GetEncoding(LOG_ENCODING_NUM)))
                {
                    writer.WriteLine(sbLine.ToString());
                }
            }
            catch (Exception e)
            {
                if (blProcessError)
                {
                    raise_ProcessError(e.Message, cmd.Command);
                }
                return -1;
            }
            return 0;
        }
    }
}
