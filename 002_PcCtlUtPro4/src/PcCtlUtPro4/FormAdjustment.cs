/*
 * Runs a dialog for adjusting a projector's picture and volume and, when the current profile
 * allows, its white balance, color temperature and 3D sync settings. The form sends no data
 * itself: it raises request events and reads results back from the shared m_ProjectorData. User
 * edits on sliders, radio buttons and the sync delay box reach f_SetGain. f_SetGain compares the
 * control with the value in m_ProjectorData, raises OnSetGainRequest, pushes an old/new pair onto
 * the undo stack and then raises OnGetGainRequest. f_UpdateParam copies ranges and current values
 * from m_ProjectorData back into the controls, but does nothing until f_CompleteGetGain has
 * cleared m_blnIsGettingGain. m_blnWaiting locks the controls while a request is pending, and
 * m_blnStopGainOut stops sending while f_UpdateParam rewrites controls; Undo and Redo replay
 * stored values through f_SetGain without adding entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    /// <summary>
    /// The form does no projector I/O of its own. Requests go out through the two events below, and
    /// results come back through m_ProjectorData. The host must assign that object through
    /// ProjectorData before the form loads, because FormAdjustment_Load and f_WaitingControl
    /// dereference it without checking for null.
    /// </summary>
    public class FormAdjustment : System.Windows.Forms.Form
    {
        /// <summary>
        /// Signature of OnGetGainRequest. intID is this form's m_intID. reqgItem names what to read
        /// back: RG_ALL or RG_ALL_WITH3D from f_GetGain, or the single item f_SetGain has just
        /// sent.
        /// </summary>
        public delegate void GetGainRequestDelegate(int intID, REQUESTED_GAIN reqgItem);
        /// <summary>
        /// Signature of OnSetGainRequest. intParam is the new value, taken from a slider or from
        /// the code of the checked radio button, e.g. 4 when the 9300K option is checked or 2 for
        /// the 1950us dark time option.
        /// </summary>
        public delegate void SetGainRequestDelegate(int intID, REQUESTED_GAIN reqgItem, int intParam);

        /// <summary>
        /// Starts with an empty delegate, so f_GetGain and f_SetGain can raise it without a null
        /// check even when the host has not subscribed.
        /// </summary>
        public event GetGainRequestDelegate OnGetGainRequest = delegate { };
        /// <summary>
        /// Uses the same empty-delegate start as OnGetGainRequest. It is raised only from
        /// f_SetGain, and only when the control holds a value different from the one in
        /// m_ProjectorData.
        /// </summary>
        public event SetGainRequestDelegate OnSetGainRequest = delegate { };

        //
        // Change gains
        //

        // The length of the Undo stack holding gain change datas.
        public const Int32 GAIN_CHANGE_UNDOSTACKS = 11;

        // Pattern of an integer value
        public const string ONLY_NUMERIC = "^[-]?[0-9]+$";

        /// <summary>
        /// Codes for the six color temperature options. f_SetGain sends the code of the checked
        /// button, and f_UpdateParam checks the button whose code equals
        /// ColorTemperature_3D.CurrentVal. f_Undo and f_Redo check the button matching a stored
        /// value. The codes run from 0 for 5000K up to 5 for 10500K.
        /// </summary>
        public enum _3D_COLOR_TEMP_VAL
        {
            CTEMP_VAL_10500K = 5,
            CTEMP_VAL_9300K = 4,
            CTEMP_VAL_8500K = 3,
            CTEMP_VAL_7800K = 2,
            CTEMP_VAL_6500K = 1,
            CTEMP_VAL_5000K = 0
        }

        /// <summary>
        /// Codes for the three dark time options, used the same way as the color temperature codes.
        /// f_UpdateDefaultValueView highlights only the option with code 2.
        /// </summary>
        public enum _3D_DARK_TIME_VAL
        {
            DTIME_VAL_1950US = 2,
            DTIME_VAL_1300US = 1,
            DTIME_VAL_650US = 0
        }

        /// <summary>
        /// Codes for the sync invert pair. f_UpdateDefaultValueView highlights the OFF option (code
        /// 0) when it is the current value and the item is adjustable.
        /// </summary>
        public enum _3D_SYNC_INVERT_VAL
        {
            ON = 1,
            OFF = 0
        }

        /// <summary>
        /// Codes for the sync reference pair. f_UpdateDefaultValueView highlights the INTERNAL
        /// option (code 0) when it is the current value and the item is adjustable.
        /// </summary>
        public enum _3D_SYNC_REFERENCE_VAL
        {
            EXTERNAL = 1,
            INTERNAL = 0
        }

        /// <summary>
        /// Item selector passed in both request events. RG_ALL and RG_ALL_WITH3D are sent only by
        /// f_GetGain for a full read. f_SetGain has no case for them and drops them in its default
        /// branch, which is also where f_Undo and f_Redo end up when the stack returns nothing.
        /// </summary>
        public enum REQUESTED_GAIN
        {
            /// <summary>
            /// Has the value 0, so a new REQUESTED_GAIN() equals RG_ALL. f_Undo and f_Redo start
            /// rgItem from this value.
            /// </summary>
            RG_ALL = 0,
            RG_BRIGHTNESS = 1,
            RG_CONTRAST = 2,
            RG_COLOR = 3,
            RG_HUE = 4,
            RG_SHARPNESS = 5,
            RG_VOLUME = 6,
            /// <summary>
            /// Sent by f_GetGain instead of RG_ALL when m_Support3D is true.
            /// </summary>
            RG_ALL_WITH3D = 7,
            /// <summary>
            /// Items 8 to 18 are handled by f_SetGain only when m_Support3D is true. Otherwise it
            /// clears m_blnIsGettingGain and returns without sending anything.
            /// </summary>
            RG_WHTBAL_BRIGHTNESS_R = 8,
            RG_WHTBAL_BRIGHTNESS_G = 9,
            RG_WHTBAL_BRIGHTNESS_B = 10,
            RG_WHTBAL_CONTRAST_R = 11,
            RG_WHTBAL_CONTRAST_G = 12,
            RG_WHTBAL_CONTRAST_B = 13,
            RG_COLOR_TEMPERATURE = 14,
            RG_3D_DARK_TIME = 15,
            RG_3D_SYNC_INVERT = 16,
            RG_3D_SYNC_DELAY = 17,
            RG_3D_SYNC_REFERENCE = 18
        }

        /// <summary>
        /// Binder to ProjectorData
        /// </summary>
        protected PJData.CProjectorDataThread m_ProjectorData;
        /// <summary>
        /// Shared data object. f_SetGain reads current values from it to decide whether to send,
        /// and f_UpdateParam copies its ranges and current values into the controls. It must be
        /// assigned before the form loads.
        /// </summary>
        public PJData.CProjectorDataThread ProjectorData
        {
            set
            {
                this.m_ProjectorData = value;
            }

            get
            {
                return this.m_ProjectorData;
            }
        }

        /// <summary>
        /// Undo stack holding old gains when changing
        /// </summary>
        protected CommonLib.CUndoStack m_UndoStack;

        /// <summary>
        /// ID from main form
        /// </summary>
        protected int m_intID;
        /// <summary>
        /// Passed unchanged as the first argument of both request events. The form does not use it
        /// for anything else.
        /// </summary>
        public int ID
        {
            get
            {
                return this.m_intID;
            }

            set
            {
                this.m_intID = value;
            }
        }

        /// <summary>
        /// True if waiting for completion of setting information to the projector
        /// </summary>
        protected bool m_blnWaiting;

        /// <summary>
        /// True for 3D setting
        /// </summary>
        protected bool m_Support3D;

        /// <summary>
        /// True to stop sending gain information
        /// </summary>
        protected bool m_blnStopGainOut;

        /// <summary>
        /// True if getting gain values
        /// </summary>
        protected bool m_blnIsGettingGain;

        /// <summary>
        /// String resources
        /// </summary>
        protected CommonLib.CResourceAccess m_Resources;

        /// <summary>
        /// Holds the Undo and Redo shortcut items. Their Click events go to btnUndo_Click and
        /// btnRedo_Click. f_UpdateButtons copies the buttons' Enabled state onto the items, so a
        /// shortcut is available exactly when its button is.
        /// </summary>
        private System.Windows.Forms.MenuStrip mnuAdjustmentShortcut;
        private System.Windows.Forms.ToolStripMenuItem mnuAdjustmentShortcutUndo;
        private System.Windows.Forms.ToolStripMenuItem mnuAdjustmentShortcutRedo;
        /// <summary>
        /// FormAdjustment_Load removes the white balance, color temperature and 3D pages when the
        /// profile has no 3D adjustment, leaving only tpgBasic.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tpgBasic;
        /// <summary>
        /// Unlike the other sliders, its designer range starts at 0 and runs to 64. f_UpdateParam
        /// replaces the range with VolumeMin and VolumeMax when the profile enables volume.
        /// </summary>
        private System.Windows.Forms.HScrollBar hscrollVolume;
        private System.Windows.Forms.HScrollBar hscrollSharpness;
        private System.Windows.Forms.HScrollBar hscrollHue;
        private System.Windows.Forms.HScrollBar hscrollColor;
        private System.Windows.Forms.HScrollBar hscrollContrast;
        private System.Windows.Forms.HScrollBar hscrollBrightness;
        private System.Windows.Forms.Label lblParamVolume;
        private System.Windows.Forms.Label lblParamSharpness;
        private System.Windows.Forms.Label lblParamHue;
        private System.Windows.Forms.Label lblParamColor;
        private System.Windows.Forms.Label lblParamContrast;
        private System.Windows.Forms.Label lblParamBrightness;
        private System.Windows.Forms.Label lblVolume;
        private System.Windows.Forms.Label lblSharpness;
        private System.Windows.Forms.Label lblHue;
        private System.Windows.Forms.Label lblColor;
        private System.Windows.Forms.Label lblContrast;
        private System.Windows.Forms.Label lblBrightness;
        private System.Windows.Forms.TabPage tpgWhtBal;
        private System.Windows.Forms.HScrollBar hsbBrightnessB;
        private System.Windows.Forms.Label lblValBrightnessB;
        private System.Windows.Forms.Label lblContrastB;
        private System.Windows.Forms.HScrollBar hsbBrightnessG;
        private System.Windows.Forms.Label lblValBrightnessG;
        private System.Windows.Forms.Label lblContrastG;
        private System.Windows.Forms.HScrollBar hsbBrightnessR;
        private System.Windows.Forms.Label lblValBrightnessR;
        private System.Windows.Forms.Label lblContrastR;
        private System.Windows.Forms.HScrollBar hsbContrastB;
        private System.Windows.Forms.Label lblValContrastB;
        private System.Windows.Forms.Label lblBrightnessB;
        private System.Windows.Forms.HScrollBar hsbContrastG;
        private System.Windows.Forms.Label lblValContrastG;
        private System.Windows.Forms.Label lblBrightnessG;
        private System.Windows.Forms.HScrollBar hsbContrastR;
        private System.Windows.Forms.Label lblValContrastR;
        private System.Windows.Forms.Label lblBrightnessR;
        private System.Windows.Forms.TabPage tpgColTemp;
        private System.Windows.Forms.RadioButton optColTemp10500K;
        private System.Windows.Forms.RadioButton optColTemp9300K;
        private System.Windows.Forms.RadioButton optColTemp8500K;
        private System.Windows.Forms.RadioButton optColTemp7800K;
        private System.Windows.Forms.RadioButton optColTemp6500K;
        private System.Windows.Forms.RadioButton optColTemp5000K;
        private System.Windows.Forms.TabPage tpg3D;
        private System.Windows.Forms.GroupBox grpSyncReference;
        private System.Windows.Forms.RadioButton optSyncRefExternal;
        private System.Windows.Forms.RadioButton optSyncRefInternal;
        private System.Windows.Forms.GroupBox grpSyncDelay;
        /// <summary>
        /// Text mirror of hsbSyncDelay. Typing is filtered by txtValSyncDelay_TextChangedSub and
        /// clamped by txtValSyncDelay_TextChanged. The value is sent to the projector only when
        /// Enter is pressed.
        /// </summary>
        private System.Windows.Forms.TextBox txtValSyncDelay;
        /// <summary>
        /// The only 3D slider with a text mirror. Its Value is what f_SetGain sends for
        /// RG_3D_SYNC_DELAY, regardless of the text.
        /// </summary>
        private System.Windows.Forms.HScrollBar hsbSyncDelay;
        private System.Windows.Forms.GroupBox grpSyncInvert;
        private System.Windows.Forms.RadioButton optSyncInvertOn;
        private System.Windows.Forms.RadioButton optSyncInvertOff;
        private System.Windows.Forms.GroupBox grpDarkTime;
        private System.Windows.Forms.RadioButton optDarkTime1950us;
        private System.Windows.Forms.RadioButton optDarkTime1300us;
        private System.Windows.Forms.RadioButton optDarkTime650us;

        public CDataThread m_DataThread;

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnRedo;
        private System.Windows.Forms.Button btnUndo;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Constructor
        /// </summary>
        public FormAdjustment()
        {
            // Becomes true only after every step below has run. The finally block uses it to tell
            // a failed construction from a normal one without catching the exception.
            bool blnCompleted = false;
            try
            {

                // Creates and wires every control. It must run before the shortcut loop, which
                // needs the items already added to mnuAdjustmentShortcut.
                InitializeComponent();
                // Mono registers a shortcut only when it changes on an item that has its parent.
                foreach (ToolStripMenuItem item in new ToolStripMenuItem[] { mnuAdjustmentShortcutUndo, mnuAdjustmentShortcutRedo })
                {
                    // Setting None and then the saved keys produces a real change on an item that
                    // already has its parent strip. Assigning the same value again on its own
                    // would not be a change.
                    Keys keys = item.ShortcutKeys;
                    item.ShortcutKeys = Keys.None;
                    item.ShortcutKeys = keys;
                }

                // The form starts idle: no request pending, gain output allowed and no read
                // pending.
                this.m_blnWaiting = false;
                this.m_blnStopGainOut = false;
                this.m_blnIsGettingGain = false;
                // Undo history for gain changes, created with GAIN_CHANGE_UNDOSTACKS (11) as its
                // size argument. f_SetGain adds to it, and f_Undo and f_Redo walk it.
                this.m_UndoStack = new CommonLib.CUndoStack(GAIN_CHANGE_UNDOSTACKS);
                // Resource reader that f_UpdateParam uses for the window title. It is disposed in
                // Dispose_Every_Object.
                this.m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res");

                // Cleared here; FormAdjustment_Load decides the real value from the current
                // profile.
                this.m_Support3D = false;

                blnCompleted = true;
            }
            finally
            {
                // Reached only when an exception escaped the try block. The base form is disposed,
                // and the exception then continues to the caller.
                if (!blnCompleted)
                {
                    // Calls the base class Dispose, not this class's override.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Dispose process
        /// </summary>
        /// <remarks>
        /// Since disposers are called serially only after Dispose, there is a possibility that an exception may occur.
        /// And since it uses IDispose in several places, release up to several middles when you do not finish releasing.
        /// </remarks>
        private void Dispose_Every_Object()
        {
            // Controls operating with string resource
            if (this.m_Resources != null) this.m_Resources.Dispose();

            // In case of exception, it is possible to have the component being NULL
            // (member "components" is not generate on the source using control editor)
            if (this.components != null) this.components.Dispose();

            // Undo stack
            if (this.m_UndoStack != null) this.m_UndoStack.Dispose();
        }

        /// <summary>
        /// Release resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true when called through Dispose() and false from the finalizer.
            // Managed members are released only in the first case.
            if (disposing)
            {
                try
                {
                    // May throw part way through. The finally block below still disposes the base
                    // form.
                    Dispose_Every_Object();
                }
                finally
                {
                    // Runs even if Dispose_Every_Object throws, so the base form's own resources
                    // are released in both cases.
                    base.Dispose(true);
                }
            }
            else
            {
                // Finalizer path: only the base class cleans up, and this class's managed members
                // are not touched.
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Creates every control, applies localized text and layout from the form's resources, and
        /// wires the handlers. Each slider gets MouseCaptureChanged and KeyUp handlers that send,
        /// plus a ValueChanged handler that updates its label. Each radio group shares one Click
        /// handler, and the text box gets TextChanged, Leave and KeyPress handlers. The ranges set
        /// here (-31..31, and 0..64 for volume) are replaced by f_UpdateParam once data arrives.
        /// btnExit doubles as the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdjustment));
            this.btnExit = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnRedo = new System.Windows.Forms.Button();
            this.btnUndo = new System.Windows.Forms.Button();
            this.mnuAdjustmentShortcut = new System.Windows.Forms.MenuStrip();
            this.mnuAdjustmentShortcutUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAdjustmentShortcutRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpgBasic = new System.Windows.Forms.TabPage();
            this.hscrollVolume = new System.Windows.Forms.HScrollBar();
            this.hscrollSharpness = new System.Windows.Forms.HScrollBar();
            this.hscrollHue = new System.Windows.Forms.HScrollBar();
            this.hscrollColor = new System.Windows.Forms.HScrollBar();
            this.hscrollContrast = new System.Windows.Forms.HScrollBar();
            this.hscrollBrightness = new System.Windows.Forms.HScrollBar();
            this.lblParamVolume = new System.Windows.Forms.Label();
            this.lblParamSharpness = new System.Windows.Forms.Label();
            this.lblParamHue = new System.Windows.Forms.Label();
            this.lblParamColor = new System.Windows.Forms.Label();
            this.lblParamContrast = new System.Windows.Forms.Label();
            this.lblParamBrightness = new System.Windows.Forms.Label();
            this.lblVolume = new System.Windows.Forms.Label();
            this.lblSharpness = new System.Windows.Forms.Label();
            this.lblHue = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.lblContrast = new System.Windows.Forms.Label();
            this.lblBrightness = new System.Windows.Forms.Label();
            this.tpgWhtBal = new System.Windows.Forms.TabPage();
            this.hsbBrightnessB = new System.Windows.Forms.HScrollBar();
            this.lblValBrightnessB = new System.Windows.Forms.Label();
            this.lblContrastB = new System.Windows.Forms.Label();
            this.hsbBrightnessG = new System.Windows.Forms.HScrollBar();
            this.lblValBrightnessG = new System.Windows.Forms.Label();
            this.lblContrastG = new System.Windows.Forms.Label();
            this.hsbBrightnessR = new System.Windows.Forms.HScrollBar();
            this.lblValBrightnessR = new System.Windows.Forms.Label();
            this.lblContrastR = new System.Windows.Forms.Label();
            this.hsbContrastB = new System.Windows.Forms.HScrollBar();
            this.lblValContrastB = new System.Windows.Forms.Label();
            this.lblBrightnessB = new System.Windows.Forms.Label();
            this.hsbContrastG = new System.Windows.Forms.HScrollBar();
            this.lblValContrastG = new System.Windows.Forms.Label();
            this.lblBrightnessG = new System.Windows.Forms.Label();
            this.hsbContrastR = new System.Windows.Forms.HScrollBar();
            this.lblValContrastR = new System.Windows.Forms.Label();
            this.lblBrightnessR = new System.Windows.Forms.Label();
            this.tpgColTemp = new System.Windows.Forms.TabPage();
            this.optColTemp10500K = new System.Windows.Forms.RadioButton();
            this.optColTemp9300K = new System.Windows.Forms.RadioButton();
            this.optColTemp8500K = new System.Windows.Forms.RadioButton();
            this.optColTemp7800K = new System.Windows.Forms.RadioButton();
            this.optColTemp6500K = new System.Windows.Forms.RadioButton();
            this.optColTemp5000K = new System.Windows.Forms.RadioButton();
            this.tpg3D = new System.Windows.Forms.TabPage();
            this.grpSyncReference = new System.Windows.Forms.GroupBox();
            this.optSyncRefExternal = new System.Windows.Forms.RadioButton();
            this.optSyncRefInternal = new System.Windows.Forms.RadioButton();
            this.grpSyncDelay = new System.Windows.Forms.GroupBox();
            this.txtValSyncDelay = new System.Windows.Forms.TextBox();
            this.hsbSyncDelay = new System.Windows.Forms.HScrollBar();
            this.grpSyncInvert = new System.Windows.Forms.GroupBox();
            this.optSyncInvertOn = new System.Windows.Forms.RadioButton();
            this.optSyncInvertOff = new System.Windows.Forms.RadioButton();
            this.grpDarkTime = new System.Windows.Forms.GroupBox();
            this.optDarkTime1950us = new System.Windows.Forms.RadioButton();
            this.optDarkTime1300us = new System.Windows.Forms.RadioButton();
            this.optDarkTime650us = new System.Windows.Forms.RadioButton();
            this.mnuAdjustmentShortcut.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tpgBasic.SuspendLayout();
            this.tpgWhtBal.SuspendLayout();
            this.tpgColTemp.SuspendLayout();
            this.tpg3D.SuspendLayout();
            this.grpSyncReference.SuspendLayout();
            this.grpSyncDelay.SuspendLayout();
            this.grpSyncInvert.SuspendLayout();
            this.grpDarkTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.AccessibleDescription = null;
            this.btnExit.AccessibleName = null;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.BackgroundImage = null;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Font = null;
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleDescription = null;
            this.btnRefresh.AccessibleName = null;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.BackgroundImage = null;
            this.btnRefresh.Font = null;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.AccessibleDescription = null;
            this.btnRedo.AccessibleName = null;
            resources.ApplyResources(this.btnRedo, "btnRedo");
            this.btnRedo.BackgroundImage = null;
            this.btnRedo.Font = null;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.UseVisualStyleBackColor = true;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // btnUndo
            // 
            this.btnUndo.AccessibleDescription = null;
            this.btnUndo.AccessibleName = null;
            resources.ApplyResources(this.btnUndo, "btnUndo");
            this.btnUndo.BackgroundImage = null;
            this.btnUndo.Font = null;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // mnuAdjustmentShortcut
            // 
            this.mnuAdjustmentShortcut.AccessibleDescription = null;
            this.mnuAdjustmentShortcut.AccessibleName = null;
            resources.ApplyResources(this.mnuAdjustmentShortcut, "mnuAdjustmentShortcut");
            this.mnuAdjustmentShortcut.BackgroundImage = null;
            this.mnuAdjustmentShortcut.Font = null;
            this.mnuAdjustmentShortcut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAdjustmentShortcutUndo,
            this.mnuAdjustmentShortcutRedo});
            this.mnuAdjustmentShortcut.Name = "mnuAdjustmentShortcut";
            // 
            // mnuAdjustmentShortcutUndo
            // 
            this.mnuAdjustmentShortcutUndo.AccessibleDescription = null;
            this.mnuAdjustmentShortcutUndo.AccessibleName = null;
            resources.ApplyResources(this.mnuAdjustmentShortcutUndo, "mnuAdjustmentShortcutUndo");
            this.mnuAdjustmentShortcutUndo.BackgroundImage = null;
            this.mnuAdjustmentShortcutUndo.Name = "mnuAdjustmentShortcutUndo";
            this.mnuAdjustmentShortcutUndo.ShortcutKeyDisplayString = null;
            this.mnuAdjustmentShortcutUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // mnuAdjustmentShortcutRedo
            // 
            this.mnuAdjustmentShortcutRedo.AccessibleDescription = null;
            this.mnuAdjustmentShortcutRedo.AccessibleName = null;
            resources.ApplyResources(this.mnuAdjustmentShortcutRedo, "mnuAdjustmentShortcutRedo");
            this.mnuAdjustmentShortcutRedo.BackgroundImage = null;
            this.mnuAdjustmentShortcutRedo.Name = "mnuAdjustmentShortcutRedo";
            this.mnuAdjustmentShortcutRedo.ShortcutKeyDisplayString = null;
            this.mnuAdjustmentShortcutRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // tabControl
            // 
            this.tabControl.AccessibleDescription = null;
            this.tabControl.AccessibleName = null;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackgroundImage = null;
            this.tabControl.Controls.Add(this.tpgBasic);
            this.tabControl.Controls.Add(this.tpgWhtBal);
            this.tabControl.Controls.Add(this.tpgColTemp);
            this.tabControl.Controls.Add(this.tpg3D);
            this.tabControl.Font = null;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tpgBasic
            // 
            this.tpgBasic.AccessibleDescription = null;
            this.tpgBasic.AccessibleName = null;
            resources.ApplyResources(this.tpgBasic, "tpgBasic");
            this.tpgBasic.BackgroundImage = null;
            this.tpgBasic.Controls.Add(this.hscrollVolume);
            this.tpgBasic.Controls.Add(this.hscrollSharpness);
            this.tpgBasic.Controls.Add(this.hscrollHue);
            this.tpgBasic.Controls.Add(this.hscrollColor);
            this.tpgBasic.Controls.Add(this.hscrollContrast);
            this.tpgBasic.Controls.Add(this.hscrollBrightness);
            this.tpgBasic.Controls.Add(this.lblParamVolume);
            this.tpgBasic.Controls.Add(this.lblParamSharpness);
            this.tpgBasic.Controls.Add(this.lblParamHue);
            this.tpgBasic.Controls.Add(this.lblParamColor);
            this.tpgBasic.Controls.Add(this.lblParamContrast);
            this.tpgBasic.Controls.Add(this.lblParamBrightness);
            this.tpgBasic.Controls.Add(this.lblVolume);
            this.tpgBasic.Controls.Add(this.lblSharpness);
            this.tpgBasic.Controls.Add(this.lblHue);
            this.tpgBasic.Controls.Add(this.lblColor);
            this.tpgBasic.Controls.Add(this.lblContrast);
            this.tpgBasic.Controls.Add(this.lblBrightness);
            this.tpgBasic.Font = null;
            this.tpgBasic.Name = "tpgBasic";
            this.tpgBasic.UseVisualStyleBackColor = true;
            // 
            // hscrollVolume
            // 
            this.hscrollVolume.AccessibleDescription = null;
            this.hscrollVolume.AccessibleName = null;
            resources.ApplyResources(this.hscrollVolume, "hscrollVolume");
            this.hscrollVolume.BackgroundImage = null;
            this.hscrollVolume.Font = null;
            this.hscrollVolume.LargeChange = 1;
            this.hscrollVolume.Maximum = 64;
            this.hscrollVolume.Name = "hscrollVolume";
            this.hscrollVolume.TabStop = true;
            this.hscrollVolume.MouseCaptureChanged += new System.EventHandler(this.hscrollVolume_MouseCaptureChanged);
            this.hscrollVolume.ValueChanged += new System.EventHandler(this.hscrollVolume_ValueChanged);
            this.hscrollVolume.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollVolume_KeyUp);
            // 
            // hscrollSharpness
            // 
            this.hscrollSharpness.AccessibleDescription = null;
            this.hscrollSharpness.AccessibleName = null;
            resources.ApplyResources(this.hscrollSharpness, "hscrollSharpness");
            this.hscrollSharpness.BackgroundImage = null;
            this.hscrollSharpness.Font = null;
            this.hscrollSharpness.LargeChange = 1;
            this.hscrollSharpness.Maximum = 31;
            this.hscrollSharpness.Minimum = -31;
            this.hscrollSharpness.Name = "hscrollSharpness";
            this.hscrollSharpness.TabStop = true;
            this.hscrollSharpness.MouseCaptureChanged += new System.EventHandler(this.hscrollSharpness_MouseCaptureChanged);
            this.hscrollSharpness.ValueChanged += new System.EventHandler(this.hscrollSharpness_ValueChanged);
            this.hscrollSharpness.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollSharpness_KeyUp);
            // 
            // hscrollHue
            // 
            this.hscrollHue.AccessibleDescription = null;
            this.hscrollHue.AccessibleName = null;
            resources.ApplyResources(this.hscrollHue, "hscrollHue");
            this.hscrollHue.BackgroundImage = null;
            this.hscrollHue.Font = null;
            this.hscrollHue.LargeChange = 1;
            this.hscrollHue.Maximum = 31;
            this.hscrollHue.Minimum = -31;
            this.hscrollHue.Name = "hscrollHue";
            this.hscrollHue.TabStop = true;
            this.hscrollHue.MouseCaptureChanged += new System.EventHandler(this.hscrollHue_MouseCaptureChanged);
            this.hscrollHue.ValueChanged += new System.EventHandler(this.hscrollHue_ValueChanged);
            this.hscrollHue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollHue_KeyUp);
            // 
            // hscrollColor
            // 
            this.hscrollColor.AccessibleDescription = null;
            this.hscrollColor.AccessibleName = null;
            resources.ApplyResources(this.hscrollColor, "hscrollColor");
            this.hscrollColor.BackgroundImage = null;
            this.hscrollColor.Font = null;
            this.hscrollColor.LargeChange = 1;
            this.hscrollColor.Maximum = 31;
            this.hscrollColor.Minimum = -31;
            this.hscrollColor.Name = "hscrollColor";
            this.hscrollColor.TabStop = true;
            this.hscrollColor.MouseCaptureChanged += new System.EventHandler(this.hscrollColor_MouseCaptureChanged);
            this.hscrollColor.ValueChanged += new System.EventHandler(this.hscrollColor_ValueChanged);
            this.hscrollColor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollColor_KeyUp);
            // 
            // hscrollContrast
            // 
            this.hscrollContrast.AccessibleDescription = null;
            this.hscrollContrast.AccessibleName = null;
            resources.ApplyResources(this.hscrollContrast, "hscrollContrast");
            this.hscrollContrast.BackgroundImage = null;
            this.hscrollContrast.Font = null;
            this.hscrollContrast.LargeChange = 1;
            this.hscrollContrast.Maximum = 31;
            this.hscrollContrast.Minimum = -31;
            this.hscrollContrast.Name = "hscrollContrast";
            this.hscrollContrast.TabStop = true;
            this.hscrollContrast.MouseCaptureChanged += new System.EventHandler(this.hscrollContrast_MouseCaptureChanged);
            this.hscrollContrast.ValueChanged += new System.EventHandler(this.hscrollContrast_ValueChanged);
            this.hscrollContrast.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollContrast_KeyUp);
            // 
            // hscrollBrightness
            // 
            this.hscrollBrightness.AccessibleDescription = null;
            this.hscrollBrightness.AccessibleName = null;
            resources.ApplyResources(this.hscrollBrightness, "hscrollBrightness");
            this.hscrollBrightness.BackgroundImage = null;
            this.hscrollBrightness.Font = null;
            this.hscrollBrightness.LargeChange = 1;
            this.hscrollBrightness.Maximum = 31;
            this.hscrollBrightness.Minimum = -31;
            this.hscrollBrightness.Name = "hscrollBrightness";
            this.hscrollBrightness.TabStop = true;
            this.hscrollBrightness.MouseCaptureChanged += new System.EventHandler(this.hscrollBrightness_MouseCaptureChanged);
            this.hscrollBrightness.ValueChanged += new System.EventHandler(this.hscrollBrightness_ValueChanged);
            this.hscrollBrightness.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollBrightness_KeyUp);
            // 
            // lblParamVolume
            // 
            this.lblParamVolume.AccessibleDescription = null;
            this.lblParamVolume.AccessibleName = null;
            resources.ApplyResources(this.lblParamVolume, "lblParamVolume");
            this.lblParamVolume.Font = null;
            this.lblParamVolume.Name = "lblParamVolume";
            // 
            // lblParamSharpness
            // 
            this.lblParamSharpness.AccessibleDescription = null;
            this.lblParamSharpness.AccessibleName = null;
            resources.ApplyResources(this.lblParamSharpness, "lblParamSharpness");
            this.lblParamSharpness.Font = null;
            this.lblParamSharpness.Name = "lblParamSharpness";
            // 
            // lblParamHue
            // 
            this.lblParamHue.AccessibleDescription = null;
            this.lblParamHue.AccessibleName = null;
            resources.ApplyResources(this.lblParamHue, "lblParamHue");
            this.lblParamHue.Font = null;
            this.lblParamHue.Name = "lblParamHue";
            // 
            // lblParamColor
            // 
            this.lblParamColor.AccessibleDescription = null;
            this.lblParamColor.AccessibleName = null;
            resources.ApplyResources(this.lblParamColor, "lblParamColor");
            this.lblParamColor.Font = null;
            this.lblParamColor.Name = "lblParamColor";
            // 
            // lblParamContrast
            // 
            this.lblParamContrast.AccessibleDescription = null;
            this.lblParamContrast.AccessibleName = null;
            resources.ApplyResources(this.lblParamContrast, "lblParamContrast");
            this.lblParamContrast.Font = null;
            this.lblParamContrast.Name = "lblParamContrast";
            // 
            // lblParamBrightness
            // 
            this.lblParamBrightness.AccessibleDescription = null;
            this.lblParamBrightness.AccessibleName = null;
            resources.ApplyResources(this.lblParamBrightness, "lblParamBrightness");
            this.lblParamBrightness.Font = null;
            this.lblParamBrightness.Name = "lblParamBrightness";
            // 
            // lblVolume
            // 
            this.lblVolume.AccessibleDescription = null;
            this.lblVolume.AccessibleName = null;
            resources.ApplyResources(this.lblVolume, "lblVolume");
            this.lblVolume.Font = null;
            this.lblVolume.Name = "lblVolume";
            // 
            // lblSharpness
            // 
            this.lblSharpness.AccessibleDescription = null;
            this.lblSharpness.AccessibleName = null;
            resources.ApplyResources(this.lblSharpness, "lblSharpness");
            this.lblSharpness.Font = null;
            this.lblSharpness.Name = "lblSharpness";
            // 
            // lblHue
            // 
            this.lblHue.AccessibleDescription = null;
            this.lblHue.AccessibleName = null;
            resources.ApplyResources(this.lblHue, "lblHue");
            this.lblHue.Font = null;
            this.lblHue.Name = "lblHue";
            // 
            // lblColor
            // 
            this.lblColor.AccessibleDescription = null;
            this.lblColor.AccessibleName = null;
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Font = null;
            this.lblColor.Name = "lblColor";
            // 
            // lblContrast
            // 
            this.lblContrast.AccessibleDescription = null;
            this.lblContrast.AccessibleName = null;
            resources.ApplyResources(this.lblContrast, "lblContrast");
            this.lblContrast.Font = null;
            this.lblContrast.Name = "lblContrast";
            // 
            // lblBrightness
            // 
            this.lblBrightness.AccessibleDescription = null;
            this.lblBrightness.AccessibleName = null;
            resources.ApplyResources(this.lblBrightness, "lblBrightness");
            this.lblBrightness.Font = null;
            this.lblBrightness.Name = "lblBrightness";
            // 
            // tpgWhtBal
            // 
            this.tpgWhtBal.AccessibleDescription = null;
            this.tpgWhtBal.AccessibleName = null;
            resources.ApplyResources(this.tpgWhtBal, "tpgWhtBal");
            this.tpgWhtBal.BackgroundImage = null;
            this.tpgWhtBal.Controls.Add(this.hsbBrightnessB);
            this.tpgWhtBal.Controls.Add(this.lblValBrightnessB);
            this.tpgWhtBal.Controls.Add(this.lblContrastB);
            this.tpgWhtBal.Controls.Add(this.hsbBrightnessG);
            this.tpgWhtBal.Controls.Add(this.lblValBrightnessG);
            this.tpgWhtBal.Controls.Add(this.lblContrastG);
            this.tpgWhtBal.Controls.Add(this.hsbBrightnessR);
            this.tpgWhtBal.Controls.Add(this.lblValBrightnessR);
            this.tpgWhtBal.Controls.Add(this.lblContrastR);
            this.tpgWhtBal.Controls.Add(this.hsbContrastB);
            this.tpgWhtBal.Controls.Add(this.lblValContrastB);
            this.tpgWhtBal.Controls.Add(this.lblBrightnessB);
            this.tpgWhtBal.Controls.Add(this.hsbContrastG);
            this.tpgWhtBal.Controls.Add(this.lblValContrastG);
            this.tpgWhtBal.Controls.Add(this.lblBrightnessG);
            this.tpgWhtBal.Controls.Add(this.hsbContrastR);
            this.tpgWhtBal.Controls.Add(this.lblValContrastR);
            this.tpgWhtBal.Controls.Add(this.lblBrightnessR);
            this.tpgWhtBal.Font = null;
            this.tpgWhtBal.Name = "tpgWhtBal";
            this.tpgWhtBal.UseVisualStyleBackColor = true;
            // 
            // hsbBrightnessB
            // 
            this.hsbBrightnessB.AccessibleDescription = null;
            this.hsbBrightnessB.AccessibleName = null;
            resources.ApplyResources(this.hsbBrightnessB, "hsbBrightnessB");
            this.hsbBrightnessB.BackgroundImage = null;
            this.hsbBrightnessB.Font = null;
            this.hsbBrightnessB.LargeChange = 1;
            this.hsbBrightnessB.Maximum = 31;
            this.hsbBrightnessB.Minimum = -31;
            this.hsbBrightnessB.Name = "hsbBrightnessB";
            this.hsbBrightnessB.TabStop = true;
            this.hsbBrightnessB.MouseCaptureChanged += new System.EventHandler(this.hsbBrightnessB_MouseCaptureChanged);
            this.hsbBrightnessB.ValueChanged += new System.EventHandler(this.hsbBrightnessB_ValueChanged);
            this.hsbBrightnessB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbBrightnessB_KeyUp);
            // 
            // lblValBrightnessB
            // 
            this.lblValBrightnessB.AccessibleDescription = null;
            this.lblValBrightnessB.AccessibleName = null;
            resources.ApplyResources(this.lblValBrightnessB, "lblValBrightnessB");
            this.lblValBrightnessB.Font = null;
            this.lblValBrightnessB.Name = "lblValBrightnessB";
            // 
            // lblContrastB
            // 
            this.lblContrastB.AccessibleDescription = null;
            this.lblContrastB.AccessibleName = null;
            resources.ApplyResources(this.lblContrastB, "lblContrastB");
            this.lblContrastB.Font = null;
            this.lblContrastB.Name = "lblContrastB";
            // 
            // hsbBrightnessG
            // 
            this.hsbBrightnessG.AccessibleDescription = null;
            this.hsbBrightnessG.AccessibleName = null;
            resources.ApplyResources(this.hsbBrightnessG, "hsbBrightnessG");
            this.hsbBrightnessG.BackgroundImage = null;
            this.hsbBrightnessG.Font = null;
            this.hsbBrightnessG.LargeChange = 1;
            this.hsbBrightnessG.Maximum = 31;
            this.hsbBrightnessG.Minimum = -31;
            this.hsbBrightnessG.Name = "hsbBrightnessG";
            this.hsbBrightnessG.TabStop = true;
            this.hsbBrightnessG.MouseCaptureChanged += new System.EventHandler(this.hsbBrightnessG_MouseCaptureChanged);
            this.hsbBrightnessG.ValueChanged += new System.EventHandler(this.hsbBrightnessG_ValueChanged);
            this.hsbBrightnessG.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbBrightnessG_KeyUp);
            // 
            // lblValBrightnessG
            // 
            this.lblValBrightnessG.AccessibleDescription = null;
            this.lblValBrightnessG.AccessibleName = null;
            resources.ApplyResources(this.lblValBrightnessG, "lblValBrightnessG");
            this.lblValBrightnessG.Font = null;
            this.lblValBrightnessG.Name = "lblValBrightnessG";
            // 
            // lblContrastG
            // 
            this.lblContrastG.AccessibleDescription = null;
            this.lblContrastG.AccessibleName = null;
            resources.ApplyResources(this.lblContrastG, "lblContrastG");
            this.lblContrastG.Font = null;
            this.lblContrastG.Name = "lblContrastG";
            // 
            // hsbBrightnessR
            // 
            this.hsbBrightnessR.AccessibleDescription = null;
            this.hsbBrightnessR.AccessibleName = null;
            resources.ApplyResources(this.hsbBrightnessR, "hsbBrightnessR");
            this.hsbBrightnessR.BackgroundImage = null;
            this.hsbBrightnessR.Font = null;
            this.hsbBrightnessR.LargeChange = 1;
            this.hsbBrightnessR.Maximum = 31;
            this.hsbBrightnessR.Minimum = -31;
            this.hsbBrightnessR.Name = "hsbBrightnessR";
            this.hsbBrightnessR.TabStop = true;
            this.hsbBrightnessR.MouseCaptureChanged += new System.EventHandler(this.hsbBrightnessR_MouseCaptureChanged);
            this.hsbBrightnessR.ValueChanged += new System.EventHandler(this.hsbBrightnessR_ValueChanged);
            this.hsbBrightnessR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbBrightnessR_KeyUp);
            // 
            // lblValBrightnessR
            // 
            this.lblValBrightnessR.AccessibleDescription = null;
            this.lblValBrightnessR.AccessibleName = null;
            resources.ApplyResources(this.lblValBrightnessR, "lblValBrightnessR");
            this.lblValBrightnessR.Font = null;
            this.lblValBrightnessR.Name = "lblValBrightnessR";
            // 
            // lblContrastR
            // 
            this.lblContrastR.AccessibleDescription = null;
            this.lblContrastR.AccessibleName = null;
            resources.ApplyResources(this.lblContrastR, "lblContrastR");
            this.lblContrastR.Font = null;
            this.lblContrastR.Name = "lblContrastR";
            // 
            // hsbContrastB
            // 
            this.hsbContrastB.AccessibleDescription = null;
            this.hsbContrastB.AccessibleName = null;
            resources.ApplyResources(this.hsbContrastB, "hsbContrastB");
            this.hsbContrastB.BackgroundImage = null;
            this.hsbContrastB.Font = null;
            this.hsbContrastB.LargeChange = 1;
            this.hsbContrastB.Maximum = 31;
            this.hsbContrastB.Minimum = -31;
            this.hsbContrastB.Name = "hsbContrastB";
            this.hsbContrastB.TabStop = true;
            this.hsbContrastB.MouseCaptureChanged += new System.EventHandler(this.hsbContrastB_MouseCaptureChanged);
            this.hsbContrastB.ValueChanged += new System.EventHandler(this.hsbContrastB_ValueChanged);
            this.hsbContrastB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbContrastB_KeyUp);
            // 
            // lblValContrastB
            // 
            this.lblValContrastB.AccessibleDescription = null;
            this.lblValContrastB.AccessibleName = null;
            resources.ApplyResources(this.lblValContrastB, "lblValContrastB");
            this.lblValContrastB.Font = null;
            this.lblValContrastB.Name = "lblValContrastB";
            // 
            // lblBrightnessB
            // 
            this.lblBrightnessB.AccessibleDescription = null;
            this.lblBrightnessB.AccessibleName = null;
            resources.ApplyResources(this.lblBrightnessB, "lblBrightnessB");
            this.lblBrightnessB.Font = null;
            this.lblBrightnessB.Name = "lblBrightnessB";
            // 
            // hsbContrastG
            // 
            this.hsbContrastG.AccessibleDescription = null;
            this.hsbContrastG.AccessibleName = null;
            resources.ApplyResources(this.hsbContrastG, "hsbContrastG");
            this.hsbContrastG.BackgroundImage = null;
            this.hsbContrastG.Font = null;
            this.hsbContrastG.LargeChange = 1;
            this.hsbContrastG.Maximum = 31;
            this.hsbContrastG.Minimum = -31;
            this.hsbContrastG.Name = "hsbContrastG";
            this.hsbContrastG.TabStop = true;
            this.hsbContrastG.MouseCaptureChanged += new System.EventHandler(this.hsbContrastG_MouseCaptureChanged);
            this.hsbContrastG.ValueChanged += new System.EventHandler(this.hsbContrastG_ValueChanged);
            this.hsbContrastG.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbContrastG_KeyUp);
            // 
            // lblValContrastG
            // 
            this.lblValContrastG.AccessibleDescription = null;
            this.lblValContrastG.AccessibleName = null;
            resources.ApplyResources(this.lblValContrastG, "lblValContrastG");
            this.lblValContrastG.Font = null;
            this.lblValContrastG.Name = "lblValContrastG";
            // 
            // lblBrightnessG
            // 
            this.lblBrightnessG.AccessibleDescription = null;
            this.lblBrightnessG.AccessibleName = null;
            resources.ApplyResources(this.lblBrightnessG, "lblBrightnessG");
            this.lblBrightnessG.Font = null;
            this.lblBrightnessG.Name = "lblBrightnessG";
            // 
            // hsbContrastR
            // 
            this.hsbContrastR.AccessibleDescription = null;
            this.hsbContrastR.AccessibleName = null;
            resources.ApplyResources(this.hsbContrastR, "hsbContrastR");
            this.hsbContrastR.BackgroundImage = null;
            this.hsbContrastR.Font = null;
            this.hsbContrastR.LargeChange = 1;
            this.hsbContrastR.Maximum = 31;
            this.hsbContrastR.Minimum = -31;
            this.hsbContrastR.Name = "hsbContrastR";
            this.hsbContrastR.TabStop = true;
            this.hsbContrastR.MouseCaptureChanged += new System.EventHandler(this.hsbContrastR_MouseCaptureChanged);
            this.hsbContrastR.ValueChanged += new System.EventHandler(this.hsbContrastR_ValueChanged);
            this.hsbContrastR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbContrastR_KeyUp);
            // 
            // lblValContrastR
            // 
            this.lblValContrastR.AccessibleDescription = null;
            this.lblValContrastR.AccessibleName = null;
            resources.ApplyResources(this.lblValContrastR, "lblValContrastR");
            this.lblValContrastR.Font = null;
            this.lblValContrastR.Name = "lblValContrastR";
            // 
            // lblBrightnessR
            // 
            this.lblBrightnessR.AccessibleDescription = null;
            this.lblBrightnessR.AccessibleName = null;
            resources.ApplyResources(this.lblBrightnessR, "lblBrightnessR");
            this.lblBrightnessR.Font = null;
            this.lblBrightnessR.Name = "lblBrightnessR";
            // 
            // tpgColTemp
            // 
            this.tpgColTemp.AccessibleDescription = null;
            this.tpgColTemp.AccessibleName = null;
            resources.ApplyResources(this.tpgColTemp, "tpgColTemp");
            this.tpgColTemp.BackgroundImage = null;
            this.tpgColTemp.Controls.Add(this.optColTemp10500K);
            this.tpgColTemp.Controls.Add(this.optColTemp9300K);
            this.tpgColTemp.Controls.Add(this.optColTemp8500K);
            this.tpgColTemp.Controls.Add(this.optColTemp7800K);
            this.tpgColTemp.Controls.Add(this.optColTemp6500K);
            this.tpgColTemp.Controls.Add(this.optColTemp5000K);
            this.tpgColTemp.Font = null;
            this.tpgColTemp.Name = "tpgColTemp";
            this.tpgColTemp.UseVisualStyleBackColor = true;
            // 
            // optColTemp10500K
            // 
            this.optColTemp10500K.AccessibleDescription = null;
            this.optColTemp10500K.AccessibleName = null;
            resources.ApplyResources(this.optColTemp10500K, "optColTemp10500K");
            this.optColTemp10500K.BackgroundImage = null;
            this.optColTemp10500K.Font = null;
            this.optColTemp10500K.Name = "optColTemp10500K";
            this.optColTemp10500K.TabStop = true;
            this.optColTemp10500K.UseVisualStyleBackColor = true;
            this.optColTemp10500K.Click += new System.EventHandler(this.optColTemp_Click);
            // 
            // optColTemp9300K
            // 
            this.optColTemp9300K.AccessibleDescription = null;
            this.optColTemp9300K.AccessibleName = null;
            resources.ApplyResources(this.optColTemp9300K, "optColTemp9300K");
            this.optColTemp9300K.BackgroundImage = null;
            this.optColTemp9300K.Font = null;
            this.optColTemp9300K.Name = "optColTemp9300K";
            this.optColTemp9300K.TabStop = true;
            this.optColTemp9300K.UseVisualStyleBackColor = true;
            this.optColTemp9300K.Click += new System.EventHandler(this.optColTemp_Click);
            // 
            // optColTemp8500K
            // 
            this.optColTemp8500K.AccessibleDescription = null;
            this.optColTemp8500K.AccessibleName = null;
            resources.ApplyResources(this.optColTemp8500K, "optColTemp8500K");
            this.optColTemp8500K.BackgroundImage = null;
            this.optColTemp8500K.Font = null;
            this.optColTemp8500K.Name = "optColTemp8500K";
            this.optColTemp8500K.TabStop = true;
            this.optColTemp8500K.UseVisualStyleBackColor = true;
            this.optColTemp8500K.Click += new System.EventHandler(this.optColTemp_Click);
            // 
            // optColTemp7800K
            // 
            this.optColTemp7800K.AccessibleDescription = null;
            this.optColTemp7800K.AccessibleName = null;
            resources.ApplyResources(this.optColTemp7800K, "optColTemp7800K");
            this.optColTemp7800K.BackgroundImage = null;
            this.optColTemp7800K.Font = null;
            this.optColTemp7800K.Name = "optColTemp7800K";
            this.optColTemp7800K.TabStop = true;
            this.optColTemp7800K.UseVisualStyleBackColor = true;
            this.optColTemp7800K.Click += new System.EventHandler(this.optColTemp_Click);
            // 
            // optColTemp6500K
            // 
            this.optColTemp6500K.AccessibleDescription = null;
            this.optColTemp6500K.AccessibleName = null;
            resources.ApplyResources(this.optColTemp6500K, "optColTemp6500K");
            this.optColTemp6500K.BackgroundImage = null;
            this.optColTemp6500K.Font = null;
            this.optColTemp6500K.Name = "optColTemp6500K";
            this.optColTemp6500K.TabStop = true;
            this.optColTemp6500K.UseVisualStyleBackColor = true;
            this.optColTemp6500K.Click += new System.EventHandler(this.optColTemp_Click);
            // 
            // optColTemp5000K
            // 
            this.optColTemp5000K.AccessibleDescription = null;
            this.optColTemp5000K.AccessibleName = null;
            resources.ApplyResources(this.optColTemp5000K, "optColTemp5000K");
            this.optColTemp5000K.BackgroundImage = null;
            this.optColTemp5000K.Font = null;
            this.optColTemp5000K.Name = "optColTemp5000K";
            this.optColTemp5000K.TabStop = true;
            this.optColTemp5000K.UseVisualStyleBackColor = true;
            this.optColTemp5000K.Click += new System.EventHandler(this.optColTemp_Click);
            // 
            // tpg3D
            // 
            this.tpg3D.AccessibleDescription = null;
            this.tpg3D.AccessibleName = null;
            resources.ApplyResources(this.tpg3D, "tpg3D");
            this.tpg3D.BackgroundImage = null;
            this.tpg3D.Controls.Add(this.grpSyncReference);
            this.tpg3D.Controls.Add(this.grpSyncDelay);
            this.tpg3D.Controls.Add(this.grpSyncInvert);
            this.tpg3D.Controls.Add(this.grpDarkTime);
            this.tpg3D.Font = null;
            this.tpg3D.Name = "tpg3D";
            this.tpg3D.UseVisualStyleBackColor = true;
            // 
            // grpSyncReference
            // 
            this.grpSyncReference.AccessibleDescription = null;
            this.grpSyncReference.AccessibleName = null;
            resources.ApplyResources(this.grpSyncReference, "grpSyncReference");
            this.grpSyncReference.BackgroundImage = null;
            this.grpSyncReference.Controls.Add(this.optSyncRefExternal);
            this.grpSyncReference.Controls.Add(this.optSyncRefInternal);
            this.grpSyncReference.Font = null;
            this.grpSyncReference.Name = "grpSyncReference";
            this.grpSyncReference.TabStop = false;
            // 
            // optSyncRefExternal
            // 
            this.optSyncRefExternal.AccessibleDescription = null;
            this.optSyncRefExternal.AccessibleName = null;
            resources.ApplyResources(this.optSyncRefExternal, "optSyncRefExternal");
            this.optSyncRefExternal.BackgroundImage = null;
            this.optSyncRefExternal.Font = null;
            this.optSyncRefExternal.Name = "optSyncRefExternal";
            this.optSyncRefExternal.TabStop = true;
            this.optSyncRefExternal.UseVisualStyleBackColor = true;
            this.optSyncRefExternal.Click += new System.EventHandler(this.optSyncReference_Click);
            // 
            // optSyncRefInternal
            // 
            this.optSyncRefInternal.AccessibleDescription = null;
            this.optSyncRefInternal.AccessibleName = null;
            resources.ApplyResources(this.optSyncRefInternal, "optSyncRefInternal");
            this.optSyncRefInternal.BackgroundImage = null;
            this.optSyncRefInternal.Font = null;
            this.optSyncRefInternal.Name = "optSyncRefInternal";
            this.optSyncRefInternal.TabStop = true;
            this.optSyncRefInternal.UseVisualStyleBackColor = true;
            this.optSyncRefInternal.Click += new System.EventHandler(this.optSyncReference_Click);
            // 
            // grpSyncDelay
            // 
            this.grpSyncDelay.AccessibleDescription = null;
            this.grpSyncDelay.AccessibleName = null;
            resources.ApplyResources(this.grpSyncDelay, "grpSyncDelay");
            this.grpSyncDelay.BackgroundImage = null;
            this.grpSyncDelay.Controls.Add(this.txtValSyncDelay);
            this.grpSyncDelay.Controls.Add(this.hsbSyncDelay);
            this.grpSyncDelay.Font = null;
            this.grpSyncDelay.Name = "grpSyncDelay";
            this.grpSyncDelay.TabStop = false;
            // 
            // txtValSyncDelay
            // 
            this.txtValSyncDelay.AccessibleDescription = null;
            this.txtValSyncDelay.AccessibleName = null;
            resources.ApplyResources(this.txtValSyncDelay, "txtValSyncDelay");
            this.txtValSyncDelay.BackgroundImage = null;
            this.txtValSyncDelay.Font = null;
            this.txtValSyncDelay.Name = "txtValSyncDelay";
            this.txtValSyncDelay.TextChanged += new System.EventHandler(this.txtValSyncDelay_TextChanged);
            this.txtValSyncDelay.Leave += new System.EventHandler(this.txtValSyncDelay_Leave);
            this.txtValSyncDelay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValSyncDelay_KeyPress);
            // 
            // hsbSyncDelay
            // 
            this.hsbSyncDelay.AccessibleDescription = null;
            this.hsbSyncDelay.AccessibleName = null;
            resources.ApplyResources(this.hsbSyncDelay, "hsbSyncDelay");
            this.hsbSyncDelay.BackgroundImage = null;
            this.hsbSyncDelay.Font = null;
            this.hsbSyncDelay.LargeChange = 1;
            this.hsbSyncDelay.Maximum = 31;
            this.hsbSyncDelay.Minimum = -31;
            this.hsbSyncDelay.Name = "hsbSyncDelay";
            this.hsbSyncDelay.TabStop = true;
            this.hsbSyncDelay.MouseCaptureChanged += new System.EventHandler(this.hsbSyncDelay_MouseCaptureChanged);
            this.hsbSyncDelay.ValueChanged += new System.EventHandler(this.hsbSyncDelay_ValueChanged);
            this.hsbSyncDelay.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hsbSyncDelay_KeyUp);
            // 
            // grpSyncInvert
            // 
            this.grpSyncInvert.AccessibleDescription = null;
            this.grpSyncInvert.AccessibleName = null;
            resources.ApplyResources(this.grpSyncInvert, "grpSyncInvert");
            this.grpSyncInvert.BackgroundImage = null;
            this.grpSyncInvert.Controls.Add(this.optSyncInvertOn);
            this.grpSyncInvert.Controls.Add(this.optSyncInvertOff);
            this.grpSyncInvert.Font = null;
            this.grpSyncInvert.Name = "grpSyncInvert";
            this.grpSyncInvert.TabStop = false;
            // 
            // optSyncInvertOn
            // 
            this.optSyncInvertOn.AccessibleDescription = null;
            this.optSyncInvertOn.AccessibleName = null;
            resources.ApplyResources(this.optSyncInvertOn, "optSyncInvertOn");
            this.optSyncInvertOn.BackgroundImage = null;
            this.optSyncInvertOn.Font = null;
            this.optSyncInvertOn.Name = "optSyncInvertOn";
            this.optSyncInvertOn.TabStop = true;
            this.optSyncInvertOn.UseVisualStyleBackColor = true;
            this.optSyncInvertOn.Click += new System.EventHandler(this.optSyncInvert_Click);
            // 
            // optSyncInvertOff
            // 
            this.optSyncInvertOff.AccessibleDescription = null;
            this.optSyncInvertOff.AccessibleName = null;
            resources.ApplyResources(this.optSyncInvertOff, "optSyncInvertOff");
            this.optSyncInvertOff.BackgroundImage = null;
            this.optSyncInvertOff.Font = null;
            this.optSyncInvertOff.Name = "optSyncInvertOff";
            this.optSyncInvertOff.TabStop = true;
            this.optSyncInvertOff.UseVisualStyleBackColor = true;
            this.optSyncInvertOff.Click += new System.EventHandler(this.optSyncInvert_Click);
            // 
            // grpDarkTime
            // 
            this.grpDarkTime.AccessibleDescription = null;
            this.grpDarkTime.AccessibleName = null;
            resources.ApplyResources(this.grpDarkTime, "grpDarkTime");
            this.grpDarkTime.BackgroundImage = null;
            this.grpDarkTime.Controls.Add(this.optDarkTime1950us);
            this.grpDarkTime.Controls.Add(this.optDarkTime1300us);
            this.grpDarkTime.Controls.Add(this.optDarkTime650us);
            this.grpDarkTime.Font = null;
            this.grpDarkTime.Name = "grpDarkTime";
            this.grpDarkTime.TabStop = false;
            // 
            // optDarkTime1950us
            // 
            this.optDarkTime1950us.AccessibleDescription = null;
            this.optDarkTime1950us.AccessibleName = null;
            resources.ApplyResources(this.optDarkTime1950us, "optDarkTime1950us");
            this.optDarkTime1950us.BackgroundImage = null;
            this.optDarkTime1950us.Font = null;
            this.optDarkTime1950us.Name = "optDarkTime1950us";
            this.optDarkTime1950us.TabStop = true;
            this.optDarkTime1950us.UseVisualStyleBackColor = true;
            this.optDarkTime1950us.Click += new System.EventHandler(this.optDarkTime_Click);
            // 
            // optDarkTime1300us
            // 
            this.optDarkTime1300us.AccessibleDescription = null;
            this.optDarkTime1300us.AccessibleName = null;
            resources.ApplyResources(this.optDarkTime1300us, "optDarkTime1300us");
            this.optDarkTime1300us.BackgroundImage = null;
            this.optDarkTime1300us.Font = null;
            this.optDarkTime1300us.Name = "optDarkTime1300us";
            this.optDarkTime1300us.TabStop = true;
            this.optDarkTime1300us.UseVisualStyleBackColor = true;
            this.optDarkTime1300us.Click += new System.EventHandler(this.optDarkTime_Click);
            // 
            // optDarkTime650us
            // 
            this.optDarkTime650us.AccessibleDescription = null;
            this.optDarkTime650us.AccessibleName = null;
            resources.ApplyResources(this.optDarkTime650us, "optDarkTime650us");
            this.optDarkTime650us.BackgroundImage = null;
            this.optDarkTime650us.Font = null;
            this.optDarkTime650us.Name = "optDarkTime650us";
            this.optDarkTime650us.TabStop = true;
            this.optDarkTime650us.UseVisualStyleBackColor = true;
            this.optDarkTime650us.Click += new System.EventHandler(this.optDarkTime_Click);
            // 
            // FormAdjustment
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.btnRedo);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.mnuAdjustmentShortcut);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.mnuAdjustmentShortcut;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAdjustment";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormAdjustment_Load);
            this.Shown += new System.EventHandler(this.FormAdjustment_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAdjustment_FormClosed);
            this.mnuAdjustmentShortcut.ResumeLayout(false);
            this.mnuAdjustmentShortcut.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tpgBasic.ResumeLayout(false);
            this.tpgBasic.PerformLayout();
            this.tpgWhtBal.ResumeLayout(false);
            this.tpgWhtBal.PerformLayout();
            this.tpgColTemp.ResumeLayout(false);
            this.tpgColTemp.PerformLayout();
            this.tpg3D.ResumeLayout(false);
            this.grpSyncReference.ResumeLayout(false);
            this.grpSyncReference.PerformLayout();
            this.grpSyncDelay.ResumeLayout(false);
            this.grpSyncDelay.PerformLayout();
            this.grpSyncInvert.ResumeLayout(false);
            this.grpSyncInvert.PerformLayout();
            this.grpDarkTime.ResumeLayout(false);
            this.grpDarkTime.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs before the form is first shown. It fixes 3D support from the current profile, then
        /// starts the first full read.
        /// </summary>
        private void FormAdjustment_Load(object sender, System.EventArgs e)
        {
            // Reads m_ProjectorData directly, so ProjectorData must already be set. A null
            // CurrentProfile counts as no 3D support.
            if (m_ProjectorData.CurrentProfile != null && m_ProjectorData.CurrentProfile.Adjustment3D)
            {
                // 3D support stays fixed from here on. Later profile changes affect only enable
                // states, through f_SetControlEnabled and f_WaitingControl.
                this.m_Support3D = true;
            }
            else
            {
                // Without 3D, every 3D branch in f_SetGain, f_Undo, f_Redo, f_UpdateParam and
                // f_UpdateDefaultValueView is skipped.
                this.m_Support3D = false;

                // Removing the three pages hides every 3D control. The controls themselves still
                // exist and are still touched by the code gated on m_Support3D.
                tabControl.TabPages.Remove(tpgWhtBal);
                tabControl.TabPages.Remove(tpgColTemp);
                tabControl.TabPages.Remove(tpg3D);
            }

            // Sets Undo, Redo and Refresh from the undo stack before the read starts.
            f_UpdateButtons();

            // Enters the wait state and raises OnGetGainRequest for RG_ALL or RG_ALL_WITH3D. The
            // controls are filled in later by f_UpdateParam.
            f_GetGain();
        }

        private void FormAdjustment_Shown(object sender, System.EventArgs e)
        {

        }

        private void FormAdjustment_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Capture is false here when the mouse is released after dragging or clicking the bar. So
        /// one request goes out per drag rather than one per ValueChanged, and f_SetGain skips it
        /// if the value did not actually move.
        /// </summary>
        private void hscrollBrightness_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hscrollBrightness.Capture)
            {
                // Set brightness
                f_SetGain(REQUESTED_GAIN.RG_BRIGHTNESS, true);
            }
        }

        /// <summary>
        /// Same release-only rule as brightness. f_SetGain compares the slider with
        /// ContrastCurrent.
        /// </summary>
        private void hscrollContrast_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hscrollContrast.Capture)
            {
                // Set contrast
                f_SetGain(REQUESTED_GAIN.RG_CONTRAST, true);
            }
        }

        /// <summary>
        /// Same release-only rule. f_SetGain compares the slider with ColorCurrent.
        /// </summary>
        private void hscrollColor_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hscrollColor.Capture)
            {
                // Set color
                f_SetGain(REQUESTED_GAIN.RG_COLOR, true);
            }
        }

        /// <summary>
        /// Same release-only rule. f_SetGain compares the slider with HueCurrent.
        /// </summary>
        private void hscrollHue_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hscrollHue.Capture)
            {
                // Set hue
                f_SetGain(REQUESTED_GAIN.RG_HUE, true);
            }
        }

        /// <summary>
        /// Same release-only rule. f_SetGain compares the slider with SharpCurrent.
        /// </summary>
        private void hscrollSharpness_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hscrollSharpness.Capture)
            {
                // Set sharpness
                f_SetGain(REQUESTED_GAIN.RG_SHARPNESS, true);
            }
        }

        /// <summary>
        /// Volume takes the same path and is compared with VolumeCurrent before sending.
        /// </summary>
        private void hscrollVolume_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hscrollVolume.Capture)
            {
                // Set volume
                f_SetGain(REQUESTED_GAIN.RG_VOLUME, true);
            }
        }

        /// <summary>
        /// White balance sliders send only when m_Support3D is true. Otherwise f_SetGain clears
        /// m_blnIsGettingGain and returns.
        /// </summary>
        private void hsbBrightnessB_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbBrightnessB.Capture)
            {
                // Set white balance brightness (B)
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_B, true);
            }
        }
        /// <summary>
        /// Same release-only rule for the green white balance brightness. It is compared with
        /// WhtBalBrightnessG_3D.CurrentVal.
        /// </summary>
        private void hsbBrightnessG_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbBrightnessG.Capture)
            {
                // Set white balance brightness (G)
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_G, true);
            }
        }
        /// <summary>
        /// Same release-only rule for the red white balance brightness. It is compared with
        /// WhtBalBrightnessR_3D.CurrentVal.
        /// </summary>
        private void hsbBrightnessR_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbBrightnessR.Capture)
            {
                // Set white balance brightness (R)
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_R, true);
            }
        }
        /// <summary>
        /// White balance contrast sliders follow the same pattern, each compared with its own _3D
        /// field in f_SetGain.
        /// </summary>
        private void hsbContrastB_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbContrastB.Capture)
            {
                // Set white balance contrast (B)
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_CONTRAST_B, true);
            }
        }
        private void hsbContrastG_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbContrastG.Capture)
            {
                // Set white balance contrast (G)
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_CONTRAST_G, true);
            }
        }
        private void hsbContrastR_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbContrastR.Capture)
            {
                // Set white balance contrast (R)
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_CONTRAST_R, true);
            }
        }
        /// <summary>
        /// Sends the sync delay on release. The text box was already kept in step during the drag
        /// by hsbSyncDelay_ValueChanged.
        /// </summary>
        private void hsbSyncDelay_MouseCaptureChanged(object sender, System.EventArgs e)
        {
            // The slider was release
            if (!hsbSyncDelay.Capture)
            {
                // Set sync delay
                f_SetGain(REQUESTED_GAIN.RG_3D_SYNC_DELAY, true);
            }
        }

        /// <summary>
        /// ValueChanged only refreshes the number label. It also fires when f_UpdateParam, f_Undo
        /// or f_Redo set Value, so labels follow changes made in code without any projector
        /// traffic.
        /// </summary>
        private void hscrollBrightness_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblParamBrightness, hscrollBrightness.Value);
        }
        private void hscrollContrast_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblParamContrast, hscrollContrast.Value);
        }
        private void hscrollColor_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblParamColor, hscrollColor.Value);
        }

        private void hscrollHue_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblParamHue, hscrollHue.Value);
        }

        private void hscrollSharpness_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblParamSharpness, hscrollSharpness.Value);
        }

        /// <summary>
        /// The volume label follows the slider the same way, with the slider's range of 0..64 or
        /// whatever f_UpdateParam set.
        /// </summary>
        private void hscrollVolume_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblParamVolume, hscrollVolume.Value);
        }

        /// <summary>
        /// White balance labels follow their sliders the same way as the basic ones.
        /// </summary>
        private void hsbBrightnessB_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblValBrightnessB, hsbBrightnessB.Value);
        }

        private void hsbBrightnessG_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblValBrightnessG, hsbBrightnessG.Value);
        }

        private void hsbBrightnessR_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblValBrightnessR, hsbBrightnessR.Value);
        }

        private void hsbContrastB_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblValContrastB, hsbContrastB.Value);
        }

        private void hsbContrastG_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblValContrastG, hsbContrastG.Value);
        }

        private void hsbContrastR_ValueChanged(object sender, System.EventArgs e)
        {
            f_SetValueStringInt(lblValContrastR, hsbContrastR.Value);
        }

        /// <summary>
        /// Writing the text raises txtValSyncDelay_TextChanged. That handler finds a number already
        /// within the slider's range and changes nothing further.
        /// </summary>
        private void hsbSyncDelay_ValueChanged(object sender, System.EventArgs e)
        {
            txtValSyncDelay.Text = hsbSyncDelay.Value.ToString();
        }

        /// <summary>
        /// Fires when any key is released while the bar has focus, not just the arrows. Repeated
        /// arrow steps change Value without sending; only the release sends, and only if the value
        /// now differs from BrightnessCurrent.
        /// </summary>
        private void hscrollBrightness_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_BRIGHTNESS, true);
        }
        private void hscrollContrast_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_CONTRAST, true);
        }

        private void hscrollColor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_COLOR, true);
        }

        private void hscrollHue_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_HUE, true);
        }

        private void hscrollSharpness_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_SHARPNESS, true);
        }

        private void hscrollVolume_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                // Volume key release sends the same way, compared with VolumeCurrent.
                f_SetGain(REQUESTED_GAIN.RG_VOLUME, true);
        }

        private void hsbBrightnessB_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_B, true);
        }

        private void hsbBrightnessG_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_G, true);
        }

        private void hsbBrightnessR_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_R, true);
        }

        private void hsbContrastB_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_CONTRAST_B, true);
        }

        private void hsbContrastG_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_CONTRAST_G, true);
        }
        private void hsbContrastR_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_WHTBAL_CONTRAST_R, true);
        }
        private void hsbSyncDelay_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
                // Sync delay key release sends only when m_Support3D is true and the slider
                // differs from SyncDelay_3D.CurrentVal.
                f_SetGain(REQUESTED_GAIN.RG_3D_SYNC_DELAY, true);
        }

        /// <summary>
        /// Shared by all six color temperature options. A RadioButton with AutoCheck is already
        /// checked when Click is raised, so f_SetGain reads the new choice from the Checked flags.
        /// </summary>
        private void optColTemp_Click(object sender, System.EventArgs e)
        {
                f_SetGain(REQUESTED_GAIN.RG_COLOR_TEMPERATURE, true);
        }

        private void optSyncReference_Click(object sender, System.EventArgs e)
        {
                // Shared by the External and Internal options. f_SetGain works out which one is
                // checked.
                f_SetGain(REQUESTED_GAIN.RG_3D_SYNC_REFERENCE, true);
        }
        private void optSyncInvert_Click(object sender, System.EventArgs e)
        {
                // Shared by the On and Off options. On sends 1 and Off sends 0.
                f_SetGain(REQUESTED_GAIN.RG_3D_SYNC_INVERT, true);
        }
        private void optDarkTime_Click(object sender, System.EventArgs e)
        {
                // Shared by the three dark time options.
                f_SetGain(REQUESTED_GAIN.RG_3D_DARK_TIME, true);
        }

        /// <summary>
        /// EXIT BUTTON PRESSED
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // btnExit is also the form's CancelButton, so pressing Esc reaches this handler too.
            Close();
        }

        /// <summary>
        /// REFRESH BUTTON PRESSED
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            // Starts a fresh full read, and f_UpdateParam rewrites the controls afterwards.
            // f_UpdateButtons disables this button while waiting.
            f_GetGain();
        }

        /// <summary>
        /// "Redo" button was pressed
        /// </summary>
        private void btnRedo_Click(object sender, System.EventArgs e)
        {
            // Shared with the Redo shortcut item on mnuAdjustmentShortcut.
            f_Redo();
        }

        /// <summary>
        /// "Undo" button was pressed
        /// </summary>
        private void btnUndo_Click(object sender, System.EventArgs e)
        {
            // Shared with the Undo shortcut item on mnuAdjustmentShortcut.
            f_Undo();
        }

        /// <summary>
        /// Runs on every edit, including edits made by code. It filters the text, then clamps it to
        /// the slider range, but never sends; sending happens only on Enter in
        /// txtValSyncDelay_KeyPress.
        /// </summary>
        private void txtValSyncDelay_TextChanged(object sender, System.EventArgs e)
        {
            // Continues only when the filtered text ends in a digit. A lone "-" or text just cut
            // by the filter skips the clamp.
            if (txtValSyncDelay_TextChangedSub(sender, e))
            {
                int intVal;

                // The return value is ignored. On failure, e.g. a number too long for int, intVal
                // is 0 and is compared as 0.
                int.TryParse(txtValSyncDelay.Text, out intVal);
                // Example with range -31..31: typing "45" gives 45 > 31, so the text becomes "31"
                // and the slider moves to 31.
                if (intVal < hsbSyncDelay.Minimum)
                {
                    // Rewriting Text re-enters this handler with an in-range value, which then
                    // changes nothing.
                    txtValSyncDelay.Text = hsbSyncDelay.Minimum.ToString();
                    // Moves the slider without calling f_SetGain. hsbSyncDelay_ValueChanged then
                    // writes the same text back.
                    hsbSyncDelay.Value = hsbSyncDelay.Minimum;
                }
                else if (intVal > hsbSyncDelay.Maximum)
                {
                    txtValSyncDelay.Text = hsbSyncDelay.Maximum.ToString();
                    hsbSyncDelay.Value = hsbSyncDelay.Maximum;
                }
            }
        }

        /// <summary>
        /// Discards an uncommitted entry when focus moves away. The text is replaced by the
        /// slider's value unless it already matches.
        /// </summary>
        private void txtValSyncDelay_Leave(object sender, System.EventArgs e)
        {
            int intVal;

            // Empty and non-empty text are handled separately, but both end with the slider's
            // value in the box.
            if (txtValSyncDelay.Text.Length > 0)
            {
                int.TryParse(txtValSyncDelay.Text, out intVal);
                // Example: slider 5 and "12" typed but not confirmed with Enter, so on leaving the
                // box shows "5" again.
                if (intVal != hsbSyncDelay.Value)
                {
                    txtValSyncDelay.Text = hsbSyncDelay.Value.ToString();
                }
            }
            else
            {
                // An empty box is refilled from the slider.
                txtValSyncDelay.Text = hsbSyncDelay.Value.ToString();
            }
        }

        /// <summary>
        /// Enter is the only key that commits the typed delay to the projector. Other keys pass
        /// through to the text box untouched.
        /// </summary>
        private void txtValSyncDelay_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // '\r' is the character the Enter key produces in KeyPress.
            if (e.KeyChar == '\r')
            {
                int intVal;

                // An empty box is treated below by restoring the slider's value, not by sending 0.
                if (txtValSyncDelay.Text.Length > 0)
                {
                    int.TryParse(txtValSyncDelay.Text, out intVal);
                    // Clamping here sets the text and the slider as in
                    // txtValSyncDelay_TextChanged, and likewise does not call f_SetGain.
                    if (intVal < hsbSyncDelay.Minimum)
                    {
                        txtValSyncDelay.Text = hsbSyncDelay.Minimum.ToString();
                        hsbSyncDelay.Value = hsbSyncDelay.Minimum;
                    }
                    else if (intVal > hsbSyncDelay.Maximum)
                    {
                        txtValSyncDelay.Text = hsbSyncDelay.Maximum.ToString();
                        hsbSyncDelay.Value = hsbSyncDelay.Maximum;
                    }
                    else if (intVal != hsbSyncDelay.Value)
                    {
                        // The whole text must be an optional minus sign followed by digits. A lone
                        // "-" parses as 0 through the failed TryParse; when the slider is not 0 it
                        // is rejected here and the slider value is restored.
                        if (System.Text.RegularExpressions.Regex.IsMatch(txtValSyncDelay.Text, ONLY_NUMERIC))
                        {
                            // The slider is moved first because f_SetGain reads
                            // hsbSyncDelay.Value, not the text. Example: slider 0, text "12",
                            // Enter: the slider goes to 12, then OnSetGainRequest(ID,
                            // RG_3D_SYNC_DELAY, 12) is raised with the undo old value taken from
                            // SyncDelay_3D.CurrentVal.
                            hsbSyncDelay.Value = intVal;
                            // Passes true, so an accepted entry is undoable just like a slider
                            // release.
                            f_SetGain(REQUESTED_GAIN.RG_3D_SYNC_DELAY, true);
                        }
                        else
                        {
                            // Text that fails the pattern is replaced by the slider's current
                            // value.
                            txtValSyncDelay.Text = hsbSyncDelay.Value.ToString();
                        }
                    }
                }
                else
                {
                    // Enter on an empty box only refills it from the slider.
                    txtValSyncDelay.Text = hsbSyncDelay.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Shared by every slider's ValueChanged handler. The label shows the plain integer, e.g.
        /// "-5".
        /// </summary>
        private void f_SetValueStringInt(Label lblTarget, int num)
        {
            lblTarget.Text = num.ToString();
        }

        /// <summary>
        /// Update buttons.
        /// </summary>
        private void f_UpdateButtons()
        {
            // In the waiting situation, control all operations
            if (m_blnWaiting)
            {
                // While a request is pending, undo, redo and refresh are all disabled, so none can
                // start another request.
                this.btnUndo.Enabled = false;
                this.btnRedo.Enabled = false;

                // The shortcut items copy the buttons, so keyboard undo and redo obey the same
                // lock.
                this.mnuAdjustmentShortcutUndo.Enabled = this.btnUndo.Enabled;
                this.mnuAdjustmentShortcutRedo.Enabled = this.btnRedo.Enabled;

                // Refresh is disabled as well, since it would start another full read during the
                // current one.
                this.btnRefresh.Enabled = false;
            }
            else
            {
                // When idle the stack decides: Undo needs an earlier entry, and Redo needs one
                // that has been undone.
                this.btnUndo.Enabled = this.m_UndoStack.CanUndo();
                this.btnRedo.Enabled = this.m_UndoStack.CanRedo();

                this.mnuAdjustmentShortcutUndo.Enabled = this.btnUndo.Enabled;
                this.mnuAdjustmentShortcutRedo.Enabled = this.btnRedo.Enabled;

                // Refresh is allowed whenever no request is pending.
                this.btnRefresh.Enabled = true;
            }

            // Default cursor when the form is open
            this.btnExit.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Set the requested gain
        /// </summary>
        /// <param name="rgItem">Requested gain type</param>
        /// <param name="blnAddUndoStack">True to add Undo stack.</param>
        private void f_SetGain(REQUESTED_GAIN rgItem, bool blnAddUndoStack)
        {
            // Old and new values for the undo entry. They stay 0 on paths that return before the
            // switch ends.
            int intValOld = 0;
            int intValNew = 0;
            // Starts as 0 cast to the enum type. Every path that reaches the undo push assigns a
            // real kind first.
            CEventGainChange.CHANGE_GAIN eventKind = 0;
            // Separate locals because the 3D items come in different struct types: GAIN_INFO2 for
            // white balance and color temperature, _3D_PARAMETER for the radio items, and
            // _3D_PARAMETER2 for sync delay.
            PJData._3D_PARAMETER _3DParamInfo;
            PJData.GAIN_INFO2 whtBalInfo;

            // Set by f_UpdateParam while it writes values into controls. Any handler reached
            // during that refresh sends nothing and records no undo entry.
            if (m_blnStopGainOut)
            {
                return;
            }

            // Each case compares the control with the value held in m_ProjectorData and returns
            // early if they match. So releasing a slider without moving it sends nothing and adds
            // no undo entry.
            switch (rgItem)
            {
                case REQUESTED_GAIN.RG_BRIGHTNESS:
                    // Example: BrightnessCurrent 5 and slider 8 gives the wait state,
                    // OnSetGainRequest(ID, RG_BRIGHTNESS, 8) and, if requested, undo entry 5→8.
                    if (m_ProjectorData.BrightnessCurrent != hscrollBrightness.Value)
                    {
                        // waiting
                        f_WaitingControl(true);

                        // Request setting to main procedure
                        OnSetGainRequest(m_intID, rgItem, hscrollBrightness.Value);

                        // Since transmits the completion notification via the callback, thereafter wait
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS;
                        // The old value comes from the projector data, not from the slider's
                        // earlier position, so undo returns to the value last read back.
                        intValOld = m_ProjectorData.BrightnessCurrent;
                        intValNew = hscrollBrightness.Value;
                    }
                    else
                    {
                        // Unchanged value: no wait state, no undo entry and no read request.
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_CONTRAST:
                    if (m_ProjectorData.ContrastCurrent != hscrollContrast.Value)
                    {
                        // waiting
                        f_WaitingControl(true);

                        // Request setting to main procedure
                        OnSetGainRequest(m_intID, rgItem, hscrollContrast.Value);

                        // Since transmits the completion notification via the callback, thereafter wait
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_CONTRAST;
                        intValOld = m_ProjectorData.ContrastCurrent;
                        intValNew = hscrollContrast.Value;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_COLOR:
                    if (m_ProjectorData.ColorCurrent != hscrollColor.Value)
                    {
                        // waiting
                        f_WaitingControl(true);

                        // Request setting to main procedure
                        OnSetGainRequest(m_intID, rgItem, hscrollColor.Value);

                        // Since transmits the completion notification via the callback, thereafter wait
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_COLOR;
                        intValOld = m_ProjectorData.ColorCurrent;
                        intValNew = hscrollColor.Value;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_HUE:
                    if (m_ProjectorData.HueCurrent != hscrollHue.Value)
                    {
                        // waiting
                        f_WaitingControl(true);

                        // Request setting to main procedure
                        OnSetGainRequest(m_intID, rgItem, hscrollHue.Value);

                        // Since transmits the completion notification via the callback, thereafter wait
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_HUE;
                        intValOld = m_ProjectorData.HueCurrent;
                        intValNew = hscrollHue.Value;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_SHARPNESS:
                    if (m_ProjectorData.SharpCurrent != hscrollSharpness.Value)
                    {
                        // waiting
                        f_WaitingControl(true);

                        // Request setting to main procedure
                        OnSetGainRequest(m_intID, rgItem, hscrollSharpness.Value);

                        // Since transmits the completion notification via the callback, thereafter wait
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_SHARPNESS;
                        intValOld = m_ProjectorData.SharpCurrent;
                        intValNew = hscrollSharpness.Value;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_VOLUME:
                    if (m_ProjectorData.VolumeCurrent != hscrollVolume.Value)
                    {
                        // waiting
                        f_WaitingControl(true);

                        // Request setting to main procedure
                        OnSetGainRequest(m_intID, rgItem, hscrollVolume.Value);

                        // Since transmits the completion notification via the callback, thereafter wait
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_VOLUME;
                        intValOld = m_ProjectorData.VolumeCurrent;
                        intValNew = hscrollVolume.Value;
                    }
                    else
                    {
                        return;
                    }
                    break;
                // White balance items are sent only when the 3D pages exist.
                case REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_R:
                    if (m_Support3D)
                    {
                        // Read once into whtBalInfo. Its CurrentVal serves both for the comparison
                        // and as the undo old value.
                        whtBalInfo = m_ProjectorData.WhtBalBrightnessR_3D;
                        if (whtBalInfo.CurrentVal != hsbBrightnessR.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbBrightnessR.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_R;
                            intValOld = whtBalInfo.CurrentVal;
                            intValNew = hsbBrightnessR.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Without 3D support this clears the pending-read flag and returns without
                        // sending, so a later f_UpdateParam is not held back by it.
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_G:
                    if (m_Support3D)
                    {
                        whtBalInfo = m_ProjectorData.WhtBalBrightnessG_3D;
                        if (whtBalInfo.CurrentVal != hsbBrightnessG.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbBrightnessG.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_G;
                            intValOld = whtBalInfo.CurrentVal;
                            intValNew = hsbBrightnessG.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_B:
                    if (m_Support3D)
                    {
                        whtBalInfo = m_ProjectorData.WhtBalBrightnessB_3D;
                        if (whtBalInfo.CurrentVal != hsbBrightnessB.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbBrightnessB.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_B;
                            intValOld = whtBalInfo.CurrentVal;
                            intValNew = hsbBrightnessB.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_WHTBAL_CONTRAST_R:
                    if (m_Support3D)
                    {
                        whtBalInfo = m_ProjectorData.WhtBalContrastR_3D;
                        if (whtBalInfo.CurrentVal != hsbContrastR.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbContrastR.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_R;
                            intValOld = whtBalInfo.CurrentVal;
                            intValNew = hsbContrastR.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_WHTBAL_CONTRAST_G:
                    if (m_Support3D)
                    {
                        whtBalInfo = m_ProjectorData.WhtBalContrastG_3D;
                        if (whtBalInfo.CurrentVal != hsbContrastG.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbContrastG.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_G;
                            intValOld = whtBalInfo.CurrentVal;
                            intValNew = hsbContrastG.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                case REQUESTED_GAIN.RG_WHTBAL_CONTRAST_B:
                    if (m_Support3D)
                    {
                        whtBalInfo = m_ProjectorData.WhtBalContrastB_3D;
                        if (whtBalInfo.CurrentVal != hsbContrastB.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbContrastB.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_B;
                            intValOld = whtBalInfo.CurrentVal;
                            intValNew = hsbContrastB.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                // Color temperature takes its new value from the checked radio button rather than
                // from a slider.
                case REQUESTED_GAIN.RG_COLOR_TEMPERATURE:
                    if (m_Support3D)
                    {
                        PJData.GAIN_INFO2 info;

                        // The kind and old value are set before the checked option is known. If no
                        // option is checked, the method returns and neither is used.
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_COLOR_TEMPERATURE;
                        info = m_ProjectorData.ColorTemperature_3D;
                        intValOld = info.CurrentVal;
                        // Finds the checked option and takes its code. Example: 8500K checked
                        // gives 3.
                        if (optColTemp10500K.Checked)
                        {
                            intValNew = (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_10500K;
                        }
                        else if (optColTemp9300K.Checked)
                        {
                            intValNew = (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_9300K;
                        }
                        else if (optColTemp8500K.Checked)
                        {
                            intValNew = (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_8500K;
                        }
                        else if (optColTemp7800K.Checked)
                        {
                            intValNew = (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_7800K;
                        }
                        else if (optColTemp6500K.Checked)
                        {
                            intValNew = (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_6500K;
                        }
                        else if (optColTemp5000K.Checked)
                        {
                            intValNew = (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_5000K;
                        }
                        else
                        {
                            // Reached when no option is checked. f_UpdateParam leaves the group
                            // that way when CurrentVal matches no code or the range is empty.
                            return;
                        }

                        // Sends only when the checked code differs from
                        // ColorTemperature_3D.CurrentVal.
                        if (info.CurrentVal != intValNew)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, intValNew);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                // Same pattern as color temperature, with three options. Example: 1300us checked
                // gives code 1.
                case REQUESTED_GAIN.RG_3D_DARK_TIME:
                    if (m_Support3D)
                    {
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_3D_DARK_TIME;
                        _3DParamInfo = m_ProjectorData.DarkTime_3D;
                        intValOld = _3DParamInfo.CurrentVal;
                        if (optDarkTime1950us.Checked)
                        {
                            intValNew = (int)_3D_DARK_TIME_VAL.DTIME_VAL_1950US;
                        }
                        else if (optDarkTime1300us.Checked)
                        {
                            intValNew = (int)_3D_DARK_TIME_VAL.DTIME_VAL_1300US;
                        }
                        else if (optDarkTime650us.Checked)
                        {
                            intValNew = (int)_3D_DARK_TIME_VAL.DTIME_VAL_650US;
                        }
                        else
                        {
                            return;
                        }

                        if (_3DParamInfo.CurrentVal != intValNew)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, intValNew);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                // Same pattern with two options: On gives 1 and Off gives 0.
                case REQUESTED_GAIN.RG_3D_SYNC_INVERT:
                    if (m_Support3D)
                    {
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_INVERT;
                        _3DParamInfo = m_ProjectorData.SyncInvert_3D;
                        intValOld = _3DParamInfo.CurrentVal;
                        if (optSyncInvertOn.Checked)
                        {
                            intValNew = (int)_3D_SYNC_INVERT_VAL.ON;
                        }
                        else if (optSyncInvertOff.Checked)
                        {
                            intValNew = (int)_3D_SYNC_INVERT_VAL.OFF;
                        }
                        else
                        {
                            return;
                        }

                        if (_3DParamInfo.CurrentVal != intValNew)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, intValNew);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                // Slider-based like white balance, but its data comes as a _3D_PARAMETER2 value.
                case REQUESTED_GAIN.RG_3D_SYNC_DELAY:
                    if (m_Support3D)
                    {
                        // Declared in this case because only the sync delay uses this struct type.
                        PJData._3D_PARAMETER2 _3DParam2Info;

                        _3DParam2Info = m_ProjectorData.SyncDelay_3D;
                        if (_3DParam2Info.CurrentVal != hsbSyncDelay.Value)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, hsbSyncDelay.Value);

                            // Since transmits the completion notification via the callback, thereafter wait
                            eventKind = CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_DELAY;
                            intValOld = _3DParam2Info.CurrentVal;
                            intValNew = hsbSyncDelay.Value;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                // Same pattern with two options: External gives 1 and Internal gives 0.
                case REQUESTED_GAIN.RG_3D_SYNC_REFERENCE:
                    if (m_Support3D)
                    {
                        eventKind = CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_REFERENCE;
                        _3DParamInfo = m_ProjectorData.SyncReference_3D;
                        intValOld = _3DParamInfo.CurrentVal;
                        if (optSyncRefExternal.Checked)
                        {
                            intValNew = (int)_3D_SYNC_REFERENCE_VAL.EXTERNAL;
                        }
                        else if (optSyncRefInternal.Checked)
                        {
                            intValNew = (int)_3D_SYNC_REFERENCE_VAL.INTERNAL;
                        }
                        else
                        {
                            return;
                        }

                        if (_3DParamInfo.CurrentVal != intValNew)
                        {
                            // waiting
                            f_WaitingControl(true);

                            // Request setting to main procedure
                            OnSetGainRequest(m_intID, rgItem, intValNew);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_blnIsGettingGain = false;
                        return;
                    }
                    break;
                // Handles RG_ALL, RG_ALL_WITH3D and any other value that is not a single settable
                // item. It clears the pending-read flag and returns. f_Undo and f_Redo land here
                // with RG_ALL when the stack returned nothing.
                default:
                    m_blnIsGettingGain = false;
                    return;
            }

            // Add to Undo stack
            if (blnAddUndoStack)
            {
                // Skipped for calls from f_Undo and f_Redo, which pass false so that replaying an
                // entry does not push a new one.
                m_UndoStack.AddEvent(new CEventGainChange(intValOld, intValNew, eventKind));
            }

            // Refresh items display colors
            f_UpdateDefaultValueView();

            // Refresh buttons as the Undo stack may have added or Undo stack state may have changed
            f_UpdateButtons();

            // Marks a get as outstanding only once a change was sent, so f_UpdateParam ignores
            // data that arrives before the host calls f_CompleteGetGain.
            m_blnIsGettingGain = true;

            // Request to obtain value
            OnGetGainRequest(m_intID, rgItem);
        }
        /// <summary>
        /// Get the gain from the projector.
        /// </summary>
        /// <remarks>
        /// This request is later sent to complete processing by the projector and updates current parameters kept by m_ProjectorData.
        /// Also use this for "Refresh" button to update the current setting values held in m_ProjectorData.
        /// </remarks>
        private void f_GetGain()
        {
            // waiting
            f_WaitingControl(true);

            // Set before the event is raised, so an f_UpdateParam call that arrives during the
            // request is ignored until f_CompleteGetGain.
            m_blnIsGettingGain = true;

            // The 3D variant is asked for only when the 3D pages exist, matching what
            // f_UpdateParam will then read.
            if (m_Support3D)
            {
                // Request to obtain value
                OnGetGainRequest(m_intID, REQUESTED_GAIN.RG_ALL_WITH3D);
            }
            else
            {
                // Request to obtain value
                OnGetGainRequest(m_intID, REQUESTED_GAIN.RG_ALL);
            }
        }
        /// <summary>
        /// Gain Display update considering edit permissions.
        /// </summary>
        private void f_UpdateDefaultValueView()
        {
            // Local copy of the reference. Only this first null check uses it; the rest read the
            // field directly.
            PJData.CProjectorDataThread projData = m_ProjectorData;
            if (projData == null)
            {
                return;
            }

            // A label turns bold green when the item's status is non-zero and the slider sits on
            // the center value from m_ProjectorData, and returns to normal otherwise. Example:
            // BrightnessCenterVal 0 and slider 0 is highlighted; slider 1 is plain.
            if (projData.BrightnessStatus != 0 && m_ProjectorData.BrightnessCenterVal == this.hscrollBrightness.Value)
            {
                // Checked first, so a new Font is built only when the style actually changes.
                if (!lblBrightness.Font.Bold)
                {
                    // Font objects are immutable, so bolding means building a new Font from the
                    // old one with Bold added.
                    lblBrightness.Font = new Font(lblBrightness.Font, lblBrightness.Font.Style | FontStyle.Bold);
                }
                lblBrightness.ForeColor = Color.Green;
            }
            else
            {
                if (lblBrightness.Font.Bold)
                {
                    // Removes only the Bold bit with & ~Bold and keeps any other style flags.
                    lblBrightness.Font = new Font(lblBrightness.Font, lblBrightness.Font.Style & (~FontStyle.Bold));
                }
                lblBrightness.ForeColor = SystemColors.ControlText;
            }
            // Contrast uses the same status and center value test.
            if (m_ProjectorData.ContrastStatus != 0 && m_ProjectorData.ContrastCenterVal == this.hscrollContrast.Value)
            {
                if (!lblContrast.Font.Bold)
                {
                    lblContrast.Font = new Font(lblContrast.Font, lblContrast.Font.Style | FontStyle.Bold);
                }
                lblContrast.ForeColor = Color.Green;
            }
            else
            {
                if (lblContrast.Font.Bold)
                {
                    lblContrast.Font = new Font(lblContrast.Font, lblContrast.Font.Style & (~FontStyle.Bold));
                }
                lblContrast.ForeColor = SystemColors.ControlText;
            }
            // Color uses the same status and center value test.
            if (m_ProjectorData.ColorStatus != 0 && m_ProjectorData.ColorCenterVal == this.hscrollColor.Value)
            {
                if (!lblColor.Font.Bold)
                {
                    lblColor.Font = new Font(lblColor.Font, lblColor.Font.Style | FontStyle.Bold);
                }
                lblColor.ForeColor = Color.Green;
            }
            else
            {
                if (lblColor.Font.Bold)
                {
                    lblColor.Font = new Font(lblColor.Font, lblColor.Font.Style & (~FontStyle.Bold));
                }
                lblColor.ForeColor = SystemColors.ControlText;
            }
            // Hue uses the same status and center value test.
            if (m_ProjectorData.HueStatus != 0 && m_ProjectorData.HueCenterVal == this.hscrollHue.Value)
            {
                if (!lblHue.Font.Bold)
                {
                    lblHue.Font = new Font(lblHue.Font, lblHue.Font.Style | FontStyle.Bold);
                }
                lblHue.ForeColor = Color.Green;
            }
            else
            {
                if (lblHue.Font.Bold)
                {
                    lblHue.Font = new Font(lblHue.Font, lblHue.Font.Style & (~FontStyle.Bold));
                }
                lblHue.ForeColor = SystemColors.ControlText;
            }
            // Sharpness uses the same status and center value test.
            if (m_ProjectorData.SharpStatus != 0 && m_ProjectorData.SharpCenterVal == this.hscrollSharpness.Value)
            {
                if (!lblSharpness.Font.Bold)
                {
                    lblSharpness.Font = new Font(lblSharpness.Font, lblSharpness.Font.Style | FontStyle.Bold);
                }
                lblSharpness.ForeColor = Color.Green;
            }
            else
            {
                if (lblSharpness.Font.Bold)
                {
                    lblSharpness.Font = new Font(lblSharpness.Font, lblSharpness.Font.Style & (~FontStyle.Bold));
                }
                lblSharpness.ForeColor = SystemColors.ControlText;
            }
            // Volume uses the same status and center value test.
            if (m_ProjectorData.VolumeStatus != 0 && m_ProjectorData.VolumeCenterVal == this.hscrollVolume.Value)
            {
                if (!lblVolume.Font.Bold)
                {
                    lblVolume.Font = new Font(lblVolume.Font, lblVolume.Font.Style | FontStyle.Bold);
                }
                lblVolume.ForeColor = Color.Green;
            }
            else
            {
                if (lblVolume.Font.Bold)
                {
                    lblVolume.Font = new Font(lblVolume.Font, lblVolume.Font.Style & (~FontStyle.Bold));
                }
                lblVolume.ForeColor = SystemColors.ControlText;
            }
            // 3D
            if (m_Support3D)
            {
                // 3D items use the IsAdj flag instead of a status value, and compare the slider
                // with CenterVal in the same way.
                if (m_ProjectorData.WhtBalBrightnessR_3D.CenterVal == this.hsbBrightnessR.Value &&
                     m_ProjectorData.IsAdjWhtBalBrightnessR_3D == true)
                {
                    if (!lblBrightnessR.Font.Bold)
                    {
                        lblBrightnessR.Font = new Font(lblBrightnessR.Font, lblBrightnessR.Font.Style | FontStyle.Bold);
                    }
                    lblBrightnessR.ForeColor = Color.Green;
                }
                else
                {
                    if (lblBrightnessR.Font.Bold)
                    {
                        lblBrightnessR.Font = new Font(lblBrightnessR.Font, lblBrightnessR.Font.Style & (~FontStyle.Bold));
                    }
                    lblBrightnessR.ForeColor = SystemColors.ControlText;
                }
                if (m_ProjectorData.WhtBalBrightnessG_3D.CenterVal == this.hsbBrightnessG.Value &&
                     m_ProjectorData.IsAdjWhtBalBrightnessG_3D == true)
                {
                    if (!lblBrightnessG.Font.Bold)
                    {
                        lblBrightnessG.Font = new Font(lblBrightnessG.Font, lblBrightnessG.Font.Style | FontStyle.Bold);
                    }
                    lblBrightnessG.ForeColor = Color.Green;
                }
                else
                {
                    if (lblBrightnessG.Font.Bold)
                    {
                        lblBrightnessG.Font = new Font(lblBrightnessG.Font, lblBrightnessG.Font.Style & (~FontStyle.Bold));
                    }
                    lblBrightnessG.ForeColor = SystemColors.ControlText;
                }
                if (m_ProjectorData.WhtBalBrightnessB_3D.CenterVal == this.hsbBrightnessB.Value &&
                     m_ProjectorData.IsAdjWhtBalBrightnessB_3D == true)
                {
                    if (!lblBrightnessB.Font.Bold)
                    {
                        lblBrightnessB.Font = new Font(lblBrightnessB.Font, lblBrightnessB.Font.Style | FontStyle.Bold);
                    }
                    lblBrightnessB.ForeColor = Color.Green;
                }
                else
                {
                    if (lblBrightnessB.Font.Bold)
                    {
                        lblBrightnessB.Font = new Font(lblBrightnessB.Font, lblBrightnessB.Font.Style & (~FontStyle.Bold));
                    }
                    lblBrightnessB.ForeColor = SystemColors.ControlText;
                }
                if (m_ProjectorData.WhtBalContrastR_3D.CenterVal == this.hsbContrastR.Value &&
                     m_ProjectorData.IsAdjWhtBalContrastR_3D == true)
                {
                    if (!lblContrastR.Font.Bold)
                    {
                        lblContrastR.Font = new Font(lblContrastR.Font, lblContrastR.Font.Style | FontStyle.Bold);
                    }
                    lblContrastR.ForeColor = Color.Green;
                }
                else
                {
                    if (lblContrastR.Font.Bold)
                    {
                        lblContrastR.Font = new Font(lblContrastR.Font, lblContrastR.Font.Style & (~FontStyle.Bold));
                    }
                    lblContrastR.ForeColor = SystemColors.ControlText;
                }
                if (m_ProjectorData.WhtBalContrastG_3D.CenterVal == this.hsbContrastG.Value &&
                     m_ProjectorData.IsAdjWhtBalContrastG_3D == true)
                {
                    if (!lblContrastG.Font.Bold)
                    {
                        lblContrastG.Font = new Font(lblContrastG.Font, lblContrastG.Font.Style | FontStyle.Bold);
                    }
                    lblContrastG.ForeColor = Color.Green;
                }
                else
                {
                    if (lblContrastG.Font.Bold)
                    {
                        lblContrastG.Font = new Font(lblContrastG.Font, lblContrastG.Font.Style & (~FontStyle.Bold));
                    }
                    lblContrastG.ForeColor = SystemColors.ControlText;
                }
                if (m_ProjectorData.WhtBalContrastB_3D.CenterVal == this.hsbContrastB.Value &&
                     m_ProjectorData.IsAdjWhtBalContrastB_3D == true)
                {
                    if (!lblContrastB.Font.Bold)
                    {
                        lblContrastB.Font = new Font(lblContrastB.Font, lblContrastB.Font.Style | FontStyle.Bold);
                    }
                    lblContrastB.ForeColor = Color.Green;
                }
                else
                {
                    if (lblContrastB.Font.Bold)
                    {
                        lblContrastB.Font = new Font(lblContrastB.Font, lblContrastB.Font.Style & (~FontStyle.Bold));
                    }
                    lblContrastB.ForeColor = SystemColors.ControlText;
                }

                // Sized to hold ColorTemperature_3D.CenterVal and the CurrentVal fields of the 3D
                // items. The enum codes are cast to byte for these comparisons.
                short centerVal;
                byte intVal;
                PJData.GAIN_INFO2 gainInfo;

                // Read once and used both for the current value and for the center value test.
                gainInfo = m_ProjectorData.ColorTemperature_3D;

                // All six options are reset to plain first, so at most one ends up highlighted
                // below.
                if (optColTemp10500K.Font.Bold)
                {
                    optColTemp10500K.Font = new Font(optColTemp10500K.Font, optColTemp10500K.Font.Style & (~FontStyle.Bold));
                }
                if (optColTemp9300K.Font.Bold)
                {
                    optColTemp9300K.Font = new Font(optColTemp9300K.Font, optColTemp9300K.Font.Style & (~FontStyle.Bold));
                }
                if (optColTemp8500K.Font.Bold)
                {
                    optColTemp8500K.Font = new Font(optColTemp8500K.Font, optColTemp8500K.Font.Style & (~FontStyle.Bold));
                }
                if (optColTemp7800K.Font.Bold)
                {
                    optColTemp7800K.Font = new Font(optColTemp7800K.Font, optColTemp7800K.Font.Style & (~FontStyle.Bold));
                }
                if (optColTemp6500K.Font.Bold)
                {
                    optColTemp6500K.Font = new Font(optColTemp6500K.Font, optColTemp6500K.Font.Style & (~FontStyle.Bold));
                }
                if (optColTemp5000K.Font.Bold)
                {
                    optColTemp5000K.Font = new Font(optColTemp5000K.Font, optColTemp5000K.Font.Style & (~FontStyle.Bold));
                }
                // Colors are reset unconditionally, unlike the font, which is rebuilt only when
                // bold.
                optColTemp10500K.ForeColor = SystemColors.ControlText;
                optColTemp9300K.ForeColor = SystemColors.ControlText;
                optColTemp8500K.ForeColor = SystemColors.ControlText;
                optColTemp7800K.ForeColor = SystemColors.ControlText;
                optColTemp6500K.ForeColor = SystemColors.ControlText;
                optColTemp5000K.ForeColor = SystemColors.ControlText;
                // Highlights only when the current color temperature equals its center value and
                // the item is adjustable. The highlighted option is the one whose code equals that
                // value. Example: CenterVal 1 and CurrentVal 1 gives 6500K in bold green;
                // CurrentVal 3 highlights nothing.
                if (gainInfo.CurrentVal == gainInfo.CenterVal && m_ProjectorData.IsAdjColorTemperature_3D == true)
                {
                    centerVal = gainInfo.CenterVal;
                    // No else branch: a center value matching none of the six codes leaves every
                    // option plain.
                    if (centerVal == (byte)_3D_COLOR_TEMP_VAL.CTEMP_VAL_10500K)
                    {
                        optColTemp10500K.Font = new Font(optColTemp10500K.Font, optColTemp10500K.Font.Style | FontStyle.Bold);
                        optColTemp10500K.ForeColor = Color.Green;
                    }
                    else if (centerVal == (byte)_3D_COLOR_TEMP_VAL.CTEMP_VAL_9300K)
                    {
                        optColTemp9300K.Font = new Font(optColTemp9300K.Font, optColTemp9300K.Font.Style | FontStyle.Bold);
                        optColTemp9300K.ForeColor = Color.Green;
                    }
                    else if (centerVal == (byte)_3D_COLOR_TEMP_VAL.CTEMP_VAL_8500K)
                    {
                        optColTemp8500K.Font = new Font(optColTemp8500K.Font, optColTemp8500K.Font.Style | FontStyle.Bold);
                        optColTemp8500K.ForeColor = Color.Green;
                    }
                    else if (centerVal == (byte)_3D_COLOR_TEMP_VAL.CTEMP_VAL_7800K)
                    {
                        optColTemp7800K.Font = new Font(optColTemp7800K.Font, optColTemp7800K.Font.Style | FontStyle.Bold);
                        optColTemp7800K.ForeColor = Color.Green;
                    }
                    else if (centerVal == (byte)_3D_COLOR_TEMP_VAL.CTEMP_VAL_6500K)
                    {
                        optColTemp6500K.Font = new Font(optColTemp6500K.Font, optColTemp6500K.Font.Style | FontStyle.Bold);
                        optColTemp6500K.ForeColor = Color.Green;
                    }
                    else if (centerVal == (byte)_3D_COLOR_TEMP_VAL.CTEMP_VAL_5000K)
                    {
                        optColTemp5000K.Font = new Font(optColTemp5000K.Font, optColTemp5000K.Font.Style | FontStyle.Bold);
                        optColTemp5000K.ForeColor = Color.Green;
                    }
                }

                // Dark time can mark only the 1950us option (code 2), and only when it is current
                // and adjustable. The other two options are never highlighted here.
                intVal = m_ProjectorData.DarkTime_3D.CurrentVal;
                if (intVal == (byte)_3D_DARK_TIME_VAL.DTIME_VAL_1950US &&
                     m_ProjectorData.IsAdjDarkTime_3D == true)
                {
                    if (!optDarkTime1950us.Font.Bold)
                    {
                        optDarkTime1950us.Font = new Font(optDarkTime1950us.Font, optDarkTime1950us.Font.Style | FontStyle.Bold);
                    }
                    optDarkTime1950us.ForeColor = Color.Green;
                }
                else
                {
                    if (optDarkTime1950us.Font.Bold)
                    {
                        optDarkTime1950us.Font = new Font(optDarkTime1950us.Font, optDarkTime1950us.Font.Style & (~FontStyle.Bold));
                    }
                    optDarkTime1950us.ForeColor = SystemColors.ControlText;
                }

                // Sync invert can mark only the Off option, when code 0 is current and the item is
                // adjustable.
                intVal = m_ProjectorData.SyncInvert_3D.CurrentVal;
                if (intVal == (byte)_3D_SYNC_INVERT_VAL.OFF &&
                     m_ProjectorData.IsAdjSyncInvert_3D == true)
                {
                    if (!optSyncInvertOff.Font.Bold)
                    {
                        optSyncInvertOff.Font = new Font(optSyncInvertOff.Font, optSyncInvertOff.Font.Style | FontStyle.Bold);
                    }
                    optSyncInvertOff.ForeColor = Color.Green;
                }
                else
                {
                    if (optSyncInvertOff.Font.Bold)
                    {
                        optSyncInvertOff.Font = new Font(optSyncInvertOff.Font, optSyncInvertOff.Font.Style & (~FontStyle.Bold));
                    }
                    optSyncInvertOff.ForeColor = SystemColors.ControlText;
                }

                // Sync delay compares the slider with CenterVal as the white balance items do, but
                // the highlight goes on the text box.
                if (m_ProjectorData.SyncDelay_3D.CenterVal == this.hsbSyncDelay.Value &&
                     m_ProjectorData.IsAdjSyncDelay_3D == true)
                {
                    if (!txtValSyncDelay.Font.Bold)
                    {
                        txtValSyncDelay.Font = new Font(txtValSyncDelay.Font, txtValSyncDelay.Font.Style | FontStyle.Bold);
                    }
                    txtValSyncDelay.ForeColor = Color.Green;
                }
                else
                {
                    if (txtValSyncDelay.Font.Bold)
                    {
                        txtValSyncDelay.Font = new Font(txtValSyncDelay.Font, txtValSyncDelay.Font.Style & (~FontStyle.Bold));
                    }
                    txtValSyncDelay.ForeColor = SystemColors.ControlText;
                }

                // Sync reference can mark only the Internal option, when code 0 is current and the
                // item is adjustable.
                intVal = m_ProjectorData.SyncReference_3D.CurrentVal;
                if (intVal == (byte)_3D_SYNC_REFERENCE_VAL.INTERNAL &&
                     m_ProjectorData.IsAdjSyncReference_3D == true)
                {
                    if (!optSyncRefInternal.Font.Bold)
                    {
                        optSyncRefInternal.Font = new Font(optSyncRefInternal.Font, optSyncRefInternal.Font.Style | FontStyle.Bold);
                    }
                    optSyncRefInternal.ForeColor = Color.Green;
                }
                else
                {
                    if (optSyncRefInternal.Font.Bold)
                    {
                        optSyncRefInternal.Font = new Font(optSyncRefInternal.Font, optSyncRefInternal.Font.Style & (~FontStyle.Bold));
                    }
                    optSyncRefInternal.ForeColor = SystemColors.ControlText;
                }
            }

        }

        /// <summary>
        /// Takes the latest entry from the undo stack and puts its old value back into the matching
        /// control. It then resends that value through f_SetGain without recording a new entry.
        /// </summary>
        private void f_Undo()
        {
            // Holds the entry returned by the stack, or null when there is nothing to undo.
            CEventGainChange eventResult;
            // Starts as RG_ALL (0). It stays that way when the stack returns nothing, and
            // f_SetGain then only clears m_blnIsGettingGain.
            REQUESTED_GAIN rgItem = new REQUESTED_GAIN();

            // The necessity of processing the information queue Undo
            if ((eventResult = (CEventGainChange)m_UndoStack.Undo()) != null)
            {
                // Set the value of one information before
                switch (eventResult.Kind)
                {
                    // Assigning Value raises ValueChanged, so the number label follows before
                    // f_SetGain compares and sends.
                    case CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS:
                        hscrollBrightness.Value = eventResult.OldValue;
                        rgItem = REQUESTED_GAIN.RG_BRIGHTNESS;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_CONTRAST:
                        hscrollContrast.Value = eventResult.OldValue;
                        rgItem = REQUESTED_GAIN.RG_CONTRAST;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_COLOR:
                        hscrollColor.Value = eventResult.OldValue;
                        rgItem = REQUESTED_GAIN.RG_COLOR;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_HUE:
                        hscrollHue.Value = eventResult.OldValue;
                        rgItem = REQUESTED_GAIN.RG_HUE;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_SHARPNESS:
                        hscrollSharpness.Value = eventResult.OldValue;
                        rgItem = REQUESTED_GAIN.RG_SHARPNESS;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_VOLUME:
                        hscrollVolume.Value = eventResult.OldValue;
                        rgItem = REQUESTED_GAIN.RG_VOLUME;
                        break;
                    // The 3D kinds share one guard. Without 3D support the entry is still taken
                    // from the stack, but nothing is restored or sent.
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_R:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_G:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_B:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_R:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_G:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_B:
                    case CEventGainChange.CHANGE_GAIN.CG_COLOR_TEMPERATURE:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_DARK_TIME:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_INVERT:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_DELAY:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_REFERENCE:
                        if (m_Support3D)
                        {
                            switch (eventResult.Kind)
                            {
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_R:
                                    hsbBrightnessR.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_R;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_G:
                                    hsbBrightnessG.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_G;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_B:
                                    hsbBrightnessB.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_B;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_R:
                                    hsbContrastR.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_CONTRAST_R;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_G:
                                    hsbContrastG.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_CONTRAST_G;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_B:
                                    hsbContrastB.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_CONTRAST_B;
                                    break;
                                // Radio items are restored by checking the option with the stored
                                // code. An unknown code leaves the current choice as it is, and
                                // f_SetGain then sends whatever is checked if it differs.
                                case CEventGainChange.CHANGE_GAIN.CG_COLOR_TEMPERATURE:
                                    rgItem = REQUESTED_GAIN.RG_COLOR_TEMPERATURE;
                                    if (eventResult.OldValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_10500K)
                                    {
                                        optColTemp10500K.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_9300K)
                                    {
                                        optColTemp9300K.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_8500K)
                                    {
                                        optColTemp8500K.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_7800K)
                                    {
                                        optColTemp7800K.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_6500K)
                                    {
                                        optColTemp6500K.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_5000K)
                                    {
                                        optColTemp5000K.Checked = true;
                                    }
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_DARK_TIME:
                                    rgItem = REQUESTED_GAIN.RG_3D_DARK_TIME;
                                    if (eventResult.OldValue == (int)_3D_DARK_TIME_VAL.DTIME_VAL_1950US)
                                    {
                                        optDarkTime1950us.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_DARK_TIME_VAL.DTIME_VAL_1300US)
                                    {
                                        optDarkTime1300us.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_DARK_TIME_VAL.DTIME_VAL_650US)
                                    {
                                        optDarkTime650us.Checked = true;
                                    }
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_INVERT:
                                    rgItem = REQUESTED_GAIN.RG_3D_SYNC_INVERT;
                                    if (eventResult.OldValue == (int)_3D_SYNC_INVERT_VAL.ON)
                                    {
                                        optSyncInvertOn.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_SYNC_INVERT_VAL.OFF)
                                    {
                                        optSyncInvertOff.Checked = true;
                                    }
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_DELAY:
                                    // The sync delay text box follows through
                                    // hsbSyncDelay_ValueChanged.
                                    hsbSyncDelay.Value = eventResult.OldValue;
                                    rgItem = REQUESTED_GAIN.RG_3D_SYNC_DELAY;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_REFERENCE:
                                    rgItem = REQUESTED_GAIN.RG_3D_SYNC_REFERENCE;
                                    if (eventResult.OldValue == (int)_3D_SYNC_REFERENCE_VAL.EXTERNAL)
                                    {
                                        optSyncRefExternal.Checked = true;
                                    }
                                    else if (eventResult.OldValue == (int)_3D_SYNC_REFERENCE_VAL.INTERNAL)
                                    {
                                        optSyncRefInternal.Checked = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Refresh buttons as the Undo stack may have added or Undo stack state may have changed
                            f_UpdateButtons();

                            // The buttons are refreshed because the stack position moved, then the
                            // method leaves before f_SetGain.
                            return;
                        }
                        break;
                }
            }

            // Notify the setting to the projector
            f_SetGain(rgItem, false);

            // Refresh buttons as the Undo stack state may have changed
            f_UpdateButtons();
        }

        /// <summary>
        /// Mirror of f_Undo: takes the entry Redo returns and puts its new value back into the
        /// control. It then resends that value without a new undo entry.
        /// </summary>
        private void f_Redo()
        {
            CEventGainChange eventResult;
            // Starts as RG_ALL, so an empty redo side reaches f_SetGain's default branch.
            REQUESTED_GAIN rgItem = new REQUESTED_GAIN();

            // The necessity of processing the information queue Redo
            if ((eventResult = (CEventGainChange)m_UndoStack.Redo()) != null)
            {
                // Set the value of next information
                switch (eventResult.Kind)
                {
                    // Uses NewValue where f_Undo uses OldValue. Example: entry 5→8 sets the slider
                    // back to 8.
                    case CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS:
                        hscrollBrightness.Value = eventResult.NewValue;
                        rgItem = REQUESTED_GAIN.RG_BRIGHTNESS;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_CONTRAST:
                        hscrollContrast.Value = eventResult.NewValue;
                        rgItem = REQUESTED_GAIN.RG_CONTRAST;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_COLOR:
                        hscrollColor.Value = eventResult.NewValue;
                        rgItem = REQUESTED_GAIN.RG_COLOR;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_HUE:
                        hscrollHue.Value = eventResult.NewValue;
                        rgItem = REQUESTED_GAIN.RG_HUE;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_SHARPNESS:
                        hscrollSharpness.Value = eventResult.NewValue;
                        rgItem = REQUESTED_GAIN.RG_SHARPNESS;
                        break;
                    case CEventGainChange.CHANGE_GAIN.CG_VOLUME:
                        hscrollVolume.Value = eventResult.NewValue;
                        rgItem = REQUESTED_GAIN.RG_VOLUME;
                        break;
                    // Same 3D guard as in f_Undo: without 3D support the entry is consumed and
                    // nothing is sent.
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_R:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_G:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_B:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_R:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_G:
                    case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_B:
                    case CEventGainChange.CHANGE_GAIN.CG_COLOR_TEMPERATURE:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_DARK_TIME:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_INVERT:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_DELAY:
                    case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_REFERENCE:
                        if (m_Support3D)
                        {
                            switch (eventResult.Kind)
                            {
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_R:
                                    hsbBrightnessR.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_R;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_G:
                                    hsbBrightnessG.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_G;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_BRIGHTNESS_B:
                                    hsbBrightnessB.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_BRIGHTNESS_B;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_R:
                                    hsbContrastR.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_CONTRAST_R;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_G:
                                    hsbContrastG.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_CONTRAST_G;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_WHTBAL_CONTRAST_B:
                                    hsbContrastB.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_WHTBAL_CONTRAST_B;
                                    break;
                                // The checked option comes from the stored code, as in f_Undo.
                                case CEventGainChange.CHANGE_GAIN.CG_COLOR_TEMPERATURE:
                                    rgItem = REQUESTED_GAIN.RG_COLOR_TEMPERATURE;
                                    if (eventResult.NewValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_10500K)
                                    {
                                        optColTemp10500K.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_9300K)
                                    {
                                        optColTemp9300K.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_8500K)
                                    {
                                        optColTemp8500K.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_7800K)
                                    {
                                        optColTemp7800K.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_6500K)
                                    {
                                        optColTemp6500K.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_5000K)
                                    {
                                        optColTemp5000K.Checked = true;
                                    }
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_DARK_TIME:
                                    rgItem = REQUESTED_GAIN.RG_3D_DARK_TIME;
                                    if (eventResult.NewValue == (int)_3D_DARK_TIME_VAL.DTIME_VAL_1950US)
                                    {
                                        optDarkTime1950us.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_DARK_TIME_VAL.DTIME_VAL_1300US)
                                    {
                                        optDarkTime1300us.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_DARK_TIME_VAL.DTIME_VAL_650US)
                                    {
                                        optDarkTime650us.Checked = true;
                                    }
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_INVERT:
                                    rgItem = REQUESTED_GAIN.RG_3D_SYNC_INVERT;
                                    if (eventResult.NewValue == (int)_3D_SYNC_INVERT_VAL.ON)
                                    {
                                        optSyncInvertOn.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_SYNC_INVERT_VAL.OFF)
                                    {
                                        optSyncInvertOff.Checked = true;
                                    }
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_DELAY:
                                    // The text box is updated through hsbSyncDelay_ValueChanged
                                    // before the value is sent.
                                    hsbSyncDelay.Value = eventResult.NewValue;
                                    rgItem = REQUESTED_GAIN.RG_3D_SYNC_DELAY;
                                    break;
                                case CEventGainChange.CHANGE_GAIN.CG_3D_SYNC_REFERENCE:
                                    rgItem = REQUESTED_GAIN.RG_3D_SYNC_REFERENCE;
                                    if (eventResult.NewValue == (int)_3D_SYNC_REFERENCE_VAL.EXTERNAL)
                                    {
                                        optSyncRefExternal.Checked = true;
                                    }
                                    else if (eventResult.NewValue == (int)_3D_SYNC_REFERENCE_VAL.INTERNAL)
                                    {
                                        optSyncRefInternal.Checked = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Refresh buttons as the Undo stack may have added or Undo stack state may have changed
                            f_UpdateButtons();

                            // Leaves before f_SetGain after the buttons are refreshed.
                            return;
                        }
                        break;
                }
            }

            // Notify the setting to the projector
            f_SetGain(rgItem, false);

            // Refresh buttons as the Redo stack state may have changed
            f_UpdateButtons();
        }
        /// <summary>
        /// Wait control.
        /// </summary>
        /// <param name="blnWaiting">True for waiting.</param>
        private void f_WaitingControl(bool blnWaiting)
        {
            // Stored first because f_UpdateButtons, called at the end, reads m_blnWaiting.
            m_blnWaiting = blnWaiting;

            // The cursor gives the only visible sign of a pending request besides the disabled
            // controls.
            if (blnWaiting == true)
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }

            // With a profile, each group is touched when waiting (to disable it) or when the
            // profile allows it (to re-enable it). Example: ReqGainVolumeEnabled is false, so
            // entering the wait disables volume, leaving it skips volume, and volume stays
            // disabled.
            if (m_ProjectorData.CurrentProfile != null)
            {
                // Basic adjustment has been able to do
                if (m_ProjectorData.CurrentProfile.ReqGainPictureEnabled || m_blnWaiting == true)
                {
                    // All five picture sliders share ReqGainPictureEnabled.
                    this.hscrollBrightness.Enabled = !m_blnWaiting;
                    this.hscrollContrast.Enabled = !m_blnWaiting;
                    this.hscrollColor.Enabled = !m_blnWaiting;
                    this.hscrollHue.Enabled = !m_blnWaiting;
                    this.hscrollSharpness.Enabled = !m_blnWaiting;
                }

                // Volume setting is possible
                if (m_ProjectorData.CurrentProfile.ReqGainVolumeEnabled || m_blnWaiting == true)
                {
                    // Volume has its own flag, ReqGainVolumeEnabled.
                    this.hscrollVolume.Enabled = !m_blnWaiting;
                }

                // 3D Adjustment is possible
                if (true == m_Support3D && (m_ProjectorData.CurrentProfile.Adjustment3D || m_blnWaiting == true))
                {
                    // 3D controls also need m_Support3D, since their pages may have been removed.
                    this.hsbBrightnessR.Enabled = !m_blnWaiting;
                    this.hsbBrightnessG.Enabled = !m_blnWaiting;
                    this.hsbBrightnessB.Enabled = !m_blnWaiting;
                    this.hsbContrastR.Enabled = !m_blnWaiting;
                    this.hsbContrastG.Enabled = !m_blnWaiting;
                    this.hsbContrastB.Enabled = !m_blnWaiting;
                    this.hsbSyncDelay.Enabled = !m_blnWaiting;
                    // The text box always takes the slider's Enabled state.
                    this.txtValSyncDelay.Enabled = this.hsbSyncDelay.Enabled;
                    this.optColTemp10500K.Enabled = !m_blnWaiting;
                    this.optColTemp9300K.Enabled = !m_blnWaiting;
                    this.optColTemp8500K.Enabled = !m_blnWaiting;
                    this.optColTemp7800K.Enabled = !m_blnWaiting;
                    this.optColTemp6500K.Enabled = !m_blnWaiting;
                    this.optColTemp5000K.Enabled = !m_blnWaiting;
                    this.optSyncRefExternal.Enabled = !m_blnWaiting;
                    this.optSyncRefInternal.Enabled = !m_blnWaiting;
                    this.optSyncInvertOn.Enabled = !m_blnWaiting;
                    this.optSyncInvertOff.Enabled = !m_blnWaiting;
                    this.optDarkTime1950us.Enabled = !m_blnWaiting;
                    this.optDarkTime1300us.Enabled = !m_blnWaiting;
                    this.optDarkTime650us.Enabled = !m_blnWaiting;
                }
            }
            else
            {
                // Without a profile, only entering the wait state changes anything. Leaving it
                // keeps every control as it was, and f_UpdateParam then calls f_SetControlEnabled,
                // which disables them all.
                if (true == m_blnWaiting)
                {
                    // Basic adjustment has been able to do
                    this.hscrollBrightness.Enabled = false;
                    // m_blnWaiting is true here, so each !m_blnWaiting is false, the same as the
                    // literal false on the line above.
                    this.hscrollContrast.Enabled = !m_blnWaiting;
                    this.hscrollColor.Enabled = !m_blnWaiting;
                    this.hscrollHue.Enabled = !m_blnWaiting;
                    this.hscrollSharpness.Enabled = !m_blnWaiting;

                    // Volume setting is possible
                    this.hscrollVolume.Enabled = !m_blnWaiting;

                    // 3D Adjustment is possible
                    if (m_Support3D)
                    {
                        // 3D controls are disabled too, but only when they exist on a visible
                        // page.
                        this.hsbBrightnessR.Enabled = !m_blnWaiting;
                        this.hsbBrightnessG.Enabled = !m_blnWaiting;
                        this.hsbBrightnessB.Enabled = !m_blnWaiting;
                        this.hsbContrastR.Enabled = !m_blnWaiting;
                        this.hsbContrastG.Enabled = !m_blnWaiting;
                        this.hsbContrastB.Enabled = !m_blnWaiting;
                        this.hsbSyncDelay.Enabled = !m_blnWaiting;
                        this.txtValSyncDelay.Enabled = this.hsbSyncDelay.Enabled;
                        this.optColTemp10500K.Enabled = !m_blnWaiting;
                        this.optColTemp9300K.Enabled = !m_blnWaiting;
                        this.optColTemp8500K.Enabled = !m_blnWaiting;
                        this.optColTemp7800K.Enabled = !m_blnWaiting;
                        this.optColTemp6500K.Enabled = !m_blnWaiting;
                        this.optColTemp5000K.Enabled = !m_blnWaiting;
                        this.optSyncRefExternal.Enabled = !m_blnWaiting;
                        this.optSyncRefInternal.Enabled = !m_blnWaiting;
                        this.optSyncInvertOn.Enabled = !m_blnWaiting;
                        this.optSyncInvertOff.Enabled = !m_blnWaiting;
                        this.optDarkTime1950us.Enabled = !m_blnWaiting;
                        this.optDarkTime1300us.Enabled = !m_blnWaiting;
                        this.optDarkTime650us.Enabled = !m_blnWaiting;
                    }
                }
            }

            // Refreshes the undo, redo and refresh buttons for the new wait state.
            f_UpdateButtons();
        }

        /// <summary>
        /// Filters the sync delay text in place. It cuts the text at the first character that is
        /// not a digit, except a minus sign at the start, and reports whether the last character
        /// examined was a digit.
        /// </summary>
        private bool txtValSyncDelay_TextChangedSub(object sender, System.EventArgs e)
        {
            int intPos;
            // Stays true for empty text because the loop does not run. txtValSyncDelay_TextChanged
            // then fails to parse and uses 0.
            bool blnNumeric = true;
            // sender is the text box this handler is wired to; the cast assumes that.
            for (intPos = 0; intPos < ((TextBox)sender).Text.Length; intPos ++)
            {
                string strTemp;

                // Examines one character at a time, so the anchored pattern tests a single
                // character.
                strTemp = ((TextBox)sender).Text.Substring(intPos, 1);
                // The pattern needs at least one digit, so a single character matches only when it
                // is 0-9; a lone "-" does not.
                blnNumeric = System.Text.RegularExpressions.Regex.IsMatch(strTemp, ONLY_NUMERIC);
                // Example: "-12a5" passes '-' at index 0, then '1' and '2', and fails on 'a' at
                // index 3, leaving "-12". A '-' anywhere else, as in "5-", is cut the same way.
                if (false == blnNumeric && ! (intPos == 0 && strTemp == "-"))
                {
                    // Found not allowed characters once, remove it
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Remove(intPos);
                    ((TextBox)sender).SelectionStart = ((TextBox)sender).Text.Length;
                    // Stops after the first cut. Remove(intPos) drops everything from that index
                    // on, and the Text assignment has already re-run the filter on the shorter
                    // text through TextChanged.
                    break;
                }
            }

            // False after a cut or for "-" alone, which makes the caller skip its range clamp.
            return blnNumeric;
        }

        /// <summary>
        /// Getting gain operation end completion
        /// </summary>
        public void f_CompleteGetGain()
        {
            // Clears the flag set by f_GetGain and f_SetGain. f_UpdateParam returns at once while
            // the flag is set.
            m_blnIsGettingGain = false;
        }
        /// <summary>
        /// Get gain update the operation completion
        /// </summary>
        public void f_UpdateParam()
        {
            // A read is still pending, so data is ignored until f_CompleteGetGain has cleared the
            // flag.
            if (m_blnIsGettingGain == true)
                return;

            // Returns early so that the title and the controls are left as they are.
            if (m_ProjectorData == null)
            {
                return;
            }

            // Blocks f_SetGain while this method writes slider values and radio checks. It is
            // cleared again at the end.
            m_blnStopGainOut = true;

            // Window title
            this.Text = m_Resources.GetString("AdjustmentWindowTitle") + " - " + m_ProjectorData.SettingName;

            // A MaxProgress of zero means no progress is reported: the wait ends and the controls
            // are refreshed at once. Otherwise the wait state ends only when ValueProgress reaches
            // MaxProgress. Example: 3 of 10 returns early, 10 of 10 refreshes.
            if (m_ProjectorData.MaxProgress != 0)
            {
                // All progress steps are done: leave the wait state, then fall through and
                // refresh.
                if (m_ProjectorData.ValueProgress == m_ProjectorData.MaxProgress)
                {
                    // Completion of getting gain (returns wait state)
                    f_WaitingControl(false);
                }

                // At 0 of a non-zero maximum the wait state is kept, but the controls are still
                // refreshed below.
                if (m_ProjectorData.ValueProgress != 0 && m_ProjectorData.ValueProgress != m_ProjectorData.MaxProgress)
                {
                    return;
                }
            }
            else
            {
                // No progress reporting, so the wait ends at once.
                f_WaitingControl(false);
            }

            // Sets each control's Enabled from the profile flags. The range checks below can then
            // turn sliders off again.
            f_SetControlEnabled();

            // Without a profile only enable states and highlights change; slider values and radio
            // checks keep what they had.
            if (m_ProjectorData.CurrentProfile != null)
            {
                if (m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    // Minimum is set before Maximum, and Value last. The check below keeps the
                    // Value assignment inside the new bounds, since a ScrollBar rejects values
                    // outside them.
                    this.hscrollBrightness.Minimum = m_ProjectorData.BrightnessMin;
                    this.hscrollBrightness.Maximum = m_ProjectorData.BrightnessMax;
                    int intVal = m_ProjectorData.BrightnessCurrent;
                    // An out-of-range current value leaves the slider at its previous position.
                    if (intVal >= this.hscrollBrightness.Minimum && intVal <= this.hscrollBrightness.Maximum)
                    {
                        this.hscrollBrightness.Value = intVal;
                    }
                    // A range of zero disables the slider. Example: Min 0 and Max 0 leaves nothing
                    // to choose.
                    this.hscrollBrightness.Enabled = (this.hscrollBrightness.Maximum - this.hscrollBrightness.Minimum) > 0;
                }
                if (m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    this.hscrollContrast.Minimum = m_ProjectorData.ContrastMin;
                    this.hscrollContrast.Maximum = m_ProjectorData.ContrastMax;
                    int intVal = m_ProjectorData.ContrastCurrent;
                    if (intVal >= this.hscrollContrast.Minimum && intVal <= this.hscrollContrast.Maximum)
                    {
                        this.hscrollContrast.Value = intVal;
                    }
                    this.hscrollContrast.Enabled = (this.hscrollContrast.Maximum - this.hscrollContrast.Minimum) > 0;
                }
                if (m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    this.hscrollColor.Minimum = m_ProjectorData.ColorMin;
                    this.hscrollColor.Maximum = m_ProjectorData.ColorMax;
                    int intVal = m_ProjectorData.ColorCurrent;
                    if (intVal >= this.hscrollColor.Minimum && intVal <= this.hscrollColor.Maximum)
                    {
                        this.hscrollColor.Value = intVal;
                    }
                    this.hscrollColor.Enabled = (this.hscrollColor.Maximum - this.hscrollColor.Minimum) > 0;
                }
                if (m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    this.hscrollHue.Minimum = m_ProjectorData.HueMin;
                    this.hscrollHue.Maximum = m_ProjectorData.HueMax;
                    int intVal = m_ProjectorData.HueCurrent;
                    if (intVal >= this.hscrollHue.Minimum && intVal <= this.hscrollHue.Maximum)
                    {
                        this.hscrollHue.Value = intVal;
                    }
                    this.hscrollHue.Enabled = (this.hscrollHue.Maximum - this.hscrollHue.Minimum) > 0;
                }
                if (m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    this.hscrollSharpness.Minimum = m_ProjectorData.SharpMin;
                    this.hscrollSharpness.Maximum = m_ProjectorData.SharpMax;
                    int intVal = m_ProjectorData.SharpCurrent;
                    if (intVal >= this.hscrollSharpness.Minimum && intVal <= this.hscrollSharpness.Maximum)
                    {
                        this.hscrollSharpness.Value = intVal;
                    }
                    this.hscrollSharpness.Enabled = (this.hscrollSharpness.Maximum - this.hscrollSharpness.Minimum) > 0;
                }
                // Volume follows ReqGainVolumeEnabled instead of the picture flag.
                if (m_ProjectorData.CurrentProfile.ReqGainVolumeEnabled)
                {
                    this.hscrollVolume.Minimum = m_ProjectorData.VolumeMin;
                    this.hscrollVolume.Maximum = m_ProjectorData.VolumeMax;
                    int intVal = m_ProjectorData.VolumeCurrent;
                    if (intVal >= this.hscrollVolume.Minimum && intVal <= this.hscrollVolume.Maximum)
                    {
                        this.hscrollVolume.Value = intVal;
                    }
                    this.hscrollVolume.Enabled = (this.hscrollVolume.Maximum - this.hscrollVolume.Minimum) > 0;
                }

                // 3D

                if (m_Support3D)
                {
                    // Reused for each white balance item and then for color temperature.
                    PJData.GAIN_INFO2 gainInfo;

                    gainInfo = m_ProjectorData.WhtBalBrightnessR_3D;
                    // White balance ranges come from the GAIN_INFO2 fields and are cast to int for
                    // the scrollbar.
                    this.hsbBrightnessR.Minimum = (int)(gainInfo.MinVal);
                    this.hsbBrightnessR.Maximum = (int)(gainInfo.MaxVal);
                    int intVal = gainInfo.CurrentVal;
                    // The same range guard as the basic sliders applies before Value is set.
                    if (intVal >= this.hsbBrightnessR.Minimum && intVal <= this.hsbBrightnessR.Maximum)
                    {
                        this.hsbBrightnessR.Value = intVal;
                    }
                    bool bEnabled;
                    // bEnabled is reused for each 3D slider below.
                    bEnabled = (this.hsbBrightnessR.Maximum - this.hsbBrightnessR.Minimum) > 0;
                    this.hsbBrightnessR.Enabled = bEnabled;

                    gainInfo = m_ProjectorData.WhtBalBrightnessG_3D;
                    this.hsbBrightnessG.Minimum = (int)(gainInfo.MinVal);
                    this.hsbBrightnessG.Maximum = (int)(gainInfo.MaxVal);
                    intVal = gainInfo.CurrentVal;
                    if (intVal >= this.hsbBrightnessG.Minimum && intVal <= this.hsbBrightnessG.Maximum)
                    {
                        this.hsbBrightnessG.Value = intVal;
                    }
                    bEnabled = (this.hsbBrightnessG.Maximum - this.hsbBrightnessG.Minimum) > 0;
                    this.hsbBrightnessG.Enabled = bEnabled;

                    gainInfo = m_ProjectorData.WhtBalBrightnessB_3D;
                    this.hsbBrightnessB.Minimum = (int)(gainInfo.MinVal);
                    this.hsbBrightnessB.Maximum = (int)(gainInfo.MaxVal);
                    intVal = gainInfo.CurrentVal;
                    if (intVal >= this.hsbBrightnessB.Minimum && intVal <= this.hsbBrightnessB.Maximum)
                    {
                        this.hsbBrightnessB.Value = intVal;
                    }
                    bEnabled = (this.hsbBrightnessB.Maximum - this.hsbBrightnessB.Minimum) > 0;
                    this.hsbBrightnessB.Enabled = bEnabled;

                    gainInfo = m_ProjectorData.WhtBalContrastR_3D;
                    this.hsbContrastR.Minimum = (int)(gainInfo.MinVal);
                    this.hsbContrastR.Maximum = (int)(gainInfo.MaxVal);
                    intVal = gainInfo.CurrentVal;
                    if (intVal >= this.hsbContrastR.Minimum && intVal <= this.hsbContrastR.Maximum)
                    {
                        this.hsbContrastR.Value = intVal;
                    }
                    bEnabled = (this.hsbContrastR.Maximum - this.hsbContrastR.Minimum) > 0;
                    this.hsbContrastR.Enabled = bEnabled;

                    gainInfo = m_ProjectorData.WhtBalContrastG_3D;
                    this.hsbContrastG.Minimum = (int)(gainInfo.MinVal);
                    this.hsbContrastG.Maximum = (int)(gainInfo.MaxVal);
                    intVal = gainInfo.CurrentVal;
                    if (intVal >= this.hsbContrastG.Minimum && intVal <= this.hsbContrastG.Maximum)
                    {
                        this.hsbContrastG.Value = intVal;
                    }
                    bEnabled = (this.hsbContrastG.Maximum - this.hsbContrastG.Minimum) > 0;
                    this.hsbContrastG.Enabled = bEnabled;

                    gainInfo = m_ProjectorData.WhtBalContrastB_3D;
                    this.hsbContrastB.Minimum = (int)(gainInfo.MinVal);
                    this.hsbContrastB.Maximum = (int)(gainInfo.MaxVal);
                    intVal = gainInfo.CurrentVal;
                    if (intVal >= this.hsbContrastB.Minimum && intVal <= this.hsbContrastB.Maximum)
                    {
                        this.hsbContrastB.Value = intVal;
                    }
                    bEnabled = (this.hsbContrastB.Maximum - this.hsbContrastB.Minimum) > 0;
                    this.hsbContrastB.Enabled = bEnabled;

                    // All options are cleared first, so a CurrentVal that matches no code leaves
                    // none checked, which f_SetGain treats as nothing to send.
                    this.optColTemp10500K.Checked = false;
                    this.optColTemp9300K.Checked = false;
                    this.optColTemp8500K.Checked = false;
                    this.optColTemp7800K.Checked = false;
                    this.optColTemp6500K.Checked = false;
                    this.optColTemp5000K.Checked = false;
                    gainInfo = m_ProjectorData.ColorTemperature_3D;
                    // An empty range disables all six options instead of checking one.
                    if (gainInfo.MaxVal - gainInfo.MinVal > 0)
                    {
                        intVal = gainInfo.CurrentVal;
                        if (intVal == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_10500K)
                        {
                            this.optColTemp10500K.Checked = true;
                        }
                        else if (intVal == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_9300K)
                        {
                            this.optColTemp9300K.Checked = true;
                        }
                        else if (intVal == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_8500K)
                        {
                            this.optColTemp8500K.Checked = true;
                        }
                        else if (intVal == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_7800K)
                        {
                            this.optColTemp7800K.Checked = true;
                        }
                        else if (intVal == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_6500K)
                        {
                            this.optColTemp6500K.Checked = true;
                        }
                        else if (intVal == (int)_3D_COLOR_TEMP_VAL.CTEMP_VAL_5000K)
                        {
                            this.optColTemp5000K.Checked = true;
                        }
                    }
                    else
                    {
                        this.optColTemp10500K.Enabled = false;
                        this.optColTemp9300K.Enabled = false;
                        this.optColTemp8500K.Enabled = false;
                        this.optColTemp7800K.Enabled = false;
                        this.optColTemp6500K.Enabled = false;
                        this.optColTemp5000K.Enabled = false;
                    }

                    // Cleared first for the same reason as the color temperature options.
                    this.optDarkTime1950us.Checked = false;
                    this.optDarkTime1300us.Checked = false;
                    this.optDarkTime650us.Checked = false;
                    // Dark time uses the IsAdj flag rather than a range to choose between checking
                    // an option and disabling the group.
                    if (m_ProjectorData.IsAdjDarkTime_3D == true)
                    {
                        intVal = m_ProjectorData.DarkTime_3D.CurrentVal;
                        if (intVal == (int)_3D_DARK_TIME_VAL.DTIME_VAL_1950US)
                        {
                            this.optDarkTime1950us.Checked = true;
                        }
                        else if (intVal == (int)_3D_DARK_TIME_VAL.DTIME_VAL_1300US)
                        {
                            this.optDarkTime1300us.Checked = true;
                        }
                        else if (intVal == (int)_3D_DARK_TIME_VAL.DTIME_VAL_650US)
                        {
                            this.optDarkTime650us.Checked = true;
                        }
                    }
                    else
                    {
                        this.optDarkTime1950us.Enabled = false;
                        this.optDarkTime1300us.Enabled = false;
                        this.optDarkTime650us.Enabled = false;
                    }

                    // Cleared first, then set from IsAdjSyncInvert_3D the same way as dark time.
                    this.optSyncInvertOn.Checked = false;
                    this.optSyncInvertOff.Checked = false;
                    if (m_ProjectorData.IsAdjSyncInvert_3D == true)
                    {
                        intVal = m_ProjectorData.SyncInvert_3D.CurrentVal;
                        if (intVal == (int)_3D_SYNC_INVERT_VAL.ON)
                        {
                            this.optSyncInvertOn.Checked = true;
                        }
                        else if (intVal == (int)_3D_SYNC_INVERT_VAL.OFF)
                        {
                            this.optSyncInvertOff.Checked = true;
                        }
                    }
                    else
                    {
                        this.optSyncInvertOn.Enabled = false;
                        this.optSyncInvertOff.Enabled = false;
                    }

                    PJData._3D_PARAMETER2 _3DParam2Info;
                    _3DParam2Info = m_ProjectorData.SyncDelay_3D;
                    // Sync delay range comes from the _3D_PARAMETER2 fields.
                    this.hsbSyncDelay.Minimum = (int)(_3DParam2Info.MinVal);
                    this.hsbSyncDelay.Maximum = (int)(_3DParam2Info.MaxVal);
                    // LargeChange 1 lets the thumb reach Maximum. A ScrollBar's highest value
                    // reachable by the user is Maximum - LargeChange + 1, e.g. 31 - 1 + 1 = 31.
                    this.hsbSyncDelay.LargeChange = 1;
                    this.hsbSyncDelay.SmallChange = 1;
                    intVal = _3DParam2Info.CurrentVal;
                    if (intVal >= this.hsbSyncDelay.Minimum && intVal <= this.hsbSyncDelay.Maximum)
                    {
                        this.hsbSyncDelay.Value = intVal;
                    }
                    // The text is copied from the slider even when CurrentVal was out of range, so
                    // box and slider agree after a refresh.
                    this.txtValSyncDelay.Text = this.hsbSyncDelay.Value.ToString();
                    // A zero range disables both the slider and its text box.
                    bEnabled = (this.hsbSyncDelay.Maximum - this.hsbSyncDelay.Minimum) > 0;
                    this.hsbSyncDelay.Enabled = bEnabled;
                    this.txtValSyncDelay.Enabled = this.hsbSyncDelay.Enabled;

                    // Cleared first, then set from IsAdjSyncReference_3D the same way as dark
                    // time.
                    this.optSyncRefExternal.Checked = false;
                    this.optSyncRefInternal.Checked = false;
                    if (m_ProjectorData.IsAdjSyncReference_3D == true)
                    {
                        intVal = m_ProjectorData.SyncReference_3D.CurrentVal;
                        if (intVal == (int)_3D_SYNC_REFERENCE_VAL.EXTERNAL)
                        {
                            this.optSyncRefExternal.Checked = true;
                        }
                        else if (intVal == (int)_3D_SYNC_REFERENCE_VAL.INTERNAL)
                        {
                            this.optSyncRefInternal.Checked = true;
                        }
                    }
                    else
                    {
                        this.optSyncRefExternal.Enabled = false;
                        this.optSyncRefInternal.Enabled = false;
                    }
                }
            }

            // Highlights are recalculated from the values just written.
            f_UpdateDefaultValueView();

            // Gain output is allowed again, so user edits reach f_SetGain from here on.
            m_blnStopGainOut = false;
        }
        /// <summary>
        /// Setting of Permit control
        /// </summary>
        public void f_SetControlEnabled()
        {
            // If you implement the profile was get
            if (m_ProjectorData.CurrentProfile != null)
            {
                // Brightness Parameter
                if (hscrollBrightness.Enabled != m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    // Each control is compared before assignment, so Enabled is written only when
                    // it changes. All picture sliders follow ReqGainPictureEnabled.
                    hscrollBrightness.Enabled = m_ProjectorData.CurrentProfile.ReqGainPictureEnabled;
                }
                // Contrast Parameter
                if (hscrollContrast.Enabled != m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    hscrollContrast.Enabled = m_ProjectorData.CurrentProfile.ReqGainPictureEnabled;
                }
                // Color Parameter
                if (hscrollColor.Enabled != m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    hscrollColor.Enabled = m_ProjectorData.CurrentProfile.ReqGainPictureEnabled;
                }
                // Hue Parameter
                if (hscrollHue.Enabled != m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    hscrollHue.Enabled = m_ProjectorData.CurrentProfile.ReqGainPictureEnabled;
                }
                // Sharpness Parameter
                if (hscrollSharpness.Enabled != m_ProjectorData.CurrentProfile.ReqGainPictureEnabled)
                {
                    hscrollSharpness.Enabled = m_ProjectorData.CurrentProfile.ReqGainPictureEnabled;

                }
                // Volume Parameter
                if (hscrollVolume.Enabled != m_ProjectorData.CurrentProfile.ReqGainVolumeEnabled)
                {
                    // Volume follows its own ReqGainVolumeEnabled flag.
                    hscrollVolume.Enabled = m_ProjectorData.CurrentProfile.ReqGainVolumeEnabled;

                }

                // 3D controls follow Adjustment3D, the same flag that decided m_Support3D at load
                // time.
                if (m_Support3D)
                {
                    // White balance brightness (R) Parameter
                    if (hsbBrightnessR.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbBrightnessR.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;

                    }
                    // White balance brightness (G) Parameter
                    if (hsbBrightnessG.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbBrightnessG.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;

                    }
                    // White balance brightness (B) Parameter
                    if (hsbBrightnessB.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbBrightnessB.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;

                    }
                    // White balance contrast (R) Parameter
                    if (hsbContrastR.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbContrastR.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;

                    }
                    // White balance contrast (G) Parameter
                    if (hsbContrastG.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbContrastG.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;

                    }
                    // White balance contrast (B) Parameter
                    if (hsbContrastB.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbContrastB.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                    }
                    // Sync Delay
                    if (hsbSyncDelay.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        hsbSyncDelay.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                    }
                    // The text box copies the slider's final state without its own comparison.
                    this.txtValSyncDelay.Enabled = this.hsbSyncDelay.Enabled;
                    // Color Temperature
                    if (optColTemp5000K.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        // The 5000K option stands for the whole group: if its state differs, all
                        // six are set together.
                        optColTemp10500K.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optColTemp9300K.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optColTemp8500K.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optColTemp7800K.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optColTemp6500K.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optColTemp5000K.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                    }
                    // Sync Reference
                    if (optSyncRefInternal.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        // The Internal option stands for the pair.
                        optSyncRefExternal.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optSyncRefInternal.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                    }
                    // Sync Invert
                    if (optSyncInvertOn.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        // The On option stands for the pair.
                        optSyncInvertOn.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optSyncInvertOff.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                    }
                    // Dark Time
                    if (optDarkTime650us.Enabled != m_ProjectorData.CurrentProfile.Adjustment3D)
                    {
                        // The 650us option stands for all three.
                        optDarkTime1950us.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optDarkTime1300us.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                        optDarkTime650us.Enabled = m_ProjectorData.CurrentProfile.Adjustment3D;
                    }
                }
            }
            // CurrentProfile == Null
            else
            {
                // Brightness Parameter
                if (true == hscrollBrightness.Enabled)
                {
                    // No profile: every adjustable control is turned off.
                    hscrollBrightness.Enabled = false;
                }
                // Contrast Parameter
                if (true == hscrollContrast.Enabled)
                {
                    hscrollContrast.Enabled = false;
                }
                // Color Parameter
                if (true == hscrollColor.Enabled)
                {
                    hscrollColor.Enabled = false;
                }
                // Hue Parameter
                if (true == hscrollHue.Enabled)
                {
                    hscrollHue.Enabled = false;
                }
                // Sharpness Parameter
                if (true == hscrollSharpness.Enabled)
                {
                    hscrollSharpness.Enabled = false;

                }
                // Volume Parameter
                if (true == hscrollVolume.Enabled)
                {
                    hscrollVolume.Enabled = false;
                }

                if (m_Support3D)
                {
                    // 3D controls are set here without the comparison used elsewhere in this
                    // method.
                    hsbBrightnessR.Enabled = false;
                    hsbBrightnessG.Enabled = false;
                    hsbBrightnessB.Enabled = false;
                    hsbContrastR.Enabled = false;
                    hsbContrastG.Enabled = false;
                    hsbContrastB.Enabled = false;
                    hsbSyncDelay.Enabled = false;
                    this.txtValSyncDelay.Enabled = this.hsbSyncDelay.Enabled;
                    this.optColTemp10500K.Enabled = false;
                    this.optColTemp9300K.Enabled = false;
                    this.optColTemp8500K.Enabled = false;
                    this.optColTemp7800K.Enabled = false;
                    this.optColTemp6500K.Enabled = false;
                    this.optColTemp5000K.Enabled = false;
                    this.optSyncRefExternal.Enabled = false;
                    this.optSyncRefInternal.Enabled = false;
                    this.optSyncInvertOn.Enabled = false;
                    this.optSyncInvertOff.Enabled = false;
                    this.optDarkTime1950us.Enabled = false;
                    this.optDarkTime1300us.Enabled = false;
                    this.optDarkTime650us.Enabled = false;
                }
            }
        }
    }
}
