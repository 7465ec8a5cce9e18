/*
 * Runs a dialog that creates or edits a free space element on a reference line. All edits go to a
 * copy free space held on CopyRefLine, while a counterpart lives on OriginalRefLine.
 * CreateNewElement or EditElement prepares the copy and calls init, which builds the list of
 * surface numbers between the element's chainages and fills the two surface combos and the height
 * box. The section control, combos and height box write straight into the copy and set DialogState
 * to ChangesNotApplied. ApplyElementChanges then adds a clone to the original reference line, or
 * updates the existing original, and reloads. The m_bInitializing and FormInitializing flags keep
 * handlers from writing during setup.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Novapoint.Environment.Wrapper;
using PriveLiaClassLibrary;
using PriveLiaClassLibrary.Forms;
using PriveLiaClassLibrary.Interfaces;
using static PriveLiaClassLibrary.Forms.CGeometricElementBaseForm;

namespace PriveLia.Forms
{
	public class FreeSpaceForm : CGeometricElementBaseForm
	{
		/// <summary>
		/// Free space being edited; it sits on CopyRefLine and takes every change from the
		/// controls.
		/// </summary>
		private structure.BaseFreeSpace m_CopyFreeSpace = null;
		/// <summary>
		/// Counterpart on OriginalRefLine; null for a new element until the first apply adds a
		/// clone.
		/// </summary>
		private structure.BaseFreeSpace m_OriginalFreeSpace = null;

		/// <summary>
		/// Last height text that parsed, taken on focus and after each accepted change; restored
		/// when typed text fails to parse.
		/// </summary>
		private string             m_CurrentHeightText;
		private bool               m_bFormInitializing = false;
		/// <summary>
		/// Surface numbers rounded to two decimals for the current chainage range; rebuilt by
		/// UpdateSurfaceListFromRoadProfile and used to fill both combos.
		/// </summary>
		private ArrayList          m_activeSurfaces;
		private bool               m_bAlreadyDisposed = false;
		/// <summary>
		/// True when the current culture's decimal separator is a comma; the height handlers
		/// convert the other separator into it.
		/// </summary>
		private bool               bUseComma = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",";

		/// <summary>
		/// Height given to a newly created free space.
		/// </summary>
		private const double       dInitHeight = 4.8;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Label labelFromSurface;
        private Label labelToSurface;
        private Label labelHeight;
        private ComboBox comboBoxToSurface;
        private ComboBox comboBoxFromSurface;
        private TextBox textBoxHeight;
        private GroupBox groupBoxParameters;

		public double Height
		{
			get
			{
				if(textBoxHeight.Text == "")
					return 0.0;
				else
					return Convert.ToDouble(textBoxHeight.Text);
			}
			set
			{
				textBoxHeight.Text = value.ToString();
			}
		}

		/// <summary>
		/// While true, both combo SelectedIndexChanged handlers return without touching the copy;
		/// it is true only while the constructor runs InitializeComponent.
		/// </summary>
		public bool FormInitializing
		{
			get
			{
				return m_bFormInitializing;
			}
			set
			{
				m_bFormInitializing = value;
			}
		}
		private structure.BaseFreeSpace MyCopyFreeSpace
		{
			get
			{
				return m_CopyFreeSpace;
			}
			set
			{
				m_CopyFreeSpace = value;
			}
		}
		private structure.BaseFreeSpace MyOriginalFreeSpace
		{
			get
			{
				return m_OriginalFreeSpace;
			}
			set
			{
				m_OriginalFreeSpace = value;
			}
		}

		public FreeSpaceForm() 
		{
			// An empty name or one CultureInfo rejects leaves the thread's UI culture as it was.
			string locale = NpEnviro.GetUICultureName();
			if(locale != "")
			{
				try
				{
					Thread.CurrentThread.CurrentUICulture=new CultureInfo(locale);
				}
				catch(System.Exception)
				{

				}
			}
			m_ContextURLName =  "Tunnel_Free_Space.htm";

			FormInitializing = true;

			InitializeComponent();

			MySectionCtrl.m_txtName.TabIndex        = 0;
			MySectionCtrl.m_txtFromChainage.TabIndex= 1;
			MySectionCtrl.m_txtToChainage.TabIndex  = 2;

			m_btnOK.TabIndex    = 5;
			m_btnApply.TabIndex = 6;
			m_btnClose.TabIndex = 7;
			m_btnHelp.TabIndex  = 8;

			//Check for possible "," as decimal separators!
			double d = 2.5; //Must have coding culture here!
			// Formats 2.5 in the current culture: "2.5" contains a dot, so comma conversion is
			// switched off; "2,5" leaves the flag as the field initializer set it.
			if(!(d.ToString().IndexOf('.') < 0))
				bUseComma = false;

			// Free space is edited with plain from/to chainages, so the interval option of the
			// section control is turned off.
			MySectionCtrl.UseInterval(false);

			FormInitializing = false;

			WikiHelpId = 150125;
		}

		protected override void Dispose( bool disposing )
		{
			// Guard flag makes every call after the first a no-op.
			if(m_bAlreadyDisposed)
				return;

			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Only the copy is disposed here; the original stays with OriginalRefLine.
				if(MyCopyFreeSpace != null)
				{
					MyCopyFreeSpace.Dispose();
				}
			}
			base.Dispose( disposing );

			m_bAlreadyDisposed = true;
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(true);
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FreeSpaceForm));
            this.groupBoxParameters = new System.Windows.Forms.GroupBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.comboBoxToSurface = new System.Windows.Forms.ComboBox();
            this.comboBoxFromSurface = new System.Windows.Forms.ComboBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelToSurface = new System.Windows.Forms.Label();
            this.labelFromSurface = new System.Windows.Forms.Label();
            this.m_grpboxSection.SuspendLayout();
            this.groupBoxParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SectionControl
            // 
            resources.ApplyResources(this.m_SectionControl, "m_SectionControl");
            this.m_SectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); this.m_SectionControl.Dock = System.Windows.Forms.DockStyle.None;
            this.m_SectionControl.Location = new System.Drawing.Point(10, 18);
            this.m_SectionControl.Size = new System.Drawing.Size(369, 114);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))); this.m_btnOK.Location = new System.Drawing.Point(10, 267);
            this.m_btnOK.Size = new System.Drawing.Size(90, 26);
            // 
            // m_btnApply
            // 
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))); this.m_btnApply.Location = new System.Drawing.Point(109, 267);
            this.m_btnApply.Size = new System.Drawing.Size(90, 26);
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))); this.m_btnClose.Location = new System.Drawing.Point(208, 267);
            this.m_btnClose.Size = new System.Drawing.Size(90, 26);
            // 
            // m_grpboxSection
            // 
            resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
            this.m_grpboxSection.Location = new System.Drawing.Point(10, 9);
            this.m_grpboxSection.Size = new System.Drawing.Size(388, 118);
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left))); this.m_btnHelp.Location = new System.Drawing.Point(307, 267);
            this.m_btnHelp.Size = new System.Drawing.Size(90, 26);
            // 
            // groupBoxParameters
            // 
            resources.ApplyResources(this.groupBoxParameters, "groupBoxParameters");
            this.groupBoxParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxParameters.Controls.Add(this.textBoxHeight);
            this.groupBoxParameters.Controls.Add(this.comboBoxToSurface);
            this.groupBoxParameters.Controls.Add(this.comboBoxFromSurface);
            this.groupBoxParameters.Controls.Add(this.labelHeight);
            this.groupBoxParameters.Controls.Add(this.labelToSurface);
            this.groupBoxParameters.Controls.Add(this.labelFromSurface);
            this.groupBoxParameters.Location = new System.Drawing.Point(10, 134);
            this.groupBoxParameters.Name = "groupBoxParameters";
            this.groupBoxParameters.Size = new System.Drawing.Size(388, 120);
            this.groupBoxParameters.TabIndex = 1;
            this.groupBoxParameters.TabStop = false;
            // 
            // textBoxHeight
            // 
            resources.ApplyResources(this.textBoxHeight, "textBoxHeight");
            this.textBoxHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHeight.Location = new System.Drawing.Point(312, 85);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(67, 22);
            this.textBoxHeight.TabIndex = 2;
            this.textBoxHeight.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxHeight_Validating);
            this.textBoxHeight.LostFocus += new System.EventHandler(this.textBoxHeight_LostFocus);
            this.textBoxHeight.TextChanged += new System.EventHandler(this.textBoxHeight_TextChanged);
            this.textBoxHeight.GotFocus += new System.EventHandler(this.textBoxHeight_GotFocus);
            // 
            // comboBoxToSurface
            // 
            resources.ApplyResources(this.comboBoxToSurface, "comboBoxToSurface");
            this.comboBoxToSurface.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.comboBoxToSurface.Location = new System.Drawing.Point(313, 55);
            this.comboBoxToSurface.Name = "comboBoxToSurface";
            this.comboBoxToSurface.Size = new System.Drawing.Size(69, 24);
            this.comboBoxToSurface.TabIndex = 1;
            this.comboBoxToSurface.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxToSurface.SelectedIndexChanged += new System.EventHandler(this.comboBoxToSurface_SelectedIndexChanged);
            // 
            // comboBoxFromSurface
            // 
            resources.ApplyResources(this.groupBoxParameters, "groupBoxParameters");
            this.comboBoxFromSurface.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxFromSurface.Location = new System.Drawing.Point(313, 25);
            this.comboBoxFromSurface.Name = "comboBoxFromSurface";
            this.comboBoxFromSurface.Size = new System.Drawing.Size(69, 24);
            this.comboBoxFromSurface.TabIndex = 0;
            this.comboBoxFromSurface.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFromSurface.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromSurface_SelectedIndexChanged);
            // 
            // labelHeight
            // 
            resources.ApplyResources(this.labelHeight, "labelHeight");
            this.labelHeight.Location = new System.Drawing.Point(10, 90);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(192, 18);
            this.labelHeight.TabIndex = 5;
            // 
            // labelToSurface
            // 
            resources.ApplyResources(this.labelToSurface, "labelToSurface");
            this.labelToSurface.Location = new System.Drawing.Point(10, 62);
            this.labelToSurface.Name = "labelToSurface";
            this.labelToSurface.Size = new System.Drawing.Size(192, 19);
            this.labelToSurface.TabIndex = 4;
            // 
            // labelFromSurface
            // 
            resources.ApplyResources(this.labelFromSurface, "labelFromSurface");
            this.labelFromSurface.Location = new System.Drawing.Point(10, 35);
            this.labelFromSurface.Name = "labelFromSurface";
            this.labelFromSurface.Size = new System.Drawing.Size(192, 18);
            this.labelFromSurface.TabIndex = 3;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(408, 304);
            this.Controls.Add(this.groupBoxParameters);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FreeSpaceForm";
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.m_btnHelp, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_btnApply, 0);
            this.Controls.SetChildIndex(this.groupBoxParameters, 0);
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_grpboxSection, 0);
            this.m_grpboxSection.ResumeLayout(false);
            this.groupBoxParameters.ResumeLayout(false);
            this.groupBoxParameters.PerformLayout();
            this.ResumeLayout(false);
            this.Activated += new System.EventHandler(this.FreeSpaceForm_Activated);
        }

        /// <summary>
        /// Resetting each combo to -1 and back to its old index fires SelectedIndexChanged again,
        /// so the shown values are written back into the copy when the form is reactivated.
        /// DialogState is saved first and restored last, because the handlers may set
        /// ChangesNotApplied.
        /// </summary>
        private void FreeSpaceForm_Activated(object sender, EventArgs e)
        {

            DialogState_e DicalogState = DialogState;

            int nLastFromIx = comboBoxFromSurface.SelectedIndex;
            comboBoxFromSurface.SelectedIndex = -1;
            comboBoxFromSurface.SelectedIndex = nLastFromIx;

            int nLastToIx = comboBoxToSurface.SelectedIndex;
            comboBoxToSurface.SelectedIndex = -1;
            comboBoxToSurface.SelectedIndex = nLastToIx;

            DialogState = DicalogState;
        }

        /// <summary>
        /// Asks the copied reference line whether a free space overlaps the given chainage range,
        /// passing the copy being edited.
        /// </summary>
        public override bool CheckOverlappingElement(double dFromChainage, double dToChainage)
		{
            return CopyRefLine.IsFreeSpaceOverlappingInRange(MyCopyFreeSpace, dFromChainage, dToChainage);
		}
		/// <summary>
		/// Fetches the free spaces at GeometricElement.FromChainage and returns the first whose
		/// name equals GeometricElement.Name, or null when none matches.
		/// </summary>
		private structure.BaseFreeSpace GetFreeSpaceFromRefLine(structure.RefLine refLine,CManagedStructuredElement elem)
		{
			ArrayList freeSpaces= new ArrayList();

            refLine.GetFreeSpaces(GeometricElement.FromChainage, freeSpaces);

			foreach(structure.BaseFreeSpace freeSpaceObj in freeSpaces)
			{
				string sNameF = freeSpaceObj.GetName();
				string sName  =GeometricElement.Name ;
				if(sNameF == sName)
				{					//We have found the given freeSpace
					return freeSpaceObj;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns false after a message box when either reference line is null or, for an existing
		/// element, either free space can't be found by name. Otherwise it rebuilds the surface
		/// list, refills the controls and shrinks the section control to 77 pixels. Structure
		/// exceptions are shown in an ExceptionForm and also give false.
		/// </summary>
		bool init()
		{
			try
			{
				m_bInitializing = true;

				if(CopyRefLine == null || OriginalRefLine == null)
				{
					string msg = PriveLia.Properties.Resources.strRefLineCanNotBeNull;
					MessageBox.Show (this, msg, PriveLia.Properties.Resources.strDesignedDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error );
					return false;
				}

				if(!NewElement)
				{
					MyCopyFreeSpace = GetFreeSpaceFromRefLine(CopyRefLine, GeometricElement);
					MyOriginalFreeSpace = GetFreeSpaceFromRefLine(OriginalRefLine, GeometricElement);
					if(MyCopyFreeSpace == null || MyOriginalFreeSpace == null)
					{
						string msg = PriveLia.Properties.Resources.strFreeSpaceNotFoundOrHasAnInvalidLocation;
						MessageBox.Show (this, msg, PriveLia.Properties.Resources.strFreeSpaceDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error );
						return false;
					}
				}
				UpdateSurfaceListFromRoadProfile();
				SetStructureElementData();
				m_bInitializing = false;

				MySectionCtrl.Invalidate();
				MySectionCtrl.Height = 77;
				Invalidate();
			}
			catch(structure.IStructureExceptionWrapper e)
			{
				ExceptionForm exceptionForm = new ExceptionForm();
				exceptionForm.SetException(e);
				exceptionForm.ShowDialog();
				return false;
			}
			return true;
		}

		public override bool CreateNewElement(CManagedStructuredElement structureElement, structure.Structure structure,string createInfo)
		{
			// A new free space is created from a reference line element, so any other
			// implementation is refused.
			if(!structureElement.ImplementationName.Equals("CBaseRefLine"))
				return false;

			m_bInitializing = true;
			base.CreateNewElement(structureElement,structure,createInfo);

			if(CopyRefLine == null)
				return false;
	
			// Initial freeSpace data
			//
			MyOriginalFreeSpace = null;
			// New copy starts with an empty name, zero chainages, the copy line's number and
			// dInitHeight.
			MyCopyFreeSpace = new global::structure.BaseFreeSpace();
			MyCopyFreeSpace.SetName("");
			MyCopyFreeSpace.SetFromChainage(0.0);
			MyCopyFreeSpace.SetToChainage(0.0);
			MyCopyFreeSpace.SetRefLineNo(CopyRefLine.GetRefLineNo());
			MyCopyFreeSpace.SetHeight(dInitHeight);

			NewElement = true;

			GeometricElement = new CManagedStructuredElement(
				CopyRefLine, 
				MyCopyFreeSpace.GetName(), 
				"CBaseFreeSpace", 
				MyCopyFreeSpace.GetFromChainage(), 
				MyCopyFreeSpace.GetToChainage(), 
				structureElement.RefLineNo,
				structureElement.Interval,
				structureElement.ElementFlags, 
				structureElement.Description,
				structureElement.ElementDescription,
				0);

			//set interval size to the horizontal alignment size if an interval element exist
			//
			global::structure.IBaseInnerTunnelProfileWrapper tunnelProfileObj = CopyRefLine.GetFirstInnerTunnelProfile();
			// When the line has an inner tunnel profile, the new element takes its chainage range
			// from the first one; otherwise both stay 0.
			if(tunnelProfileObj != null)
			{
				GeometricElement.FromChainage = tunnelProfileObj.FromChainage;
				GeometricElement.ToChainage = tunnelProfileObj.ToChainage;
				MyCopyFreeSpace.SetFromChainage(GeometricElement.FromChainage);
				MyCopyFreeSpace.SetToChainage(GeometricElement.ToChainage);
			}

			// Snapshot of the starting element, held separately from GeometricElement, which the
			// dialog keeps changing.
			OriginalGeometricElement = new CManagedStructuredElement(GeometricElement);

			// Clears every free space from the copy reference line before adding the new copy.
			CopyRefLine.RemoveAllElementsOfType("CBaseFreeSpace",false);
			CopyRefLine.AddFreeSpace(MyCopyFreeSpace);

			if(!init())
				return false;

			m_bInitializing=false;
			return true;
		}

		public override bool EditElement(CManagedStructuredElement structureElement, structure.Structure structure, string createInfo)
		{
			m_bInitializing = true;
			// Only free space elements can be edited here.
			if(!structureElement.ImplementationName.Equals("CBaseFreeSpace"))
				return false;

			base.EditElement(structureElement,structure,createInfo);

			if(CopyRefLine == null)
			{
				m_bInitializing = false;
				return false;
			}

			// Marks this as an existing element so init looks up both free spaces by name.
			NewElement = false;
			if(!init())
				return false;
			m_bInitializing = false;
			return true;
		}

		protected override void SetStructureElementData()
		{
			base.SetStructureElementData();
			this.Text = PriveLia.Properties.Resources.strFreeSpace;

			bool bSS, bES;
			// Edge flags are not needed here; UpdateSurfaceListFromRoadProfile has already
			// reported missing edges.
			SetDialogData(out bSS, out bES);
		}

		private void ReportOnSurfaceEdgeSettings(bool bSS, bool bES, 
			                                     double dFromChainage, double dToChainage,
			                                     double dF, double dT, string sFSName)
		{
			// Silent when both edges are in the surface list, or when either edge has magnitude 10
			// or more; for example a start edge of -10.0 suppresses the message.
			if(bSS & bES) return;

			if(Math.Abs(dF) >= 10.0 || Math.Abs(dT) >= 10.0) 
				return ;

			StringBuilder sb = new StringBuilder();
			sb.Append(PriveLia.Properties.Resources.strInvalidConnectionPointForGivenChainageInterval);
			sb.Append(PriveLia.Properties.Resources.strTheFreeSpace + sFSName +
				      PriveLia.Properties.Resources.strIsDefinedFromChainage_ + dFromChainage.ToString() +
				      PriveLia.Properties.Resources.str_To_ + dToChainage.ToString() + "\r\n\r\n");
			if(!bSS) sb.Append(PriveLia.Properties.Resources.strTheSurfaceEdge_ + dF.ToString() +
							   PriveLia.Properties.Resources.str_SetAsLeftConnectionPointForTheFreeSpaceIsUdefined);
			if(!bES) sb.Append(PriveLia.Properties.Resources.strTheSurfaceEdge_ + dT.ToString() +
				               PriveLia.Properties.Resources.str_SetAsRightConnectionPointForTheFreeSpaceIsUdefined);
			MessageBox.Show(sb.ToString(), PriveLia.Properties.Resources.strErrorInFreeSpaceEntry, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Does work only while changes are pending; DialogState becomes ChangesApplied even when
		/// nothing was pending. Any exception is shown in a message box and gives false.
		/// </summary>
		public override bool ApplyElementChanges()
		{
			try
			{
				if (DialogState == DialogState_e.ChangesNotApplied )
				{
					MyCopyFreeSpace.SetName (GeometricElement.Name);
					MyCopyFreeSpace.SetFromChainage(GeometricElement.FromChainage);
					MyCopyFreeSpace.SetToChainage(GeometricElement.ToChainage);
					// Height property throws FormatException on non-numeric text, which the catch
					// below reports.
					MyCopyFreeSpace.SetHeight (Height);

					if (NewElement) 
					{
						// copy values
						MyOriginalFreeSpace = MyCopyFreeSpace.CloneElement();
						MyOriginalFreeSpace.DoNotFreeUnmanagedResources();

						if (!OriginalRefLine.AddFreeSpace(MyOriginalFreeSpace))
						{
							string msg = PriveLia.Properties.Resources.strCouldNotAddFreeSpace;
							MessageBox.Show (this, msg, PriveLia.Properties.Resources.strFreeSpace, MessageBoxButtons.OK, MessageBoxIcon.Warning );
							return false;
						}
						NewElement = false;
					} 
					else 
					{
						if (!UpdateElement ())
							return false;
					}
					// With NewElement now false, init finds both free spaces by name on both
					// reference lines and refills the controls.
					init ();
				
					base.ApplyElementChanges ();
					Refresh();
				}
				DialogState = DialogState_e.ChangesApplied;
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(this, "Exception caught when updating perimeter: " + e.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		protected override void SectionCtrlUpdated (object sender, System.EventArgs e) 
		{				
			// Section control events raised during setup are ignored.
			if(m_bInitializing)
				return;

			base.SectionCtrlUpdated (sender, e);

			// Name and chainages go into the copy only while changes are pending, but the surface
			// list is rebuilt every time because the chainage range decides which surfaces exist.
			if (DialogState == DialogState_e.ChangesNotApplied)
			{
				MyCopyFreeSpace.SetName(MySectionCtrl.ElementName);
				MyCopyFreeSpace.SetFromChainage(MySectionCtrl.FromChainage);
				MyCopyFreeSpace.SetToChainage(MySectionCtrl.ToChainage);
				GeometricElement.ElementDescription = MyCopyFreeSpace.GetElementDescription();
			}
			UpdateSurfaceListFromRoadProfile();

			bool bSS, bES;
			SetDialogData(out bSS, out bES);
		}
		
		/// <summary>
		/// Loads the copy's height and surfaces into the controls; each out flag is true only when
		/// the stored surface appears in m_activeSurfaces.
		/// </summary>
		private void SetDialogData(out bool bSS, out bool bES)
		{
			Height = MyCopyFreeSpace.GetHeight();
			bSS = FillComboFromArrayList(comboBoxFromSurface,m_activeSurfaces, 
				                         MyCopyFreeSpace.GetStartSurface(), true);
			bES = FillComboFromArrayList(comboBoxToSurface,m_activeSurfaces, 
				                         MyCopyFreeSpace.GetEndSurface(), false);
		}
		/// <summary>
		/// Clamps each chainage into the reference line's range before querying surfaces: with a
		/// line of 100..500 and an element of 50..600 the query uses 100..500. When the element's
		/// from chainage is past its to chainage, nothing is rebuilt and the old list stays.
		/// </summary>
		private void UpdateSurfaceListFromRoadProfile()
		{
			bool bSS = true, bES = true;

			double fromCH = GeometricElement.FromChainage;
			if (fromCH < CopyRefLine.GetFromChainage() || fromCH > CopyRefLine.GetToChainage() )
				fromCH = CopyRefLine.GetFromChainage();

			double toCH = GeometricElement.ToChainage;
			if (toCH < CopyRefLine.GetFromChainage() || toCH > CopyRefLine.GetToChainage() )
				toCH = CopyRefLine.GetToChainage();

			ArrayList surfaceNos = new ArrayList();
			if(GeometricElement.FromChainage <= GeometricElement.ToChainage)
			{
				CopyRefLine.GetSurfaceNosBetween(fromCH, toCH, surfaceNos);
				CheckValidSurfaceCount(surfaceNos, fromCH, toCH);

				if(m_activeSurfaces == null)
					m_activeSurfaces = new ArrayList();
				else
					m_activeSurfaces.Clear();

				foreach(double sn in surfaceNos)
				{
					m_activeSurfaces.Add(Math.Round(sn, 2));
				}

				// Contains tests exact double equality against the rounded values, so a stored
				// surface of 1.5 matches 1.50 but 1.504 does not.
				if(!m_activeSurfaces.Contains(MyCopyFreeSpace.GetStartSurface()))
				{
					bSS = false;
					DialogState = DialogState_e.ChangesNotApplied;
				}

				if(!m_activeSurfaces.Contains(MyCopyFreeSpace.GetEndSurface()))
				{
					bES = false;
					DialogState = DialogState_e.ChangesNotApplied;
				}
				ReportOnSurfaceEdgeSettings(bSS, bES, fromCH, toCH, 
					MyCopyFreeSpace.GetStartSurface(), MyCopyFreeSpace.GetEndSurface(), MyCopyFreeSpace.GetName());
			}
		}

		/// <summary>
		/// Returns the first surface number above -2, or -10 when none is. For -3, -1.5, 0, 1.5, 3
		/// it gives -1.5.
		/// </summary>
		private double InitFreeSpaceLeftPoint()
		{
			double dPoint = -10.0;
			foreach(double sn in m_activeSurfaces)
			{
				if(sn > -2.0)
				{
					dPoint = sn;
					break;
				}
			}
			return dPoint;
		}

		/// <summary>
		/// Returns the surface number just before the first one at or above 2, so -3, -1.5, 0, 1.5,
		/// 3 gives 1.5. Gives 10 when none reaches 2, and 0.0 when the first value already does.
		/// </summary>
		private double InitFreeSpaceRightPoint()
		{
			double dPoint = 10.0; double dPointOld = 0.0;
			foreach(double sn in m_activeSurfaces)
			{
				if(sn >= 2.0)
				{
					dPoint = dPointOld;
					break;
				}
				dPointOld = sn;
			}
			return dPoint;
		}

		/// <summary>
		/// Items and the stored surface are formatted to two decimals in the current culture, so
		/// the IndexOf lookup compares text. Returns true when the stored surface is found and
		/// selected.
		/// </summary>
		private bool FillComboFromArrayList (ComboBox comboBox, ArrayList arrayList, double selectedSurface, bool bLeft) 
		{
			comboBox.Items.Clear();
				
			foreach(double dsn in arrayList)
			{
				double d = Math.Round(dsn, 2);
				string strF = string.Format("{0:0.00}", d);
				comboBox.Items.Add(strF);
			}

			string strSS = string.Format("{0:0.00}",selectedSurface);
			int ix = comboBox.Items.IndexOf(strSS);
			// Not found: selects the neighbour of the zero item, one to the left for the left
			// combo and one to the right otherwise. For -1.50, 0.00, 1.50 that gives -1.50 and
			// 1.50. Without a zero item, the left combo gets -1 and the right combo index 0.
			if(ix == -1)
			{
				int iMid = comboBox.Items.IndexOf("0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "00");

				if(iMid > 0 & bLeft)
					iMid--;
				else if(iMid < comboBox.Items.Count - 1 && !bLeft)
					iMid++;

				comboBox.SelectedIndex = iMid;
				return false;
			}
			else
			{
				comboBox.SelectedIndex = ix;
				return true;
			}

		}

		/// <summary>
		/// Saves the text so TextChanged can restore it if the next edit does not parse.
		/// </summary>
		private void textBoxHeight_GotFocus(object sender, EventArgs e)
		{
			m_CurrentHeightText = textBoxHeight.Text;
		}
		private void textBoxHeight_TextChanged(object sender, System.EventArgs e)
		{
			int    ixDecSep, iSelPos, iSelPosTest;
			double dHeight = MyCopyFreeSpace.GetHeight();

			//Check for "," or "." as decimal separators!
			iSelPos  = textBoxHeight.SelectionStart;
			// Looks for the separator the culture does not use. Assigning Text fires this handler
			// again, so the nested call sees the converted text; the caret position is kept.
			ixDecSep = textBoxHeight.Text.IndexOf(bUseComma ? '.' : ',');
			if(ixDecSep >= 0)
			{//Change decimal seprators
				iSelPosTest = textBoxHeight.SelectionStart;
				if(bUseComma)
					textBoxHeight.Text = textBoxHeight.Text.Replace('.', ',');
				else
					textBoxHeight.Text = textBoxHeight.Text.Replace(',', '.');
				textBoxHeight.SelectionStart = iSelPosTest;
			}
			// TryParse uses the current culture; text that fails is replaced by the last accepted
			// text, which fires the handler again.
			if(!Double.TryParse(textBoxHeight.Text,  out dHeight))
			{
				textBoxHeight.Text = m_CurrentHeightText;
				textBoxHeight.SelectionStart = iSelPos;
			}

			m_CurrentHeightText = textBoxHeight.Text;

			// Marks changes pending only when the parsed height differs from the copy's.
			if(MyCopyFreeSpace.GetHeight() != dHeight)
				DialogState = DialogState_e.ChangesNotApplied;

			MyCopyFreeSpace.SetHeight(dHeight);
		}
		private void textBoxHeight_LostFocus(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Converts separators to the culture's, then writes the height into the copy if it
		/// changed; non-numeric text shows a message and focus returns to the box.
		/// </summary>
		private void textBoxHeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox tb  = (TextBox)sender;

			if(bUseComma)
				tb.Text = tb.Text.Replace('.', ',');
			else
				tb.Text = tb.Text.Replace(',', '.');

			try
			{
				if(MyCopyFreeSpace.GetHeight() != Convert.ToDouble(tb.Text))
				{
					DialogState = DialogState_e.ChangesNotApplied;
					MyCopyFreeSpace.SetHeight(Convert.ToDouble(tb.Text));
				}
			}
			catch (System.FormatException)
			{
				MessageBox.Show (this, "Please enter a numeric value.");
				tb.Focus();
			}
		}
		private void comboBoxFromSurface_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(FormInitializing) 
				return;

			ComboBox comboBox  = (ComboBox)sender;

			try
			{
				if(MyCopyFreeSpace.GetStartSurface() != Convert.ToDouble(comboBox.SelectedItem))
				{
					DialogState = DialogState_e.ChangesNotApplied;
					MyCopyFreeSpace.SetStartSurface((Convert.ToDouble(comboBox.SelectedItem) ));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (this, "[FreeSpaceForm::comboBoxFromSurface_SelectedIndexChanged]:Exception caught : " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void comboBoxToSurface_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(FormInitializing) 
				return;

			ComboBox comboBox  = (ComboBox)sender;

			try
			{
				// Same as the start-surface handler, for the end surface.
				if(MyCopyFreeSpace.GetEndSurface() != Convert.ToDouble(comboBox.SelectedItem))
				{
					DialogState = DialogState_e.ChangesNotApplied;
					MyCopyFreeSpace.SetEndSurface((Convert.ToDouble(comboBox.SelectedItem) ));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show (this, "[FreeSpaceForm::comboBoxToSurface_SelectedIndexChanged]:Exception caught : " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Pushes the copy into the original through OriginalRefLine.UpdateFreeSpace; on failure
		/// the error text it returns is shown and false is returned.
		/// </summary>
		protected bool UpdateElement () 
		{
			string strErr = "";
			if (!OriginalRefLine.UpdateFreeSpace (MyOriginalFreeSpace, MyCopyFreeSpace, ref strErr))
			{
				MessageBox.Show (this, strErr, PriveLia.Properties.Resources.strFailedToUpdateFreeSpace, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return false;
			}

			// After a successful update the original is marked with DoNotFreeUnmanagedResources.
			MyOriginalFreeSpace.DoNotFreeUnmanagedResources();
	
			return true;
		}
	}
}
