using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Properties;
using structure;
using Novapoint.Environment.Wrapper;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// This is the base class of the geometric element edit dialogs
    /// such as the horizontal alignment, the cross section etc.
    /// </summary>
    public class CGeometricElementBaseForm : Form, IDisposable
    {
        public enum DialogState_e
        {
            /// <summary>
            /// DLG_STATE_MAX comes after all real states and is not a state itself.
            /// </summary>
            DLG_STATE_INVALID = 0,
            DLG_STATE_OPEN = 1,
            DLG_STATE_CLOSED = 2,
            DLG_STATE_CHANGES_APPLIED = 3,
            DLG_STATE_CHANGES_IN_DLG = 4,
            DLG_STATE_INVALIDINPUT = 5,
            DLG_STATE_TERMINATED = 6,
            DLG_STATE_MAX = 7,

            // The same states under the names the element dialogs use: changes made in the dialog and
            // not yet applied, and changes applied.
            ChangesNotApplied = DLG_STATE_CHANGES_IN_DLG,
            MODIFIED = DLG_STATE_CHANGES_IN_DLG,
            Modified = DLG_STATE_CHANGES_IN_DLG,
            changed = DLG_STATE_CHANGES_IN_DLG,
            CHANGED = DLG_STATE_CHANGES_IN_DLG,
            APPLY = DLG_STATE_CHANGES_IN_DLG,
            DS_POSSIBLE_CHANGES = DLG_STATE_CHANGES_IN_DLG,
            ChangesApplied = DLG_STATE_CHANGES_APPLIED,
            SAVED = DLG_STATE_CHANGES_APPLIED,
            Ready = DLG_STATE_CHANGES_APPLIED,
            applied = DLG_STATE_CHANGES_APPLIED,
            NOCHANGES = DLG_STATE_CHANGES_APPLIED,
            OK = DLG_STATE_CHANGES_APPLIED,
            DS_CHANGES_DONE = DLG_STATE_CHANGES_APPLIED,
            // Files of other versions name some values by other names: those stand for the same value.
            editExistingElement = DLG_STATE_CHANGES_IN_DLG,
            ciDS_ChangeSinceApplyMade = DLG_STATE_CHANGES_IN_DLG,
            existingElements = DLG_STATE_CHANGES_APPLIED,
            ciDS_ChangeSinceInitOrLastApply = DLG_STATE_CHANGES_APPLIED
        };

        public delegate void ElementChangeHandler(double dChainageNo);
        public event ElementChangeHandler ElementChangeEvent;
        DialogState_e m_eState;
        protected SectionControl m_SectionControl;
        protected bool m_bInitializing = true;
        bool m_bElement; // True if we are creating a new element
        CManagedStructuredElement m_Element;
        CManagedStructuredElement m_OriginalElement;
        CManagedStructuredElement m_ParentElement;
        CFormManager m_FormManager;
        protected RefLine m_CopyRefLine; // Copy of the ref line that can be modified by user input without affecting the data
        private RefLine m_OriginalRefLine; // Ref line that match of the element associted with this form
        bool m_bAlreadyDisposed;
        /// <summary>
        /// The form manager gives this id out and expects it back when the form is hidden.
        /// </summary>
        int m_ShowPermissionID; // form may only be shown when permission have granted by form manager
        protected string m_ContextURLName;

        /// <summary>
        /// 150100 is used as the help id unless a derived form assigns WikiHelpId.
        /// </summary>
        private int m_WikiHelpId = 150100; // base id, used if a derived form does not override this property.

        protected System.Windows.Forms.Button m_btnOK;
        protected System.Windows.Forms.Button m_btnApply;
        protected System.Windows.Forms.Button m_btnClose;
        protected System.Windows.Forms.GroupBox m_grpboxSection;
        protected System.Windows.Forms.Button m_btnHelp;
        private System.Windows.Forms.TextBox m_txtReadOnlyTip;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Is this form used for creating a new element?
        /// </summary>
        public bool NewElement
        {
            get { return m_bElement; }
            set { m_bElement = value; }
        }

        public bool ReadOnly
        {
            // The getter reads Enabled, while the setter below changes Visible and does not change
            // Enabled.
            get { return !m_btnOK.Enabled; }
            set
            {
                m_btnOK.Visible = m_btnApply.Visible = !value;
                // The tip is placed on the row of the hidden OK and Apply buttons and stretched to
                // Apply's right edge, so it takes up their space.
                m_txtReadOnlyTip.Top = m_btnOK.Top;
                m_txtReadOnlyTip.Width = m_btnApply.Right - m_txtReadOnlyTip.Left;
                m_txtReadOnlyTip.Visible = !m_btnOK.Visible;
            }
        }

        /// <summary>
        /// State where the current content of this form is stored in
        /// </summary>
        public DialogState_e DialogState
        {
            get { return m_eState; }
            set { m_eState = value; }
        }

        /// <summary>
        /// Sectin from-to part of the dialog
        /// </summary>
        public SectionControl MySectionCtrl
        {
            get { return m_SectionControl; }
        }

        /// <summary>
        /// The geometric element to connect this dialog to
        /// </summary>
        public CManagedStructuredElement GeometricElement
        {
            get { return (m_Element); }
            set { m_Element = (CManagedStructuredElement)value; }
        }

        public CManagedStructuredElement OriginalGeometricElement
        {
            get { return (m_OriginalElement); }
            set { m_OriginalElement = (CManagedStructuredElement)value; }
        }

        protected CManagedStructuredElement GeometricParentElement
        {
            get { return (m_ParentElement); }
            set { m_ParentElement = (CManagedStructuredElement)value; }
        }

        /// <summary>
        /// Copy of the Original Ref Line of the CManagedStructuredElement
        /// being created/edited
        /// </summary>
        public RefLine CopyRefLine
        {
            get { return (m_CopyRefLine); }
            set { m_CopyRefLine = (RefLine)value; }
        }

        /// <summary>
        /// Original Ref Line of the CManagedStructuredElement being created/edited
        /// </summary>
        public RefLine OriginalRefLine
        {
            get { return (m_OriginalRefLine); }
            set { m_OriginalRefLine = (RefLine)value; }
        }


        /// <summary>
        /// how many clicks do we need to have for this element?
        /// </summary>
        public virtual int PointsRequired
        {
            // Derived forms override this with the number of picks their element needs. The base
            // form needs one.
            get { return 1; }
        }

        /// <summary>
        /// Permission ID for showing the form
        /// </summary>
        public int ShowPermissionID
        {
            get { return (m_ShowPermissionID); }
            set { m_ShowPermissionID = value; }

        }

        /// <summary>
        /// Set/Get the Form Manager for this dialog
        /// </summary>
        public CFormManager MyFormManager
        {
            get { return (m_FormManager); }
            set { m_FormManager = value; }
        }

        /// <summary>
        /// When this is false, OK and Apply skip section validation, for forms whose section fields
        /// are not used.
        /// </summary>
        public bool ValidateSectionControl { get; set; } = true;
        protected int WikiHelpId
        {
            get { return m_WikiHelpId; }
            set { m_WikiHelpId = value; }
        }
        public virtual string ShowStopText => Resources.strWarningNoDisplayD;


        /// <summary>
        /// Constructor
        /// </summary>
        public CGeometricElementBaseForm()
        {
            // following code sets the language to the installed user language.
            String szLang = NpEnviro.GetUICultureName();
            // An empty name skips the culture switch. The culture is set before
            // InitializeComponent so that ApplyResources loads localized texts in that language.
            // An unknown culture name throws, is caught and ignored, and the thread keeps its
            // current UI culture.
            if (0 != szLang.CompareTo(""))
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture =
                        new System.Globalization.CultureInfo(szLang);
                }
                catch (Exception e)
                {
                    e.GetType();
                }
            }

            // Required for Windows Form Designer support
            InitializeComponent();

            // This must follow InitializeComponent, because InitSectionControl adds the control to
            // m_grpboxSection, which only exists after that call.
            InitSectionControl();
            // A new form starts as closed, not invalid, until a form manager or a caller opens it.
            DialogState = DialogState_e.DLG_STATE_CLOSED;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CGeometricElementBaseForm()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls, and the finalizer after an explicit Dispose,
            // a no-op.
            if (m_bAlreadyDisposed)
            {
                return;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // CleanUp sets CopyRefLine to null, so a form that was closed normally does not
                // dispose the copy a second time here.
                if (CopyRefLine != null)
                {
                    CopyRefLine.Dispose();
                }

            }

            base.Dispose(disposing);
            // The flag is set only after base.Dispose returns. If base.Dispose throws, a later
            // call will try again.
            m_bAlreadyDisposed = true;
        }

        /// <summary>
        /// Dispose resources.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This function inits the section control and adds it to the group box for section
        /// controls
        /// </summary>
        private void InitSectionControl()
        {
            m_SectionControl = new SectionControl();
            m_SectionControl.FromChainage = 0;
            m_SectionControl.Location = new System.Drawing.Point(8, 16);
            m_SectionControl.MaxChainage = 0;
            m_SectionControl.MinChainage = 0;
            m_SectionControl.Name = "m_SectionControl";
            m_SectionControl.Size = new System.Drawing.Size(280, 75);
            m_SectionControl.TabIndex = 0;
            m_SectionControl.ToChainage = 0;

            // Add eventhandler to handle changes of interest in the section control
            System.EventHandler SectCtrlHandler = new System.EventHandler(SectionCtrlUpdated);
            MySectionCtrl.SectionUpdated += SectCtrlHandler;
            MySectionCtrl.m_txtFromChainage.InvalidFormatEvent +=
                new CNumberTextBox.TextBoxInvalidFormatDelegate(InvalidFromChainageFormat);
            MySectionCtrl.m_txtToChainage.InvalidFormatEvent += new CNumberTextBox.TextBoxInvalidFormatDelegate(InvalidToChainageFormat);
            MySectionCtrl.m_txtInterval.InvalidFormatEvent += new CNumberTextBox.TextBoxInvalidFormatDelegate(InvalidIntervalFormat);

            // Add event handler to force focus to owner window when message box is shown from the section control
            System.EventHandler SectCtrlMsgBoxHandler = new System.EventHandler(MessageBoxDisplayed);
            MySectionCtrl.MessageBoxDisplayed += SectCtrlMsgBoxHandler;

            m_grpboxSection.Controls.AddRange(new System.Windows.Forms.Control[] { m_SectionControl });
            m_SectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// This method initializes the components in the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CGeometricElementBaseForm));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_grpboxSection = new System.Windows.Forms.GroupBox();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.m_btnHelp = new System.Windows.Forms.Button();
            this.m_txtReadOnlyTip = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // m_btnOK
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // m_grpboxSection
            resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
            this.m_grpboxSection.Name = "m_grpboxSection";
            this.m_grpboxSection.TabStop = false;
            // m_btnApply
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            // m_btnClose
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.CausesValidation = false;
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // m_btnHelp
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.CausesValidation = false;
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // m_txtReadOnlyTip
            resources.ApplyResources(this.m_txtReadOnlyTip, "m_txtReadOnlyTip");
            this.m_txtReadOnlyTip.BackColor = System.Drawing.SystemColors.Control;
            this.m_txtReadOnlyTip.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_txtReadOnlyTip.Name = "m_txtReadOnlyTip";
            this.m_txtReadOnlyTip.ReadOnly = true;
            // CGeometricElementBaseForm
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_txtReadOnlyTip);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnApply);
            this.Controls.Add(this.m_grpboxSection);
            this.Controls.Add(this.m_btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CGeometricElementBaseForm";
            this.Activated += new System.EventHandler(this.CGeometricElementBaseForm_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CGeometricElementBaseForm_Closing);
            this.Move += new System.EventHandler(this.CGeometricElementBaseForm_Move);
            this.VisibleChanged += new System.EventHandler(this.CGeometricElementBaseForm_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// VisibleChanged event handler to track when the form is shown/hidden
        /// </summary>
        /// <param name="sender">dialog sending the event</param>
        /// <param name="e">context of the event</param>
        private void CGeometricElementBaseForm_VisibleChanged(object sender, System.EventArgs e)
        {
            // Only hiding is reported. The permission id tells the manager which granted show
            // permission has ended.
            if (!Visible && m_FormManager != null)
            {
                m_FormManager.FormHidden(ShowPermissionID);
            }
        }

        /// <summary>
        /// Event handler to handle when the "Apply" button is clicked.
        /// This will apply the changes.
        /// </summary>
        /// <param name="sender">dialog sending the event</param>
        /// <param name="e">context of the event</param>
        protected void m_btnApply_Click(object sender, System.EventArgs e)
        {
            // if there is still something wrong with the section data entered, we must return.
            if (ValidateSectionControl && MySectionCtrl.ForceControlValidation(true))
            {
                return;
            }

            // The data is correct, lets see if we are connected to a form manager
            if (MyFormManager != null)
            {
                // With a form manager, the manager applies the changes instead of this form.
                MyFormManager.ApplyBtnClicked(this);
                return;
            }

            // we didn't run from the form manager, lets just apply the data and return.
            ApplyElementChanges();
        }

        /// <summary>
        /// Invalid format for entering from chainage event handler.
        /// </summary>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        private double InvalidFromChainageFormat(Control sender, string sMsg)
        {
            MessageBox.Show(this, sMsg, "Invalid " + sender.Name + " Format", MessageBoxButtons.OK,
                MessageBoxIcon.Error);

            // The returned value is the element's current From chainage, which the text box takes
            // back after an invalid entry.
            return GeometricElement.FromChainage;
        }

        /// <summary>
        /// Invalid format for entering to chainage event handler.
        /// </summary>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        private double InvalidToChainageFormat(Control sender, string sMsg)
        {
            MessageBox.Show(this, sMsg, "Invalid " + sender.Name + " Format", MessageBoxButtons.OK,
                MessageBoxIcon.Error);

            // The returned value is the element's current To chainage, restored after an invalid
            // entry.
            return GeometricElement.ToChainage;
        }

        /// <summary>
        /// Invalid format for entering intervla event handler.
        /// </summary>
        /// <param name="sMsg"></param>
        /// <returns></returns>
        private double InvalidIntervalFormat(Control sender, string sMsg)
        {
            MessageBox.Show(this, sMsg, "Invalid " + sender.Name + " Format", MessageBoxButtons.OK,
                MessageBoxIcon.Error);

            // The returned value is the element's current interval, restored after an invalid
            // entry.
            return GeometricElement.Interval;
        }

        /// <summary>
        /// Event handler to handle when the "OK" button is clicked.
        /// This will apply the changes.
        /// </summary>
        /// <param name="sender">dialog sending the event</param>
        /// <param name="e">context of the event</param>
        protected void m_btnOK_Click(object sender, System.EventArgs e)
        {
            // if there is still something wrong with the section data entered, we must return.
            if (ValidateSectionControl && MySectionCtrl.ForceControlValidation(true))
            {
                return;
            }

            // The data is correct, lets see if we are connected to a form manager
            if (MyFormManager != null)
            {
                MyFormManager.OKBtnClicked(this);
                return;
            }

            // we didn't run from the form manager, lets just close ourself.
            Close();
        }

        /// <summary>
        /// Event handler to handle when the "Close" button is clicked.
        /// This will close the dialog
        /// </summary>
        /// <param name="sender">dialog sending the event</param>
        /// <param name="e">context of the event</param>
        private void m_btnClose_Click(object sender, System.EventArgs e)
        {
            // are we hooked up to a form manager?
            if (MyFormManager != null)
            {
                MyFormManager.CloseBtnClicked(this);
                return;
            }

            // just close ourself
            Close();
        }

        /// <summary>
        /// Checks if the from and to chainage defines an element identical to this.
        /// meaning that the checked chainage is identical or more extended than this.
        /// </summary>
        /// <param name="dFromChainage"></param>
        /// <param name="dToChainage"></param>
        /// <returns></returns>
        public virtual bool CheckOverlappingElement(double dFromChainage, double dToChainage)
        {
            return false;
        }

        /// <summary>
        /// Checks if the surface extent is valid.
        /// At least one surface must have different sign
        /// </summary>
        /// <param name="lSurfSet"></param>
        /// <param name="dFrom"></param>
        /// <param name="dTo"></param>
        /// <returns></returns>
        public static bool CheckValidSurfaceCount(ArrayList lSurfSet, double dFrom, double dTo)
        {
            bool bNegative = false;
            bool bPositive = false;
            StringBuilder sMsg = new StringBuilder();

            // Every item must be a boxed double, or the cast throws. Zeros count as neither
            // negative nor positive. For example, {-2.5, 3.0} passes, while {0, 1.2} and an empty
            // list fail and show the warning.
            for (var nIndex = 0; nIndex < lSurfSet.Count; nIndex++)
            {
                if ((double)lSurfSet[nIndex] < 0)
                {
                    bNegative = true;
                }

                if ((double)lSurfSet[nIndex] > 0)
                {
                    bPositive = true;
                }
            }

            if (bNegative && bPositive)
            {
                return true;
            }

            // dFrom and dTo are used only in the message text, so the user can see which range
            // failed.
            sMsg.Append(Resources.strWarningSurfaceExtentRange + " " + dFrom + "/" + dTo);
            MessageBox.Show(sMsg.ToString(), Resources.strWarningSurfaceExtentCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        /// <summary>
        /// This function applies the data in this dialog to the geometric element
        /// </summary>
        /// <returns></returns>
        public virtual bool ApplyElementChanges()
        {
            // Fire event in order for form manager to have it's copy of the ref line being edited
            // updated if this dialog is connected to a form manager.
            ElementChangeHandler handler = ElementChangeEvent;
            // The event carries the element's From chainage. With no subscribers, nothing is
            // raised and the method still returns true.
            handler?.Invoke(GeometricElement.FromChainage);

            return (true);
        }

        /// <summary>
        /// Event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void SectionCtrlUpdated(object sender, EventArgs e)
        {
            // While m_bInitializing is true, filling the controls from the element must not count
            // as a user change or be written back to the element.
            if (m_bInitializing)
            {
                return;
            }

            try
            {
                // Name, From and To are written back together as soon as any one of them differs,
                // and the dialog is then marked as changed.
                if ((!GeometricElement.Name.Equals(MySectionCtrl.m_txtName.Text))
                    || (GeometricElement.FromChainage != Double.Parse(MySectionCtrl.FromChainage.ToString()))
                    || (GeometricElement.ToChainage != Double.Parse(MySectionCtrl.ToChainage.ToString())))
                {
                    DialogState = DialogState_e.DLG_STATE_CHANGES_IN_DLG;

                    GeometricElement.Name = MySectionCtrl.m_txtName.Text;
                    GeometricElement.FromChainage = MySectionCtrl.FromChainage;
                    GeometricElement.ToChainage = MySectionCtrl.ToChainage;
                }

                // The interval is compared and copied only when its field is shown, so a hidden
                // interval never overwrites the element's value.
                if (MySectionCtrl.IntervalVisible)
                {
                    if (!GeometricElement.Interval.Equals(MySectionCtrl.Interval))
                    {
                        GeometricElement.Interval = MySectionCtrl.Interval;
                        DialogState = DialogState_e.DLG_STATE_CHANGES_IN_DLG;
                    }
                }
            }
            catch (IStructureExceptionWrapper)
            {
                ExceptionForm dlg = new ExceptionForm();
                dlg.ShowDialog();
            }
            catch (FormatException ex)
            {
                MessageBox.Show(this, ex.Message, "Format Exception Caught", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Exception Caught", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handle when message box is about to be shown in the section control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void MessageBoxDisplayed(object sender, EventArgs e)
        {
            // The owner window is redrawn before a modal message box blocks it. Otherwise, areas
            // covered by this form would stay stale.
            if (this.Owner != null)
            {
                // force redraw on owner form before message box is shown
                this.Owner.Invalidate();
            }

            // then force a redraw on this form before the message box is shown.
            this.Refresh();
        }

        /// <summary>
        /// Sets the state of the dialog to something has changed in the dialog
        /// that may need to be applied.
        /// </summary>
        protected void SetChangesOccured()
        {
            DialogState = DialogState_e.DLG_STATE_CHANGES_IN_DLG;
        }

        /// <summary>
        /// Function that is called when we are creating a new element.
        /// Data have been set in to the structureElement, so we will
        /// load that to the dialog.
        /// </summary>
        /// <param name="structureElement"></param>
        /// <param name="structure"></param>
        /// <param name="createInfo"></param>
        /// <returns></returns>
        public virtual bool CreateNewElement(CManagedStructuredElement structureElement,
            structure.Structure structure, string createInfo)
        {
            GeometricParentElement = structureElement;

            OriginalRefLine = structure.GetRefLinePtr(structureElement.RefLineNo);
            // Any copy left from an earlier call is freed before a new clone replaces it.
            // Otherwise the unmanaged data of the old copy would stay allocated.
            if (CopyRefLine != null)
            {
                CopyRefLine.FreeUnmanagedResources();
                CopyRefLine.Dispose();
                CopyRefLine = null;
            }

            // The user edits only this clone. OriginalRefLine stays the structure's own ref line
            // until changes are applied.
            CopyRefLine = OriginalRefLine.CloneElement();

            return (true);
        }

        /// <summary>
        /// This function edits a new element
        /// </summary>
        /// <param name="structureElement">Element to be edited in the dialog</param>
        /// <param name="structure">current structure</param>
        /// <param name="createInfo">Create info corresponding o structureElement info</param>
        /// <returns></returns>
        public virtual bool EditElement(CManagedStructuredElement structureElement,
            structure.Structure structure, string createInfo)
        {
            // GeometricElement is a copy the dialog changes. OriginalGeometricElement is a second
            // copy of it that keeps the values from before editing, for comparison or for
            // discarding changes.
            GeometricElement = new CManagedStructuredElement(structureElement);
            OriginalGeometricElement = new CManagedStructuredElement(GeometricElement);

            // This is looked up by the element's RefLineNo in the given structure, so the element
            // and the structure must belong together.
            OriginalRefLine = structure.GetRefLinePtr(structureElement.RefLineNo);

            if (CopyRefLine != null)
            {
                CopyRefLine.FreeUnmanagedResources();
                CopyRefLine.Dispose();
                CopyRefLine = null;
            }

            // Setup a clone of the original ref line that is to be used in this dialog
            CopyRefLine = OriginalRefLine.CloneElement();

            return (true);
        }

        /// <summary>
        /// Sets the struct element data to the data that is found in the current
        /// structureElement and reflects that in this dialog.
        /// </summary>
        protected virtual void SetStructureElementData()
        {
            // The limits are opened fully first, so that assigning From and To below is not
            // bounded by limits left over from a previously edited element.
            MySectionCtrl.MinChainage = double.MinValue;
            MySectionCtrl.MaxChainage = double.MaxValue;

            MySectionCtrl.FromChainage = 0;
            MySectionCtrl.ToChainage = 0;

            CManagedStructuredElement structureElement = GeometricElement;

            MySectionCtrl.m_txtName.Text = structureElement.Name;
            // A chainage of -1 means "not set". In that case the field keeps the 0 assigned above.
            if (structureElement.FromChainage != -1)
            {
                MySectionCtrl.FromChainage = GeometricElement.FromChainage;
            }

            if (GeometricElement.ToChainage != -1)
            {
                MySectionCtrl.ToChainage = GeometricElement.ToChainage;
            }

            MySectionCtrl.Interval = GeometricElement.Interval;

            // The real limits are taken from the copy ref line last, after the values are in
            // place. CopyRefLine must therefore already exist, meaning CreateNewElement or
            // EditElement has run.
            MySectionCtrl.MinChainage = CopyRefLine.GetFromChainage();
            MySectionCtrl.MaxChainage = CopyRefLine.GetToChainage();
        }

        /// <summary>
        /// Event handled for when dialog is closing
        /// Here we check if anything in the dialog has been changed but not
        /// applied.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CGeometricElementBaseForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // if the dialog is hooked up to the form manager, we will have to do a little extra processing
            // so we dont get comAccessExceptions when the form is terminated.
            if (MyFormManager != null)
            {
                // With a form manager, this close is cancelled and the manager decides through
                // CloseBtnClicked whether and how the form goes away.
                e.Cancel = true;
                MyFormManager.CloseBtnClicked(this);
            }

            // CleanUp runs on every closing attempt, including the ones cancelled above, so after
            // this the copy ref line is null until CreateNewElement or EditElement clones it
            // again.
            CleanUp();
        }

        /// <summary>
        /// Event handler that is activated when the dialog is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CGeometricElementBaseForm_Activated(object sender, System.EventArgs e)
        {
            if (MyFormManager != null)
            {
                MyFormManager.FormActivated(this);
            }

            // The width and visibility of the tip are recalculated on every activation, based on
            // whether Apply is visible.
            m_txtReadOnlyTip.Width = m_btnApply.Right - m_txtReadOnlyTip.Left;
            m_txtReadOnlyTip.Visible = !m_btnApply.Visible;
        }

        /// <summary>
        /// Function for cleaning up
        /// </summary>
        public virtual void CleanUp()
        {
            if (CopyRefLine != null)
            {
                CopyRefLine.FreeUnmanagedResources();
                CopyRefLine.Dispose();
                CopyRefLine = null;
            }
        }

        /// <summary>
        /// Event handler fired when the dialog is moved by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CGeometricElementBaseForm_Move(object sender, EventArgs e)
        {
            // Cause the design view to redraw.
            if (Owner != null)
            {
                // Moving the dialog uncovers parts of the owner's view, so the owner is asked to
                // repaint them.
                Owner.Invalidate();
            }
        }

        /// <summary>
        /// Method that will trigger a reload of the content of the view
        /// that owns this dialog.
        /// </summary>
        public void UpdateOwner()
        {
            if (Owner != null)
            {
                // Invalidate the design view and force it to update
                Owner.Invalidate();
                // Focus moves to the owner, so the owner is refreshed and becomes active.
                Owner.Focus();
            }
        }

        /// <summary>
        /// Help click event handler, displays the help for the dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            NpEnviro.WikiHelp(WikiHelpId);
        }
    }
}
