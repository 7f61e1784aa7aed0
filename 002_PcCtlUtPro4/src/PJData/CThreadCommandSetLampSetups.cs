/*
 * Carries a lamp setup request whose parameters travel as an untyped ArrayList. The list is null
 * until set and items come back as object, so the receiver must cast each one to the type placed
 * there.
 */
using System.Collections;

namespace PJData 
{
    /// <summary>
    /// ランプ設定
    /// </summary>
    public class CThreadCommandSetLampSetups : CThreadCommandBase
    {
        public CThreadCommandSetLampSetups()
        {
            m_command = ThreadCommand.SetLampSetups;
        }

        /// <summary>追加引数リスト</summary>
        private ArrayList m_Args;

        /// <summary>
        /// 追加引数リスト
        /// </summary>
        public ArrayList ArgsList
        {
            get
            {
                return m_Args;
            }
            set
            {
                m_Args = value;
            }
        }
    }
}
