/*
 * Base for commands sent to a schedule thread: each derived command fixes one ThreadCommand kind
 * in its constructor, and the receiver reads Command to decide how to treat the object.
 */
namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandBase
    {
        #region Constants

        /// <summary>
        /// Kinds run from 0 to 9; ThreadCommandMax, at 10, marks the end and is not a command
        /// itself.
        /// </summary>
        public enum ThreadCommand
        {
            Execute                 =0,
            Cancel                  =1,
            SetLogPath              =2,
            SetLogEnable            =3,
            Abort                   =4,
            SetResult               =5,
            DateTimeUpdate          =6,
            AddLog                  =7,
            ExcuteRetry             =8,
            ExcuteRetryCheck        =9,
            ThreadCommandMax        =10
        }

        #endregion Constants

        #region Members

        protected ThreadCommand m_command;

        #endregion Members

        #region Public Methods

        public ThreadCommand Command
        {
            get { return (m_command); }
            set { m_command = value; }
        }

        #endregion Public Methods
    }
}
