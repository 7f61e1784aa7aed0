// A stand-in for the projector, which is a device that cannot be had here. It keeps one
// projector's state and answers the control protocol of PelviNex.PjControl from it, with the
// library's own command table, on 127.0.0.1 (TCP) and on a serial line (for example one end of a
// socat pseudo-terminal pair). Program.cs is the console front; tests start it in-process.
namespace ProjectorSimulator
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using PelviNex;
	using RS232C;

	/// <summary>
	/// The range and value of one gain or 3D parameter.
	/// </summary>
	public class SimGain
	{
		public byte Status;
		public short Min, Max, Default, Current, LargeStep, SmallStep;

		public SimGain(byte bytStatus, short shtMin, short shtMax, short shtDefault, short shtLarge, short shtSmall)
		{
			Status = bytStatus;
			Min = shtMin;
			Max = shtMax;
			Default = shtDefault;
			Current = shtDefault;
			LargeStep = shtLarge;
			SmallStep = shtSmall;
		}
	}

	/// <summary>
	/// The projector's state. Lock it while reading or changing it from another thread.
	/// </summary>
	public class ProjectorState
	{
		/// <summary>0 = standby, 4 = power on.</summary>
		public int RunningState;
		public int Input = 1;
		public int PictureMute, SoundMute, OSDMute, Freeze, Standby1W;
		/// <summary>The projector name as sent by the control (at most 49 bytes).</summary>
		public byte[] Name = Encoding.ASCII.GetBytes("PROJECTOR");
		/// <summary>Gains by (id &lt;&lt; 8) | sub.</summary>
		public Dictionary<int, SimGain> Gains = new Dictionary<int, SimGain>();
		/// <summary>3D parameters by _3D_PARAM_ID.</summary>
		public Dictionary<int, SimGain> Params3D = new Dictionary<int, SimGain>();
		/// <summary>Lamp setups by LAMP_SETUP_ID.</summary>
		public Dictionary<int, int> LampSetups = new Dictionary<int, int> { { 0x07, 0 }, { 0x57, 0 }, { 0x58, 8 }, { 0xD7, 0 }, { 0xD8, 0 } };
		/// <summary>Hours are kept in seconds; one entry per lamp.</summary>
		public int[] LampUsage = { 1200 * 3600, 600 * 3600 };
		public int LampLife = 4000 * 3600;
		public int FilterUsage = 100 * 3600, FilterWarnTime = 200 * 3600, ProjectorHours = 1500 * 3600;
		/// <summary>0 = open, 1 = closed.</summary>
		public int LensCover, Shutter;
		/// <summary>Lens motion by LENS_CTRL_ID: 1 plus, -1 minus, 0 stopped.</summary>
		public int[] LensMotion = new int[4];
		public byte[][] Mac = { new byte[] { 2, 0, 0, 0, 0, 1 }, new byte[] { 2, 0, 0, 0, 0, 2 }, new byte[] { 2, 0, 0, 0, 0, 3 } };
		public byte ModelID = 0x12, ModelType = 0x00, ModelYear = 0x09, ModelBase = 0x00;
		public string ModelName = "PJ-SIMULATOR";
		/// <summary>The 12 bytes of the error status request.</summary>
		public byte[] ErrorStatus = new byte[12];
		public string SignalName = "Computer", FreqH = "31.47kHz", FreqV = "59.94Hz", SyncPol = "H-/V-";

		public ProjectorState()
		{
			for (int i = 0; i <= 4; i++)
			{
				Gains[i << 8] = (i == 3) ? new SimGain(2, -50, 50, 0, 10, 1) : new SimGain(2, 0, 100, 50, 10, 1);
			}
			Gains[5 << 8] = new SimGain(2, 0, 63, 10, 8, 1);
			// Colour temperature as the program numbers it: 0 = 5000 K ... 5 = 10500 K, 1 (6500 K) by default.
			Gains[19 << 8] = new SimGain(1, 0, 5, 1, 1, 1);
			for (int i = 0; i <= 5; i++)
			{
				Gains[(20 << 8) | i] = new SimGain(1, -31, 31, 0, 4, 1);
			}
			Gains[21 << 8] = new SimGain(2, -30, 30, 0, 5, 1);
			Gains[(21 << 8) | 1] = new SimGain(2, -30, 30, 0, 5, 1);
			Params3D[1] = new SimGain(1, 0, 3, 0, 1, 1);
			Params3D[2] = new SimGain(1, 0, 1, 0, 1, 1);
			Params3D[3] = new SimGain(1, 0, 100, 0, 10, 1);
			Params3D[4] = new SimGain(1, 0, 1, 0, 1, 1);
		}
	}

	/// <summary>
	/// Serves ProjectorState over TCP (Start) and serial lines (StartSerial) until Stop.
	/// </summary>
	public class Simulator : IDisposable
	{
		/// <summary>Marks an error result of f_Apply: ERR | (error byte 1 &lt;&lt; 8) | error byte 2.</summary>
		private const int ERR = 0x10000;

		public readonly ProjectorState State = new ProjectorState();
		private readonly List<Stream> m_Streams = new List<Stream>();
		private TcpListener m_Listener;
		private volatile bool m_blnStopped;

		/// <summary>Listens on 127.0.0.1:intPort (0 = any free port) and returns the port.</summary>
		public int Start(int intPort)
		{
			m_Listener = new TcpListener(IPAddress.Loopback, intPort);
			m_Listener.Start();
			f_StartThread(f_AcceptLoop);
			return ((IPEndPoint)m_Listener.LocalEndpoint).Port;
		}

		/// <summary>Serves the protocol on a serial device (38400 baud on a real line).</summary>
		public void StartSerial(string strDevicePath)
		{
			Stream stream = CSerialLine.Open(strDevicePath, 38400);
			lock (m_Streams)
			{
				m_Streams.Add(stream);
			}
			f_StartThread(() => f_Serve(stream));
		}

		public void Stop()
		{
			m_blnStopped = true;
			if (m_Listener != null)
			{
				m_Listener.Stop();
			}
			lock (m_Streams)
			{
				foreach (Stream stream in m_Streams)
				{
					stream.Close();
				}
				m_Streams.Clear();
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private static void f_StartThread(ThreadStart start)
		{
			Thread thread = new Thread(start);
			thread.IsBackground = true;
			thread.Start();
		}

		private void f_AcceptLoop()
		{
			while (!m_blnStopped)
			{
				Stream stream;
				try
				{
					stream = m_Listener.AcceptTcpClient().GetStream();
				}
				catch (Exception)
				{
					return;
				}
				lock (m_Streams)
				{
					m_Streams.Add(stream);
				}
				f_StartThread(() => f_Serve(stream));
			}
		}

		/// <summary>
		/// Reads frames and writes each answer; a frame with a wrong checksum gets no answer.
		/// </summary>
		private void f_Serve(Stream stream)
		{
			try
			{
				byte[] bytHead = new byte[PjCommandTable.HEAD_LENGTH];
				while (!m_blnStopped && f_ReadAll(stream, bytHead, 0, bytHead.Length))
				{
					byte[] bytFrame = new byte[bytHead.Length + bytHead[4] + 1];
					bytHead.CopyTo(bytFrame, 0);
					if (!f_ReadAll(stream, bytFrame, bytHead.Length, bytFrame.Length - bytHead.Length))
					{
						break;
					}
					if (PjCommandTable.GetSum(bytFrame, 0, bytFrame.Length - 2) == bytFrame[bytFrame.Length - 1])
					{
						byte[] bytReply = Answer(bytFrame);
						stream.Write(bytReply, 0, bytReply.Length);
						stream.Flush();
					}
				}
			}
			catch (Exception)
			{
			}
			stream.Close();
			lock (m_Streams)
			{
				m_Streams.Remove(stream);
			}
		}

		private static bool f_ReadAll(Stream stream, byte[] bytBuf, int intOffset, int intCount)
		{
			while (intCount > 0)
			{
				int intRead = stream.Read(bytBuf, intOffset, intCount);
				if (intRead <= 0)
				{
					return false;
				}
				intOffset += intRead;
				intCount -= intRead;
			}
			return true;
		}

		/// <summary>
		/// The reply to one checked request frame, computed from and applied to State.
		/// </summary>
		public byte[] Answer(byte[] bytFrame)
		{
			int intRow = PjCommandTable.Find(bytFrame[0], bytFrame[1]);
			byte[] bytData = new byte[bytFrame[4]];
			Array.Copy(bytFrame, PjCommandTable.HEAD_LENGTH, bytData, 0, bytData.Length);
			ProjectorState st = State;
			byte[] bytReply = null;
			int intErr = 0;
			lock (st)
			{
				if (intRow < 0)
				{
					intErr = ERR | (PjCommandTable.ERR_COMMAND << 8);
				}
				else if (st.RunningState == 0 && f_NeedsPower((CMD_INDEX)intRow))
				{
					intErr = ERR | (PjCommandTable.ERR_STATE << 8) | PjCommandTable.ERR_STATE_POWER_OFF;
				}
				else
				{
					intErr = f_Apply(st, (CMD_INDEX)intRow, bytData, ref bytReply);
				}
			}
			if (intErr != 0)
			{
				return PjCommandTable.BuildFrame((byte)(bytFrame[0] | PjCommandTable.ERR_BITS), bytFrame[1], bytFrame[2], bytFrame[3],
					new byte[] { (byte)(intErr >> 8), (byte)intErr });
			}
			return PjCommandTable.BuildFrame(PjCommandTable.Table[intRow, (int)HeadTableFormat.AckCommand1],
				PjCommandTable.Table[intRow, (int)HeadTableFormat.AckCommand2], bytFrame[2], bytFrame[3], bytReply);
		}

		private static bool f_NeedsPower(CMD_INDEX index)
		{
			switch (index)
			{
				case CMD_INDEX.CMD_INPUT:
				case CMD_INDEX.CMD_PICTURE_MUTE_ON:
				case CMD_INDEX.CMD_PICTURE_MUTE_OFF:
				case CMD_INDEX.CMD_SOUND_MUTE_ON:
				case CMD_INDEX.CMD_SOUND_MUTE_OFF:
				case CMD_INDEX.CMD_OSD_MUTE_ON:
				case CMD_INDEX.CMD_OSD_MUTE_OFF:
				case CMD_INDEX.CMD_GAIN:
				case CMD_INDEX.CMD_FREEZE:
				case CMD_INDEX.CMD_SHUTTER_CLOSE:
				case CMD_INDEX.CMD_SHUTTER_OPEN:
				case CMD_INDEX.CMD_LENS_CTRL:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Applies one command; returns 0 with the reply data, or ERR with the two error bytes.
		/// </summary>
		private static int f_Apply(ProjectorState st, CMD_INDEX index, byte[] d, ref byte[] bytReply)
		{
			const int ERR_PARAM = ERR | (PjCommandTable.ERR_PARAM << 8);
			SimGain gain;
			int intValue;
			switch (index)
			{
				case CMD_INDEX.CMD_POWER_ON: st.RunningState = 4; break;
				case CMD_INDEX.CMD_POWER_OFF: st.RunningState = 0; break;
				case CMD_INDEX.CMD_INPUT:
					if (d.Length < 2 || d[1] < 1) return ERR_PARAM | 0x01;
					st.Input = d[1];
					break;
				case CMD_INDEX.CMD_PICTURE_MUTE_ON: st.PictureMute = 1; break;
				case CMD_INDEX.CMD_PICTURE_MUTE_OFF: st.PictureMute = 0; break;
				case CMD_INDEX.CMD_SOUND_MUTE_ON: st.SoundMute = 1; break;
				case CMD_INDEX.CMD_SOUND_MUTE_OFF: st.SoundMute = 0; break;
				case CMD_INDEX.CMD_OSD_MUTE_ON: st.OSDMute = 1; break;
				case CMD_INDEX.CMD_OSD_MUTE_OFF: st.OSDMute = 0; break;
				case CMD_INDEX.CMD_FREEZE:
					if (d.Length < 1 || (d[0] != 1 && d[0] != 2)) return ERR_PARAM;
					st.Freeze = (d[0] == 1) ? 1 : 0;
					break;
				case CMD_INDEX.CMD_SHUTTER_CLOSE: st.Shutter = 1; break;
				case CMD_INDEX.CMD_SHUTTER_OPEN: st.Shutter = 0; break;
				case CMD_INDEX.CMD_LENS_CTRL:
					if (d.Length < 2 || d[0] > 3 || (d[1] != 0x00 && d[1] != 0x7F && d[1] != 0x81)) return ERR_PARAM;
					st.LensMotion[d[0]] = (d[1] == 0x7F) ? 1 : (d[1] == 0x81) ? -1 : 0;
					break;
				case CMD_INDEX.CMD_GAIN:
					// Absolute values must lie in the range; relative steps stop at its ends.
					if (d.Length < 5 || !st.Gains.TryGetValue((d[0] << 8) | (d[1] == 0xFF ? 0 : d[1]), out gain)) return ERR | 0x0300;
					intValue = (short)(d[3] | (d[4] << 8));
					if (d[2] == 1)
					{
						intValue = Math.Max(gain.Min, Math.Min(gain.Max, gain.Current + intValue));
					}
					else if (d[2] != 0 || intValue < gain.Min || intValue > gain.Max)
					{
						return ERR_PARAM;
					}
					gain.Current = (short)intValue;
					break;
				case CMD_INDEX.CMD_GAIN_PARA_REQ_3:
					if (d.Length < 2 || !st.Gains.TryGetValue((d[0] << 8) | (d[1] == 0xFF ? 0 : d[1]), out gain)) return ERR | 0x0300;
					bytReply = f_Range(gain);
					break;
				case CMD_INDEX.CMD_3D_PARAM_REQ:
					if (d.Length < 1 || !st.Params3D.TryGetValue(d[0], out gain)) return ERR_PARAM;
					bytReply = f_Range(gain);
					break;
				case CMD_INDEX.CMD_3D_PARAM_SET:
					if (d.Length < 3 || !st.Params3D.TryGetValue(d[0], out gain)) return ERR_PARAM;
					intValue = (short)(d[1] | (d[2] << 8));
					if (intValue < gain.Min || intValue > gain.Max) return ERR_PARAM;
					gain.Current = (short)intValue;
					break;
				case CMD_INDEX.CMD_SETTING_REQ:
					if (d.Length < 1 || !st.LampSetups.TryGetValue(d[0], out intValue)) return ERR_PARAM;
					bytReply = new byte[] { d[0], (byte)intValue, (byte)(intValue >> 8) };
					break;
				case CMD_INDEX.CMD_SETTING_SET:
					if (d.Length < 3 || !st.LampSetups.ContainsKey(d[0])) return ERR_PARAM;
					intValue = d[1] | (d[2] << 8);
					if (d[0] == 0x07 && intValue > 3) return ERR_PARAM;
					st.LampSetups[d[0]] = intValue;
					break;
				case CMD_INDEX.CMD_PJ_INFO_SET:
					if (d.Length > PjCommandTable.NAME_LENGTH) return ERR_PARAM;
					st.Name = d;
					break;
				case CMD_INDEX.CMD_LAMP_INFO_REQ:
					bytReply = new byte[PjCommandTable.NAME_LENGTH + 12];
					Array.Copy(st.Name, bytReply, Math.Min(st.Name.Length, PjCommandTable.NAME_LENGTH));
					f_PutInt(bytReply, PjCommandTable.NAME_LENGTH, st.ProjectorHours);
					f_PutInt(bytReply, PjCommandTable.NAME_LENGTH + 4, st.LampUsage[0]);
					f_PutInt(bytReply, PjCommandTable.NAME_LENGTH + 8, st.FilterUsage);
					break;
				case CMD_INDEX.CMD_LAMP_INFO_REQ_2:
					if (d.Length < 2 || d[0] >= st.LampUsage.Length) return ERR_PARAM;
					int intRemain = Math.Max(0, st.LampLife - st.LampUsage[d[0]]);
					if (d[1] == 0x01) intValue = st.LampUsage[d[0]];
					else if (d[1] == 0x04) intValue = (int)((long)intRemain * 100 / st.LampLife);
					else if (d[1] == 0x08) intValue = intRemain;
					else return ERR_PARAM;
					bytReply = new byte[6] { d[0], d[1], 0, 0, 0, 0 };
					f_PutInt(bytReply, 2, intValue);
					break;
				case CMD_INDEX.CMD_FILTER_WARNTIME_REQ:
					bytReply = new byte[8];
					f_PutInt(bytReply, 0, st.FilterUsage);
					f_PutInt(bytReply, 4, st.FilterWarnTime);
					break;
				case CMD_INDEX.CMD_ERROR_REQ:
					bytReply = (byte[])st.ErrorStatus.Clone();
					break;
				case CMD_INDEX.CMD_PJ_INFO_REQ:
					bytReply = new byte[] { (byte)st.RunningState, (byte)(st.RunningState >= 1 && st.RunningState <= 5 ? 1 : 0),
						(byte)st.Input, (byte)st.PictureMute, (byte)st.SoundMute, (byte)st.OSDMute, (byte)st.Freeze, (byte)st.Standby1W };
					break;
				case CMD_INDEX.CMD_RUNNING_SENSE:
					bytReply = new byte[] { (byte)(st.RunningState == 0 ? 0x00 : 0x02) };
					break;
				case CMD_INDEX.CMD_LENS_COVER_REQ:
					bytReply = new byte[] { (byte)st.LensCover };
					break;
				case CMD_INDEX.CMD_COMMON_DATA_REQ:
					bytReply = new byte[64];
					string[] strInfo = { st.SignalName, st.FreqH, st.FreqV, st.SyncPol };
					for (int i = 0; i < 4; i++)
					{
						byte[] bytText = Encoding.ASCII.GetBytes(strInfo[i]);
						Array.Copy(bytText, 0, bytReply, i * 16, Math.Min(15, bytText.Length));
					}
					break;
				case CMD_INDEX.CMD_INFO_STR_REQ:
					if (d.Length < 1) return ERR_PARAM;
					if (d[0] == PjCommandTable.INFO_STR_MODEL_NAME) bytReply = Encoding.ASCII.GetBytes(st.ModelName);
					else if (d[0] - PjCommandTable.INFO_STR_MAC < st.Mac.Length) bytReply = st.Mac[d[0] - PjCommandTable.INFO_STR_MAC];
					else return ERR_PARAM;
					break;
				case CMD_INDEX.CMD_BASEMODELTYPE_REQ:
					if (d.Length > 0 && d[0] != 0) return ERR_PARAM;
					byte[] bytName = Encoding.ASCII.GetBytes(st.ModelName);
					bytReply = new byte[4 + bytName.Length];
					bytReply[0] = st.ModelID;
					bytReply[1] = st.ModelType;
					bytReply[2] = st.ModelYear;
					bytReply[3] = st.ModelBase;
					bytName.CopyTo(bytReply, 4);
					break;
				default:
					return ERR | (PjCommandTable.ERR_COMMAND << 8);
			}
			return 0;
		}

		private static byte[] f_Range(SimGain gain)
		{
			short[] shtValues = { gain.Min, gain.Max, gain.Default, gain.Current, gain.LargeStep, gain.SmallStep };
			byte[] bytReply = new byte[13];
			bytReply[0] = gain.Status;
			for (int i = 0; i < shtValues.Length; i++)
			{
				bytReply[1 + 2 * i] = (byte)shtValues[i];
				bytReply[2 + 2 * i] = (byte)(shtValues[i] >> 8);
			}
			return bytReply;
		}

		private static void f_PutInt(byte[] bytBuf, int intOffset, int intValue)
		{
			BitConverter.GetBytes(intValue).CopyTo(bytBuf, intOffset);
		}
	}
}
