namespace PcCtlUtPro4
{
    /// <summary>
    /// AC電源トグルスイッチ送信・メッセージ
    /// </summary>
    public class CDataThreadEventSetPowerToggle : CDataThreadEventBase
    {
        /// <summary>
        /// 受け渡しに使用するデータクラス
        /// </summary>
		public int[] TargetList;
    }
}
