/*
 * Scans serial ports for projectors, starting at COM1 and trying 38400, 19200, 9600, 4800 and
 * 115200 baud on each existing port, adding each hit to the list and raising OnHitSerialSearch.
 * The start button starts a form timer; each Tick stops the timer and runs one step of
 * f_SearchProc on a new thread. That step probes the current port and baud, then either restarts
 * the timer through f_TimerStartCall or closes the dialog. m_blnSearching, m_intSearchPort and
 * m_strSearchBaud are shared by both threads, and clearing m_blnSearching is how a scan is
 * stopped. The worker never touches controls directly: each "Call" helper sends its work to the
 * form's thread with BeginInvoke and usually waits for it with EndInvoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using PelviNex;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// PJの自動検索ダイアログクラス
	/// </summary>
	public class FormAutoSearchSerial : System.Windows.Forms.Form
	{
        /* 最初にチェックするポート番号 */
        public const int INITIAL_COM_PORT = 1;

        /* 最大のポート番号(実際にはこれより小さいところでチェックは打ち切る) */
        public const int MAX_COM_PORT = 256;

        /* 1ポートのチェック中に検索中画像を切り替える回数 */
        public const int IMAGE_CHANGE_INTERVAL = 1;

        /* 最初にチェックするボーレート */
        public const string INITIAL_BAUD = "38400";

        /* 検索結果コードの定数 */
        public const int SEARCH_NOERROR = 0;
        /// <summary>
        /// Returned by the probing f_SerialSearch when the port name is not among the existing
        /// serial ports; f_SearchProc then moves on to higher port numbers within the same step.
        /// </summary>
        public const int SEARCH_NOPORT = -1;
        /// <summary>
        /// Returned when the port exists but the connection failed or the projector gave no usable
        /// answer at the tried baud rate; f_SearchProc reacts by moving to the next baud rate for
        /// the same port.
        /// </summary>
        public const int SEARCH_NOPJ = -2;

        /* 検索中画像の現在の番号 */
        protected int m_intNumOfImages;

        /* 検索中画像切り替え回数カウンタ */
        protected int m_intImageChangeIntervalCount;

        /* 検索中画像の移動中カウンタ */
        protected int m_intSearchImageMoving;

        /* 検索中フラグ */
        protected bool m_blnSearching;

        /* 検索中のポート番号 */
        protected int m_intSearchPort;

        /* PJ名取得用の内部PJ */
        protected PjManager m_mngTemp;

        /* リソースアクセスオブジェクト */
        protected CResourceAccess m_Resources;

        /* 検索で用いるボーレート */
        protected string m_strSearchBaud;

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox edtMessage;
        private System.Windows.Forms.ListView lsvResult;
        /// <summary>
        /// Drives the scan one step per Tick; the handler stops it and the worker restarts it, so
        /// only one probe runs at a time.
        /// </summary>
        private System.Windows.Forms.Timer tmrSearchInterval;
        private System.Windows.Forms.PictureBox pbxSearchImage;
        private System.Windows.Forms.ImageList imgSearchIcons;
        private System.ComponentModel.IContainer components;

        #region イベント
        /// <summary>
        /// シリアル接続で接続可能なPJが見つかった時に通知するイベントです。
        /// </summary>
        /// <param name="strPort">見つかったポート</param>
        /// <param name="pjName">見つかったPJのパラメータ</param>
        /// <param name="strBaud">The baud rate at which the projector answered.</param>
        public delegate void HitSerialSearchDelegate(string strPort, string pjName, string strBaud);

        /// <summary>
        /// Raised on the form's thread once per projector found, with a port such as "COM3", the
        /// model name (empty for a -101 answer) and the answering baud rate as a string.
        /// </summary>
        public event HitSerialSearchDelegate OnHitSerialSearch;
        #endregion

        /// <summary>
        /// OnHitSerialSearchの発生を通知するメソッド
        /// </summary>
        /// <param name="value0">見つかったポート</param>
        /// <param name="value1">見つかったPJのパラメータ</param>
        /// <param name="value2">The baud rate at which the projector answered.</param>
        protected void raise_OnHitSerialSearch(string value0, string value1, string value2)
        {
            // Copying to a local keeps a handler removed between the null test and the call from
            // causing a NullReferenceException.
            HitSerialSearchDelegate handler = OnHitSerialSearch;
            if (handler != null) handler(value0, value1, value2);
        }

        #region コンストラクタ
        /// <summary>
        /// 初期化コンストラクタ
        /// </summary>
        public FormAutoSearchSerial()
        {
            //
            // Windows フォーム デザイナ サポートに必要なメソッドです。
            //
            bool normal = false;
            try
            {
                InitializeComponent();

                //リソースアクセスオブジェクトの生成
                m_Resources = new CResourceAccess("PcCtlUtPro4Res");

                normal = true;
            }
            finally
            {
                // If InitializeComponent or the CResourceAccess construction throws, normal stays
                // false and the form is released through the base Dispose before the exception
                // leaves the constructor.
                if (!normal)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutoSearchSerial));
			this.btnStart = new System.Windows.Forms.Button();
			this.edtMessage = new System.Windows.Forms.TextBox();
			this.lsvResult = new System.Windows.Forms.ListView();
			this.tmrSearchInterval = new System.Windows.Forms.Timer(this.components);
			this.pbxSearchImage = new System.Windows.Forms.PictureBox();
			this.imgSearchIcons = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbxSearchImage)).BeginInit();
			this.SuspendLayout();
			// 
			// btnStart
			// 
			this.btnStart.AccessibleDescription = null;
			this.btnStart.AccessibleName = null;
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.BackgroundImage = null;
			this.btnStart.Font = null;
			this.btnStart.Name = "btnStart";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			this.btnStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnStart_KeyDown);
			// 
			// edtMessage
			// 
			this.edtMessage.AccessibleDescription = null;
			this.edtMessage.AccessibleName = null;
			resources.ApplyResources(this.edtMessage, "edtMessage");
			this.edtMessage.BackColor = System.Drawing.SystemColors.Window;
			this.edtMessage.BackgroundImage = null;
			this.edtMessage.Font = null;
			this.edtMessage.Name = "edtMessage";
			this.edtMessage.ReadOnly = true;
			this.edtMessage.TabStop = false;
			this.edtMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtMessage_KeyDown);
			// 
			// lsvResult
			// 
			this.lsvResult.AccessibleDescription = null;
			this.lsvResult.AccessibleName = null;
			resources.ApplyResources(this.lsvResult, "lsvResult");
			this.lsvResult.BackgroundImage = null;
			this.lsvResult.Font = null;
			this.lsvResult.FullRowSelect = true;
			this.lsvResult.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lsvResult.MultiSelect = false;
			this.lsvResult.Name = "lsvResult";
			this.lsvResult.TabStop = false;
			this.lsvResult.UseCompatibleStateImageBehavior = false;
			this.lsvResult.View = System.Windows.Forms.View.Details;
			this.lsvResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsvResult_KeyDown);
			// 
			// tmrSearchInterval
			// 
			this.tmrSearchInterval.Tick += new System.EventHandler(this.tmrSearchInterval_Tick);
			// 
			// pbxSearchImage
			// 
			this.pbxSearchImage.AccessibleDescription = null;
			this.pbxSearchImage.AccessibleName = null;
			resources.ApplyResources(this.pbxSearchImage, "pbxSearchImage");
			this.pbxSearchImage.BackgroundImage = null;
			this.pbxSearchImage.Font = null;
			this.pbxSearchImage.ImageLocation = null;
			this.pbxSearchImage.MaximumSize = new System.Drawing.Size(48, 50);
			this.pbxSearchImage.Name = "pbxSearchImage";
			this.pbxSearchImage.TabStop = false;
			// 
			// imgSearchIcons
			// 
			this.imgSearchIcons.Images.AddRange(new System.Drawing.Image[] {
				((System.Drawing.Image)(resources.GetObject("PJ1"))),
				((System.Drawing.Image)(resources.GetObject("PJ2"))),
				((System.Drawing.Image)(resources.GetObject("PJ3"))),
				((System.Drawing.Image)(resources.GetObject("PJ4"))),
				((System.Drawing.Image)(resources.GetObject("PJ5"))),
				((System.Drawing.Image)(resources.GetObject("PJ6"))),
				((System.Drawing.Image)(resources.GetObject("PJ7"))),
				((System.Drawing.Image)(resources.GetObject("PJ8")))});
			this.imgSearchIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imgSearchIcons.Images.SetKeyName(0, "PJ1.ico");
			this.imgSearchIcons.Images.SetKeyName(1, "PJ2.ico");
			this.imgSearchIcons.Images.SetKeyName(2, "PJ3.ico");
			this.imgSearchIcons.Images.SetKeyName(3, "PJ4.ico");
			this.imgSearchIcons.Images.SetKeyName(4, "PJ5.ico");
			this.imgSearchIcons.Images.SetKeyName(5, "PJ6.ico");
			this.imgSearchIcons.Images.SetKeyName(6, "PJ7.ico");
			this.imgSearchIcons.Images.SetKeyName(7, "PJ8.ico");
			// 
			// FormAutoSearchSerial
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.pbxSearchImage);
			this.Controls.Add(this.lsvResult);
			this.Controls.Add(this.edtMessage);
			this.Controls.Add(this.btnStart);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAutoSearchSerial";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormAutoSearchSerial_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAutoSearchSerial_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormAutoSearchSerial_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pbxSearchImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #region 非公開メソッド
        /// <summary>
        /// フォームロード
        /// </summary>
        private void FormAutoSearchSerial_Load(object sender, EventArgs e)
        {
            // ローカル変数定義
            //なし

            // メイン処理
            m_intNumOfImages = 0;
            // Every scan begins at COM1 and INITIAL_BAUD with the first search image; f_FormatList
            // needs m_Resources, which the constructor has already made.
            m_intImageChangeIntervalCount = 0;
            m_blnSearching = false;
            m_intSearchPort = INITIAL_COM_PORT;
            m_strSearchBaud = INITIAL_BAUD;
            pbxSearchImage.Image = imgSearchIcons.Images[0];
            f_FormatList();
        }

        /// <summary>
        /// フォームクローズイベントが発生したときに呼ばれるメソッドです。
        /// </summary>
        private void FormAutoSearchSerial_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A close during a search is refused: the flag is cleared and the button disabled, and
            // the worker, finding the flag false at its next f_TimerStartCall, closes the form
            // through f_FormCloseCall.
            if (m_blnSearching)
            {
                e.Cancel = true;
                btnStart.Enabled = false;
                f_SearchStop();
            }
        }

        private void FormAutoSearchSerial_KeyDown(object sender,
            KeyEventArgs e)
        {
            // The form and each of its controls send key presses to f_FormKeyDown, so Escape works
            // wherever the focus is.
            f_FormKeyDown(sender, e);
        }

        /// <summary>
        /// タイマースタートフラグがたったとき検索処理を開始させる（タイマーを止めて）。
        /// </summary>
        private void tmrSearchInterval_Tick(object sender, System.EventArgs e)
        {
            // ローカル変数定義
            Thread thrTemp;

            // メイン処理
            //シリアルでPjが見つかったらPJを制御して型式を取得するが、時間がかかるので別なスレッドで処理する。
            tmrSearchInterval.Stop();
            //新しいスレッド生成
            thrTemp = new Thread(new ThreadStart(f_SearchProc));
            // The timer was stopped first so no further Tick can start a second worker while this
            // one probes; f_SearchProc restarts it when its step ends.
            thrTemp.Start();
        }

        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // On stop the button stays disabled until the worker closes the form; on start it is
            // re-enabled so the same button can stop the scan.
            btnStart.Enabled = false;
            if (m_blnSearching)
            {
                f_SearchStop();
            }
            else
            {
                f_SearchStart();
                btnStart.Enabled = true;
            }
        }

        /// <summary>
        /// 閉じるボタンが押された時に呼ばれるメソッドです。
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            f_FormClose();
        }

        private void btnStart_KeyDown(object sender,
            KeyEventArgs e)
        {
            f_FormKeyDown(sender, e);
        }

        private void edtMessage_KeyDown(object sender,
            KeyEventArgs e)
        {
            f_FormKeyDown(sender, e);
        }

        private void lsvResult_KeyDown(object sender,
            KeyEventArgs e)
        {
            f_FormKeyDown(sender, e);
        }

        /// <summary>
        /// フォームクローズ処理
        /// </summary>
        private void f_FormClose()
        {
            // Close raises FormClosing, so a close request during a search becomes a stop.
            this.Close();
        }

        /// <summary>
        /// フォームクローズコール
        /// </summary>
        public delegate void SearchStopDelegate();
        private void f_FormCloseCall()
        {
            // Posted without waiting, so the worker can finish its step while the form closes on
            // its own thread.
            this.BeginInvoke(new SearchStopDelegate(f_FormClose));
        }

        /// <summary>
        /// 検索を開始する
        /// </summary>
        private void f_SearchStart()
        {
            //変数初期化
            m_intSearchImageMoving = 16;
            // The 16 set above makes the first 16 steps only animate before COM1 is probed; the
            // list is cleared and the port reset, while the baud rate keeps its current value.
            f_ClearList();
            m_blnSearching = true;
            m_intSearchPort = INITIAL_COM_PORT;

            //画面初期化とタイマーセット
            btnStart.Text = m_Resources.GetString("AutoSearchSerialButtonStop");
            // This first start happens on the form's thread; every later start comes through
            // f_TimerStartCall.
            tmrSearchInterval.Start();		//一定間隔で検索処理をASYNCでやって次の検索条件を待機する
        }

        /// <summary>
        /// 検索を止める
        /// </summary>
        private void f_SearchStop()
        {
            //とまってない場合は止める
            if (m_blnSearching)
            {
                //とまっていない場合
                m_blnSearching = false;
            }
            else
            {
                //とまっている場合
                f_FormClose();
            }
        }

        /// <summary>
        /// 検索を止めるコール
        /// </summary>
        private void f_SearchStopCall()
        {
            System.IAsyncResult ret;

            // BeginInvoke followed by EndInvoke blocks the worker until f_SearchStop has run on
            // the form's thread; while searching it only clears the flag, and when the flag is
            // already clear it closes the form.
            ret = this.BeginInvoke(new SearchStopDelegate(f_SearchStop));
            this.EndInvoke(ret);
        }

        /// <summary>
        /// メッセージ更新
        /// </summary>
        /// <param name="strMessage">検索メッセージ</param>
        private void f_UpdateSearchingText(string strMessage)
        {
            edtMessage.Text = strMessage;
            // Update repaints at once instead of waiting for the next paint message.
            this.Update();
        }

        /// <summary>
        /// メッセージ更新コール
        /// </summary>
        /// <param name="strMessage">検索メッセージ</param>
        public delegate void UpdateDelegate(string strMessage);
        private void f_UpdateSearchingTextCall(string strMessage)
        {
            System.IAsyncResult ret;
            string[] voids = new string[1];

            voids[0] = strMessage;
            if (m_blnSearching)
            {
                // The string array is passed as BeginInvoke's argument array, so its element
                // becomes the delegate's parameter; messages are dropped once the flag is cleared.
                ret = this.BeginInvoke(new UpdateDelegate(f_UpdateSearchingText), voids);
                this.EndInvoke(ret);
            }
        }

        /// <summary>
        /// LIST追加コール
        /// </summary>
        /// <param name="strPort">ポート</param>
        /// <param name="strName">名前</param>
        public delegate void AddListDelegate(string strPort, string strName);
        private void f_AddListCall(string strPort, string strName)
        {
            System.IAsyncResult ret;
            string[] voids = new string[2];

            voids[0] = strPort;
            voids[1] = strName;
            // The same array-to-arguments pattern; this call has no flag check, and the worker
            // waits until the row is in the list.
            ret = this.BeginInvoke(new AddListDelegate(f_AddList), voids);
            this.EndInvoke(ret);
        }

        /// <summary>
	    /// タイマースタート処理
	    /// </summary>
        private void f_TimerStart()
        {
            tmrSearchInterval.Start();
        }

        /// <summary>
        /// タイマースタートコール
        /// </summary>
        public delegate void TimerStartDelegate();
        private void f_TimerStartCall()
        {
            System.IAsyncResult ret;

            // While searching, the timer restarts on the form's thread and the next Tick runs the
            // next step; once the flag is cleared, this is where the scan ends by closing the
            // form.
            if (m_blnSearching)
            {
                ret = this.BeginInvoke(new TimerStartDelegate(f_TimerStart));
                this.EndInvoke(ret);
            }
            else
            {
                f_FormCloseCall();
            }
        }

        /// <summary>
        /// シリアル接続で接続可能なPJが見つかったときに呼ばれるメソッド
        /// </summary>
        /// <param name="strPort">検索中のポート</param>
        /// <param name="strName">PJ名</param>
        /// <param name="strBaud">The baud rate at which the projector answered.</param>
        private void f_RaiseOnHitSerialSearch(string strPort, string strName, string strBaud)
        {
            raise_OnHitSerialSearch(strPort, strName, strBaud);
        }

	    /// <summary>
        /// 検索ヒット通知コール
        /// </summary>
        public delegate void RaiseOnHitSerialSearchDelegate(string strPort, string strName, string strBaud);
        private void f_RaiseOnHitSerialSearchCall(string strPort, string strName, string strBaud)
        {
            System.IAsyncResult ret;
            string[] voids = new string[3];

            voids[0] = strPort;
            voids[1] = strName;
            voids[2] = strBaud;
            if (m_blnSearching)
            {
                // Handlers run on the form's thread, so they may use controls; the worker waits
                // for them, and no event is raised after the flag is cleared.
                ret = this.BeginInvoke(new RaiseOnHitSerialSearchDelegate(f_RaiseOnHitSerialSearch), voids);
                this.EndInvoke(ret);
            }
        }

	    /// <summary>
        /// シリアルサーチ
        /// </summary>
        private void f_SearchProc()
        {
            String strComPort;
            int intRet, i;
            bool blnSerialSearch;
            string strName = null;

            //ローカル変数初期化
            blnSerialSearch = true;
            // Each step advances the search image once, whether or not a port is probed.
            f_UpdateSearchImage();

            //検索中画像移動中であれば待つ。
            if (m_intSearchImageMoving > 0)
            {
                // The counter set in f_SearchStart stays at zero once it runs out, so from then on
                // every step probes a port.
                m_intSearchImageMoving--;	//移動中なので次のタイマーを待つ。
                f_TimerStartCall();
            }
            else
            {
                //シリアル検索メッセージセット
                strComPort = "COM" + m_intSearchPort.ToString();
                f_UpdateSearchingTextCall(String.Format(m_Resources.GetString("AutoSearchSerialMsgSearching"), strComPort));

                //シリアルサーチ
                intRet = f_SerialSearch(strComPort, m_strSearchBaud, ref strName);

                //リトライ
                if (intRet == SEARCH_NOPORT)
                {
                    //ポートがない場合は次のポートをチェックして最後のポートになるまで繰り返し
                    while (m_intSearchPort < MAX_COM_PORT)
                    {
                        // Missing ports are skipped within this one step. If only COM1 and COM5
                        // exist, a step at COM2 tests COM3 and COM4 and stops at COM5, probing it
                        // at the current baud. If MAX_COM_PORT is reached without a hit, intRet
                        // stays SEARCH_NOPORT and the end check finishes the scan.
                        m_intSearchPort++;

                        //検索中アイコン切替え
                        if ((m_intSearchPort) % 32 == 0) f_UpdateSearchImage();

                        //次のポートチェック
                        strComPort = "COM" + m_intSearchPort.ToString();
                        f_UpdateSearchingTextCall(String.Format(m_Resources.GetString("AutoSearchSerialMsgSearching"), strComPort));

                        //結果取得
                        intRet = f_SerialSearch(strComPort, m_strSearchBaud, ref strName);

                        //ポートが見つかったらループを抜ける
                        if (intRet != SEARCH_NOPORT) break;
                    }
                }

                //次のボーレイトを調べる
                if (intRet == SEARCH_NOPJ)
                {
                    //非プロジェクタの場合。38400,19200,9600,4800,115200の順に調べる

                    //ボーレイト変更
                    if (m_strSearchBaud == "115200")
                    {
                        //全ボーレイトを調べたので次のポートへ進む
                        m_strSearchBaud = INITIAL_BAUD;
                    }
                    else
                    {
                        // m_strSearchBaud only ever holds INITIAL_BAUD or one of the literals set
                        // here, so int.Parse succeeds and a case always matches.
                        switch (int.Parse(m_strSearchBaud))
                        {
                            case 38400:
                                m_strSearchBaud = "19200";
                                break;
                            case 19200:
                                m_strSearchBaud = "9600";
                                break;
                            case 9600:
                                m_strSearchBaud = "4800";
                                break;
                            case 4800:
                                m_strSearchBaud = "115200";
                                break;
                        }

                        //約6秒待つ間、画面を叩いて最小化などに対処
                        for (i = 0; (m_blnSearching) && (i < 60); i++)
                        {
                            // 60 passes of 100 ms give about 6 s before the same port is retried
                            // at the new rate; the wait ends early when the flag is cleared.
                            f_UpdateSearchImage();
                            Thread.Sleep(100);
                        }
                        // False keeps the port number for the next step. For example, COM3 failing
                        // at 38400 is retried at 19200 on the next Tick; only a failure at 115200
                        // leaves this true and lets the port advance.
                        blnSerialSearch = false;
                    }
                }
                else if (intRet == SEARCH_NOERROR)
                {
                    //見つかった場合は追加。
                    f_AddListCall(strComPort, strName);
                    // The rate reported is the one that answered; since blnSerialSearch stays
                    // true, the baud is then reset and the next port follows.
                    f_RaiseOnHitSerialSearchCall(strComPort, strName, m_strSearchBaud);
                }

                //終了判定
                if (m_intSearchPort >= MAX_COM_PORT)
                {
                    // If the last port is still cycling baud rates, the timer simply runs again;
                    // otherwise the scan finishes here.
                    if (blnSerialSearch)
                    {
                        /* 最後の探索終了を確認できました */

                        //画面クリア
                        f_UpdateSearchingTextCall("");
                        // The message was cleared before this call because
                        // f_UpdateSearchingTextCall ignores text once the flag is off; the port is
                        // reset to COM1 afterwards.
                        f_SearchStopCall();

                        //終了
                        m_intSearchPort = INITIAL_COM_PORT;
                        f_FormCloseCall();
                    }
                    else
                    {
                        /* 最後の探索は途中です。 */
                        //終了判定に達したが検索は未終了のため保留する。
                        f_TimerStartCall();
                    }
                }
                else
                {
                    // A port is finished after a hit, after a missing port, or after a failure at
                    // 115200.
                    if (blnSerialSearch)
                    {
                        /* 通常の終了 */
                        //ポートは最後ではないので次を調べる。
                        //次のポートは38400に戻す。
                        m_strSearchBaud = INITIAL_BAUD;
                        // The baud is reset before the port advances, so each new port starts at
                        // INITIAL_BAUD.
                        m_intSearchPort++;
                        f_TimerStartCall();
                    }
                    else
                    {
                        /* ボーレイト変更*/
                        //最後ではない場合はタイマー処理開始
                        f_TimerStartCall();
                    }
                }
            }
        }

        /// <summary>
        /// 検索中画像更新
        /// </summary>
        private void f_UpdateSearchImage()
        {
            // The search runs on a worker thread: the picture box is changed on the form's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(f_UpdateSearchImage));
                return;
            }
            // With IMAGE_CHANGE_INTERVAL at 1, the image changes on every call; a value n would
            // change it on every nth call. The counter and index are touched only on the form's
            // thread because of the hand-off above.
            if (++m_intImageChangeIntervalCount == IMAGE_CHANGE_INTERVAL)
            {
                //数回に一回切替えする。
                m_intImageChangeIntervalCount = 0;

                //次の画像番号取得
                m_intNumOfImages = m_intNumOfImages + 1;
                // The index wraps, so the eight images in imgSearchIcons repeat in a cycle.
                if (m_intNumOfImages >= imgSearchIcons.Images.Count)
                {
                    m_intNumOfImages = 0;
                }

                //画像切替え
                pbxSearchImage.Image = imgSearchIcons.Images[m_intNumOfImages];
            }
        }

        /// <summary>
        /// コムポートが存在するかの判定
        /// </summary>
        /// <param name="strPort">ポート</param>
        /// <returns>存在するポートであるか</returns>
        private bool f_SerialSearch(string strPort)
        {
            // The COMn names, which stand for the serial devices that exist (on Linux /dev/ttyS(n-1)).
            return (new ArrayList(PelviNexCtlPort.CComPortName.GetPortNames())).Contains(strPort);
        }

        /// <summary>
        /// PJを見つける
        /// </summary>
        /// <param name="strPort">ポート</param>
        /// <param name="strBaud">ボーレイト</param>
        /// <param name="strName">見つかったPJ-名称</param>
        /// <returns>見つかったか</returns>
        private int f_SerialSearch(string strPort, string strBaud,
            ref string strName)
        {
            /* ローカル変数定義 */
            int ret = SEARCH_NOPORT;
            int i;
            PjManager.ERROR_CODE ecResult;
            PjControl pjcControl = null;
		    int intTimeout;
		    Byte[] byPjName=null;
		    int intResult;
		    string strPjName;

            /* 処理開始 */
            if (f_SerialSearch(strPort))
            {
                // The manager is created at the first existing port and reused for every later
                // probe.
                if (m_mngTemp == null)
                {
                    //パラメータ取得用のメソッドを呼び出すためのオブジェクト作成
                    m_mngTemp = new PjManager();
                }

                // 50-byte buffer that receives the model name.
                byPjName = new byte[50];

                //指定ボーレートで接続する
                ecResult = m_mngTemp.Connect(DeviceType.CT_RS232C, strPort, strBaud, true, ref pjcControl, true);
                // A failed Connect gives SEARCH_NOPJ just like a wrong answer, so the next baud
                // rate is tried on this port.
                if (ecResult == PjManager.ERROR_CODE.OK)
                {
                    // Timeouts are 2000 ms at 4800, 1500 at 9600, 1300 at 19200, and 1000 at 38400
                    // and 115200; the *2/2 leaves each value unchanged. Any other rate gives 0,
                    // though f_SearchProc passes only these five.
                    i = int.Parse(strBaud);
                    switch (i)
                    {
                        case 4800:
                            intTimeout = 2000 * 2 / 2;
                            break;
                        case 9600:
                            intTimeout = 1500 * 2 / 2;
                            break;
                        case 19200:
                            intTimeout = 1300 * 2 / 2;
                            break;
                        case 38400:
                            intTimeout = 1000 * 2 / 2;
                            break;
                        case 115200:
                            intTimeout = 1000 * 2 / 2;
                            break;
                        default:
                            intTimeout = 0;
                            break;
                    }

                    //GetBaseModelTypeで型式チェック（時間がかかる可能性がある。4800/9600ではかなりかかる）
                    intResult = pjcControl.GetBaseModelType(0, 0, 0, 0, 0, ref byPjName,
                        intTimeout);
				    // A -21 result gets exactly one second try with the same timeout; every other
				    // result is judged below.
				    if(intResult == -21)
				    {
                        //タイムアウト時はもう一度リトライ
					    intResult = pjcControl.GetBaseModelType(0, 0, 0, 0, 0, ref byPjName,
                            intTimeout);
				    }

                    //検索判定
				    if (intResult == 0)
                    {
						//型式を取得できた
                        strPjName = System.Text.Encoding.GetEncoding("shift_jis").GetString(byPjName);
                        // The bytes are decoded as Shift_JIS and cut at the first NUL, so a buffer
                        // holding "ABC" followed by zero bytes gives "ABC".
                        strName = strPjName;
                        if (strPjName.IndexOf('\0') >= 0)
                        {
                            strName = strName.Substring(0, strName.IndexOf('\0'));
                        }
                        //見つかった。
                        ret = SEARCH_NOERROR;
                    }
                    else if (intResult == -101)
                    {
						//型式判定できるコマンドがないのでPJ名OK判定
						strName="";
                        //見つかった。
                        ret = SEARCH_NOERROR;
                    }
                    else
                    {
                        //ボーレイト違い。
                        ret = SEARCH_NOPJ;
                    }

                    //物理切断
                    pjcControl.Disconnect();
                    // Disposing frees the manager's slot of this try.
                    pjcControl.Dispose();
                }
                else
                {
                    //接続できない
                    ret = SEARCH_NOPJ;
                }
            }
            // SEARCH_NOPORT remains when the port does not exist; SEARCH_NOERROR follows a result
            // of 0 or -101; SEARCH_NOPJ follows a failed connect or any other result.
            return ret;
        }

        /// <summary>
        /// ポート検索結果に追加する
        /// </summary>
        /// <param name="strPort">ポート</param>
        /// <param name="strName">名前</param>
        private void f_AddList(string strPort, string strName)
        {
            ListViewItem objTemp;
            string[] strItems = new string[2];

            //ローカル変数定義
            //なし

            //処理開始
            strItems[0] = strPort;
            strItems[1] = strName;
            objTemp = new ListViewItem(strItems);
            // Each hit adds one row, with the port in the first column and the name in the second;
            // this must run on the form's thread, which f_AddListCall arranges.
            lsvResult.Items.Add(objTemp);
        }

        /// <summary>
        /// リスト初期化
        /// </summary>
        private void f_FormatList()
        {
            lsvResult.Columns.Clear();
            // Builds two left-aligned columns, 130 pixels each, titled from resource strings; the
            // Clear above keeps a repeated call from adding extra columns.
            lsvResult.Columns.Add(m_Resources.GetString("AutoSearchSerialPortListColumnPort"), 130, HorizontalAlignment.Left);
            lsvResult.Columns.Add(m_Resources.GetString("AutoSearchSerialPortListColumnPjName"), 130, HorizontalAlignment.Left);
        }

        /// <summary>
        /// リストクリア
        /// </summary>
        private void f_ClearList()
        {
            // Only the rows are removed; the columns from f_FormatList stay.
            lsvResult.Items.Clear();
        }

        /// <summary>
        /// キー押下処理
        /// </summary>
        /// <param name="sender">押下オブジェクト</param>
        /// <param name="e">キー情報</param>
        private void f_FormKeyDown(object sender,
            KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Close goes through FormClosing, so Escape during a search stops it rather
                    // than closing at once.
                    this.Close();
                    break;
            }
        }

		#region IDisposable メンバ

        /// <summary>
        ///  使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (m_Resources != null) m_Resources.Dispose();
                    if (components != null) components.Dispose();
                }
                finally
                {
                    // Placed in finally so the form is released even if disposing m_Resources or
                    // components throws.
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        #endregion
        #endregion
    }
}
