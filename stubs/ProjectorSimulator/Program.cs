// Console front of the projector simulator (a stand-in for the device; see Simulator.cs).
//   mono ProjectorSimulator.exe [port] [--device PATH] [--model IITTYY[BB]]
// Prints the TCP port it listens on (port 0 = any free port) as the first line, then reads
// control lines on stdin and answers each with one line:
//   error <24 hex digits>    sets the 12 bytes of the error status
//   get <field>              prints a ProjectorState field (get gain <id> <sub> prints a gain)
//   set <field> <value>      sets a number or text field
namespace ProjectorSimulator
{
	using System;
	using System.Globalization;
	using System.Reflection;
	using System.Threading;

	public static class Program
	{
		public static int Main(string[] args)
		{
			int intPort = 0;
			string strDevice = null;
			Simulator sim = new Simulator();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--device" && i + 1 < args.Length)
				{
					strDevice = args[++i];
				}
				else if (args[i] == "--model" && i + 1 < args.Length)
				{
					// Model bytes as hex pairs: id, type, year and optionally base.
					byte[] bytModel = f_ParseHex(args[++i]);
					sim.State.ModelID = bytModel[0];
					sim.State.ModelType = bytModel[1];
					sim.State.ModelYear = bytModel[2];
					sim.State.ModelBase = (bytModel.Length > 3) ? bytModel[3] : (byte)0;
				}
				else
				{
					intPort = int.Parse(args[i]);
				}
			}
			Console.WriteLine(sim.Start(intPort));
			if (strDevice != null)
			{
				sim.StartSerial(strDevice);
			}
			string strLine;
			while ((strLine = Console.ReadLine()) != null)
			{
				Console.WriteLine(f_Control(sim.State, strLine.Trim().Split(' ')));
			}
			// Without a console the simulator runs until it is stopped.
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		private static string f_Control(ProjectorState st, string[] strWords)
		{
			try
			{
				lock (st)
				{
					if (strWords[0] == "error")
					{
						byte[] bytStatus = f_ParseHex(strWords[1]);
						Array.Copy(bytStatus, st.ErrorStatus, Math.Min(12, bytStatus.Length));
						return "ok";
					}
					if (strWords[0] == "get" && strWords[1] == "gain")
					{
						SimGain gain = st.Gains[(int.Parse(strWords[2]) << 8) | int.Parse(strWords[3])];
						return gain.Min + " " + gain.Max + " " + gain.Default + " " + gain.Current;
					}
					FieldInfo field = typeof(ProjectorState).GetField(strWords[1],
						BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					if (strWords[0] == "get")
					{
						object value = field.GetValue(st);
						return (value is byte[]) ? BitConverter.ToString((byte[])value) : Convert.ToString(value);
					}
					if (strWords[0] == "set")
					{
						field.SetValue(st, Convert.ChangeType(strWords[2], field.FieldType, CultureInfo.InvariantCulture));
						return "ok";
					}
				}
			}
			catch (Exception ex)
			{
				return "error: " + ex.Message;
			}
			return "error: unknown control line";
		}

		private static byte[] f_ParseHex(string strHex)
		{
			byte[] bytOut = new byte[strHex.Length / 2];
			for (int i = 0; i < bytOut.Length; i++)
			{
				bytOut[i] = byte.Parse(strHex.Substring(2 * i, 2), NumberStyles.HexNumber);
			}
			return bytOut;
		}
	}
}
