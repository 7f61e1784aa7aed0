using System;

namespace PcCtlUtPro4
{
    /// <summary>
    /// スケジュール処理開始・メッセージ
    /// </summary>
    public class CDataThreadEventScheduleStart : CDataThreadEventBase
    {
        // メンバ変数
        /// <summary>
        /// 日付（過去の日付を指定した場合の動作は未規定）
        /// </summary>
        protected System.ValueType m_Date;

        /// <summary>
        /// 日付
        /// </summary>
        public System.ValueType Date
        {
            get { return m_Date; }
            set { m_Date = value; }
        }
    }
}
