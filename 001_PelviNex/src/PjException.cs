namespace PelviNex
{
	using System;

	/// <summary>
	/// The result of a PjControl call: Code 0 is success, a negative code names the failure.
	/// </summary>
	public class PjException : Exception
	{
		public enum ErrorCode : int
		{
			SUCCESS = 0,
			None = 0,
			/// <summary>An unexpected exception inside the transport.</summary>
			Exception = -1,
			OUTOFMEMORY = -2,
			/// <summary>The line or socket failed, was closed, or is not connected.</summary>
			InterfaceError = -5,
			/// <summary>No complete reply within the call's timeout.</summary>
			Timeout = -21,
			/// <summary>The TCP connection could not be made within the connect timeout.</summary>
			CommTimeout = -100,
			/// <summary>Error reply 00h xxh: the projector does not know or support the command.</summary>
			CommandNotSupported = -101,
			/// <summary>Any other error reply, or a reply too short for the request.</summary>
			ResponseError = -102,
			/// <summary>Error reply 01h xxh or 03h xxh (invalid value, terminal or gain), or a bad argument.</summary>
			ErrInvalidParam = -111,
			/// <summary>Error reply 02h 0Dh: the projector refuses the command in its power state.</summary>
			BusCommandInvalid = -123,
			Err1WStandby = -123,
			/// <summary>A garbled reply: wrong checksum or unexpected command bytes.</summary>
			NAK = -127
		}

		private readonly ErrorCode m_Code;

		public PjException(ErrorCode code) : this(code, null)
		{
		}

		/// <summary>
		/// strDetail, when given, is appended to the message.
		/// </summary>
		public PjException(ErrorCode code, string strDetail)
			: base(f_GetMessage(code) + (string.IsNullOrEmpty(strDetail) ? "" : " " + strDetail))
		{
			m_Code = code;
		}

		public ErrorCode Code
		{
			get { return m_Code; }
		}

		private static string f_GetMessage(ErrorCode code)
		{
			switch (code)
			{
				case ErrorCode.SUCCESS: return "Success.";
				case ErrorCode.Exception: return "The transport failed (-1).";
				case ErrorCode.OUTOFMEMORY: return "Out of memory (-2).";
				case ErrorCode.InterfaceError: return "The connection to the projector failed (-5).";
				case ErrorCode.Timeout: return "The projector did not answer in time (-21).";
				case ErrorCode.CommTimeout: return "The connection to the projector timed out (-100).";
				case ErrorCode.CommandNotSupported: return "The projector does not support this command (-101).";
				case ErrorCode.ResponseError: return "The projector answered with an error (-102).";
				case ErrorCode.ErrInvalidParam: return "The projector refused the value (-111).";
				case ErrorCode.BusCommandInvalid: return "The projector cannot accept this command in its current state (-123).";
				case ErrorCode.NAK: return "The projector's reply was garbled (-127).";
				default: return "Projector error " + (int)code + ".";
			}
		}
	}
}
