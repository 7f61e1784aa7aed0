/*
 * Message holding one int Param for volume; its int[] TargetList hides the base class's byte[]
 * field, so read it through this type.
 */
namespace PcCtlUtPro4
{
    public class CDataThreadEventSetVolume : CDataThreadEventBase
    {
        private int m_intParam;
		public int[] TargetList;
        #region  インターフェイス設計
        #region プロパティ
        public int Param
        {
            get
            {
                return m_intParam;
            }
            set
            {
                m_intParam = value;
            }
        }
        #endregion
        #endregion
    }

}
