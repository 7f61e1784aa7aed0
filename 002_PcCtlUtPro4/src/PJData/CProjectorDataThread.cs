/*
 * Runs the commands for one projector on a background worker. Callers queue command objects, and a
 * worker loop takes them off one at a time. It hands each one to a procedure that drives the
 * PjControl transport or, in offline mode, a simulated COfflineProjector. Procedures report
 * through f_ProcessCompleted and f_ProcessError and keep progress and status in fields that the
 * properties expose. A named mutex built from the data ID plus "Queue" guards the queue and the
 * thread-exists flag, while a mutex named from the data ID alone is held for the worker's whole
 * run. When the queue drains, the worker queues an Abort to itself and ends, and the next enqueue
 * calls CreateThread again.
 */
namespace PJData
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;
	using CommonLib;
	using PelviNex;

	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		public const int INIT_TRANSPORT_TIMEOUT = 5000;
		/// <summary>
		/// Starting values for the two code page fields. f_DataInit restores them, and
		/// f_ConnectFailedInit leaves them as they are.
		/// </summary>
		public const int INIT_PJENCODING_CODEPAGE = 932;
		public const int INIT_PJ_CODEPAGE = 0;
		/// <summary>
		/// Suffix added to the data ID to name the queue mutex. Data ID 3 gives "3Queue", while the
		/// worker's run mutex is named "3", so the two locks never collide.
		/// </summary>
		public const string MUTEXKEYWORD_QUEUE = "Queue";
		public int m_intPJEncodingCodepage;
		public int m_intPJCodepage;
		public PjManager m_PjManager;
		private CONNECTION_STATUS m_csConnectionStatus;
		private Thread WorkThread;
		/// <summary>
		/// Whether a worker is counted as running. It is read and written under the queue mutex,
		/// goes false when IsThreadQueueExist finds an empty queue or CheckStop drops the queue,
		/// and while false ThreadEnqueue calls CreateThread.
		/// </summary>
		private bool m_blnThreadExist;
		/// <summary>
		/// The offline paths of DisconnectProc and SetPowerProc set both progress fields to
		/// PjControl.PROGRESS_MAX, so a finished offline command reads as full progress.
		/// </summary>
		private int m_intMaxProgress;
		private int m_intValueProgress;
		private int m_TimeOut;
		private PjControl m_Transport;
		/// <summary>
		/// Created unsignalled in the constructor and set after each enqueue in ThreadEnqueue and
		/// IsThreadQueueExist.
		/// </summary>
		private ManualResetEvent threadWait;
		/// <summary>
		/// Checked by the worker loop before each dequeue. Once it is true the loop ends and
		/// releases its run mutex without working through the rest of the queue.
		/// </summary>
		private bool m_blThreadAbort;
		private ListViewItem m_ViewItem;
		/// <summary>
		/// Dirty flag for m_ViewItem. Reading ViewItem clears it, so each change is seen by one
		/// reader.
		/// </summary>
		private bool m_ListViewItemUpdate;
		private int m_ReceiveDataLen;
		private byte[] m_ReceiveData;
		private CProfile m_CurrentProfile;
		private CProfileList m_Profiles;
		private CResourceAccess m_Resources;
		/// <summary>
		/// threadQueue is the raw queue and threadQueueSync is a synchronized wrapper over the same
		/// instance. The code here reads and writes only through the wrapper.
		/// </summary>
		protected Queue threadQueue;
		protected Queue threadQueueSync;
		/// <summary>
		/// Set by Cleanup after ThreadAbort. CheckForcedAbort reads it and, when asked, resets it.
		/// </summary>
		protected bool m_blnForcedAbort;
		/// <summary>
		/// Pending stop request. CheckStop reads it under the queue mutex, and on a clearing call
		/// it throws away the queued commands.
		/// </summary>
		protected bool m_blnStop;
		/// <summary>
		/// OM_OFFLINE makes commands act on m_opOfflineProjector instead of the transport.
		/// OM_ONLINE_CHANGING makes the next DisconnectProc or SetPowerProc switch to OM_ONLINE
		/// first.
		/// </summary>
		protected OFFLINE_MODE m_intOfflineMode;
		/// <summary>
		/// Replaced, not changed, by f_DataInit. The old instance is disposed when it implements
		/// IDisposable.
		/// </summary>
		protected PjException m_LastPjException;
		protected bool m_blnTransportError;
		protected bool m_blnTransportNAK;
		/// <summary>
		/// Simulated projector whose running state SetPowerProc updates in offline mode.
		/// </summary>
		protected COfflineProjector m_opOfflineProjector;
		protected Mutex m_ThreadMutex;

		public CONNECTION_STATUS ConnectionStatus
		{
			get
			{
				return this.m_csConnectionStatus;
			}
		}
		public PjException LastPjException
		{
			get
			{
				return this.m_LastPjException;
			}
		}
		public bool IsConnected
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// CS_UNCONNECTION and a failed connect count as not connected. CS_DISCONNECTED,
				// which DisconnectProc sets after a clean disconnect, still makes this true.
				return this.m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION
					&& this.m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED;
			}
		}
		public int MaxProgress
		{
			get
			{
				return this.m_intMaxProgress;
			}
		}
		public int ValueProgress
		{
			get
			{
				return this.m_intValueProgress;
			}
		}
		public byte[] ReceiveData
		{
			get
			{
				return this.m_ReceiveData;
			}
		}
		public int ReceiveDataLen
		{
			get
			{
				return this.m_ReceiveDataLen;
			}
		}
		public ValueType LastAccessDateTime
		{
			get
			{
				// Without a transport (never connected, offline or disposed) there is no access.
				PjControl control1 = this.m_Transport;
				return (control1 != null) ? control1.LastAccessDateTime : DateTime.MinValue;
			}
		}
		/// <summary>
		/// Reading this property also clears ListViewItemUpdate, so a poller that checks the flag
		/// and then reads the item will not pick up the same update twice.
		/// </summary>
		public ListViewItem ViewItem
		{
			get
			{
				this.m_ListViewItemUpdate = false;
				return this.m_ViewItem;
			}
		}
		public bool ListViewItemUpdate
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this.m_ListViewItemUpdate;
			}
		}
		public CProfile CurrentProfile
		{
			get
			{
				return this.m_CurrentProfile;
			}
		}
		/// <summary>
		/// The profile list the thread was given; its IsLensCtrl decides whether the lens, lamp
		/// set-up and keystone commands are served (the setup window reads it).
		/// </summary>
		public CProfileList Profiles
		{
			get
			{
				return this.m_Profiles;
			}
		}

		public event UpdateProgressDelegate UpdateProgress;
		/// <summary>
		/// Each raise_ helper copies the event to a local before the null check, so a handler
		/// removed on another thread between the check and the call cannot leave a null delegate to
		/// invoke.
		/// </summary>
		protected void raise_UpdateProgress(int value0, int value1, int value2, CThreadCommandBase.ThreadCommand value3)
		{
			UpdateProgressDelegate delegate1 = this.UpdateProgress;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2, value3);
			}
		}

		public event ProcessCompletedDelegate ProcessCompleted;
		protected void raise_ProcessCompleted(object value0, int value1, CThreadCommandBase.ThreadCommand value2)
		{
			ProcessCompletedDelegate delegate1 = this.ProcessCompleted;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2);
			}
		}

		public event ProcessErrorDelegate ProcessError;
		protected void raise_ProcessError(string value0, int value1, CThreadCommandBase.ThreadCommand value2, int value3)
		{
			ProcessErrorDelegate delegate1 = this.ProcessError;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2, value3);
			}
		}

		public event OnSendDelegate OnSend;
		protected void raise_OnSend(ValueType value0, string value1, int value2, byte[] value3, int value4)
		{
			OnSendDelegate delegate1 = this.OnSend;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2, value3, value4);
			}
		}

		public event OnReceiveDelegate OnReceive;
		protected void raise_OnReceive(ValueType value0, string value1, int value2, byte[] value3, int value4)
		{
			OnReceiveDelegate delegate1 = this.OnReceive;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2, value3, value4);
			}
		}

		public event ProcessCompletedInScheduleDelegate ProcessCompletedInSchedule;
		/// <summary>
		/// The schedule variants carry a timerID and a tag on top of the usual result, data ID and
		/// command.
		/// </summary>
		protected void raise_ProcessCompletedInSchedule(object value0, int value1, CThreadCommandBase.ThreadCommand value2, int value3, ValueType value4)
		{
			ProcessCompletedInScheduleDelegate delegate1 = this.ProcessCompletedInSchedule;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2, value3, value4);
			}
		}


		public event ProcessErrorInScheduleDelegate ProcessErrorInSchedule;
		protected void raise_ProcessErrorInSchedule(string value0, int value1, CThreadCommandBase.ThreadCommand value2, int value3, int value4, ValueType value5)
		{
			ProcessErrorInScheduleDelegate delegate1 = this.ProcessErrorInSchedule;
			if (delegate1 != null)
			{
				delegate1(value0, value1, value2, value3, value4, value5);
			}
		}

		/// <summary>
		/// Builds the offline projector, resets every status field through f_DataInit, then creates
		/// the resource reader, the wake event and the queue pair. After that it marks no transport
		/// error, no NAK and no running worker, so the first ThreadEnqueue calls CreateThread.
		/// </summary>
		public CProjectorDataThread(PjManager PjControlInterface, CProfileList profiles, int threadID, [MarshalAs(UnmanagedType.U1)] bool blnOfflineMode)
		{
			this.m_opOfflineProjector = new COfflineProjector();
			// The parity of threadID picks the last CreateOfflineProjector argument. Thread ID 3
			// is odd and passes 9, and thread ID 4 passes 8.
			if (0 != (threadID & 1))
			{
				this.m_opOfflineProjector.CreateOfflineProjector(0x12, 0, 9);
			}
			else
			{
				this.m_opOfflineProjector.CreateOfflineProjector(0x12, 0, 8);
			}
			this.f_DataInit(PjControlInterface, profiles, threadID, blnOfflineMode);
			try
			{
				this.m_Resources = new CResourceAccess("PJDataRes");
				this.threadWait = new ManualResetEvent(false);
				Queue queue1 = new Queue();
				this.threadQueue = queue1;
				// Both fields refer to one queue. Everything shown enqueues, dequeues and clears
				// through threadQueueSync.
				this.threadQueueSync = Queue.Synchronized(queue1);
			}
			catch (Exception exception1)
			{
				throw exception1;
			}
			this.m_blnTransportError = false;
			this.m_blnTransportNAK = false;
			this.m_blnThreadExist = false;
		}

		/// <summary>
		/// Dispose runs Cleanup and suppresses finalization. Because Cleanup nulls the transport
		/// and resources after disposing them, a second Dispose skips them.
		/// </summary>
		public void Dispose()
		{
			this.Destruct();
			GC.SuppressFinalize(this);
		}

		private void Destruct()
		{
			this.Cleanup();
		}

		private void Cleanup()
		{
			// The worker is stopped before the transport is disposed. m_blnForcedAbort is then set
			// so a later CheckForcedAbort reports the forced end.
			this.ThreadAbort();
			this.m_blnForcedAbort = true;
			PjControl control1 = this.m_Transport;
			if (control1 != null)
			{
				control1.Dispose();
				// Once this is null, LastAccessDateTime returns DateTime.MinValue and
				// DisconnectProc completes without touching a transport.
				this.m_Transport = null;
			}
			CResourceAccess access1 = this.m_Resources;
			if (access1 != null)
			{
				access1.Dispose();
				this.m_Resources = null;
			}
		}

		/// <summary>
		/// Puts the connection into CS_UNCONNECTION and stores the data ID, manager and profiles.
		/// It resets the timeout, code pages and every error and availability field, sets the three
		/// display type bytes to 9, and records a SUCCESS exception as the last error. Only
		/// OM_OFFLINE or OM_ONLINE can come out of here, never OM_ONLINE_CHANGING.
		/// </summary>
		protected void f_DataInit(PjManager PjControlInterface, CProfileList profiles, int dataID, [MarshalAs(UnmanagedType.U1)] bool blnOfflineMode)
		{
			this.m_csConnectionStatus = CONNECTION_STATUS.CS_UNCONNECTION;
			this.m_DataID = dataID;
			this.m_PjManager = PjControlInterface;
			this.m_Profiles = profiles;
			// The timeout passed to transport calls such as SetPower.
			this.m_TimeOut = INIT_TRANSPORT_TIMEOUT;
			this.m_intPJEncodingCodepage = INIT_PJENCODING_CODEPAGE;
			this.m_intPJCodepage = INIT_PJ_CODEPAGE;
			this.m_lngErrorSts = 0;
			this.m_srtDmdErrorSts = 0;
			this.m_bytSwErrorSts = 0;
			this.m_bytPcErrorSts = 0;
			this.m_lngOtherErrorSts = 0;
			this.m_lngErrorStsCurrent = 0;
			this.m_srtDmdErrorStsCurrent = 0;
			this.m_bytSwErrorStsCurrent = 0;
			this.m_bytPcErrorStsCurrent = 0;
			this.m_lngOtherErrorStsCurrent = 0;
			this.m_bytDspLampType = 9;
			this.m_bytDspLamp2Type = 9;
			this.m_bytDspFilterType = 9;
			this.m_blnProjectorIDValidate = false;
			this.m_blnMacAddressAvailable = false;
			this.m_blnMacAddress2Available = false;
			this.m_blnMacAddress3Available = false;
			this.m_blnRunningStateAvailable = false;
			this.m_LampFilterTimeErrorStatusCurrent = 0;
			// The previous exception is disposed before being replaced when it implements
			// IDisposable. On the first call from the constructor the field is still null and
			// nothing is disposed.
			PjException exception2 = this.m_LastPjException;
			IDisposable disposable1 = exception2 as IDisposable;
			if (disposable1 != null)
			{
				disposable1.Dispose();
			}
			this.m_LastPjException = new PjException(PjException.ErrorCode.SUCCESS);
			if (blnOfflineMode)
			{
				this.m_intOfflineMode = OFFLINE_MODE.OM_OFFLINE;
			}
			else
			{
				this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
			}
		}

		/// <summary>
		/// Clears the same status fields as f_DataInit after a failed connect. It leaves the data
		/// ID, manager, profiles, timeout, code pages, last exception and offline mode as they are,
		/// and sets CS_UNCONNECTION rather than CS_CONNECTFAILED.
		/// </summary>
		protected void f_ConnectFailedInit()
		{
			this.m_csConnectionStatus = CONNECTION_STATUS.CS_UNCONNECTION;
			this.m_lngErrorSts = 0;
			this.m_srtDmdErrorSts = 0;
			this.m_bytSwErrorSts = 0;
			this.m_bytPcErrorSts = 0;
			this.m_lngOtherErrorSts = 0;
			this.m_lngErrorStsCurrent = 0;
			this.m_srtDmdErrorStsCurrent = 0;
			this.m_bytSwErrorStsCurrent = 0;
			this.m_bytPcErrorStsCurrent = 0;
			this.m_lngOtherErrorStsCurrent = 0;
			this.m_bytDspLampType = 9;
			this.m_bytDspLamp2Type = 9;
			this.m_bytDspFilterType = 9;
			this.m_blnProjectorIDValidate = false;
			this.m_blnMacAddressAvailable = false;
			this.m_blnMacAddress2Available = false;
			this.m_blnMacAddress3Available = false;
			this.m_blnRunningStateAvailable = false;
			this.m_LampFilterTimeErrorStatusCurrent = 0;
		}

		/// <summary>
		/// Read-and-reset. It returns the flag as it was before the call, and with blnClear true it
		/// leaves the flag false for the next caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool CheckForcedAbort([MarshalAs(UnmanagedType.U1)] bool blnClear)
		{
			bool flag1 = this.m_blnForcedAbort;
			if (blnClear)
			{
				this.m_blnForcedAbort = false;
			}
			return flag1;
		}

		/// <summary>
		/// Returns whether a stop was requested. With blnClear true and a stop pending, it drops
		/// every queued command and leaves only an Abort, so the worker ends after the current
		/// procedure. With blnClear true, m_blnStop is reset whether or not a stop was pending.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool CheckStop([MarshalAs(UnmanagedType.U1)] bool blnClear)
		{
			bool flag1 = false;
			// The mutex is named from the data ID plus MUTEXKEYWORD_QUEUE. Because it is a named
			// OS mutex, every caller that builds the
			// same name shares one lock. That lock serialises the stop check, ThreadEnqueue and
			// IsThreadQueueExist against each other.
			Mutex mutex1 = new Mutex(false, this.m_DataID.ToString() + MUTEXKEYWORD_QUEUE);
			if (mutex1.WaitOne(-1, false))
			{
				flag1 = this.m_blnStop;
				if (blnClear)
				{
					if (flag1)
					{
						this.threadQueueSync.Clear();
						CThreadCommandAbort abort1 = new CThreadCommandAbort();
						// ThreadEnqueue takes the same named mutex again on the same thread. A
						// mutex can be re-entered by the thread that owns it, so this nested wait
						// succeeds. m_blnThreadExist is still unchanged at this point, so a
						// running worker is not started a second time.
						this.ThreadEnqueue(abort1);
						this.m_blnThreadExist = false;
					}
					// The flag is only cleared on a clearing call, so CheckStop(false) can be used
					// to look without consuming the request.
					this.m_blnStop = false;
				}
				mutex1.ReleaseMutex();
			}
			return flag1;
		}

		/// <summary>
		/// Adds a command under the queue mutex and signals threadWait. If no worker is flagged as
		/// running, it calls CreateThread while still holding the lock, so the flag and the queue
		/// change together. Any exception is swallowed, and the command is then silently not
		/// queued.
		/// </summary>
		protected void ThreadEnqueue(CThreadCommandBase cmd)
		{
			try
			{
				Mutex mutex1 = new Mutex(false, this.m_DataID.ToString() + MUTEXKEYWORD_QUEUE);
				if (mutex1.WaitOne(-1, false))
				{
					this.threadQueueSync.Enqueue(cmd);
					this.threadWait.Set();
					if (!this.m_blnThreadExist)
					{
						this.CreateThread();
					}
					mutex1.ReleaseMutex();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The worker loop. It holds the data-ID mutex for its whole run, takes one command at a
		/// time, records it in m_RunningCommand and calls the matching procedure. Abort or any
		/// command without a case ends the loop, and the finally block releases the run mutex.
		/// </summary>
		protected void WorkThreadProc(object stateInfo)
		{
			CThreadCommandBase cmd;
			// This mutex has no "Queue" suffix, so it does not block ThreadEnqueue. It only stops
			// two worker loops for the same data ID from running at once.
			Mutex mutex1 = new Mutex(false, this.m_DataID.ToString());
			if (mutex1.WaitOne(-1, false))
			{
				try
				{
					while (!this.m_blThreadAbort)
					{
						// IsThreadQueueExist returns false when the queue is empty, and in that
						// case it has already queued an Abort. The next pass then dequeues that
						// Abort and returns, so the loop never spins on an empty queue.
						if (this.IsThreadQueueExist(this.threadQueueSync))
						{
							// An exception thrown by a procedure is caught just below and dropped,
							// and the loop goes on with the next queued command.
							try
							{
								cmd = (CThreadCommandBase)this.threadQueueSync.Dequeue();
								// m_RunningCommand is set before dispatch, so it names the command
								// being processed until the next one is dequeued.
								this.m_RunningCommand = cmd.Command;
								switch (cmd.Command)
								{
									case CThreadCommandBase.ThreadCommand.Connect:
									{
										this.ConnectProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.Disconnect:
									{
										this.DisconnectProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.ReConnect:
									{
										this.ReConnectProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetPower:
									{
										this.SetPowerProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetInputTerminal:
									{
										this.SetInputTerminalProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetPictureMute:
									{
										this.SetPictureMuteProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetSoundMute:
									{
										this.SetSoundMuteProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetOSDMute:
									{
										this.SetOSDMuteProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetFreeze:
									{
										this.SetFreezeProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetGain:
									{
										this.SetGainProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetStatus:
									{
										this.GetStatusProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetRunningStatus:
									{
										this.GetRunningStatusProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetBrightness:
									{
										this.GetBrightnessProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetContrast:
									{
										this.GetContrastProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetColor:
									{
										this.GetColorProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetHue:
									{
										this.GetHueProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetSharp:
									{
										this.GetSharpProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetVolume:
									{
										this.GetVolumeProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetHourMeter:
									{
										this.GetHourMeterProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetProjectorHourMeter:
									{
										this.GetProjectorHourMeterProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SendCommand:
									{
										this.SendCommandProc(cmd);
										break;
									}
									// Returning inside the try still runs the finally block, so
									// the run mutex is released. Commands queued behind this Abort
									// stay in the queue until a new worker takes them.
									case CThreadCommandBase.ThreadCommand.Abort:
									{
										return;
									}
									case CThreadCommandBase.ThreadCommand.GetMacAddress:
									{
										this.GetMacAddressProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLampRemainTime:
									{
										this.GetLampRemainTimeProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLampRemainPercent:
									{
										this.GetLampRemainPercentProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLampRemainPercent2:
									{
										this.GetLampRemainPercentProc2(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetUsageInformation:
									{
										this.GetUsageInformationProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLampTimeInformation:
									{
										this.GetLampTimeInformationProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetPowerToggle:
									{
										this.SetPowerToggleProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.AllUpdate:
									{
										this.AllUpdateProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetAllGain:
									{
										this.GetAllGainProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetGain:
									{
										this.GetGainProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetProjectorName:
									{
										this.SetProjectorNameProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetProjectorName:
									{
										this.GetProjectorNameProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetSourceInformation2:
									{
										this.GetSourceInformation2Proc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetErrorStatus:
									{
										this.GetErrorStatusProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLampMode:
									{
										this.GetLampModeProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLensCoverState:
									{
										this.GetLensCoverStateProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetPowerSchedule:
									{
										this.SetPowerProcSchedule(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetInputTerminalSchedule:
									{
										this.SetInputTerminalProcSchedule(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetPictureMuteSchedule:
									{
										this.SetPictureMuteProcSchedule(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetSoundMuteSchedule:
									{
										this.SetSoundMuteProcSchedule(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetOSDMuteSchedule:
									{
										this.SetOSDMuteProcSchedule(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetMuteAllSchedule:
									{
										this.SetMuteAllProcSchedule(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.Get3DGain:
									{
										this.Get3DGainProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.Get3DOption:
									{
										this.Get3DOptionProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.Set3DGain:
									{
										this.Set3DGainProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.Set3DOption:
									{
										this.Set3DOptionProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetSetupOptions:
									{
										this.GetSetupOptionsProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetLampSetups:
									{
										this.GetLampSetupsProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.GetKeystons:
									{
										this.GetKeystonsProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetLensShutter:
									{
										this.SetLensShutterProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetLensControl:
									{
										this.SetLensControlProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetLampSetups:
									{
										this.SetLampSetupsProc(cmd);
										break;
									}
									case CThreadCommandBase.ThreadCommand.SetKeyston:
									{
										this.SetKeystonProc(cmd);
										break;
									}
									// A command value with no case here also ends the worker
									// instead of being skipped.
									default:
									{
										return;
									}
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
				finally
				{
					mutex1.ReleaseMutex();
				}
				return;
			}
			this.WorkThread = null;
		}

		/// <summary>
		/// Checks under the queue mutex whether any command is waiting. On an empty queue it queues
		/// an Abort, signals threadWait and marks the worker as gone, so the next ThreadEnqueue
		/// calls CreateThread. The queue parameter decides the count, but the Abort always goes
		/// into threadQueueSync.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool IsThreadQueueExist(Queue queue)
		{
			bool flag1 = false;
			Mutex mutex1 = new Mutex(false, this.m_DataID.ToString() + MUTEXKEYWORD_QUEUE);
			if (mutex1.WaitOne(-1, false))
			{
				if (queue.Count == 0)
				{
					CThreadCommandAbort abort1 = new CThreadCommandAbort();
					try
					{
						this.threadQueueSync.Enqueue(abort1);
						this.threadWait.Set();
					}
					catch (Exception)
					{
					}
					this.m_blnThreadExist = false;
				}
				else
				{
					flag1 = true;
				}
				mutex1.ReleaseMutex();
			}
			return flag1;
		}

		/// <summary>
		/// _ConnectProc returns a negative value on failure. Only a zero or positive result raises
		/// completion here, with a null result.
		/// </summary>
		protected void ConnectProc(CThreadCommandBase command)
		{
			if (this._ConnectProc(true, command) >= 0)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
			}
		}

		/// <summary>
		/// Offline, it only marks the connection disconnected and reports full progress.
		/// OM_ONLINE_CHANGING flips to OM_ONLINE and carries on with a real disconnect. A missing
		/// transport completes without changing the status.
		/// </summary>
		protected void DisconnectProc(CThreadCommandBase command)
		{
			int code;
			switch (this.m_intOfflineMode)
			{
				case OFFLINE_MODE.OM_OFFLINE:
				{
					this.m_csConnectionStatus = CONNECTION_STATUS.CS_DISCONNECTED;
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;
					this.f_ProcessCompleted(null, this.m_DataID, command);
					return;
				}
				case OFFLINE_MODE.OM_ONLINE_CHANGING:
				{
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
					break;
				}

			}
			if (this.m_Transport == null)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return;
			}
			// If the transport is not connected, no Disconnect call is made and the status still
			// becomes CS_DISCONNECTED below. If Disconnect fails, the error is reported and the
			// status is left as it was.
			if (this.m_Transport.IsConnected)
			{
				this.m_Transport.Disconnect();
				if (this.m_Transport.LastError.Code != PjException.ErrorCode.SUCCESS)
				{
					PjException exception1 = this.m_Transport.LastError;
					if (exception1 != null)
					{
						code = (int)exception1.Code;
					}
					else
					{
						code = 0;
					}
					this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, code);
					return;
				}
			}
			this.m_csConnectionStatus = CONNECTION_STATUS.CS_DISCONNECTED;
			this.f_ProcessCompleted(null, this.m_DataID, command);
		}

		protected void ReConnectProc(CThreadCommandBase command)
		{
			if (this._ReConnectProc(true, command) >= 0)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
			}
		}

		/// <summary>
		/// Offline, it sets the simulated state directly. Online, it may first connect out of
		/// OM_ONLINE_CHANGING, then checks the stop request, the connection, the profile's power
		/// permissions and m_blnIsIn1WStandby in that order. Only then does it call SetPower with
		/// m_TimeOut and report success or the transport's error code.
		/// </summary>
		protected void SetPowerProc(CThreadCommandBase command)
		{
			int code;
			CThreadCommandSetPower power1 = (CThreadCommandSetPower)command;
			switch (this.m_intOfflineMode)
			{
				case OFFLINE_MODE.OM_OFFLINE:
				{
					COfflineProjector projector1 = this.m_opOfflineProjector;
					// State 1 is treated as on and every other value as off. State 1 gives running
					// state 4 and sense 2 on the simulated projector, and state 0 or 2 gives 0 for
					// both. The same 4 or 0 is copied into this object's m_LastRunningState.
					if (power1.State == 1)
					{
						projector1.m_LastRunningState = 4;
						projector1.m_bytRunningSense = 2;
					}
					else
					{
						projector1.m_LastRunningState = 0;
						projector1.m_bytRunningSense = 0;
					}
					if (power1.State == 1)
					{
						this.m_LastRunningState = 4;
					}
					else
					{
						this.m_LastRunningState = 0;
					}
					this.m_intMaxProgress = PjControl.PROGRESS_MAX;
					this.m_intValueProgress = PjControl.PROGRESS_MAX;
					this.f_ProcessCompleted(null, this.m_DataID, command);
					return;
				}
				case OFFLINE_MODE.OM_ONLINE_CHANGING:
				{
					this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;
					// A failed connect ends the command here without a completion, and the mode
					// stays OM_ONLINE.
					if (this._ConnectProc(true, command) < 0)
					{
						return;
					}
					break;
				}

			}
			// The stop check runs on the worker before any transport call. A pending stop drops
			// the queued commands and reports MsgUserStoppedMessage with error code 0.
			if (this.CheckStop(true))
			{
				this.f_ProcessError(this.m_Resources.GetString("MsgUserStoppedMessage"), this.m_DataID, command, 0);
				return;
			}
			if (!this.f_IsConnectionExist(true, command))
			{
				return;
			}
			CProfile profile1 = this.m_CurrentProfile;
			// With a profile set, state 1 needs SetPowerOnEnabled and any other state needs
			// SetPowerOffEnabled. For example, state 0 with SetPowerOffEnabled false reports
			// MsgCommandNotSupport with code 0 and sends nothing. With a null profile this check
			// is skipped.
			if ((profile1 != null) && ((!profile1.SetPowerOnEnabled && (power1.State == 1)) || (!profile1.SetPowerOffEnabled && (power1.State != 1))))
			{
				this.f_ProcessError(this.m_Resources.GetString("MsgCommandNotSupport"), this.m_DataID, command, 0);
				return;
			}
			// While m_blnIsIn1WStandby is set, only a power-on request goes through. Any other
			// state is refused with an Err1WStandby result and never reaches the transport.
			if (this.m_blnIsIn1WStandby && (power1.State != 1))
			{
				PjException exception1 = new PjException(PjException.ErrorCode.Err1WStandby);
				if (exception1 != null)
				{
					code = (int)exception1.Code;
				}
				else
				{
					code = 0;
				}
				this.f_ProcessError(this.f_CreateResultString(command, exception1), this.m_DataID, command, code);
				return;
			}
			this.m_Transport.SetPower(power1.State, this.m_TimeOut);
			if (this.m_Transport.LastError.Code == PjException.ErrorCode.SUCCESS)
			{
				this.f_ProcessCompleted(null, this.m_DataID, command);
				return;
			}
			// The transport's LastError supplies both the result text and the numeric code passed
			// with the error event.
			PjException exception3 = this.m_Transport.LastError;
			if (exception3 != null)
			{
				code = (int)exception3.Code;
			}
			else
			{
				code = 0;
			}
			this.f_ProcessError(this.f_CreateResultString(command, this.m_Transport.LastError), this.m_DataID, command, code);
		}

		/// <summary>
		/// CS_UNCONNECTION and CS_CONNECTFAILED make IsConnected false.
		/// </summary>
		public enum CONNECTION_STATUS
		{
			CS_UNCONNECTION,
			CS_CONNECTED,
			CS_DISCONNECTED,
			CS_CONNECTFAILED
		}

		/// <summary>
		/// OM_ONLINE_CHANGING marks a pending switch to online. DisconnectProc and SetPowerProc act
		/// on it by setting OM_ONLINE, and SetPowerProc also connects.
		/// </summary>
		protected enum OFFLINE_MODE
		{
			OM_OFFLINE,
			OM_ONLINE,
			OM_ONLINE_CHANGING
		}

		public delegate void OnReceiveDelegate(ValueType createFrom, string transportName, int dataID, byte[] packet, int length);

		public delegate void OnSendDelegate(ValueType createFrom, string transportName, int dataID, byte[] packet, int length);

		public delegate void ProcessCompletedDelegate(object result, int dataID, CThreadCommandBase.ThreadCommand command);

		public delegate void ProcessCompletedInScheduleDelegate(object result, int dataID, CThreadCommandBase.ThreadCommand command, int timerID, ValueType tag);

		public delegate void ProcessErrorDelegate(string errorString, int dataID, CThreadCommandBase.ThreadCommand command, int errorCode);

		public delegate void ProcessErrorInScheduleDelegate(string errorString, int dataID, CThreadCommandBase.ThreadCommand command, int timerID, int errorCode, ValueType tag);

		public delegate void UpdateProgressDelegate(int value0, int value1, int value2, CThreadCommandBase.ThreadCommand value3);
	}
}
