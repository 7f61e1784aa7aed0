namespace PcCtlUtPro4
{
  using System;
  using System.Diagnostics;
  using System.Drawing;
  using System.ComponentModel;
  using System.Reflection;
  using System.Windows.Forms;

  /// <summary>
  /// About の概要の説明です。
  /// </summary>
  public class About : System.Windows.Forms.Form
  {
    private System.Windows.Forms.PictureBox picAppIcon;
    private System.Windows.Forms.Label lblProductName;
    private System.Windows.Forms.Label lblCopyright;
    private System.Windows.Forms.Button btnOK;
    //2004/11/11 [Add] Default_Start
    public delegate void CloseEventDelegate();
    /// <summary>
    /// Combined invocation list behind OnShowHelpRevision; it is null while nobody is subscribed.
    /// </summary>
    private CloseEventDelegate cs = null;
    // 2005.01.11 start	//2005.01.11
    // event 定義
    public event CloseEventDelegate OnShowHelpRevision
    {
      add
      {
        lock(this)
        {
          // Delegate.Combine with a null list returns the added delegate, so the first
          // subscription needs no special case; the lock keeps concurrent add and remove from
          // losing a handler.
          cs = (CloseEventDelegate)System.Delegate.Combine(cs,value);
        }
      }
      remove
      {
        lock(this)
        {
          cs = (CloseEventDelegate)System.Delegate.Remove(cs,value);
        }
      }
    }
    protected void raise_OnShowHelpRevision()
    {
      // Without the null check, a Help click with no subscriber would throw
      // NullReferenceException; handlers run synchronously on the clicking thread.
      if(cs != null) cs();
    }
    // 2005.01.11 end	//2005.01.11
    //2004/11/11 [Add] Default_End
    private CommonLib.CResourceAccess m_Resources;
    private string m_ProfileExtraver = "";
    /// <summary>
    /// With the default "0.00", GetVersionString displays "0.00"; setting it to "" makes About_Load
    /// display "---".
    /// </summary>
    private string m_Profilever = "0.00";
    private string m_CopyrightYear = "";
    internal System.Windows.Forms.Label lblLine;
    private System.ComponentModel.Container components = null;
    internal System.Windows.Forms.Button cmdHelp;
    internal System.Windows.Forms.Label lblProfileVer;
    internal System.Windows.Forms.Label lblHelp;
    internal System.Windows.Forms.Label lblProfile;
    internal System.Windows.Forms.Label lblAppVer;
    internal System.Windows.Forms.Label lblApp;
    internal System.Windows.Forms.Label lblSetupVer;
    internal System.Windows.Forms.Label lblSetup;

    /// <summary>
    /// プロファイル バージョンに対する追加情報
    /// </summary>
    public string ProfileExtraVersion
    {
      get{ return m_ProfileExtraver; }
      set{ m_ProfileExtraver = value; }
    }
    /// <summary>
    /// プロファイル バージョン
    /// </summary>
    public string ProfileVersion
    {
      get{ return m_Profilever; }
      set{ m_Profilever = value; }
    }

    /// <summary>
    /// コピーライトに含む年。"?" 表示を回避する
    /// </summary>
    public string CopyrightYear
    {
      get{ return m_CopyrightYear; }
      set{ m_CopyrightYear = value; }
    }
		public About()
		{
      // Becomes true only after both InitializeComponent and the resource accessor succeed. If
      // either throws, the finally block disposes the half-built form before the exception leaves
      // the constructor.
      bool bInitialized = false;

      try
      {
        // 2004.10.04 [Mod] START [for Control "PcCtlUtPro"]
        // Windows フォーム デザイナ サポートに必要です。
        InitializeComponent();

        m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");	//2004.10.04 [Mod]

        bInitialized = true;

        // 2004.10.04 [Mod] END [for Control "PcCtlUtPro"]
      }
      finally
      {
        if(!bInitialized)
        {
          // 途中で LOAD に失敗した場合はメモリ解放
          this.Dispose();
        }
      }
		}

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only an explicit Dispose releases the resource accessor and the components; from the
      // finalizer, only the base class is called. The finally block still runs base.Dispose if
      // releasing one of them throws.
      if(disposing)
      {
        try
        {
          // 2004.10.24 [Mod] START [for Control "PcCtlUtPro"]
          if(m_Resources != null) m_Resources.Dispose();	//2004.10.04 [Mod]
          if(components != null)
          {
            components.Dispose();
          }
          // 2004.10.24 [Mod] END [for Control "PcCtlUtPro"]
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
      else
      {
        base.Dispose(disposing);
      }
    }

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
      this.picAppIcon = new System.Windows.Forms.PictureBox();
      this.lblProductName = new System.Windows.Forms.Label();
      this.lblCopyright = new System.Windows.Forms.Label();
      this.btnOK = new System.Windows.Forms.Button();
      this.lblLine = new System.Windows.Forms.Label();
      this.cmdHelp = new System.Windows.Forms.Button();
      this.lblProfileVer = new System.Windows.Forms.Label();
      this.lblHelp = new System.Windows.Forms.Label();
      this.lblProfile = new System.Windows.Forms.Label();
      this.lblAppVer = new System.Windows.Forms.Label();
      this.lblApp = new System.Windows.Forms.Label();
      this.lblSetupVer = new System.Windows.Forms.Label();
      this.lblSetup = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // picAppIcon
      // 
      this.picAppIcon.AccessibleDescription = null;
      this.picAppIcon.AccessibleName = null;
      resources.ApplyResources(this.picAppIcon, "picAppIcon");
      this.picAppIcon.BackgroundImage = null;
      this.picAppIcon.Font = null;
      this.picAppIcon.ImageLocation = null;
      this.picAppIcon.InitialImage = null;
      this.picAppIcon.Name = "picAppIcon";
      this.picAppIcon.TabStop = false;
      // 
      // lblProductName
      // 
      this.lblProductName.AccessibleDescription = null;
      this.lblProductName.AccessibleName = null;
      resources.ApplyResources(this.lblProductName, "lblProductName");
      this.lblProductName.Font = null;
      this.lblProductName.Name = "lblProductName";
      // 
      // lblCopyright
      // 
      this.lblCopyright.AccessibleDescription = null;
      this.lblCopyright.AccessibleName = null;
      resources.ApplyResources(this.lblCopyright, "lblCopyright");
      this.lblCopyright.Font = null;
      this.lblCopyright.Name = "lblCopyright";
      // 
      // btnOK
      // 
      this.btnOK.AccessibleDescription = null;
      this.btnOK.AccessibleName = null;
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.BackgroundImage = null;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnOK.Font = null;
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // lblLine
      // 
      this.lblLine.AccessibleDescription = null;
      this.lblLine.AccessibleName = null;
      resources.ApplyResources(this.lblLine, "lblLine");
      this.lblLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.lblLine.Font = null;
      this.lblLine.Name = "lblLine";
      // 
      // cmdHelp
      // 
      this.cmdHelp.AccessibleDescription = null;
      this.cmdHelp.AccessibleName = null;
      resources.ApplyResources(this.cmdHelp, "cmdHelp");
      this.cmdHelp.BackgroundImage = null;
      this.cmdHelp.Font = null;
      this.cmdHelp.Name = "cmdHelp";
      this.cmdHelp.UseVisualStyleBackColor = true;
      this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
      // 
      // lblProfileVer
      // 
      this.lblProfileVer.AccessibleDescription = null;
      this.lblProfileVer.AccessibleName = null;
      resources.ApplyResources(this.lblProfileVer, "lblProfileVer");
      this.lblProfileVer.Font = null;
      this.lblProfileVer.Name = "lblProfileVer";
      // 
      // lblHelp
      // 
      this.lblHelp.AccessibleDescription = null;
      this.lblHelp.AccessibleName = null;
      resources.ApplyResources(this.lblHelp, "lblHelp");
      this.lblHelp.Font = null;
      this.lblHelp.Name = "lblHelp";
      // 
      // lblProfile
      // 
      this.lblProfile.AccessibleDescription = null;
      this.lblProfile.AccessibleName = null;
      resources.ApplyResources(this.lblProfile, "lblProfile");
      this.lblProfile.Font = null;
      this.lblProfile.Name = "lblProfile";
      // 
      // lblAppVer
      // 
      this.lblAppVer.AccessibleDescription = null;
      this.lblAppVer.AccessibleName = null;
      resources.ApplyResources(this.lblAppVer, "lblAppVer");
      this.lblAppVer.Font = null;
      this.lblAppVer.Name = "lblAppVer";
      // 
      // lblApp
      // 
      this.lblApp.AccessibleDescription = null;
      this.lblApp.AccessibleName = null;
      resources.ApplyResources(this.lblApp, "lblApp");
      this.lblApp.Font = null;
      this.lblApp.Name = "lblApp";
      // 
      // lblSetupVer
      // 
      this.lblSetupVer.AccessibleDescription = null;
      this.lblSetupVer.AccessibleName = null;
      resources.ApplyResources(this.lblSetupVer, "lblSetupVer");
      this.lblSetupVer.Font = null;
      this.lblSetupVer.Name = "lblSetupVer";
      // 
      // lblSetup
      // 
      this.lblSetup.AccessibleDescription = null;
      this.lblSetup.AccessibleName = null;
      resources.ApplyResources(this.lblSetup, "lblSetup");
      this.lblSetup.Font = null;
      this.lblSetup.Name = "lblSetup";
      // 
      // About
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.CancelButton = this.btnOK;
      this.Controls.Add(this.lblSetupVer);
      this.Controls.Add(this.lblSetup);
      this.Controls.Add(this.cmdHelp);
      this.Controls.Add(this.lblProfileVer);
      this.Controls.Add(this.lblHelp);
      this.Controls.Add(this.lblProfile);
      this.Controls.Add(this.lblAppVer);
      this.Controls.Add(this.lblApp);
      this.Controls.Add(this.lblLine);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.lblCopyright);
      this.Controls.Add(this.lblProductName);
      this.Controls.Add(this.picAppIcon);
      this.Font = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "About";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.About_Load);
      ((System.ComponentModel.ISupportInitialize)(this.picAppIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
		#endregion

    /// <summary>
    /// About ダイアログ初期化イベント
    ///   about_load イベント内でバージョン情報の設定を行う。
    /// </summary>
    private void About_Load(object sender, System.EventArgs e)
    {
      Assembly asm;
      string strProduct = null;
      string strCopyright = null;

      // 2004.10.04 [Mod] START [for Control "PcCtlUtPro"]
      // Assembly 関連情報の取得
      // 2004.11.03 [Mod] START [for Control "PcCtlUtPro"]
      //            [Mod] Windows95/98/NT対応
      // A host that runs no entry assembly (a test runner's domain) has only this one, which is
      // where Application.ProductVersion, shown below, then reads the version from too.
      asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
      // 2004.11.03 [Mod] END [for Control "PcCtlUtPro"]
      object [] CompanyAttributes =
        asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute),false);
      // GetCustomAttributes returns an empty array when the attribute is absent, hence the Length
      // check. The company name goes only to debug output.
      if(CompanyAttributes != null)
      {
        if(CompanyAttributes.Length > 0)
        {
          string s = ((AssemblyCompanyAttribute)CompanyAttributes[0]).Company;

          Debug.Print("Company : " + s);
        }
      }
      object [] cosyAttributes =
        asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute),false);
      if(cosyAttributes != null)
      {
        if(cosyAttributes.Length > 0)
        {
          strCopyright = ((AssemblyCopyrightAttribute)cosyAttributes[0]).Copyright;

          Debug.Print("Copyright : "+strCopyright);
        }
      }
      object [] productAttributres =
        asm.GetCustomAttributes(typeof(AssemblyProductAttribute),false);
      if(productAttributres != null)
      {
        if(productAttributres.Length > 0)
        {
          // A null product name is formatted as an empty string into the window title and leaves
          // lblProductName empty.
          strProduct = ((AssemblyProductAttribute)productAttributres[0]).Product;

          Debug.Print("ProductName : "+strProduct);
        }
      }
      object [] verAttributres =
        asm.GetCustomAttributes(typeof(AssemblyVersionAttribute),false);
      if(verAttributres != null)
      {
        if(verAttributres.Length > 0)
        {
          string s = ((AssemblyVersionAttribute)verAttributres[0]).Version;

          Debug.Print("Version : " + s);
        }
      }

      // About ダイアログの更新
      this.Text = String.Format(m_Resources.GetString("AboutWindowTitle"), strProduct);

      // 製品名
      lblProductName.Text = strProduct;

      // 著作権表示
      if(m_CopyrightYear != "")
      {
        // Every "%1" in the resource template is replaced by the year. A template without "%1" is
        // shown unchanged.
        strCopyright = m_Resources.GetString("CopyrightYear").Replace("%1", m_CopyrightYear);
      }
      lblCopyright.Text = strCopyright;
      //  2006.08.09 COMMON ARC 対応
      string strSetupver = "";
      strSetupver = f_GetSetupVersion();
      // The setup version is cut to major.minor and followed by a space and the extra text, so an
      // empty ProfileExtraVersion leaves a trailing space.
      lblSetupVer.Text = GetVersionString(strSetupver) + " " + m_ProfileExtraver;
      // バージョン情報
      lblAppVer.Text = f_GetVersionString();

      // プロファイルバージョン
      if(m_Profilever == "")
      {
        lblProfileVer.Text = "---";
      }
      else
      {
        lblProfileVer.Text = GetVersionString(m_Profilever);
      }

      // 2004.10.04 [Mod] END [for Control "PcCtlUtPro"]
    }

    /// <summary>
    /// KeyDown イベントハンドラ
    /// </summary>
    private void About_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if(e.KeyCode == Keys.Escape)
      {
        Close();
      }
    }

    /// <summary>
    /// btnOK Click イベントハンドラ
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // btnOK also has DialogResult Cancel and is the CancelButton, so Escape or a click ends
      // ShowDialog with Cancel.
      Close();
    }

    /// <summary>
    /// Assembly バージョン情報から表示用のアプリケーションバージョンを生成
    /// </summary>
    private string f_GetVersionString()
    {
      string	strRet;
      string	buf;
      int nBeta = 0;	//	2004.10.04 [Mod]

      string	[] strVer = System.Windows.Forms.Application.ProductVersion.Split(',', '.');//	2004.10.04 [Mod]
      try
      {
        int nMajor = Int32.Parse(strVer[0]);	//	2004.10.04 [Mod]
        int nMinor = Int32.Parse(strVer[1]);	//	2004.10.04 [Mod]
        buf = nMajor + "." + String.Format("{0:D2}", nMinor);
        strRet = buf;
        if(nBeta > 0)
        {
          strRet += " beta" + String.Format("{0:D}", nBeta);
        }
        return	strRet;
      }
      catch(Exception)
      {
        return "";
      }
    }
    /// <summary>
    /// バージョン情報を取得
    /// </summary>
    private string f_GetSetupVersion()
    {
      return new CommonLib.CGetSetupVersion().GetSetupVersion();
    }

    /// <summary>
    /// バージョン設定用文字列の処理
    /// </summary>
    /// <param name="strVer">バージョン表示文字列</param>
    /// <returns>バージョン番号表示用文字列</returns>
    private string GetVersionString(string strVer)
    {
      int nPos1;
      int nPos2;
      string strtmp = "";

      // The whole string is kept unless a second dot is found. For example, "1.23.4" has dots at 1
      // and 4, so Substring(0, 4) gives "1.23", while "1.5" and "2" pass through unchanged. strVer
      // must not be null, or Length throws.
      int nLen = strVer.Length;

      nPos1 = strVer.IndexOf('.');
      if(nPos1 >= 0)
      {
        nPos2 = strVer.IndexOf('.',nPos1+1);	//2005.01.11
        if(nPos2 >= 0)//2005.01.11
        {
          nLen = nPos2;
        }
      }
      strtmp = strVer.Substring(0, nLen);	//2005.01.11
      // Only an empty input reaches here empty, because any other input keeps at least its first
      // character.
      if(strtmp == "")
      {
        strtmp = "---";
      }
      return strtmp;
    }

    /// <summary>
    /// Help ボタン Click イベントハンドラ
    /// </summary>
    //2004/11/11 [Mod] Default
    private void cmdHelp_Click(object sender, System.EventArgs e)
    {
      // 2005.01.11 start	//2005.01.11
      raise_OnShowHelpRevision();
      // 2005.01.11 end	//2005.01.11
    }
  }
}
