/*
 * Drives the serial projector search from the main window against a simulator reached through a
 * socat pseudo-terminal pair, then powers the projector it finds on. A device thread reads and
 * drops the first two requests at 38400 before the simulator starts answering, so the search has
 * to go on to another rate and reports 19200. In the finally block the device prefix is restored,
 * socat is killed and the temporary folder is removed.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PelviNexCtlPort;
using PJData;
using ProjectorSimulator;
using RS232C;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>The serial search and a serial projector, driven from the main window.</summary>
	public class SerialSearchTests
	{
		const int COLUMN_SETTINGNAME = 2, COLUMN_STATUS = 7;

		/// <summary>
		/// The simulator's end of a pseudo-terminal pair whose other end is linked as ttyS2, that
		/// is COM3. It keeps silent to the two model requests at the first rate, 38400, as a
		/// projector set to another rate does, then answers.
		/// </summary>
		[Fact]
		public void SearchRegistersTheProjectorAtTheRateItAnswersThenItPowersOn()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			Process socat = Process.Start(new ProcessStartInfo("socat",
				"pty,raw,echo=0,link=" + dir + "/ttyS2 pty,raw,echo=0,link=" + dir + "/sim") { UseShellExecute = false });
			string prefix = CComPortName.DevicePrefix;
			try
			{
				// socat makes its links asynchronously, so the test waits up to five seconds for
				// both to appear.
				for (int i = 0; i < 50 && !(File.Exists(dir + "/ttyS2") && File.Exists(dir + "/sim")); i++)
				{
					Thread.Sleep(100);
				}
				// With this prefix, COM port names resolve to links inside the temporary folder.
				CComPortName.DevicePrefix = dir + "/ttyS";
				using (var sim = new Simulator())
				using (var rig = new MainWindowRig(0))
				{
					Thread device = new Thread(() =>
					{
						using (Stream line = CSerialLine.Open(dir + "/sim", 38400))
						{
							// The two requests are 11 bytes each; Read may return fewer bytes than
							// asked for, so the loop runs until all 22 are in.
							byte[] bytRequests = new byte[2 * 11];
							for (int n = 0; n < bytRequests.Length; n += line.Read(bytRequests, n, bytRequests.Length - n)) { }
						}
						// The simulator takes over the line only after the silent reader has
						// closed it.
						sim.StartSerial(dir + "/sim");
					}) { IsBackground = true };
					device.Start();
					string[] hit = null;
					rig.WithDialog<FormAutoSearchSerial>(() => rig.Form.mnuProjectorSearchSerial.PerformClick(), dialog =>
					{
						// The port, name and rate of the hit are captured for the assert below.
						dialog.OnHitSerialSearch += (port, name, baud) => hit = new[] { port, name, baud };
						((Button)dialog.Controls.Find("btnStart", true)[0]).PerformClick();
					});

					Assert.Equal(new[] { "COM3", "PJ-SIMULATOR", "19200" }, hit);
					CProjectorDataThread thread = (CProjectorDataThread)Assert.Single(rig.Data.m_colPjDatas.Values);
					Assert.Equal(PelviNex.DeviceType.SERIAL, thread.ConnectType);
					Assert.Equal("COM3", thread.ConnectName);
					Assert.Equal("19200", thread.ConnectNumber);
					// The new registration is also saved to the default user list.
					Assert.Contains("CommPort=COM3", File.ReadAllText(CPcCtlUtPro4Data.GetDefaultUserListPath()));
					Assert.Equal("PJ-SIMULATOR", rig.Cell(thread.DataID, COLUMN_SETTINGNAME));
					Assert.True(rig.WaitFor(() => rig.Cell(thread.DataID, COLUMN_STATUS) == "Standby"));

					rig.Select(thread.DataID);
					rig.Form.mnuProjectorPowerOn.PerformClick();
					Assert.True(rig.WaitFor(() => rig.Cell(thread.DataID, COLUMN_STATUS) == "Power on"));
					Assert.Equal(4, sim.State.RunningState);
				}
			}
			finally
			{
				CComPortName.DevicePrefix = prefix;
				socat.Kill();
				socat.WaitForExit();
				Directory.Delete(dir, true);
			}
		}
	}
}
