namespace PelviNexCtlPort
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Maps the user list's COMn names to this system's serial devices: on Windows COMn stays
	/// COMn, elsewhere COMn is DevicePrefix + (n - 1), /dev/ttyS0 for COM1 by default.
	/// </summary>
	public static class CComPortName
	{
		/// <summary>
		/// The device path before the number; the environment variable PELVINEX_TTY_PREFIX sets
		/// it at start (for example a folder where socat links a pseudo-terminal as ttyS0).
		/// </summary>
		public static string DevicePrefix = Environment.GetEnvironmentVariable("PELVINEX_TTY_PREFIX") ?? "/dev/ttyS";

		private static bool f_IsWindows()
		{
			return Path.DirectorySeparatorChar == '\\';
		}

		/// <summary>
		/// The device path of "COMn"; a name that is not COMn (n from 1) is returned unchanged.
		/// </summary>
		public static string ToDevicePath(string strComName)
		{
			int intNo;
			if (f_IsWindows() || strComName == null || !strComName.StartsWith("COM", StringComparison.OrdinalIgnoreCase) ||
				!int.TryParse(strComName.Substring(3), out intNo) || intNo < 1)
			{
				return strComName;
			}
			return DevicePrefix + (intNo - 1);
		}

		/// <summary>
		/// The COMn names (COM1 to COM256) whose device exists.
		/// </summary>
		public static string[] GetPortNames()
		{
			if (f_IsWindows())
			{
				return System.IO.Ports.SerialPort.GetPortNames();
			}
			List<string> lstNames = new List<string>();
			for (int i = 1; i <= 256; i++)
			{
				if (File.Exists(ToDevicePath("COM" + i)))
				{
					lstNames.Add("COM" + i);
				}
			}
			return lstNames.ToArray();
		}
	}
}

namespace RS232C
{
	using System;
	using System.IO;
	using System.IO.Ports;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Opens a serial line as a Stream whose ReadTimeout is honoured: System.IO.Ports.SerialPort
	/// (8 data bits, no parity, one stop bit). Mono's SerialPort cannot open a pseudo-terminal,
	/// which has no modem lines, so on Unix such a device is opened directly.
	/// </summary>
	public static class CSerialLine
	{
		public static Stream Open(string strDevicePath, int intBaudRate)
		{
			SerialPort port = new SerialPort(strDevicePath, intBaudRate, Parity.None, 8, StopBits.One);
			try
			{
				port.Open();
				return port.BaseStream;
			}
			catch (IOException)
			{
				if (Path.DirectorySeparatorChar == '\\')
				{
					throw;
				}
				return new CPtyStream(strDevicePath);
			}
		}
	}

	/// <summary>
	/// A raw terminal device read with poll(2), so that reads time out and stop when closed.
	/// </summary>
	internal sealed class CPtyStream : Stream
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct POLLFD
		{
			public int fd;
			public short events;
			public short revents;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int open(string path, int flags);
		[DllImport("libc", SetLastError = true)]
		private static extern int close(int fd);
		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
		[DllImport("libc", SetLastError = true)]
		private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
		[DllImport("libc", SetLastError = true)]
		private static extern int poll(ref POLLFD fds, uint nfds, int timeout);

		private const int O_RDWR = 2;
		private const int O_NOCTTY = 0x100;
		private const short POLLIN = 1;
		private const int POLL_SLICE = 200;

		private int m_intFd;
		private int m_intReadTimeout = System.Threading.Timeout.Infinite;

		public CPtyStream(string strPath)
		{
			m_intFd = open(strPath, O_RDWR | O_NOCTTY);
			if (m_intFd < 0)
			{
				throw new IOException("Cannot open " + strPath + " (errno " + Marshal.GetLastWin32Error() + ").");
			}
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override bool CanTimeout { get { return true; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override int ReadTimeout { get { return m_intReadTimeout; } set { m_intReadTimeout = value; } }

		public override int Read(byte[] buffer, int offset, int count)
		{
			// Waits in slices so that a Close from another thread ends the wait.
			int intWaited = 0;
			while (true)
			{
				int intFd = m_intFd;
				if (intFd < 0)
				{
					throw new ObjectDisposedException("CPtyStream");
				}
				int intSlice = (m_intReadTimeout < 0) ? POLL_SLICE : Math.Max(0, Math.Min(POLL_SLICE, m_intReadTimeout - intWaited));
				POLLFD pfd = new POLLFD { fd = intFd, events = POLLIN };
				if (poll(ref pfd, 1, intSlice) > 0)
				{
					break;
				}
				intWaited += intSlice;
				if (m_intReadTimeout >= 0 && intWaited >= m_intReadTimeout)
				{
					throw new TimeoutException();
				}
			}
			byte[] bytTmp = new byte[count];
			long lngRead = (long)read(m_intFd, bytTmp, (IntPtr)count);
			if (lngRead < 0)
			{
				throw new IOException("Read failed (errno " + Marshal.GetLastWin32Error() + ").");
			}
			Buffer.BlockCopy(bytTmp, 0, buffer, offset, (int)lngRead);
			return (int)lngRead;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			byte[] bytTmp = new byte[count];
			Buffer.BlockCopy(buffer, offset, bytTmp, 0, count);
			if ((long)write(m_intFd, bytTmp, (IntPtr)count) != count)
			{
				throw new IOException("Write failed (errno " + Marshal.GetLastWin32Error() + ").");
			}
		}

		public override void Flush()
		{
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		protected override void Dispose(bool disposing)
		{
			int intFd = m_intFd;
			m_intFd = -1;
			if (intFd >= 0)
			{
				close(intFd);
			}
			base.Dispose(disposing);
		}
	}
}
