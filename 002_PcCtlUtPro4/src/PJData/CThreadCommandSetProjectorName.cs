/*
 * Carries a new projector name. ProjectorName is null until set, unlike the connect command's
 * fields that start empty, and it is stored without length or character checks.
 */
using System;

namespace PJData
{
    /// <summary>SetProjectorName</summary>
    public class CThreadCommandSetProjectorName : CThreadCommandBase
    {
        public CThreadCommandSetProjectorName()
        {
            m_command = ThreadCommand.SetProjectorName;
        }

        /// <summary>プロジェクタ名</summary>
        private String m_ProjectorName;

        /// <summary>
        /// プロジェクタ名
        /// </summary>
        public String ProjectorName
        {
            get
            {
                return m_ProjectorName;
            }
            set
            {
                m_ProjectorName = value;
            }
        }
    }
}
