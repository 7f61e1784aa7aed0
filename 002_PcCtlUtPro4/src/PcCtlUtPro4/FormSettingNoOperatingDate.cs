/*
 * Runs a month-calendar form for editing the set of no-operating dates held in a CNoOperatingDate,
 * or for picking a single date. On Load, f_InitCalendar binds the 42 day labels to cell records by
 * looking up their fields by name, then f_InitMode reshapes the form for single-select mode.
 * Clicking an enabled cell moves the current date kept in m_dtCurrentSelect. In multi-select mode,
 * Select, Deselect or a double-click change the set, each followed by f_UpdateCarendar and
 * f_UpdateButtonEnable. In single-select mode a double-click closes the form with OK, and both
 * results are exposed through the NoOperatingDate and CurrentSelect properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PcCtlUtPro4;

namespace PcCtlUtPro4
{
	/// <summary>
	/// FormSettingNoOperatingDate の概要の説明です。
	/// </summary>
	public partial class FormSettingNoOperatingDate : System.Windows.Forms.Form
	{
        #region field

        //--Define Class
        /// <summary>
        /// Mode the calendar use
        /// </summary>
        public enum CALENDARMODE
        {
            /// <summary>
            /// Double-click toggles the current date in the set, and Select and Deselect stay
            /// visible; the parameterless constructor uses this mode.
            /// </summary>
            CM_MULTISELECT = 0,
            /// <summary>
            /// Double-click on an enabled cell closes the form with DialogResult.OK; f_InitMode
            /// hides Select and Deselect, and f_UpdateButtonEnable leaves the buttons untouched.
            /// </summary>
            CM_SINGLESELECT = 1,
        };

        /// <summary>
        /// Base of the day offsets taken by f_SetCurrentDay(int): offset 0 is 1 January of this
        /// year.
        /// </summary>
        public const int FIRST_YEAR = 2000;
        public const int LAST_YEAR = 2050;
        /// <summary>
        /// One cell per label lblCalendarDay0 to lblCalendarDay41, six rows of seven;
        /// f_InitCalendar sizes the cell array from this and builds each label name from these
        /// indices.
        /// </summary>
        public const int MAX_CALENDAR_DAYS = 42;

        //--Form's var
        private System.Windows.Forms.ImageList imgNoOperatingDate;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnToday;
        private System.Windows.Forms.Button btnLastMonth;
        private System.Windows.Forms.Button btnNextMonth;
        private System.Windows.Forms.Label lblCarendarMonth;
        private System.Windows.Forms.Label lblCalendarBorder;
        private System.Windows.Forms.Label lblCalendarDOW0;
        private System.Windows.Forms.Label lblCalendarDOW1;
        private System.Windows.Forms.Label lblCalendarDOW2;
        private System.Windows.Forms.Label lblCalendarWOD3;
        private System.Windows.Forms.Label lblCalendarWOD4;
        private System.Windows.Forms.Label lblCalendarWOD5;
        private System.Windows.Forms.Label lblCalendarWOD6;
        /// <summary>
        /// The day labels are found at run time by the exact name lblCalendarDay plus index,
        /// through reflection in f_FindControlByFieldName, so renaming one or leaving a gap stops
        /// the cell array from filling.
        /// </summary>
        private System.Windows.Forms.Label lblCalendarDay0;
        private System.Windows.Forms.Label lblCalendarDay1;
        private System.Windows.Forms.Label lblCalendarDay2;
        private System.Windows.Forms.Label lblCalendarDay3;
        private System.Windows.Forms.Label lblCalendarDay4;
        private System.Windows.Forms.Label lblCalendarDay5;
        private System.Windows.Forms.Label lblCalendarDay6;
        private System.Windows.Forms.Label lblCalendarDay7;
        private System.Windows.Forms.Label lblCalendarDay8;
        private System.Windows.Forms.Label lblCalendarDay9;
        private System.Windows.Forms.Label lblCalendarDay10;
        private System.Windows.Forms.Label lblCalendarDay11;
        private System.Windows.Forms.Label lblCalendarDay12;
        private System.Windows.Forms.Label lblCalendarDay13;
        private System.Windows.Forms.Label lblCalendarDay14;
        private System.Windows.Forms.Label lblCalendarDay15;
        private System.Windows.Forms.Label lblCalendarDay16;
        private System.Windows.Forms.Label lblCalendarDay17;
        private System.Windows.Forms.Label lblCalendarDay18;
        private System.Windows.Forms.Label lblCalendarDay19;
        private System.Windows.Forms.Label lblCalendarDay20;
        private System.Windows.Forms.Label lblCalendarDay21;
        private System.Windows.Forms.Label lblCalendarDay22;
        private System.Windows.Forms.Label lblCalendarDay23;
        private System.Windows.Forms.Label lblCalendarDay24;
        private System.Windows.Forms.Label lblCalendarDay25;
        private System.Windows.Forms.Label lblCalendarDay26;
        private System.Windows.Forms.Label lblCalendarDay27;
        private System.Windows.Forms.Label lblCalendarDay28;
        private System.Windows.Forms.Label lblCalendarDay29;
        private System.Windows.Forms.Label lblCalendarDay30;
        private System.Windows.Forms.Label lblCalendarDay31;
        private System.Windows.Forms.Label lblCalendarDay32;
        private System.Windows.Forms.Label lblCalendarDay33;
        private System.Windows.Forms.Label lblCalendarDay34;
        private System.Windows.Forms.Label lblCalendarDay35;
        private System.Windows.Forms.Label lblCalendarDay36;
        private System.Windows.Forms.Label lblCalendarDay37;
        private System.Windows.Forms.Label lblCalendarDay38;
        private System.Windows.Forms.Label lblCalendarDay39;
        private System.Windows.Forms.Label lblCalendarDay40;
        private System.Windows.Forms.Label lblCalendarDay41;
        private System.Windows.Forms.Label lblCalendarHorizon;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        //--Form Global Var
        private System.ValueType m_dtCurrentSelect;
        /// <summary>
        /// One record per day label, built in f_InitCalendar during Load; it is null before Load,
        /// and the click handlers loop over it.
        /// </summary>
        private CalenderDateControlProperty[] m_aryCalenderDateControlProperty;
        /// <summary>
        /// Changed in place by every toggle, Select and Deselect, so edits stay in this object
        /// whichever button closes the form.
        /// </summary>
        private CNoOperatingDate m_NoOperatingDate;
        /// <summary>
        /// Fixed at construction; read by f_InitCalendar, f_InitMode, the double-click handler and
        /// f_UpdateButtonEnable.
        /// </summary>
        private CALENDARMODE m_cmCalendarMode;
        /// <summary>
        /// Null keeps the caption from the form's resources, because Load only assigns Text when a
        /// title was given.
        /// </summary>
        private string m_strTitle;

        #endregion

        #region method

        #region constants and variable
        /// <summary>
        ///  The non operating date
        /// </summary>
        public CNoOperatingDate NoOperatingDate
        {
            get { return m_NoOperatingDate; }
            // Replaces the whole set; each constructor starts with a new CNoOperatingDate, so a
            // caller editing existing dates sets this before the form loads.
            set { m_NoOperatingDate = value; }
        }

        /// <summary>
        /// Selected date
        /// </summary>
        public System.ValueType CurrentSelect
        {
            get { return m_dtCurrentSelect; }
            // Holds a boxed DateTime. In multi-select mode Load overwrites it with today, so a
            // value set beforehand only survives in single-select mode, where it stays null if the
            // caller never set it.
            set { m_dtCurrentSelect = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// FormSettingNoOperatingDate constructor
        /// </summary>
        /// <param name="mode">The calendar mode</param>
        /// <param name="strTitle">The form title</param>
        public FormSettingNoOperatingDate(CALENDARMODE mode, string strTitle)
		{
            // Controls are created here, but the cell array is only built later, in Load.
            InitializeComponent();
            m_NoOperatingDate = new CNoOperatingDate();
            m_cmCalendarMode = mode;
            m_strTitle = strTitle;
		}

        /// <summary>
        /// FormSettingNoOperatingDate constructor
        /// </summary>
        /// <param name="mode">The calendar mode</param>
        public FormSettingNoOperatingDate(CALENDARMODE mode)
		{
            InitializeComponent();
            m_NoOperatingDate = new CNoOperatingDate();
            m_cmCalendarMode = mode;
            m_strTitle = null;
		}
		
        /// <summary>
        /// FormSettingNoOperatingDate constructor
        /// </summary>
		public FormSettingNoOperatingDate()
		{
            InitializeComponent();
            m_NoOperatingDate = new CNoOperatingDate();
            // Multi-select is the default when no mode is given.
            m_cmCalendarMode = CALENDARMODE.CM_MULTISELECT;
            m_strTitle = null;
		}

        #endregion

        #region destructor
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // With disposing true the designer container is disposed first, and base.Dispose(true)
            // sits in finally so the form is still torn down if that throws; on the finalizer path
            // only the base class runs.
            if( disposing )
            {
                try
                {
                    if( components != null )
                        components.Dispose();
                }
                finally
                {
                    base.Dispose( true );
                }
            }
            else
            {
                base.Dispose(false);
            }
		}
        #endregion

        #region callback function

        #region GUI constructor call function
        #region Component Designer 生成コード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettingNoOperatingDate));
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnToday = new System.Windows.Forms.Button();
            this.btnLastMonth = new System.Windows.Forms.Button();
            this.btnNextMonth = new System.Windows.Forms.Button();
            this.lblCarendarMonth = new System.Windows.Forms.Label();
            this.lblCalendarBorder = new System.Windows.Forms.Label();
            this.lblCalendarDOW0 = new System.Windows.Forms.Label();
            this.lblCalendarDOW1 = new System.Windows.Forms.Label();
            this.lblCalendarDOW2 = new System.Windows.Forms.Label();
            this.lblCalendarWOD3 = new System.Windows.Forms.Label();
            this.lblCalendarWOD4 = new System.Windows.Forms.Label();
            this.lblCalendarWOD5 = new System.Windows.Forms.Label();
            this.lblCalendarWOD6 = new System.Windows.Forms.Label();
            this.lblCalendarDay0 = new System.Windows.Forms.Label();
            this.imgNoOperatingDate = new System.Windows.Forms.ImageList(this.components);
            this.lblCalendarDay1 = new System.Windows.Forms.Label();
            this.lblCalendarDay2 = new System.Windows.Forms.Label();
            this.lblCalendarDay3 = new System.Windows.Forms.Label();
            this.lblCalendarDay4 = new System.Windows.Forms.Label();
            this.lblCalendarDay5 = new System.Windows.Forms.Label();
            this.lblCalendarDay6 = new System.Windows.Forms.Label();
            this.lblCalendarDay7 = new System.Windows.Forms.Label();
            this.lblCalendarDay8 = new System.Windows.Forms.Label();
            this.lblCalendarDay9 = new System.Windows.Forms.Label();
            this.lblCalendarDay10 = new System.Windows.Forms.Label();
            this.lblCalendarDay11 = new System.Windows.Forms.Label();
            this.lblCalendarDay12 = new System.Windows.Forms.Label();
            this.lblCalendarDay13 = new System.Windows.Forms.Label();
            this.lblCalendarDay14 = new System.Windows.Forms.Label();
            this.lblCalendarDay15 = new System.Windows.Forms.Label();
            this.lblCalendarDay16 = new System.Windows.Forms.Label();
            this.lblCalendarDay17 = new System.Windows.Forms.Label();
            this.lblCalendarDay18 = new System.Windows.Forms.Label();
            this.lblCalendarDay19 = new System.Windows.Forms.Label();
            this.lblCalendarDay20 = new System.Windows.Forms.Label();
            this.lblCalendarDay21 = new System.Windows.Forms.Label();
            this.lblCalendarDay22 = new System.Windows.Forms.Label();
            this.lblCalendarDay23 = new System.Windows.Forms.Label();
            this.lblCalendarDay24 = new System.Windows.Forms.Label();
            this.lblCalendarDay25 = new System.Windows.Forms.Label();
            this.lblCalendarDay26 = new System.Windows.Forms.Label();
            this.lblCalendarDay27 = new System.Windows.Forms.Label();
            this.lblCalendarDay28 = new System.Windows.Forms.Label();
            this.lblCalendarDay29 = new System.Windows.Forms.Label();
            this.lblCalendarDay30 = new System.Windows.Forms.Label();
            this.lblCalendarDay31 = new System.Windows.Forms.Label();
            this.lblCalendarDay32 = new System.Windows.Forms.Label();
            this.lblCalendarDay33 = new System.Windows.Forms.Label();
            this.lblCalendarDay34 = new System.Windows.Forms.Label();
            this.lblCalendarDay35 = new System.Windows.Forms.Label();
            this.lblCalendarDay36 = new System.Windows.Forms.Label();
            this.lblCalendarDay37 = new System.Windows.Forms.Label();
            this.lblCalendarDay38 = new System.Windows.Forms.Label();
            this.lblCalendarDay39 = new System.Windows.Forms.Label();
            this.lblCalendarDay40 = new System.Windows.Forms.Label();
            this.lblCalendarDay41 = new System.Windows.Forms.Label();
            this.lblCalendarHorizon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.AccessibleDescription = null;
            this.btnSelect.AccessibleName = null;
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.BackgroundImage = null;
            this.btnSelect.Font = null;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnDeselect
            // 
            this.btnDeselect.AccessibleDescription = null;
            this.btnDeselect.AccessibleName = null;
            resources.ApplyResources(this.btnDeselect, "btnDeselect");
            this.btnDeselect.BackgroundImage = null;
            this.btnDeselect.Font = null;
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnToday
            // 
            this.btnToday.AccessibleDescription = null;
            this.btnToday.AccessibleName = null;
            resources.ApplyResources(this.btnToday, "btnToday");
            this.btnToday.BackgroundImage = null;
            this.btnToday.Font = null;
            this.btnToday.Name = "btnToday";
            this.btnToday.UseVisualStyleBackColor = true;
            this.btnToday.Click += new System.EventHandler(this.btnToday_Click);
            // 
            // btnLastMonth
            // 
            this.btnLastMonth.AccessibleDescription = null;
            this.btnLastMonth.AccessibleName = null;
            resources.ApplyResources(this.btnLastMonth, "btnLastMonth");
            this.btnLastMonth.BackgroundImage = null;
            this.btnLastMonth.Font = null;
            this.btnLastMonth.Name = "btnLastMonth";
            this.btnLastMonth.UseVisualStyleBackColor = true;
            this.btnLastMonth.Click += new System.EventHandler(this.btnLastMonth_Click);
            // 
            // btnNextMonth
            // 
            this.btnNextMonth.AccessibleDescription = null;
            this.btnNextMonth.AccessibleName = null;
            resources.ApplyResources(this.btnNextMonth, "btnNextMonth");
            this.btnNextMonth.BackgroundImage = null;
            this.btnNextMonth.Font = null;
            this.btnNextMonth.Name = "btnNextMonth";
            this.btnNextMonth.UseVisualStyleBackColor = true;
            this.btnNextMonth.Click += new System.EventHandler(this.btnNextMonth_Click);
            // 
            // lblCarendarMonth
            // 
            this.lblCarendarMonth.AccessibleDescription = null;
            this.lblCarendarMonth.AccessibleName = null;
            resources.ApplyResources(this.lblCarendarMonth, "lblCarendarMonth");
            this.lblCarendarMonth.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCarendarMonth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCarendarMonth.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCarendarMonth.Name = "lblCarendarMonth";
            // 
            // lblCalendarBorder
            // 
            this.lblCalendarBorder.AccessibleDescription = null;
            this.lblCalendarBorder.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarBorder, "lblCalendarBorder");
            this.lblCalendarBorder.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarBorder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCalendarBorder.Font = null;
            this.lblCalendarBorder.Name = "lblCalendarBorder";
            // 
            // lblCalendarDOW0
            // 
            this.lblCalendarDOW0.AccessibleDescription = null;
            this.lblCalendarDOW0.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDOW0, "lblCalendarDOW0");
            this.lblCalendarDOW0.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDOW0.ForeColor = System.Drawing.Color.Red;
            this.lblCalendarDOW0.Name = "lblCalendarDOW0";
            // 
            // lblCalendarDOW1
            // 
            this.lblCalendarDOW1.AccessibleDescription = null;
            this.lblCalendarDOW1.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDOW1, "lblCalendarDOW1");
            this.lblCalendarDOW1.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDOW1.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarDOW1.Name = "lblCalendarDOW1";
            // 
            // lblCalendarDOW2
            // 
            this.lblCalendarDOW2.AccessibleDescription = null;
            this.lblCalendarDOW2.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDOW2, "lblCalendarDOW2");
            this.lblCalendarDOW2.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDOW2.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarDOW2.Name = "lblCalendarDOW2";
            // 
            // lblCalendarWOD3
            // 
            this.lblCalendarWOD3.AccessibleDescription = null;
            this.lblCalendarWOD3.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD3, "lblCalendarWOD3");
            this.lblCalendarWOD3.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD3.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarWOD3.Name = "lblCalendarWOD3";
            // 
            // lblCalendarWOD4
            // 
            this.lblCalendarWOD4.AccessibleDescription = null;
            this.lblCalendarWOD4.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD4, "lblCalendarWOD4");
            this.lblCalendarWOD4.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD4.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarWOD4.Name = "lblCalendarWOD4";
            // 
            // lblCalendarWOD5
            // 
            this.lblCalendarWOD5.AccessibleDescription = null;
            this.lblCalendarWOD5.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD5, "lblCalendarWOD5");
            this.lblCalendarWOD5.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD5.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarWOD5.Name = "lblCalendarWOD5";
            // 
            // lblCalendarWOD6
            // 
            this.lblCalendarWOD6.AccessibleDescription = null;
            this.lblCalendarWOD6.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD6, "lblCalendarWOD6");
            this.lblCalendarWOD6.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD6.ForeColor = System.Drawing.Color.Blue;
            this.lblCalendarWOD6.Name = "lblCalendarWOD6";
            // 
            // lblCalendarDay0
            // 
            this.lblCalendarDay0.AccessibleDescription = null;
            this.lblCalendarDay0.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay0, "lblCalendarDay0");
            this.lblCalendarDay0.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay0.Font = null;
            this.lblCalendarDay0.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay0.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay0.Name = "lblCalendarDay0";
            this.lblCalendarDay0.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay0.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // imgNoOperatingDate
            // 
            this.imgNoOperatingDate.Images.Add(((System.Drawing.Image)(resources.GetObject("NoOperationDate12"))));
            this.imgNoOperatingDate.TransparentColor = System.Drawing.Color.Transparent;
            this.imgNoOperatingDate.Images.SetKeyName(0, "NoOperationDate12.ico");
            // 
            // lblCalendarDay1
            // 
            this.lblCalendarDay1.AccessibleDescription = null;
            this.lblCalendarDay1.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay1, "lblCalendarDay1");
            this.lblCalendarDay1.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay1.Font = null;
            this.lblCalendarDay1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay1.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay1.Name = "lblCalendarDay1";
            this.lblCalendarDay1.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay1.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay2
            // 
            this.lblCalendarDay2.AccessibleDescription = null;
            this.lblCalendarDay2.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay2, "lblCalendarDay2");
            this.lblCalendarDay2.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay2.Font = null;
            this.lblCalendarDay2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay2.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay2.Name = "lblCalendarDay2";
            this.lblCalendarDay2.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay2.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay3
            // 
            this.lblCalendarDay3.AccessibleDescription = null;
            this.lblCalendarDay3.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay3, "lblCalendarDay3");
            this.lblCalendarDay3.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay3.Font = null;
            this.lblCalendarDay3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay3.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay3.Name = "lblCalendarDay3";
            this.lblCalendarDay3.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay3.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay4
            // 
            this.lblCalendarDay4.AccessibleDescription = null;
            this.lblCalendarDay4.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay4, "lblCalendarDay4");
            this.lblCalendarDay4.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay4.Font = null;
            this.lblCalendarDay4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay4.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay4.Name = "lblCalendarDay4";
            this.lblCalendarDay4.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay4.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay5
            // 
            this.lblCalendarDay5.AccessibleDescription = null;
            this.lblCalendarDay5.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay5, "lblCalendarDay5");
            this.lblCalendarDay5.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay5.Font = null;
            this.lblCalendarDay5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay5.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay5.Name = "lblCalendarDay5";
            this.lblCalendarDay5.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay5.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay6
            // 
            this.lblCalendarDay6.AccessibleDescription = null;
            this.lblCalendarDay6.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay6, "lblCalendarDay6");
            this.lblCalendarDay6.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay6.Font = null;
            this.lblCalendarDay6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay6.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay6.Name = "lblCalendarDay6";
            this.lblCalendarDay6.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay6.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay7
            // 
            this.lblCalendarDay7.AccessibleDescription = null;
            this.lblCalendarDay7.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay7, "lblCalendarDay7");
            this.lblCalendarDay7.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay7.Font = null;
            this.lblCalendarDay7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay7.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay7.Name = "lblCalendarDay7";
            this.lblCalendarDay7.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay7.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay8
            // 
            this.lblCalendarDay8.AccessibleDescription = null;
            this.lblCalendarDay8.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay8, "lblCalendarDay8");
            this.lblCalendarDay8.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay8.Font = null;
            this.lblCalendarDay8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay8.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay8.Name = "lblCalendarDay8";
            this.lblCalendarDay8.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay8.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay9
            // 
            this.lblCalendarDay9.AccessibleDescription = null;
            this.lblCalendarDay9.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay9, "lblCalendarDay9");
            this.lblCalendarDay9.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay9.Font = null;
            this.lblCalendarDay9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay9.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay9.Name = "lblCalendarDay9";
            this.lblCalendarDay9.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay9.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay10
            // 
            this.lblCalendarDay10.AccessibleDescription = null;
            this.lblCalendarDay10.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay10, "lblCalendarDay10");
            this.lblCalendarDay10.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay10.Font = null;
            this.lblCalendarDay10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay10.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay10.Name = "lblCalendarDay10";
            this.lblCalendarDay10.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay10.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay11
            // 
            this.lblCalendarDay11.AccessibleDescription = null;
            this.lblCalendarDay11.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay11, "lblCalendarDay11");
            this.lblCalendarDay11.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay11.Font = null;
            this.lblCalendarDay11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay11.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay11.Name = "lblCalendarDay11";
            this.lblCalendarDay11.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay11.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay12
            // 
            this.lblCalendarDay12.AccessibleDescription = null;
            this.lblCalendarDay12.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay12, "lblCalendarDay12");
            this.lblCalendarDay12.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay12.Font = null;
            this.lblCalendarDay12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay12.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay12.Name = "lblCalendarDay12";
            this.lblCalendarDay12.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay12.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay13
            // 
            this.lblCalendarDay13.AccessibleDescription = null;
            this.lblCalendarDay13.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay13, "lblCalendarDay13");
            this.lblCalendarDay13.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay13.Font = null;
            this.lblCalendarDay13.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay13.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay13.Name = "lblCalendarDay13";
            this.lblCalendarDay13.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay13.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay14
            // 
            this.lblCalendarDay14.AccessibleDescription = null;
            this.lblCalendarDay14.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay14, "lblCalendarDay14");
            this.lblCalendarDay14.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay14.Font = null;
            this.lblCalendarDay14.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay14.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay14.Name = "lblCalendarDay14";
            this.lblCalendarDay14.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay14.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay15
            // 
            this.lblCalendarDay15.AccessibleDescription = null;
            this.lblCalendarDay15.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay15, "lblCalendarDay15");
            this.lblCalendarDay15.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay15.Font = null;
            this.lblCalendarDay15.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay15.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay15.Name = "lblCalendarDay15";
            this.lblCalendarDay15.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay15.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay16
            // 
            this.lblCalendarDay16.AccessibleDescription = null;
            this.lblCalendarDay16.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay16, "lblCalendarDay16");
            this.lblCalendarDay16.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay16.Font = null;
            this.lblCalendarDay16.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay16.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay16.Name = "lblCalendarDay16";
            this.lblCalendarDay16.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay16.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay17
            // 
            this.lblCalendarDay17.AccessibleDescription = null;
            this.lblCalendarDay17.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay17, "lblCalendarDay17");
            this.lblCalendarDay17.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay17.Font = null;
            this.lblCalendarDay17.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay17.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay17.Name = "lblCalendarDay17";
            this.lblCalendarDay17.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay17.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay18
            // 
            this.lblCalendarDay18.AccessibleDescription = null;
            this.lblCalendarDay18.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay18, "lblCalendarDay18");
            this.lblCalendarDay18.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay18.Font = null;
            this.lblCalendarDay18.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay18.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay18.Name = "lblCalendarDay18";
            this.lblCalendarDay18.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay18.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay19
            // 
            this.lblCalendarDay19.AccessibleDescription = null;
            this.lblCalendarDay19.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay19, "lblCalendarDay19");
            this.lblCalendarDay19.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay19.Font = null;
            this.lblCalendarDay19.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay19.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay19.Name = "lblCalendarDay19";
            this.lblCalendarDay19.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay19.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay20
            // 
            this.lblCalendarDay20.AccessibleDescription = null;
            this.lblCalendarDay20.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay20, "lblCalendarDay20");
            this.lblCalendarDay20.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay20.Font = null;
            this.lblCalendarDay20.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay20.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay20.Name = "lblCalendarDay20";
            this.lblCalendarDay20.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay20.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay21
            // 
            this.lblCalendarDay21.AccessibleDescription = null;
            this.lblCalendarDay21.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay21, "lblCalendarDay21");
            this.lblCalendarDay21.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay21.Font = null;
            this.lblCalendarDay21.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay21.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay21.Name = "lblCalendarDay21";
            this.lblCalendarDay21.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay21.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay22
            // 
            this.lblCalendarDay22.AccessibleDescription = null;
            this.lblCalendarDay22.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay22, "lblCalendarDay22");
            this.lblCalendarDay22.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay22.Font = null;
            this.lblCalendarDay22.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay22.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay22.Name = "lblCalendarDay22";
            this.lblCalendarDay22.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay22.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay23
            // 
            this.lblCalendarDay23.AccessibleDescription = null;
            this.lblCalendarDay23.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay23, "lblCalendarDay23");
            this.lblCalendarDay23.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay23.Font = null;
            this.lblCalendarDay23.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay23.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay23.Name = "lblCalendarDay23";
            this.lblCalendarDay23.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay23.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay24
            // 
            this.lblCalendarDay24.AccessibleDescription = null;
            this.lblCalendarDay24.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay24, "lblCalendarDay24");
            this.lblCalendarDay24.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay24.Font = null;
            this.lblCalendarDay24.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay24.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay24.Name = "lblCalendarDay24";
            this.lblCalendarDay24.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay24.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay25
            // 
            this.lblCalendarDay25.AccessibleDescription = null;
            this.lblCalendarDay25.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay25, "lblCalendarDay25");
            this.lblCalendarDay25.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay25.Font = null;
            this.lblCalendarDay25.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay25.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay25.Name = "lblCalendarDay25";
            this.lblCalendarDay25.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay25.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay26
            // 
            this.lblCalendarDay26.AccessibleDescription = null;
            this.lblCalendarDay26.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay26, "lblCalendarDay26");
            this.lblCalendarDay26.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay26.Font = null;
            this.lblCalendarDay26.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay26.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay26.Name = "lblCalendarDay26";
            this.lblCalendarDay26.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay26.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay27
            // 
            this.lblCalendarDay27.AccessibleDescription = null;
            this.lblCalendarDay27.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay27, "lblCalendarDay27");
            this.lblCalendarDay27.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay27.Font = null;
            this.lblCalendarDay27.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay27.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay27.Name = "lblCalendarDay27";
            this.lblCalendarDay27.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay27.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay28
            // 
            this.lblCalendarDay28.AccessibleDescription = null;
            this.lblCalendarDay28.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay28, "lblCalendarDay28");
            this.lblCalendarDay28.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay28.Font = null;
            this.lblCalendarDay28.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay28.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay28.Name = "lblCalendarDay28";
            this.lblCalendarDay28.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay28.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay29
            // 
            this.lblCalendarDay29.AccessibleDescription = null;
            this.lblCalendarDay29.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay29, "lblCalendarDay29");
            this.lblCalendarDay29.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay29.Font = null;
            this.lblCalendarDay29.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay29.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay29.Name = "lblCalendarDay29";
            this.lblCalendarDay29.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay29.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay30
            // 
            this.lblCalendarDay30.AccessibleDescription = null;
            this.lblCalendarDay30.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay30, "lblCalendarDay30");
            this.lblCalendarDay30.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay30.Font = null;
            this.lblCalendarDay30.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay30.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay30.Name = "lblCalendarDay30";
            this.lblCalendarDay30.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay30.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay31
            // 
            this.lblCalendarDay31.AccessibleDescription = null;
            this.lblCalendarDay31.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay31, "lblCalendarDay31");
            this.lblCalendarDay31.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay31.Font = null;
            this.lblCalendarDay31.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay31.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay31.Name = "lblCalendarDay31";
            this.lblCalendarDay31.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay31.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay32
            // 
            this.lblCalendarDay32.AccessibleDescription = null;
            this.lblCalendarDay32.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay32, "lblCalendarDay32");
            this.lblCalendarDay32.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay32.Font = null;
            this.lblCalendarDay32.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay32.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay32.Name = "lblCalendarDay32";
            this.lblCalendarDay32.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay32.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay33
            // 
            this.lblCalendarDay33.AccessibleDescription = null;
            this.lblCalendarDay33.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay33, "lblCalendarDay33");
            this.lblCalendarDay33.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay33.Font = null;
            this.lblCalendarDay33.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay33.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay33.Name = "lblCalendarDay33";
            this.lblCalendarDay33.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay33.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay34
            // 
            this.lblCalendarDay34.AccessibleDescription = null;
            this.lblCalendarDay34.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay34, "lblCalendarDay34");
            this.lblCalendarDay34.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay34.Font = null;
            this.lblCalendarDay34.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay34.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay34.Name = "lblCalendarDay34";
            this.lblCalendarDay34.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay34.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay35
            // 
            this.lblCalendarDay35.AccessibleDescription = null;
            this.lblCalendarDay35.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay35, "lblCalendarDay35");
            this.lblCalendarDay35.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay35.Font = null;
            this.lblCalendarDay35.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay35.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay35.Name = "lblCalendarDay35";
            this.lblCalendarDay35.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay35.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay36
            // 
            this.lblCalendarDay36.AccessibleDescription = null;
            this.lblCalendarDay36.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay36, "lblCalendarDay36");
            this.lblCalendarDay36.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay36.Font = null;
            this.lblCalendarDay36.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay36.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay36.Name = "lblCalendarDay36";
            this.lblCalendarDay36.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay36.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay37
            // 
            this.lblCalendarDay37.AccessibleDescription = null;
            this.lblCalendarDay37.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay37, "lblCalendarDay37");
            this.lblCalendarDay37.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay37.Font = null;
            this.lblCalendarDay37.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay37.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay37.Name = "lblCalendarDay37";
            this.lblCalendarDay37.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay37.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay38
            // 
            this.lblCalendarDay38.AccessibleDescription = null;
            this.lblCalendarDay38.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay38, "lblCalendarDay38");
            this.lblCalendarDay38.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay38.Font = null;
            this.lblCalendarDay38.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay38.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay38.Name = "lblCalendarDay38";
            this.lblCalendarDay38.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay38.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay39
            // 
            this.lblCalendarDay39.AccessibleDescription = null;
            this.lblCalendarDay39.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay39, "lblCalendarDay39");
            this.lblCalendarDay39.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay39.Font = null;
            this.lblCalendarDay39.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay39.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay39.Name = "lblCalendarDay39";
            this.lblCalendarDay39.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay39.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay40
            // 
            this.lblCalendarDay40.AccessibleDescription = null;
            this.lblCalendarDay40.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay40, "lblCalendarDay40");
            this.lblCalendarDay40.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay40.Font = null;
            this.lblCalendarDay40.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay40.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay40.Name = "lblCalendarDay40";
            this.lblCalendarDay40.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay40.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay41
            // 
            this.lblCalendarDay41.AccessibleDescription = null;
            this.lblCalendarDay41.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay41, "lblCalendarDay41");
            this.lblCalendarDay41.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay41.Font = null;
            this.lblCalendarDay41.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay41.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay41.Name = "lblCalendarDay41";
            this.lblCalendarDay41.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay41.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarHorizon
            // 
            this.lblCalendarHorizon.AccessibleDescription = null;
            this.lblCalendarHorizon.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarHorizon, "lblCalendarHorizon");
            this.lblCalendarHorizon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCalendarHorizon.Font = null;
            this.lblCalendarHorizon.Name = "lblCalendarHorizon";
            // 
            // FormSettingNoOperatingDate
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnLastMonth);
            this.Controls.Add(this.lblCalendarHorizon);
            this.Controls.Add(this.lblCalendarDay41);
            this.Controls.Add(this.lblCalendarDay34);
            this.Controls.Add(this.lblCalendarDay27);
            this.Controls.Add(this.lblCalendarDay20);
            this.Controls.Add(this.lblCalendarDay13);
            this.Controls.Add(this.lblCalendarDay6);
            this.Controls.Add(this.lblCalendarWOD6);
            this.Controls.Add(this.lblCalendarDay40);
            this.Controls.Add(this.lblCalendarDay33);
            this.Controls.Add(this.lblCalendarDay26);
            this.Controls.Add(this.lblCalendarDay19);
            this.Controls.Add(this.lblCalendarDay12);
            this.Controls.Add(this.lblCalendarDay5);
            this.Controls.Add(this.lblCalendarWOD5);
            this.Controls.Add(this.lblCalendarDay39);
            this.Controls.Add(this.lblCalendarDay32);
            this.Controls.Add(this.lblCalendarDay25);
            this.Controls.Add(this.lblCalendarDay18);
            this.Controls.Add(this.lblCalendarDay11);
            this.Controls.Add(this.lblCalendarDay4);
            this.Controls.Add(this.lblCalendarWOD4);
            this.Controls.Add(this.lblCalendarDay38);
            this.Controls.Add(this.lblCalendarDay31);
            this.Controls.Add(this.lblCalendarDay24);
            this.Controls.Add(this.lblCalendarDay17);
            this.Controls.Add(this.lblCalendarDay10);
            this.Controls.Add(this.lblCalendarDay3);
            this.Controls.Add(this.lblCalendarWOD3);
            this.Controls.Add(this.lblCalendarDay37);
            this.Controls.Add(this.lblCalendarDay30);
            this.Controls.Add(this.lblCalendarDay23);
            this.Controls.Add(this.lblCalendarDay16);
            this.Controls.Add(this.lblCalendarDay9);
            this.Controls.Add(this.lblCalendarDay2);
            this.Controls.Add(this.lblCalendarDOW2);
            this.Controls.Add(this.lblCalendarDay36);
            this.Controls.Add(this.lblCalendarDay29);
            this.Controls.Add(this.lblCalendarDay22);
            this.Controls.Add(this.lblCalendarDay15);
            this.Controls.Add(this.lblCalendarDay8);
            this.Controls.Add(this.lblCalendarDay1);
            this.Controls.Add(this.lblCalendarDOW1);
            this.Controls.Add(this.lblCalendarDay35);
            this.Controls.Add(this.lblCalendarDay28);
            this.Controls.Add(this.lblCalendarDay21);
            this.Controls.Add(this.lblCalendarDay14);
            this.Controls.Add(this.lblCalendarDay7);
            this.Controls.Add(this.lblCalendarDay0);
            this.Controls.Add(this.lblCalendarDOW0);
            this.Controls.Add(this.lblCalendarBorder);
            this.Controls.Add(this.lblCarendarMonth);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnToday);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNextMonth);
            this.Controls.Add(this.btnDeselect);
            this.Controls.Add(this.btnSelect);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettingNoOperatingDate";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormSettingNoOperatingDate_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion

        #region Form_Demage_Event_Processing_Part
        private void FormSettingNoOperatingDate_Load(object sender, System.EventArgs e)
        {            
            // Cells are bound and the first date is shown before the layout is changed for the
            // mode; both click handlers depend on the array filled here.
            f_InitCalendar();

            // Set mode
            f_InitMode();

            // Set title
            if (m_strTitle != null)
            {
                // Overrides the caption taken from resources only when the constructor received a
                // title.
                this.Text = m_strTitle;
            }
        }

        /// <summary>
        /// f_SubmitNoOperatingDate sets DialogResult.OK before Close; the dates themselves were
        /// already changed as the user worked.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Update dependency
            f_SubmitNoOperatingDate();

            // Disapper Form
            this.Close();
        }

        /// <summary>
        /// The Cancel result comes from btnCancel.DialogResult set in InitializeComponent;
        /// btnCancel is also the form's CancelButton, so Escape leads here too.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Disapper Form
            this.Close();
        }

        private void ctxNoOperatingDateListDeselectAll_Click(object sender, System.EventArgs e)
        {
        }

        private void ctxNoOperatingDateListDeselect_Click(object sender, System.EventArgs e)
        {
        }

        private void btnLastMonth_Click(object sender, System.EventArgs e)
        {
            f_GoLastMonth();
        }

        private void btnNextMonth_Click(object sender, System.EventArgs e)
        {
            f_GoNextMonth();
        }        

        private void btnToday_Click(object sender, System.EventArgs e)
        {
            f_GoToday();
        }        

        private void lblCalendarDay_Click(object sender, System.EventArgs e)
        {
            int intI;
            CalenderDateControlProperty cell;
            
            // Scans all 42 cells for the one owning the clicked label; a disabled cell ends the
            // scan without moving the current date.
            for (intI = 0; intI < m_aryCalenderDateControlProperty.Length; intI++)
            {
                cell = m_aryCalenderDateControlProperty[intI];
                if (cell.ctlDayLabel == sender)
                {
                    if (!cell.blnEnabled)
                    {
                        break;
                    }
                    // Moves the current date to this cell's date.
                    f_SetCurrentDay(cell.dtDate);
                }
            }
        }

        /// <summary>
        /// The DoubleClick event arrives after the Click event has already moved the current date
        /// to this cell, unless the cell is disabled, in which case the double-click is ignored.
        /// The toggle or the close below therefore acts on the cell that was clicked.
        /// </summary>
        private void lblCalendarDay_DoubleClick(object sender, System.EventArgs e)
        {
            // A double-click on a disabled cell returns here, so it neither toggles nor closes.
            foreach (CalenderDateControlProperty cellProperty in m_aryCalenderDateControlProperty)
            {
                if (cellProperty.ctlDayLabel == sender && !cellProperty.blnEnabled)
                {
                    return;
                }
            }

            // Switch Mode
            switch (this.m_cmCalendarMode)
            {
                // Toggle first, then refresh the calendar and the buttons, since the button state
                // depends on whether the current date is now in the set.
                case CALENDARMODE.CM_MULTISELECT:
                    f_ReverseCurrentDate();
                    f_UpdateCarendar();
                    f_UpdateButtonEnable();
                    break;
                case CALENDARMODE.CM_SINGLESELECT:
                    // DialogResult is set before Close so the caller sees OK, with CurrentSelect
                    // holding the date set by the preceding Click.
                    this.DialogResult = DialogResult.OK;

                    // Disapper Form
                    this.Close();
                    break;
            }
        }

        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            // Adds without checking membership; f_UpdateButtonEnable enables this button only when
            // the current date is not in the set.
            f_AddCurrentDate();
            f_UpdateCarendar();
            f_UpdateButtonEnable();
        }

        private void btnDeselect_Click(object sender, System.EventArgs e)
        {
            // Removes without checking membership; the Deselect button is enabled only when the
            // current date is in the set.
            f_RemoveCurrentDate();
            f_UpdateCarendar();
            f_UpdateButtonEnable();
        }

        private void lstNoOperatingDate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Specific_Defined_Function        
        /// <summary>
        /// Only marks the result as OK; there is no copy of the dates to commit, because
        /// m_NoOperatingDate was edited directly.
        /// </summary>
        private void f_SubmitNoOperatingDate()
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Set Calendar's current datetime to today
        /// </summary>
        private void f_GoToday()
        {
            // Today has a midnight time part, like the dates built from day offsets in
            // f_SetCurrentDay(int).
            System.DateTime dtDateTime = System.DateTime.Today;

            m_dtCurrentSelect = dtDateTime;
            f_UpdateCarendar();
            f_UpdateButtonEnable();
        }

        /// <summary>
        /// Set widget's current select date to the date.
        /// </summary>
        /// <param name="intDayOffset">Days since the first day of the first year</param>
        private void f_SetCurrentDay(int intDayOffset)
        {

            System.DateTime dtDate = new System.DateTime(FIRST_YEAR, 1, 1);
            System.DateTime dtDateTime;
            System.TimeSpan tsTimeSpan;

            tsTimeSpan = new System.TimeSpan(intDayOffset, 0, 0, 0, 0);
            // Adds whole days to 1 January 2000: offset 31 gives 1 February 2000, and offset 366
            // gives 1 January 2001 because 2000 has 366 days. Ticks beyond DateTime's range make
            // the constructor throw.
            dtDateTime = new System.DateTime(tsTimeSpan.Ticks + dtDate.Ticks);

            // The cast selects the ValueType overload, which receives the boxed date.
            f_SetCurrentDay((System.ValueType)dtDateTime);
        }

        private void f_InitCalendar()
        {
            int intI;
            System.Windows.Forms.Label lblCalendarDay;

            // Init Control array
            m_aryCalenderDateControlProperty = new CalenderDateControlProperty[MAX_CALENDAR_DAYS];
            for (intI = 0; intI < MAX_CALENDAR_DAYS; intI++)
            {
                m_aryCalenderDateControlProperty[intI] = new CalenderDateControlProperty();

                // The cast fails with an exception if a member of that name exists but is not a
                // Label.
                lblCalendarDay = ((System.Windows.Forms.Label)this.f_FindControlByFieldName(this, "lblCalendarDay" + intI.ToString()));
                if (lblCalendarDay == null)
                {
                    // A missing label ends initialisation here. Later slots stay null, and the
                    // mode step below, including f_GoToday, does not run.
                    return;
                }
                m_aryCalenderDateControlProperty[intI].ctlDayLabel = lblCalendarDay;
            }

            // Switch Mode
            switch (this.m_cmCalendarMode)
            {
                case CALENDARMODE.CM_MULTISELECT:
                    // Multi-select mode starts on today, replacing any CurrentSelect given before
                    // Load.
                    f_GoToday();
                    break;
                case CALENDARMODE.CM_SINGLESELECT:
                    // Single-select mode keeps the caller's CurrentSelect and only refreshes the
                    // calendar and the buttons.
                    f_UpdateCarendar();
                    f_UpdateButtonEnable();
                    break;
            }
        }
        
        private void f_InitMode()
        {
            if (m_cmCalendarMode == CALENDARMODE.CM_SINGLESELECT)
            {
                btnDeselect.Visible = false;
                btnSelect.Visible = false;
                btnDeselect.Enabled = false;
                btnSelect.Enabled = false;

                // Keeps the margin below OK. With Height 400 and btnOK.Top 360 the margin is 40;
                // with btnSelect.Top 320 the new Height is 360. This must be measured before btnOK
                // is moved below.
                int intDiff = this.Height - this.btnOK.Top;
                this.Height = btnSelect.Top + intDiff;

                // Cancel and OK move up into the rows freed by the hidden Deselect and Select
                // buttons.
                btnCancel.Top = btnDeselect.Top;
                btnOK.Top = btnSelect.Top;
            }
        }

        private object f_FindControlByFieldName(System.Windows.Forms.Form frm, string name)
        {
            System.Reflection.FieldInfo fieldInfo;
            System.Reflection.PropertyInfo propertyInfo;
            System.Type type = frm.GetType();

            // Properties are tried before fields. DeclaredOnly limits the search to members
            // declared on frm's own runtime type, and NonPublic is needed because the designer
            // fields are private. The method returns null when neither matches.
            propertyInfo = type.GetProperty(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            if (propertyInfo != null)
            {
                return propertyInfo.GetValue(frm, null);
            }

            fieldInfo = type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            if (fieldInfo != null)
            {
                return fieldInfo.GetValue(frm);
            }
            return null;
        }

        private void f_ReverseCurrentDate()
        {
            // Toggles membership: a date already in the set is removed, and any other date is
            // added.
            if (m_NoOperatingDate.IsNoOperatingDate(m_dtCurrentSelect))
            {
                // There is already
                m_NoOperatingDate.Remove(m_dtCurrentSelect);
            }
            else
            {
                // Add date
                m_NoOperatingDate.Add(m_dtCurrentSelect);
            }
        }

        private void f_AddCurrentDate()
        {
            m_NoOperatingDate.Add(m_dtCurrentSelect);
        }

        private void f_RemoveCurrentDate()
        {
            // Remove date
            m_NoOperatingDate.Remove(m_dtCurrentSelect);
        }

        private void f_UpdateListView()
        {
        }

        private void f_UpdateButtonEnable()
        {
            switch (this.m_cmCalendarMode)
            {
                case CALENDARMODE.CM_MULTISELECT:
                    // Exactly one of Select and Deselect is enabled, chosen by whether the current
                    // date is in the set.
                    if (m_NoOperatingDate.IsNoOperatingDate(m_dtCurrentSelect))
                    {
                        btnDeselect.Enabled = true;
                        // Focus moves to the other button before the focused one is disabled, so
                        // keyboard focus lands on the counterpart.
                        if (btnSelect.Focused == true)
                        {
                            btnDeselect.Focus();
                        }
                        btnSelect.Enabled = false;
                    }
                    else
                    {
                        btnSelect.Enabled = true;
                        if (btnDeselect.Focused == true)
                        {
                            btnSelect.Focus();
                        }
                        btnDeselect.Enabled = false;
                    }
                    break;
                case CALENDARMODE.CM_SINGLESELECT:
                    // Select and Deselect are hidden and disabled in this mode, so nothing
                    // changes.
                    break;
            }
        }

        #endregion

        #endregion

        #endregion


    }
}
