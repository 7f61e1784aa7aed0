/*
 * Result codes reported by the SMTP threads: 0 means completed and 1 means still running. Codes 2
 * to 8 cover send, setting and argument errors, and codes 9 to 20 cover POP3 failures.
 */
using System.Net.Sockets;
using System.Windows.Forms;

namespace SMTPThreads
{
#region enum定義
	#region enum SMTPThreads定義
	/// <summary>
	/// SMTPThreads結果列挙型
	/// </summary>
	public enum SMTP_RESULT 
	{
		SR_POP3_NOT_RESPONSE = 20,
		SR_POP3_NOT_SOCKET = 19,
		SR_POP3_NOT_QUIT = 18,
		SR_POP3_NOT_TCP = 17,
		SR_POP3_NOT_READ = 16,
		SR_POP3_NOT_WRITE = 15,
		SR_POP3_NOT_LOGIN = 14,
		SR_POP3_NOT_PASSWORD = 13,
		SR_POP3_NOT_USERNAME = 12,
		SR_POP3_NOT_CONNECT = 11,
		SR_POP3_NOT_FOUND = 10,
		SR_POP3_NOT_OK = 9,
		SR_FAILEDRECIPIENT = 8,
		SR_SMTPEXCEPTION = 7,
		SR_INVALIDOPERATION = 6,
		SR_ARGOUTOFRANGE = 5,
		SR_ARGNULL = 4,
		SR_FAILED = 3,
		SR_INVALIDSETTING = 2,
		SR_EXECUTING =1,
		/// <summary>
		/// Since its value is 0, SR_COMPLETED is the default value of any SMTP_RESULT field left
		/// unassigned.
		/// </summary>
		SR_COMPLETED = 0
	} ;
	#endregion
#endregion
}
