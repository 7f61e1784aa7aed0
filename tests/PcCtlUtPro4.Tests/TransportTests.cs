/*
 * Tests the projector transport layer, PjManager and PjControl, against the simulator over TCP and
 * over a socat pseudo-terminal. It covers a power and name round trip, a failed connect, error
 * replies, reply timeouts and powering on over serial. PjManager counts its open connections: a
 * successful Connect adds one and disposing the PjControl removes it. Each call takes a timeout as
 * its last argument and leaves its outcome in LastError.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PelviNex;
using PelviNexCtlPort;
using ProjectorSimulator;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	public class TransportTests
	{
		/// <summary>
		/// This helper fails the test unless the manager reports EC_NONE, and returns the new
		/// control.
		/// </summary>
		private static PjControl Connect(PjManager mgr, DeviceType type, string name, string number)
		{
			PjControl ctl = null;
			Assert.Equal(PjManager.ERROR_CODE.EC_NONE, mgr.Connect(type, name, number, true, ref ctl));
			return ctl;
		}

		[Fact]
		public void LanPowerAndNameRoundTripThenDisposeFreesTheSlot()
		{
			using (var sim = new Simulator())
			{
				// Port 0 lets the simulator bind a free port, which Start returns.
				string port = sim.Start(0).ToString();
				var mgr = new PjManager();
				PjControl ctl = Connect(mgr, DeviceType.LAN, "127.0.0.1", port);
				Assert.Equal(1, mgr.Count);
				var sent = new List<byte[]>();
				string target = null;
				// OnSend reports each packet written and its target; the first packet and the
				// address:port target are checked below.
				ctl.OnSend += (time, t, pkt, len) => { sent.Add(pkt); target = t; };

				ctl.SetPower(1, 2000);
				Assert.Equal(PjException.ErrorCode.SUCCESS, ctl.LastError.Code);
				// These are the exact bytes the power command must put on the wire.
				Assert.Equal(new byte[] { 0x02, 0x00, 0x00, 0x00, 0x00, 0x02 }, sent[0]);
				Assert.Equal("127.0.0.1:" + port, target);
				var info = new PJ_PROJECTOR_INFO();
				Assert.Equal(0, ctl.GetProjectorInfo(ref info, 2000));
				Assert.Equal(1, info.Power);
				Assert.Equal(4, sim.State.RunningState);

				ctl.SetProjectorName(Encoding.ASCII.GetBytes("Hall 2"), 2000);
				// The buffer holds 50 bytes; the unused tail comes back as zeros and is trimmed
				// before the comparison.
				byte[] name = new byte[50];
				Assert.Equal(0, ctl.GetProjectorName(ref name, 2000));
				Assert.Equal("Hall 2", Encoding.ASCII.GetString(name).TrimEnd('\0'));

				ctl.Dispose();
				Assert.Equal(0, mgr.Count);
			}
		}

		[Fact]
		public void ConnectWhereNothingListensFailsAndKeepsNoSlot()
		{
			// The test binds a free loopback port and then releases it, so a connect to that port
			// finds nothing listening.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
			probe.Stop();
			var mgr = new PjManager();
			PjControl ctl = null;
			// A failed connect leaves ctl null and the manager's count at zero.
			Assert.Equal(PjManager.ERROR_CODE.EC_CONNECTERROR, mgr.Connect(DeviceType.LAN, "127.0.0.1", port, true, ref ctl));
			Assert.Null(ctl);
			Assert.Equal(0, mgr.Count);
		}

		[Fact]
		public void ErrorRepliesAndTimeoutsSetLastError()
		{
			using (var sim = new Simulator())
			{
				var mgr = new PjManager();
				PjControl ctl = Connect(mgr, DeviceType.LAN, "127.0.0.1", sim.Start(0).ToString());
				// In standby the projector refuses a mute; a later success clears LastError.
				Assert.Equal((int)PjException.ErrorCode.BusCommandInvalid, ctl.SetPictureMute(1, 2000));
				Assert.Equal(PjException.ErrorCode.BusCommandInvalid, ctl.LastError.Code);
				Assert.Equal(0, sim.State.PictureMute);
				Assert.Equal(0, ctl.SetPower(1, 2000));
				Assert.Equal(PjException.ErrorCode.SUCCESS, ctl.LastError.Code);

				// An unknown command comes back as an error reply: -101, as the serial search expects.
				byte[] resp = null;
				int len = 0;
				Assert.Equal(-101, ctl.SendCommand(new byte[] { 0x0F, 0xFF, 0x00, 0x00, 0x00, 0x0E }, ref resp, ref len, 2000));
				Assert.Equal(0xAF, resp[0]);
				Assert.Equal(8, len);

				lock (sim.State)
				{
					// The state is locked while it is replaced, because the simulator reads it as
					// it serves.
					sim.State.ErrorStatus = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
				}
				byte[] status = new byte[12];
				// The twelve status bytes come back unchanged.
				Assert.Equal(0, ctl.GetErrorStatus(ref status, 2000));
				Assert.Equal(sim.State.ErrorStatus, status);
				ctl.Dispose();
			}

			// A listener that never answers.
			var silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				var mgr = new PjManager();
				// The connect succeeds because the listener completes the TCP handshake, but no
				// reply ever arrives.
				PjControl ctl = Connect(mgr, DeviceType.LAN, "127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port.ToString());
				// With a timeout of 300 and no reply, SetPower returns -21 and LastError holds
				// Timeout.
				Assert.Equal(-21, ctl.SetPower(1, 300));
				Assert.Equal(PjException.ErrorCode.Timeout, ctl.LastError.Code);
				ctl.Dispose();
			}
			finally
			{
				silent.Stop();
			}
		}

		[Fact]
		public void SerialConnectAndPowerOverPseudoTerminal()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			var socat = Process.Start(new ProcessStartInfo("socat",
				"pty,raw,echo=0,link=" + dir + "/ttyS0 pty,raw,echo=0,link=" + dir + "/sim") { UseShellExecute = false });
			string prefix = CComPortName.DevicePrefix;
			try
			{
				// The test waits up to five seconds for socat to create both links.
				for (int i = 0; i < 50 && !(File.Exists(dir + "/ttyS0") && File.Exists(dir + "/sim")); i++)
				{
					Thread.Sleep(100);
				}
				// COM1 now resolves to the ttyS0 link inside the temporary folder.
				CComPortName.DevicePrefix = dir + "/ttyS";
				using (var sim = new Simulator())
				{
					sim.StartSerial(dir + "/sim");
					var mgr = new PjManager();
					// Connect probes the line (no noBaudCheck), so the simulator must answer.
					PjControl ctl = Connect(mgr, DeviceType.SERIAL, "COM1", "38400");
					// The command must reach the simulator through the pseudo-terminal and power
					// it on.
					Assert.Equal(0, ctl.SetPower(1, 2000));
					Assert.Equal(4, sim.State.RunningState);
					ctl.Dispose();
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
