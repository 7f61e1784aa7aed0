namespace PcCtlUtPro4
{
    /// <summary>
    /// 接続・メッセージ
    /// </summary>
    public class CDataThreadEventConnect : CDataThreadEventBase
    {
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
    }
}
