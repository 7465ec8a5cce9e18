/*
 * Edits one perimeter element of a reference line by working on a copy perimeter held by a copy
 * reference line and committing it to the original reference line on apply. CreateNewElement or
 * EditElement lets the base form set up the reference lines. Then init builds the inner tunnel
 * profile, fetches the copy and original perimeters for an existing element, and calls
 * SetStructureElementData to push perimeter values into the controls. Control events write
 * straight into the copy perimeter and set DialogState to changed. ApplyElementChanges either adds
 * a clone to the original reference line or validates and updates the existing one, then runs init
 * again. m_bInitializing marks loading phases, and VisibilizeControls switches the layout between
 * the distance and parametric modes.
 */
namespace PriveLia.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Threading;
    using PriveLia.Properties;
    using PriveLiaClassLibrary.Forms;
    using PriveLiaClassLibrary.Interfaces;
    using PriveLiaClassLibrary.Source;
    using PriveLiaClassLibrary.Controls;
    using Novapoint.Environment.Wrapper;

    public class PerimeterForm : CGeometricElementBaseForm
    {
        #region member variables
        /// <summary>
        /// Distance given to a perimeter created by CreateNewElement; the designer puts the same
        /// value, as text, into textBoxDistance.
        /// </summary>
        private const double m_dInitDistance = 0.4;
        
        /// <summary>
        /// Working copy that every control handler edits; it is disposed in Dispose, and
        /// ApplyElementChanges copies its values to the original reference line.
        /// </summary>
        private structure.IBasePerimeterWrapper m_CopyPerimeter = null;
        /// <summary>
        /// Perimeter stored on the original reference line. For an existing element init fetches it
        /// at the element's FromChainage; for a new element ApplyElementChanges sets it to a clone
        /// of the copy. UpdateElement hands it, together with the copy, to UpdatePerimeter.
        /// </summary>
        private structure.IBasePerimeterWrapper m_OriginalPerimeter = null;

        private ParametricProfile m_ctrlParametricProfile;
        private System.Windows.Forms.GroupBox m_grpPerimeterType;
        private System.Windows.Forms.GroupBox m_grpStraightWallsForOffsetPerimeter;

        private System.Windows.Forms.RadioButton m_radTypeDistance;
        private System.Windows.Forms.RadioButton m_radTypeParametric;

        private System.Windows.Forms.CheckBox m_chkStraightWallForOffsetPerimeterLeft;
        private System.Windows.Forms.CheckBox m_chkStraightWallForOffsetPerimeterRight;

        private ProfileConnectionPoints m_ctrlProfileConnectionPoints;
        private System.Windows.Forms.Panel m_PerimeterImagePanel;
        private ProfileImage m_ctrlPerimeterProfileImage;
        private System.Windows.Forms.GroupBox groupBoxParameters;
        private System.Windows.Forms.TextBox textBoxDistance;
        private System.Windows.Forms.Label labelHeight;
        /// <summary>
        /// One-shot timer that PerimeterForm_Shown starts so the first layout pass runs after the
        /// form is on screen.
        /// </summary>
        private System.Windows.Forms.Timer M_InitTimer;
        private System.ComponentModel.Container components = null;
    #endregion member variables

    #region Properties
        private structure.IBasePerimeterWrapper MyCopyPerimeter
        {
            get
            {
                return m_CopyPerimeter;
            }

            set
            {
                m_CopyPerimeter = value;
            }
        }

        private structure.IBasePerimeterWrapper MyOriginalPerimeter
        {
            get
            {
                return m_OriginalPerimeter;
            }
            set
            {
                m_OriginalPerimeter = value;
            }
        }

        public double Distance
        {
            get
            {
                if (textBoxDistance.Text == "")
                    return(0);
                if( bUseComma )
                    textBoxDistance.Text = textBoxDistance.Text.Replace('.',',');
                else
                    textBoxDistance.Text = textBoxDistance.Text.Replace(',', '.');

                return Convert.ToDouble(textBoxDistance.Text);
            }
            // Formats with the current culture, so the text gets that culture's decimal separator.
            set { textBoxDistance.Text = value.ToString(); }
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value actually changes; the handler
        /// then writes the flag into the copy perimeter and marks the dialog changed.
        /// </summary>
        public bool OffsetStraightWallLeft
        {
            get { return m_chkStraightWallForOffsetPerimeterLeft.Checked; }
            set { m_chkStraightWallForOffsetPerimeterLeft.Checked = value; }        
        }
        public bool OffsetStraightWallRight
        {
            get { return m_chkStraightWallForOffsetPerimeterRight.Checked; }
            set { m_chkStraightWallForOffsetPerimeterRight.Checked = value; }
        }
        #endregion Properties

        #region Constructor/Dispose
        /// <summary>
        /// Lets Dispose(bool) run its body only once, even if it is called again.
        /// </summary>
        bool m_bAlreadyDisposed = false;
        /// <summary>
        /// Starts from the current culture's decimal separator; the constructor can still reset it
        /// after probing how a number is formatted.
        /// </summary>
        bool bUseComma = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",";

        public PerimeterForm()
        {
            M_InitTimer = new System.Windows.Forms.Timer();

            // An empty name means the environment has not fixed a UI culture, so the thread keeps
            // its own. The culture must be set before InitializeComponent, because ApplyResources
            // reads localised resources for the current UI culture.
            string currentCultureName = NpEnviro.GetUICultureName();

            // Check if NovaPoint application is managed by Novapoint.Environment.Wrapper
            if (currentCultureName != "")
            {
                // NovaPoint has fixed the culture. We have to use the new culture for this thread.
                try
                {
                    // An unknown culture name makes the CultureInfo constructor throw; the
                    // exception is ignored and the previous UI culture remains.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentCultureName);
                }
                catch (Exception)
                {
                    // can not set spesific culture
                }
            }

            // Builds the controls first; the event wiring and positioning below need them to
            // exist.
            InitializeComponent();

            m_ctrlParametricProfile.OnParametricProfileChanged += new ParametricProfile.ParametricProfileChangedDelegate(m_ctrlParametricProfile_OnParametricProfileChanged);
            m_ctrlParametricProfile.IsPerimeter = true;

            // Probes number formatting: when 2.5 formats as "2.5", the dot is the separator and
            // bUseComma is cleared. With a comma culture the text is "2,5" and the field keeps its
            // initial value.
            double d = 2.5;
            if (d.ToString().IndexOf('.') >= 0)
                bUseComma = false;

            // The parametric editor takes the place of the distance group box and stays hidden
            // until the parametric mode is chosen.
            m_ctrlParametricProfile.Location = groupBoxParameters.Location;
            m_ctrlParametricProfile.Visible = false;

            m_ctrlParametricProfile.ShowSelectionForStraightWalls = true;
            m_ctrlParametricProfile.OnParametricProfileChanged += new ParametricProfile.ParametricProfileChangedDelegate(m_ctrlParametricProfile_OnParametricProfileChanged);

            m_ctrlProfileConnectionPoints.OnRoadConnectionPointsChanged += new ProfileConnectionPoints.RoadConnectionPointsChangedDelegate(m_ctrlProfileConnectionPoints_OnRoadConnectionPointsChanged);
            
            // Help topic id passed to the base form.
            WikiHelpId = 150115;
        }
        #endregion Constructor/Dispose

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // A second call does nothing, so base.Dispose never runs twice.
            if (m_bAlreadyDisposed) return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (MyCopyPerimeter != null)
                {
                    // The copy is disposed with FreeUnmanagedResources cleared, the same setting
                    // the original perimeter gets after it is added or updated.
                    MyCopyPerimeter.FreeUnmanagedResources = false;
                    MyCopyPerimeter.Dispose();
                }                
            }

            // The base form disposes after this form's own members; the flag is set only after
            // everything has run.
            base.Dispose(disposing);
            m_bAlreadyDisposed = true;
        }

        /// <summary>
        /// Hides the base Dispose with new, so only calls made through a PerimeterForm reference
        /// reach this overload; both routes end in Dispose(true).
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerimeterForm));
            this.m_ctrlParametricProfile = new PriveLiaClassLibrary.Controls.ParametricProfile();
            this.m_grpPerimeterType = new System.Windows.Forms.GroupBox();
            this.m_grpStraightWallsForOffsetPerimeter = new System.Windows.Forms.GroupBox();
            this.m_chkStraightWallForOffsetPerimeterLeft = new System.Windows.Forms.CheckBox();
            this.m_chkStraightWallForOffsetPerimeterRight = new System.Windows.Forms.CheckBox();
            this.m_grpPerimeterType = new System.Windows.Forms.GroupBox();
            this.m_radTypeParametric = new System.Windows.Forms.RadioButton();
            this.m_radTypeDistance = new System.Windows.Forms.RadioButton();
            this.m_ctrlProfileConnectionPoints = new PriveLiaClassLibrary.Controls.ProfileConnectionPoints();
            this.m_PerimeterImagePanel = new System.Windows.Forms.Panel();
            this.m_ctrlPerimeterProfileImage = new PriveLiaClassLibrary.Controls.ProfileImage();
            this.groupBoxParameters = new System.Windows.Forms.GroupBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.textBoxDistance = new System.Windows.Forms.TextBox();
            this.m_grpboxSection.SuspendLayout();
            this.m_grpPerimeterType.SuspendLayout();
            this.m_PerimeterImagePanel.SuspendLayout();
            this.m_grpStraightWallsForOffsetPerimeter.SuspendLayout();
            this.groupBoxParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SectionControl
            // 
            resources.ApplyResources(this.m_SectionControl, "m_SectionControl");
            this.m_SectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_SectionControl.Dock = System.Windows.Forms.DockStyle.None;
            this.m_SectionControl.Location = new System.Drawing.Point(10, 18);
            this.m_SectionControl.Size = new System.Drawing.Size(405, 96);

            this.m_SectionControl.SectionUpdated += new System.EventHandler(this.m_SectionControl_SectionUpdated);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnOK.Location = new System.Drawing.Point(482, 625);
            this.m_btnOK.TabIndex = 4;
            // 
            // m_btnApply
            // 
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.m_btnApply.Location = new System.Drawing.Point(578, 625);
            this.m_btnApply.TabIndex = 5;
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.m_btnClose.Location = new System.Drawing.Point(674, 625);
            this.m_btnClose.TabIndex = 6;
            // 
            // m_grpboxSection
            // 
            resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
            this.m_grpboxSection.Size = new System.Drawing.Size(422, 118);
            this.m_grpboxSection.TabIndex = 0;

            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.None)));
            this.m_btnHelp.Location = new System.Drawing.Point(770, 625);
            this.m_btnHelp.TabIndex = 7;
            // 
            // m_ctrlParametricProfile
            // 
            resources.ApplyResources(this.m_ctrlParametricProfile, "m_ctrlParametricProfile");
            this.m_ctrlParametricProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ctrlParametricProfile.Location = new System.Drawing.Point(0, 2);
            this.m_ctrlParametricProfile.Name = "m_ctrlParametricProfile";
            this.m_ctrlParametricProfile.Profile = null;
            this.m_ctrlParametricProfile.Size = new System.Drawing.Size(452, 316);
            this.m_ctrlParametricProfile.TabIndex = 3;
            this.m_ctrlParametricProfile.Visible = false;
            // 
            // m_grpPerimeterType
            // 
            resources.ApplyResources(this.m_grpPerimeterType, "m_grpPerimeterType");
            this.m_grpPerimeterType.Controls.Add(this.m_radTypeParametric);
            this.m_grpPerimeterType.Controls.Add(this.m_radTypeDistance);
            this.m_grpPerimeterType.Location = new System.Drawing.Point(10, 129);
            this.m_grpPerimeterType.Name = "m_grpPerimeterType";
            this.m_grpPerimeterType.Size = new System.Drawing.Size(422, 83);
            this.m_grpPerimeterType.TabIndex = 2;
            this.m_grpPerimeterType.TabStop = false;
            // 
            // m_grpStraightWallsForOffsetPerimeter
            // 
            resources.ApplyResources(this.m_grpStraightWallsForOffsetPerimeter, "m_grpStraightWallsForOffsetPerimeter");
            this.m_grpStraightWallsForOffsetPerimeter.Controls.Add(this.m_chkStraightWallForOffsetPerimeterLeft);
            this.m_grpStraightWallsForOffsetPerimeter.Controls.Add(this.m_chkStraightWallForOffsetPerimeterRight);
            this.m_grpStraightWallsForOffsetPerimeter.Location = new System.Drawing.Point(10, 129);
            this.m_grpStraightWallsForOffsetPerimeter.Name = "m_grpStraightWallsForOffsetPerimeter";
            this.m_grpStraightWallsForOffsetPerimeter.Size = new System.Drawing.Size(385, 43);
            this.m_grpStraightWallsForOffsetPerimeter.TabIndex = 3;
            this.m_grpStraightWallsForOffsetPerimeter.TabStop = true;
            this.m_grpStraightWallsForOffsetPerimeter.Text = Resources.strStraightWalls;
            // 
            // m_chkStraightWallForOffsetPerimeterLeft
            // 
            resources.ApplyResources(this.m_chkStraightWallForOffsetPerimeterLeft, "m_chkStraightWallForOffsetPerimeterLeft");
            this.m_chkStraightWallForOffsetPerimeterLeft.Location = new System.Drawing.Point(10, 15);
            this.m_chkStraightWallForOffsetPerimeterLeft.Name = "m_chkStraightWallForOffsetPerimeterLeft";
            this.m_chkStraightWallForOffsetPerimeterLeft.Size = new System.Drawing.Size(80, 25);
            this.m_chkStraightWallForOffsetPerimeterLeft.TabIndex = 1;
            this.m_chkStraightWallForOffsetPerimeterLeft.TabStop = true;
            this.m_chkStraightWallForOffsetPerimeterLeft.Text = Resources.strLeft;
            this.m_chkStraightWallForOffsetPerimeterLeft.CheckedChanged += new System.EventHandler(this.m_chkStraightWallForOffsetPerimeterLeft_CheckedChanged);
            // 
            // m_chkStraightWallForOffsetPerimeterRight
            // 
            resources.ApplyResources(this.m_chkStraightWallForOffsetPerimeterRight, "m_chkStraightWallForOffsetPerimeterRight");
            this.m_chkStraightWallForOffsetPerimeterRight.Location = new System.Drawing.Point(90, 15);
            this.m_chkStraightWallForOffsetPerimeterRight.Name = "m_chkStraightWallForOffsetPerimeterRight";
            this.m_chkStraightWallForOffsetPerimeterRight.Size = new System.Drawing.Size(80, 25);
            this.m_chkStraightWallForOffsetPerimeterRight.TabIndex = 2;
            this.m_chkStraightWallForOffsetPerimeterRight.TabStop = true;
            this.Text = Resources.strRight;
            this.m_chkStraightWallForOffsetPerimeterRight.Text = Resources.strRight;
            this.m_chkStraightWallForOffsetPerimeterRight.CheckedChanged += new System.EventHandler(this.m_chkStraightWallForOffsetPerimeterRight_CheckedChanged);
            // 
            // m_radTypeParametric
            // 
            resources.ApplyResources(this.m_radTypeParametric, "m_radTypeParametric");
            this.m_radTypeParametric.Location = new System.Drawing.Point(10, 46);
            this.m_radTypeParametric.Name = "m_radTypeParametric";
            this.m_radTypeParametric.Size = new System.Drawing.Size(201, 28);
            this.m_radTypeParametric.TabIndex = 1;
            this.m_radTypeParametric.CheckedChanged += new System.EventHandler(this.m_radPerimeterType_CheckedChanged);
            // 
            // m_radTypeDistance
            // 
            resources.ApplyResources(this.m_radTypeDistance, "m_radTypeDistance");
            this.m_radTypeDistance.Location = new System.Drawing.Point(10, 18);
            this.m_radTypeDistance.Name = "m_radTypeDistance";
            this.m_radTypeDistance.Size = new System.Drawing.Size(240, 28);
            this.m_radTypeDistance.TabIndex = 0;
            this.m_radTypeDistance.CheckedChanged += new System.EventHandler(this.m_radPerimeterType_CheckedChanged);
            // 
            // m_ctrlProfileConnectionPoints
            // 
            resources.ApplyResources(this.m_ctrlProfileConnectionPoints, "m_ctrlProfileConnectionPoints");
            this.m_ctrlProfileConnectionPoints.Location = new System.Drawing.Point(442, 9);
            this.m_ctrlProfileConnectionPoints.Name = "m_ctrlProfileConnectionPoints";
            this.m_ctrlProfileConnectionPoints.Profile = null;
            this.m_ctrlProfileConnectionPoints.Size = new System.Drawing.Size(422, 83);
            this.m_ctrlProfileConnectionPoints.TabIndex = 1;
            // 
            // m_PerimeterImagePanel
            // 
            resources.ApplyResources(this.m_PerimeterImagePanel, "m_PerimeterImagePanel");
            this.m_PerimeterImagePanel.Controls.Add(this.m_ctrlPerimeterProfileImage);
            this.m_PerimeterImagePanel.Location = new System.Drawing.Point(442, 102);
            this.m_PerimeterImagePanel.Name = "m_PerimeterImagePanel";
            this.m_PerimeterImagePanel.Size = new System.Drawing.Size(422, 332);
            this.m_PerimeterImagePanel.TabIndex = 8;
            // 
            // m_ctrlPerimeterProfileImage
            // 
            resources.ApplyResources(this.m_ctrlPerimeterProfileImage, "m_ctrlPerimeterProfileImage");
            this.m_ctrlPerimeterProfileImage.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlPerimeterProfileImage.Name = "m_ctrlPerimeterProfileImage";
            this.m_ctrlPerimeterProfileImage.Size = new System.Drawing.Size(422, 332);
            this.m_ctrlPerimeterProfileImage.TabIndex = 0;
            this.m_ctrlPerimeterProfileImage.TabStop = false;
            // 
            // groupBoxParameters
            // 
            resources.ApplyResources(this.groupBoxParameters, "groupBoxParameters");
            this.groupBoxParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxParameters.Controls.Add(this.labelHeight);
            this.groupBoxParameters.Controls.Add(this.textBoxDistance);
            this.groupBoxParameters.Location = new System.Drawing.Point(10, 218);
            this.groupBoxParameters.Name = "groupBoxParameters";
            this.groupBoxParameters.Size = new System.Drawing.Size(422, 60);
            this.groupBoxParameters.TabIndex = 9;
            this.groupBoxParameters.TabStop = false;
            // 
            // labelHeight
            // 
            resources.ApplyResources(this.labelHeight, "labelHeight");
            this.labelHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelHeight.Location = new System.Drawing.Point(7, 25);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(191, 18);
            this.labelHeight.TabIndex = 2;
            // 
            // textBoxDistance
            // 
            resources.ApplyResources(this.textBoxDistance, "textBoxDistance");
            this.textBoxDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDistance.Location = new System.Drawing.Point(326, 25);
            this.textBoxDistance.Name = "textBoxDistance";
            this.textBoxDistance.Size = new System.Drawing.Size(88, 22);
            this.textBoxDistance.TabIndex = 1;
            this.textBoxDistance.Text = "0.4";
            this.textBoxDistance.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxDistance_Validating);
            // 
            // PerimeterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(871, 663);
            this.Controls.Add(this.groupBoxParameters);
            this.Controls.Add(this.m_PerimeterImagePanel);
            this.Controls.Add(this.m_ctrlProfileConnectionPoints);
            this.Controls.Add(this.m_grpPerimeterType);
            this.Controls.Add(this.m_grpStraightWallsForOffsetPerimeter);
            this.Controls.Add(this.m_ctrlParametricProfile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PerimeterForm";
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.m_grpboxSection, 0);
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_btnApply, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_btnHelp, 0);
            this.Controls.SetChildIndex(this.m_ctrlParametricProfile, 0);
            this.Controls.SetChildIndex(this.m_grpPerimeterType, 0);
            this.Controls.SetChildIndex(this.m_grpStraightWallsForOffsetPerimeter, 0);
            this.Controls.SetChildIndex(this.m_ctrlProfileConnectionPoints, 0);
            this.Controls.SetChildIndex(this.m_PerimeterImagePanel, 0);
            this.Controls.SetChildIndex(this.groupBoxParameters, 0);
            this.m_grpboxSection.ResumeLayout(false);
            this.m_grpPerimeterType.ResumeLayout(false);
            this.m_grpStraightWallsForOffsetPerimeter.ResumeLayout(false);
            this.m_PerimeterImagePanel.ResumeLayout(false);
            this.groupBoxParameters.ResumeLayout(false);
            this.groupBoxParameters.PerformLayout();
            this.Shown += new System.EventHandler(this.PerimeterForm_Shown);
            // 
            // M_InitTimer
            // 
            this.M_InitTimer.Interval = 10;
            this.M_InitTimer.Tick += new System.EventHandler(this.M_InitTimer_Tick);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Both checkbox handlers run on any change of Checked, including changes
        /// SetStructureElementData makes while loading, and write the new flag straight into the
        /// copy perimeter.
        /// </summary>
        private void m_chkStraightWallForOffsetPerimeterLeft_CheckedChanged(object sender, System.EventArgs e)
        {
            DialogState = DialogState_e.changed;
            MyCopyPerimeter.OffsetStraightWallLeft = m_chkStraightWallForOffsetPerimeterLeft.Checked;
        }

        private void m_chkStraightWallForOffsetPerimeterRight_CheckedChanged(object sender, System.EventArgs e)
        {
            DialogState = DialogState_e.changed;
            MyCopyPerimeter.OffsetStraightWallRight = m_chkStraightWallForOffsetPerimeterRight.Checked;
        }

         /// <summary>
         /// The left/right profile choice depends on the chosen chainage interval, so it is
         /// re-evaluated whenever the section changes, except in distance mode.
         /// </summary>
         private void m_SectionControl_SectionUpdated(object sender, System.EventArgs e)
         {
             if (m_CopyPerimeter.PerimeterType != structure.PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance)
             {
                 SetParametricLeftRightOrOrdinary();
             }
         }

        /// <summary>
        /// Deferring layout to the timer lets VisibilizeControls work with the sizes the controls
        /// have once the form is shown.
        /// </summary>
        private void PerimeterForm_Shown(object sender, EventArgs e)
        {
            M_InitTimer.Start();
        }

        /// <summary>
        /// Stopping the timer in its own handler makes it fire once; the parametric radio decides
        /// which layout is applied.
        /// </summary>
        private void M_InitTimer_Tick(object sender, EventArgs e)
        {
            VisibilizeControls(m_radTypeParametric.Checked);
            this.Refresh();
            M_InitTimer.Stop();
        }

        /// <summary>
        /// Overlap is tested on the copy reference line, which holds the perimeter being edited.
        /// </summary>
        public override bool CheckOverlappingElement(double dFromChainage, double dToChainage)
        {
            return CopyRefLine.IsPerimeterOverlappingInRange(MyCopyPerimeter, dFromChainage, dToChainage);
        }

        /// <summary>
        /// Section updates are ignored while m_bInitializing is set. Otherwise, once the dialog is
        /// changed, name and chainages flow from the section control into the copy, and the
        /// controls are then reloaded from the copy.
        /// </summary>
        protected override void SectionCtrlUpdated(object sender, System.EventArgs e)
        {
            if (m_bInitializing) return;

            // Update mysectioncontrol:
            base.SectionCtrlUpdated(sender, e);

            if (DialogState == DialogState_e.changed)
            {
                MyCopyPerimeter.Name =              MySectionCtrl.ElementName;
                MyCopyPerimeter.FromChainage =      MySectionCtrl.FromChainage;
                MyCopyPerimeter.ToChainage =        MySectionCtrl.ToChainage;
                GeometricElement.ElementDescription = MyCopyPerimeter.ElementDescription;
            }

            SetStructureElementData();
        }

        /// <summary>
        /// Returns false when a reference line is null, when the inner tunnel profile cannot be
        /// built (non-zero status), or when an existing perimeter is not found on either reference
        /// line. An exception from BuildInnerTunnelProfile is shown and loading continues; any
        /// later structure exception is shown in an ExceptionForm and yields false.
        /// </summary>
        private bool init()
        {
            try
            {
                int lStatus = 0;
                m_bInitializing = true;

                if ((CopyRefLine == null) || (OriginalRefLine == null))
                {
                    string strMessageProfileError = Resources.strRefLineCanNotBeNull;
                    MessageBox.Show(this, strMessageProfileError, Resources.strPerimeterDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                try
                {
                    // Builds the profile at the element's FromChainage; a status of 0 means
                    // success, and any other value is reported and stops loading.
                    CopyRefLine.BuildInnerTunnelProfile(GeometricElement.FromChainage, ref lStatus);

                    if (lStatus != 0)
                    {
                        TunnelProfileGeometry.ReportProfileCreationProblem(lStatus);
                        return false;
                    }
                }
                catch(structure.IStructureExceptionWrapper strEx )
                {
                    // The message joins the exception's What, Consequences and Solution texts on
                    // separate lines.
                    string strMessage = strEx.What() + Environment.NewLine + strEx.Consequences() + Environment.NewLine + strEx.Solution();
                    MessageBox.Show(this, strMessage, Resources.strPerimeterDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    strEx.Dispose();
                }

                // For a new element the copy was already created and added by CreateNewElement,
                // and the original stays null until ApplyElementChanges.
                if (NewElement != true)
                {
                    // Get the selected perimeter element object out from CopyRefLine with fromChainage.
                    // Remember its reference.
                    // OriginalRefLine comes with the object so it should allways be the same ref line and chainage.
                    MyCopyPerimeter     =  CopyRefLine.GetPerimeter(GeometricElement.FromChainage);
                    MyOriginalPerimeter =  OriginalRefLine.GetPerimeter(GeometricElement.FromChainage);

                    if ((MyCopyPerimeter == null) || (MyOriginalPerimeter == null))
                    {
                        string strMessage = Resources.strPerimeterNotFound;
                        MessageBox.Show(this, strMessage, Resources.strPerimeterDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // The controls are filled while m_bInitializing is still set, so section updates
                // raised during loading are ignored.
                SetStructureElementData();
                m_bInitializing = false;

                MySectionCtrl.Invalidate();
                // Fixed height for the section control in this dialog.
                MySectionCtrl.Height = 77;
                Invalidate();
                return true;
            }
            catch(structure.IStructureExceptionWrapper strEx )
            {
                // Structure errors outside the inner profile build go to the shared exception
                // dialog instead of a plain message box.
                PriveLiaClassLibrary.Forms.ExceptionForm eForm = new PriveLiaClassLibrary.Forms.ExceptionForm();
                eForm.SetException(strEx);
                eForm.ShowDialog();

                return false;
            }
        }

        /// <summary>
        /// Accepts only a reference line as the source element. The base form sets up CopyRefLine,
        /// a factory perimeter is placed on it as the only perimeter, and init loads the controls.
        /// The wrapper element created here gets the implementation name "CBasePerimeter", the same
        /// name EditElement requires.
        /// </summary>
        public override bool CreateNewElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
        {
            m_bInitializing = true;
            // The perimeter is edited as a single from/to range, not as an interval.
            MySectionCtrl.UseInterval(false);

            if (structureElement.ImplementationName.Equals("CBaseRefLine") == false)
            {
                return false;
            }

            // base sets up CopyRefLine
            base.CreateNewElement(structureElement, structure, createInfo);

            if(CopyRefLine == null)
                return false;

            // Created with an empty name and chainages 0 and 0; those chainages remain when the
            // reference line has no inner tunnel profile.
            MyCopyPerimeter = global::structure.CStructureElementFactoryWrapper.GetInstance().CreatePerimeter("", 0, 0);
            
            MyCopyPerimeter.RefLineNo = CopyRefLine.GetRefLineNo();
            MyCopyPerimeter.Distance = m_dInitDistance;

            NewElement = true;

            GeometricElement = new CManagedStructuredElement(CopyRefLine, MyCopyPerimeter.Name, "CBasePerimeter", MyCopyPerimeter.FromChainage, MyCopyPerimeter.ToChainage, structureElement.RefLineNo, structureElement.Interval, structureElement.ElementFlags, structureElement.Description, structureElement.ElementDescription, 0);

            // The first inner tunnel profile supplies the initial chainage range; GeometricElement
            // and the copy perimeter are kept equal.
            structure.IBaseInnerTunnelProfileWrapper tunnelProfile = CopyRefLine.GetFirstInnerTunnelProfile();

            if (tunnelProfile != null)
            {
                GeometricElement.FromChainage = tunnelProfile.FromChainage;
                GeometricElement.ToChainage = tunnelProfile.ToChainage;

                MyCopyPerimeter.FromChainage = GeometricElement.FromChainage;
                MyCopyPerimeter.ToChainage = GeometricElement.ToChainage;
            }
            
            // Remove any other perimeter if existing in the copy ref line. 
            CopyRefLine.RemoveAllElementsOfType("CBasePerimeter", false);

            // Add our new perimeter to the copy refline, and setup an object to be put in the structure data tree.
            CopyRefLine.AddPerimeter(MyCopyPerimeter, false);

            // With NewElement true, init skips fetching by chainage and keeps the copy that was
            // just added.
            if (!init()) return false;
                        
            m_bInitializing = false;
            return true;
        }

        /// <summary>
        /// Accepts only perimeter elements. NewElement is cleared before init so that init fetches
        /// both perimeters from the reference lines at the element's FromChainage.
        /// </summary>
        public override bool EditElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
        {
            m_bInitializing = true;
            MySectionCtrl.UseInterval(false);

            if (structureElement.ImplementationName.Equals("CBasePerimeter") == false)
            {
                return false;
            }

            base.EditElement(structureElement,structure,createInfo);

            if (CopyRefLine == null)
            {
                m_bInitializing = false;
                return false;
            }

            NewElement = false;

            if (!init()) return false;

            m_bInitializing = false;
            return true;
        }

        /// <summary>
        /// Only the distance and parametric types change the controls; any other type leaves them
        /// as they are. Checking a radio button raises m_radPerimeterType_CheckedChanged, which
        /// switches the layout and, for the parametric type, rewrites the profile type and marks
        /// the dialog changed.
        /// </summary>
        protected override void SetStructureElementData()
        {
            m_bInitializing = true;
            base.SetStructureElementData();

            switch (MyCopyPerimeter.PerimeterType)
            {
                case (structure.PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance):
                    {
                        // Goes through the Distance setter, so the text box gets the value in the
                        // current culture's format.
                        Distance = MyCopyPerimeter.Distance;
                        OffsetStraightWallLeft = MyCopyPerimeter.OffsetStraightWallLeft;
                        OffsetStraightWallRight = MyCopyPerimeter.OffsetStraightWallRight;
                        m_radTypeDistance.Checked = true;
                        break;
                    }
                case (structure.PerimeterTypeDefs.PerimeterTypes_e.perimeterParam):
                    {
                        // Setting the radio triggers the parametric handler, which binds the same
                        // profile; the assignments below repeat that binding directly.
                        m_radTypeParametric.Checked = true;
                        m_ctrlParametricProfile.Profile = m_CopyPerimeter;
                        m_ctrlProfileConnectionPoints.Profile = m_CopyPerimeter;
                        m_ctrlProfileConnectionPoints.UpdateSurfaceListFromRoadProfile(CopyRefLine, GeometricElement.FromChainage, GeometricElement.ToChainage, true);
                        m_ctrlPerimeterProfileImage.SetParametricProfileImage(m_CopyPerimeter);
                        break;
                    }
            }

            m_bInitializing = false;
        }

        /// <summary>
        /// Copies pending values into the copy perimeter, then commits. A new element is cloned and
        /// added to the original reference line. An existing one is validated, and UpdateElement
        /// runs only when validation returns exactly 1, so a warning status above 1 also aborts. On
        /// success init runs again and the dialog becomes applied.
        /// </summary>
        public override bool ApplyElementChanges()
        {
            try
            {
                if (DialogState == DialogState_e.changed)
                {
                    MyCopyPerimeter.Name            =   GeometricElement.Name;
                    MyCopyPerimeter.FromChainage    =   GeometricElement.FromChainage;
                    MyCopyPerimeter.ToChainage      =   GeometricElement.ToChainage;
                    // Reads the text box through the Distance getter, which can throw
                    // FormatException; the catch below reports it.
                    MyCopyPerimeter.Distance        =   Distance;

                    MyCopyPerimeter.OffsetStraightWallLeft  =  OffsetStraightWallLeft;
                    MyCopyPerimeter.OffsetStraightWallRight = OffsetStraightWallRight;
                    GeometricElement.ElementDescription = MyCopyPerimeter.ElementDescription;
                }

                if (NewElement == true)
                {
                    // The original reference line gets its own clone, so later edits to the copy
                    // do not reach it until the next apply.
                    MyOriginalPerimeter = MyCopyPerimeter.CloneElement();
                    MyOriginalPerimeter.FreeUnmanagedResources = false;

                    // Add the new perimeter to the original refline, to continue using it as our main object.
                    long lStatus = OriginalRefLine.AddPerimeter(MyOriginalPerimeter, true);
                    string strMessage;
                    // Status 0 means the perimeter could not be added (shown as overlapping), 1
                    // means success, and a higher value selects a message by offset 2. For
                    // example, status 3 shows message 1.
                    if (lStatus == 0)
                    {
                        strMessage = Resources.strCouldNotAddPerimeter;
                        MessageBox.Show(this, strMessage, Resources.strOverlappingPerimeter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    if (lStatus > 1)
                    {
                        strMessage = PriveLiaClassLibrary.Source.TunnelConstructionMessages.GetMessage(TunnelConstructionMessages.MessageGroup.TunnelConstructionMessages, (int)lStatus -2);
                        MessageBox.Show(strMessage, Resources.strCannotCreateChangePerimeter, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    NewElement = false;
                }
                else
                {
                    // Signal update of existing perimeter...
                    if (ValidatePerimeterProperties() != 1 || UpdateElement() != true) return false;

                }

                // Reloads both perimeters from the reference lines, so after an apply the form
                // works on the objects the lines now hold.
                if (!init()) return false;

                base.ApplyElementChanges();

                DialogState = DialogState_e.applied;

                return true;
            }
            catch (Exception eUnhandled)
            {
                // Catches every exception from the apply, including an unparsable distance, and
                // reports it as a failed update.
                MessageBox.Show(this, "Exception caught when updating Perimeter: " + eUnhandled.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Normalises the separator in the text box, then updates the copy perimeter and marks the
        /// dialog changed only when the parsed value differs from the stored distance. Non-numeric
        /// text shows a message and asks for focus back; the validation itself is not cancelled.
        /// </summary>
        private void textBoxDistance_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            if (bUseComma)
                txtBox.Text = txtBox.Text.Replace('.', ',');
            else
                txtBox.Text = txtBox.Text.Replace(',', '.');

            try
            {
                if (MyCopyPerimeter.Distance != Convert.ToDouble(txtBox.Text))
                {
                    DialogState = DialogState_e.changed;
                    MyCopyPerimeter.Distance = Convert.ToDouble(txtBox.Text);
                }

            }
            catch (System.FormatException)
            {
                MessageBox.Show(this, "Please enter a numeric value.");
                txtBox.Focus();
            }
        }

        /// <summary>
        /// Function to check that the perimeter properties are OK. Mostly, they should not intersact with other perimeters.
        /// </summary>
        /// 
        /// <returns>1 - OK, 
        ///         <=0 - Error - show message box with error, return false, 
        ///         >1 - Show Log message box - but allow to continue</returns>
        private long ValidatePerimeterProperties()
        {
            // The reference line returns 0 for invalid properties, 1 for valid, and a value above
            // 1 for a condition whose message is shown and whose status is passed back unchanged.
            // For example, 4 shows message 2 of the message group.
            long lStatus;
            string strMessage = "";

            if ((lStatus = OriginalRefLine.ValidatePerimeterProperties(MyCopyPerimeter, ref strMessage)) == 0)
            {
                // The returned message text is decoded before it is shown under the
                // invalid-properties heading.
                strMessage = TunnelConstructionMessages.MessageFormatDecode(strMessage);
                strMessage = Resources.strThePerimeterHasInvalidProperties + Environment.NewLine + strMessage;
                MessageBox.Show(this, strMessage, Resources.strPerimeterError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // m_CopyPerimeter is now in invalid state, remove it and start over by copy from org again.
                UpdateOwner();
                return 0;
            }

            if (lStatus > 1)
            {
                strMessage = PriveLiaClassLibrary.Source.TunnelConstructionMessages.GetMessage(PriveLiaClassLibrary.Source.TunnelConstructionMessages.MessageGroup.TunnelConstructionMessages, (int)lStatus -2);
                MessageBox.Show(strMessage, Resources.strCannotCreateChangePerimeter, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return lStatus;
        }

        /// <summary>
        /// The original reference line replaces its perimeter using the original and the copy; on
        /// failure it supplies the message text shown here.
        /// </summary>
        protected bool UpdateElement()
        {
            string strMessage = "";

            if (!OriginalRefLine.UpdatePerimeter(MyOriginalPerimeter, MyCopyPerimeter, ref strMessage))
            {
                MessageBox.Show(this, strMessage, Resources.strFailedToUpdatePerimeter, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Same setting the original perimeter gets when it is first added in
            // ApplyElementChanges.
            MyOriginalPerimeter.FreeUnmanagedResources = false;

            return true;
        }

        /// <summary>
        /// Both radio buttons share this handler and it fires for unchecking as well as checking,
        /// so only the button that became checked takes a branch. Switching to distance marks the
        /// dialog changed only if the type really changes. Choosing parametric always marks it
        /// changed and keeps a left/right profile type, otherwise setting the plain parametric
        /// type.
        /// </summary>
        private void m_radPerimeterType_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rdbutton = (RadioButton)sender;

            if (rdbutton == m_radTypeDistance && rdbutton.Checked == true)
            {
                m_ctrlParametricProfile.Visible = false;
                m_ctrlProfileConnectionPoints.Visible = false;
                groupBoxParameters.Visible = true;
                m_ctrlPerimeterProfileImage.Visible = false;

                if (MyCopyPerimeter.PerimeterType != structure.PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance)
                {
                    MyCopyPerimeter.PerimeterType = structure.PerimeterTypeDefs.PerimeterTypes_e.perimeterDistance;
                    // The box is refreshed from the stored distance, so text typed while in
                    // parametric mode is dropped.
                    textBoxDistance.Text = MyCopyPerimeter.Distance.ToString();

                    DialogState = DialogState_e.changed;
                }
                VisibilizeControls(false);
            }
            else if (rdbutton == m_radTypeParametric && rdbutton.Checked == true)
            {
                m_ctrlParametricProfile.Visible = true;
                m_ctrlProfileConnectionPoints.Visible = true;
                m_ctrlPerimeterProfileImage.Visible = true;
                groupBoxParameters.Visible = false;

                MyCopyPerimeter.PerimeterType = structure.PerimeterTypeDefs.PerimeterTypes_e.perimeterParam;

                if (MyCopyPerimeter.ProfileType != structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight)
                {
                    MyCopyPerimeter.ProfileType = structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParam;
                }

                m_ctrlPerimeterProfileImage.SetParametricProfileImage(m_CopyPerimeter);

                m_ctrlParametricProfile.Profile = m_CopyPerimeter;
                m_ctrlProfileConnectionPoints.Profile = m_CopyPerimeter;
                m_ctrlProfileConnectionPoints.UpdateSurfaceListFromRoadProfile(CopyRefLine, GeometricElement.FromChainage, GeometricElement.ToChainage, true);

                m_ctrlParametricProfile.Focus();
                DialogState = DialogState_e.changed;

                // This height is temporary; VisibilizeControls, called next, sets the final Height
                // from the button positions.
                Height = m_ctrlParametricProfile.Bottom + m_btnOK.Height + 55;
                VisibilizeControls(true);
            }
        }

        /// <summary>
        /// Lays out the whole dialog for one of the two modes. The first lines show or hide every
        /// mode control together; the distance group box, label and text box are then set to the
        /// opposite value, so they show only when the parametric mode is off. The buttons are
        /// placed in a row, each a quarter of the section control's width. The form ends 25 pixels
        /// right of the image panel in parametric mode or 388 wide in distance mode, with its
        /// height taken from the buttons.
        /// </summary>
        private void VisibilizeControls(bool VisiBle)
        {
            groupBoxParameters.Visible = VisiBle;
            labelHeight.Visible = VisiBle;
            textBoxDistance.Visible = VisiBle;
            m_ctrlPerimeterProfileImage.Visible = VisiBle;
            m_ctrlProfileConnectionPoints.Visible = VisiBle;
            m_ctrlParametricProfile.Visible = VisiBle;
            m_PerimeterImagePanel.Visible = VisiBle;

            m_btnOK.Left = 10;

            m_btnApply.Left = m_btnOK.Right + 10;

            m_btnClose.Left = m_btnApply.Right + 10;

            m_btnHelp.Left = m_btnClose.Right + 10;

            m_grpboxSection.Left = 10;
            m_grpboxSection.Top = 5;
            // The chained assignment sets all three widths to 352.
            m_grpPerimeterType.Width = m_grpboxSection.Width = groupBoxParameters.Width = 352;

            m_ctrlParametricProfile.Width = 352;

            m_grpPerimeterType.Left = m_grpboxSection.Left;
            groupBoxParameters.Width = m_grpPerimeterType.Width;
            groupBoxParameters.Top = m_grpPerimeterType.Bottom + 5;

            m_ctrlParametricProfile.Left = m_ctrlParametricProfile.Top = 0;
            m_ctrlParametricProfile.Height = 262;
            m_ctrlParametricProfile.Width = m_grpPerimeterType.Width + 40;
            
            m_ctrlParametricProfile.Anchor = m_btnOK.Anchor;

            // Align with groupboxes
            m_ctrlParametricProfile.Left = m_grpboxSection.Left - 7;
            // The later assignment wins, so the parametric editor ends 1 pixel left of the section
            // group box.
            m_ctrlParametricProfile.Left = m_grpboxSection.Left - 1;

            m_ctrlParametricProfile.Top = m_grpPerimeterType.Bottom + 10;            
            groupBoxParameters.Visible = !VisiBle;
            textBoxDistance.Visible = labelHeight.Visible = !VisiBle;

            m_ctrlProfileConnectionPoints.Left = m_grpboxSection.Right + 10;
            m_PerimeterImagePanel.Left = m_grpboxSection.Right + 10;
            m_PerimeterImagePanel.Top = m_ctrlProfileConnectionPoints.Bottom;
            // Fills the space down to the parametric editor with a 15 pixel margin. For example,
            // an editor Bottom of 400 and a panel Top of 100 give a height of 285.
            m_PerimeterImagePanel.Height = m_ctrlPerimeterProfileImage.Height = m_ctrlParametricProfile.Bottom - m_PerimeterImagePanel.Top - 15;
            m_ctrlProfileConnectionPoints.Top = m_grpboxSection.Top - 5;

            m_btnClose.Anchor = m_btnHelp.Anchor = m_btnApply.Anchor = m_btnOK.Anchor;

            // Integer division, so a 405 pixel section control gives buttons 101 pixels wide.
            int width = m_SectionControl.Width / 4;
            m_btnHelp.Width = m_btnClose.Width = m_btnApply.Width = m_btnOK.Width = width;
            m_btnApply.Left = m_btnOK.Right + 5;
            m_btnClose.Left = m_btnApply.Right + 5;
            m_btnHelp.Left = m_btnClose.Right + 5;

            // The straight-wall checkboxes apply only to the distance mode, so they are shown just
            // under the distance group box and hidden otherwise.
            if (VisiBle)
            {
                m_btnOK.Top = m_btnApply.Top = m_btnClose.Top = m_btnHelp.Top = m_ctrlParametricProfile.Bottom + 10;

                m_grpStraightWallsForOffsetPerimeter.Visible = false;
            }
            else
            {
                m_btnOK.Top = m_btnApply.Top = m_btnClose.Top = m_btnHelp.Top = groupBoxParameters.Bottom + 50;

                m_ctrlParametricProfile.Anchor = m_btnOK.Anchor;
                groupBoxParameters.Anchor = m_btnOK.Anchor;
                groupBoxParameters.Width = m_grpboxSection.Width;
                groupBoxParameters.Left = m_grpboxSection.Left;

                m_grpStraightWallsForOffsetPerimeter.Top = groupBoxParameters.Bottom + 4;
                m_grpStraightWallsForOffsetPerimeter.Visible = true;
            }

            m_ctrlParametricProfile.Width = 352;
            Width = VisiBle ? m_PerimeterImagePanel.Right + 25 : 388;
            Height = m_btnOK.Bottom + 43;
        }

        /// <summary>
        /// Only the two low bits of the reference line's status for the current section matter. 1
        /// turns on separate left and right sides and forces the left/right profile type. 2 turns
        /// them off and returns a left/right type to plain parametric. 0 or 3 leave everything
        /// unchanged, and nothing happens before a profile is bound. For example, status 5 masks to
        /// 1.
        /// </summary>
        private void SetParametricLeftRightOrOrdinary()
        {
            double dFromChainage = m_SectionControl.FromChainage;
            double dToChainage = m_SectionControl.ToChainage;

            long lPerimeterStatus = CopyRefLine.InnerProfilePerimeterStatus(dFromChainage, dToChainage);

            if (m_ctrlParametricProfile.Profile != null)
            {
                if ((lPerimeterStatus & 3) == 1)
                {
                    m_ctrlParametricProfile.ShowIndividualSides = true;

                    if (MyCopyPerimeter.ProfileType != structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight)
                        MyCopyPerimeter.ProfileType = structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight;
                }

                if ((lPerimeterStatus & 3) == 2)
                {
                    m_ctrlParametricProfile.ShowIndividualSides = false;
                    if (MyCopyPerimeter.ProfileType == structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight)
                        MyCopyPerimeter.ProfileType = structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParam;
                }
            }
        }

        /// <summary>
        /// Copies the edited parameters into the copy perimeter and then picks its profile type.
        /// Straight tunnel rotation gives left/right, curved walls give plain parametric, and every
        /// other wall selection gives the left-only type. The preview image is redrawn from the
        /// updated copy.
        /// </summary>
        private void m_ctrlParametricProfile_OnParametricProfileChanged(ParametricProfile.ParametricProfileArgs args)
        {
            m_CopyPerimeter.CopyParameters(args.Profile);

            if (args.Profile.TunnelRotationMode == (int)ParametricProfile.TunnelRotationModeTypes.tunnelRotationStraight)
                MyCopyPerimeter.ProfileType = structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeftRight;
            else if(args.Profile.SelectionForStraightWalls == (int)PriveLiaClassLibrary.Controls.ParametricProfile.WallTypes.WallTypeCurved)
                MyCopyPerimeter.ProfileType = structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParam;
            else
                MyCopyPerimeter.ProfileType = structure.ProfileTypeDefs.ProfileTypes_e.ProfileTypePerimeterParamLeft;

            m_ctrlPerimeterProfileImage.SetParametricProfileImage(m_CopyPerimeter);

            DialogState = DialogState_e.changed;
        }

        /// <summary>
        /// Stores both road connection points on the copy perimeter and marks the dialog changed,
        /// so the next apply commits them.
        /// </summary>
        private void m_ctrlProfileConnectionPoints_OnRoadConnectionPointsChanged(ProfileConnectionPoints.RoadConnectionPointsArgs args)
        {
            MyCopyPerimeter.RoadConnectionLeftPoint = args.LeftConnectionPoint;
            MyCopyPerimeter.RoadConnectionRightPoint = args.RightConnectionPoint;

            DialogState = DialogState_e.changed;
        }
    }
}
