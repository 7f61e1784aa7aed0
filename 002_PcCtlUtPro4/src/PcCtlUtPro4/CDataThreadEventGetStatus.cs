namespace PcCtlUtPro4
{
    /// <summary>
    /// ステイタス取得・メッセージ
    /// </summary>
    public class CDataThreadEventGetStatus : CDataThreadEventBase
    {
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
    }
}
