/*
 * Drives a fixed-size dialog that creates or edits the inner tunnel profile of a reference line.
 * All edits go to a working copy of the profile held by a copied reference line; the original
 * line's profile changes only when changes are applied. CreateNewElement or EditElement first let
 * the base form set up the lines and element, then init loads the profiles, rebuilds the geometry
 * and fills every control through SetDialogData. Control handlers write straight into the copy and
 * mark the dialog as changed, but they return early while m_bInitializing is set so the form can
 * refill its own controls. ApplyElementChanges adds the copy's clone to the original line for a
 * new element, or validates and updates the original for an existing one, then calls init again.
 */
namespace PriveLia.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PriveLiaClassLibrary.Controls;
    using PriveLiaClassLibrary.Forms;
    using PriveLiaClassLibrary.Interfaces;
    using PriveLiaClassLibrary.Source;
    using structure;
    using Novapoint.Environment.Wrapper;
    using structure.ProfileTypeDefs;

    /// <summary>
    /// Members used here but not declared here (CopyRefLine, OriginalRefLine, m_CopyRefLine,
    /// GeometricElement, OriginalGeometricElement, NewElement, DialogState, m_bInitializing, the
    /// section control and the OK, Apply, Close and Help buttons) come from the base form.
    /// </summary>
    public class InnerTunnelProfileForm : CGeometricElementBaseForm
    {
        /// <summary>
        /// Working copy of the profile, held by CopyRefLine: it is added there in CreateNewElement
        /// or fetched from there in init. Code reads it both through this field and through
        /// MyCopyInnerTunnelProfile, and Dispose disposes it.
        /// </summary>
        private IBaseInnerTunnelProfileWrapper m_innerTunnelProfile = null;
        /// <summary>
        /// Profile held by OriginalRefLine. For an existing element init fetches it; for a new
        /// element ApplyElementChanges clones it from the copy. UpdateElement passes it with the
        /// copy to OriginalRefLine.UpdateInnerTunnelProfile.
        /// </summary>
        private IBaseInnerTunnelProfileWrapper m_OriginalInnerTunnelProfile = null;
        /// <summary>
        /// Surface numbers (boxed doubles) taken from the connection-points control in
        /// SetDialogData. They fill the four point combos and are handed to the independent wall
        /// rotation dialog.
        /// </summary>
        private ArrayList m_activeSurfaces = null;
        /// <summary>
        /// Label texts for the neutral contraction point combo. The rotation handlers and
        /// SetDialogData put index 0 on the label whenever rotation is on.
        /// </summary>
        private string[] m_sArrayRotationComboText = new String[] 
            { 
                global::PriveLia.Properties.Resources.strSurfaceEdgeNoForNeutralContractionPoint, 
                global::PriveLia.Properties.Resources.strSurfaceEdgeNoForElevationReference 
            };
        /// <summary>
        /// Set at the end of Dispose(bool) so a second call, for example from the finalizer,
        /// returns at once.
        /// </summary>
        private bool m_bAlreadyDisposed = false;
        /// <summary>
        /// Library file path read from the profile library form when saving, then passed to the
        /// save dialog.
        /// </summary>
        string m_LastUsedLibraryFile;
        /// <summary>
        /// True when the copy's type is general parametric or curved walls.
        /// ProfileTypeVersusRotationMode and SetDialogData recompute it, so a value set from
        /// outside lasts only until one of them runs.
        /// </summary>
        private bool m_bGeneralParametric = false;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Plain alias for m_innerTunnelProfile with no extra logic, so assigning either name
        /// replaces the same reference.
        /// </summary>
        private IBaseInnerTunnelProfileWrapper MyCopyInnerTunnelProfile
        {
            get
            {
                return m_innerTunnelProfile;
            }
            set
            {
                m_innerTunnelProfile = value;
            }
        }

        /// <summary>
        /// Plain alias for m_OriginalInnerTunnelProfile.
        /// </summary>
        private IBaseInnerTunnelProfileWrapper MyOriginalInnerTunnelProfile
        {
            get
            {
                return m_OriginalInnerTunnelProfile;
            }
            set
            {
                m_OriginalInnerTunnelProfile = value;
            }
        }

        private GroupBox m_rotationGroupBox;
        private System.Windows.Forms.ComboBox comboBoxTunnelRotation;
        private Label inclL3;
        private Label inclL2;
        private Button buttonIndependentWallRotation;
        private System.Windows.Forms.GroupBox groupBoxProfileType;
        private Button buttonSaveToLibrary;
        private Button buttonReadFromLibrary;
        private Panel m_PanelTunnelImage;
        private ProfileImage m_ctrlProfileImage;
        private ParametricProfile m_ctrlParametricProfile;
        private global::PriveLia.Controls.FreeFormUserParameters m_ctrlUserParameters;
        private System.Windows.Forms.Panel m_PanelParametricProfile;
        private ProfileConnectionPoints m_ctrlProfileConnectionPoints;
        private ComboProfileType m_ctrlProfileType;
        private GroupBox m_grpTunnelSlopeRotation;
        private Label m_lblNeutralContractionPoint;
        private System.Windows.Forms.ComboBox m_cmbNeutralContractionPoint;
        private System.Windows.Forms.ComboBox m_cmbTunnelRotationLeftPoint;
        private System.Windows.Forms.ComboBox m_cmbTunnelRotationRightPoint;
        private System.Windows.Forms.ComboBox m_cmbBaseLineRoadPointSelector;
        private System.Windows.Forms.Label m_lblBaseLineRoadPointSelector;

        /// <summary>
        /// Public access to m_bGeneralParametric. The profile type handler,
        /// ProfileTypeVersusRotationMode and SetDialogData overwrite it from the copy's type.
        /// </summary>
        public bool IsGeneralParametricProfile
        {
            get
            {
                return m_bGeneralParametric;
            }
            set
            {
                m_bGeneralParametric = value;
            }
        }

        /// <summary>
        /// The UI culture is set on the current thread before InitializeComponent, because
        /// ComponentResourceManager.ApplyResources picks localized resources by CurrentUICulture.
        /// An empty culture name keeps the thread's culture. A name that CultureInfo rejects
        /// throws, and the catch keeps the thread's culture unchanged.
        /// </summary>
        public InnerTunnelProfileForm()
        {
            // set the proper UI culture
            string strUICulture = NpEnviro.GetUICultureName();
            if (strUICulture != "")
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture =
                              new System.Globalization.CultureInfo(strUICulture);
                }
                catch (Exception ex)
                {
                    ex = ex;
                }
            }
            m_ContextURLName = "Tunnel_Innerprofile.htm";
            InitializeComponent();
            // Runs after InitializeComponent because it places the standard buttons from the image
            // panel's final bounds.
            SetPositionsAndSizes();
            // The handlers are attached only here, after InitializeComponent has created the child
            // controls.
            m_ctrlParametricProfile.OnParametricProfileChanged += new ParametricProfile.ParametricProfileChangedDelegate(m_ctrlParametricProfile_OnParametricProfileChanged);
            m_ctrlParametricProfile.ShowSelectionForStraightWalls = false;
            // Edits in the free-form parameter control flow into the base form's change tracking
            // through this handler.
            m_ctrlUserParameters.UserDataChanged += new EventHandler(m_ctrlUserParameters_UserDataChanged);

            // register for notifications from conectionpoints UserControl
            m_ctrlProfileConnectionPoints.OnRoadConnectionPointsChanged += new ProfileConnectionPoints.RoadConnectionPointsChangedDelegate(m_ctrlProfileConnectionPoints_OnRoadConnectionPointsChanged);

            // register for notificaitons from Profile combo UserControl
            m_ctrlProfileType.OnSelectedProfileTypeChanged += new ComboProfileType.SelectedProfileTypeDelegate(m_ctrlProfileType_OnSelectedProfileTypeChanged);
            // allow adding library profiles to the listbox, only available from this dialog
            m_ctrlProfileType.AddFromLibrarProfileTypeOption = true;
            WikiHelpId = 150110;
        }

        /// <summary>
        /// Reports a user parameter edit to the base form by calling SetChangesOccured.
        /// </summary>
        void m_ctrlUserParameters_UserDataChanged(object sender, EventArgs e)
        {
            SetChangesOccured();
        }


        /// <summary>
        /// Destructor
        /// </summary>
        ~InnerTunnelProfileForm()
        {
            // Passes false, so only the base class cleanup runs; the components container and the
            // profile copy are left alone on the finalizer thread.
            Dispose(false);
        }

        /// <summary>
        /// Clean up any resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Makes repeated calls do nothing once the first call has finished.
            if (m_bAlreadyDisposed)
                return;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // FreeUnmanagedResources is cleared before Dispose. Elsewhere the form clears the
                // same flag on profiles a reference line holds, and sets it to true only on a
                // clone that OriginalRefLine refused to take.
                if (MyCopyInnerTunnelProfile != null)
                {
                    MyCopyInnerTunnelProfile.FreeUnmanagedResources = false;
                    MyCopyInnerTunnelProfile.Dispose();
                }
            }
            base.Dispose(disposing);
            // Set only after the base class has disposed, so the guard above holds for every later
            // call.
            m_bAlreadyDisposed = true;
        }

        // call dispose explicitly to clean up resources
        public new void Dispose()
        {
            Dispose(true);
            // take yourself off the finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            System.GC.SuppressFinalize(this);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnerTunnelProfileForm));
            this.m_rotationGroupBox = new System.Windows.Forms.GroupBox();
            this.m_grpTunnelSlopeRotation = new System.Windows.Forms.GroupBox();
            this.m_cmbNeutralContractionPoint = new System.Windows.Forms.ComboBox();
            this.m_lblNeutralContractionPoint = new System.Windows.Forms.Label();
            this.inclL3 = new System.Windows.Forms.Label();
            this.m_cmbTunnelRotationRightPoint = new System.Windows.Forms.ComboBox();
            this.m_cmbTunnelRotationLeftPoint = new System.Windows.Forms.ComboBox();
            this.inclL2 = new System.Windows.Forms.Label();
            this.comboBoxTunnelRotation = new System.Windows.Forms.ComboBox();
            this.buttonIndependentWallRotation = new System.Windows.Forms.Button();
            this.groupBoxProfileType = new System.Windows.Forms.GroupBox();
            this.m_ctrlProfileType = new PriveLiaClassLibrary.Controls.ComboProfileType();
            this.buttonReadFromLibrary = new System.Windows.Forms.Button();
            this.buttonSaveToLibrary = new System.Windows.Forms.Button();
            this.m_PanelTunnelImage = new System.Windows.Forms.Panel();
            this.m_ctrlProfileImage = new PriveLiaClassLibrary.Controls.ProfileImage();
            this.m_ctrlParametricProfile = new PriveLiaClassLibrary.Controls.ParametricProfile();
            this.m_ctrlUserParameters = new global::PriveLia.Controls.FreeFormUserParameters();
            this.m_PanelParametricProfile = new System.Windows.Forms.Panel();
            this.m_ctrlProfileConnectionPoints = new PriveLiaClassLibrary.Controls.ProfileConnectionPoints();
            m_cmbBaseLineRoadPointSelector = new ComboBox();
            m_lblBaseLineRoadPointSelector = new Label();
            this.m_grpboxSection.SuspendLayout();
            this.m_rotationGroupBox.SuspendLayout();
            this.m_grpTunnelSlopeRotation.SuspendLayout();
            this.groupBoxProfileType.SuspendLayout();
            this.m_PanelTunnelImage.SuspendLayout();
            this.m_PanelParametricProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SectionControl
            // 
            resources.ApplyResources(this.m_SectionControl, "m_SectionControl");
            this.m_SectionControl.Dock = System.Windows.Forms.DockStyle.None;
            this.m_SectionControl.Location = new System.Drawing.Point(8, 16);
            this.m_SectionControl.Size = new System.Drawing.Size(352, 81);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Location = new System.Drawing.Point(392, 537);
            this.m_btnOK.Size = new System.Drawing.Size(75, 22);
            this.m_btnOK.TabIndex = 6;
            // 
            // m_btnApply
            // 
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Location = new System.Drawing.Point(652, 623);
            this.m_btnApply.Size = new System.Drawing.Size(75, 22);
            this.m_btnApply.TabIndex = 7;
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Location = new System.Drawing.Point(732, 623);
            this.m_btnClose.Size = new System.Drawing.Size(75, 22);
            this.m_btnClose.TabIndex = 8;
            // 
            // m_grpboxSection
            // 
            resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
            this.m_grpboxSection.Location = new System.Drawing.Point(10, 8);
            this.m_grpboxSection.Size = new System.Drawing.Size(369, 104);
            this.m_grpboxSection.TabIndex = 0;
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Location = new System.Drawing.Point(813, 623);
            this.m_btnHelp.Size = new System.Drawing.Size(75, 22);
            this.m_btnHelp.TabIndex = 9;
            // 
            // m_rotationGroupBox
            // 
            resources.ApplyResources(this.m_rotationGroupBox, "m_rotationGroupBox");
            this.m_rotationGroupBox.Controls.Add(this.m_grpTunnelSlopeRotation);
            this.m_rotationGroupBox.Controls.Add(this.comboBoxTunnelRotation);
            this.m_rotationGroupBox.Controls.Add(this.buttonIndependentWallRotation);
            this.m_rotationGroupBox.Location = new System.Drawing.Point(10, 300);
            this.m_rotationGroupBox.Name = "m_rotationGroupBox";
            this.m_rotationGroupBox.Size = new System.Drawing.Size(369, 220);
            this.m_rotationGroupBox.TabIndex = 3;
            this.m_rotationGroupBox.TabStop = false;
            // 
            // m_grpTunnelSlopeRotation
            // 
            resources.ApplyResources(this.m_grpTunnelSlopeRotation, "m_grpTunnelSlopeRotation");
            this.m_grpTunnelSlopeRotation.Controls.Add(this.m_cmbNeutralContractionPoint);
            this.m_grpTunnelSlopeRotation.Controls.Add(this.m_lblNeutralContractionPoint);
            this.m_grpTunnelSlopeRotation.Controls.Add(this.inclL3);
            this.m_grpTunnelSlopeRotation.Controls.Add(this.m_cmbTunnelRotationRightPoint);
            this.m_grpTunnelSlopeRotation.Controls.Add(this.m_cmbTunnelRotationLeftPoint);
            this.m_grpTunnelSlopeRotation.Controls.Add(this.inclL2);
            this.m_grpTunnelSlopeRotation.Location = new System.Drawing.Point(8, 56);
            this.m_grpTunnelSlopeRotation.Name = "m_grpTunnelSlopeRotation";
            this.m_grpTunnelSlopeRotation.Size = new System.Drawing.Size(356, 112);
            this.m_grpTunnelSlopeRotation.TabIndex = 3;
            this.m_grpTunnelSlopeRotation.TabStop = false;
            // 
            // m_cmbNeutralContractionPoint
            // 
            resources.ApplyResources(this.m_cmbNeutralContractionPoint, "m_cmbNeutralContractionPoint");
            this.m_cmbNeutralContractionPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbNeutralContractionPoint.Enabled = false;
            this.m_cmbNeutralContractionPoint.Location = new System.Drawing.Point(280, 78);
            this.m_cmbNeutralContractionPoint.Name = "m_cmbNeutralContractionPoint";
            this.m_cmbNeutralContractionPoint.Size = new System.Drawing.Size(73, 21);
            this.m_cmbNeutralContractionPoint.TabIndex = 8;
            this.m_cmbNeutralContractionPoint.Validating += new System.ComponentModel.CancelEventHandler(this.TunnelRotationAndContractionPoint_Validating);
            this.m_cmbNeutralContractionPoint.SelectedIndexChanged += new System.EventHandler(this.m_cmbNeutralContractionPoint_SelectedIndexChanged);
            // 
            // m_lblNeutralContractionPoint
            // 
            resources.ApplyResources(this.m_lblNeutralContractionPoint, "m_lblNeutralContractionPoint");
            this.m_lblNeutralContractionPoint.Location = new System.Drawing.Point(8, 79);
            this.m_lblNeutralContractionPoint.Name = "m_lblNeutralContractionPoint";
            this.m_lblNeutralContractionPoint.Size = new System.Drawing.Size(248, 20);
            this.m_lblNeutralContractionPoint.TabIndex = 7;
            this.m_lblNeutralContractionPoint.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // inclL3
            // 
            resources.ApplyResources(this.inclL3, "inclL3");
            this.inclL3.Location = new System.Drawing.Point(8, 48);
            this.inclL3.Name = "inclL3";
            this.inclL3.Size = new System.Drawing.Size(170, 20);
            this.inclL3.TabIndex = 6;
            this.inclL3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_cmbTunnelRotationRightPoint
            // 
            resources.ApplyResources(this.m_cmbTunnelRotationRightPoint, "m_cmbTunnelRotationRightPoint");
            this.m_cmbTunnelRotationRightPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTunnelRotationRightPoint.Enabled = false;
            this.m_cmbTunnelRotationRightPoint.Location = new System.Drawing.Point(280, 48);
            this.m_cmbTunnelRotationRightPoint.Name = "m_cmbTunnelRotationRightPoint";
            this.m_cmbTunnelRotationRightPoint.Size = new System.Drawing.Size(73, 21);
            this.m_cmbTunnelRotationRightPoint.TabIndex = 2;
            this.m_cmbTunnelRotationRightPoint.Validating += new System.ComponentModel.CancelEventHandler(this.TunnelRotationAndContractionPoint_Validating);
            this.m_cmbTunnelRotationRightPoint.SelectedIndexChanged += new System.EventHandler(this.m_cmbTunnelRotationRightPoint_SelectedIndexChanged);
            // 
            // m_cmbTunnelRotationLeftPoint
            // 
            resources.ApplyResources(this.m_cmbTunnelRotationLeftPoint, "m_cmbTunnelRotationLeftPoint");
            this.m_cmbTunnelRotationLeftPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbTunnelRotationLeftPoint.Enabled = false;
            this.m_cmbTunnelRotationLeftPoint.Location = new System.Drawing.Point(280, 16);
            this.m_cmbTunnelRotationLeftPoint.Name = "m_cmbTunnelRotationLeftPoint";
            this.m_cmbTunnelRotationLeftPoint.Size = new System.Drawing.Size(73, 21);
            this.m_cmbTunnelRotationLeftPoint.TabIndex = 1;
            this.m_cmbTunnelRotationLeftPoint.Validating += new System.ComponentModel.CancelEventHandler(this.TunnelRotationAndContractionPoint_Validating);
            this.m_cmbTunnelRotationLeftPoint.SelectedIndexChanged += new System.EventHandler(this.m_cmbTunnelRotationLeftPoint_SelectedIndexChanged);
            // 
            // m_cmbBaseLineRoadPointSelector
            // 

            this.m_cmbBaseLineRoadPointSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbBaseLineRoadPointSelector.Enabled = true;
            this.m_cmbBaseLineRoadPointSelector.Name = "m_cmbBaseLineRoadPointSelector";
            this.m_cmbBaseLineRoadPointSelector.Size = new System.Drawing.Size(73, 21);

            this.m_cmbBaseLineRoadPointSelector.Location = new System.Drawing.Point(m_rotationGroupBox.Right - m_cmbBaseLineRoadPointSelector.Width, m_rotationGroupBox.Bottom + 10);
            this.m_cmbBaseLineRoadPointSelector.TabIndex = 15;
            this.m_cmbBaseLineRoadPointSelector.SelectedIndexChanged += new System.EventHandler(this.m_cmbBaseLineRoadPointSelector_SelectedIndexChanged);
            this.Controls.Add(this.m_cmbBaseLineRoadPointSelector);

            this.m_lblBaseLineRoadPointSelector.Enabled = true;
            this.m_lblBaseLineRoadPointSelector.Name = "m_lblBaseLineRoadPointSelector";
            this.m_lblBaseLineRoadPointSelector.Size = new System.Drawing.Size(200, 21);

            this.m_lblBaseLineRoadPointSelector.Location = new System.Drawing.Point(m_grpTunnelSlopeRotation.Left, m_cmbBaseLineRoadPointSelector.Top + (m_cmbBaseLineRoadPointSelector.Height - m_lblBaseLineRoadPointSelector.Height) + 6);
            this.m_lblBaseLineRoadPointSelector.Text = PriveLia.Properties.Resources.strSurfEdgeNoBaseLineElevation;
            this.m_lblBaseLineRoadPointSelector.TabIndex = 16;
            this.m_lblBaseLineRoadPointSelector.AutoSize = true;
            this.Controls.Add(this.m_lblBaseLineRoadPointSelector);
            // 
            // inclL2
            // 
            resources.ApplyResources(this.inclL2, "inclL2");
            this.inclL2.Location = new System.Drawing.Point(8, 17);
            this.inclL2.Name = "inclL2";
            this.inclL2.Size = new System.Drawing.Size(170, 20);
            this.inclL2.TabIndex = 5;
            this.inclL2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            SetupRotationOptions(true);
            // 
            // comboBoxTunnelRotation
            // 
            resources.ApplyResources(this.comboBoxTunnelRotation, "comboBoxTunnelRotation");
            this.comboBoxTunnelRotation.Location = new System.Drawing.Point(8, 30);
            this.comboBoxTunnelRotation.Name = "comboBoxTunnelRotation";
            this.comboBoxTunnelRotation.Size = new System.Drawing.Size(353, 21);
            this.comboBoxTunnelRotation.TabIndex = 0;
            this.comboBoxTunnelRotation.SelectedIndexChanged += new System.EventHandler(this.comboBoxTunnelRotation_SelectedIndexChanged);
            // 
            // buttonIndependentWallRotation
            // 
            resources.ApplyResources(this.buttonIndependentWallRotation, "buttonIndependentWallRotation");
            this.buttonIndependentWallRotation.Location = new System.Drawing.Point(8, 184);
            this.buttonIndependentWallRotation.Name = "buttonIndependentWallRotation";
            this.buttonIndependentWallRotation.Size = new System.Drawing.Size(356, 28);
            this.buttonIndependentWallRotation.TabIndex = 7;
            this.buttonIndependentWallRotation.Click += new System.EventHandler(this.buttonIndependentWallRotation_Click);
            // 
            // groupBoxProfileType
            // 
            resources.ApplyResources(this.groupBoxProfileType, "groupBoxProfileType");
            this.groupBoxProfileType.Controls.Add(this.m_ctrlProfileType);
            this.groupBoxProfileType.Controls.Add(this.buttonReadFromLibrary);
            this.groupBoxProfileType.Controls.Add(this.buttonSaveToLibrary);
            this.groupBoxProfileType.Location = new System.Drawing.Point(10, 118);
            this.groupBoxProfileType.Name = "groupBoxProfileType";
            this.groupBoxProfileType.Size = new System.Drawing.Size(369, 96);
            this.groupBoxProfileType.TabIndex = 1;
            this.groupBoxProfileType.TabStop = false;
            // 
            // m_ctrlProfileType
            // 
            resources.ApplyResources(this.m_ctrlProfileType, "m_ctrlProfileType");
            this.m_ctrlProfileType.Location = new System.Drawing.Point(8, 24);
            this.m_ctrlProfileType.Name = "m_ctrlProfileType";
            this.m_ctrlProfileType.Size = new System.Drawing.Size(353, 24);
            this.m_ctrlProfileType.TabIndex = 0;
            // 
            // buttonReadFromLibrary
            // 
            resources.ApplyResources(this.buttonReadFromLibrary, "buttonReadFromLibrary");
            this.buttonReadFromLibrary.Enabled = false;
            this.buttonReadFromLibrary.Location = new System.Drawing.Point(192, 56);
            this.buttonReadFromLibrary.Name = "buttonReadFromLibrary";
            this.buttonReadFromLibrary.Size = new System.Drawing.Size(167, 28);
            this.buttonReadFromLibrary.TabIndex = 2;
            this.buttonReadFromLibrary.Click += new System.EventHandler(this.buttonReadFromLibrary_Click);
            // 
            // buttonSaveToLibrary
            // 
            resources.ApplyResources(this.buttonSaveToLibrary, "buttonSaveToLibrary");
            this.buttonSaveToLibrary.Location = new System.Drawing.Point(8, 56);
            this.buttonSaveToLibrary.Name = "buttonSaveToLibrary";
            this.buttonSaveToLibrary.Size = new System.Drawing.Size(167, 28);
            this.buttonSaveToLibrary.TabIndex = 1;
            this.buttonSaveToLibrary.Click += new System.EventHandler(this.buttonSaveToLibrary_Click);
            // 
            // m_PanelTunnelImage
            // 
            resources.ApplyResources(this.m_PanelTunnelImage, "m_PanelTunnelImage");
            this.m_PanelTunnelImage.Controls.Add(this.m_ctrlProfileImage);
            this.m_PanelTunnelImage.Location = new System.Drawing.Point(392, 272);
            this.m_PanelTunnelImage.Name = "m_PanelTunnelImage";
            this.m_PanelTunnelImage.Size = new System.Drawing.Size(348, 256);
            this.m_PanelTunnelImage.TabIndex = 5;
            // 
            // m_ctrlProfileImage
            // 
            resources.ApplyResources(this.m_ctrlProfileImage, "m_ctrlProfileImage");
            this.m_ctrlProfileImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctrlProfileImage.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlProfileImage.Name = "m_ctrlProfileImage";
            this.m_ctrlProfileImage.Size = new System.Drawing.Size(348, 256);
            this.m_ctrlProfileImage.TabIndex = 0;
            this.m_ctrlProfileImage.TabStop = false;

            //
            // m_ctrlParametricProfile
            //
            resources.ApplyResources(this.m_ctrlParametricProfile, "m_ctrlParametricProfile");
            this.m_ctrlParametricProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctrlParametricProfile.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlParametricProfile.Name = "m_ctrlParametricProfile";
            this.m_ctrlParametricProfile.Profile = null;
            this.m_ctrlParametricProfile.Size = new System.Drawing.Size(352, 264);
            this.m_ctrlParametricProfile.TabIndex = 0;
            // 
            // m_ctrlUserParameters
            // 
            resources.ApplyResources(this.m_ctrlUserParameters, "m_ctrlUserParameters");
            this.m_ctrlUserParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctrlUserParameters.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlUserParameters.Name = "m_ctrlUserParameters";
            this.m_ctrlUserParameters.FreeFormTemplateName = "";
            this.m_ctrlUserParameters.Size = new System.Drawing.Size(352, 264);
            this.m_ctrlUserParameters.TabIndex = 0;
            this.m_ctrlUserParameters.Visible = false;
            this.m_ctrlUserParameters.UserDataChanged += new System.EventHandler(this.m_ctrlUserParameters_UserDataChanged);
            // 
            // m_PanelParametricProfile
            // 
            resources.ApplyResources(this.m_PanelParametricProfile, "m_PanelParametricProfile");
            this.m_PanelParametricProfile.Controls.Add(this.m_ctrlParametricProfile);
            this.m_PanelParametricProfile.Controls.Add(this.m_ctrlUserParameters);
            this.m_PanelParametricProfile.Location = new System.Drawing.Point(392, 8);
            this.m_PanelParametricProfile.Name = "m_PanelParametricProfile";
            this.m_PanelParametricProfile.Size = new System.Drawing.Size(352, 264);
            this.m_PanelParametricProfile.TabIndex = 4;
            // 
            // m_ctrlProfileConnectionPoints
            // 
            resources.ApplyResources(this.m_ctrlProfileConnectionPoints, "m_ctrlProfileConnectionPoints");
            this.m_ctrlProfileConnectionPoints.Location = new System.Drawing.Point(9, 216);
            this.m_ctrlProfileConnectionPoints.Name = "m_ctrlProfileConnectionPoints";
            this.m_ctrlProfileConnectionPoints.Profile = null;
            this.m_ctrlProfileConnectionPoints.Size = new System.Drawing.Size(370, 72);
            this.m_ctrlProfileConnectionPoints.TabIndex = 2;
            // 
            // InnerTunnelProfileForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(898, 655);
            this.Controls.Add(this.m_ctrlProfileConnectionPoints);
            this.Controls.Add(this.m_PanelParametricProfile);
            this.Controls.Add(this.m_PanelTunnelImage);
            this.Controls.Add(this.groupBoxProfileType);
            this.Controls.Add(this.m_rotationGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InnerTunnelProfileForm";
            this.ShowInTaskbar = false;
            this.Validating += new System.ComponentModel.CancelEventHandler(this.TunnelRotationAndContractionPoint_Validating);
            this.Controls.SetChildIndex(this.m_rotationGroupBox, 0);
            this.Controls.SetChildIndex(this.groupBoxProfileType, 0);
            this.Controls.SetChildIndex(this.m_PanelTunnelImage, 0);
            this.Controls.SetChildIndex(this.m_PanelParametricProfile, 0);
            this.Controls.SetChildIndex(this.m_ctrlProfileConnectionPoints, 0);
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_grpboxSection, 0);
            this.Controls.SetChildIndex(this.m_btnApply, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_btnHelp, 0);
            this.m_grpboxSection.ResumeLayout(false);
            this.m_rotationGroupBox.ResumeLayout(false);
            this.m_grpTunnelSlopeRotation.ResumeLayout(false);
            this.groupBoxProfileType.ResumeLayout(false);
            this.m_PanelTunnelImage.ResumeLayout(false);
            this.m_PanelParametricProfile.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        private void m_cmbBaseLineRoadPointSelector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_bInitializing)
                return;

            double dBaseLineConnectionPoint = System.Convert.ToDouble(m_cmbBaseLineRoadPointSelector.SelectedItem.ToString());

            MyCopyInnerTunnelProfile.BaseLineRoadPoint = dBaseLineConnectionPoint;
            this.DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
        }



        /// <summary>
        /// Places the four standard buttons in a row under the image panel, 7 pixels apart, then
        /// sizes the form around them. With the designer values (panel at 392,272, size 348x256) OK
        /// goes to top 535, left 392. Apply, Close and Help go to lefts 474, 556 and 638. The form
        /// becomes 597 high and 770 wide.
        /// </summary>
        private void SetPositionsAndSizes()
        {
            // Base class positions for OK,Apply,Cancel && Help - don't touch
            Button OKBt = this.m_btnOK;
            Button ApplyBt = this.m_btnApply;
            Button CancelBt = this.m_btnClose;
            Button HelpBt = this.m_btnHelp;

            // Anchoring only to top and left keeps the buttons from moving when the Height and
            // Width set below change the form size. Right- or bottom-anchored controls would shift
            // with the form.
            HelpBt.Anchor = CancelBt.Anchor = ApplyBt.Anchor = OKBt.Anchor =
                AnchorStyles.Top | AnchorStyles.Left;

            m_btnOK.Top = m_PanelTunnelImage.Bottom + 7;
            m_btnOK.Left = m_PanelTunnelImage.Left;

            m_btnApply.Left = m_btnOK.Right + 7;
            m_btnClose.Left = m_btnApply.Right + 7;
            m_btnHelp.Left = m_btnClose.Right + 7;
            this.m_btnClose.Top = this.m_btnHelp.Top = this.m_btnApply.Top = this.m_btnOK.Top;

            this.Height = m_btnOK.Bottom + 40;
            this.Width = m_PanelTunnelImage.Right + 30;
        }

        /// <summary>
        /// Receives the road connection left and right points and the neutral contraction point.
        /// Its result cancels the Validating event and stops ApplyElementChanges.
        /// </summary>
        private bool IsConnectionPointsAndNeutralConnectionPointsValid(double dLeftRotationPoint, double dRightRotationPoint, double dNeutralContrPoint)
        {
            return true;
        }

        private void TunnelRotationAndContractionPoint_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !IsConnectionPointsAndNeutralConnectionPointsValid(System.Convert.ToDouble(MyCopyInnerTunnelProfile.RoadConnectionLeftPoint),
                                            System.Convert.ToDouble(MyCopyInnerTunnelProfile.RoadConnectionRightPoint),
                                            System.Convert.ToDouble(m_cmbNeutralContractionPoint.SelectedItem));
        }

        /// <summary>
        /// Reacts to a new profile type in the type combo. While initializing it does nothing
        /// unless the type is free-form, so a free-form profile still gets its template view.
        /// Leaving general parametric while independent rotation (index 2) is chosen asks
        /// ParametricProfile.LeftRightWarning; a result of 0 puts the type back to general
        /// parametric and stops. For free-form, the user parameter control replaces the parametric
        /// control. Its Profile takes a cast to BaseInnerTunnelProfile, which throws if the copy is
        /// another class.
        /// </summary>
        private void m_ctrlProfileType_OnSelectedProfileTypeChanged(ProfileTypes_e eNewType, string sProperName)
        {
            int iSucceeded = 0;
            if (m_bInitializing && eNewType != ProfileTypes_e.ciProfileTypeFreeForm)
                return;
            m_ctrlUserParameters.Visible = false;
            m_ctrlParametricProfile.Visible = true;
            if (eNewType != ProfileTypes_e.ciProfileTypeCurvedWalls &&
                eNewType != ProfileTypes_e.ciProfileTypeGeneralParametricProfile &&
                m_bGeneralParametric && comboBoxTunnelRotation.SelectedIndex == 2)  // combined profile!!
            {
                if (ParametricProfile.LeftRightWarning(1) == 0)
                {
                    m_ctrlProfileType.SetSelectedProfileType(ProfileTypes_e.ciProfileTypeGeneralParametricProfile);
                    return;
                }
            }
            else if (eNewType == ProfileTypes_e.ciProfileTypeFreeForm)
            {
                m_ctrlUserParameters.Visible = true;
                m_ctrlParametricProfile.Visible = false;
                m_ctrlUserParameters.FreeFormTemplateName = m_ctrlProfileType.CurrentProfileName;
                m_ctrlUserParameters.Profile = (BaseInnerTunnelProfile)MyCopyInnerTunnelProfile;
            }

            // Rebuilds the copy line's inner profile at the copy's start chainage. A nonzero
            // result code goes to ReportProfileCreationProblem, and the method carries on.
            CopyRefLine.BuildInnerTunnelProfile(MyCopyInnerTunnelProfile.FromChainage, ref iSucceeded);
            if (iSucceeded != 0)
                TunnelProfileGeometry.ReportProfileCreationProblem(iSucceeded);
            // copying of dimensions and parameters for on Combined profile
            m_bGeneralParametric = (eNewType == ProfileTypes_e.ciProfileTypeGeneralParametricProfile);
            // The five rotation and connection points are saved before the type assignment and
            // written back after it. The copy therefore leaves this method with the same points it
            // had before, whatever the type change did to them.
            double[] Backup = SaveProfileData(MyCopyInnerTunnelProfile);
            MyCopyInnerTunnelProfile.ProfileType = eNewType;
            // A free-form profile records the chosen template name as its proper name.
            // SetDialogData later selects the free-form entry by that name.
            if (eNewType == ProfileTypes_e.ciProfileTypeFreeForm)
            {
                string TemplateName = m_ctrlProfileType.CurrentProfileName;
                BaseInnerTunnelProfile BaseProfile = MyCopyInnerTunnelProfile as BaseInnerTunnelProfile;
                BaseProfile.ProfileProperName = TemplateName;

            }
            RestoreProfileData(MyCopyInnerTunnelProfile, Backup);

            DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;

            // The false pass drops an independent rotation selection that the new type no longer
            // allows, down to index 1. The true pass then rebuilds the rotation list for the new
            // type.
            ProfileTypeVersusRotationMode(false);
            ProfileTypeVersusRotationMode(true);

            // The connection-points control's message flag is set to 0 while SetDialogData refills
            // the dialog, then restored. Refilling the combos therefore shows no popups from that
            // control or from the point handlers that check the flag.
            int ShowMessages = m_ctrlProfileConnectionPoints.ShowMessages;
            m_ctrlProfileConnectionPoints.ShowMessages = 0;

            SetDialogData();

            m_ctrlProfileConnectionPoints.ShowMessages = ShowMessages;
        }

        /// <summary>
        /// Packs the points in a fixed order: 0 tunnel rotation left, 1 tunnel rotation right, 2
        /// neutral contraction, 3 road connection left, 4 road connection right. RestoreProfileData
        /// reads the same indices, so both must change together.
        /// </summary>
        private double[] SaveProfileData(IBaseInnerTunnelProfileWrapper ToBeSaved)
        {
            double[] Backup = new double[5];
            Backup[0] = ToBeSaved.TunnelRotationLeftPoint;
            Backup[1] = ToBeSaved.TunnelRotationRightPoint;
            Backup[2] = ToBeSaved.NeutralContractionPoint;

            Backup[3] = ToBeSaved.RoadConnectionLeftPoint;
            Backup[4] = ToBeSaved.RoadConnectionRightPoint;

            return Backup;
        }

        private void RestoreProfileData(IBaseInnerTunnelProfileWrapper ToBeRestored, double[] DataToRestore)
        {
            ToBeRestored.TunnelRotationLeftPoint = DataToRestore[0];
            ToBeRestored.TunnelRotationRightPoint = DataToRestore[1];
            ToBeRestored.NeutralContractionPoint = DataToRestore[2];

            ToBeRestored.RoadConnectionLeftPoint = DataToRestore[3];
            ToBeRestored.RoadConnectionRightPoint = DataToRestore[4];
        }

        /// <summary>
        /// Overlap with other inner profiles in the given chainage range is decided by the copy
        /// line, checked against the copy profile.
        /// </summary>
        public override bool CheckOverlappingElement(double dFromChainage, double dToChainage)
        {
            return CopyRefLine.IsInnerTunnelOverlappingInRange(MyCopyInnerTunnelProfile, dFromChainage, dToChainage);
        }

        /// <summary>
        /// Decides whether independent left/right rotation is allowed. It needs a general
        /// parametric or curved walls type and a parametric profile with curved walls but no
        /// transition curves and no flat roof, on a line that is not a railroad. With bDoSet false
        /// it only acts when rotation is not allowed and index 2 is selected: it rebuilds the list
        /// without that option, selects index 1 and returns 0. With bDoSet true it rebuilds the
        /// list for the allowed case. It reads m_ctrlParametricProfile.Profile, which must be
        /// assigned first.
        /// </summary>
        private int ProfileTypeVersusRotationMode(bool bDoSet)
        {
            bool bInclRotation = true;
            m_bGeneralParametric = (m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeGeneralParametricProfile ||
                m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeCurvedWalls);
            if (!m_ctrlParametricProfile.Profile.CurvedWalls)  // project has no curved walls!
                bInclRotation = false;
            if (m_ctrlParametricProfile.Profile.TransitionCurves)  // project has transition curves!
                bInclRotation = false;
            if (m_ctrlParametricProfile.Profile.FlatRoof)  // project has flat roofs!
                bInclRotation = false;
            if (!m_bGeneralParametric)  // Original combined profile!!
                bInclRotation = false;
            if (m_CopyRefLine.IsRailRoad)  // RailRoad project
                bInclRotation = false;

            // Example: a flat-roof profile with independent rotation selected gives bInclRotation
            // false, so the list is rebuilt with two entries and "rotated" (index 1) becomes the
            // selection.
            if (!bDoSet && !bInclRotation && comboBoxTunnelRotation.SelectedIndex == 2)
            {
                SetupRotationOptions(false);
				if (comboBoxTunnelRotation.Items.Count > 1)
					comboBoxTunnelRotation.SelectedIndex = 1;
                return (0);
            }
            if (bDoSet)
                SetupRotationOptions(bInclRotation);
            // The independent wall rotation button is usable only while the third entry is
            // selected.
            buttonIndependentWallRotation.Enabled = (comboBoxTunnelRotation.SelectedIndex == 2);
            return (1);
        }

        /// <summary>
        /// Refills the rotation combo only when its entry count does not already match the wanted
        /// set: one entry on railroad lines, two for plain rotation, three with independent
        /// rotation. Free-form templates get the single "not rotated" entry. When called from
        /// InitializeComponent the combo is still empty and m_innerTunnelProfile is null. The count
        /// checks and the null test then send control to the first branch, so m_CopyRefLine is not
        /// read that early.
        /// </summary>
        private void SetupRotationOptions(bool bIncludeIndependent)
        {
            // don't clear rotation combobox if no change is needed
            // and don't change anything if elements have been defined
            bool bInit;
            bool bUserDefProfile = (m_innerTunnelProfile == null) ? false : m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeFreeForm;

            if (comboBoxTunnelRotation.Items.Count == 1 && m_CopyRefLine.IsRailRoad)
                return;
            // A two-entry list is kept only for a non-railroad, non-free-form profile without
            // independent rotation. A free-form profile with two entries falls through and is
            // reduced to one.
            if (comboBoxTunnelRotation.Items.Count == 2 && !bIncludeIndependent && !m_CopyRefLine.IsRailRoad && !bUserDefProfile)
                return;
            if (comboBoxTunnelRotation.Items.Count == 3 && bIncludeIndependent)
                return;
            // else do it all again
            comboBoxTunnelRotation.Items.Clear();
            // The three-entry list for profiles that allow independent rotation; the independent
            // wall button is enabled with it.
            if (bIncludeIndependent && !bUserDefProfile)
            {
                comboBoxTunnelRotation.Items.AddRange(new object[] {
		    global::PriveLia.Properties.Resources.strNotRotated,
		    global::PriveLia.Properties.Resources.strRotated,
		    global::PriveLia.Properties.Resources.strLeftRightIndependentRotation});
                comboBoxTunnelRotation.Enabled = true;
                buttonIndependentWallRotation.Enabled = true;
                bInit = m_bInitializing;
                m_bInitializing = false;
                m_bInitializing = bInit;

                m_rotationGroupBox.Text = global::PriveLia.Properties.Resources.strTunnelRotation;
            }
            else if (m_CopyRefLine.IsRailRoad || bUserDefProfile)
            {
                comboBoxTunnelRotation.Items.AddRange(new object[] {
		    global::PriveLia.Properties.Resources.strNotRotated});
                m_ctrlParametricProfile.ShowIndividualSides = false;
                comboBoxTunnelRotation.Enabled = false;
                buttonIndependentWallRotation.Enabled = false;
                bInit = m_bInitializing;
                m_bInitializing = false;
                // m_bInitializing is cleared around this assignment so
                // comboBoxTunnelRotation_SelectedIndexChanged is not suppressed. If the copy
                // exists and its mode differs, the handler writes mode 0 into it.
                comboBoxTunnelRotation.SelectedIndex = 0;
                m_bInitializing = bInit;
                m_cmbNeutralContractionPoint.Enabled = false;

                m_rotationGroupBox.Text = "Tunnel Rotation (Not applicable for railroad projects)";
                // For free-form templates the railroad caption set just above is replaced by the
                // user-defined template caption.
                if (m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeFreeForm)
                    m_rotationGroupBox.Text = "Tunnel Rotation (Not applicable for userdefined templates)";
            }
            else
            {
                // Two entries, not rotated and rotated, for every other case; the independent wall
                // button stays disabled.
                comboBoxTunnelRotation.Items.AddRange(new object[] {
		    global::PriveLia.Properties.Resources.strNotRotated,
		    global::PriveLia.Properties.Resources.strRotated});
                m_ctrlParametricProfile.ShowIndividualSides = false;
                comboBoxTunnelRotation.Enabled = true;
                buttonIndependentWallRotation.Enabled = false;
                bInit = m_bInitializing;
                m_bInitializing = false;
                m_bInitializing = bInit;

                m_rotationGroupBox.Text = "Tunnel Rotation";
            }
        }


        /// <summary>
        /// Creates a new inner profile on the reference line being edited, so only a "CBaseRefLine"
        /// element is accepted. A fresh profile from the element factory gets the line's number and
        /// the road model reference surface as its neutral contraction point. The new element then
        /// spans the whole reference line, from GetFromChainage to GetToChainage.
        /// </summary>
        public override bool CreateNewElement(CManagedStructuredElement structureElement, Structure structure, string createInfo)
        {
            // First ensure that we have the right element type
            if (!structureElement.ImplementationName.Equals("CBaseRefLine"))
            {
                return false; // not an InnerTunnelProfile element...
            }
            m_bInitializing = true;
            base.CreateNewElement(structureElement, structure, createInfo);
            if ((CopyRefLine == null))
                return false;
            m_SectionControl.UseInterval(false);

            MyCopyInnerTunnelProfile = CStructureElementFactoryWrapper.GetInstance().CreateInnerTunnelProfile("", 0.0, 0.0);
            MyCopyInnerTunnelProfile.RefLineNo = CopyRefLine.GetRefLineNo();

            MyCopyInnerTunnelProfile.NeutralContractionPoint = CopyRefLine.GetRoadModelReferenceSurface();
            NewElement = true;

            GeometricElement = new CManagedStructuredElement(CopyRefLine,
            MyCopyInnerTunnelProfile.Name,
            "CBaseInnerTunnelProfile",
            MyCopyInnerTunnelProfile.FromChainage,
            MyCopyInnerTunnelProfile.ToChainage,
            structureElement.RefLineNo,
            structureElement.Interval,
            structureElement.ElementFlags,
            structureElement.Description,
            structureElement.ElementDescription,
            0);

            GeometricElement.FromChainage = CopyRefLine.GetFromChainage();
            GeometricElement.ToChainage = CopyRefLine.GetToChainage();

            MyCopyInnerTunnelProfile.FromChainage = GeometricElement.FromChainage;
            MyCopyInnerTunnelProfile.ToChainage = GeometricElement.ToChainage;

            // OriginalGeometricElement starts as a copy of the new element description.
            OriginalGeometricElement = new CManagedStructuredElement(GeometricElement);
            NewElement = true;


            // Any inner profiles already on the copy line are removed before the new one is added,
            // so the copy line holds only the profile being created.
            CopyRefLine.RemoveAllElementsOfType("CBaseInnerTunnelProfile", false);
            int Success = CopyRefLine.AddInnerTunnelProfile(MyCopyInnerTunnelProfile);

            // init fills the controls from the new copy; with NewElement set it also picks a
            // default neutral contraction point.
            if (!init())
                return (false);

            m_bInitializing = false;
            m_ctrlUserParameters.Visible = false;
            m_ctrlParametricProfile.Visible = true;
            return true;
        }

        /// <summary>
        /// Loads the dialog from the current profiles; ApplyElementChanges also calls it after a
        /// successful apply. For an existing element it fetches copy and original by the element's
        /// start chainage and fails with a message if either is missing. It then rebuilds the
        /// geometry, binds the connection-points and parametric controls, sets the rotation options
        /// and fills every control through SetStructureElementData. The connection-points message
        /// flag stays 0 until the control is bound, and any failure sets it back to 1.
        /// </summary>
        private bool init()
        {
            bool bResult = true;
            int iProblem = 0;
            // Starting value for the search for the surface number closest to zero.
            double dMinSurfaceNo = 9999.0;
            m_bInitializing = true;
            m_ctrlProfileConnectionPoints.ShowMessages = 0;

            if (CopyRefLine == null || OriginalRefLine == null)
            {
                String errMsg = global::PriveLia.Properties.Resources.strRefLineCanNotBeNull;
                MessageBox.Show(this, errMsg,
                    PriveLia.Properties.Resources.strInnerTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_ctrlProfileConnectionPoints.ShowMessages = 1;
                return false;
            }

            if (!NewElement)
            {
                MyCopyInnerTunnelProfile = GetInnerTunnelProfile(CopyRefLine, GeometricElement);
                MyOriginalInnerTunnelProfile = GetInnerTunnelProfile(OriginalRefLine, GeometricElement);

                if (MyCopyInnerTunnelProfile == null || MyOriginalInnerTunnelProfile == null)
                {
                    String errMsg = global::PriveLia.Properties.Resources.strInnertunnelNotFoundOrHasAnInvalidLocation;
                    MessageBox.Show(this, errMsg,
                        PriveLia.Properties.Resources.strInnerProfileDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_ctrlProfileConnectionPoints.ShowMessages = 1;
                    return false;
                }
                // A free-form profile shows the user parameter control in place of the parametric
                // one, bound to the template name and to the copy.
                if (MyCopyInnerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeFreeForm)
                {
                    m_ctrlUserParameters.Visible = true;
                    m_ctrlParametricProfile.Visible = false;
                    m_ctrlUserParameters.FreeFormTemplateName = m_ctrlProfileType.CurrentProfileName;
                    m_ctrlUserParameters.Profile = (BaseInnerTunnelProfile)MyCopyInnerTunnelProfile;
                }
                else
                {
                    m_ctrlUserParameters.Visible = false;
                    m_ctrlParametricProfile.Visible = true;
                }
            }
            CopyRefLine.BuildInnerTunnelProfile(GeometricElement.FromChainage, ref iProblem);
            if (iProblem != 0)
                TunnelProfileGeometry.ReportProfileCreationProblem(iProblem);

            m_ctrlProfileConnectionPoints.Profile = MyCopyInnerTunnelProfile;
            m_ctrlProfileConnectionPoints.ShowMessages = 1;
            m_ctrlProfileConnectionPoints.UpdateSurfaceListFromRoadProfile(CopyRefLine,
                GeometricElement.FromChainage,
                GeometricElement.ToChainage,
                true);  // Building icons!!

            // Must come before the rotation calls, which read the parametric control's Profile.
            m_ctrlParametricProfile.Profile = MyCopyInnerTunnelProfile;
            ProfileTypeVersusRotationMode(false);
            ProfileTypeVersusRotationMode(true);

            SetStructureElementData();
            //Profilo Rotation Mode atadása
            if (m_innerTunnelProfile.TunnelRotationMode < comboBoxTunnelRotation.Items.Count)
                comboBoxTunnelRotation.SelectedIndex = m_innerTunnelProfile.TunnelRotationMode;
            MySectionCtrl.Invalidate();

            if (NewElement)
            {
                // modify the height of the control for new elements
                ((Control)MySectionCtrl).Height = 77;
                ArrayList arrayList = new ArrayList();
                CopyRefLine.GetSurfaceNosBetween(MySectionCtrl.FromChainage, MySectionCtrl.ToChainage, arrayList);
                // CheckValidSurfaceCount only decides whether a default neutral point is chosen;
                // init still returns true when it reports false.
                bResult = CheckValidSurfaceCount(arrayList, this.MySectionCtrl.FromChainage, this.MySectionCtrl.ToChainage);
                // Picks the surface number with the smallest absolute value. Among -2.0, 1.0 and
                // 3.0 it picks 1.0, whose text "1.0" equals the first three characters of the item
                // "1.00". The loop then selects that item.
                foreach (double value in arrayList)
                    if (System.Math.Abs(value) < System.Math.Abs(dMinSurfaceNo))
                        dMinSurfaceNo = value;
                for (int i = 0; i < m_cmbNeutralContractionPoint.Items.Count; i++)
                {
                    string check1 = dMinSurfaceNo.ToString("0.0");
                    string check2 = m_cmbNeutralContractionPoint.Items[i].ToString().Substring(0, 3);
                    if (bResult && (m_cmbNeutralContractionPoint.Items[i].ToString().Substring(0, 3) == dMinSurfaceNo.ToString("0.0")))
                        m_cmbNeutralContractionPoint.SelectedIndex = i;
                }
            }

            Invalidate();

            m_bInitializing = false;
            return true;
        }



        /// <summary>
        /// Opens an existing inner profile; only elements named "CBaseInnerTunnelProfile" are
        /// accepted. NewElement is cleared so init fetches both copy and original from their lines
        /// instead of keeping a created one.
        /// </summary>
        public override bool EditElement(CManagedStructuredElement structureElement, Structure structure, string createInfo)
        {
            m_bInitializing = true;
            // First ensure that we have the right element type
            if (!structureElement.ImplementationName.Equals("CBaseInnerTunnelProfile"))
            {
                return false;
            }

            base.EditElement(structureElement, structure, createInfo);

            if (CopyRefLine == null)
            {
                m_bInitializing = false;
                return false;
            }

            NewElement = false;

            if (!init())
                return false;
            m_bInitializing = false;
            return true;
        }

        /// <summary>
        /// After the base class fills the section data, the title is set and every profile-specific
        /// control is refilled.
        /// </summary>
        protected override void SetStructureElementData()
        {
            base.SetStructureElementData();
            this.Text = global::PriveLia.Properties.Resources.strInnerTunnelProfile;
            SetDialogData();
        }

        /// <summary>
        /// Writes the dialog's edits to the original reference line. Name and chainages come from
        /// GeometricElement into the copy when something changed. Free-form parameters are written
        /// into the copy. A new element is then cloned and added to the original line; an existing
        /// one is synced, validated and updated. After success the dialog reloads through init and
        /// the state drops back to "no change since last apply". Any exception is shown and makes
        /// the method return false.
        /// </summary>
        public override bool ApplyElementChanges()
        {
            try
            {
                if (this.DialogState == DialogState_e.ciDS_ChangeSinceApplyMade)
                {
                    MyCopyInnerTunnelProfile.Name = GeometricElement.Name;
                    MyCopyInnerTunnelProfile.FromChainage = GeometricElement.FromChainage;
                    MyCopyInnerTunnelProfile.ToChainage = GeometricElement.ToChainage;
                    GeometricElement.ElementDescription = MyCopyInnerTunnelProfile.ElementDescription;
                }

                if (!IsConnectionPointsAndNeutralConnectionPointsValid(System.Convert.ToDouble(MyCopyInnerTunnelProfile.RoadConnectionLeftPoint),
                                                System.Convert.ToDouble(MyCopyInnerTunnelProfile.RoadConnectionRightPoint),
                                                System.Convert.ToDouble(m_cmbNeutralContractionPoint.SelectedItem)))
                    return false;

                if (MyCopyInnerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeFreeForm)
                {
                    m_ctrlUserParameters.WriteDataToProfile();
                }

                if (NewElement)
                {
                    // The clone, not the copy itself, goes to the original line, so copy and
                    // original stay separate objects. Its flag is cleared because the original
                    // line is expected to hold it.
                    MyOriginalInnerTunnelProfile = MyCopyInnerTunnelProfile.CloneElement();
                    MyOriginalInnerTunnelProfile.FreeUnmanagedResources = false;


                    // In plain rotation mode the left and right rotation points must differ. Left
                    // 1.0 and right 1.0 shows the warning and stops the apply.
                    if (MyOriginalInnerTunnelProfile.TunnelRotationMode == 1 &&
                        MyOriginalInnerTunnelProfile.TunnelRotationLeftPoint ==
                        MyOriginalInnerTunnelProfile.TunnelRotationRightPoint)
                    {
                        string errMsg = TunnelConstructionMessages.MessageFormatDecode("strLeftSurfaceMustBeToTheLeft/e");

                        MessageBox.Show(this, errMsg,
                            PriveLia.Properties.Resources.strInnerTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // The road connection points must differ in every rotation mode.
                    if (MyOriginalInnerTunnelProfile.RoadConnectionLeftPoint ==
                        MyOriginalInnerTunnelProfile.RoadConnectionRightPoint)
                    {
                        string errMsg = TunnelConstructionMessages.MessageFormatDecode("strLeftSurfaceMustBeToTheLeft/e");

                        MessageBox.Show(this, errMsg,
                            PriveLia.Properties.Resources.strInnerTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // A result of 0 means the original line did not take the profile. The flag is
                    // set back to true because the clone is not held by any line.
                    if (OriginalRefLine.AddInnerTunnelProfile(MyOriginalInnerTunnelProfile) == 0)
                    {
                        MyOriginalInnerTunnelProfile.FreeUnmanagedResources = true;
                        string errMsg = global::PriveLia.Properties.Resources.strCouldNotAddInnerTunnelProfile;
                        MessageBox.Show(this, errMsg,
                            PriveLia.Properties.Resources.strOverlappingInnerTunnelProfile, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    // Cleared only after a successful add, so the next apply updates the element
                    // instead of adding it again.
                    NewElement = false;
                }
                else
                {
                    // first, get the original element to change the perimeter types
                    if (CopyRefLine.SyncPerimeterTypesWithInnerProfileTypes() != 1)
                    {
                        MessageBox.Show(global::PriveLia.Properties.Resources.strThisInnerTunnelProfilePrecedesOrSucceedsAnotherInnerTunnelProfile,
                            global::PriveLia.Properties.Resources.strErrorChangingRotationType, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else if (ValidateInnerProfileProperties() < 1)
                    {
                        return false;
                    }
                    if (!UpdateElement())  // change the original element
                        return false;
                }
                // With NewElement now false, init fetches both profiles from their lines by start
                // chainage, replacing the references used above.
                init();
                base.ApplyElementChanges();
                DialogState = DialogState_e.ciDS_ChangeSinceInitOrLastApply;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Exception caught when updating Inner Tunnel Profile: " + ex.Message,
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }



        /// <summary>
        /// Lets outside code refresh the list of selectable profile types.
        /// </summary>
        public void UpdateSelectableProfiles()
        {
            m_ctrlProfileType.UpdateSelectableProfiles();
        }

        /// <summary>
        /// Runs when the section control changes name or chainages. When a change is pending it
        /// copies them into the copy profile. The connection-points surface list is then rebuilt
        /// for the new range and the dialog refilled. m_bInitializing is forced on meanwhile so the
        /// combo handlers fired by the refill write nothing back, and its earlier value is restored
        /// afterwards.
        /// </summary>
        protected override void SectionCtrlUpdated(object sender, System.EventArgs e)
        {
            if (m_bInitializing)
                return;
            base.SectionCtrlUpdated(sender, e);
            if (this.DialogState == DialogState_e.ciDS_ChangeSinceApplyMade)
            {
                MyCopyInnerTunnelProfile.Name = MySectionCtrl.ElementName;
                MyCopyInnerTunnelProfile.FromChainage = MySectionCtrl.FromChainage;
                MyCopyInnerTunnelProfile.ToChainage = MySectionCtrl.ToChainage;
                GeometricElement.ElementDescription = MyCopyInnerTunnelProfile.ElementDescription;
            }

            m_ctrlProfileConnectionPoints.Profile = MyCopyInnerTunnelProfile;
            bool bInit = m_bInitializing;
            m_bInitializing = true;
            m_ctrlProfileConnectionPoints.UpdateSurfaceListFromRoadProfile(CopyRefLine, GeometricElement.FromChainage, GeometricElement.ToChainage, false);

            SetDialogData();
            m_bInitializing = bInit;
        }

        /// <summary>
        /// Fills every profile-specific control from the copy, in this order: profile type, image,
        /// surface list, rotation mode, point combos. It then writes the combo selections back into
        /// the copy. Curved walls appear in the type combo as general parametric, since the
        /// independent rotation handler stores that case as curved walls. Free-form profiles are
        /// selected by proper name.
        /// </summary>
        private void SetDialogData()
        {
            m_ctrlProfileType.UpdateSelectableProfiles();

            if (m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeCurvedWalls)
                m_ctrlProfileType.SetSelectedProfileType(ProfileTypes_e.ciProfileTypeGeneralParametricProfile);
            else if (m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeFreeForm)
                m_ctrlProfileType.SetSelectedFreeFormProfileType(m_innerTunnelProfile.ProfileProperName);
            else
                m_ctrlProfileType.SetSelectedProfileType(m_innerTunnelProfile.ProfileType);

            m_bGeneralParametric = (m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeGeneralParametricProfile ||
                (m_innerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeCurvedWalls));

            // Reading from the library is offered only when the copy's type is the library type.
            buttonReadFromLibrary.Enabled = false;
            if (MyCopyInnerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeFromLibrary)
                buttonReadFromLibrary.Enabled = true;

            m_ctrlParametricProfile.Profile = MyCopyInnerTunnelProfile;
            if (m_bGeneralParametric)
                m_ctrlProfileImage.SetParametricProfileImage(MyCopyInnerTunnelProfile);
            else
                m_ctrlProfileImage.SetTunnelProfileImage(MyCopyInnerTunnelProfile.ProfileType);
            m_ctrlProfileConnectionPoints.Profile = (IAbstractProfileWrapper)MyCopyInnerTunnelProfile;

            m_ctrlProfileConnectionPoints.UpdateSurfaceListFromRoadProfile(CopyRefLine, GeometricElement.FromChainage, GeometricElement.ToChainage, false);
            // Refreshed from the connection-points control after its surface list is rebuilt for
            // the element's chainage range.
            m_activeSurfaces = m_ctrlProfileConnectionPoints.MyActiveSurfaceList;

            if (m_innerTunnelProfile.TunnelRotationMode < comboBoxTunnelRotation.Items.Count)
                comboBoxTunnelRotation.SelectedIndex = m_innerTunnelProfile.TunnelRotationMode;



            // Any rotation (index 1 or 2) enables the left and right rotation point combos.
            if (comboBoxTunnelRotation.SelectedIndex >= 1)
            {
                m_cmbTunnelRotationLeftPoint.Enabled = true;
                m_cmbTunnelRotationRightPoint.Enabled = true;

                m_lblNeutralContractionPoint.Text = m_sArrayRotationComboText[0];

            }
            else
            {
                m_cmbTunnelRotationLeftPoint.Enabled = false;
                m_cmbTunnelRotationRightPoint.Enabled = false;

                // Without rotation all three modes are forced to 0. The chained assignment stores
                // the tunnel mode first, then the right and left wall modes.
                m_innerTunnelProfile.LeftWallRotationMode = m_innerTunnelProfile.RightWallRotationMode = m_innerTunnelProfile.TunnelRotationMode = 0;
            }

            buttonIndependentWallRotation.Enabled = (comboBoxTunnelRotation.SelectedIndex == 2);
            // The neutral contraction point can be chosen only with rotation on and not on a
            // railroad line.
            m_cmbNeutralContractionPoint.Enabled = (!m_CopyRefLine.IsRailRoad && comboBoxTunnelRotation.SelectedIndex > 0);

            // Each combo gets the same surface list and preselects the profile's stored value when
            // it matches to two decimals.
            FillComboFromArrayList(m_cmbTunnelRotationLeftPoint, m_activeSurfaces, m_innerTunnelProfile.TunnelRotationLeftPoint);
            FillComboFromArrayList(m_cmbTunnelRotationRightPoint, m_activeSurfaces, m_innerTunnelProfile.TunnelRotationRightPoint);
            FillComboFromArrayList(m_cmbNeutralContractionPoint, m_activeSurfaces, m_innerTunnelProfile.NeutralContractionPoint);
            FillComboFromArrayList(m_cmbBaseLineRoadPointSelector, m_activeSurfaces, m_innerTunnelProfile.BaseLineRoadPoint);

            // Assign the active surfaces to some variables
            try
            {
                // Writes the selected surfaces back, so a stored value absent from the list
                // becomes the default selection. With surfaces 0, 1, 2 and a stored left point of
                // 5.0, the combo shows "1.00" and the profile gets 1.0. An empty list leaves empty
                // combo text; double.Parse then throws, the catch skips the remaining assignments,
                // and the profile keeps its values.
                m_innerTunnelProfile.TunnelRotationLeftPoint = double.Parse(m_cmbTunnelRotationLeftPoint.Text);
                m_innerTunnelProfile.TunnelRotationRightPoint = double.Parse(m_cmbTunnelRotationRightPoint.Text);
                m_innerTunnelProfile.NeutralContractionPoint = double.Parse(m_cmbNeutralContractionPoint.Text);
            }
            catch (Exception ex)
            {
                ex = ex;
            }
        }



        /// <summary>
        /// Fills a combo with the surfaces as "0.00" strings and selects the entry equal to
        /// selectedSurface after both are rounded to two decimals. When nothing matches it selects
        /// the second entry, or the first if there is only one. For 1.0, 0.004, 2.0 with
        /// selectedSurface 0.0, the rounded 0.004 matches and index 1 is chosen; with 7.0 index 1
        /// is chosen as well. If several entries match, the last one wins. A null or empty list
        /// leaves the combo empty with no selection.
        /// </summary>
        private void FillComboFromArrayList(ComboBox comboBox, ArrayList arrayList, double selectedSurface)
        {
            comboBox.Items.Clear();
            if (arrayList == null || arrayList.Count == 0)
                return;
            int i = 0;
            int nSelectedIndex = 1;
            if (arrayList.Count < 2) nSelectedIndex = 0;
            foreach (double value in arrayList)
            {
                //setting the precision
                double roundedValue = Math.Round(value, 2);
                if (roundedValue == Math.Round(selectedSurface, 2))
                    nSelectedIndex = i;
                string sValue;
                sValue = string.Format("{0:0.00}", roundedValue);

                comboBox.Items.Add(sValue);
                i++;
            }
            // Setting the index raises SelectedIndexChanged, so the point handlers run unless
            // m_bInitializing is set.
            comboBox.SelectedIndex = nSelectedIndex;
        }

        /// <summary>
        /// Opens the independent wall rotation dialog with the active surfaces and the profile's
        /// wall rotation points. The tunnel rotation points are passed as defaults. Both wall modes
        /// are set to 2 before showing the dialog. After it closes, each of the six values that
        /// differs from the profile is copied in and marks the dialog changed. A profile whose wall
        /// modes were 1 therefore gets 2 unless the dialog returns other modes.
        /// </summary>
        private void buttonIndependentWallRotation_Click(object sender, System.EventArgs e)
        {
            Rotation dlg = new Rotation(m_activeSurfaces);
            dlg.LeftWallRotationMode = dlg.RightWallRotationMode = 2;
            dlg.LeftWallP1 = m_innerTunnelProfile.LeftWallRotationLeftPoint;
            dlg.LeftWallP2 = m_innerTunnelProfile.LeftWallRotationRightPoint;
            dlg.RightWallP1 = m_innerTunnelProfile.RightWallRotationLeftPoint;
            dlg.RightWallP2 = m_innerTunnelProfile.RightWallRotationRightPoint;

            dlg.DefaultP1 = m_innerTunnelProfile.TunnelRotationLeftPoint;
            dlg.DefaultP2 = m_innerTunnelProfile.TunnelRotationRightPoint;

            dlg.ShowDialog(this);
            if (m_innerTunnelProfile.LeftWallRotationMode != dlg.LeftWallRotationMode)
            {
                DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                m_innerTunnelProfile.LeftWallRotationMode = dlg.LeftWallRotationMode;
            }
            if (m_innerTunnelProfile.RightWallRotationMode != dlg.RightWallRotationMode)
            {
                DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                m_innerTunnelProfile.RightWallRotationMode = dlg.RightWallRotationMode;
            }
            if (m_innerTunnelProfile.LeftWallRotationLeftPoint != dlg.LeftWallP1)
            {
                DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                m_innerTunnelProfile.LeftWallRotationLeftPoint = dlg.LeftWallP1;
            }
            if (m_innerTunnelProfile.LeftWallRotationRightPoint != dlg.LeftWallP2)
            {
                DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                m_innerTunnelProfile.LeftWallRotationRightPoint = dlg.LeftWallP2;
            }
            if (m_innerTunnelProfile.RightWallRotationLeftPoint != dlg.RightWallP1)
            {
                DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                m_innerTunnelProfile.RightWallRotationLeftPoint = dlg.RightWallP1;
            }
            if (m_innerTunnelProfile.RightWallRotationRightPoint != dlg.RightWallP2)
            {
                DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                m_innerTunnelProfile.RightWallRotationRightPoint = dlg.RightWallP2;
            }
        }

        /// <summary>
        /// Stores the chosen neutral contraction point in the copy, marks the change and warns if
        /// it lies outside the road connection points. Nothing happens while the form is filling
        /// controls.
        /// </summary>
        private void m_cmbNeutralContractionPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitializing)
                return;
            double dNeutralContrPointName = System.Convert.ToDouble(m_cmbNeutralContractionPoint.SelectedItem.ToString());

            // extract the surface number from the label.
            MyCopyInnerTunnelProfile.NeutralContractionPoint = dNeutralContrPointName;
            DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;

            CheckWhetherNeutralContractionPointIsBetweenConnectionPointsAndWarnIfItIsNot();
        }

        /// <summary>
        /// Takes the edited parameters into the copy and rechecks rotation, since curved walls,
        /// transition curves or a flat roof change whether independent rotation is allowed. The
        /// image is redrawn from the copy.
        /// </summary>
        private void m_ctrlParametricProfile_OnParametricProfileChanged(ParametricProfile.ParametricProfileArgs args)
        {
            MyCopyInnerTunnelProfile.CopyParameters(args.Profile);
            // modifies some profile properties so that this profile will conform to Novapoint
            ProfileTypeVersusRotationMode(false);
            ProfileTypeVersusRotationMode(true);
            m_ctrlProfileImage.SetParametricProfileImage(MyCopyInnerTunnelProfile);
            DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
        }

        /// <summary>
        /// Stores the new road connection points from the connection-points control and rechecks
        /// the neutral contraction point against them.
        /// </summary>
        private void m_ctrlProfileConnectionPoints_OnRoadConnectionPointsChanged(ProfileConnectionPoints.RoadConnectionPointsArgs args)
        {
            MyCopyInnerTunnelProfile.RoadConnectionLeftPoint = System.Convert.ToDouble(args.LeftConnectionPoint);
            MyCopyInnerTunnelProfile.RoadConnectionRightPoint = System.Convert.ToDouble(args.RightConnectionPoint);
            DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;

            CheckWhetherNeutralContractionPointIsBetweenConnectionPointsAndWarnIfItIsNot();
        }

        /// <summary>
        /// Silent when left ≤ neutral ≤ right, inclusive at both ends. Left 1, right 4 and neutral
        /// 4 passes; neutral 5 shows the warning. The warning box has no owner window.
        /// </summary>
        private void CheckWhetherNeutralContractionPointIsBetweenConnectionPointsAndWarnIfItIsNot()
        {
            if (MyCopyInnerTunnelProfile.RoadConnectionLeftPoint <= MyCopyInnerTunnelProfile.NeutralContractionPoint &&
                MyCopyInnerTunnelProfile.RoadConnectionRightPoint >= MyCopyInnerTunnelProfile.NeutralContractionPoint)
                return;

            MessageBox.Show(null, global::PriveLia.Properties.Resources.strNeutralContractionPointLocationWarning,
                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Accepts a new left rotation point only if it lies left of the right point. Choosing a
        /// value equal to or above the right point (for example 3.00 when the right point is 3.0)
        /// is rejected when the combo has more than one entry. The error box appears only when the
        /// connection-points control's flag is 1. The combo then selects the item whose text equals
        /// the old left point formatted with one decimal.
        /// </summary>
        private void m_cmbTunnelRotationLeftPoint_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_bInitializing)
                return;
            ComboBox comboBox = (ComboBox)sender;
            try
            {
                if (MyCopyInnerTunnelProfile.TunnelRotationLeftPoint !=
                    System.Convert.ToDouble(comboBox.SelectedItem))
                {
                    if (System.Convert.ToDouble(comboBox.SelectedItem) >= MyCopyInnerTunnelProfile.TunnelRotationRightPoint && comboBox.Items.Count > 1)
                    {
                        string message = global::PriveLia.Properties.Resources.strTheLeftSurfaceEdgeMustBeToTheLeft;

                        if (m_ctrlProfileConnectionPoints.ShowMessages == 1)
                            MessageBox.Show(this, message, PriveLia.Properties.Resources.strInnerTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        string sRoadConnectionPoint;
                        sRoadConnectionPoint = string.Format("{0:0.0}", MyCopyInnerTunnelProfile.TunnelRotationLeftPoint);
                        m_cmbTunnelRotationLeftPoint.SelectedIndex = m_cmbTunnelRotationLeftPoint.Items.IndexOf(sRoadConnectionPoint);

                        // The owner window and this form are redrawn after the selection is reset.
                        if (Owner != null)
                            Owner.Invalidate();
                        this.Refresh();
                    }
                    else
                    {
                        this.DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                        MyCopyInnerTunnelProfile.TunnelRotationLeftPoint = System.Convert.ToDouble(comboBox.SelectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                MessageBox.Show(this, "[InnerTunnelProfileForm::m_cmbTunnelRotationLeftPoint_SelectedIndexChanged]:Exception caught : " + ex.Message,
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Check whether Left & Right can be the Same and if not,
        /// give a warning and change the combobox selection
        /// </summary>
        private void m_cmbTunnelRotationRightPoint_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_bInitializing)
                return;
            ComboBox comboBox = (ComboBox)sender;
            try
            {
                if (MyCopyInnerTunnelProfile.TunnelRotationRightPoint !=
                    System.Convert.ToDouble(comboBox.SelectedItem))
                {
                    // The mirror of the left-point rule: a right point equal to or left of the
                    // left point is rejected when there is more than one entry. With left 2.0,
                    // choosing 2.00 or 1.00 is refused.
                    if (System.Convert.ToDouble(comboBox.SelectedItem) <= MyCopyInnerTunnelProfile.TunnelRotationLeftPoint && comboBox.Items.Count > 1)
                    {
                        string message = global::PriveLia.Properties.Resources.strTheRightSurfaceEdgeMustBeToTheRight;

                        if (m_ctrlProfileConnectionPoints.ShowMessages == 1)
                            MessageBox.Show(this, message, PriveLia.Properties.Resources.strInnerTunnelDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        string sRoadConnectionPoint;
                        sRoadConnectionPoint = string.Format("{0:0.0}", MyCopyInnerTunnelProfile.TunnelRotationRightPoint);
                        m_cmbTunnelRotationRightPoint.SelectedIndex = m_cmbTunnelRotationRightPoint.Items.IndexOf(sRoadConnectionPoint);

                        if (Owner != null)
                            Owner.Invalidate();
                        this.Refresh();
                    }
                    else
                    {
                        this.DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                        MyCopyInnerTunnelProfile.TunnelRotationRightPoint = System.Convert.ToDouble(comboBox.SelectedItem);
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                MessageBox.Show(this, "[InnerTunnelProfileForm::m_cmbTunnelRotationRightPoint_SelectedIndexChanged]:Exception caught : " + ex.Message,
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies a new rotation mode from the combo index, which is also stored as
        /// TunnelRotationMode. Index 0 disables the point combos and sets both wall modes to 0.
        /// Index 1 enables them and sets both wall modes to 1. With either, a curved walls profile
        /// becomes general parametric again. Index 2 also sets wall modes 1 but shows individual
        /// sides and makes the profile curved walls. Nothing happens while initializing, when there
        /// is no copy, or when the index equals the stored mode.
        /// </summary>
        private void comboBoxTunnelRotation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_bInitializing || MyCopyInnerTunnelProfile == null)
                return;
            ComboBox comboBox = (ComboBox)sender;
            try
            {
                if (MyCopyInnerTunnelProfile.TunnelRotationMode !=
                    comboBox.SelectedIndex)
                {
                    this.DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;
                    MyCopyInnerTunnelProfile.TunnelRotationMode = comboBox.SelectedIndex;
                    int Yes = MyCopyInnerTunnelProfile.TunnelRotationMode;
                    if (comboBox.SelectedIndex == 0)
                    {
                        m_cmbTunnelRotationLeftPoint.Enabled = false;
                        m_cmbTunnelRotationRightPoint.Enabled = false;
                        m_cmbNeutralContractionPoint.Enabled = false;

                        MyCopyInnerTunnelProfile.LeftWallRotationMode = 0;
                        MyCopyInnerTunnelProfile.RightWallRotationMode = 0;
                        buttonIndependentWallRotation.Enabled = false;

                        m_ctrlParametricProfile.ShowIndividualSides = false;
                        if (MyCopyInnerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeCurvedWalls)
                            MyCopyInnerTunnelProfile.ProfileType = ProfileTypes_e.ciProfileTypeGeneralParametricProfile;
                    }
                    else if (comboBox.SelectedIndex == 1)
                    {
                        m_cmbTunnelRotationLeftPoint.Enabled = true;
                        m_cmbTunnelRotationRightPoint.Enabled = true;
                        m_cmbNeutralContractionPoint.Enabled = true;

                        MyCopyInnerTunnelProfile.LeftWallRotationMode = 1;
                        MyCopyInnerTunnelProfile.RightWallRotationMode = 1;

                        m_lblNeutralContractionPoint.Text = m_sArrayRotationComboText[0];

                        buttonIndependentWallRotation.Enabled = false;

                        m_ctrlParametricProfile.ShowIndividualSides = false;
                        if (MyCopyInnerTunnelProfile.ProfileType == ProfileTypes_e.ciProfileTypeCurvedWalls)
                            MyCopyInnerTunnelProfile.ProfileType = ProfileTypes_e.ciProfileTypeGeneralParametricProfile;
                    }
                    else if (comboBox.SelectedIndex == 2)
                    {
                        m_cmbTunnelRotationLeftPoint.Enabled = true;
                        m_cmbTunnelRotationRightPoint.Enabled = true;
                        m_cmbNeutralContractionPoint.Enabled = true;

                        MyCopyInnerTunnelProfile.LeftWallRotationMode = 1;
                        MyCopyInnerTunnelProfile.RightWallRotationMode = 1;

                        m_lblNeutralContractionPoint.Text = m_sArrayRotationComboText[0];

                        buttonIndependentWallRotation.Enabled = true;
                        m_ctrlParametricProfile.ShowIndividualSides = true;
                        MyCopyInnerTunnelProfile.ProfileType = ProfileTypes_e.ciProfileTypeCurvedWalls;
                    }

                    // Refills the dialog so the point combos and enable states follow the new
                    // mode.
                    SetDialogData();
                }
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                MessageBox.Show(this, "[InnerTunnelProfileForm::m_rightRoadConnectionComboBox_SelectedIndexChanged]:" +
                    "Exception caught : " + ex.Message,
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the copy profile into a profile library. A library selection form is created only
        /// to read and later store the current library file. The save dialog starts from that file,
        /// and its chosen file name is handed back to the library form. Exceptions are shown in a
        /// message box.
        /// </summary>
        private void buttonSaveToLibrary_Click(object sender, EventArgs e)
        {
            try
            {
                PrifileLibraryForm dlgProfileSelect = new PrifileLibraryForm(this, m_CopyRefLine, MySectionCtrl.FromChainage);
                m_LastUsedLibraryFile = dlgProfileSelect.GetCurrentLibraryFile();
                LibrarySave dlg = new LibrarySave();
                dlg.Setup(m_LastUsedLibraryFile, MyCopyInnerTunnelProfile);
                dlg.ShowDialog(this);
                dlgProfileSelect.SetCurrentLibraryFile(dlg.GetLibraryFileName());
                if (Owner != null)
                    Owner.Invalidate();
                this.Refresh();
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                MessageBox.Show(this, "[InnerTunnelProfileForm::buttonSaveToLibrary_Click]:Exception caught : " + ex.Message,
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return;
        }

        /// <summary>
        /// Replaces the copy's type and parameters with a profile picked from the library. Pending
        /// name and chainage edits go into the copy first, and the library form opens at the copy's
        /// start chainage. On OK the controls are rebound and the type combo is updated inside
        /// m_bInitializing. While that flag is set, the type handler returns for every type except
        /// free-form. The read button is then disabled and the dialog marked changed.
        /// </summary>
        private void buttonReadFromLibrary_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.DialogState == DialogState_e.ciDS_ChangeSinceApplyMade)
                {
                    MyCopyInnerTunnelProfile.Name = GeometricElement.Name;
                    MyCopyInnerTunnelProfile.FromChainage = GeometricElement.FromChainage;
                    MyCopyInnerTunnelProfile.ToChainage = GeometricElement.ToChainage;
                }
                PrifileLibraryForm dlgProfileSelect = new PrifileLibraryForm(this, m_CopyRefLine, MyCopyInnerTunnelProfile.FromChainage);
                dlgProfileSelect.SelectMode = true;
                if (dlgProfileSelect.ShowDialog(this) == DialogResult.OK)
                {
                    m_bInitializing = true;

                    string strName = string.Empty;
                    MyCopyInnerTunnelProfile.ProfileType = dlgProfileSelect.MyInnerTunnelProfile.ProfileType;
                    MyCopyInnerTunnelProfile.CopyParameters(dlgProfileSelect.MyInnerTunnelProfile);
                    m_ctrlParametricProfile.Profile = MyCopyInnerTunnelProfile;
                    m_ctrlProfileImage.SetParametricProfileImage(MyCopyInnerTunnelProfile);
                    m_ctrlProfileConnectionPoints.Profile = MyCopyInnerTunnelProfile;
                    m_ctrlProfileType.SetSelectedProfileType(MyCopyInnerTunnelProfile.ProfileType);
                    buttonReadFromLibrary.Enabled = false;
                    DialogState = DialogState_e.ciDS_ChangeSinceApplyMade;

                    m_bInitializing = false;
                }
                if (Owner != null)
                    Owner.Invalidate();
                this.Refresh();
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                MessageBox.Show(this, "[InnerTunnelProfileForm::buttonSaveToLibrary_Click]:Exception caught : " + ex.Message,
                    "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return;
        }

        /// <summary>
        /// Profiles are looked up on a line by the element's start chainage.
        /// </summary>
        private IBaseInnerTunnelProfileWrapper GetInnerTunnelProfile(RefLine refline, CManagedStructuredElement elem)
        {
            return refline.GetInnerTunnelProfilePtr(elem.FromChainage);
        }

        /// <summary>
        /// Lets OriginalRefLine update the original profile from the copy. On failure the text the
        /// line put into invalidCombination is shown and false is returned. On success the
        /// original's flag is cleared.
        /// </summary>
        protected bool UpdateElement()
        {
            string invalidCombination = "";
            if (!OriginalRefLine.UpdateInnerTunnelProfile(MyOriginalInnerTunnelProfile, MyCopyInnerTunnelProfile, ref invalidCombination))
            {
                MessageBox.Show(this, invalidCombination,
                    PriveLia.Properties.Resources.strFailedToUpdateInnerProfile, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            MyOriginalInnerTunnelProfile.FreeUnmanagedResources = false;
            return true;
        }

        /// <summary>
        /// Passes on the line's validation result when it is below 1, after showing the decoded
        /// reason under a fixed heading. Any result of 1 or more is returned as 1.
        /// </summary>
        private int ValidateInnerProfileProperties()
        {
            int iSucceeded;
            string invalidCombination = "";
            if ((iSucceeded = OriginalRefLine.ValidateInnerProfileProperties(MyCopyInnerTunnelProfile, ref invalidCombination))
                    < 1)
            {
                invalidCombination = TunnelConstructionMessages.MessageFormatDecode(invalidCombination);
                invalidCombination = global::PriveLia.Properties.Resources.strTheInnerProfileHasInvalidProperties + System.Environment.NewLine + invalidCombination;
                MessageBox.Show(this, invalidCombination,
                    PriveLia.Properties.Resources.strInnerProfileError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ((int)iSucceeded);
            }
            else
                return (1);
        }

    }
}
