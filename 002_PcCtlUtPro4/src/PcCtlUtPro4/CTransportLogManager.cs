/*
 * Log entries are handed from callers to one background loop. AddLog wraps the arguments in an
 * add-log command, and ThreadEnqueue puts it on a synchronized queue and signals a
 * ManualResetEvent. WorkThreadProc runs on a thread-pool thread, drains the queue and passes each
 * entry to AddLogProc, which calls _AddLogProc and raises ProcessCompleted when that returns zero
 * or more. Any command other than AddLog ends the loop, and Dispose uses this to stop it, queuing
 * an abort before calling ThreadAbort.
 */
using System;
using System.Collections;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace PcCtlUtPro4
{
    public partial class CTransportLogManager : IDisposable
    {
        #region Const

        public const int LOG_ENCODING_NUM = 932;  // Shift_JIS Code Page

        #endregion Const


        #region Enum

        public enum ErrorCode
        {
            /// <summary>
            /// Returned by CreateThread when queuing the worker runs out of memory.
            /// </summary>
            OUTOFMEMORY = -1
        }

        #endregion Enum


        #region Delegate

        public delegate void ProcessCompletedDelegate(object result, CLogThreadCommandBase.ThreadCommand cmd);

        public delegate void ProcessErrorDelegate(string result, CLogThreadCommandBase.ThreadCommand cmd);

        #endregion Delegate


        #region Members

        private Thread WorkThread;
        /// <summary>
        /// Set by ThreadEnqueue and reset by the worker after it wakes; manual reset means it stays
        /// signaled until then.
        /// </summary>
        private ManualResetEvent threadWait;
        private string m_strLogPath = null;
        private bool m_blnEnable = false;

        private bool m_blThreadAbort;
        protected Queue threadQueue;
        /// <summary>
        /// Locked wrapper around threadQueue; every enqueue, dequeue and count here goes through
        /// it, so caller threads and the worker can share the queue.
        /// </summary>
        protected Queue threadQueueSync;

        #endregion Members


        public CTransportLogManager()
        {
            // The default log folder is the one holding the executing assembly; LogPath can
            // replace it.
            m_strLogPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            m_blnEnable = true;

            try
            {
                threadWait = new ManualResetEvent(false);
                threadQueue = new Queue();
                threadQueueSync = Queue.Synchronized(threadQueue);
            }
            catch (Exception e)
            {
                throw (e);
            }

            // Started last, so the queue and event exist before the worker first touches them.
            CreateThread();
        }



        #region Destructor Destruction

        /// <summary>
        /// With disposing true, the queued abort lets the worker finish the entries ahead of it and
        /// then leave its loop.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resource
                CommandAbort();
                ThreadAbort();
            }
            else
            {
                // Dispose unmanaged resource
                ThreadAbort();
            }
        }

        ~CTransportLogManager()
        {
            ThreadAbort();
        }


        #endregion Destructor Destruction





        #region Thread

        protected void ThreadEnqueue(CLogThreadCommandBase cmd)
        {
            try
            {
                threadQueueSync.Enqueue(cmd);
                // Set comes after Enqueue, so a worker woken by it finds the item; any failure
                // here is swallowed and the entry is dropped.
                threadWait.Set();
            }
            catch
            {
            }
        }


        protected void WorkThreadProc(object stateInfo)
        {
            // Thread Loop
            while (m_blThreadAbort == false)
            {
                if (threadQueueSync.Count > 0)
                {
                    try
                    {
                        CLogThreadCommandBase threadCmd =
                                (CLogThreadCommandBase)threadQueueSync.Dequeue();

                        if (threadCmd.Command != CLogThreadCommandBase.ThreadCommand.AddLog)
                        {
                            // Abort, or any other non-AddLog kind, ends the worker; entries queued
                            // after it are never processed.
                            break;
                        }

                        // Exceptions from one entry are swallowed by the catch below, so the loop
                        // goes on with the next.
                        AddLogProc(threadCmd);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    threadWait.WaitOne();
                    // Resetting right after waking can clear a Set from a newer Enqueue, but the
                    // loop checks Count again before the next wait, so that item is still taken.
                    threadWait.Reset();
                }
            }
        }


        //----- Thread Processing --------------------------------------------
        protected void AddLogProc(CLogThreadCommandBase command)
        {
            CLogThreadCommandAddLog addCmd = (CLogThreadCommandAddLog)command;
            // A negative result counts as failure and raises nothing; zero or more raises
            // ProcessCompleted with a null result, on the worker thread.
            int intRet = _AddLogProc(true, command);
            if (intRet >= 0)
            {
                // Process normal completion
                if (ProcessCompleted != null)
                {
                    ProcessCompleted(null, command.Command);
                }
            }
            return;
        }


        protected void ThreadAbort()
        {
            // Does nothing while WorkThread is null; an exception from Abort is reported through
            // ProcessError, not thrown.
            if (WorkThread != null)
            {
                try
                {
                    WorkThread.Abort();
                }
                catch (Exception e)
                {
                    this.raise_ProcessError(e.Message,
                                            CLogThreadCommandBase.ThreadCommand.Abort);
                }
            }
        }


        /// <summary>
        /// The loop runs on a pool thread, and m_blThreadAbort is cleared first so the loop
        /// condition holds. Returns 0, or -1 from ErrorCode when memory runs out.
        /// </summary>
        protected int CreateThread()
        {
            m_blThreadAbort = false;

            try
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(WorkThreadProc));
            }
            catch (OutOfMemoryException)
            {
                return (int)ErrorCode.OUTOFMEMORY;
            }

            return (0);
        }


        protected void CommandAddLog(ValueType dtLogTime, byte[] aryData, int intLength,
                                     int intDirection, string strTarget)
        {
            CLogThreadCommandAddLog addCmd = new CLogThreadCommandAddLog();

            addCmd.LogTime = dtLogTime;
            addCmd.Data = aryData;
            addCmd.Length = intLength;
            addCmd.Direction = intDirection;
            addCmd.Target = strTarget;

            ThreadEnqueue(addCmd);
        }


        protected void CommandAbort()
        {
            CLogThreadCommandAbort abortCmd = new CLogThreadCommandAbort();

            ThreadEnqueue(abortCmd);
        }


        #endregion Thread




        #region Public Methods

        /// <summary>
        /// Returns at once; the entry is written later on the worker. The command keeps the
        /// caller's array itself, not a copy.
        /// </summary>
        public void AddLog(ValueType dtLogTime, byte[] aryData, int intLength,
                           int intDirection, string strTarget)
        {
            CLogThreadCommandAddLog addCmd = new CLogThreadCommandAddLog();
            addCmd.LogTime = dtLogTime;
            addCmd.Data = aryData;
            addCmd.Length = intLength;
            addCmd.Direction = intDirection;
            addCmd.Target = strTarget;
            ThreadEnqueue(addCmd);
        }

        #endregion Public Methods




        #region Member

        public string LogPath
        {
            get { return (m_strLogPath); }
            set { m_strLogPath = value; }
        }

        public bool Enable
        {
            get { return (m_blnEnable); }
            set { m_blnEnable = value; }
        }

        #endregion Member




        #region Event Method

        /// <summary>
        /// Handlers run on the worker's pool thread when AddLogProc raises this event.
        /// </summary>
        public event ProcessCompletedDelegate ProcessCompleted;

        protected void raise_ProcessCompleted(object result, CLogThreadCommandBase.ThreadCommand cmd)
        {
            if (ProcessCompleted != null)
            {
                ProcessCompleted(result, cmd);
            }
        }


        /// <summary>
        /// Raised by ThreadAbort, on whichever thread calls Dispose or runs the finalizer.
        /// </summary>
        public event ProcessErrorDelegate ProcessError;

        protected void raise_ProcessError(string result, CLogThreadCommandBase.ThreadCommand cmd)
        {
            if (ProcessError != null)
            {
                ProcessError(result, cmd);
            }
        }

        #endregion Event Method




        #region Unmanaged resource disposal

        public void Dispose()
        {
            // Dispose managed resource
            Dispose(true);

            // Stops the finalizer from calling ThreadAbort a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
