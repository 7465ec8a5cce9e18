/*
 * Edits one left or right tunnel pavement in a dialog built on CGeometricElementBaseForm.
 * CreateNewElement or EditElement hands the element to the base form and then calls init. init
 * builds the inner tunnel profile on the working reference line, fetches the working pavement
 * (and, when editing, the stored one), then fills the road connection combo, the curbstone
 * library, the drawing and the point grid. Each control handler writes into the working copy
 * MyCopyPavement, sets DialogState to APPLY and rebuilds the cross-section drawing.
 * ApplyElementChanges stores the copy on OriginalRefLine and reruns init; m_bInitializing keeps
 * the combo handlers quiet while code fills the controls, and the static curbstone library path is
 * shared by all instances.
 */
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Source;
using Syncfusion.Windows.Forms.Grid;
using structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Controls = PriveLiaClassLibrary.Controls;

namespace PriveLia
{
	namespace Forms
	{
		// Inside PriveLia, Controls names PriveLia.Controls: the alias above is restated where it is used.
		using Controls = PriveLiaClassLibrary.Controls;

		/// <summary>
		/// Summary description for PavementForm.
		/// </summary>
		public class PavementForm :  CGeometricElementBaseForm, System.IDisposable
		{
			#region members

			#region ValueMembers

			/// <summary>
			/// Pavement as stored on OriginalRefLine; for a new element it stays null until the
			/// first apply stores a clone of the working copy here.
			/// </summary>
			private BasePavement m_OriginalPavement;
			/// <summary>
			/// Working copy that every control edits; it is the only pavement released by
			/// Dispose(true).
			/// </summary>
			private BasePavement m_CopyPavement;
			/// <summary>
			/// Road profile at the element's FromChainage; when it is null the road connection
			/// combo is not refilled.
			/// </summary>
			private BaseRoadProfile m_RoadProfile;

			/// <summary>
			/// Drawing switches handed to the cross-section view; the constructor turns on
			/// pavement, perimeter, road profile and measurement lines.
			/// </summary>
			private BaseDrawAtt m_drawingAttributes;

			/// <summary>
			/// Library behind m_cmbCurbStone: combo index 0 is None and index n maps to list entry
			/// n - 1.
			/// </summary>
			private CurbStoneLibrary m_CurbStoneLibrary;
			/// <summary>
			/// Static, so a library chosen in one form becomes the start library of every other
			/// PavementForm; the static constructor seeds it.
			/// </summary>
			static private string c_CurbStoneLibraryPath;

			#endregion

			#region LogicMembers

			/// <summary>
			/// Set after the first Dispose run so later calls, including the one from the
			/// finalizer, return at once.
			/// </summary>
			private bool m_bAlreadyDisposed = false;
			/// <summary>
			/// Re-entrancy guard for m_cmbCurbStone_SelectedIndexChanged, which itself changes the
			/// selection and can open the library dialog.
			/// </summary>
			private bool M_CurbStoneComboboxChanging;

			#endregion

			#region ControlMembers
			
			#region Local TunnelCrossSection

			/// <summary>
			/// Cross-section drawing created in the constructor and laid over the hidden viewer
			/// panel.
			/// </summary>
			private Controls.TunnelCrossSection m_TunnelCrossSection = null;

			#endregion

			#region GroupBoxes

			public GroupBox m_grpParameters;
			public GroupBox m_grpCurbStone;

			#endregion

			#region TextBoxes

			/// <summary>
			/// The constructor overwrites these boxes' Name with localized captions, which the
			/// invalid-format handlers put into their message titles.
			/// </summary>
			private Controls.CNumberTextBox m_txtFinalSlope;
			private Controls.CNumberTextBox m_txtPavSurfThick;
			private Controls.CNumberTextBox m_txtCurbstoneWidth;
			
			#endregion

			#region Labels

			private Label m_lblFinalSlope;
			private Label m_lblPavSurfThick;
			private Label m_lblRotation;
			private Label m_lblRoadConnection;
			private Label m_lblCurbstoneWidth;

			#endregion

			#region ComboBoxes

			private ComboBox m_cmbRotation;
			private ComboBox m_cmbRoadConnectionPoint;
			private ComboBox m_cmbCurbStone;
			
			#endregion

			#region Panels

			/// <summary>
			/// Never shown, since Visible is false; it only lends its location and size to the
			/// cross-section view and its bottom edge to SetPositionsAndSizes.
			/// </summary>
			private Panel m_pnlPavementViewer;
			
			#endregion

			#region GridView

			/// <summary>
			/// Point grid: row 0 holds headers, row r shows shape point r - 1, column 0 a segment
			/// label, 1 width, 2 height and 3 a computed read-only slope.
			/// </summary>
			protected Syncfusion.Windows.Forms.Grid.GridControl m_lineGrid;

			#endregion

			#region Buttons

			private System.Windows.Forms.Button m_btnChangeLibrary;

			#endregion


			// Components
			private System.ComponentModel.Container components = null;
			
			/// <summary>
			/// Library file picker; the curbstone handler reads its FileName again after the dialog
			/// closes.
			/// </summary>
			private System.Windows.Forms.OpenFileDialog m_dlgFileOpener;
			private System.Windows.Forms.Button m_btnNewPoint;
			private GroupBox m_grpPavementGeometryLines;
			private Button m_btnDeletePoint; 


			#endregion

			#endregion

			#region properties

			private CurbStoneLibrary MyCurbstoneLibrary
			{
				get { return m_CurbStoneLibrary; }
				set { m_CurbStoneLibrary = value; }
			}

			private Controls.TunnelCrossSection MyTunnelCrossSection
			{
				get { return m_TunnelCrossSection; }
				set { m_TunnelCrossSection = value; }
			}

			private BasePavement MyOriginalPavement
			{
				get { return m_OriginalPavement; }
				set { m_OriginalPavement = value; }
			}

			private BasePavement MyCopyPavement
			{
				get { return m_CopyPavement; }
				set { m_CopyPavement = value; }
			}

			private BaseRoadProfile MyRoadProfile
			{
				get { return m_RoadProfile; }
				set { m_RoadProfile = value; }
			}

			private BaseDrawAtt MyDrawingSetup
			{
				get { return m_drawingAttributes; }
				set { m_drawingAttributes = value; }
			}
			
			#endregion

			/// <summary>
			/// Takes the first most-recently-used library path; with an empty list the path stays
			/// null, which ChangeCurbStoneLibrary turns into an empty path.
			/// </summary>
			static PavementForm()
			{
				List<string> FileNames = CurbStoneLibrary.GetMostRecentlyUsedFileNames();
				if (FileNames.Count != 0)
					c_CurbStoneLibraryPath = FileNames[0];
			}

			/// <summary>
			/// Order matters: the UI culture is set before InitializeComponent so ApplyResources
			/// uses that culture, and the controls must exist before they are resized, renamed or
			/// wired up.
			/// </summary>
			public PavementForm()
			{

				//
				// Required for Windows Form Designer support

		#region UICultureInfo
		string strUICultureISOName = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
		// An empty name keeps the OS culture; a name that CultureInfo rejects is swallowed so the
		// form still opens in the current culture.
		if (strUICultureISOName != "") // "" means use OS defaults
		{
			try
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strUICultureISOName);
			}
			catch (Exception ex)
			{
				ex = null;
			}
		}
		#endregion

				m_ContextURLName = "Tunnel_Pavement.htm";

				InitializeComponent();

				SetPositionsAndSizes();

				m_grpboxSection.Text = Properties.Resources.strPavement;
				m_txtFinalSlope.Name = Properties.Resources.strFinalSlope;
				m_txtPavSurfThick.Name = Properties.Resources.strPavementSurfaceThickness;
				m_txtCurbstoneWidth.Name = Properties.Resources.strCastedCurbstoneWidth;

				// Each delegate shows the box's message and returns the pavement's current value
				// for that field.
				m_txtFinalSlope.InvalidFormatEvent += new Controls.CNumberTextBox.TextBoxInvalidFormatDelegate(InvalidFinalSlopeFormat);
				m_txtPavSurfThick.InvalidFormatEvent += new Controls.CNumberTextBox.TextBoxInvalidFormatDelegate(InvalidPavementSurfThickness);
				m_txtCurbstoneWidth.InvalidFormatEvent += new Controls.CNumberTextBox.TextBoxInvalidFormatDelegate(InvalidCastedCurbStoneWidth);


				#region Create a TunnelCrossSection

				// The view copies the panel's bounds, so moving or resizing the panel in
				// InitializeComponent moves the drawing with it.
				MyTunnelCrossSection = new Controls.TunnelCrossSection(this);
				MyTunnelCrossSection.Location = m_pnlPavementViewer.Location;
				MyTunnelCrossSection.Size		= m_pnlPavementViewer.Size;
				this.Controls.Add(MyTunnelCrossSection);
				//--> Make the anchors set seconds automatically so I can change the size of the panel but the tunnelCrossSection will still remain same distance from bottom
				//But I still need it to be resizable outside designer. So I can set the anchors via code.
				MyTunnelCrossSection.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				MyTunnelCrossSection.DrawingAttributesButtonVisible = false;

				MyDrawingSetup = new BaseDrawAtt();
				MyDrawingSetup.SetShowPavement(true);
				MyDrawingSetup.SetShowPerimeter(true);
				MyDrawingSetup.SetShowRoadProfile(true);
				MyDrawingSetup.SetShowPavementMeasurementLines(true);
				MyTunnelCrossSection.DrawAttributes = MyDrawingSetup;
				#endregion

				//Set column headers
				m_lineGrid[0, 1].Text = Properties.Resources.strWidth_mm;
				m_lineGrid[0, 2].Text = Properties.Resources.strHeight_mm;
				m_lineGrid[0, 3].Text = Properties.Resources.strSlope_percent;

				m_lineGrid.RowHeights[0] = 35;

				M_CurbStoneComboboxChanging = false;

				// Keeps the drawing out of the tab order.
				MyTunnelCrossSection.TabStop = false;

				WikiHelpId = 150120; 

			}

			/// <summary>
			/// Passing false means only the base cleanup runs; the managed members may already be
			/// finalized and are left alone.
			/// </summary>
			~PavementForm()
			{
				Dispose(false);		// IMPORTANT: pass false!
			}

			/// <summary>
			/// The components container and the working copy are released only when disposing is
			/// true; the original pavement is never disposed here, and the base runs in both cases.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (m_bAlreadyDisposed) return; // Don't dispose twice.

				if (disposing)
				{
					if (components != null)
					{
						components.Dispose();
					}

					if(MyCopyPavement != null)
						MyCopyPavement.Dispose();
				}

				base.Dispose(disposing);

				// Set after the base call, so a second call from Dispose() or the finalizer
				// returns early.
				m_bAlreadyDisposed = true;
			}


			/// <summary>
			/// Declared with new, so it hides the base Dispose: only a call through a PavementForm
			/// reference reaches it. It then also takes the form off the finalization queue.
			/// </summary>
			new public void Dispose()
			{				
					Dispose(true); // IMPORTANT: pass true!
					System.GC.SuppressFinalize(this);		// remove from finalization queue
			}

		
			#region Windows Form Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PavementForm));
				this.m_grpParameters = new System.Windows.Forms.GroupBox();
				this.m_txtFinalSlope = new PriveLiaClassLibrary.Controls.CNumberTextBox();
				this.m_lblFinalSlope = new System.Windows.Forms.Label();
				this.m_txtPavSurfThick = new PriveLiaClassLibrary.Controls.CNumberTextBox();
				this.m_lblPavSurfThick = new System.Windows.Forms.Label();
				this.m_cmbRotation = new System.Windows.Forms.ComboBox();
				this.m_lblRotation = new System.Windows.Forms.Label();
				this.m_cmbRoadConnectionPoint = new System.Windows.Forms.ComboBox();
				this.m_lblRoadConnection = new System.Windows.Forms.Label();
				this.m_grpCurbStone = new System.Windows.Forms.GroupBox();
				this.m_btnChangeLibrary = new System.Windows.Forms.Button();
				this.m_cmbCurbStone = new System.Windows.Forms.ComboBox();
				this.m_lblCurbstoneWidth = new System.Windows.Forms.Label();
				this.m_txtCurbstoneWidth = new PriveLiaClassLibrary.Controls.CNumberTextBox();
				this.m_pnlPavementViewer = new System.Windows.Forms.Panel();
				this.m_btnNewPoint = new System.Windows.Forms.Button();
				this.m_btnDeletePoint = new System.Windows.Forms.Button();
				this.m_lineGrid = new Syncfusion.Windows.Forms.Grid.GridControl();
				this.m_dlgFileOpener = new System.Windows.Forms.OpenFileDialog();
				this.m_grpPavementGeometryLines = new System.Windows.Forms.GroupBox();
				this.m_grpboxSection.SuspendLayout();
				this.m_grpParameters.SuspendLayout();
				this.m_grpCurbStone.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.m_lineGrid)).BeginInit();
				this.m_grpPavementGeometryLines.SuspendLayout();
				this.SuspendLayout();
				// 
				// m_SectionControl
				// 
				resources.ApplyResources(this.m_SectionControl, "m_SectionControl");
				this.m_SectionControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
				this.m_SectionControl.Dock = DockStyle.None;
				this.m_SectionControl.Location = new System.Drawing.Point(10, 18);
				this.m_SectionControl.Size = new System.Drawing.Size(346, 94);
				// 
				// m_btnOK
				// 
				resources.ApplyResources(this.m_btnOK, "m_btnOK");
				this.m_btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
				this.m_btnOK.Location = new System.Drawing.Point(10, 619);
				this.m_btnOK.Size = new System.Drawing.Size(90, 26);
				this.m_btnOK.TabIndex = 5;
				// 
				// m_btnApply
				// 
				resources.ApplyResources(this.m_btnApply, "m_btnApply");
				this.m_btnApply.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
				this.m_btnApply.Location = new System.Drawing.Point(101, 619);
				this.m_btnApply.Size = new System.Drawing.Size(90, 26);
				this.m_btnApply.TabIndex = 6;
				// 
				// m_btnClose
				// 
				resources.ApplyResources(this.m_btnClose, "m_btnClose");
				this.m_btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
				this.m_btnClose.Location = new System.Drawing.Point(192, 619);
				this.m_btnClose.Size = new System.Drawing.Size(90, 26);
				this.m_btnClose.TabIndex = 7;
				// 
				// m_grpboxSection
				// 
				resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
				this.m_grpboxSection.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right));
				this.m_grpboxSection.Location = new System.Drawing.Point(10, 9);
				this.m_grpboxSection.Size = new System.Drawing.Size(364, 116);
				this.m_grpboxSection.TabIndex = 0;
				// 
				// m_btnHelp
				// 
				resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
				this.m_btnHelp.Location = new System.Drawing.Point(283, 619);
				this.m_btnHelp.Size = new System.Drawing.Size(90, 26);
				this.m_btnHelp.TabIndex = 8;
				// 
				// m_grpParameters
				//             
				resources.ApplyResources(this.m_grpParameters, "radioButtonMode1");
				this.m_grpParameters.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right));
				this.m_grpParameters.Controls.Add(this.m_txtFinalSlope);
				this.m_grpParameters.Controls.Add(this.m_lblFinalSlope);
				this.m_grpParameters.Controls.Add(this.m_txtPavSurfThick);
				this.m_grpParameters.Controls.Add(this.m_lblPavSurfThick);
				this.m_grpParameters.Controls.Add(this.m_cmbRotation);
				this.m_grpParameters.Controls.Add(this.m_lblRotation);
				this.m_grpParameters.Controls.Add(this.m_cmbRoadConnectionPoint);
				this.m_grpParameters.Controls.Add(this.m_lblRoadConnection);
				this.m_grpParameters.Location = new System.Drawing.Point(10, 129);
				this.m_grpParameters.Name = "m_grpParameters";
				this.m_grpParameters.Size = new System.Drawing.Size(364, 141);
				this.m_grpParameters.TabIndex = 1;
				this.m_grpParameters.TabStop = false;
				// 
				// m_txtFinalSlope
				// 
				resources.ApplyResources(this.m_txtFinalSlope, "m_txtFinalSlope");
				this.m_txtFinalSlope.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right));
				this.m_txtFinalSlope.DoubleValue = 0;
				this.m_txtFinalSlope.Location = new System.Drawing.Point(232, 77);
				this.m_txtFinalSlope.MyShowValidationErrorMsg = false;
				this.m_txtFinalSlope.Name = "m_txtFinalSlope";
				this.m_txtFinalSlope.Size = new System.Drawing.Size(124, 22);
				this.m_txtFinalSlope.TabIndex = 5;
				this.m_txtFinalSlope.TextChanged += new System.EventHandler(this.m_txtFinalSlope_TextChanged);
				// 
				// m_lblFinalSlope
				// 
				resources.ApplyResources(this.m_lblFinalSlope, "m_lblFinalSlope");
				this.m_lblFinalSlope.Location = new System.Drawing.Point(10, 77);
				this.m_lblFinalSlope.Name = "m_lblFinalSlope";
				this.m_lblFinalSlope.Size = new System.Drawing.Size(105, 23);
				this.m_lblFinalSlope.TabIndex = 4;
				this.m_lblFinalSlope.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
				// 
				// m_txtPavSurfThick
				// 
				resources.ApplyResources(this.m_txtPavSurfThick, "m_txtPavSurfThick");
				this.m_txtPavSurfThick.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right));
				this.m_txtPavSurfThick.DoubleValue = 0;
				this.m_txtPavSurfThick.Location = new System.Drawing.Point(232, 106);
				this.m_txtPavSurfThick.MyShowValidationErrorMsg = false;
				this.m_txtPavSurfThick.Name = "m_txtPavSurfThick";
				this.m_txtPavSurfThick.Size = new System.Drawing.Size(124, 22);
				this.m_txtPavSurfThick.TabIndex = 7;
				this.m_txtPavSurfThick.TextChanged += new System.EventHandler(this.m_txtPavSurfThick_TextChanged);
				// 
				// m_lblPavSurfThick
				// 
				resources.ApplyResources(this.m_lblPavSurfThick, "m_lblPavSurfThick");
				this.m_lblPavSurfThick.Location = new System.Drawing.Point(10, 106);
				this.m_lblPavSurfThick.Name = "m_lblPavSurfThick";
				this.m_lblPavSurfThick.Size = new System.Drawing.Size(214, 23);
				this.m_lblPavSurfThick.TabIndex = 6;
				this.m_lblPavSurfThick.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
				// 
				// m_cmbRotation
				// 
				resources.ApplyResources(this.m_cmbRotation, "m_cmbRotation");
				this.m_cmbRotation.AllowDrop = true;
				this.m_cmbRotation.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				this.m_cmbRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.m_cmbRotation.ItemHeight = 16;
				this.m_cmbRotation.Items.AddRange(new object[] {
															Properties.Resources.strNotRotated,
                            Properties.Resources.strTunnelRotation});
				this.m_cmbRotation.Location = new System.Drawing.Point(194, 46);
				this.m_cmbRotation.Name = "m_cmbRotation";
				this.m_cmbRotation.Size = new System.Drawing.Size(161, 24);
				this.m_cmbRotation.TabIndex = 3;
				this.m_cmbRotation.SelectedIndexChanged += new System.EventHandler(this.m_cmbRotation_SelectedIndexChanged);
				// 
				// m_lblRotation
				// 
				resources.ApplyResources(this.m_lblRotation, "m_lblRotation");
				this.m_lblRotation.Location = new System.Drawing.Point(10, 47);
				this.m_lblRotation.Name = "m_lblRotation";
				this.m_lblRotation.Size = new System.Drawing.Size(153, 23);
				this.m_lblRotation.TabIndex = 2;
				this.m_lblRotation.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
				// 
				// m_cmbRoadConnectionPoint
				// 
				resources.ApplyResources(this.m_cmbRoadConnectionPoint, "m_cmbRoadConnectionPoint");
				this.m_cmbRoadConnectionPoint.AllowDrop = true;
				this.m_cmbRoadConnectionPoint.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				this.m_cmbRoadConnectionPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.m_cmbRoadConnectionPoint.ItemHeight = 16;
				this.m_cmbRoadConnectionPoint.Location = new System.Drawing.Point(194, 16);
				this.m_cmbRoadConnectionPoint.Name = "m_cmbRoadConnectionPoint";
				this.m_cmbRoadConnectionPoint.Size = new System.Drawing.Size(161, 24);
				this.m_cmbRoadConnectionPoint.TabIndex = 1;
				this.m_cmbRoadConnectionPoint.SelectedIndexChanged += new System.EventHandler(this.m_cmbRoadConnectionPoint_SelectedIndexChanged);
				// 
				// m_lblRoadConnection
				// 
				resources.ApplyResources(this.m_lblRoadConnection, "m_lblRoadConnection");
				this.m_lblRoadConnection.Location = new System.Drawing.Point(10, 16);
				this.m_lblRoadConnection.Name = "m_lblRoadConnection";
				this.m_lblRoadConnection.Size = new System.Drawing.Size(182, 23);
				this.m_lblRoadConnection.TabIndex = 0;
				this.m_lblRoadConnection.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
				// 
				// m_grpCurbStone
				// 
				resources.ApplyResources(this.m_grpCurbStone, "m_grpCurbStone");
				this.m_grpCurbStone.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right));
				this.m_grpCurbStone.BackColor = System.Drawing.SystemColors.Control;
				this.m_grpCurbStone.Controls.Add(this.m_btnChangeLibrary);
				this.m_grpCurbStone.Controls.Add(this.m_cmbCurbStone);
				this.m_grpCurbStone.Controls.Add(this.m_lblCurbstoneWidth);
				this.m_grpCurbStone.Controls.Add(this.m_txtCurbstoneWidth);
				this.m_grpCurbStone.Cursor = System.Windows.Forms.Cursors.Default;
				this.m_grpCurbStone.Location = new System.Drawing.Point(10, 273);
				this.m_grpCurbStone.Name = "m_grpCurbStone";
				this.m_grpCurbStone.Size = new System.Drawing.Size(364, 81);
				this.m_grpCurbStone.TabIndex = 2;
				this.m_grpCurbStone.TabStop = false;
				// 
				// m_btnChangeLibrary
				// 
				resources.ApplyResources(this.m_btnChangeLibrary, "m_btnChangeLibrary");
				this.m_btnChangeLibrary.BackColor = System.Drawing.Color.Transparent;
				this.m_btnChangeLibrary.Image = ((System.Drawing.Image)(resources.GetObject("m_btnChangeLibrary.Image")));
				this.m_btnChangeLibrary.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.m_btnChangeLibrary.Location = new System.Drawing.Point(10, 18);
				this.m_btnChangeLibrary.Name = "m_btnChangeLibrary";
				this.m_btnChangeLibrary.Size = new System.Drawing.Size(144, 24);
				this.m_btnChangeLibrary.TabIndex = 0;
				this.m_btnChangeLibrary.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.m_btnChangeLibrary.UseVisualStyleBackColor = false;
				this.m_btnChangeLibrary.Click += new System.EventHandler(this.m_btnChangeLibrary_Click);
				// 
				// m_cmbCurbStone
				// 
				resources.ApplyResources(this.m_cmbCurbStone, "m_cmbCurbStone");
				this.m_cmbCurbStone.AllowDrop = true;
				this.m_cmbCurbStone.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				this.m_cmbCurbStone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.m_cmbCurbStone.ItemHeight = 16;
				this.m_cmbCurbStone.Items.AddRange(new object[] {
															Properties.Resources.strNone});
				this.m_cmbCurbStone.Location = new System.Drawing.Point(170, 18);
				this.m_cmbCurbStone.Name = "m_cmbCurbStone";
				this.m_cmbCurbStone.Size = new System.Drawing.Size(185, 24);
				this.m_cmbCurbStone.TabIndex = 1;
				this.m_cmbCurbStone.SelectedIndexChanged += new System.EventHandler(this.m_cmbCurbStone_SelectedIndexChanged);
				// 
				// m_lblCurbstoneWidth
				// 
				resources.ApplyResources(this.m_lblCurbstoneWidth, "m_lblCurbstoneWidth");
				this.m_lblCurbstoneWidth.Location = new System.Drawing.Point(10, 52);
				this.m_lblCurbstoneWidth.Name = "m_lblCurbstoneWidth";
				this.m_lblCurbstoneWidth.Size = new System.Drawing.Size(187, 23);
				this.m_lblCurbstoneWidth.TabIndex = 2;
				this.m_lblCurbstoneWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// m_txtCurbstoneWidth
				// 
				resources.ApplyResources(this.m_txtCurbstoneWidth, "m_txtCurbstoneWidth");
				this.m_txtCurbstoneWidth.Anchor = AnchorStyles.Right;
				this.m_txtCurbstoneWidth.DoubleValue = 0;
				this.m_txtCurbstoneWidth.Location = new System.Drawing.Point(288, 48);
				this.m_txtCurbstoneWidth.MyShowValidationErrorMsg = false;
				this.m_txtCurbstoneWidth.Name = "m_txtCurbstoneWidth";
				this.m_txtCurbstoneWidth.Size = new System.Drawing.Size(67, 22);
				this.m_txtCurbstoneWidth.TabIndex = 3;
				this.m_txtCurbstoneWidth.TextChanged += new System.EventHandler(this.m_txtCurbstoneWidth_TextChanged);
				// 
				// m_pnlPavementViewer
				// 
				resources.ApplyResources(this.m_pnlPavementViewer, "m_pnlPavementViewer");
				this.m_pnlPavementViewer.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
				this.m_pnlPavementViewer.Location = new System.Drawing.Point(10, 456);
				this.m_pnlPavementViewer.Name = "m_pnlPavementViewer";
				this.m_pnlPavementViewer.Size = new System.Drawing.Size(364, 156);
				this.m_pnlPavementViewer.TabIndex = 4;
				this.m_pnlPavementViewer.Visible = false;
				// 
				// m_btnNewPoint
				// 
				resources.ApplyResources(this.m_btnNewPoint, "m_btnNewPoint");
				this.m_btnNewPoint.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				this.m_btnNewPoint.Location = new System.Drawing.Point(289, 18);
				this.m_btnNewPoint.Name = "m_btnNewPoint";
				this.m_btnNewPoint.Size = new System.Drawing.Size(67, 24);
				this.m_btnNewPoint.TabIndex = 4;
				this.m_btnNewPoint.Click += new System.EventHandler(this.m_btnNewPoint_Click);
				// 
				// m_btnDeletePoint
				// 
				resources.ApplyResources(this.m_btnDeletePoint, "m_btnDeletePoint");
				this.m_btnDeletePoint.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
				this.m_btnDeletePoint.Location = new System.Drawing.Point(289, 55);
				this.m_btnDeletePoint.Name = "m_btnDeletePoint";
				this.m_btnDeletePoint.Size = new System.Drawing.Size(67, 23);
				this.m_btnDeletePoint.TabIndex = 5;
				this.m_btnDeletePoint.Click += new System.EventHandler(this.m_btnDeletePoint_Click);
				// 
				// m_lineGrid
				// 
				resources.ApplyResources(this.m_lineGrid, "m_lineGrid");
				this.m_lineGrid.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)));
				this.m_lineGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
				this.m_lineGrid.ClickedOnDisabledCellBehavior = Syncfusion.Windows.Forms.Grid.GridClickedOnDisabledCellBehavior.AllowSelectionAndKeyboardMovement;
				this.m_lineGrid.ColCount = 3;
				this.m_lineGrid.ControllerOptions = ((Syncfusion.Windows.Forms.Grid.GridControllerOptions)((Syncfusion.Windows.Forms.Grid.GridControllerOptions.ClickCells 
            | Syncfusion.Windows.Forms.Grid.GridControllerOptions.SelectCells)));
				this.m_lineGrid.DragSelectedCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.None;
				this.m_lineGrid.EnterKeyBehavior = Syncfusion.Windows.Forms.Grid.GridDirectionType.None;
				this.m_lineGrid.HScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Disabled;
				this.m_lineGrid.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
				this.m_lineGrid.Location = new System.Drawing.Point(12, 18);
				this.m_lineGrid.Name = "m_lineGrid";
				this.m_lineGrid.RowCount = 3;
				this.m_lineGrid.Size = new System.Drawing.Size(270, 96);
				this.m_lineGrid.SmartSizeBox = false;
				this.m_lineGrid.TabIndex = 3;
				this.m_lineGrid.TabStop = false;
				this.m_lineGrid.VScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Enabled;
				this.m_lineGrid.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_lineGrid_CurrentCellKeyPress);
				this.m_lineGrid.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.m_lineGrid_CellClick);
				this.m_lineGrid.CurrentCellEditingComplete += new System.EventHandler(this.m_lineGrid_CurrentCellEditingComplete);
				// 
				// m_grpPavementGeometryLines
				// 
				resources.ApplyResources(this.m_grpPavementGeometryLines, "m_grpPavementGeometryLines");
				this.m_grpPavementGeometryLines.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right));
				this.m_grpPavementGeometryLines.Controls.Add(this.m_lineGrid);
				this.m_grpPavementGeometryLines.Controls.Add(this.m_btnNewPoint);
				this.m_grpPavementGeometryLines.Controls.Add(this.m_btnDeletePoint);
				this.m_grpPavementGeometryLines.Location = new System.Drawing.Point(10, 360);
				this.m_grpPavementGeometryLines.Name = "m_grpPavementGeometryLines";
				this.m_grpPavementGeometryLines.Size = new System.Drawing.Size(364, 120);
				this.m_grpPavementGeometryLines.TabIndex = 3;
				this.m_grpPavementGeometryLines.TabStop = false;
				// 
				// PavementForm
				// 
				resources.ApplyResources(this, "$this");
				this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
				this.ClientSize = new System.Drawing.Size(384, 650);
				this.Controls.Add(this.m_grpPavementGeometryLines);
				this.Controls.Add(this.m_pnlPavementViewer);
				this.Controls.Add(this.m_grpParameters);
				this.Controls.Add(this.m_grpCurbStone);
				this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
				this.MaximumSize = new System.Drawing.Size(392, 690);
				this.MinimumSize = new System.Drawing.Size(392, 690);
				this.Name = "PavementForm";
				this.ShowInTaskbar = false;
				this.Paint += new System.Windows.Forms.PaintEventHandler(this.PavementForm_Paint);
				this.VisibleChanged += new System.EventHandler(this.PavementForm_VisibleChanged);
			this.Controls.SetChildIndex(this.m_grpCurbStone, 0);
			this.Controls.SetChildIndex(this.m_grpParameters, 0);
			this.Controls.SetChildIndex(this.m_pnlPavementViewer, 0);
			this.Controls.SetChildIndex(this.m_grpPavementGeometryLines, 0);
			this.Controls.SetChildIndex(this.m_btnOK, 0);
			this.Controls.SetChildIndex(this.m_btnApply, 0);
			this.Controls.SetChildIndex(this.m_btnClose, 0);
			this.Controls.SetChildIndex(this.m_grpboxSection, 0);
			this.Controls.SetChildIndex(this.m_btnHelp, 0);
				this.m_grpboxSection.ResumeLayout(false);
				this.m_grpParameters.ResumeLayout(false);
				this.m_grpParameters.PerformLayout();
				this.m_grpCurbStone.ResumeLayout(false);
				this.m_grpCurbStone.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.m_lineGrid)).EndInit();
				this.m_grpPavementGeometryLines.ResumeLayout(false);
				this.ResumeLayout(false);

			}
			#endregion


			/// <summary>
			/// Lines the four buttons up under the viewer panel with equal widths and 4-pixel gaps.
			/// Width is the form width / 4 - 11 in integer division. With a 392-pixel form that is
			/// 87, giving lefts of 10, 101, 192 and 283 when the panel starts at 10, and a top of
			/// 456 + 156 + 4 = 616.
			/// </summary>
			private void SetPositionsAndSizes()
			{
				m_btnOK.Width = base.Width/4-7-4;
				m_btnApply.Width = m_btnClose.Width = m_btnHelp.Width = m_btnOK.Width;
				m_btnOK.Anchor = m_btnApply.Anchor = m_btnClose.Anchor = m_btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_btnOK.Top = m_pnlPavementViewer.Bottom+4;
				m_btnOK.Left = m_pnlPavementViewer.Left;
				m_btnApply.Left = m_btnOK.Right+4;
				m_btnClose.Left = m_btnApply.Right+4;
				m_btnHelp.Left = m_btnClose.Right+4;
				m_btnHelp.Top = m_btnApply.Top = m_btnClose.Top = m_btnOK.Top;
			}

			/// <summary>
			/// Loads everything the dialog shows from CopyRefLine and OriginalRefLine. It shows a
			/// message and returns false when a reference line, the pavement or the inner profile
			/// is missing, or when building the profile throws. Structure exceptions from later
			/// steps go to ExceptionForm, and all steps run with m_bInitializing set so the combo
			/// handlers ignore the values written into them.
			/// </summary>
			private bool init()
			{
				bool			isLeft;
				int				status;
				IBaseInnerTunnelProfileWrapper p_Profile;

				// BuildInnerTunnelProfile reports problems through this code; a nonzero value is
				// reported but loading goes on.
				status			= 0;

				try
				{
					m_bInitializing = true;
					if(CopyRefLine == null ||
						OriginalRefLine == null)
					{
						string message = Properties.Resources.strRefLineCanNotBeNull;
						MessageBox.Show(this, message, Properties.Resources.strPavementDialogError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return false;
					}

					try
					{
						// The profile is built at the element's start chainage before the profile
						// lookups below read it.
						CopyRefLine.BuildInnerTunnelProfile((double)GeometricElement.FromChainage, ref status);
						if (status != 0)
							TunnelProfileGeometry.ReportProfileCreationProblem(status);
					}
					catch (IStructureExceptionWrapper exep)
					{
						// The wrapper exception is shown as what happened, its consequences and a
						// solution, and then disposed.
						string sMessage = exep.What() + System.Environment.NewLine + exep.Consequences()
													   + System.Environment.NewLine + exep.Solution();
						MessageBox.Show(this, sMessage, Properties.Resources.strPavementDialogError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
						exep.Dispose();
						return false;
					}

					// The side comes from the element description in lower case: "lp" or "left
					// pavement" means left, anything else means right.
					isLeft			= (GeometricElement.Description.ToLower().Equals("lp") 
												|| GeometricElement.Description.ToLower().Equals("left pavement"))? true: false;
					// For a new element CreateNewElement has already set the working copy and the
					// original stays null, so the lookup only runs when editing.
					if (!base.NewElement)
					{
						MyCopyPavement		= CopyRefLine.GetPavement(GeometricElement.FromChainage, isLeft);
						MyOriginalPavement	= OriginalRefLine.GetPavement((GeometricElement.FromChainage), isLeft);
						if (MyCopyPavement == null || MyCopyPavement == null)
						{
							string message = Properties.Resources.strPavementNotFound;
							MessageBox.Show(this, message, Properties.Resources.strPavementDialogError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
							return false;
						}
					}

					// Only checked for presence: without an inner profile at the start chainage
					// the dialog refuses to open.
					p_Profile		= CopyRefLine.GetInnerTunnelProfilePtr(GeometricElement.FromChainage);
					if (p_Profile  == null)
					{
						string message = Properties.Resources.strCouldNotFindAnInnerProfileForChainageNumber + GeometricElement.FromChainage.ToString() 
													+ ". " + System.Environment.NewLine + Properties.Resources.strCouldNotOpenThePavementDialog;
						MessageBox.Show(this, message, Properties.Resources.strPavementDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				
					// The road connection list is refilled only when a road profile exists; a
					// selection that cannot be matched falls back to the first entry.
					MyRoadProfile		= CopyRefLine.GetRoadProfilePtr(GeometricElement.FromChainage);
					if (MyRoadProfile != null)
					{
						FillComboBoxWithSurfaceNumber(CopyRefLine, GeometricElement.FromChainage, GeometricElement.ToChainage  ,MyCopyPavement.GetRoadConnectionSurfaceNo()); 
						m_cmbRoadConnectionPoint.SelectedIndex	= m_cmbRoadConnectionPoint.Items.IndexOf(MyCopyPavement.ToString());
						if (m_cmbRoadConnectionPoint.SelectedIndex < 0)
							m_cmbRoadConnectionPoint.SelectedIndex = 0;
					}

					// Reloads the shared library, which resets the combo to None, then reselects
					// the pavement's curbstone by exact name if the library lists it.
					ChangeCurbStoneLibrary(c_CurbStoneLibraryPath);
					if (MyCopyPavement.GetCurbStone() != null)
					{
						int i = m_cmbCurbStone.FindStringExact((MyCopyPavement.GetCurbStone()).GetName());
						if (i >= 0)
							m_cmbCurbStone.SelectedIndex = i;
					}

					// The view must get the reference line before the strategy is built for it.
					MyTunnelCrossSection.RefLine = CopyRefLine;
					UpdateDrawingStrategy();

					MySectionCtrl.UseInterval(false);

					// Grid and element data read the working copy and the filled combos, so they
					// come after both.
					RedrawGrid();
					SetStructureElementData();

					// Cleared before the redraw so later user edits reach the combo handlers
					// again.
					m_bInitializing	= false;
					m_TunnelCrossSection.Invalidate();
					MySectionCtrl.Height = 77;
					MySectionCtrl.Invalidate();

					return true;
				}
				catch(IStructureExceptionWrapper exc)
				{
					// Structure exceptions from any step are shown in the exception dialog and
					// opening fails.
					ExceptionForm	dlg	= new ExceptionForm();
					dlg.SetException(exc);
					dlg.ShowDialog();
					return false;
				}
			}

			/// <summary>
			/// Fills m_cmbRoadConnectionPoint with the surface numbers between dFromProfile and
			/// dToProfile that also occur as point numbers on the road profile polyline. Each is
			/// written with two decimals in the current culture. For surfaces -2.01, 2.01 and 3.5
			/// and road points numbered -2.01 and 2.01, the list becomes "-2.01" and "2.01", with a
			/// comma in a comma culture; the selection handler parses them back with the same
			/// culture.
			/// </summary>
			private void FillComboBoxWithSurfaceNumber(RefLine refline ,double dFromProfile, double dToProfile, double activeSurface)
			{
				if(refline == null)
					return;

				ArrayList listOfSurface = new ArrayList();

				refline.GetSurfaceNosBetween(dFromProfile, dToProfile, listOfSurface);

				CGeometricElementBaseForm.CheckValidSurfaceCount(listOfSurface, dFromProfile, dToProfile);

				m_cmbRoadConnectionPoint.Items.Clear();

				BasePolyLine roadPoints = MyRoadProfile.GetProfilePoly();

				IBaseInnerTunnelProfileWrapper innerTunnelProfile = CopyRefLine.GetInnerTunnelProfilePtr(dFromProfile);
				BasePolyLine innerTunnelProfilePoly = null;
				bool closedInitial = false;
                // The inner profile polyline is set closed for the duration, and its own closed
                // flag is put back after the loop.
                if (innerTunnelProfile != null)
                {
                    innerTunnelProfilePoly = innerTunnelProfile.GetInnerTunnelProfilePolyLine();
                    if (innerTunnelProfilePoly != null)
                    {
                        closedInitial = innerTunnelProfilePoly.GetClosed();
                        innerTunnelProfilePoly.SetClosed(true);
                    }
                }
				ArrayList pointsOnProfile = new ArrayList();
				roadPoints.CopyPoints(pointsOnProfile);

				foreach (double surfaceNumber in listOfSurface)
				{
					foreach (BaseSectPoint pointOnProfile in pointsOnProfile)
					{
						double chainage = pointOnProfile.GetNo();
						// Exact double comparison; a surface number is added once per matching
						// point, so points sharing a number add it more than once.
						if(surfaceNumber == chainage)
						{
							double dTmp = Math.Round(surfaceNumber, 2);
							string ss = string.Format("{0:0.00}", dTmp );
							m_cmbRoadConnectionPoint.Items.Add(ss);
						}

					}
				}

                if(innerTunnelProfilePoly != null)
    				innerTunnelProfilePoly.SetClosed(closedInitial);

				// With no surfaces at all a single zero entry, "0.00" or "0,00", keeps the combo
				// selectable.
				if(listOfSurface.Count == 0)
				{
					string ss = string.Format("{0:0.00}", 0);
					m_cmbRoadConnectionPoint.Items.Add(ss);
				}


			}

			/// <summary>
			/// Shows the pavement shape in the grid. GetShape is a flat list of x, y pairs with the
			/// origin put in front. Row i + 1 shows the absolute x and y of point i + 1 and the
			/// slope |y| / |x| * 100. Example: shape 100, 100, 200, -50 gives two rows, 100 / 100 /
			/// 100 and 200 / 50 / 25.
			/// </summary>
			private void RedrawGrid()
			{
				try
				{
					if (MyCopyPavement.GetShape() == null) return;

					ArrayList points = new ArrayList();
					points.Add(new PointF(0,0));
					// Steps by two; an odd-length list reads past its end and lands in the catch
					// below.
					for (int i = 0; i < MyCopyPavement.GetShape().Count; i+=2)
					{
						double x = (double)MyCopyPavement.GetShape()[i];
						double y = (double)MyCopyPavement.GetShape()[i+1];
						points.Add(new PointF((float)x,(float)y));
					}

					// One row per shape point; header row 0 is not counted in RowCount.
					this.m_lineGrid.RowCount = points.Count-1;
					for(int i=0 ; i<points.Count-1 ; i++)
					{
						PointF p2 = (PointF)points[i+1];
						float x = p2.X;
						float y = p2.Y;
						float wid = Math.Abs(x);
						float height = Math.Abs(y);

						// Labels are character pairs from a code offset, where 65 is 'A'. Without
						// a curbstone the rows read AB, BC and so on. With one the offset 64 makes
						// row 1 '@A', and that row is hidden below, so the visible labels still
						// start at AB.
						int letterShift = ((MyCopyPavement.GetCurbStone() == null) ? 65 : 64);
						m_lineGrid[i+1, 0].Text = Convert.ToChar(letterShift +  i).ToString() + Convert.ToChar(letterShift + (i+1)%points.Count).ToString();
						m_lineGrid[i+1, 0].Enabled	= false;
						m_lineGrid[i+1, 1].Text		= Math.Abs(wid).ToString("0");
						m_lineGrid[i+1, 2].Text		= Math.Abs(height).ToString("0");
						m_lineGrid[i+1, 1].Enabled	= true;
						m_lineGrid[i+1, 2].Enabled	= true;
						GridModel	currentModel	= m_lineGrid[i+1, 3].GetGridModel();
						// IgnoreReadOnly is raised so the slope cell can be written and restyled,
						// then lowered again once the cell is read-only.
						currentModel.IgnoreReadOnly = true;
						// A zero width gives infinity and prints INF; zero width with zero height
						// gives NaN, which fails the test and goes through ToString as is.
						float slope				= height/wid*100;
						if (slope >= 10000)
							m_lineGrid[i+1, 3].Text		= "INF";
						else
							m_lineGrid[i+1, 3].Text		= slope.ToString("0");
						m_lineGrid[i+1, 3].BackColor = Color.LightGray;
						m_lineGrid[i+1, 3].ReadOnly  = true;
						currentModel.IgnoreReadOnly = false;
						m_lineGrid[i+1, 3].Enabled	= false;
						// Row 1, the first segment, is hidden while a curbstone is set and shown
						// otherwise; every pass repeats the call with the same result.
						m_lineGrid.Rows.Hidden.SetRange(1, 1, MyCopyPavement.GetCurbStone() != null);

					}


				}
				catch (Exception e)
				{
					// Any failure while filling leaves the grid partly updated and shows the
					// exception with its stack trace.
					string message = "Exception caught while drawing point grid: " + System.Environment.NewLine + 
						e.GetType() + System.Environment.NewLine + e.Message + System.Environment.NewLine + e.StackTrace;
					MessageBox.Show(this, message, "Pavement Dialog Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);

				}
			}

			/// <summary>
			/// Rebuilds the drawing from the current working copy, so every edit calls this to show
			/// its effect; the view also gets the current drawing attributes again.
			/// </summary>
			private void UpdateDrawingStrategy()
			{
				MyTunnelCrossSection.DrawAttributes = MyDrawingSetup;
				MyTunnelCrossSection.MyDrawingStrategy	= CDrawStrategyFactory.Instance.CreateDrawPavementStrategy(MyTunnelCrossSection, MyCopyPavement, MyCopyPavement.GetFromChainage(),0);
				MyTunnelCrossSection.Refresh();
			}

			/// <summary>
			/// CopyRefLine judges overlap of the working copy within the given range.
			/// </summary>
			public override bool CheckOverlappingElement(double dFromChainage, double dToChainage)
			{
				return CopyRefLine.IsPavementOverlappingInRange(MyCopyPavement,dFromChainage, dToChainage);
			}

			/// <summary>
			/// Copies name and chainages from GeometricElement into the working copy wherever they
			/// differ, then loads every control from the copy. The text boxes are set through
			/// DoubleValue; their TextChanged handlers then see equal values and do not mark the
			/// dialog for apply.
			/// </summary>
			protected override void SetStructureElementData()
			{
				base.SetStructureElementData();
				this.Text	= MyCopyPavement.IsLeft()?Properties.Resources.strLeftPavement:Properties.Resources.strRightPavement;

				if (MyCopyPavement != null)
				{
					if (!MyCopyPavement.GetName().Equals(GeometricElement.Name))
						MyCopyPavement.SetName(GeometricElement.Name);

					if (!MyCopyPavement.GetFromChainage().Equals(GeometricElement.FromChainage))
						MyCopyPavement.SetFromChainage(GeometricElement.FromChainage);

					if (!MyCopyPavement.GetToChainage().Equals(GeometricElement.ToChainage))
						MyCopyPavement.SetToChainage(GeometricElement.ToChainage);

					// Matched by the number's default text: 2.01 finds "2.01", while 2.5 gives
					// "2.5", finds nothing and leaves the selection as it was.
					int i = m_cmbRoadConnectionPoint.Items.IndexOf(MyCopyPavement.GetRoadConnectionSurfaceNo().ToString());
					if(i != -1)
					{
						m_cmbRoadConnectionPoint.SelectedIndex = i;
					}
					// The combo index is the rotation enum's integer value minus one, the reverse
					// of the mapping in m_cmbRotation_SelectedIndexChanged.
					m_cmbRotation.SelectedIndex		= ((int)MyCopyPavement.GetRotationType())-1;
					m_txtFinalSlope.DoubleValue		= MyCopyPavement.GetFinalInclination();
					m_txtPavSurfThick.DoubleValue	= MyCopyPavement.GetPavementSurfaceThickness();
					BaseCurbStone curbStone			= MyCopyPavement.GetCurbStone();
					if (curbStone != null)
					{
						string curbStoneName = curbStone.GetName();
						int curbStoneIndex = m_cmbCurbStone.Items.IndexOf(curbStoneName);

						// While a curbstone is set the cast-curbstone width box is disabled; only
						// choosing None enables it again.
						m_txtCurbstoneWidth.Enabled = false;

						// A curbstone missing from the loaded library is appended to the combo and
						// selected. If no library is loaded, a one-entry library is built from it
						// so index 1 still maps to list entry 0.
						if (curbStoneIndex == -1)
						{
							m_cmbCurbStone.Items.Add(curbStoneName);
							m_cmbCurbStone.SelectedIndex = m_cmbCurbStone.Items.Count - 1;
							if (MyCurbstoneLibrary == null)
							{
								MyCurbstoneLibrary = new CurbStoneLibrary();
								ArrayList newCurbstoneList = new ArrayList();
								newCurbstoneList.Add(curbStone);
								MyCurbstoneLibrary.SetCurbStoneList(newCurbstoneList); 
							}
						}
						else
							m_cmbCurbStone.SelectedIndex = curbStoneIndex;
					}
					else
					{
						// A pavement without a curbstone selects None.
						m_cmbCurbStone.SelectedIndex = 0;
					}
					m_txtCurbstoneWidth.DoubleValue = MyCopyPavement.GetCurbstoneWidth();
				}
				else
				{
					SetStructureElementData();
				}

			}
			
			/// <summary>
			/// Reacts to edits in the section control once initialization is over. In APPLY state
			/// the control's name and chainages go into the working copy. The road connection combo
			/// is refilled only when a road profile exists at the new start and from is not after
			/// to. If the pavement's surface number is not in the new list, an error is shown and
			/// the first entry is chosen.
			/// </summary>
			protected override void SectionCtrlUpdated(object sender, EventArgs e)
			{
				if(m_bInitializing == true)
					return;

				base.SectionCtrlUpdated(sender, e);

				if (DialogState == DialogState_e.APPLY)
				{
					MyCopyPavement.SetName(MySectionCtrl.ElementName);
					MyCopyPavement.SetFromChainage(MySectionCtrl.FromChainage);
					MyCopyPavement.SetToChainage(MySectionCtrl.ToChainage);
					GeometricElement.ElementDescription = MyCopyPavement.GetElementDescription();
				}

				UpdateDrawingStrategy();

				MyRoadProfile = CopyRefLine.GetRoadProfilePtr(GeometricElement.FromChainage);
				if (MyRoadProfile != null && GeometricElement.FromChainage <= GeometricElement.ToChainage)
				{				
					FillComboBoxWithSurfaceNumber(CopyRefLine, GeometricElement.FromChainage,GeometricElement.ToChainage ,MyCopyPavement.GetRoadConnectionSurfaceNo()); 

					int i;
					if(MyCopyPavement.GetRoadConnectionSurfaceNo() == 0)
						i = m_cmbRoadConnectionPoint.Items.IndexOf("0,0");
					else
						i = m_cmbRoadConnectionPoint.Items.IndexOf(MyCopyPavement.GetRoadConnectionSurfaceNo().ToString());
                    
					if(i != -1)
					{
						m_cmbRoadConnectionPoint.SelectedIndex = i;
					}
					else
					{
						MessageBox.Show(this,Properties.Resources.strErrorPavementSurfEdge,Properties.Resources.strErrorPavementSurfEdgeHeading
							     ,MessageBoxButtons.OK ,MessageBoxIcon.Error);
						m_cmbRoadConnectionPoint.SelectedIndex = 0;
					}

					// The remaining controls are reloaded from the copy; the text box handlers
					// skip these unchanged values.
					m_cmbRotation.SelectedIndex		= (int)MyCopyPavement.GetRotationType()-1;
					m_txtFinalSlope.DoubleValue		= MyCopyPavement.GetFinalInclination();
					m_txtPavSurfThick.DoubleValue	= MyCopyPavement.GetPavementSurfaceThickness();
					m_txtCurbstoneWidth.DoubleValue	= MyCopyPavement.GetCurbstoneWidth();
				}
				
				Invalidate(); //Makes sure the dataform is redrawn

			}
		
			/// <summary>
			/// Stores the working copy when the dialog is in APPLY state and returns false on any
			/// rejection, which leaves the state at APPLY. The order is: validate against
			/// OriginalRefLine, sync name and chainages, check overlap on CopyRefLine, add or
			/// update on OriginalRefLine, reload through init, then let the base apply. Outside
			/// APPLY it only sets OK, and the owner is refreshed in every case.
			/// </summary>
			public override bool ApplyElementChanges()
			{
				try
				{
					if (DialogState == DialogState_e.APPLY)
					{
						if(ValidatePavementProperties() == false)
							return false;

						MyCopyPavement.SetName(GeometricElement.Name);
						MyCopyPavement.SetFromChainage(GeometricElement.FromChainage);
						MyCopyPavement.SetToChainage(GeometricElement.ToChainage);
						GeometricElement.ElementDescription = MyCopyPavement.GetElementDescription();

					    if(CopyRefLine.IsPavementOverlappingInRange(MyCopyPavement,MyCopyPavement.GetFromChainage(), MyCopyPavement.GetToChainage()))
						{
							string s1 = "Could not add pavement. Check if it is overlapping with another pavement.";
							MessageBox.Show(this, s1, "Overlapping Pavements",
								System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
							return false;
						}

						if (NewElement == true)
						{
							// For a new pavement the original becomes CloneElement of the working
							// copy and is added to OriginalRefLine; a false result from
							// AddPavement is reported as overlap.
							MyOriginalPavement				= (BasePavement) MyCopyPavement.CloneElement();
							MyOriginalPavement.DoNotFreeUnmanagedResources();
							if( OriginalRefLine.AddPavement(MyOriginalPavement) == false)
							{
								string s1 = "Could not add pavement. Check if it is overlapping with another pavement.";
								MessageBox.Show(this, s1, "Overlapping Pavements",
									System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
								return false;
							}

							// Later applies take the update path instead.
							NewElement = false;
						}
						else
						{	// Remove the old element
							// UpdateElement hands both pavements to OriginalRefLine.UpdatePavement
							// and stops the apply on failure.
							if (!UpdateElement())
								return false;
						}
						// Reloads both pavements and all controls from the reference lines after
						// the store; its result is not checked.
						init();

						base.ApplyElementChanges();
					}

					DialogState	= DialogState_e.OK;
					return true;
				}
				catch(Exception e)
				{
					// Any exception is shown with its stack trace and the apply fails.
					MessageBox.Show(this,"Exception caught when updating pavement."+ e.Message + System.Environment.NewLine + e.StackTrace, 
						"Pavement Dialog Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return false;
				}
				finally
				{
					if (this.Owner != null)
						this.Owner.Refresh();
				}
			}

			/// <summary>
			/// Accepts only a reference line element ("CBaseRefLine") and creates a default
			/// pavement on the working copy: slope 5, surface thickness 50, curbstone width 100,
			/// one point at (100, 100) and no rotation. Its chainage range is that of the first
			/// inner tunnel profile or, without one, the whole reference line. A createInfo of "lp"
			/// in any letter case makes it a left pavement.
			/// </summary>
			public override bool CreateNewElement(CManagedStructuredElement structureElement,
				structure.Structure	structure, string createInfo)
			{
				if (!structureElement.ImplementationName.Equals("CBaseRefLine"))
				{
					return false;
				}
				else
				{
					// Set before the base call so SectionCtrlUpdated and the combo handlers ignore
					// updates while the element is built.
					m_bInitializing = true;
					bool bRet;

					base.CreateNewElement(structureElement, structure, createInfo);
					if(CopyRefLine == null)
						return false;

					MyOriginalPavement				= null;
					
					//Generate a pavement from default settings.
					MyCopyPavement					= new BasePavement();
					MyCopyPavement.SetName("");
					MyCopyPavement.SetFinalInclination(5.0);
					MyCopyPavement.SetPavementSurfaceThickness(50.0);
					MyCopyPavement.SetCurbstoneWidth(100.0);
					MyCopyPavement.SetFromChainage(0.0);
					MyCopyPavement.SetRotationType(PavementRotationTypes.PavementRotationType_e.NOT);
					MyCopyPavement.SetToChainage(0.0);
					MyCopyPavement.AddPoint(100.0,100.0);
					MyCopyPavement.SetRefLineNo(CopyRefLine.GetRefLineNo());

					// Created with the copy's empty name and zero chainages; the chainages are
					// overwritten just below.
					GeometricElement = new CManagedStructuredElement(CopyRefLine, MyCopyPavement.GetName(), "CBasePavement",
						MyCopyPavement.GetFromChainage(), MyCopyPavement.GetToChainage(), 
						structureElement.RefLineNo, structureElement.Interval, structureElement.ElementFlags,
						createInfo, structureElement.ElementDescription, 0);

					IBaseInnerTunnelProfileWrapper p_Profile = CopyRefLine.GetFirstInnerTunnelProfile();
					if (p_Profile != null)
					{
						GeometricElement.FromChainage = p_Profile.FromChainage;
						GeometricElement.ToChainage   = p_Profile.ToChainage;
						MyCopyPavement.SetFromChainage(GeometricElement.FromChainage);
						MyCopyPavement.SetToChainage(GeometricElement.ToChainage);
					}
					else
					{
						GeometricElement.FromChainage = CopyRefLine.GetFromChainage();
						GeometricElement.ToChainage = CopyRefLine.GetToChainage();
						MyCopyPavement.SetFromChainage(GeometricElement.FromChainage);
						MyCopyPavement.SetToChainage(GeometricElement.ToChainage);
					}

					NewElement = true;
					if (createInfo.ToLower().Equals("lp"))
					{
						// Left pavements start with road connection surface number -2.01 and right
						// ones with 2.01.
						MyCopyPavement.SetRoadConnectionSurfaceNo(-2.01);
						MyCopyPavement.SetLeft(true);
					}
					else
					{
						MyCopyPavement.SetRoadConnectionSurfaceNo(2.01);
						MyCopyPavement.SetLeft(false);
					}

					// The snapshot is taken only after the chainages are final.
					OriginalGeometricElement	= new CManagedStructuredElement(GeometricElement);

					CopyRefLine.RemoveAllElementsOfType("CBasePavement", false);
					AddPavementToRefLine(CopyRefLine, MyCopyPavement);
					// init's false result is passed on; LoadFormIcon below needs the working
					// copy's side set above.
					bRet = init();

					if( bRet == false)
					{
						return false;
					}

					LoadFormIcon();

					Invalidate();

					m_bInitializing = false;
					return true;
				}
			}
			
			/// <summary>
			/// Returns the reference line's AddPavement result unchanged.
			/// </summary>
			private bool AddPavementToRefLine(structure.RefLine addToRefline, BasePavement pavementToAdd)
			{
				bool success = addToRefline.AddPavement(pavementToAdd);
			
				return success;
			}

			/// <summary>
			/// Accepts only an existing pavement element ("CBasePavement"). After the base call
			/// CopyRefLine must be set, or editing stops before init reads it.
			/// </summary>
			public override bool EditElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
			{
				m_bInitializing = true;
				if (!structureElement.ImplementationName.Equals("CBasePavement"))
				{
					return false;
				}
				else
				{
					base.EditElement(structureElement, structure, createInfo);
					if (CopyRefLine == null)
					{
						m_bInitializing = false;
						return false;
					}

					NewElement		= false;
					if (!init()) 
						return false;

					LoadFormIcon();

					m_bInitializing = false;
					return true;
				}
			}

			/// <summary>
			/// Picks the left or right icon under the application path; if the file is missing the
			/// form keeps its resource icon.
			/// </summary>
			private void LoadFormIcon()
			{
				string imagePath;
				if (MyCopyPavement.IsLeft())
					imagePath = Novapoint.Environment.Wrapper.NpEnviro.GetAppPath() + @"\Tunnel\Resources\Element_LeftPavement_16.ico";
				else
					imagePath = Novapoint.Environment.Wrapper.NpEnviro.GetAppPath() + @"\Tunnel\Resources\Element_RightPavement_16.ico";
				if (System.IO.File.Exists(imagePath))  
				{  
					System.Drawing.Icon icon  = new System.Drawing.Icon(imagePath);  
					this.Icon = icon;
				}
			}


			/// <summary>
			/// Every form paint also refreshes the cross-section view.
			/// </summary>
			private void PavementForm_Paint(object sender, PaintEventArgs e)
			{
				MyTunnelCrossSection.Refresh();
			}

			/// <summary>
			/// Parses the selected text with the current culture, the same one that formatted it,
			/// and acts only when the number differs from the pavement's; parse failures are shown
			/// in a message box.
			/// </summary>
			private void m_cmbRoadConnectionPoint_SelectedIndexChanged(object sender, EventArgs e)
			{
				if (m_bInitializing == true) 
					return;

				if(MyCopyPavement != null)
				{
					try 
					{
						double selectedSurface = double.Parse(m_cmbRoadConnectionPoint.SelectedItem.ToString());
						if(MyCopyPavement.GetRoadConnectionSurfaceNo() != selectedSurface)
						{
							MyCopyPavement.SetRoadConnectionSurfaceNo(selectedSurface);
							UpdateDrawingStrategy();
							DialogState = DialogState_e.APPLY;
						    Refresh();
						}
					}
					catch(Exception exp)
					{
						MessageBox.Show(this, "[PavementControl::m_cmbRoadConnectionPoint_SelectedIndexChanged]:Exception caught when clicking Apply-button : " + exp.Message,
							"Pavement Road Connection Point Exception", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}

			}

			/// <summary>
			/// Index 0 maps to NOT, 1 to ROTATED and 2 to ROTATED_180, and any other index falls
			/// back to NOT. Nothing changes when index + 1 already equals the pavement's rotation
			/// value.
			/// </summary>
			private void m_cmbRotation_SelectedIndexChanged(object sender, EventArgs e)
			{
				if (m_bInitializing == true) 
					return;
				if((PavementRotationTypes.PavementRotationType_e)MyCopyPavement.GetRotationType() != (PavementRotationTypes.PavementRotationType_e) (m_cmbRotation.SelectedIndex + 1))
				{
					DialogState = DialogState_e.APPLY;
					
					switch (m_cmbRotation.SelectedIndex)
					{
						case 0:
							MyCopyPavement.SetRotationType(PavementRotationTypes.PavementRotationType_e.NOT);
							break;
						case 1:
							MyCopyPavement.SetRotationType(PavementRotationTypes.PavementRotationType_e.ROTATED);
							break;
						case 2:
							MyCopyPavement.SetRotationType(PavementRotationTypes.PavementRotationType_e.ROTATED_180);
							break;
						default:
							MyCopyPavement.SetRotationType(PavementRotationTypes.PavementRotationType_e.NOT);
							break;
					}
					UpdateDrawingStrategy();
				}


			}

			/// <summary>
			/// Applies the curbstone choice to the working copy. Index 0 removes the curbstone;
			/// index n clones library entry n - 1 into the pavement and disables the width box.
			/// Example: with the combo None, K1, K2, choosing index 2 clones list entry 1, K2. The
			/// grid is redrawn because a curbstone changes the row labels and hides row 1.
			/// </summary>
			private void m_cmbCurbStone_SelectedIndexChanged(object sender, EventArgs e)
			{
				if (m_bInitializing == true)
					return;

				if (M_CurbStoneComboboxChanging == true)
					return;

				// The flag stays set until finally, so selections made by this handler or by
				// ChangeCurbStoneLibrary do not re-enter it.
				M_CurbStoneComboboxChanging = true;
				string message;

                // While a real curbstone is chosen and the current library path cannot be opened,
                // the user is warned and sent to the library dialog. Picking a readable file ends
                // the loop, and so does loading a library, since that resets the selection to
                // None.
                bool bDoesFileExist = DoTheFileExist(MyCurbStoneLibraryPath);
                while (!bDoesFileExist && (m_cmbCurbStone.SelectedIndex != 0))
				{
					MessageBox.Show(null, Properties.Resources.strNoValidLibraryIsFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					m_btnChangeLibrary_Click(sender, e);

				    bDoesFileExist = DoTheFileExist(m_dlgFileOpener.FileName);
				}

				try
				{
					// Deselecting a curbstone while no library with entries is loaded asks for
					// confirmation. No puts the selection back on index 1 and leaves; Yes loads
					// the empty library.
					if (m_CopyPavement.GetCurbStone() != null &&
						(m_CurbStoneLibrary == null || m_CurbStoneLibrary.GetCurbStoneList().Count == 0) &&
						m_cmbCurbStone.SelectedIndex == 0)
					{
						message = Properties.Resources.strNoCurbstoneLibraryIsActive;
						if (MessageBox.Show(null,message, Properties.Resources.strDeselectCurbstone, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
						{
							m_cmbCurbStone.SelectedIndex = 1;
							return;
						}
						ChangeCurbStoneLibrary("");
					}

					// A pavement whose curbstone has no loaded library behind it keeps that
					// curbstone when anything other than None is chosen.
					if (m_CopyPavement != null)
					{
						if (m_CurbStoneLibrary != null) //curbstone Library Exist
						{
							if (m_CopyPavement.GetCurbStone() != null && 
								m_CurbStoneLibrary.GetCurbStoneList().Count == 0 &&
								m_cmbCurbStone.SelectedIndex != 0)
							{
								return;
							}
						}
						else //curbstone Library does not exist
						{
							if (m_CopyPavement.GetCurbStone() != null && 
								m_cmbCurbStone.SelectedIndex != 0)
							return;
						}
					}
					
					switch (m_cmbCurbStone.SelectedIndex)
					{
						case 0: //no curbstone selected
							MyCopyPavement.SetCurbStone(null);
							m_lblCurbstoneWidth.Enabled = true;
							m_txtCurbstoneWidth.Enabled = true;
							break;
						default: //a curbstone selected
							BaseCurbStone selectedCurbStone = (BaseCurbStone) m_CurbStoneLibrary.GetCurbStoneList()[m_cmbCurbStone.SelectedIndex - 1];
							MyCopyPavement.SetCurbStone((BaseCurbStone) selectedCurbStone.CloneElement());
							m_lblCurbstoneWidth.Enabled = false;
							m_txtCurbstoneWidth.Enabled = false;
							break;
					}

					UpdateDrawingStrategy();
					Refresh();
					RedrawGrid();
					
					DialogState = DialogState_e.APPLY;
				}
				catch (FormatException f)
				{
					// Only format errors are caught here; the finally still clears the re-entrancy
					// flag.
					message = "Exception caught while selecting curbstone: " + System.Environment.NewLine + 
						f.GetType() + System.Environment.NewLine + f.Message + System.Environment.NewLine + f.StackTrace;
					MessageBox.Show(this, message, "Pavement Dialog Selected Curbstone Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				finally
				{
					Refresh();
					M_CurbStoneComboboxChanging = false;
				}
			}

            /// <summary>
            /// Counts a file as present only if it can be opened for reading; a missing, empty,
            /// null or inaccessible path returns false.
            /// </summary>
            private bool DoTheFileExist(string filestring)
			{
                bool bDoesExist;
                try
				{
					System.IO.FileInfo fiFile2Read =
						new System.IO.FileInfo(filestring);
					System.IO.FileStream f=fiFile2Read.OpenRead();
					f.Close();
                    bDoesExist = true;
				}
				catch(Exception exp)
				{
					exp = null;
					//OK, file does not exist;
			        bDoesExist = false;
				}

                return bDoesExist;
            }

			/// <summary>
			/// Writes an edited grid row back to the working copy: row r updates point r - 1 with
			/// the row's width and height.
			/// </summary>
			private void m_lineGrid_CurrentCellEditingComplete(object sender, System.EventArgs e)
			{
				try
				{
					// Empty cells count as 0.
					if (this.m_lineGrid[this.m_lineGrid.CurrentCell.RowIndex,1].Text == "") this.m_lineGrid[this.m_lineGrid.CurrentCell.RowIndex,1].Text = "0";
					if (this.m_lineGrid[this.m_lineGrid.CurrentCell.RowIndex,2].Text == "") this.m_lineGrid[this.m_lineGrid.CurrentCell.RowIndex,2].Text = "0";

					string widst = m_lineGrid[m_lineGrid.CurrentCell.RowIndex, 1].Text;
					// Both '.' and ',' become the current decimal separator, so "1.5" and "1,5"
					// both parse as 1.5 whatever the culture.
					widst = widst.Trim().Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					widst = widst.Trim().Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					widst = CFormManager.RemoveThousandsSeparator(widst);

					string hist = m_lineGrid[m_lineGrid.CurrentCell.RowIndex, 2].Text;
					hist = hist.Trim().Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					hist = hist.Trim().Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					hist = CFormManager.RemoveThousandsSeparator(hist);

					// NumberStyles.Number allows a sign and surrounding white space; any other bad
					// text throws FormatException, which is shown below and skips the redraw.
					double width = double.Parse(widst, System.Globalization.NumberStyles.Number);
					double height = double.Parse(hist, System.Globalization.NumberStyles.Number);

					int rowIndex = m_lineGrid.CurrentCell.RowIndex;
					MyCopyPavement.UpdatePoint(rowIndex - 1, width, height);

					// Redrawn from the pavement, which also recomputes the slope column.
					RedrawGrid();				
					UpdateDrawingStrategy();
					DialogState = DialogState_e.APPLY;
				}
				catch (FormatException f)
				{
					string message = "Exception caught while updating point grid: " + System.Environment.NewLine + 
						f.GetType() + System.Environment.NewLine + f.Message + System.Environment.NewLine + f.StackTrace;
					MessageBox.Show(this, message, "Pavement Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				finally
				{
					Refresh();
				}
			}

			/// <summary>
			/// Lets the user pick a curbstone library file and is ignored during initialization. An
			/// empty file name leaves everything as it is. Otherwise the pavement's curbstone is
			/// removed and the library loaded, which resets the combo to None.
			/// </summary>
			private void m_btnChangeLibrary_Click(object sender, System.EventArgs e)
			{
				 if (m_bInitializing == true) 
					return;

				try		
				{														
					m_dlgFileOpener.ShowDialog();
					if (m_dlgFileOpener.FileName == null ||
						m_dlgFileOpener.FileName == "")
						return;

					if (MyCopyPavement.GetCurbStone() != null)
					{
						MyCopyPavement.SetCurbStone(null);
					}
					ChangeCurbStoneLibrary(m_dlgFileOpener.FileName);
				}
				catch (FormatException f)
				{
					string message = "Exception caught while opening curbstone library: " + System.Environment.NewLine + 
						f.GetType() + System.Environment.NewLine + f.Message + System.Environment.NewLine + f.StackTrace;
					MessageBox.Show(this, message, "Pavement Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}

				finally
				{
					Refresh();
				}
			}

			/// <summary>
			/// Replaces the library and the combo contents: None first, then each curbstone name in
			/// list order, so combo index n matches list entry n - 1. A null or empty path yields a
			/// library built from "" and a combo holding only None, and neither the static path nor
			/// the recently used list changes.
			/// </summary>
			public void ChangeCurbStoneLibrary(string CurbStoneLibraryPath)
			{
				if (CurbStoneLibraryPath == null)
					CurbStoneLibraryPath = ""; 

				try
				{
					MyCurbstoneLibrary = new CurbStoneLibrary(CurbStoneLibraryPath);
					m_cmbCurbStone.Items.Clear();
					m_cmbCurbStone.Items.Add(Properties.Resources.strNone);
		
					// Stop setting curbstone to none
					if (CurbStoneLibraryPath == "")
					{
						m_cmbCurbStone.SelectedIndex = 0;
						return;
					}

					foreach (BaseCurbStone bCurbstone in MyCurbstoneLibrary.GetCurbStoneList())
					{
						string name = bCurbstone.GetName();
						m_cmbCurbStone.Items.Add(name);
					}

					m_cmbCurbStone.SelectedIndex = 0;
					// Only a library whose list was read is remembered, both for all forms and in
					// the recently used list that the static constructor reads.
					MyCurbStoneLibraryPath = CurbStoneLibraryPath;

					CurbStoneLibrary.SetMostRecentlyUsedFileName(CurbStoneLibraryPath);
				}
				catch (FormatException f)
				{
					// Only format errors are reported; other load failures propagate to the
					// caller.
					string message = "Exception caught while opening curbstone library: " + System.Environment.NewLine + 
						f.GetType() + System.Environment.NewLine + f.Message + System.Environment.NewLine + f.StackTrace;
					MessageBox.Show(this, message, "Pavement Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}

				finally
				{
					Refresh();
				}

			}

			/// <summary>
			/// Appends a point at (100, 100), which adds one grid row.
			/// </summary>
			private void m_btnNewPoint_Click(object sender, EventArgs e)
			{
				try
				{
					MyCopyPavement.AddPoint(100, 100);
					DialogState = DialogState_e.APPLY;
					UpdateDrawingStrategy();
					Refresh();
					RedrawGrid();
				}
				catch (Exception f)
				{
					string message = "Exception caught while adding pavement points: " + System.Environment.NewLine + 
						f.GetType() + System.Environment.NewLine + f.Message + System.Environment.NewLine + f.StackTrace;
					MessageBox.Show(this, message, "Pavement Add Point Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}

			}

			/// <summary>
			/// Removes a point through RemovePoint unless the grid is down to one row. With a
			/// curbstone that refusal is silent; without one a warning is shown.
			/// </summary>
			private void m_btnDeletePoint_Click(object sender, EventArgs e)
			{
				try
				{
					if (m_lineGrid.RowCount <= 1 && MyCopyPavement.GetCurbStone() != null)
						return;

					if (m_lineGrid.RowCount <= 1)
					{
						MessageBox.Show("Cast-curbstone pavement must have at least one point.", "Cannot remove point", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}

					MyCopyPavement.RemovePoint();
					DialogState = DialogState_e.APPLY;
					UpdateDrawingStrategy();
					Refresh();
					RedrawGrid();
				}
				catch (Exception f)
				{
					string message = "Exception caught while removing pavement point: " + System.Environment.NewLine + 
						f.GetType() + System.Environment.NewLine + f.Message + System.Environment.NewLine + f.StackTrace;
					MessageBox.Show(this, message, "Pavement Remove Point Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}

			}

			/// <summary>
			/// Clicks in columns 0 to 2 make that cell current without opening its editor; clicks
			/// on the slope column are ignored.
			/// </summary>
			private void m_lineGrid_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
			{
				if (e.ColIndex < 3)
					m_lineGrid.CurrentCell.SetCurrentCellNoActivate(e.RowIndex, e.ColIndex);
			}

			/// <summary>
			/// Same shape as the two handlers below: the title uses the box's localized Name, and
			/// the return value is the pavement's current value for that field.
			/// </summary>
			private double InvalidFinalSlopeFormat(Control sender, string sMsg)
			{
				MessageBox.Show(this, sMsg
							,"Invalid " + sender.Name + " Format"
							,MessageBoxButtons.OK
							,MessageBoxIcon.Error);
				return MyCopyPavement.GetFinalInclination();
			}	
			private double InvalidPavementSurfThickness(Control sender, string sMsg)
			{
				MessageBox.Show(this, sMsg
					,"Invalid " + sender.Name + " Format"
					,MessageBoxButtons.OK
					,MessageBoxIcon.Error);
				return MyCopyPavement.GetPavementSurfaceThickness();
			}
			private double InvalidCastedCurbStoneWidth(Control sender, string sMsg)
			{
				MessageBox.Show(this, sMsg
					,"Invalid " + sender.Name + " Format"
					,MessageBoxButtons.OK
					,MessageBoxIcon.Error);
				return MyCopyPavement.GetCurbstoneWidth();
			}

			/// <summary>
			/// Tab key presses in the current cell are marked handled and go no further.
			/// </summary>
			private void m_lineGrid_CurrentCellKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
			{
				if (e.KeyChar == '\t')
				{
					e.Handled = true;
				}

			}

			/// <summary>
			/// Loads from code write the pavement's own value, which this equality test skips, so
			/// only a real change marks the dialog for apply and redraws. The two handlers below
			/// work the same way.
			/// </summary>
			private void m_txtFinalSlope_TextChanged(object sender, EventArgs e)
			{
				if(MyCopyPavement.GetFinalInclination() == m_txtFinalSlope.DoubleValue)
					return;

				DialogState = DialogState_e.APPLY;
				MyCopyPavement.SetFinalInclination(m_txtFinalSlope.DoubleValue);
				UpdateDrawingStrategy();
			}

			private void m_txtPavSurfThick_TextChanged(object sender, EventArgs e)
			{
				if(MyCopyPavement.GetPavementSurfaceThickness() == m_txtPavSurfThick.DoubleValue)
					return;

				DialogState = DialogState_e.APPLY;
				MyCopyPavement.SetPavementSurfaceThickness(m_txtPavSurfThick.DoubleValue);
				UpdateDrawingStrategy();
			}

			private void m_txtCurbstoneWidth_TextChanged(object sender, EventArgs e)
			{
				if(MyCopyPavement.GetCurbstoneWidth() == m_txtCurbstoneWidth.DoubleValue)
					return;

				DialogState = DialogState_e.APPLY;
				MyCopyPavement.SetCurbstoneWidth(m_txtCurbstoneWidth.DoubleValue);
				UpdateDrawingStrategy();
			}

			/// <summary>
			/// Validates the working copy with OriginalRefLine. On failure,
			/// TunnelConstructionMessages decodes the returned text, which is shown after a
			/// localized heading, and the owner is updated.
			/// </summary>
			private bool ValidatePavementProperties()
			{
				string failureString="";
				if(!OriginalRefLine.ValidatePavementProperties(MyCopyPavement, ref failureString))
				{
					failureString = TunnelConstructionMessages.MessageFormatDecode(failureString);
					failureString = Properties.Resources.strThePavementHasInvalidProperties + System.Environment.NewLine + failureString;
					MessageBox.Show(this,failureString,Properties.Resources.strPavementError,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					UpdateOwner();
					return false;
				}
				
				return true;
			}

			/// <summary>
			/// Hands the stored and the working pavement to OriginalRefLine.UpdatePavement. Its
			/// error text is shown on failure; on success the stored pavement gets
			/// DoNotFreeUnmanagedResources.
			/// </summary>
			protected bool UpdateElement()
			{
				string errorMessage="";
				if(!OriginalRefLine.UpdatePavement(MyOriginalPavement,
					MyCopyPavement, ref errorMessage))
				{
					MessageBox.Show(this,errorMessage,Properties.Resources.strFailedToUpdatePavement,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				MyOriginalPavement.DoNotFreeUnmanagedResources();
				return true;
			}

			/// <summary>
			/// Public static access to the shared path: setting it changes the start library for
			/// every PavementForm.
			/// </summary>
			static public string MyCurbStoneLibraryPath
			{
				get { return c_CurbStoneLibraryPath; }
				set { c_CurbStoneLibraryPath = value; }
			}

			/// <summary>
			/// Each time visibility changes, OK takes the focus.
			/// </summary>
			private void PavementForm_VisibleChanged(object sender, EventArgs e)
			{
				m_btnOK.Select();
				m_btnOK.Focus(); 
			}
		}
	}
}
