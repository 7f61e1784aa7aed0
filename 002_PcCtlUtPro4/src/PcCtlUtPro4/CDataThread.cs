/*
 * One background worker drains a synchronized request queue: Enqueue adds a request and signals an
 * AutoResetEvent, and WorkThreadProc passes each request to f_Dispatch, which calls the projector
 * thread of each ID through f_ForEach or forwards the request to the transport log, the mail
 * sender or the schedule engine. f_GetTarget hooks a projector thread's events the first time that
 * thread is served, turning them into reply objects. Schedule results, and the engine's calls to
 * run a task, are queued back rather than handled where they are raised. As a result, in this
 * class, the lookups and status updates on m_Data.ExcuteSchedule all run on the worker. The
 * virtual clock's minute and date events drive the engine, and a date change can restart the
 * tasks.
 */
using System;
using System.Collections;
using System.Threading;
using PJData;
using VirtualTime;

namespace PcCtlUtPro4
{
	/// <summary>
	/// The data thread between the windows and the projector threads. The windows' requests
	/// (CDataThreadEvent*) wait in one queue; on this thread each goes to the projector thread of
	/// every ID in its TargetList, or to the transport log, the mail sender or the schedule engine.
	/// The projector threads' events come back as replies through ReplyReceived, raised on the
	/// thread that produced them: a window marshals them to its own thread (BeginInvoke).
	/// </summary>
	public class CDataThread : IDisposable
	{
		public delegate void ReplyReceivedDelegate(CDataThreadEventBase reply);

		/// <summary>
		/// Raised for every reply (CommandCompleted, CommandErrorEnd, CommandProgress,
		/// CommandSend, CommandReceived, the two *Schedule replies, and ScheduleStart once the
		/// coming tasks are built).
		/// </summary>
		public event ReplyReceivedDelegate ReplyReceived;

		/// <summary>
		/// Shared application data, used here for projector lookup, the schedule manager, the
		/// running task set ExcuteSchedule and the ScheduleIsInExecution flag.
		/// </summary>
		protected CPcCtlUtPro4Data m_Data;
		/// <summary>
		/// Synchronized because Enqueue is public and is also called from event handlers that can
		/// run on other threads, while only the worker dequeues.
		/// </summary>
		protected Queue m_ThreadQueueSync;
		/// <summary>
		/// Wakes the worker; one Set may cover several queued requests because the worker re-checks
		/// Count before it waits again.
		/// </summary>
		protected AutoResetEvent m_ThreadWait;
		protected Thread m_WorkThread;
		/// <summary>
		/// Set by Abort; the worker checks it at each pass of its loop, and Dispose checks it to
		/// avoid a second Abort.
		/// </summary>
		protected bool m_blnAbort;
		/// <summary>
		/// Used as a set of projector threads whose events are already hooked, with the same thread
		/// as key and value, so each thread is attached once.
		/// </summary>
		protected Hashtable m_AttachedThreads;
		/// <summary>
		/// Source of the localized error texts such as MsgProjectorNotFound.
		/// </summary>
		protected CommonLib.CResourceAccess m_Resources;
		protected CTransportLogManager m_TransportLog;
		protected CSMTPSendThread m_SMTPSendThread;
		protected CScheduleThread m_ScheduleThread;
		protected CVirtualTime m_VirtualTime;

		/// <summary>The schedule's clock.</summary>
		public CVirtualTime VirtualTime
		{
			get { return m_VirtualTime; }
		}

		/// <summary>The schedule engine, for the window's schedule pane.</summary>
		public CScheduleThread ScheduleThread
		{
			get { return m_ScheduleThread; }
		}

		/// <summary>The mail sender.</summary>
		public CSMTPSendThread SMTPSendThread
		{
			get { return m_SMTPSendThread; }
		}

		/// <summary>
		/// Creates the transport log, the mail sender, the schedule engine and its clock, with
		/// the log settings of data.OptionSetting, and starts the worker.
		/// </summary>
		public CDataThread(CPcCtlUtPro4Data data)
		{
			m_Data = data;
			m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");
			m_AttachedThreads = new Hashtable();
			m_ThreadQueueSync = Queue.Synchronized(new Queue());
			m_ThreadWait = new AutoResetEvent(false);

			COptionSetting option = data.OptionSetting;
			m_TransportLog = new CTransportLogManager();
			m_TransportLog.LogPath = option.TransportLogPath;
			m_TransportLog.Enable = option.SaveTransportLog;

			m_SMTPSendThread = new CSMTPSendThread();
			// The end-of-process event of the mail sender goes to the mail setting's handler, not
			// through ReplyReceived.
			m_SMTPSendThread.ProcessEndEvent += new CSMTPSendThread.ProcessEndEventDelegate(data.MailSetting.ProcessEndHanler);

			m_ScheduleThread = new CScheduleThread(data);
			m_ScheduleThread.ExecuteSchedule += new CScheduleThread.ScheduleExecuteEventDelegate(f_OnExecuteSchedule);
			// The log settings reach the engine as queued commands, not as direct property sets.
			m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandSetLogPath { LogPath = option.ScheduleLogPath });
			m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandSetLogEnable { LogEnable = option.SaveScheduleLog });

			m_VirtualTime = new CVirtualTime();
			// The handlers are attached before Start, so they are in place when the clock begins
			// to tick.
			m_VirtualTime.OnMinuteChange += new CVirtualTime.MinuteChangeEventDelegate(f_OnMinuteChange);
			m_VirtualTime.OnDateChange += new CVirtualTime.DateChangeEventDelegate(f_OnDateChange);
			m_VirtualTime.Start();

			m_WorkThread = new Thread(new ThreadStart(WorkThreadProc));
			// Background, so this worker does not keep the process alive at exit even when Abort
			// is never called.
			m_WorkThread.IsBackground = true;
			m_WorkThread.Start();
		}

		/// <summary>Queues a request for the worker.</summary>
		public void Enqueue(CDataThreadEventBase evt)
		{
			// Enqueue must come before Set: if Set came first, the worker could wake, find the
			// queue still empty and wait again, leaving this request until the next Set.
			m_ThreadQueueSync.Enqueue(evt);
			m_ThreadWait.Set();
		}

		/// <summary>
		/// Stops the worker, the schedule engine, its clock, the mail sender and the transport
		/// log. The projector threads are stopped by CPcCtlUtPro4Data.DeleteAllProjectors.
		/// </summary>
		public void Abort()
		{
			// The flag is set before the signal, so a waiting worker wakes, sees the flag and
			// leaves its loop; requests still queued are not served.
			m_blnAbort = true;
			m_ThreadWait.Set();
			// The clock is stopped before the engine it feeds is disposed.
			m_VirtualTime.Stop();
			m_ScheduleThread.Dispose();
			m_SMTPSendThread.Dispose();
			m_TransportLog.Dispose();
			// Skipped when Abort runs on the worker itself, which cannot wait for its own end;
			// otherwise the current request gets up to 5000 ms, and Abort returns after that
			// either way.
			if (m_WorkThread != null && m_WorkThread != Thread.CurrentThread)
			{
				m_WorkThread.Join(5000);
			}
		}

		public void Dispose()
		{
			// Abort runs only if it has not run yet, so calling Abort and then Dispose does not
			// dispose the engine, the sender and the log twice.
			if (!m_blnAbort)
			{
				Abort();
			}
			// The clock is disposed only here, after Abort has stopped it.
			m_VirtualTime.Dispose();
			m_Resources.Dispose();
			GC.SuppressFinalize(this);
		}

		protected void WorkThreadProc()
		{
			while (!m_blnAbort)
			{
				// Count is checked before each wait, so requests queued during a dispatch are
				// served without a new signal.
				if (m_ThreadQueueSync.Count == 0)
				{
					m_ThreadWait.WaitOne();
					continue;
				}
				// In this class only the worker dequeues, so the queue cannot run empty between
				// the Count check and Dequeue.
				CDataThreadEventBase evt = (CDataThreadEventBase)m_ThreadQueueSync.Dequeue();
				try
				{
					f_Dispatch(evt);
				}
				catch (Exception e)
				{
					System.Diagnostics.Debug.Print("CDataThread: {0}", e);
				}
			}
		}

		/// <summary>Hands one request to whoever serves it.</summary>
		protected void f_Dispatch(CDataThreadEventBase evt)
		{
			// Type patterns choose the case and the first match wins, which matters only where one
			// request class derives from another.
			switch (evt)
			{
				case CDataThreadEventConnect e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Connect, t => t.CommandConnect(t.ConnectType, t.ConnectName, t.ConnectNumber));
					break;
				case CDataThreadEventDisconnect e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Disconnect, t => t.CommandDisconnect());
					break;
				case CDataThreadEventGetStatus e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetStatus, t => t.CommandGetStatus());
					break;
				// Status is queued for every ID before the full update is queued for any ID; an
				// unknown ID therefore gets two error replies, one for GetStatus and one for
				// AllUpdate.
				case CDataThreadEventAutoAllUpdate e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetStatus, t => t.CommandGetStatus());
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.AllUpdate, t => t.CommandAllUpdate());
					break;
				case CDataThreadEventSetPower e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetPower, t => t.CommandSetPower(e.PowerStatus));
					break;
				case CDataThreadEventSetPowerToggle e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetPowerToggle, t => t.CommandSetPowerToggle());
					break;
				case CDataThreadEventSetInputTerminal e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetInputTerminal, t => t.CommandSetInputTerminal(e.InputTerminal));
					break;
				case CDataThreadEventSetPictureMute e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetPictureMute, t => t.CommandSetPictureMute(e.PictureMuteStatus));
					break;
				case CDataThreadEventSetSoundMute e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetSoundMute, t => t.CommandSetSoundMute(e.SoundMuteStatus));
					break;
				case CDataThreadEventSetOSDMute e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetOSDMute, t => t.CommandSetOSDMute(e.OSDMuteStatus));
					break;
				case CDataThreadEventSetFreeze e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetFreeze, t => t.CommandSetFreeze(e.FreezeStatus));
					break;
				case CDataThreadEventSetProjectorName e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetProjectorName, t => t.CommandSetProjectorName(e.ProjectorName));
					break;
				// The six setters share f_SetGain and differ only in the gain number.
				case CDataThreadEventSetBrightness e:
					f_SetGain(e.TargetList, CThreadCommandBase.GAIN_DETAIL_NO.GDN_BRIGHT, e.Param);
					break;
				case CDataThreadEventSetContrast e:
					f_SetGain(e.TargetList, CThreadCommandBase.GAIN_DETAIL_NO.GDN_CONTRAST, e.Param);
					break;
				case CDataThreadEventSetColor e:
					f_SetGain(e.TargetList, CThreadCommandBase.GAIN_DETAIL_NO.GDN_COLOR, e.Param);
					break;
				case CDataThreadEventSetHue e:
					f_SetGain(e.TargetList, CThreadCommandBase.GAIN_DETAIL_NO.GDN_HUE, e.Param);
					break;
				case CDataThreadEventSetSharpness e:
					f_SetGain(e.TargetList, CThreadCommandBase.GAIN_DETAIL_NO.GDN_SHARP, e.Param);
					break;
				case CDataThreadEventSetVolume e:
					f_SetGain(e.TargetList, CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME, e.Param);
					break;
				case CDataThreadEventGetAllGain e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetAllGain, t => t.CommandGetAllGain(e.Gain3D));
					break;
				case CDataThreadEventGet3DGain e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Get3DGain, t => t.CommandGet3DGain(e.GainId, e.SubNumber));
					break;
				case CDataThreadEventGet3DOption e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Get3DOption, t => t.CommandGet3DOption(e.Id));
					break;
				case CDataThreadEventSet3DGain e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Set3DGain, t => t.CommandSet3DGain(e.GainId, e.SubNumber, e.AdjMode, e.Value));
					break;
				case CDataThreadEventSet3DOption e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Set3DOption, t => t.CommandSet3DOption(e.Id, e.Value));
					break;
				case CDataThreadEventGetSetupOptions e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetSetupOptions, t => t.CommandGetSetupOptions());
					break;
				case CDataThreadEventGetKeystons e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetKeystons, t => t.CommandGetKeystons());
					break;
				case CDataThreadEventGetLampSetups e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetLampSetups, t => t.CommandGetLampSetups());
					break;
				case CDataThreadEventGetBrightness e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetBrightness, t => t.CommandGetBrightness());
					break;
				case CDataThreadEventGetContrast e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetContrast, t => t.CommandGetContrast());
					break;
				case CDataThreadEventGetColor e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetColor, t => t.CommandGetColor());
					break;
				case CDataThreadEventGetHue e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetHue, t => t.CommandGetHue());
					break;
				case CDataThreadEventGetSharpness e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetSharp, t => t.CommandGetSharp());
					break;
				case CDataThreadEventGetVolume e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.GetVolume, t => t.CommandGetVolume());
					break;
				// A stop request goes out as f_RequestStop; for an unknown ID, the error reply
				// carries the Abort command code.
				case CDataThreadEventStop e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.Abort, t => t.f_RequestStop());
					break;
				case CDataThreadEventSetLensShutter e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetLensShutter, t => t.CommandSetLensShutter(e.Control));
					break;
				case CDataThreadEventSetLensControl e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetLensControl, t => t.CommandSetLensControl(e.Control, e.Direction));
					break;
				case CDataThreadEventSetLampSetups e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetLampSetups, t => t.CommandSetLampSetups(e.ArgsList));
					break;
				case CDataThreadEventSetKeyston e:
					f_ForEach(e.TargetList, CThreadCommandBase.ThreadCommand.SetKeyston, t => t.CommandSetKeyston(e.GainId, e.SubNumber, e.AdjMode, e.Value, e.ReqAfterAdj));
					break;
				case CDataThreadEventChangeLogPath e:
					m_TransportLog.LogPath = e.Path;
					break;
				case CDataThreadEventLogEnable e:
					m_TransportLog.Enable = e.Enable;
					break;
				case CDataThreadEventAddLog e:
					m_TransportLog.AddLog(e.LogTime, e.Data, e.Length, e.Direction, e.Target);
					break;
				// The mail is handed to the sender's own queue; its outcome comes back through the
				// mail setting's handler, not as a reply from here.
				case CDataThreadEventSMTPSend e:
					m_SMTPSendThread.EnqueCommand(new CSMTPSendThreadEventSMTPSend { MailSetting = e.MailSetting, Subject = e.Subject, Body = e.Body });
					break;
				case CDataThreadEventScheduleStart e:
					f_StartSchedule(e.Date);
					// The windows show the coming tasks once they are built.
					raise_ReplyReceived(e);
					break;
				case CDataThreadEventScheduleLogEnable e:
					m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandSetLogEnable { LogEnable = e.Enable });
					break;
				case CDataThreadEventScheduleChangeLogPath e:
					m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandSetLogPath { LogPath = e.Path });
					break;
				// Task runs arrive here from the engine through f_OnExecuteSchedule.
				case CDataThreadEventScheduleExecute e:
					f_ExecuteSchedule(e.Key, e.CommID);
					break;
				case CDataThreadEventCommandCompletedSchedule e:
					// A success is settled with a null error and code 0 before the reply reaches
					// the windows.
					f_SetScheduleResult((uint)e.ScheduleId, e.ItemID, null, 0, e.ExcDateTime);
					raise_ReplyReceived(e);
					break;
				case CDataThreadEventCommandErrorEndSchedule e:
					// The reply is raised even when f_SetScheduleResult has only queued the
					// failure for a retry.
					f_SetScheduleResult((uint)e.ScheduleId, e.ItemID, e.ErrorMsg, e.ErrorCode, e.ExcDateTime);
					raise_ReplyReceived(e);
					break;
				default:
					// A stop of the schedule is sent as the base class with ScheduleStop.
					if (evt.ThreadEvent == CDataThreadEventBase.DataThreadEvent.ScheduleStop)
					{
						// Cancelling the engine and clearing the flag stops f_OnDateChange from
						// restarting the tasks on the next day.
						m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandBase { Command = CScheduleThreadCommandBase.ThreadCommand.Cancel });
						m_Data.ScheduleIsInExecution = false;
					}
					break;
			}
		}

		/// <summary>
		/// Runs request on the projector thread of every ID. An ID with no projector is answered
		/// with CommandErrorEnd.
		/// </summary>
		protected void f_ForEach(int[] targetList, CThreadCommandBase.ThreadCommand command, Action<CProjectorDataThread> request)
		{
			// A null list does nothing and raises no reply, just as an empty list does.
			if (targetList == null)
			{
				return;
			}
			foreach (int intID in targetList)
			{
				CProjectorDataThread thread = f_GetTarget(intID);
				// An unknown ID gets an error reply right away and the other IDs are still served;
				// for a list {1, 7} with no projector 7, ID 1 gets its request and ID 7 gets
				// CommandErrorEnd with MsgProjectorNotFound.
				if (thread == null)
				{
					raise_ReplyReceived(new CDataThreadEventCommandErrorEnd
					{
						ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandErrorEnd,
						ItemID = intID,
						CmdId = command,
						ErrorMsg = m_Resources.GetString("MsgProjectorNotFound"),
					});
					continue;
				}
				// The return value is discarded; results come back through the events that
				// f_GetTarget attached.
				request(thread);
			}
		}

		/// <summary>A picture gain is set with the picture sub number, the volume with 0.</summary>
		protected void f_SetGain(int[] targetList, CThreadCommandBase.GAIN_DETAIL_NO gainID, int intParam)
		{
			// GDN_VOLUME gives sub number 0 and every other gain gives PICTUREGAINADJUST_SUBNO;
			// the value is set in absolute mode after a cast to short, so in an unchecked context
			// 70000 becomes 4464.
			int intSubNo = (gainID == CThreadCommandBase.GAIN_DETAIL_NO.GDN_VOLUME) ? 0 : CThreadCommandBase.PICTUREGAINADJUST_SUBNO;
			f_ForEach(targetList, CThreadCommandBase.ThreadCommand.SetGain,
				t => t.CommandSetGain(gainID, intSubNo, CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, (short)intParam));
		}

		/// <summary>
		/// The projector thread of an ID, its events joined to this thread's replies the first
		/// time it is asked for; null when no projector has the ID.
		/// </summary>
		protected CProjectorDataThread f_GetTarget(int intID)
		{
			CProjectorDataThread thread = m_Data.f_GetProjectorData(intID);
			if (thread != null)
			{
				// The lock makes the check and the attach one step, so a thread cannot be attached
				// twice, which would double every one of its replies.
				lock (m_AttachedThreads)
				{
					// A Hashtable indexer returns null for an absent key, which marks a thread not
					// yet attached; entries are never removed in this class.
					if (m_AttachedThreads[thread] == null)
					{
						m_AttachedThreads[thread] = thread;
						f_Attach(thread);
					}
				}
			}
			return thread;
		}

		protected void f_Attach(CProjectorDataThread thread)
		{
			// The result argument is not passed on; the reply carries only the ID and the command.
			thread.ProcessCompleted += (result, dataID, command) => raise_ReplyReceived(new CDataThreadEventCommandCompleted
			{
				ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandCompleted,
				ItemID = dataID,
				CmdId = command,
			});
			thread.ProcessError += (errorString, dataID, command, errorCode) => raise_ReplyReceived(new CDataThreadEventCommandErrorEnd
			{
				ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandErrorEnd,
				ItemID = dataID,
				CmdId = command,
				ErrorMsg = errorString,
				ErrorCode = errorCode,
			});
			// Progress replies carry the ID, the maximum and the value, but no command code.
			thread.UpdateProgress += (dataID, max, value, command) => raise_ReplyReceived(new CDataThreadEventCommandProgress
			{
				ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandProgress,
				ItemID = dataID,
				ProgressMax = max,
				ProgressValue = value,
			});
			// Sent packets are logged with direction 1 when the log is enabled; the send reply is
			// raised either way.
			thread.OnSend += (time, target, dataID, packet, length) =>
			{
				if (m_TransportLog.Enable)
				{
					m_TransportLog.AddLog(time, packet, length, 1, target);
				}
				raise_ReplyReceived(new CDataThreadEventCommandSend
				{
					ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandSend,
					ItemID = dataID,
					SendData = packet,
					SendDataLen = length,
				});
			};
			// Received packets are logged with direction 0, and the reply is raised whether or not
			// logging is on.
			thread.OnReceive += (time, target, dataID, packet, length) =>
			{
				if (m_TransportLog.Enable)
				{
					m_TransportLog.AddLog(time, packet, length, 0, target);
				}
				raise_ReplyReceived(new CDataThreadEventCommandReceived
				{
					ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandReceived,
					ItemID = dataID,
					ReceivedData = packet,
					ReceivedDataLen = length,
				});
			};
			// A schedule result is settled on this thread, then handed on.
			thread.ProcessCompletedInSchedule += (result, dataID, command, timerID, tag) => Enqueue(new CDataThreadEventCommandCompletedSchedule
			{
				ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandCompletedSchedule,
				ItemID = dataID,
				CmdId = command,
				ScheduleId = timerID,
				ExcDateTime = tag,
			});
			// Errors take the same queued path, carrying the error code that f_SetScheduleResult
			// uses to choose between no action, retry and failure.
			thread.ProcessErrorInSchedule += (errorString, dataID, command, timerID, errorCode, tag) => Enqueue(new CDataThreadEventCommandErrorEndSchedule
			{
				ThreadEvent = CDataThreadEventBase.DataThreadEvent.CommandErrorEndSchedule,
				ItemID = dataID,
				CmdId = command,
				ScheduleId = timerID,
				ErrorMsg = errorString,
				ErrorCode = errorCode,
				ExcDateTime = tag,
			});
		}

		protected void raise_ReplyReceived(CDataThreadEventBase reply)
		{
			// Copying the delegate to a local first means a subscriber removed on another thread
			// between the check and the call cannot leave a null to invoke.
			ReplyReceivedDelegate handler = ReplyReceived;
			if (handler != null)
			{
				handler(reply);
			}
		}

		#region Schedule

		/// <summary>Each minute of the clock is compared with the tasks.</summary>
		protected void f_OnMinuteChange(ValueType now)
		{
			m_ScheduleThread.UpdateTime(now);
		}

		/// <summary>
		/// A new day rebuilds the coming week's tasks and, while the schedule runs, starts them.
		/// </summary>
		protected void f_OnDateChange(ValueType now)
		{
			// The engine's date is updated first; the restart is queued, so f_StartSchedule
			// rebuilds the tasks on the worker and a ScheduleStart reply follows.
			m_ScheduleThread.UpdateDate(now);
			if (m_Data.ScheduleIsInExecution)
			{
				Enqueue(new CDataThreadEventScheduleStart { Date = now });
			}
		}

		/// <summary>
		/// Builds CPcCtlUtPro4Data.ExcuteSchedule from the schedule for the week from now and
		/// starts the engine on it.
		/// </summary>
		protected void f_StartSchedule(ValueType now)
		{
			// A null date, such as from a ScheduleStart request without Date, means the virtual
			// clock's current time.
			if (now == null)
			{
				now = m_VirtualTime.GetNowTime();
			}
			// A new manager is filled and only then stored, so ExcuteSchedule is replaced whole; a
			// late result for a task not in the new set is dropped by the null check in
			// f_SetScheduleResult.
			CScheduleManager excute = new CScheduleManager();
			foreach (CScheduleData data in m_Data.ScheduleManager.MakeExpandSchedules(now, false).Values)
			{
				excute.f_AddExpandSchedule(data);
			}
			m_Data.ExcuteSchedule = excute;
			// The flag is set before the engine gets the execute command, so from then on a date
			// change restarts the schedule.
			m_Data.ScheduleIsInExecution = true;
			m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandExecute { Date = now });
		}

		/// <summary>
		/// Raised by the engine on its own thread: the task runs on this thread.
		/// </summary>
		protected void f_OnExecuteSchedule(uint ulKey, int intCommID)
		{
			Enqueue(new CDataThreadEventScheduleExecute { Key = ulKey, CommID = intCommID });
		}

		/// <summary>
		/// Queues the task's command, marked with the task's key, on the projector's thread.
		/// </summary>
		protected void f_ExecuteSchedule(uint ulKey, int intCommID)
		{
			// A Hashtable lookup, which returns null for a key not in the current set.
			CScheduleData data = (CScheduleData)m_Data.ExcuteSchedule.ScheduleData[ulKey];
			CProjectorDataThread thread = f_GetTarget(intCommID);
			ValueType now = m_VirtualTime.GetNowTime();
			// An unknown key, for example after the set was rebuilt, is dropped and no result is
			// recorded.
			if (data == null)
			{
				return;
			}
			if (thread == null)
			{
				// A missing projector is settled at once with error code 0, which
				// f_SetScheduleResult counts as no action and never retries.
				f_SetScheduleResult(ulKey, intCommID, m_Resources.GetString("MsgProjectorNotFound"), 0, now);
				return;
			}
			// intState becomes 1 for each ON function and stays 0 otherwise; for example,
			// FID_POWEROFF leads to CommandSetPowerSchedule(0, key, now).
			int intState = 0;
			switch (data.Function)
			{
				case CScheduleData.FUNCTION_ID.FID_POWERON:
				case CScheduleData.FUNCTION_ID.FID_PICMUTEON:
				case CScheduleData.FUNCTION_ID.FID_SNDMUTEON:
				case CScheduleData.FUNCTION_ID.FID_OSDMUTEON:
				case CScheduleData.FUNCTION_ID.FID_ALLMUTEON:
					intState = 1;
					break;
			}
			switch (data.Function)
			{
				case CScheduleData.FUNCTION_ID.FID_POWERON:
				case CScheduleData.FUNCTION_ID.FID_POWEROFF:
					// The key goes out as an int schedule id; the result events bring it back as
					// timerID, and the dispatch casts it back to uint.
					thread.CommandSetPowerSchedule(intState, (int)ulKey, now);
					break;
				case CScheduleData.FUNCTION_ID.FID_PICMUTEON:
				case CScheduleData.FUNCTION_ID.FID_PICMUTEOFF:
					thread.CommandSetPictureMuteSchedule(intState, (int)ulKey, now);
					break;
				case CScheduleData.FUNCTION_ID.FID_SNDMUTEON:
				case CScheduleData.FUNCTION_ID.FID_SNDMUTEOFF:
					thread.CommandSetSoundMuteSchedule(intState, (int)ulKey, now);
					break;
				case CScheduleData.FUNCTION_ID.FID_OSDMUTEON:
				case CScheduleData.FUNCTION_ID.FID_OSDMUTEOFF:
					thread.CommandSetOSDMuteSchedule(intState, (int)ulKey, now);
					break;
				case CScheduleData.FUNCTION_ID.FID_ALLMUTEON:
				case CScheduleData.FUNCTION_ID.FID_ALLMUTEOFF:
					thread.CommandSetMuteAllSchedule(intState, (int)ulKey, now);
					break;
				// An input change sends the task's terminal code; a function not listed in this
				// switch sends nothing, and this method records no result for it.
				case CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
					thread.CommandSetInputTerminalSchedule((int)data.InputTerminal, (int)ulKey, now);
					break;
			}
		}

		/// <summary>
		/// Settles one projector's result of a task: a failure is retried while retries are
		/// left (a command the projector or its profile does not take is not), a final result
		/// is logged, and once every projector has its result the task gets its status.
		/// strError is null for a success.
		/// </summary>
		protected unsafe void f_SetScheduleResult(uint ulKey, int intCommID, string strError, int intErrorCode, ValueType dtTime)
		{
			// Null when the task is not in the current set.
			CScheduleData data = (CScheduleData)m_Data.ExcuteSchedule.ScheduleData[ulKey];
			if (data == null)
			{
				return;
			}
			CScheduleExcuteAdminInfoSub sub = (CScheduleExcuteAdminInfoSub)data.ExcuteAdminInfo.Detailes[intCommID];
			// The first result for a projector creates its entry.
			if (sub == null)
			{
				sub = new CScheduleExcuteAdminInfoSub();
				data.ExcuteAdminInfo.Detailes[intCommID] = sub;
			}
			// The order of checks: a null error is a success, code 0 is no action, a nonzero code
			// is retried while IsRetryMax is false, and after that it is a failure.
			if (strError == null)
			{
				sub.Status = CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_SUCCESS;
			}
			else if (intErrorCode == 0)
			{
				sub.Status = CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_NOACTION;
			}
			else if (!sub.IsRetryMax())
			{
				sub.Status = CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_RETRY;
				m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandExcuteRetry { IdxKey = ulKey, CommID = intCommID });
				// Returning here skips the log and the completion check, because the result of the
				// retry will settle this projector.
				return;
			}
			else
			{
				sub.Status = CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_ERROR;
			}
			// The log gets ST_COMPLETED for a success, ST_NOACTION for code 0 and ST_FAILED
			// otherwise; a null error is logged as empty text.
			m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandAddLog
			{
				CommID = intCommID,
				ScheduleData = data,
				dtTime = dtTime,
				Status = (strError == null) ? CScheduleData.STATUS_TYPE.ST_COMPLETED
					: (sub.Status == CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_NOACTION) ? CScheduleData.STATUS_TYPE.ST_NOACTION : CScheduleData.STATUS_TYPE.ST_FAILED,
				ErrorMsg = strError ?? "",
			});
			int intStatus = 0;
			// intStatus is filled through a pointer, hence unsafe; the engine receives the task's
			// overall status only when this returns true.
			if (data.ExcuteAdminInfo.IsExcuteScheduleCompleted(&intStatus))
			{
				// The task is marked complete before the engine is sent its result.
				data.ExcuteAdminInfo.ExStatus = CScheduleExcuteAdminInfo.EX_STATUS.ST_COMPLETED;
				m_ScheduleThread.EnqueCommand(new CScheduleThreadCommandSetResult { IdxKey = ulKey, Status = (CScheduleData.STATUS_TYPE)intStatus });
			}
		}

		#endregion
	}
}
