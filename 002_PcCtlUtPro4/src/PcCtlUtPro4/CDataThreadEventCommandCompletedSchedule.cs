using System;

namespace PcCtlUtPro4
{
    /// <summary>
    /// スケジュールされた命令の処理が正常完了・メッセージ
    /// </summary>
    public class CDataThreadEventCommandCompletedSchedule : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// 命令ＩＤ
        /// </summary>
        private int m_ItemID;
        /// <summary>
        /// スケジュールＩＤ
        /// </summary>
        private int m_ScheduleId;
        /// <summary>
        /// コマンドＩＤ
        /// </summary>
        private PJData.CThreadCommandBase.ThreadCommand m_cmdID;
        /// <summary>
        /// 実行した日時
        /// </summary>
        private System.ValueType m_ExcDateTime = new System.DateTime();

        // プロパティ
        /// <summary>
        /// 命令ＩＤ
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }
        /// <summary>
        /// スケジュールＩＤ
        /// </summary>
        public int ScheduleId
        {
            get { return m_ScheduleId; }
            set { m_ScheduleId = value; }
        }
        /// <summary>
        /// コマンドＩＤ
        /// </summary>
        public PJData.CThreadCommandBase.ThreadCommand CmdId
        {
            get { return m_cmdID; }
            set { m_cmdID = value; }
        }
        /// <summary>
        /// 実行した日時
        /// </summary>
        public System.ValueType ExcDateTime
        {
            get { return m_ExcDateTime; }
            set { m_ExcDateTime = value; }
        }
    }
}
