/*
 * Shows the read-only status of one projector and lets the user ask for fresh data, without
 * fetching that data itself. On Load, and whenever the owner calls f_UpdateParam, the labels are
 * filled from the CProjectorDataThread in ProjectorData. The Refresh button instead enters a
 * waiting state and raises OnGetParamRequest with the stored ID. m_blnWaiting ties the two paths
 * together: f_GetParam turns it on, and f_UpdateParam turns it off once the reported progress is
 * complete. ProjectorData and ID have to be set before the form loads, or the first fill shows
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PJData;
using PelviNexCtlPort;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// プロパティ画面
	/// </summary>
	public class FormProperty : System.Windows.Forms.Form
	{
		/// <summary>
		/// プロデータへの参照
		/// </summary>
		protected CProjectorDataThread m_ProjectorData;
		
		/// <summary>
		/// プロジェクター番号
		/// </summary>
		protected int m_intID = 0;


		/// <summary>
		/// 待機状態を表示しているかどうか (ロック数ではない！)
		/// </summary>
		protected bool m_blnWaiting;

		#region メニュー処理関係メソッド

		/// <summary>
		/// プロパティ更新要求
		/// </summary>
		/// <param name="intID">プロジェクター番号</param>
		public delegate void GetParamRequestDelegate(int intID);

		/// <summary>
		/// プロパティ更新要求
		/// </summary>
		public event GetParamRequestDelegate OnGetParamRequest;

		#endregion

		#region 部品

		private System.Windows.Forms.Label lblGroup;
		private System.Windows.Forms.TextBox edtGroup;

		/// <summary>
		/// リソースアクセス
		/// </summary>
		protected CResourceAccess m_Resources;

		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.TextBox edtRemark;
		private System.Windows.Forms.Label lblParamSyncPolarity;
		private System.Windows.Forms.Label lblSyncPolarity;
		private System.Windows.Forms.Label lblParamVerticalFrequency;
		private System.Windows.Forms.Label lblVerticalFrequency;
		private System.Windows.Forms.Label lblParamHorizontalFrequency;
		private System.Windows.Forms.Label lblHorizontalFrequency;
		private System.Windows.Forms.Label lblParamInputTerminal;
		private System.Windows.Forms.Label lblInputTerminal;
		private System.Windows.Forms.Label lblParamSourceName;
		private System.Windows.Forms.Label lblSourceName;
		private System.Windows.Forms.Label lblParamRemainingFilterUsage;
		private System.Windows.Forms.Label lblRemainingFilterUsage;
		private System.Windows.Forms.Label lblParamRemainingLampTime2;
		private System.Windows.Forms.Label lblRemainingLampTime2;
		private System.Windows.Forms.Label lblParamLightUseTime;
		private System.Windows.Forms.Label lblLightUseTime;
		private System.Windows.Forms.Label lblParamRemainingLampTime;
		private System.Windows.Forms.Label lblRemainingLampTime;
		private System.Windows.Forms.Label lblParamStatus;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblParamModelName;
		private System.Windows.Forms.Label lblModelName;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.Label lblParamProjectorName;
		private System.Windows.Forms.Label lblProjectorName;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		/// <summary>
		/// プロデータを参照・設定する
		/// </summary>
		/// <value>プロデータ</value>
		public CProjectorDataThread ProjectorData
		{
			get
			{
				return m_ProjectorData;
			}
			set
			{
				m_ProjectorData = value;
			}
		}

		/// <summary>
		/// プロジェクター番号を参照・設定する
		/// </summary>
		/// <value>プロジェクター番号</value>
		public int ID
		{
			get
			{
				return m_intID;
			}
			set
			{
				m_intID = value;
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public FormProperty()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			bool blnNeedRelease = false ;
			
			// If InitializeComponent or the resource loader throws, base.Dispose(true) runs the
			// Form implementation directly, so FreeResources is skipped on that path.
			try
			{ 
				InitializeComponent();
				m_blnWaiting = false;
				// m_Resources supplies the window title prefix and the hour-unit strings used in
				// f_UpdateParam.
				m_Resources = new CResourceAccess("PcCtlUtPro4Res");

				blnNeedRelease = true;
			}
			finally
			{
				if ( ! blnNeedRelease )
				{
					base.Dispose( true );
				}
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		private void FreeResources()
		{
			if ( m_Resources != null )
			{
				m_Resources.Dispose () ;
			}

			System.ComponentModel.IContainer localComponents = components;

			if( localComponents != null )
				localComponents.Dispose();
		}

		/// <summary>
		/// 使用されているリソースを解放します。
		/// </summary>
		/// <param name="disposing">マネージ リソースを解放する場合は、true。</param>
		protected override void Dispose( bool disposing )
		{
			// The finally makes the base disposal run even if FreeResources throws; with disposing
			// false, as from a finalizer, no managed member is touched.
			if ( disposing )
			{
				try
				{
					FreeResources();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}


		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProperty));
			this.btnExit = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.edtRemark = new System.Windows.Forms.TextBox();
			this.lblParamSyncPolarity = new System.Windows.Forms.Label();
			this.lblSyncPolarity = new System.Windows.Forms.Label();
			this.lblParamVerticalFrequency = new System.Windows.Forms.Label();
			this.lblVerticalFrequency = new System.Windows.Forms.Label();
			this.lblParamHorizontalFrequency = new System.Windows.Forms.Label();
			this.lblHorizontalFrequency = new System.Windows.Forms.Label();
			this.lblParamInputTerminal = new System.Windows.Forms.Label();
			this.lblInputTerminal = new System.Windows.Forms.Label();
			this.lblParamSourceName = new System.Windows.Forms.Label();
			this.lblSourceName = new System.Windows.Forms.Label();
			this.lblParamRemainingFilterUsage = new System.Windows.Forms.Label();
			this.lblRemainingFilterUsage = new System.Windows.Forms.Label();
			this.lblParamRemainingLampTime = new System.Windows.Forms.Label();
			this.lblRemainingLampTime = new System.Windows.Forms.Label();
			this.lblParamStatus = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblParamModelName = new System.Windows.Forms.Label();
			this.lblModelName = new System.Windows.Forms.Label();
			this.lblRemark = new System.Windows.Forms.Label();
			this.lblParamProjectorName = new System.Windows.Forms.Label();
			this.lblProjectorName = new System.Windows.Forms.Label();
			this.lblGroup = new System.Windows.Forms.Label();
			this.edtGroup = new System.Windows.Forms.TextBox();
			this.lblParamLightUseTime = new System.Windows.Forms.Label();
			this.lblLightUseTime = new System.Windows.Forms.Label();
			this.lblParamRemainingLampTime2 = new System.Windows.Forms.Label();
			this.lblRemainingLampTime2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnRefresh
			// 
			resources.ApplyResources(this.btnRefresh, "btnRefresh");
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// edtRemark
			// 
			resources.ApplyResources(this.edtRemark, "edtRemark");
			this.edtRemark.Name = "edtRemark";
			this.edtRemark.ReadOnly = true;
			// 
			// lblParamSyncPolarity
			// 
			resources.ApplyResources(this.lblParamSyncPolarity, "lblParamSyncPolarity");
			this.lblParamSyncPolarity.Name = "lblParamSyncPolarity";
			this.lblParamSyncPolarity.UseMnemonic = false;
			// 
			// lblSyncPolarity
			// 
			resources.ApplyResources(this.lblSyncPolarity, "lblSyncPolarity");
			this.lblSyncPolarity.Name = "lblSyncPolarity";
			this.lblSyncPolarity.UseMnemonic = false;
			// 
			// lblParamVerticalFrequency
			// 
			resources.ApplyResources(this.lblParamVerticalFrequency, "lblParamVerticalFrequency");
			this.lblParamVerticalFrequency.Name = "lblParamVerticalFrequency";
			this.lblParamVerticalFrequency.UseMnemonic = false;
			// 
			// lblVerticalFrequency
			// 
			resources.ApplyResources(this.lblVerticalFrequency, "lblVerticalFrequency");
			this.lblVerticalFrequency.Name = "lblVerticalFrequency";
			this.lblVerticalFrequency.UseMnemonic = false;
			// 
			// lblParamHorizontalFrequency
			// 
			resources.ApplyResources(this.lblParamHorizontalFrequency, "lblParamHorizontalFrequency");
			this.lblParamHorizontalFrequency.Name = "lblParamHorizontalFrequency";
			this.lblParamHorizontalFrequency.UseMnemonic = false;
			// 
			// lblHorizontalFrequency
			// 
			resources.ApplyResources(this.lblHorizontalFrequency, "lblHorizontalFrequency");
			this.lblHorizontalFrequency.Name = "lblHorizontalFrequency";
			this.lblHorizontalFrequency.UseMnemonic = false;
			// 
			// lblParamInputTerminal
			// 
			resources.ApplyResources(this.lblParamInputTerminal, "lblParamInputTerminal");
			this.lblParamInputTerminal.Name = "lblParamInputTerminal";
			this.lblParamInputTerminal.UseMnemonic = false;
			// 
			// lblInputTerminal
			// 
			resources.ApplyResources(this.lblInputTerminal, "lblInputTerminal");
			this.lblInputTerminal.Name = "lblInputTerminal";
			this.lblInputTerminal.UseMnemonic = false;
			// 
			// lblParamSourceName
			// 
			resources.ApplyResources(this.lblParamSourceName, "lblParamSourceName");
			this.lblParamSourceName.Name = "lblParamSourceName";
			this.lblParamSourceName.UseMnemonic = false;
			// 
			// lblSourceName
			// 
			resources.ApplyResources(this.lblSourceName, "lblSourceName");
			this.lblSourceName.Name = "lblSourceName";
			this.lblSourceName.UseMnemonic = false;
			// 
			// lblParamRemainingFilterUsage
			// 
			resources.ApplyResources(this.lblParamRemainingFilterUsage, "lblParamRemainingFilterUsage");
			this.lblParamRemainingFilterUsage.Name = "lblParamRemainingFilterUsage";
			this.lblParamRemainingFilterUsage.UseMnemonic = false;
			// 
			// lblRemainingFilterUsage
			// 
			resources.ApplyResources(this.lblRemainingFilterUsage, "lblRemainingFilterUsage");
			this.lblRemainingFilterUsage.Name = "lblRemainingFilterUsage";
			this.lblRemainingFilterUsage.UseMnemonic = false;
			// 
			// lblParamRemainingLampTime
			// 
			resources.ApplyResources(this.lblParamRemainingLampTime, "lblParamRemainingLampTime");
			this.lblParamRemainingLampTime.Name = "lblParamRemainingLampTime";
			this.lblParamRemainingLampTime.UseMnemonic = false;
			// 
			// lblRemainingLampTime
			// 
			resources.ApplyResources(this.lblRemainingLampTime, "lblRemainingLampTime");
			this.lblRemainingLampTime.Name = "lblRemainingLampTime";
			this.lblRemainingLampTime.UseMnemonic = false;
			// 
			// lblParamStatus
			// 
			resources.ApplyResources(this.lblParamStatus, "lblParamStatus");
			this.lblParamStatus.Name = "lblParamStatus";
			this.lblParamStatus.UseMnemonic = false;
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.UseMnemonic = false;
			// 
			// lblParamModelName
			// 
			resources.ApplyResources(this.lblParamModelName, "lblParamModelName");
			this.lblParamModelName.Name = "lblParamModelName";
			this.lblParamModelName.UseMnemonic = false;
			// 
			// lblModelName
			// 
			resources.ApplyResources(this.lblModelName, "lblModelName");
			this.lblModelName.Name = "lblModelName";
			this.lblModelName.UseMnemonic = false;
			// 
			// lblRemark
			// 
			resources.ApplyResources(this.lblRemark, "lblRemark");
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.UseMnemonic = false;
			// 
			// lblParamProjectorName
			// 
			resources.ApplyResources(this.lblParamProjectorName, "lblParamProjectorName");
			this.lblParamProjectorName.Name = "lblParamProjectorName";
			this.lblParamProjectorName.UseMnemonic = false;
			// 
			// lblProjectorName
			// 
			resources.ApplyResources(this.lblProjectorName, "lblProjectorName");
			this.lblProjectorName.Name = "lblProjectorName";
			this.lblProjectorName.UseMnemonic = false;
			// 
			// lblGroup
			// 
			resources.ApplyResources(this.lblGroup, "lblGroup");
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.UseMnemonic = false;
			// 
			// edtGroup
			// 
			resources.ApplyResources(this.edtGroup, "edtGroup");
			this.edtGroup.Name = "edtGroup";
			this.edtGroup.ReadOnly = true;
			// 
			// lblParamLightUseTime
			// 
			resources.ApplyResources(this.lblParamLightUseTime, "lblParamLightUseTime");
			this.lblParamLightUseTime.Name = "lblParamLightUseTime";
			this.lblParamLightUseTime.UseMnemonic = false;
			// 
			// lblLightUseTime
			// 
			resources.ApplyResources(this.lblLightUseTime, "lblLightUseTime");
			this.lblLightUseTime.Name = "lblLightUseTime";
			this.lblLightUseTime.UseMnemonic = false;
			// 
			// lblParamRemainingLampTime2
			// 
			resources.ApplyResources(this.lblParamRemainingLampTime2, "lblParamRemainingLampTime2");
			this.lblParamRemainingLampTime2.Name = "lblParamRemainingLampTime2";
			this.lblParamRemainingLampTime2.UseMnemonic = false;
			// 
			// lblRemainingLampTime2
			// 
			resources.ApplyResources(this.lblRemainingLampTime2, "lblRemainingLampTime2");
			this.lblRemainingLampTime2.Name = "lblRemainingLampTime2";
			this.lblRemainingLampTime2.UseMnemonic = false;
			// 
			// FormProperty
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnExit;
			this.Controls.Add(this.lblParamRemainingLampTime2);
			this.Controls.Add(this.lblRemainingLampTime2);
			this.Controls.Add(this.lblParamLightUseTime);
			this.Controls.Add(this.lblLightUseTime);
			this.Controls.Add(this.edtGroup);
			this.Controls.Add(this.edtRemark);
			this.Controls.Add(this.lblParamSyncPolarity);
			this.Controls.Add(this.lblSyncPolarity);
			this.Controls.Add(this.lblParamVerticalFrequency);
			this.Controls.Add(this.lblVerticalFrequency);
			this.Controls.Add(this.lblParamHorizontalFrequency);
			this.Controls.Add(this.lblHorizontalFrequency);
			this.Controls.Add(this.lblParamInputTerminal);
			this.Controls.Add(this.lblInputTerminal);
			this.Controls.Add(this.lblParamSourceName);
			this.Controls.Add(this.lblSourceName);
			this.Controls.Add(this.lblParamRemainingFilterUsage);
			this.Controls.Add(this.lblRemainingFilterUsage);
			this.Controls.Add(this.lblParamRemainingLampTime);
			this.Controls.Add(this.lblRemainingLampTime);
			this.Controls.Add(this.lblParamStatus);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblParamModelName);
			this.Controls.Add(this.lblModelName);
			this.Controls.Add(this.lblGroup);
			this.Controls.Add(this.lblRemark);
			this.Controls.Add(this.lblParamProjectorName);
			this.Controls.Add(this.lblProjectorName);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnRefresh);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormProperty";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormProperty_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormProperty_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void FormProperty_Load(object sender, System.EventArgs e)
		{
			// The first fill uses whatever ProjectorData already holds; no request is raised, and
			// a null ProjectorData leaves the designer text in place.
			f_UpdateParam();
		}

		private void FormProperty_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// btnExit is also the CancelButton, so pressing Escape arrives here through the same
			// Click.
			Close();
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{			
			// This only asks for data; the labels change later, when the owner calls
			// f_UpdateParam.
			f_GetParam();
		}

		/// <summary>
		/// プロジェクター情報を要求する
		/// </summary>
		private void f_GetParam()
		{
			// Waiting is switched on before the event is raised, so a handler that calls
			// f_UpdateParam at once with finished progress can switch it off again; in the reverse
			// order it would stay on.
			f_WaitingControl (true);
			// The handler is copied to a local so an unsubscribe between the check and the call
			// cannot leave a null; with no subscriber the form still waits until f_UpdateParam
			// sees finished progress.
			GetParamRequestDelegate handler = OnGetParamRequest;
			if ( handler != null )
			{
				handler (m_intID);
			}
		}

		private void f_UpdateButtons()
		{
			// While waiting, Refresh stays disabled, so a second request cannot start until
			// f_UpdateParam clears the state.
			if ( m_blnWaiting )
			{
				btnRefresh.Enabled = false;
			}
			else
			{
				btnRefresh.Enabled = true;
			}
			// Giving the Exit button its own cursor keeps it showing the default cursor while the
			// form shows the wait cursor.
			btnExit.Cursor = Cursors.Default;
		}

		/// <summary>
		/// [待機状態] のオン - オフを切り替える
		/// </summary>
		/// <param name="blnWaiting">
		/// 待機状態を「オン」にする場合は、true。
		/// 待機状態を「オフ」にする場合は、false。
		/// </param>
		private void f_WaitingControl (bool blnWaiting)
		{
			m_blnWaiting = blnWaiting;
			if ( blnWaiting )
			{
				Cursor = Cursors.WaitCursor;
			}
			else
			{
				Cursor = Cursors.Default;
			}

			f_UpdateButtons();
		}

		/// <summary>
		/// プロパティ情報更新
		/// </summary>
		public void f_UpdateParam()
		{
			// With no ProjectorData nothing changes, including the waiting state.
			if ( m_ProjectorData != null )
			{
				// The title is rebuilt on every call from the resource prefix and the current
				// SettingName.
				Text = m_Resources.GetString("PropertyWindowTitle") + " - " + m_ProjectorData.SettingName;

				// Waiting ends when a total is reached, or when no total is reported. For example,
				// Max 5 and Value 5 ends it, and so does Max 0.
				if ( m_ProjectorData.MaxProgress == 0 || m_ProjectorData.ValueProgress == m_ProjectorData.MaxProgress)
				{
					// 処理が終わったら、[待機状態] を解除する
					f_WaitingControl (false);
				}

				// Fields are refreshed when progress is finished, when no total is given, or
				// before progress starts. With Max 5 and Value 3 the labels keep their old values;
				// with Max 5 and Value 0 they refresh while waiting stays on.
				if ( m_ProjectorData.MaxProgress == 0 || m_ProjectorData.ValueProgress == m_ProjectorData.MaxProgress
					|| m_ProjectorData.ValueProgress == 0)
				{
					// ダミーパワーオン中は名前を表示しない
					if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamProjectorName.Text = "" ;
					}
					else
					{
						lblParamProjectorName.Text = m_ProjectorData.ProjectorName;
					}

					// ダミーパワーオン中はモデル名を表示しない
					if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamModelName.Text = "" ;
					}
					else
					{
						lblParamModelName.Text = m_ProjectorData.LastModelName;
					}
					lblParamStatus.Text = m_ProjectorData.f_GetStatusString();
					// Lamp1タイプによる表示方法
					// "残り時間の公開"
					if ( m_ProjectorData.DspLampType == 0 )
					{
						// With DspLampType 0 the hour unit is appended unless the string is
						// exactly "---"; any other type shows the string as returned.
						String		strRemainTime = m_ProjectorData.f_GetRemainingLampTimeString();

						if(strRemainTime=="---")
						{
							lblParamRemainingLampTime.Text = strRemainTime;
						}
						else
						{
							lblParamRemainingLampTime.Text = strRemainTime + 
								m_Resources.GetString ("PropertyLampHourUnit");
						}
					}
					// "残り時間の非公開"
					else
					{
						lblParamRemainingLampTime.Text = m_ProjectorData.f_GetRemainingLampTimeString();
					}

					// Light use time gets the unit whenever it is not "---", whatever the lamp
					// type.
					String		strLightUseTime = m_ProjectorData.f_GetLightUseTimeString();
					if(strLightUseTime=="---")
					{
						lblParamLightUseTime.Text = strLightUseTime;
					}
					else
					{
						lblParamLightUseTime.Text = strLightUseTime +
							m_Resources.GetString ("PropertyLampHourUnit");
					}

					// Lampタイプ2の表示
					if ( m_ProjectorData.DspLamp2Type == 0 )
					{
						// This follows the same rule as the first lamp, but keyed on DspLamp2Type.
						String		strRemainTime = m_ProjectorData.f_GetRemainingLamp2TimeString();

						if(strRemainTime=="---")
						{
							lblParamRemainingLampTime2.Text = strRemainTime;
						}
						else
						{
							lblParamRemainingLampTime2.Text = strRemainTime + 
								m_Resources.GetString ("PropertyLampHourUnit");
						}
					}
					else
					{
						lblParamRemainingLampTime2.Text = m_ProjectorData.f_GetRemainingLamp2TimeString();
					}

					// f_GetRemainingLampTimeString と フォーマットを統一
					String		strFilterRemainTime = m_ProjectorData.f_GetRemainingFilterUsageString();
					// The filter value takes its unit from the separate PropertyFilterHourUnit
					// resource.
					if(strFilterRemainTime=="---")
					{
						lblParamRemainingFilterUsage.Text = strFilterRemainTime;
					}
					else
					{
						lblParamRemainingFilterUsage.Text = strFilterRemainTime +
							m_Resources.GetString ("PropertyFilterHourUnit") ;
					}

					// Source, terminal, both frequencies and polarity share one rule: PowerState 0
					// or IsIn1WStandby shows "---", otherwise the live value is shown. A change to
					// this rule has to be made in all five blocks.
					if ( m_ProjectorData.PowerState == 0 )
					{
						lblParamSourceName.Text = "---";
					// ダミーパワーオン中はシグナル名を非表示
					}
					else if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamSourceName.Text = "---" ;
					}
					else
					{
						lblParamSourceName.Text = m_ProjectorData.SignalName;
					}

					if ( m_ProjectorData.PowerState == 0 )
					{
						lblParamInputTerminal.Text = "---";
					// ダミーパワーオン中は入力端子を非表示
					}
					else if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamInputTerminal.Text = "---" ;
					}
					else
					{
						lblParamInputTerminal.Text = m_ProjectorData.f_GetInputTerminalString();
					}

					if ( m_ProjectorData.PowerState == 0 )
					{
						lblParamHorizontalFrequency.Text = "---";
					// ダミーパワーオン中は水平走査周波数を非表示
					}
					else if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamHorizontalFrequency.Text = "---" ;
					}
					else
					{
						lblParamHorizontalFrequency.Text = m_ProjectorData.FreqH;
					}

					if ( m_ProjectorData.PowerState == 0 )
					{
						lblParamVerticalFrequency.Text = "---";
					// ダミーパワーオン中は垂直走査周波数を非表示
					}
					else if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamVerticalFrequency.Text = "---" ;
					}
					else
					{
						lblParamVerticalFrequency.Text = m_ProjectorData.FreqV;
					}

					if ( m_ProjectorData.PowerState == 0 )
					{
						lblParamSyncPolarity.Text = "---";
					// ダミーパワーオン中は同期極性を非表示
					}
					else if ( m_ProjectorData.IsIn1WStandby )
					{
						lblParamSyncPolarity.Text = "---" ;
					}
					else
					{
						lblParamSyncPolarity.Text = m_ProjectorData.SyncPol;
					}

					// Each ErrorString is followed by CR LF, so the text ends with a line break;
					// an empty list clears the box.
					String	strMessage = "";
					// 通知文字列を取得する。
					CPJErrorStatusList colRemarkString = m_ProjectorData.f_GetRemarkString(false, false);
					for( int i = 0 ; i < colRemarkString.ErrorsList.Count ; i++ )
					{
						// Every item in ErrorsList must be a CPJErrorStatus, or this cast throws
						// InvalidCastException.
						CPJErrorStatus		objPJErrorStatus = (CPJErrorStatus)colRemarkString.ErrorsList[i];

						strMessage += objPJErrorStatus .ErrorString + "\r\n";
					}
					// 通知文字列が長くなる場合があるので、テキストボックスに表示する
					edtRemark.Text = strMessage;
					
					//グループテキスト
					edtGroup.Text = m_ProjectorData.f_GetGroupString();
				}
			}
		}
	}
}
