using System;
using System.Collections.Generic;
using System.Threading;
using CultureLib;
using PelviNex;
using PJData;
using ProjectorSimulator;
using Xunit;

namespace PcCtlUtPro4.Tests
{
	/// <summary>
	/// One result event of a projector thread.
	/// </summary>
	public class PjEvent
	{
		public CThreadCommandBase.ThreadCommand Command;
		public bool Completed;
		public string Error;
		public int Code;
		public int TimerID;
		public ValueType Tag;
	}

	/// <summary>
	/// A projector thread as the program creates it, the simulator it talks to (none when
	/// offline) and its result events, waited for with a timeout.
	/// </summary>
	public sealed class ProjectorRig : IDisposable
	{
		private static int s_intNextID = 100;
		private readonly List<PjEvent> m_Events = new List<PjEvent>();
		public readonly Simulator Sim;
		public readonly CProfileList Profiles = new CProfileList(CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH);
		public readonly CProjectorDataThread Pj;
		public readonly int ID = Interlocked.Increment(ref s_intNextID);
		public int EventCount;

		/// <summary>Online: starts the simulator and connects to it (unless told not to). Offline: neither.</summary>
		public ProjectorRig(bool blnOffline = false, bool blnConnect = true)
		{
			Pj = new CProjectorDataThread(new PjManager(), Profiles, ID, blnOffline);
			Pj.ProcessCompleted += (result, id, cmd) => f_Add(new PjEvent { Command = cmd, Completed = true });
			Pj.ProcessError += (text, id, cmd, code) => f_Add(new PjEvent { Command = cmd, Error = text, Code = code });
			Pj.ProcessCompletedInSchedule += (result, id, cmd, timer, tag) => f_Add(new PjEvent { Command = cmd, Completed = true, TimerID = timer, Tag = tag });
			Pj.ProcessErrorInSchedule += (text, id, cmd, timer, code, tag) => f_Add(new PjEvent { Command = cmd, Error = text, Code = code, TimerID = timer, Tag = tag });
			if (!blnOffline)
			{
				Sim = new Simulator();
				string strPort = Sim.Start(0).ToString();
				if (blnConnect)
				{
					Ok(() => Pj.CommandConnect(DeviceType.LAN, "127.0.0.1", strPort), CThreadCommandBase.ThreadCommand.Connect);
				}
			}
		}

		private void f_Add(PjEvent ev)
		{
			lock (m_Events)
			{
				m_Events.Add(ev);
				EventCount++;
				Monitor.PulseAll(m_Events);
			}
		}

		/// <summary>The next result event of cmd (within 10 s).</summary>
		public PjEvent Wait(CThreadCommandBase.ThreadCommand cmd)
		{
			DateTime dtEnd = DateTime.Now.AddSeconds(10);
			lock (m_Events)
			{
				while (true)
				{
					PjEvent ev = m_Events.Find(e => e.Command == cmd);
					if (ev != null)
					{
						m_Events.Remove(ev);
						return ev;
					}
					TimeSpan left = dtEnd - DateTime.Now;
					Assert.True(left > TimeSpan.Zero, "no result event for " + cmd);
					Monitor.Wait(m_Events, left);
				}
			}
		}

		/// <summary>Queues a command and asserts it completes.</summary>
		public PjEvent Ok(Action enqueue, CThreadCommandBase.ThreadCommand cmd)
		{
			enqueue();
			PjEvent ev = Wait(cmd);
			Assert.True(ev.Completed, cmd + ": " + ev.Error);
			return ev;
		}

		/// <summary>Queues a command and asserts it fails.</summary>
		public PjEvent Fails(Action enqueue, CThreadCommandBase.ThreadCommand cmd)
		{
			enqueue();
			PjEvent ev = Wait(cmd);
			Assert.False(ev.Completed, cmd + " completed");
			return ev;
		}

		public string Column(CProjectorDataThread.VIEWITEM_COLUMN column)
		{
			return Pj.ViewItem.SubItems[(int)column].Text;
		}

		public void Dispose()
		{
			Pj.Dispose();
			Sim?.Dispose();
			Profiles.Dispose();
		}
	}
}
