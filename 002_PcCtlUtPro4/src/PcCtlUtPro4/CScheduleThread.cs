/*
 * Runs scheduled tasks on one background worker thread that drains a synchronized command queue,
 * so most changes to the task list, the retry list and the log settings happen in the order
 * commands arrive. Callers post commands through EnqueCommand, UpdateDate or UpdateTime, and each
 * post wakes the worker through a manual-reset event; the worker handles one command at a time and
 * sleeps only when the queue is empty. An Execute command builds the list of tasks due at the
 * given time and then queues a time comparison, while DateTimeUpdate commands either announce a
 * new date or compare the time against that list. Two one-shot timers work beside the queue: one
 * delays the schedule-list refresh by three seconds after a result changes, and the other fires
 * once a second while retries are pending and feeds a retry-check command back into the queue.
 */
using System;
using System.Text;
using System.Collections;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using CommonLib;
using PcCtlUtPro4;
using PelviNexCtlPort;

namespace PcCtlUtPro4
{
    public partial class CScheduleThread : IDisposable
    {
        //ログのエンコーディング = JP時のみの値
        protected const int LOG_ENCODING_NUM = 932;

        /// <summary>
        ///  スケジュール実行結果を画面に反映するまでのディレイ時間（コマンド動作から画面表示までの時間）。
        /// </summary>
        protected const int INTERVAL_TIMERUPDATEDELAY = 3000; //[ms]
        /// <summary>
        /// 再試行を行う場合の試行間隔
        /// </summary>
        protected const int INTERVAL_TIMERRETRYDELAY = 1000; //[ms]

        //スレッドコントロール
        private Queue           m_ThreadEventQueue;
        /// <summary>
        /// All producers enqueue, and the worker dequeues, through this synchronized wrapper of
        /// m_ThreadEventQueue, since commands arrive from caller threads and from the retry timer's
        /// thread.
        /// </summary>
        private Queue           m_ThreadEventQueueSync;
        /// <summary>
        /// The worker sets this to null when its loop ends, which turns any later ThreadAbort call
        /// into a no-op.
        /// </summary>
        private Thread          m_WorkThread;
        /// <summary>
        /// Set after every enqueue and by ThreadAbort; the worker waits on it only when the queue
        /// is empty and resets it after waking, so one Set is enough to make it drain everything
        /// queued.
        /// </summary>
        private ManualResetEvent m_ThreadWait;
        /// <summary>
        /// The worker loop checks this before each command; setting it stops the loop after the
        /// command in progress and leaves any still-queued commands unprocessed.
        /// </summary>
        private bool            m_blThreadAbort;
        //スケジュールの動作状態  true = 最低ひとつタスクが動作中
        private bool            m_blnScheduleIsInExecution;

        // オブジェクト
        private CPcCtlUtPro4Data    m_Data;

        // ログ動作管理
        private bool                m_LogEnable;
        private string              m_LogPath;

        /// <summary>
        /// Holds the tasks due at the time given to the last Execute command; f_MakeExcuteData
        /// replaces this object with a new list, so a reference taken earlier from ExcuteData goes
        /// stale.
        /// </summary>
        private SortedList          m_ExcuteData;
        /// <summary>
        /// Holds pending retries as SCHEDULE_EXCUTE_RETRY_INFO entries; new entries go in at index
        /// 0, so the end of the list holds the oldest.
        /// </summary>
        private ArrayList           m_RetryData;

        /// <summary>
        /// Supplies the localized task and status texts used by f_GetScheduleTaskString and
        /// f_GetScheduleStatusString.
        /// </summary>
        private CResourceAccess     m_Resources;

        //スケジュールタスクの結果反映のタイマー変数
        private System.Timers.Timer m_TimerUpdate;
        //リトライ管理のタイマー変数
        private System.Timers.Timer m_TimerRetry;


        /// <summary>
        /// スケジュールスレッドの動作状態  true = 最低ひとつタスクが動作中
        /// </summary>
        public bool ScheduleIsInExecution
        {
            get
            {
                return m_blnScheduleIsInExecution;
            }
            set
            {
                // The setter changes the flag directly from the caller's thread, outside the
                // command queue that otherwise sets and clears it.
                m_blnScheduleIsInExecution = value;
            }
        }

        /// <summary>
        /// ログファイルを保存するかしないか
        /// </summary>
        public bool LogEnable
        {
            get
            {
                return m_LogEnable;
            }
            set
            {
                m_LogEnable = value;
            }
        }

        /// <summary>
        /// ログファイルの保存先パス
        /// </summary>
        public string LogPath
        {
            get
            {
                return m_LogPath;
            }
            set
            {
                m_LogPath = value;
            }
        }

        /// <summary>
        /// 指定した時間に実行するスケジュールタスクのリスト
        /// </summary>
        public SortedList ExcuteData
        {
            get
            {
                // Returns the current list object itself, not a copy, so callers share it with the
                // worker thread.
                return m_ExcuteData;
            }
        }
        /// <summary>
        /// 時刻をアップデートしたのち、画面のみ更新用の処理を投げます
        /// </summary>
        public delegate void UpdateDateDelegate();
        /// <summary>
        /// Raised on the worker thread when it handles a DateTimeUpdate command with DateUpdate
        /// set, before the due tasks are cleared.
        /// </summary>
        public event UpdateDateDelegate UpdateDateTime;

        /// <summary>
        /// スケジュールのリストをアップデートする処理を投げます
        /// </summary>
        public delegate void UpdateScheduleListDelegate();
        /// <summary>
        /// Raised on the update timer's thread, three seconds after the result change that started
        /// the timer.
        /// </summary>
        public event UpdateScheduleListDelegate UpdateScheduleList;

        /// <summary>
        /// スケジュールを実行する処理を投げます
        /// </summary>
        public delegate void ScheduleExecuteEventDelegate(UInt32 ulKey, int CommID);
        /// <summary>
        /// Raised on the worker thread by the retry check, with the schedule key and CommID of the
        /// task to run again.
        /// </summary>
        public event ScheduleExecuteEventDelegate ExecuteSchedule;

        /// <summary>
        /// スケジュール実行結果をログに出力し端末でLOGファイルへ出力後に動作するイベント
        /// </summary>
        public delegate void ScheduleLogSavedEventDelegate();
        public event ScheduleLogSavedEventDelegate ScheduleLogSaved;

        /// <summary>
        ///     スケジュールスレッドを作成し、ワークスレッドを起動する
        /// </summary>
        public CScheduleThread(CPcCtlUtPro4Data data)
        {

            // Everything the worker touches is created before m_WorkThread.Start, because the
            // thread may begin reading the queue and the event at once.
            m_Data = data;
            m_LogEnable = false;        // ログ保存は無効
            m_LogPath = null;                  // ログ保存先は未設定

            //指定した時間に実行するスケジュールタスクの参照用リスト
            m_ExcuteData = new SortedList();
            m_ExcuteData.Clear();
            m_blnScheduleIsInExecution = false;

            // リソース用オブジェクト
            m_Resources = new CResourceAccess("PcCtlUtPro4Res");

            //スケジュール実行のリトライ用リスト
            m_RetryData = new ArrayList();
            m_RetryData.Clear();

            //スケジュールタスクの結果反映のタイマー
            m_TimerUpdate = new System.Timers.Timer(INTERVAL_TIMERUPDATEDELAY);
            //割り込みハンドラを登録
            m_TimerUpdate.Elapsed += new	System.Timers.ElapsedEventHandler(this.OnTimerUpdateDelay);
            //1度きり動作:AutoReset=False
            m_TimerUpdate.AutoReset = false ;
            //起動は停止状態に
            m_TimerUpdate.Enabled = false;

            //リトライ管理のタイマー
            m_TimerRetry = new System.Timers.Timer(INTERVAL_TIMERRETRYDELAY);
            //割り込みハンドラを登録
            m_TimerRetry.Elapsed += new	System.Timers.ElapsedEventHandler(this.OnTimerRetryDelay);
            //1度きり動作:AutoReset=False
            m_TimerRetry.AutoReset = false ;
            //起動は停止状態に
            m_TimerRetry.Enabled = false;

            m_ThreadEventQueue = new Queue();
            m_ThreadEventQueueSync = Queue.Synchronized(m_ThreadEventQueue);
            // Initialize events.
            m_ThreadWait = new ManualResetEvent(false);
            // ワークスレッドを起動する
            m_WorkThread = new Thread(new ThreadStart(this.ScheduleThreadProc));
            // A background thread does not keep the process alive if the worker is still waiting
            // when the application exits.
            m_WorkThread.IsBackground = true;

            m_WorkThread.Start();
        }

        /// <summary>
        /// Body of the worker thread: every command handler below runs here, one after another, so
        /// the handlers never overlap each other.
        /// </summary>
        protected void ScheduleThreadProc()
        {
            // Each pass either handles one queued command and loops straight back, or waits when
            // the queue is empty; the abort flag is tested on every pass, so an abort takes effect
            // between commands.
            while (!m_blThreadAbort)
            {
                if(m_ThreadEventQueueSync == null)
                {
                    break;
                }
                if(m_ThreadEventQueueSync.Count != 0)
                {
                    // Every queued object must derive from CScheduleThreadCommandBase; anything
                    // else makes this cast throw on the worker thread.
                    CScheduleThreadCommandBase evt = (CScheduleThreadCommandBase)m_ThreadEventQueueSync.Dequeue();
                    bool blExit = false;

                    switch(evt.Command)
                    {
                        case CScheduleThreadCommandBase.ThreadCommand.Execute:
                            ExecuteProc(evt);
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.Cancel:
                            CancelProc(evt);
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.SetLogPath:
                            // The log path and the log enable flag are set inline here, and the
                            // new values apply to AddLog commands queued after this one.
                            CScheduleThreadCommandSetLogPath dataPath = (CScheduleThreadCommandSetLogPath)evt;
                            m_LogPath = dataPath.LogPath;
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.SetLogEnable:
                            CScheduleThreadCommandSetLogEnable dataEnable = (CScheduleThreadCommandSetLogEnable)evt;
                            m_LogEnable = dataEnable.LogEnable;
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.Abort:
                            // An Abort command and any unknown command both end the loop, and
                            // commands queued behind them stay in the queue.
                            blExit = true;
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.SetResult:
                            SetResultProc(evt);
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.DateTimeUpdate:
                            DateTimeUpdateProc(evt);
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.AddLog:
                            SetAddLogProc(evt);
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.ExcuteRetry:
                            ExcuteRetryProc(evt);
                            break;

                        case CScheduleThreadCommandBase.ThreadCommand.ExcuteRetryCheck:
                            ExcuteRetryCheckProc(evt);
                            break;

                        default:
                            blExit = true;
                            break;
                    }
                    if (blExit)
                    {
                        break;
                    }
                    // Going back to the loop test instead of waiting lets the worker drain every
                    // queued command before it blocks again.
                    continue;
                }
                // The event is reset right after waking; a command enqueued around that moment is
                // still found by the Count check on the next pass, because the queue is checked
                // before every wait.
                m_ThreadWait.WaitOne();
                m_ThreadWait.Reset();
            }
            // Clearing the reference marks the worker as gone, so ThreadAbort does nothing
            // afterwards.
            m_WorkThread = null;
        }

        /// <summary>
        /// スケジュール実行開始（実行データを作成し、比較対象時刻のアップデートを投げる）
        /// </summary>
        protected void ExecuteProc(CScheduleThreadCommandBase evt)
        {
            // The task list is rebuilt before the execution flag is set, so DateTimeUpdate
            // commands handled later see the new list and the set flag together.
            CScheduleThreadCommandExecute cmd = (CScheduleThreadCommandExecute)evt;
            //実行するスケジュールの参照用リストの作成
            f_MakeExcuteData(cmd.Date);
            //スケジュール実行中に設定
            m_blnScheduleIsInExecution = true;
            //比較対象時刻アップデートコマンド発行
            CScheduleThreadCommandDateTimeUpdate evtUpdate = new CScheduleThreadCommandDateTimeUpdate();
            evtUpdate.DateUpdate = false;
            evtUpdate.dtTime = cmd.Date;
            // The comparison for the start time is queued instead of run here, so it runs after
            // any commands already waiting and uses the fresh task list.
            if(m_ThreadEventQueueSync != null)
            {
                m_ThreadEventQueueSync.Enqueue(evtUpdate);
            }
            m_ThreadWait.Set();
        }

        /// <summary>
        /// スケジュール実行の取り消し
        /// </summary>
        protected void CancelProc(CScheduleThreadCommandBase evt)
        {
            //スケジュール動作中を無効に設定
            m_blnScheduleIsInExecution = false;
            //作成してあるデータをクリアー
            m_ExcuteData.Clear();
            //リトライタイマー停止
            if (m_TimerRetry.Enabled)
            {
                // The timer is disabled under its lock because its Elapsed handler also disables
                // it, from a timer thread.
                lock (m_TimerRetry)
                {
                    m_TimerRetry.Enabled = false;
                }
            }
            //リトライデータをクリアー
            m_RetryData.Clear();
        }

        /// <summary>
        /// ログパス設定のアップデート
        /// </summary>
        protected void SetLogPathProc(CScheduleThreadCommandBase evt)
        {
            CScheduleThreadCommandSetLogPath cmd = (CScheduleThreadCommandSetLogPath)evt;
            m_LogPath = cmd.LogPath;
        }

        /// <summary>
        /// ログ保存設定のアップデート
        /// </summary>
        protected void SetLogEnableProc(CScheduleThreadCommandBase evt)
        {
            CScheduleThreadCommandSetLogEnable cmd = (CScheduleThreadCommandSetLogEnable)evt;
            m_LogEnable = cmd.LogEnable;
        }

        /// <summary>
        /// スケジュール実行結果のアップデート
        /// </summary>
        protected void SetResultProc(CScheduleThreadCommandBase evt)
        {
            //値が変更になったらタスクリストをアップデートさせるフラグ(コマンド成功後画面に反映させるためのもの)
            bool oldValue = false;
            int index;
            //変更対象をインデックスに
            CScheduleThreadCommandSetResult cmd = (CScheduleThreadCommandSetResult)evt;
            // Results are matched by key against m_Data.ExcuteSchedule.ScheduleData, not against
            // m_ExcuteData; a key that is not found there changes nothing and starts no timer.
            index = m_Data.ExcuteSchedule.ScheduleData.IndexOfKey(cmd.IdxKey);
            if (index >= 0)
            {
                ((CScheduleData)m_Data.ExcuteSchedule.ScheduleData.GetByIndex(index)).Status = cmd.Status;
                oldValue = true;
            }
            //画面の反映タイマーが動作していなければ動作開始
            if (oldValue)
            {
                // The timer is started only when idle and is not restarted while running, so
                // results close together share one refresh: results at 0 s, 1 s and 2 s give a
                // single UpdateScheduleList at about 3 s.
                if (!m_TimerUpdate.Enabled)
                {
                    lock (m_TimerUpdate)
                    {
                        // The interval is set again before each start, so the delay stays
                        // INTERVAL_TIMERUPDATEDELAY.
                        m_TimerUpdate.Interval = INTERVAL_TIMERUPDATEDELAY;
                        m_TimerUpdate.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        ///  時刻アップデート、又は、時刻比較
        /// </summary>
        protected void DateTimeUpdateProc(CScheduleThreadCommandBase evt)
        {
            CScheduleThreadCommandDateTimeUpdate cmd = (CScheduleThreadCommandDateTimeUpdate)evt;
            // DateUpdate true comes from UpdateDate and means a new date; false comes from
            // UpdateTime or ExecuteProc and means comparing the time with the due tasks.
            if (cmd.DateUpdate)
            {
                    //時刻のアップデート
                    // 時刻更新のイベントが存在する場合、イベントを通知する。
                    if (UpdateDateTime != null)
                    {
                        UpdateDateTime();
                    }
                    // スケジュール実行中かどうか
                    if (m_blnScheduleIsInExecution)
                    {
                        // On a date change the due tasks and pending retries are dropped, but
                        // m_blnScheduleIsInExecution stays true, so time comparisons keep being
                        // made.
                        m_ExcuteData.Clear();
                        //リトライタイマー停止
                        if (m_TimerRetry.Enabled)
                        {
                            lock (m_TimerRetry)
                            {
                                m_TimerRetry.Enabled = false;
                            }
                        }
                        m_RetryData.Clear();
                    }
            }
            else
            {
                // Time comparisons are ignored unless an Execute command has started execution and
                // no Cancel, ThreadAbort or flag setter has cleared it since.
                if (m_blnScheduleIsInExecution)
                {
                    // 指定の日時で実行するスケジュールを取得する。
                    f_CheckExcuteData(cmd.dtTime);
                }
            }
        }

        protected void SetAddLogProc(CScheduleThreadCommandBase evt)
        {
            // Log records are written on the worker thread, so each one is written in the order
            // its AddLog command was queued and never at the same time as another.
            CScheduleThreadCommandAddLog cmd = (CScheduleThreadCommandAddLog)evt;
            //ログ保存が有効で保存先が指定されている場合のみ
            if (m_LogEnable)
            {
                // The constructor and ThreadAbort both leave the path null, which counts as unset.
                if (!String.IsNullOrEmpty(m_LogPath))
                {
                    // ログファイルを保存する。
                    f_AddLogProc(cmd.CommID, cmd.ScheduleData, cmd.dtTime, cmd.Status, cmd.ErrorMsg);
                }
            }
        }

        /// <summary>
        /// Queues one retry for the task named by IdxKey and CommID and starts the one-second retry
        /// timer; the request is ignored while no execution is running.
        /// </summary>
        protected void ExcuteRetryProc(CScheduleThreadCommandBase evt)
        {
            CScheduleThreadCommandExcuteRetry cmd = (CScheduleThreadCommandExcuteRetry)evt;
            if (m_blnScheduleIsInExecution)
            {
                SCHEDULE_EXCUTE_RETRY_INFO data;
                int index = m_Data.ExcuteSchedule.ScheduleData.IndexOfKey(cmd.IdxKey);

                if (index >= 0)
                {
                    // Only a task whose ExcuteAdminInfo.ExStatus is still ST_PROCESSING is queued
                    // for retry; any other ExStatus drops the request here.
                    if(((CScheduleData)m_Data.ExcuteSchedule.ScheduleData.GetByIndex(index)).ExcuteAdminInfo.ExStatus != CScheduleExcuteAdminInfo.EX_STATUS.ST_PROCESSING)
                    {
                        return;
                    }
                    data = new SCHEDULE_EXCUTE_RETRY_INFO();
                    data.ScheduleKey = cmd.IdxKey;
                    data.CommID = cmd.CommID;
                    // Inserting at index 0 while ExcuteRetryCheckProc walks from the end means the
                    // oldest request is checked first.
                    m_RetryData.Insert(0, data);
                    //リトライタイマーが動作していなければ動作開始
                    if (!m_TimerRetry.Enabled)
                    {
                        lock (m_TimerRetry)
                        {
                            m_TimerRetry.Interval = INTERVAL_TIMERRETRYDELAY;
                            m_TimerRetry.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each retry-timer tick and decides, for every pending entry, whether to fire a
        /// retry, drop the entry or keep waiting.
        /// </summary>
        protected void ExcuteRetryCheckProc(CScheduleThreadCommandBase evt)
        {
            CScheduleExcuteAdminInfoSub subData;
            if (m_blnScheduleIsInExecution)
            {
                //リトライのチェック処理
                for (int loop1 = m_RetryData.Count - 1; loop1 >= 0; loop1--)
                {
                    int index;
                    SCHEDULE_EXCUTE_RETRY_INFO data = (SCHEDULE_EXCUTE_RETRY_INFO)m_RetryData[loop1];
                    // An EX_RETRY entry is checked for its next attempt, and a success, error or
                    // no-action status removes it; any other status, or a key or CommID that is
                    // not found, leaves it for the next tick.
                    index = m_Data.ExcuteSchedule.ScheduleData.IndexOfKey(data.ScheduleKey);
                    if (index >= 0)
                    {
                        CScheduleData  exData = (CScheduleData)m_Data.ExcuteSchedule.ScheduleData.GetByIndex(index);
                        // The retry state is looked up per CommID in ExcuteAdminInfo.Detailes, so
                        // each CommID of one schedule has its own counters.
                        index = exData.ExcuteAdminInfo.Detailes.IndexOfKey(data.CommID);
                        if (index >= 0)
                        {
                            subData = (CScheduleExcuteAdminInfoSub)exData.ExcuteAdminInfo.Detailes.GetByIndex(index);
                            if (subData.Status == CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_RETRY)
                            {
                                // RetryCounter goes up once per check, and checks come about one
                                // INTERVAL_TIMERRETRYDELAY apart, so it counts ticks of roughly a
                                // second since the last attempt.
                                subData.RetryCounter++;
                                // While IsRetryTime is false and the maximum is not reached,
                                // neither branch runs, and the entry stays for the next tick with
                                // its counter raised.
                                if (subData.IsRetryTime() && !subData.IsRetryMax())
                                {
                                    //リトライ試行可能な場合
                                    subData.Retry++;
                                    // The tick count restarts from zero for the next wait, and the
                                    // entry then leaves the list, so queueing this task again
                                    // needs another ExcuteRetry command.
                                    subData.RetryCounter = 0;
                                    // ExecuteSchedule is raised synchronously on the worker
                                    // thread, so the queue waits until its handlers return.
                                    if (ExecuteSchedule != null)
                                    {
                                        //リトライ実行
                                        ExecuteSchedule(data.ScheduleKey, data.CommID);
                                    }
                                    //リトライキューから削除し
                                    m_RetryData.RemoveAt(loop1);
                                }
                                else if (subData.IsRetryMax())
                                {
                                    // No retry is left: the entry leaves the queue instead of
                                    // re-arming the timer; the result handler sets EX_ERROR.
                                    m_RetryData.RemoveAt(loop1);
                                }
                            }
                            else if (subData.Status == CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_SUCCESS ||
                                subData.Status == CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_ERROR ||
                                subData.Status == CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_NOACTION)
                            {
                                //リトライキューから削除し
                                m_RetryData.RemoveAt(loop1);
                            }
                        }
                    }
                }
                //リトライターゲットがあった場合はタイマーを再開
                if (m_RetryData.Count > 0)
                {
                    // The timer is re-armed only while entries remain, so the once-a-second checks
                    // stop by themselves when the list empties.
                    lock (m_TimerRetry)
                    {
                        m_TimerRetry.Interval = INTERVAL_TIMERRETRYDELAY;
                        m_TimerRetry.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        ///  スレッドを止める
        /// </summary>
        public void ThreadAbort()
        {
            // m_WorkThread is null once the loop has ended, so a second call, or a call after an
            // Abort command, changes nothing.
            if (m_WorkThread != null)
            {
                // These fields are reset from the caller's thread, not through the queue; clearing
                // the log settings first means AddLog commands handled after this point write
                // nothing.
                m_LogEnable = false;
                m_LogPath = null;
                m_blnScheduleIsInExecution = false;
                m_ExcuteData.Clear();
                m_RetryData.Clear();
                // The flag is set before the event, so the woken worker sees it at the loop test
                // and exits without draining the queue.
                m_blThreadAbort = true;
                m_ThreadWait.Set();
            }
        }

        /// <summary>
        ///  スレッドを動かすためにコマンド列にコマンドを投げる
        /// </summary>
        public void EnqueCommand(object obj)
        {
            // Commands are handled in enqueue order, one at a time, on the worker thread; this
            // method returns without waiting for the command to run.
            if (m_ThreadEventQueueSync != null)
            {
                m_ThreadEventQueueSync.Enqueue(obj);
            }
            m_ThreadWait.Set();
        }

        //'/*****************
        //'    * 処理概要：スケジュールタスク有無のチェックスレッドに時刻のアップデートと動作を通知する
        //'*  引   数：ValueType型の時刻
        //'*  戻り値：無し
        //'*  処 理 値：無し
        //'*  備   考：無し
        //'********************/

        /// <summary>
        /// スケジュールタスク有無のチェックスレッドへ時刻アップデート通知コマンド投げ出し
        /// </summary>
        /// <param name="NowDateTime"></param>
        public void UpdateDate(ValueType NowDateTime)
        {
            // スレッドへ渡すデータ
            CScheduleThreadCommandDateTimeUpdate evt = new CScheduleThreadCommandDateTimeUpdate();
            // Marks a date change: the worker raises UpdateDateTime and, during an execution,
            // drops the due tasks and the pending retries.
            evt.DateUpdate = true;
            evt.dtTime = NowDateTime;
            if (m_ThreadEventQueueSync != null)
            {
                m_ThreadEventQueueSync.Enqueue(evt);
            }
            m_ThreadWait.Set();
        }

        //'/*****************
        //'    * 処理概要：スケジュールタスク有無のチェックスレッドに時刻のアップデートと動作を通知する
        //'*  引   数：ValueType型の時刻
        //'*  戻り値：無し
        //'*  処 理 値：無し
        //'*  備   考：無し
        //'********************/
        ///<remarks>スケジュールタスク有無のチェックスレッドへの比較対象時刻のアップデート投げ出し</remarks>
        public void UpdateTime(ValueType NowDateTime)
        {
            // スレッドへ渡すデータ
            CScheduleThreadCommandDateTimeUpdate evt = new CScheduleThreadCommandDateTimeUpdate();
            // Marks a time comparison, which the worker runs only while an execution is in
            // progress.
            evt.DateUpdate = false;
            evt.dtTime = NowDateTime;
            if(m_ThreadEventQueueSync != null)
            {
                m_ThreadEventQueueSync.Enqueue(evt);
            }
            m_ThreadWait.Set();
        }

        /// <summary>
        /// 指定の時刻にスケジュールが有効であるスケジュールエントリを検索し、指定の時刻に実行するスケジュールタスクのSortedListをメンバーに作る
        /// </summary>
        private void f_MakeExcuteData(ValueType NowDateTime)
        {
            //リトライタイマー停止
            if (m_TimerRetry.Enabled)
            {
                // Pending retries refer to the previous task list, so the retry timer is stopped
                // and the retry list emptied before the new list is built.
                lock (m_TimerRetry)
                {
                    m_TimerRetry.Enabled = false;
                }
            }
            m_RetryData.Clear();
            m_ExcuteData.Clear();
            // The returned list replaces the field; the Clear just above empties the old list
            // object for anyone still holding it.
            m_ExcuteData = m_Data.ExcuteSchedule.GetSpecifiedDateTimeSchedule(NowDateTime);

            // 実行して良いデータか再確認する。
            // スケジュールデータ全件の検索。スケジュールの時刻情報から実行するデータを検索する。
            for (int loop1 = m_ExcuteData.Count - 1; loop1 >= 0; loop1--)
            {
                // Walking backwards keeps RemoveAt from shifting entries not yet visited; only
                // entries whose Status is still ST_BLANK stay in the list.
                CScheduleData data = (CScheduleData)m_ExcuteData.GetByIndex(loop1);
                // 実行されないデータ（有効でないデータ）を削除する「スケジュールの実行開始を押したあとに、スケジュールを切った場合」
                if (data.Status != CScheduleData.STATUS_TYPE.ST_BLANK)
                {
                    m_ExcuteData.RemoveAt(loop1);
                }

                // InitAdminInfo runs on every entry, including one just removed, since data still
                // refers to that object.
                data.ExcuteAdminInfo.InitAdminInfo();
            }
        }

        /// <summary>
        /// Builds the display text for a task's function from the resource strings.
        /// </summary>
        internal string f_GetScheduleTaskString(CScheduleData data)
        {
            // Stays null, and is returned as null, when data.Function, or data.InputTerminal for
            // FT_INPUT, matches no case.
            string strTask = null;

            switch (data.Function)
            {
                case CScheduleData.FUNCTION_TYPE.FT_POWERON:
                    strTask = m_Resources.GetString("ScheduleEditComboItemPowerOn");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_POWEROFF:
                    strTask = m_Resources.GetString("ScheduleEditComboItemPowerOff");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_PMUTEON:
                    strTask = m_Resources.GetString("ScheduleEditComboItemPictureMuteON");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_PMUTEOFF:
                    strTask = m_Resources.GetString("ScheduleEditComboItemPictureMuteOFF");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_SMUTEON:
                    strTask = m_Resources.GetString("ScheduleEditComboItemSoundMuteON");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_SMUTEOFF:
                    strTask = m_Resources.GetString("ScheduleEditComboItemSoundMuteOFF");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_OMUTEON:
                    strTask = m_Resources.GetString("ScheduleEditComboItemOSDMuteON");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_OMUTEOFF:
                    strTask = m_Resources.GetString("ScheduleEditComboItemOSDMuteOFF");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_UMUTEON:
                    strTask = m_Resources.GetString("ScheduleEditComboItemAllMuteON");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_UMUTEOFF:
                    strTask = m_Resources.GetString("ScheduleEditComboItemAllMuteOFF");
                    break;
                case CScheduleData.FUNCTION_TYPE.FT_INPUT:
                    // For FT_INPUT the text names the selected input terminal instead of the
                    // function.
                    switch (data.InputTerminal)
                    {
                        case CScheduleData.INPTERM.INP_COMP1:
                            strTask = m_Resources.GetString("MainMultiSignalSelectComputer1");
                            break;
                        case CScheduleData.INPTERM.INP_COMP2:
                            strTask = m_Resources.GetString("MainMultiSignalSelectComputer2");
                            break;
                        case CScheduleData.INPTERM.INP_COMP3:
                            strTask = m_Resources.GetString("MainMultiSignalSelectComputer3");
                            break;
                        case CScheduleData.INPTERM.INP_VIDEO1:
                            strTask = m_Resources.GetString("MainMultiSignalSelectVideo1");
                            break;
                        case CScheduleData.INPTERM.INP_SVIDEO1:
                            strTask = m_Resources.GetString("MainMultiSignalSelectSVideo1");
                            break;
                        case CScheduleData.INPTERM.INP_COMP3SC:
                            strTask = m_Resources.GetString("MainMultiSignalSelectComponent3");
                            break;
                        case CScheduleData.INPTERM.INP_DIGITAL_RGB:
                            strTask = m_Resources.GetString("MainMultiSignalSelectDigital");
                            break;
                        case CScheduleData.INPTERM.INP_DIGITAL_RGB2:
                            strTask = m_Resources.GetString("MainMultiSignalSelectDigital2");
                            break;
                        case CScheduleData.INPTERM.INP_DIGITAL_RGB3:
                            strTask = m_Resources.GetString("MainMultiSignalSelectDigital3");
                            break;
                        case CScheduleData.INPTERM.INP_VIEWER:
                            strTask = m_Resources.GetString("MainMultiSignalSelectViewer");
                            break;
                        case CScheduleData.INPTERM.INP_LAN1:
                            strTask = m_Resources.GetString("MainMultiSignalSelectLAN1");
                            break;
                        case CScheduleData.INPTERM.INP_USBDISPLAY:
                            strTask = m_Resources.GetString("MainMultiSignalSelectUSBDisplay");
                            break;
                        case CScheduleData.INPTERM.INP_APPS:
                            strTask = m_Resources.GetString("MainMultiSignalSelectAPPS");
                            break;
                        case CScheduleData.INPTERM.INP_STEREO_DVI:
                            strTask = m_Resources.GetString("MainMultiSignalSelectStereoDVI");
                            break;
                        case CScheduleData.INPTERM.INP_LAN2:
                            strTask = m_Resources.GetString("MainMultiSignalSelectLAN2");
                            break;
                        default:
                            break;
                    } //switch(data.InputTerminal)
                    break;
                default:
                    break;
            } //switch(data.Function)
            return strTask;
        }
        internal string f_GetScheduleStatusString(CScheduleData.STATUS_TYPE Status)
        {
            // Each known status gets its label plus a comma and three spaces; any other status
            // gives a comma and five spaces with no label.
            string strStatus;
            switch (Status)
            {
                case CScheduleData.STATUS_TYPE.ST_COMPLETED:
                    strStatus = m_Resources.GetString("ScheduleStatusOK") + ",   ";
                    break;
                case CScheduleData.STATUS_TYPE.ST_FAILED:
                    strStatus = m_Resources.GetString("ScheduleStatusNG") + ",   ";
                    break;
                case CScheduleData.STATUS_TYPE.ST_NOACTION:
                    strStatus = m_Resources.GetString("ScheduleStatusNA") + ",   ";
                    break;
                default:
                    strStatus = ",     ";
                    break;
            } //switch(Status)
            return strStatus;
        }

        //指定バイト数で文字列を切り出して返します
        private string f_ProcessesCharacter(string Src, int len)
        {
            // Cuts Src to exactly len bytes in code page 932, pads short text, and keeps the cut
            // from splitting a two-byte character.
            string strRet;
            byte chrRet;
            // Code page 932 is used, so len counts bytes in that encoding, not characters.
            System.Text.Encoding enc = Encoding.GetEncoding(LOG_ENCODING_NUM);
            //文字バイトを配列に取り出し
            // Spaces pad a short or empty text to len bytes.
            byte[] data = enc.GetBytes(Src + new String(' ', len));
            //文字長をバイト数に指定し文字列のバイトを取得
            strRet = enc.GetString(data, 0, len);
            //末尾の一文字が２バイト文字の先頭バイト（81～9f、又は、e0～fc）だったら置き換える
            //バイトにキャスト
            // The bytes are walked from the start, since a trail byte can lie in the lead-byte
            // range too; chrRet keeps the last byte only when a character begins there.
            int intPos = 0;
            chrRet = 0;
            while (intPos < len)
            {
                // Example with len 5 and the bytes a, b, c, d followed by a two-byte character:
                // positions 0 to 3 step by 1, position 4 holds a lead byte and steps to 6, so the
                // loop ends with intPos at 6 and chrRet set to that lead byte.
                chrRet = data[intPos];
                intPos += (chrRet >= 0x81 && (chrRet <= 0x9f || (chrRet >= 0xe0 && chrRet <= 0xfc))) ? 2 : 1;
            }
            // Landing exactly on len means the last character ended inside the cut, so chrRet is
            // cleared and the text is kept as it is.
            if (intPos == len)
            {
                chrRet = 0;
            }
            if(chrRet >= 0x81)
            {
                if(chrRet <= 0x9f ||
                    (chrRet >= 0xe0 && chrRet <= 0xfc)
                   )
                {
                    // In the example above, the cut would split the two-byte character, so only
                    // bytes 0 to 3 are kept and a comma takes the place of the lost byte, which
                    // still gives 5 bytes.
                    strRet = enc.GetString(data, 0, len - 1) + ",";
                }
            }
            return strRet;
        }

        /// <summary>
        /// 描画アップデート時間待ちタイマー発動イベントハンドラ
        /// </summary>
        private void OnTimerUpdateDelay(object source, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread, because the timer has no SynchronizingObject, so
            // UpdateScheduleList handlers are called on that thread and not on the worker or a UI
            // thread.
            if (UpdateScheduleList != null)
            {
                UpdateScheduleList();
            }
            //マルチスレッド同期
            lock (m_TimerUpdate)
            {
                //リトリガーさせないのでDisable
                m_TimerUpdate.Enabled = false;
            }
        }

        //リトライタイマー発動イベントハンドラ
        private void OnTimerRetryDelay(object source, System.Timers.ElapsedEventArgs e)
        {
            CScheduleThreadCommandExcuteRetryCheck cmd;
            // The lock pairs with the locked starts and stops on the worker thread, which can race
            // with this timer thread.
            lock (m_TimerRetry)
            {
                m_TimerRetry.Enabled = false;
            }
            //リトライキューのチェックコマンド発行
            cmd = new CScheduleThreadCommandExcuteRetryCheck();
            // The check is queued instead of run here, so m_RetryData is handled on the worker
            // thread together with the other retry commands.
            if (m_ThreadEventQueueSync != null)
            {
                m_ThreadEventQueueSync.Enqueue(cmd);
            }
            m_ThreadWait.Set();
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both branches do the same cleanup through f_Finalize.
            if (disposing)
            {
                f_Finalize();
            }
            else
            {
                f_Finalize();
            }
        }

        ///
        /// <summary>
        ///     Dispose パターンで実装された DIsposeメソッド</summary>
        ///
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ///
        /// <summary>
        ///      開放メソッド。インスタンス開放用</summary>
        ///
        private void f_Finalize()
        {
            if (m_ExcuteData != null)
            {
                IDisposable disposableExcute = m_ExcuteData as IDisposable;
                if (disposableExcute != null)
                {
                    disposableExcute.Dispose();
                }
            }
            if (m_RetryData != null)
            {
                IDisposable disposableRetry = m_RetryData as IDisposable;
                if (disposableRetry != null)
                {
                    disposableRetry.Dispose();
                }
            }
            if (m_Resources != null)
            {
                m_Resources.Dispose();
            }

            // The worker is stopped last, after the lists and resources; ThreadAbort does nothing
            // if the worker has already exited.
            ThreadAbort();
        }

    }
}
