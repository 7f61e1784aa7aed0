/*
 * Dialog for adding or editing one projector schedule entry. The entry covers when it runs (chosen
 * weekdays, or a start and optional finish date), the hour and minute, the function with its
 * advanced setting, and the target, which is either a projector group or a single enabled
 * projector. The constructor stores the schedule manager, edit mode, projector data and resource
 * access. Load then hooks the spin-box text handlers, fills every combo box by data binding,
 * creates a CScheduleData if the caller set none, and calls f_UpdateData(false). Control events
 * keep visibility and enabled state in step, and the entry button closes the dialog with OK after
 * f_UpdateData(true).
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;

using CommonLib;
using PJData;

namespace PcCtlUtPro4
{
    public partial class FormScheduleEdit : Form
    {
        #region イベント処理
        private System.Windows.Forms.TextBox edtFinish;
        private System.Windows.Forms.TextBox edtStart;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ComboBox cmbTargetProjector;
        private System.Windows.Forms.ComboBox cmbTargetGroup;
        private System.Windows.Forms.RadioButton optTargetProjector;
        private System.Windows.Forms.GroupBox grpTargetSelect;
        private System.Windows.Forms.RadioButton optTargetGroup;
        private System.Windows.Forms.ToolTip toolTipTarget;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkFinishDate;
        private System.Windows.Forms.CheckBox chkEnable;
        /// <summary>
        /// Its index selects the layout: 0 shows the weekday check boxes, 1 shows the start and
        /// finish date controls (see f_SelectDayOfWeekDate).
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDayOfTheWeekDate;
        private System.Windows.Forms.Label lblTimeColon;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.TextBox edtComment;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.ComboBox	cmbAdvancedSetting;
		private System.Windows.Forms.ComboBox	cmbFunction;
		private System.Windows.Forms.Label		lblAdvancedSetting;
		private System.Windows.Forms.Label		lblFunction;
		/// <summary>
		/// The minute and hour spin boxes allow one step beyond the valid range at each end, so
		/// that the ValueChanged handlers can wrap the value around.
		/// </summary>
		private System.Windows.Forms.NumericUpDown	udcMinute;
		private System.Windows.Forms.NumericUpDown	udcHour;
		private Label				lblStartDate;
		private Label				lblExecutionTime;
		private Label				lblDayOfTheWeekDate;
		private Label				lblDuration;

        /// <summary>
        /// Designer-generated layout: ApplyResources loads each control's localized size, position
        /// and text from the form's resources, and tool tips come from the same resources. The
        /// event wiring here means the handlers also fire later, when f_Init binds data sources and
        /// changes selections. udcMinute and udcHour are given a minimum of -1 (decimal bits with
        /// the sign flag set) and maxima of 60 and 24, one past their valid values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScheduleEdit));
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.chkFinishDate = new System.Windows.Forms.CheckBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.cmbDayOfTheWeekDate = new System.Windows.Forms.ComboBox();
            this.lblTimeColon = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEntry = new System.Windows.Forms.Button();
            this.edtComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.cmbAdvancedSetting = new System.Windows.Forms.ComboBox();
            this.cmbFunction = new System.Windows.Forms.ComboBox();
            this.lblAdvancedSetting = new System.Windows.Forms.Label();
            this.lblFunction = new System.Windows.Forms.Label();
            this.udcMinute = new System.Windows.Forms.NumericUpDown();
            this.udcHour = new System.Windows.Forms.NumericUpDown();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblExecutionTime = new System.Windows.Forms.Label();
            this.lblDayOfTheWeekDate = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.edtFinish = new System.Windows.Forms.TextBox();
            this.edtStart = new System.Windows.Forms.TextBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.cmbTargetProjector = new System.Windows.Forms.ComboBox();
            this.cmbTargetGroup = new System.Windows.Forms.ComboBox();
            this.optTargetProjector = new System.Windows.Forms.RadioButton();
            this.grpTargetSelect = new System.Windows.Forms.GroupBox();
            this.optTargetGroup = new System.Windows.Forms.RadioButton();
            this.toolTipTarget = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.udcMinute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udcHour)).BeginInit();
            this.grpTargetSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkSaturday
            // 
            this.chkSaturday.AccessibleDescription = null;
            this.chkSaturday.AccessibleName = null;
            resources.ApplyResources(this.chkSaturday, "chkSaturday");
            this.chkSaturday.BackgroundImage = null;
            this.chkSaturday.Font = null;
            this.chkSaturday.Name = "chkSaturday";
            this.toolTipTarget.SetToolTip(this.chkSaturday, resources.GetString("chkSaturday.ToolTip"));
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkSaturday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkFriday
            // 
            this.chkFriday.AccessibleDescription = null;
            this.chkFriday.AccessibleName = null;
            resources.ApplyResources(this.chkFriday, "chkFriday");
            this.chkFriday.BackgroundImage = null;
            this.chkFriday.Font = null;
            this.chkFriday.Name = "chkFriday";
            this.toolTipTarget.SetToolTip(this.chkFriday, resources.GetString("chkFriday.ToolTip"));
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkFriday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkThursday
            // 
            this.chkThursday.AccessibleDescription = null;
            this.chkThursday.AccessibleName = null;
            resources.ApplyResources(this.chkThursday, "chkThursday");
            this.chkThursday.BackgroundImage = null;
            this.chkThursday.Font = null;
            this.chkThursday.Name = "chkThursday";
            this.toolTipTarget.SetToolTip(this.chkThursday, resources.GetString("chkThursday.ToolTip"));
            this.chkThursday.UseVisualStyleBackColor = true;
            this.chkThursday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkWednesday
            // 
            this.chkWednesday.AccessibleDescription = null;
            this.chkWednesday.AccessibleName = null;
            resources.ApplyResources(this.chkWednesday, "chkWednesday");
            this.chkWednesday.BackgroundImage = null;
            this.chkWednesday.Font = null;
            this.chkWednesday.Name = "chkWednesday";
            this.toolTipTarget.SetToolTip(this.chkWednesday, resources.GetString("chkWednesday.ToolTip"));
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkWednesday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkTuesday
            // 
            this.chkTuesday.AccessibleDescription = null;
            this.chkTuesday.AccessibleName = null;
            resources.ApplyResources(this.chkTuesday, "chkTuesday");
            this.chkTuesday.BackgroundImage = null;
            this.chkTuesday.Font = null;
            this.chkTuesday.Name = "chkTuesday";
            this.toolTipTarget.SetToolTip(this.chkTuesday, resources.GetString("chkTuesday.ToolTip"));
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkTuesday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkMonday
            // 
            this.chkMonday.AccessibleDescription = null;
            this.chkMonday.AccessibleName = null;
            resources.ApplyResources(this.chkMonday, "chkMonday");
            this.chkMonday.BackgroundImage = null;
            this.chkMonday.Font = null;
            this.chkMonday.Name = "chkMonday";
            this.toolTipTarget.SetToolTip(this.chkMonday, resources.GetString("chkMonday.ToolTip"));
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkMonday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkSunday
            // 
            this.chkSunday.AccessibleDescription = null;
            this.chkSunday.AccessibleName = null;
            resources.ApplyResources(this.chkSunday, "chkSunday");
            this.chkSunday.BackgroundImage = null;
            this.chkSunday.Font = null;
            this.chkSunday.Name = "chkSunday";
            this.toolTipTarget.SetToolTip(this.chkSunday, resources.GetString("chkSunday.ToolTip"));
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkSunday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
            // 
            // chkFinishDate
            // 
            this.chkFinishDate.AccessibleDescription = null;
            this.chkFinishDate.AccessibleName = null;
            resources.ApplyResources(this.chkFinishDate, "chkFinishDate");
            this.chkFinishDate.BackgroundImage = null;
            this.chkFinishDate.Font = null;
            this.chkFinishDate.Name = "chkFinishDate";
            this.toolTipTarget.SetToolTip(this.chkFinishDate, resources.GetString("chkFinishDate.ToolTip"));
            this.chkFinishDate.UseVisualStyleBackColor = true;
            this.chkFinishDate.CheckedChanged += new System.EventHandler(this.chkFinishDate_CheckedChanged);
            // 
            // chkEnable
            // 
            this.chkEnable.AccessibleDescription = null;
            this.chkEnable.AccessibleName = null;
            resources.ApplyResources(this.chkEnable, "chkEnable");
            this.chkEnable.BackgroundImage = null;
            this.chkEnable.Checked = true;
            this.chkEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnable.Font = null;
            this.chkEnable.Name = "chkEnable";
            this.toolTipTarget.SetToolTip(this.chkEnable, resources.GetString("chkEnable.ToolTip"));
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // cmbDayOfTheWeekDate
            // 
            this.cmbDayOfTheWeekDate.AccessibleDescription = null;
            this.cmbDayOfTheWeekDate.AccessibleName = null;
            resources.ApplyResources(this.cmbDayOfTheWeekDate, "cmbDayOfTheWeekDate");
            this.cmbDayOfTheWeekDate.BackgroundImage = null;
            this.cmbDayOfTheWeekDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDayOfTheWeekDate.Font = null;
            this.cmbDayOfTheWeekDate.FormattingEnabled = true;
            this.cmbDayOfTheWeekDate.Name = "cmbDayOfTheWeekDate";
            this.toolTipTarget.SetToolTip(this.cmbDayOfTheWeekDate, resources.GetString("cmbDayOfTheWeekDate.ToolTip"));
            this.cmbDayOfTheWeekDate.SelectedIndexChanged += new System.EventHandler(this.cmbDayOfTheWeekDate_SelectedIndexChanged);
            // 
            // lblTimeColon
            // 
            this.lblTimeColon.AccessibleDescription = null;
            this.lblTimeColon.AccessibleName = null;
            resources.ApplyResources(this.lblTimeColon, "lblTimeColon");
            this.lblTimeColon.Font = null;
            this.lblTimeColon.Name = "lblTimeColon";
            this.toolTipTarget.SetToolTip(this.lblTimeColon, resources.GetString("lblTimeColon.ToolTip"));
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
            this.toolTipTarget.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEntry
            // 
            this.btnEntry.AccessibleDescription = null;
            this.btnEntry.AccessibleName = null;
            resources.ApplyResources(this.btnEntry, "btnEntry");
            this.btnEntry.BackgroundImage = null;
            this.btnEntry.Font = null;
            this.btnEntry.Name = "btnEntry";
            this.toolTipTarget.SetToolTip(this.btnEntry, resources.GetString("btnEntry.ToolTip"));
            this.btnEntry.UseVisualStyleBackColor = true;
            this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
            // 
            // edtComment
            // 
            this.edtComment.AccessibleDescription = null;
            this.edtComment.AccessibleName = null;
            resources.ApplyResources(this.edtComment, "edtComment");
            this.edtComment.BackgroundImage = null;
            this.edtComment.Font = null;
            this.edtComment.Name = "edtComment";
            this.toolTipTarget.SetToolTip(this.edtComment, resources.GetString("edtComment.ToolTip"));
            // 
            // lblComment
            // 
            this.lblComment.AccessibleDescription = null;
            this.lblComment.AccessibleName = null;
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Font = null;
            this.lblComment.Name = "lblComment";
            this.toolTipTarget.SetToolTip(this.lblComment, resources.GetString("lblComment.ToolTip"));
            // 
            // cmbAdvancedSetting
            // 
            this.cmbAdvancedSetting.AccessibleDescription = null;
            this.cmbAdvancedSetting.AccessibleName = null;
            resources.ApplyResources(this.cmbAdvancedSetting, "cmbAdvancedSetting");
            this.cmbAdvancedSetting.BackgroundImage = null;
            this.cmbAdvancedSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdvancedSetting.Font = null;
            this.cmbAdvancedSetting.FormattingEnabled = true;
            this.cmbAdvancedSetting.Name = "cmbAdvancedSetting";
            this.toolTipTarget.SetToolTip(this.cmbAdvancedSetting, resources.GetString("cmbAdvancedSetting.ToolTip"));
            // 
            // cmbFunction
            // 
            this.cmbFunction.AccessibleDescription = null;
            this.cmbFunction.AccessibleName = null;
            resources.ApplyResources(this.cmbFunction, "cmbFunction");
            this.cmbFunction.BackgroundImage = null;
            this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunction.Font = null;
            this.cmbFunction.FormattingEnabled = true;
            this.cmbFunction.Name = "cmbFunction";
            this.toolTipTarget.SetToolTip(this.cmbFunction, resources.GetString("cmbFunction.ToolTip"));
            this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
            // 
            // lblAdvancedSetting
            // 
            this.lblAdvancedSetting.AccessibleDescription = null;
            this.lblAdvancedSetting.AccessibleName = null;
            resources.ApplyResources(this.lblAdvancedSetting, "lblAdvancedSetting");
            this.lblAdvancedSetting.Font = null;
            this.lblAdvancedSetting.Name = "lblAdvancedSetting";
            this.toolTipTarget.SetToolTip(this.lblAdvancedSetting, resources.GetString("lblAdvancedSetting.ToolTip"));
            // 
            // lblFunction
            // 
            this.lblFunction.AccessibleDescription = null;
            this.lblFunction.AccessibleName = null;
            resources.ApplyResources(this.lblFunction, "lblFunction");
            this.lblFunction.Font = null;
            this.lblFunction.Name = "lblFunction";
            this.toolTipTarget.SetToolTip(this.lblFunction, resources.GetString("lblFunction.ToolTip"));
            // 
            // udcMinute
            // 
            this.udcMinute.AccessibleDescription = null;
            this.udcMinute.AccessibleName = null;
            resources.ApplyResources(this.udcMinute, "udcMinute");
            this.udcMinute.Font = null;
            this.udcMinute.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.udcMinute.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.udcMinute.Name = "udcMinute";
            this.toolTipTarget.SetToolTip(this.udcMinute, resources.GetString("udcMinute.ToolTip"));
            this.udcMinute.ValueChanged += new System.EventHandler(this.udcMinute_ValueChanged);
            // 
            // udcHour
            // 
            this.udcHour.AccessibleDescription = null;
            this.udcHour.AccessibleName = null;
            resources.ApplyResources(this.udcHour, "udcHour");
            this.udcHour.Font = null;
            this.udcHour.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.udcHour.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.udcHour.Name = "udcHour";
            this.toolTipTarget.SetToolTip(this.udcHour, resources.GetString("udcHour.ToolTip"));
            this.udcHour.ValueChanged += new System.EventHandler(this.udcHour_ValueChanged);
            // 
            // lblStartDate
            // 
            this.lblStartDate.AccessibleDescription = null;
            this.lblStartDate.AccessibleName = null;
            resources.ApplyResources(this.lblStartDate, "lblStartDate");
            this.lblStartDate.Font = null;
            this.lblStartDate.Name = "lblStartDate";
            this.toolTipTarget.SetToolTip(this.lblStartDate, resources.GetString("lblStartDate.ToolTip"));
            // 
            // lblExecutionTime
            // 
            this.lblExecutionTime.AccessibleDescription = null;
            this.lblExecutionTime.AccessibleName = null;
            resources.ApplyResources(this.lblExecutionTime, "lblExecutionTime");
            this.lblExecutionTime.Font = null;
            this.lblExecutionTime.Name = "lblExecutionTime";
            this.toolTipTarget.SetToolTip(this.lblExecutionTime, resources.GetString("lblExecutionTime.ToolTip"));
            // 
            // lblDayOfTheWeekDate
            // 
            this.lblDayOfTheWeekDate.AccessibleDescription = null;
            this.lblDayOfTheWeekDate.AccessibleName = null;
            resources.ApplyResources(this.lblDayOfTheWeekDate, "lblDayOfTheWeekDate");
            this.lblDayOfTheWeekDate.Font = null;
            this.lblDayOfTheWeekDate.Name = "lblDayOfTheWeekDate";
            this.toolTipTarget.SetToolTip(this.lblDayOfTheWeekDate, resources.GetString("lblDayOfTheWeekDate.ToolTip"));
            // 
            // lblDuration
            // 
            this.lblDuration.AccessibleDescription = null;
            this.lblDuration.AccessibleName = null;
            resources.ApplyResources(this.lblDuration, "lblDuration");
            this.lblDuration.Font = null;
            this.lblDuration.Name = "lblDuration";
            this.toolTipTarget.SetToolTip(this.lblDuration, resources.GetString("lblDuration.ToolTip"));
            // 
            // edtFinish
            // 
            this.edtFinish.AccessibleDescription = null;
            this.edtFinish.AccessibleName = null;
            resources.ApplyResources(this.edtFinish, "edtFinish");
            this.edtFinish.BackColor = System.Drawing.SystemColors.Window;
            this.edtFinish.BackgroundImage = null;
            this.edtFinish.Font = null;
            this.edtFinish.Name = "edtFinish";
            this.edtFinish.ReadOnly = true;
            this.toolTipTarget.SetToolTip(this.edtFinish, resources.GetString("edtFinish.ToolTip"));
            // 
            // edtStart
            // 
            this.edtStart.AccessibleDescription = null;
            this.edtStart.AccessibleName = null;
            resources.ApplyResources(this.edtStart, "edtStart");
            this.edtStart.BackColor = System.Drawing.SystemColors.Window;
            this.edtStart.BackgroundImage = null;
            this.edtStart.Font = null;
            this.edtStart.Name = "edtStart";
            this.edtStart.ReadOnly = true;
            this.toolTipTarget.SetToolTip(this.edtStart, resources.GetString("edtStart.ToolTip"));
            // 
            // btnFinish
            // 
            this.btnFinish.AccessibleDescription = null;
            this.btnFinish.AccessibleName = null;
            resources.ApplyResources(this.btnFinish, "btnFinish");
            this.btnFinish.BackgroundImage = null;
            this.btnFinish.Font = null;
            this.btnFinish.Name = "btnFinish";
            this.toolTipTarget.SetToolTip(this.btnFinish, resources.GetString("btnFinish.ToolTip"));
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnStart
            // 
            this.btnStart.AccessibleDescription = null;
            this.btnStart.AccessibleName = null;
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.BackgroundImage = null;
            this.btnStart.Font = null;
            this.btnStart.Name = "btnStart";
            this.toolTipTarget.SetToolTip(this.btnStart, resources.GetString("btnStart.ToolTip"));
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // cmbTargetProjector
            // 
            this.cmbTargetProjector.AccessibleDescription = null;
            this.cmbTargetProjector.AccessibleName = null;
            resources.ApplyResources(this.cmbTargetProjector, "cmbTargetProjector");
            this.cmbTargetProjector.BackgroundImage = null;
            this.cmbTargetProjector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetProjector.Font = null;
            this.cmbTargetProjector.FormattingEnabled = true;
            this.cmbTargetProjector.Name = "cmbTargetProjector";
            this.toolTipTarget.SetToolTip(this.cmbTargetProjector, resources.GetString("cmbTargetProjector.ToolTip"));
            this.cmbTargetProjector.SelectedIndexChanged += new System.EventHandler(this.cmbTargetProjector_SelectedIndexChanged);
            // 
            // cmbTargetGroup
            // 
            this.cmbTargetGroup.AccessibleDescription = null;
            this.cmbTargetGroup.AccessibleName = null;
            resources.ApplyResources(this.cmbTargetGroup, "cmbTargetGroup");
            this.cmbTargetGroup.BackgroundImage = null;
            this.cmbTargetGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetGroup.Font = null;
            this.cmbTargetGroup.FormattingEnabled = true;
            this.cmbTargetGroup.Name = "cmbTargetGroup";
            this.toolTipTarget.SetToolTip(this.cmbTargetGroup, resources.GetString("cmbTargetGroup.ToolTip"));
            this.cmbTargetGroup.SelectedIndexChanged += new System.EventHandler(this.cmbTargetGroup_SelectedIndexChanged);
            // 
            // optTargetProjector
            // 
            this.optTargetProjector.AccessibleDescription = null;
            this.optTargetProjector.AccessibleName = null;
            resources.ApplyResources(this.optTargetProjector, "optTargetProjector");
            this.optTargetProjector.BackgroundImage = null;
            this.optTargetProjector.Font = null;
            this.optTargetProjector.Name = "optTargetProjector";
            this.optTargetProjector.TabStop = true;
            this.toolTipTarget.SetToolTip(this.optTargetProjector, resources.GetString("optTargetProjector.ToolTip"));
            this.optTargetProjector.UseVisualStyleBackColor = true;
            this.optTargetProjector.CheckedChanged += new System.EventHandler(this.optTargetProjector_CheckedChanged);
            // 
            // grpTargetSelect
            // 
            this.grpTargetSelect.AccessibleDescription = null;
            this.grpTargetSelect.AccessibleName = null;
            resources.ApplyResources(this.grpTargetSelect, "grpTargetSelect");
            this.grpTargetSelect.BackgroundImage = null;
            this.grpTargetSelect.Controls.Add(this.cmbTargetProjector);
            this.grpTargetSelect.Controls.Add(this.cmbTargetGroup);
            this.grpTargetSelect.Controls.Add(this.optTargetProjector);
            this.grpTargetSelect.Controls.Add(this.optTargetGroup);
            this.grpTargetSelect.Font = null;
            this.grpTargetSelect.Name = "grpTargetSelect";
            this.grpTargetSelect.TabStop = false;
            this.toolTipTarget.SetToolTip(this.grpTargetSelect, resources.GetString("grpTargetSelect.ToolTip"));
            // 
            // optTargetGroup
            // 
            this.optTargetGroup.AccessibleDescription = null;
            this.optTargetGroup.AccessibleName = null;
            resources.ApplyResources(this.optTargetGroup, "optTargetGroup");
            this.optTargetGroup.BackgroundImage = null;
            this.optTargetGroup.Font = null;
            this.optTargetGroup.Name = "optTargetGroup";
            this.optTargetGroup.TabStop = true;
            this.toolTipTarget.SetToolTip(this.optTargetGroup, resources.GetString("optTargetGroup.ToolTip"));
            this.optTargetGroup.UseVisualStyleBackColor = true;
            this.optTargetGroup.CheckedChanged += new System.EventHandler(this.optTargetGroup_CheckedChanged);
            // 
            // FormScheduleEdit
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpTargetSelect);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.edtStart);
            this.Controls.Add(this.edtFinish);
            this.Controls.Add(this.chkSaturday);
            this.Controls.Add(this.chkFriday);
            this.Controls.Add(this.chkThursday);
            this.Controls.Add(this.chkWednesday);
            this.Controls.Add(this.chkTuesday);
            this.Controls.Add(this.chkMonday);
            this.Controls.Add(this.chkSunday);
            this.Controls.Add(this.chkFinishDate);
            this.Controls.Add(this.chkEnable);
            this.Controls.Add(this.cmbDayOfTheWeekDate);
            this.Controls.Add(this.lblTimeColon);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.edtComment);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.cmbAdvancedSetting);
            this.Controls.Add(this.cmbFunction);
            this.Controls.Add(this.lblAdvancedSetting);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.udcMinute);
            this.Controls.Add(this.udcHour);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.lblExecutionTime);
            this.Controls.Add(this.lblDayOfTheWeekDate);
            this.Controls.Add(this.lblDuration);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormScheduleEdit";
            this.ShowInTaskbar = false;
            this.toolTipTarget.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FormScheduleEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udcMinute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udcHour)).EndInit();
            this.grpTargetSelect.ResumeLayout(false);
            this.grpTargetSelect.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The NumericUpDown text hooks go in before f_Init. m_blnFormInit stays true throughout
        /// the binding done in f_Init and is cleared only once the form is fully filled.
        /// </summary>
        private void FormScheduleEdit_Load(object sender, EventArgs e)
        {
            f_InitNumericUpDown();
            f_Init();
            m_blnFormInit = false;
        }

        private void cmbDayOfTheWeekDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 曜日選択時か・日付選択時かで画面構成を切り替える
            f_SelectDayOfWeekDate(cmbDayOfTheWeekDate.SelectedIndex);
        }
		
		/// <summary>
		/// Rebinding a DataSource can raise this event while nothing is selected, so -1 is skipped
		/// before SelectedValue is cast. The value is the int that f_Init stored in each CListItem.
		/// </summary>
		private void cmbFunction_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cmbFunction.SelectedIndex != -1)
			{
				f_SelectFunction((CScheduleData.FUNCTION_ID)cmbFunction.SelectedValue);
			}
		}

        /// <summary>
        /// With no group selected, the entry cannot be registered. Otherwise the tool tip shows the
        /// full group path, which may be longer than the box, and the button state is rechecked
        /// against the schedule limit.
        /// </summary>
        private void cmbTargetGroup_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbTargetGroup.SelectedIndex == -1)
            {
                btnEntry.Enabled = false;
                toolTipTarget.SetToolTip(cmbTargetGroup, "");
            }
            else
            {
                toolTipTarget.SetToolTip(cmbTargetGroup, cmbTargetGroup.Text);
                f_UpdateEntryButton();
            }
        }

        /// <summary>
        /// Same rule as for groups: no selection disables entry, and a selection sets the tool tip
        /// to the projector's display text and rechecks the button.
        /// </summary>
        private void cmbTargetProjector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cmbTargetProjector.SelectedIndex == -1)
            {
                btnEntry.Enabled = false;
                toolTipTarget.SetToolTip(cmbTargetProjector, "");
            }
            else
            {
                toolTipTarget.SetToolTip(cmbTargetProjector, cmbTargetProjector.Text);
                f_UpdateEntryButton();
            }
        }

        /// <summary>
        /// btnCancel also carries DialogResult.Cancel and is the form's CancelButton, so Esc ends
        /// the dialog the same way.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// f_Entry returns 0 once f_UpdateData(true) returns, so the dialog closes with OK at that
        /// point.
        /// </summary>
        private void btnEntry_Click(object sender, System.EventArgs e)
        {
            if (f_Entry() >= 0)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void chkFinishDate_CheckedChanged(object sender, EventArgs e)
        {
            f_UpdateDateEnable();
        }

        private void chkDayOfWeek_CheckedChanged(object sender, EventArgs e)
        {
            f_UpdateEnableCheckEnable(); 
        }

        private void dateFinish_ValueChanged(object sender, EventArgs e)
        {
            f_UpdateDateLimit();
        }

        /// <summary>
        /// CheckedChanged fires for both the radio being cleared and the one being set. Reacting
        /// only when Checked is true runs the update once per switch.
        /// </summary>
        private void optTargetGroup_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optTargetGroup.Checked)
            {
                f_UpdateTargetSelectControls();
            }

        }

        private void optTargetProjector_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optTargetProjector.Checked)
            {
                f_UpdateTargetSelectControls();
            }
        }
		
		/// <summary>
		/// Wrap-around for hours. With the spin range -1..24, stepping up from 23 gives 24, which
		/// is above 23, so the value becomes 0; stepping down from 0 gives -1, which becomes 23.
		/// Setting Value raises this event again, but the new value is in range, so nothing further
		/// changes.
		/// </summary>
		private void udcHour_ValueChanged(object sender, EventArgs e)
		{
			int		intMax = 23;
			int		intMin =  0;
			
			if (udcHour.Value > intMax)
			{
				udcHour.Value = intMin;
			}
			else if (udcHour.Value < intMin)
			{
				udcHour.Value = intMax;
			}
		}

		/// <summary>
		/// Same wrap-around for minutes: 59 stepped up becomes 0, and 0 stepped down becomes 59,
		/// using the -1..60 spin range.
		/// </summary>
		private void udcMinute_ValueChanged(object sender, EventArgs e)
		{
			int		intMax = 59;
			int		intMin =  0;

			if (udcMinute.Value > intMax)
			{
				udcMinute.Value = intMin;
			}
			else if (udcMinute.Value < intMin)
			{
				udcMinute.Value = intMax;
			}
		}
        #endregion

        #region カスタムメソッド
        /// <summary>
        /// Index 1 is the date item added in f_Init, and every other index is treated as weekday
        /// mode. In date mode the enable check box is always usable. In weekday mode
        /// f_UpdateEnableCheckEnable decides, so the schedule can only be enabled once at least one
        /// day is ticked.
        /// </summary>
        private void f_SelectDayOfWeekDate(int index)
        {
            if (index == 1)
            {
                lblStartDate.Visible 	= true;
                chkFinishDate.Visible 	= true;
                edtStart.Visible 		= true;
                edtFinish.Visible 		= true;
               	btnStart.Visible 		= true;
                btnFinish.Visible 	= true;
               	chkSunday.Visible 		= false;
                chkMonday.Visible 	= false;
                chkTuesday.Visible 	= false;
                chkWednesday.Visible 	= false;
                chkThursday.Visible 	= false;
                chkFriday.Visible 		= false;
                chkSaturday.Visible 	= false;
				chkEnable.Enabled = true;
            }
            else 
            {
            	lblStartDate.Visible 	= false;
                chkFinishDate.Visible 	= false;
                edtStart.Visible 		= false;
                edtFinish.Visible 		= false;
                btnStart.Visible 		= false;
                btnFinish.Visible 		= false;
                chkSunday.Visible 		= true;
                chkMonday.Visible 	= true;
                chkTuesday.Visible 	= true;
                chkWednesday.Visible 	= true;
                chkThursday.Visible 	= true;
                chkFriday.Visible 		= true;
                chkSaturday.Visible 	= true;
                f_UpdateEnableCheckEnable();
            }
        }

        /// <summary>
        /// Only the four-argument constructor sets a title. With the other constructor the caption
        /// stays at the resource value.
        /// </summary>
        private void f_MoveControlInitialize()
        {
            // モード別のキャプション変更
            if (m_strTitle != null)
                this.Text = m_strTitle;
        }

        /// <summary>
        /// Order matters: the target lists are filled first, then the caption is set. Next the
        /// day/date and function combos are bound, and binding cmbFunction fires its
        /// SelectedIndexChanged, which fills cmbAdvancedSetting. Only after that is the schedule
        /// data created if missing and handed to f_UpdateData(false).
        /// </summary>
        private void f_Init()
        {
            ArrayList		aryTempList;
            
            f_InitTargetGroup();
            f_InitTargetProjector();

            f_MoveControlInitialize();
            
            aryTempList = new ArrayList();
            // The values 0 and 1 are the indexes that f_SelectDayOfWeekDate tests.
            aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemDayOfTheWeek"), 0));
            aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemDate"), 1));
            this.cmbDayOfTheWeekDate.ValueMember = "Value";
            this.cmbDayOfTheWeekDate.DisplayMember = "Display";
            this.cmbDayOfTheWeekDate.DataSource = aryTempList;
            
            aryTempList = new ArrayList();
	        // Each item stores the FUNCTION_ID as an int. ValueMember is set before DataSource, so
	        // SelectedValue yields that int.
	        aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemPower"), (int)CScheduleData.FUNCTION_ID.FID_POWERON));
			aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemSignalSelect"), (int)CScheduleData.FUNCTION_ID.FID_INPUTCHANGE));
			aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemMute"), (int)CScheduleData.FUNCTION_ID.FID_PICMUTEON));
			this.cmbFunction.ValueMember = "Value";
			this.cmbFunction.DisplayMember = "Display";
			this.cmbFunction.DataSource = aryTempList;
			
			// スケジュールデータ生成
			if (m_ScheduleData == null)
			{
				m_ScheduleData = new CScheduleData();
			}
			
            // スケジュールデータの登録
            f_UpdateData(false);
        }

        /// <summary>
        /// The finish date box and its button are usable only while the finish-date check box is
        /// ticked.
        /// </summary>
        private void f_UpdateDateEnable()
        {
            edtFinish.Enabled = chkFinishDate.Checked;
            btnFinish.Enabled = chkFinishDate.Checked;
        }

        /// <summary>
        /// Example: only Tuesday ticked gives true; unticking Tuesday leaves all seven cleared, so
        /// the enable check box is greyed out.
        /// </summary>
        private void f_UpdateEnableCheckEnable()
        {
            bool blnEnable;

            if (!chkSunday.Checked
                && !chkMonday.Checked
                && !chkTuesday.Checked
                && !chkWednesday.Checked
                && !chkThursday.Checked
                && !chkFriday.Checked 
                && !chkSaturday.Checked)
                blnEnable = false;
            else
                blnEnable = true;

            chkEnable.Enabled = blnEnable;

        }
		
		/// <summary>
		/// The advanced list is rebuilt first, so the SelectedValue assignment below searches the
		/// list belonging to the new function. For picture mute, picture-mute-on is preselected.
		/// </summary>
		private void f_SelectFunction(CScheduleData.FUNCTION_ID value)
		{
			f_UpdateAdvancedSetting();
	
			switch (value)
			{
			case CScheduleData.FUNCTION_ID.FID_POWERON:
			case CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
				cmbAdvancedSetting.SelectedValue = (int)CScheduleData.ADVANCED_ID.ID_POWERON;
				break;
			case CScheduleData.FUNCTION_ID.FID_PICMUTEON:
				cmbAdvancedSetting.SelectedValue = (int)CScheduleData.ADVANCED_ID.ID_PICMUTEON;
				break;
			}
		}
		
		/// <summary>
		/// Builds the advanced-setting choices for the selected function: eight mute on/off items
		/// for FID_PICMUTEON, fifteen input sources for FID_INPUTCHANGE, and power on/off for any
		/// other value. DisplayMember and ValueMember are set before DataSource, so the new list
		/// binds with the right members at once.
		/// </summary>
		private void f_UpdateAdvancedSetting()
		{
			if (cmbFunction.SelectedIndex != -1)
			{
				ArrayList	aryTempList = new ArrayList();
				switch ((int)cmbFunction.SelectedValue)
				{
				case (int)CScheduleData.FUNCTION_ID.FID_PICMUTEON:
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemPictureMuteON"), (int)CScheduleData.ADVANCED_ID.ID_PICMUTEON));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemPictureMuteOFF"), (int)CScheduleData.ADVANCED_ID.ID_PICMUTEOFF));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemSoundMuteON"), (int)CScheduleData.ADVANCED_ID.ID_SOUNDMUTEON));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemSoundMuteOFF"), (int)CScheduleData.ADVANCED_ID.ID_SOUNDMUTEOFF));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemOSDMuteON"), (int)CScheduleData.ADVANCED_ID.ID_OSDMUTEON));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemOSDMuteOFF"), (int)CScheduleData.ADVANCED_ID.ID_OSDMUTEOFF));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemAllMuteON"), (int)CScheduleData.ADVANCED_ID.ID_ALLMUTEON));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemAllMuteOFF"), (int)CScheduleData.ADVANCED_ID.ID_ALLMUTEOFF));
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectComputer1"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_COMPUTER1));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectComputer2"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_COMPUTER2));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectComputer3"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_COMPUTER3));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDigital"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_DIGITAL));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDigital2"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_DIGITAL2));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDigital3"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_DIGITAL3));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectVideo1"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_VIDEO));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectSVideo1"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_SVIDEO));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectComponent3"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_COMPONENT3));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectViewer"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_VIEWER));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectLAN1"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_LAN1));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectLAN2"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_LAN2));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectUSBDisplay"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_USBDISPLAY));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectStereoDVI"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_STEREODVI));
					aryTempList.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectAPPS"), (int)CScheduleData.ADVANCED_ID.ID_INPUT_APPS));
					break;
				default:
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemPowerOn"), (int)CScheduleData.ADVANCED_ID.ID_POWERON));
					aryTempList.Add(new CListItem(m_Resources.GetString("ScheduleEditComboItemPowerOff"), (int)CScheduleData.ADVANCED_ID.ID_POWEROFF));
					break;
				}
				this.cmbAdvancedSetting.DisplayMember = "Display";
				this.cmbAdvancedSetting.ValueMember = "Value";
				this.cmbAdvancedSetting.DataSource = aryTempList;
			}
		}

        /// <summary>
        /// Always reports success; the return value is what btnEntry_Click tests before closing
        /// with OK.
        /// </summary>
        private int f_Entry()
        {
            // スケジュールデータの登録
            f_UpdateData(true);
            return 0;
        }

        /// <summary>
        /// The first entry is a synthetic group with ID 0 labelled as all projectors. Only groups
        /// that have a non-empty path and report IsAvailable follow it. Each of these is a fresh
        /// CProjectorGroup carrying just the ID and a display path prefixed with the group label
        /// and a backslash, so the shared group objects in m_Data are not altered.
        /// </summary>
        private void f_InitTargetGroup()
        {
            ArrayList aryGroups = new ArrayList();
            CProjectorGroup dataAllGroup = new CProjectorGroup();
            dataAllGroup.m_intGroupID = 0;
            dataAllGroup.m_FullPath = m_Resources.GetString("GroupTreeAllProjectors");
            aryGroups.Add(dataAllGroup);

            foreach (CProjectorGroup groupdata in m_Data.m_ProjectorGroups)
            {
                if (groupdata.m_FullPath != "" && groupdata.IsAvailable)
                {
                    CProjectorGroup data = new CProjectorGroup();
                    data.m_intGroupID = groupdata.m_intGroupID;
                    data.m_FullPath = m_Resources.GetString("GroupTreeGroup") + @"\" + groupdata.m_FullPath;
                    aryGroups.Add(data);
                }
            }
			
			// ValueMember is set before binding and DisplayMember after; the bound items expose
			// GroupIDString and DisplayString.
			cmbTargetGroup.ValueMember = "GroupIDString"; 
			cmbTargetGroup.DataSource = aryGroups;
			cmbTargetGroup.DisplayMember = "DisplayString";
        }

        private void f_InitTargetProjector()
        {
	        // The named mutex is shared with other code that touches m_colPjDatas. WaitOne(-1)
	        // waits without a time limit, and the finally block releases it even if binding
	        // throws.
	        Mutex		mtx = new Mutex( false, CPcCtlUtPro4Data.MUTEXKEYWORD_PJLISTACCESS );
	        
	        if ( mtx.WaitOne( -1, false ) )
	        {
		        try	{
		        	// With an empty collection, nothing is bound and m_aryProjectors stays empty,
		        	// which f_UpdateTargetSelectControls treats as no selectable projector. Only
		        	// threads whose CheckEnabled is true are offered. m_aryProjectors is appended
		        	// to without clearing, so this depends on f_Init running once per form.
		        	if ( m_Data.m_colPjDatas.Count > 0 ){
			        	foreach ( CProjectorDataThread thread in m_Data.m_colPjDatas.Values ){
			        		if ( thread.CheckEnabled )  m_aryProjectors.Add(thread);
			        	} // foreach
			        	cmbTargetProjector.ValueMember = "ProjectorIDString";
			            cmbTargetProjector.DisplayMember = "DisplayString";
		                cmbTargetProjector.DataSource = m_aryProjectors;
		        	}
		        } finally{
		        	mtx.ReleaseMutex();
		        }
	        }
        }

        /// <summary>
        /// Each combo is enabled only while its own radio is checked.
        /// </summary>
        private void f_UpdateTargetSelectControls()
        {
            cmbTargetGroup.Enabled = optTargetGroup.Checked;
            cmbTargetProjector.Enabled = optTargetProjector.Checked;
			
			// OKボタンの状態更新
            if (m_Data.f_GetProjectorCount() == 0 || (m_Data.f_GetProjectorCount() > 0 && m_aryProjectors.Count == 0))
            {
                // Setting optTargetGroup.Checked here can raise optTargetGroup_CheckedChanged,
                // which calls this method again before the rest of this call runs; the nested call
                // finds the same state and reaches the same result.
                optTargetProjector.Enabled = false;
                // 選択を解除できないよう強制的にここで「グループ」のチェックを入れる
                optTargetGroup.Checked = true;
            }
            // Whichever target is active, an empty selection disables entry; otherwise the
            // schedule-limit check in f_UpdateEntryButton decides.
            if (optTargetGroup.Checked)
            {
                if (cmbTargetGroup.SelectedIndex == -1)
                    btnEntry.Enabled = false;
                else 
                    f_UpdateEntryButton();
            }
            else
            {
                if (cmbTargetProjector.SelectedIndex == -1)
                    btnEntry.Enabled = false;
                else
                    f_UpdateEntryButton();
            }
        }

        /// <summary>
        /// OKボタンが押せる状態(押せるかどうか)を調べて設定する
        /// </summary>
        private void f_UpdateEntryButton()
        {
            string	strTargetName = null;

            // Only adding a schedule can exceed the per-target limit, so edit mode always enables
            // the button. In add mode the target name is the group's display text or the
            // projector's ConnectName, and f_IsMaxSchedule decides whether another entry is
            // allowed.
            if ( m_emMode == FormScheduleEdit.EDITMODE.EM_ADD )
			{
				if (optTargetGroup.Checked)
				{
					strTargetName = cmbTargetGroup.Text;
				}
				else if (cmbTargetProjector.SelectedValue != null)
				{
					// The projector combo's ValueMember is ProjectorIDString, so SelectedValue is
					// a string; it is parsed back to the int key for f_GetProjectorData. A
					// negative index leaves the name null.
					int	index = int.Parse((string)cmbTargetProjector.SelectedValue);
					if ( index >= 0 )
					{
						strTargetName = m_Data.f_GetProjectorData(index).ConnectName;
					}
				}
				
				// グループ、プロジェクタのチェック
	            if (m_smScheduleManager.f_IsMaxSchedule(strTargetName, true))
	                btnEntry.Enabled = false;
	            else 
	                btnEntry.Enabled = true;
			}
			else
			{
				btnEntry.Enabled = true;
			}
        }

        /// <summary>
        /// A NumericUpDown keeps its edit box and spin buttons as child controls, so TextChanged is
        /// attached to each child to see typed text as well as value steps.
        /// </summary>
        private void f_InitNumericUpDown()
        {
        	f_SetNumericUpDownTextChangedEvent(udcHour, new System.EventHandler(udcHour_TextChanged));
			f_SetNumericUpDownTextChangedEvent(udcMinute, new System.EventHandler(udcMinute_TextChanged));
		}

        private void f_SetNumericUpDownTextChangedEvent(NumericUpDown nudControl, EventHandler function)
        {
            IEnumerator enumenrator;

            enumenrator = nudControl.Controls.GetEnumerator();
            while (enumenrator.MoveNext())
                ((Control)enumenrator.Current).TextChanged += function;
        }

        /// <summary>
        /// Debug.Print is compiled only into debug builds; these handlers only trace the current
        /// value.
        /// </summary>
        private void udcHour_TextChanged(object sender, EventArgs e)
        {
            Debug.Print("{0}", udcHour.Value);
        }

        private void udcMinute_TextChanged(object sender, EventArgs e)
        {
            Debug.Print("{0}", udcMinute.Value);
        }
        #endregion

        #region コンストラクタ／デストラクタ
        
        /// <summary>
        /// Differs from the three-argument overload only in taking a caption that
        /// f_MoveControlInitialize applies on Load. If anything here throws, the partly built form
        /// is disposed before the exception is rethrown.
        /// </summary>
        public FormScheduleEdit(CScheduleManager manager, EDITMODE mode, CPcCtlUtPro4Data data, string strTitle)
        {
        	try
        	{
	            InitializeComponent();

                // スケジュールマネージャーを記憶
                m_smScheduleManager = manager;

                // 画面の編集モードを記憶
                m_emMode = mode;

	            m_Resources = new CResourceAccess("PcCtlUtPro4Res");

	            // 開始日の最小値・最大値
	            DateTime	today = DateTime.Today; 
	            // Start and finish dates both range from today to a fixed upper limit; the
	            // current-date fields are not set here.
	            m_dtStartMin = today;
	            DateTime	tomorrow = new DateTime(2050,12,31);
	            m_dtStartMax = tomorrow;

	            // 終了日の最小値・最大値
	            today = DateTime.Today;
	            m_dtFinishMin = today;
	            tomorrow = new DateTime(2050,12, 31);
	            m_dtFinishMax = tomorrow;

	            // フォーム表面テキスト
	            m_strTitle = strTitle;

	            // フォームロード中・ロード済のフラグ
	            m_blnFormInit = true;

	            // プロジェクタ情報
	            m_Data = data;

	            // 現在の有効プロジェクタのリスト
	            m_aryProjectors = new ArrayList();
        	}
			catch
			{
				base.Dispose(true);
				throw;
			}

        }

        /// <summary>
        /// Same setup as the other constructor, but m_strTitle is null, so the caption from the
        /// resources is kept.
        /// </summary>
        public FormScheduleEdit( CScheduleManager manager, EDITMODE mode, CPcCtlUtPro4Data data )
        {
        	try
        	{
	            InitializeComponent();

	            // スケジュールマネージャーを記憶
	            m_smScheduleManager = manager;

	            // 画面の編集モードを記憶
	            m_emMode = mode;
	
	            m_Resources = new CResourceAccess("PcCtlUtPro4Res");
	
	            // 開始日の最小値・最大値
	            DateTime	today = DateTime.Today; 
	            m_dtStartMin = today;
	            DateTime	tomorrow = new DateTime(2050, 12, 31);
	            m_dtStartMax = tomorrow;

	            // 終了日の最小値・最大値
	            today = DateTime.Today;
	            m_dtFinishMin = today;
	            tomorrow = new DateTime(2050, 12, 31);
	            m_dtFinishMax = tomorrow;

	            // フォーム表面テキスト
	            m_strTitle = null;

	            // フォームロード中・ロード済のフラグ
	            m_blnFormInit = true;

	            // プロジェクタ情報
	            m_Data = data;

	            // 現在の有効プロジェクタのリスト
	            m_aryProjectors = new ArrayList();
        	}
			catch
			{
				base.Dispose(true);
				throw;
			}
			
        }

        /// <summary>
        /// The resource accessor and designer components are released only on an explicit Dispose.
        /// The finally block makes sure the base form is disposed even if one of them throws.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			    try
			    {
                    if (m_Resources != null)
                    {
                        m_Resources.Dispose();
                    }

					if (components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					base.Dispose( disposing );
				}
			}
			else
			{
				base.Dispose( disposing );
			}
		}
        #endregion

        #region プロパティ
        /// <summary>
        /// A caller can set this before the dialog is shown; if it is still null on Load, f_Init
        /// creates an empty CScheduleData.
        /// </summary>
        public CScheduleData ScheduleData
        {
            get
            {
                return m_ScheduleData;
            }
            set
            {
                m_ScheduleData = value;
            }
        }

        public CPcCtlUtPro4Data ProjectorData
        {
            get
            {
                return m_Data;
            }
            set
            {
                m_Data = value;
            }
        }

        /// <summary>
        /// Read-only: the mode is fixed by the constructor. EM_ADD enforces the schedule limit per
        /// target, while EM_EDIT always allows entry.
        /// </summary>
        public EDITMODE Mode
        {
            get
            {
                return m_emMode;
            }
        }
        #endregion

        #region 列挙型・構造体
		// 編集モード
        public enum EDITMODE
        {
            EM_ADD,
            EM_EDIT
        };
		#endregion

        #region プライベート変数
		protected CResourceAccess	        m_Resources;
        protected DateTime				m_dtStartMin;
        protected DateTime				m_dtStartCurrent;
        protected DateTime				m_dtStartMax;
        protected DateTime				m_dtFinishMin;
        protected DateTime				m_dtFinishCurrent;
        protected DateTime				m_dtFinishMax;
        protected string	                m_strTitle;
        /// <summary>
        /// True from construction until FormScheduleEdit_Load finishes, and false afterwards.
        /// </summary>
        protected bool	                m_blnFormInit;
		protected CPcCtlUtPro4Data        m_Data;
		/// <summary>
		/// Enabled projector threads collected under the list mutex and bound as the data source of
		/// cmbTargetProjector.
		/// </summary>
		protected ArrayList				m_aryProjectors;
		protected EDITMODE		        m_emMode; // 編集モード
		protected CScheduleManager m_smScheduleManager;
        protected CScheduleData   m_ScheduleData;

        private System.ComponentModel.IContainer components;
        #endregion
    }
}
