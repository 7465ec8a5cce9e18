/*
 * Runs a dialog for creating or editing a tunnel's designed base on a reference line, and works on
 * two instances of it. The first comes from CopyRefLine, the working copy of the line; the
 * controls edit it and the cross-section draws it. The second comes from OriginalRefLine, which
 * ApplyElementChanges adds to or updates. CreateNewElement or EditElement must run first: each
 * calls the base class, then init, which builds the inner tunnel profile, loads the designed bases
 * and lets SetStructureElementData fill the controls and redraw. Three radio buttons pick base
 * design mode 0, 1 or 2, and mode 2 starts an interactive design in the TunnelCrossSection
 * control, which reports its end through the DesignBaseUpdate event.
 */
using Novapoint.Environment.Wrapper;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using structure;
using PriveLia;
using PriveLia.Properties;

using PriveLiaClassLibrary.Interfaces;
using PriveLiaClassLibrary.Controls;
using PriveLiaClassLibrary.Source;
using PriveLiaClassLibrary.Forms;

/** @addtogroup PriveLia
 *  @brief All files in the geometric package.  
 *  @{
 */

namespace PriveLia.Forms
{
	/// <summary>
	/// Summary description for the form.
	/// </summary>
	public class DesignedBaseForm : CGeometricElementBaseForm
	{
		/// <summary>
		/// Designed base being edited. It belongs to CopyRefLine, the controls change it, the
		/// cross-section draws it, and Dispose releases it.
		/// </summary>
		private structure.BaseDesignedBase m_designedBase;
		/// <summary>
		/// Counterpart held by OriginalRefLine. When editing, init looks it up on that line; for a
		/// new element it is cloned from the copy on the first apply. UpdateElement passes it
		/// together with the copy.
		/// </summary>
		private structure.BaseDesignedBase m_originalDesignedBase;
		private bool m_bNewDesignedBase;
		/// <summary>
		/// Cross-section view created in the constructor. It draws through the strategy this form
		/// assigns and raises DesignBaseUpdate when an interactive design ends.
		/// </summary>
		private TunnelCrossSection m_TunnelCrossSection;

		/// <summary>
		/// Makes the body of Dispose(bool) run once; later calls return at once.
		/// </summary>
		private bool m_bAlreadyDisposed = false;
		private bool m_bDesignedBaseChanged = false;
		/// <summary>
		/// Label texts for base design modes 0, 1 and 2, in that order, used by SetBaseDesignMode
		/// and the radio handlers.
		/// </summary>
		private string strLabel1 = Resources.strDesignedBaseIsSetToBeIdenticalToTheTheoreticalBase;
		private string strLabel2 = Resources.strDesignedBaseIsSetToFollowRoadBedAndClosedDrainages;
		private string strLabel3 = Resources.strAllSelectablePointsWillBeHighlighted;
		
		/// <summary>
		/// Hidden placeholder that only reserves layout space. The constructor places the
		/// cross-section at its location and size, and the resize handler follows its anchored
		/// edges.
		/// </summary>
		private System.Windows.Forms.Panel m_pnlTunnelCrossSection;
		private System.Windows.Forms.GroupBox groupBoxBaseDesignMode;
		private System.Windows.Forms.RadioButton radioButtonModeDesign;
		private System.Windows.Forms.Label labelDefining;
		private System.Windows.Forms.RadioButton radioButtonModeRoadBed;
		private System.Windows.Forms.Button buttonRedesign;
		private System.Windows.Forms.RadioButton radioButtonModeUnderDrainage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public bool NewDesignedBase
		{
			set
			{
				m_bNewDesignedBase = value;
			}
			get
			{
				return m_bNewDesignedBase;
			}
		}

		public bool HasDesignedBaseChanged
		{
			get
			{
				return m_bDesignedBaseChanged;
			}
			set
			{
				m_bDesignedBaseChanged = value;
			}
		}

		/// <summary>
		/// Wraps the base class's initializing flag. SectionCtrlUpdated and the design-mode handler
		/// return early while it is true, so filling the controls from data is not handled as an
		/// edit.
		/// </summary>
		public bool FormInitializing
		{
			get
			{
				return m_bInitializing;
			}
			set
			{
				m_bInitializing = value;
			}
		}

		private BaseDesignedBase MyCopyDesignedBase
		{
			set
			{
				m_designedBase = value;
			}
			get
			{
				return m_designedBase;
			}
		}

        private BaseDesignedBase MyOriginalDesignedBase
        {
            set
            {
                m_originalDesignedBase = value;
            }
            get
            {
				return m_originalDesignedBase;
            }
        }

        private TunnelCrossSection MyTunnelCrossSection
        {
            set
            {
                m_TunnelCrossSection = value;
            }
            get
            {
                return m_TunnelCrossSection;
            }
        }

		public DesignedBaseForm()
		{
			// The UI culture is switched before InitializeComponent so that ApplyResources loads
			// texts for the culture named by NpEnviro. An empty name keeps the thread's culture,
			// and an invalid name is caught and ignored.
			string currentCultureName = NpEnviro.GetUICultureName();
			if (currentCultureName != "")
			{
				try
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(currentCultureName);
				}
				catch (Exception ex)
				{
					ex = null;
					// fall back on current culture
				}
			}

            m_ContextURLName = "Tunnel_DesignedBase.htm";

			FormInitializing = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            m_grpboxSection.Text = Resources.strDesignedBase;
            // InitializeComponent gave the inherited controls their own tab indexes. These are
            // reassigned so tabbing goes through the name and the chainages, then the mode group,
            // then the four buttons.
            MySectionCtrl.m_txtName.TabIndex = 0;
            MySectionCtrl.m_txtFromChainage.TabIndex = 1;
            MySectionCtrl.m_txtToChainage.TabIndex = 2;

            m_btnOK.TabIndex = 7;
            m_btnApply.TabIndex = 8;
            m_btnClose.TabIndex = 9;
            m_btnHelp.TabIndex = 10;

            // The cross-section is added as its own control on top of the hidden panel and takes
            // the panel's position and size, so the designer layout decides where the drawing
            // appears.
            m_TunnelCrossSection = new TunnelCrossSection(this);
            m_TunnelCrossSection.Location = m_pnlTunnelCrossSection.Location;
            m_TunnelCrossSection.Size = m_pnlTunnelCrossSection.Size;
            Controls.Add(m_TunnelCrossSection);

            // This is the only path by which the end of a design started by StartDesign comes back
            // to the form.
            EventHandler designBaseHandler = new EventHandler(DesignBaseUpdate);
            m_TunnelCrossSection.DesignBaseUpdate += designBaseHandler;

			FormInitializing = false;
            WikiHelpId = 150130;
		}

		/// <summary>
		/// On disposing it releases the designer components and the copy designed base; the
		/// original designed base is not disposed here.
		/// </summary>
		protected override void Dispose( Boolean disposing )
		{
			if (m_bAlreadyDisposed)
				return;

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if (MyCopyDesignedBase != null)
				{
					MyCopyDesignedBase.Dispose();
				}
			}

			base.Dispose( disposing );
			m_bAlreadyDisposed = true;
		}

		public new void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(true);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignedBaseForm));
            this.m_pnlTunnelCrossSection = new System.Windows.Forms.Panel();
            this.groupBoxBaseDesignMode = new System.Windows.Forms.GroupBox();
            this.buttonRedesign = new System.Windows.Forms.Button();
            this.radioButtonModeDesign = new System.Windows.Forms.RadioButton();
            this.radioButtonModeUnderDrainage = new System.Windows.Forms.RadioButton();
            this.radioButtonModeRoadBed = new System.Windows.Forms.RadioButton();
            this.labelDefining = new System.Windows.Forms.Label();
            this.m_grpboxSection.SuspendLayout();
            this.groupBoxBaseDesignMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SectionControl
            // 
            resources.ApplyResources(this.m_SectionControl, "m_SectionControl");
            this.m_SectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SectionControl.Dock = System.Windows.Forms.DockStyle.None;
            this.m_SectionControl.Location = new System.Drawing.Point(10, 18);
            this.m_SectionControl.Size = new System.Drawing.Size(355, 101);
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnOK.Location = new System.Drawing.Point(10, 341);
            this.m_btnOK.Size = new System.Drawing.Size(90, 26);
            this.m_btnOK.TabIndex = 2;
            // 
            // m_btnApply
            // 
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.m_btnApply.Location = new System.Drawing.Point(106, 341);
            this.m_btnApply.Size = new System.Drawing.Size(90, 26);
            this.m_btnApply.TabIndex = 3;
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnClose.Location = new System.Drawing.Point(202, 341);
            this.m_btnClose.Size = new System.Drawing.Size(90, 26);
            this.m_btnClose.TabIndex = 4;
            // 
            // m_grpboxSection
            // 
            resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
            this.m_grpboxSection.Location = new System.Drawing.Point(10, 9);
            this.m_grpboxSection.Size = new System.Drawing.Size(374, 123);
            this.m_grpboxSection.TabIndex = 0;
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnHelp.Location = new System.Drawing.Point(298, 341);
            this.m_btnHelp.Size = new System.Drawing.Size(90, 26);
            this.m_btnHelp.TabIndex = 5;
            // 
            // m_pnlTunnelCrossSection
            // 
            resources.ApplyResources(this.m_pnlTunnelCrossSection, "m_pnlTunnelCrossSection");
            this.m_pnlTunnelCrossSection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlTunnelCrossSection.Location = new System.Drawing.Point(394, 9);
            this.m_pnlTunnelCrossSection.Name = "m_pnlTunnelCrossSection";
            this.m_pnlTunnelCrossSection.Size = new System.Drawing.Size(414, 322);
            this.m_pnlTunnelCrossSection.TabIndex = 6;
            this.m_pnlTunnelCrossSection.Visible = false;
            // 
            // groupBoxBaseDesignMode
            // 
            resources.ApplyResources(this.groupBoxBaseDesignMode, "groupBoxBaseDesignMode");
            this.groupBoxBaseDesignMode.Controls.Add(this.buttonRedesign);
            this.groupBoxBaseDesignMode.Controls.Add(this.radioButtonModeDesign);
            this.groupBoxBaseDesignMode.Controls.Add(this.radioButtonModeUnderDrainage);
            this.groupBoxBaseDesignMode.Controls.Add(this.radioButtonModeRoadBed);
            this.groupBoxBaseDesignMode.Controls.Add(this.labelDefining);
            this.groupBoxBaseDesignMode.Location = new System.Drawing.Point(10, 138);
            this.groupBoxBaseDesignMode.Name = "groupBoxBaseDesignMode";
            this.groupBoxBaseDesignMode.Size = new System.Drawing.Size(374, 194);
            this.groupBoxBaseDesignMode.TabIndex = 1;
            this.groupBoxBaseDesignMode.TabStop = false;
            // 
            // buttonRedesign
            // 
            resources.ApplyResources(this.buttonRedesign, "buttonRedesign");
            this.buttonRedesign.Location = new System.Drawing.Point(288, 74);
            this.buttonRedesign.Name = "buttonRedesign";
            this.buttonRedesign.Size = new System.Drawing.Size(77, 26);
            this.buttonRedesign.TabIndex = 3;
            this.buttonRedesign.Click += new System.EventHandler(this.buttonRedesign_Click);
            // 
            // radioButtonModeDesign
            // 
            resources.ApplyResources(this.radioButtonModeDesign, "radioButtonModeDesign");
            this.radioButtonModeDesign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonModeDesign.Location = new System.Drawing.Point(10, 83);
            this.radioButtonModeDesign.Name = "radioButtonModeDesign";
            this.radioButtonModeDesign.Size = new System.Drawing.Size(278, 19);
            this.radioButtonModeDesign.TabIndex = 2;
            this.radioButtonModeDesign.CheckedChanged += new System.EventHandler(this.radioButtonModeDesign_CheckedChanged);
            // 
            // radioButtonModeUnderDrainage
            // 
            resources.ApplyResources(this.radioButtonModeUnderDrainage, "radioButtonModeUnderDrainage");
            this.radioButtonModeUnderDrainage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonModeUnderDrainage.Location = new System.Drawing.Point(10, 55);
            this.radioButtonModeUnderDrainage.Name = "radioButtonModeUnderDrainage";
            this.radioButtonModeUnderDrainage.Size = new System.Drawing.Size(326, 19);
            this.radioButtonModeUnderDrainage.TabIndex = 1;
            this.radioButtonModeUnderDrainage.CheckedChanged += new System.EventHandler(this.radioButtonModeUnderDrainage_CheckedChanged);
            // 
            // radioButtonModeRoadBed
            // 
            resources.ApplyResources(this.radioButtonModeRoadBed, "radioButtonModeRoadBed");
            this.radioButtonModeRoadBed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.radioButtonModeRoadBed.Location = new System.Drawing.Point(10, 28);
            this.radioButtonModeRoadBed.Name = "radioButtonModeRoadBed";
            this.radioButtonModeRoadBed.Size = new System.Drawing.Size(326, 18);
            this.radioButtonModeRoadBed.TabIndex = 0;
            this.radioButtonModeRoadBed.CheckedChanged += new System.EventHandler(this.radioButtonModeRoadBed_CheckedChanged);
            // 
            // labelDefining
            // 
            resources.ApplyResources(this.labelDefining, "labelDefining");
            this.labelDefining.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDefining.Enabled = false;
            this.labelDefining.Location = new System.Drawing.Point(10, 111);
            this.labelDefining.Name = "labelDefining";
            this.labelDefining.Size = new System.Drawing.Size(355, 74);
            this.labelDefining.TabIndex = 4;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(818, 375);
            this.Controls.Add(this.groupBoxBaseDesignMode);
            this.Controls.Add(this.m_pnlTunnelCrossSection);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(826, 415);
            this.Name = "DesignedBaseForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.VisibleChanged += new System.EventHandler(this.DesignedBaseForm_VisibleChanged);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DesignedBaseForm_Closing);
            this.Resize += new System.EventHandler(this.DesignedBaseForm_Resize);
            this.Controls.SetChildIndex(this.m_pnlTunnelCrossSection, 0);
            this.Controls.SetChildIndex(this.groupBoxBaseDesignMode, 0);
            this.Controls.SetChildIndex(this.m_grpboxSection, 0);
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_btnApply, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.Controls.SetChildIndex(this.m_btnHelp, 0);
            this.m_grpboxSection.ResumeLayout(false);
            this.groupBoxBaseDesignMode.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Ends an interactive design. The cross-section passes the outcome as a boxed bool in
		/// sender, so the cast fails for any other sender. The copy leaves design mode with that
		/// flag and redesign becomes available again. When the flag is false, the drawing strategy
		/// is rebuilt from CopyRefLine at the copy's start chainage before the image and the owner
		/// are refreshed.
		/// </summary>
		private void DesignBaseUpdate(object sender, EventArgs e)
		{
            int error = 0;
			bool bDesigned = (bool) sender;
			MyCopyDesignedBase.ExitBaseDesign(bDesigned);
			buttonRedesign.Enabled = true;
			if (bDesigned)
			{
				m_TunnelCrossSection.UpdateImage();
			}
			else
			{
                int error_record_position = 0;
				MyTunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(MyTunnelCrossSection, CopyRefLine, MyCopyDesignedBase.GetFromChainage(), error_record_position, ref error);
                if (error != 0)
                    TunnelProfileGeometry.ReportProfileCreationProblem(error);
				
				m_TunnelCrossSection.UpdateImage();
			
				Owner.Invalidate();
			}
		}

		/// <summary>
		/// Overlap is checked on CopyRefLine, using the copy designed base and the proposed
		/// chainage range.
		/// </summary>
		public override bool CheckOverlappingElement(double dFromChainage, double dToChainage)
		{
			return CopyRefLine.IsDesignedBaseOverlappingInRange(MyCopyDesignedBase, dFromChainage, dToChainage);
		}

		/// <summary>
		/// Runs after the base class has handled a change in the section control. Only in state
		/// MODIFIED are the name and chainages pushed into the copy and its description refreshed.
		/// Past the initializing guard, the controls and drawing are refreshed in every case.
		/// </summary>
		protected override void SectionCtrlUpdated(object sender, System.EventArgs e)
		{
			// Don't respond to events while initializing.
			if (m_bInitializing)
				return;

			base.SectionCtrlUpdated(sender, e);

			if (DialogState == DialogState_e.MODIFIED	)
			{
				MyCopyDesignedBase.SetName(MySectionCtrl.ElementName);
				MyCopyDesignedBase.SetFromChainage(MySectionCtrl.FromChainage);
				MyCopyDesignedBase.SetToChainage(MySectionCtrl.ToChainage);
				GeometricElement.ElementDescription = MyCopyDesignedBase.GetElementDescription();

			}
			SetStructureElementData();
		}

		/// <summary>
		/// Loads what the dialog shows and returns false when it cannot. Both ref lines must exist.
		/// A new element keeps the copy that CreateNewElement set; an existing one needs both
		/// designed bases found by the element's FromChainage. Structure exceptions not handled
		/// inside are shown in an ExceptionForm.
		/// </summary>
		private bool init()
		{
            int error = 0;

			try
			{
				m_bInitializing = true;

				if (CopyRefLine == null || OriginalRefLine == null)
				{
					string sMessage = Resources.strRefLineCanNotBeNull;
					MessageBox.Show(this, sMessage, Resources.strDesignedDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				try
				{
					// The inner tunnel profile is built at the element's start chainage. An error
					// code or a structure exception here is reported to the user, but loading goes
					// on.
					CopyRefLine.BuildInnerTunnelProfile(GeometricElement.FromChainage, ref error);
                    if (error != 0)
                        TunnelProfileGeometry.ReportProfileCreationProblem(error);
				}
				catch (IStructureExceptionWrapper ex)
				{
					string sMessage = ex.What() + Environment.NewLine + ex.Consequences() + Environment.NewLine + ex.Solution();
					MessageBox.Show(this, sMessage, Resources.strDesignedBaseDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					ex.Dispose();
				}

				if (!NewElement)
				{
					MyCopyDesignedBase = CopyRefLine.GetDesignedBase(GeometricElement.FromChainage);
					MyOriginalDesignedBase = OriginalRefLine.GetDesignedBase(GeometricElement.FromChainage);
					if (MyCopyDesignedBase == null || MyOriginalDesignedBase == null)
					{
						string sMessage = Resources.strDesignedBaseNotFound;
						MessageBox.Show(this, sMessage, Resources.strDesignedBaseDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}

				SetStructureElementData();

				m_bInitializing = false;

				MySectionCtrl.Invalidate();
				MySectionCtrl.Height = 77;
				Invalidate();

				return true;
			}
			catch (IStructureExceptionWrapper ex)
			{
				var exceptionForm = new PriveLiaClassLibrary.Forms.ExceptionForm();
				exceptionForm.SetException(ex);
				exceptionForm.ShowDialog();
				return false;
			}
		}

        // IModelessElementDialog
		public override bool CreateNewElement(CManagedStructuredElement structureElement, Structure structure, string createInfo)
		{
			// The element passed in must be the reference line (implementation CBaseRefLine);
			// otherwise false is returned. A new, unnamed designed base gets the line's number,
			// and GeometricElement becomes a CBaseDesignedBase descriptor that reuses the line's
			// interval, flags and descriptions.
			FormInitializing = true;

			m_SectionControl.UseInterval(false);

			if (structureElement.ImplementationName.Equals("CBaseRefLine") == false)
			{
				return false;
			}

			base.CreateNewElement(structureElement, structure, createInfo);

			if (CopyRefLine == null)
				return false;

			MyCopyDesignedBase = new BaseDesignedBase();
			MyCopyDesignedBase.SetName("");
			MyCopyDesignedBase.SetRefLineNo(CopyRefLine.GetRefLineNo());

			NewElement = true;
			GeometricElement = new CManagedStructuredElement(CopyRefLine, MyCopyDesignedBase.GetName(),
				"CBaseDesignedBase", MyCopyDesignedBase.GetFromChainage(), MyCopyDesignedBase.GetToChainage(),
				structureElement.RefLineNo, structureElement.Interval, structureElement.ElementFlags,
				structureElement.Description, structureElement.ElementDescription, 0);

            // If the line has an inner tunnel profile, the new base takes that profile's chainage
            // range; otherwise it keeps the range a new BaseDesignedBase starts with.
            var firstInnerTP = CopyRefLine.GetFirstInnerTunnelProfile();
			if (firstInnerTP != null)
			{
                GeometricElement.FromChainage = firstInnerTP.FromChainage;
                GeometricElement.ToChainage = firstInnerTP.ToChainage;
				MyCopyDesignedBase.SetFromChainage(GeometricElement.FromChainage);
				MyCopyDesignedBase.SetToChainage(GeometricElement.ToChainage);
			}

			// Designed bases already on the working copy are removed before the new one is added,
			// so while the dialog is open the copy line holds only this one.
			CopyRefLine.RemoveAllElementsOfType("CBaseDesignedBase", false);
			CopyRefLine.AddDesignedBase(MyCopyDesignedBase);			
			
			// NewElement is already true, so init keeps this copy instead of looking one up by
			// chainage.
			if (!init())
				return false;

			FormInitializing = false;			
			
			return true;
		}

		/// <summary>
		/// Accepts only an element of type CBaseDesignedBase. init then finds the copy and the
		/// original on the two lines by the element's start chainage.
		/// </summary>
		public override bool EditElement(CManagedStructuredElement structureElement, Structure structure, string createInfo)
		{
			FormInitializing = true;

			m_SectionControl.UseInterval(false);

			if (structureElement.ImplementationName.Equals("CBaseDesignedBase") == false)
			{
				return false;
			}

			base.EditElement(structureElement, structure, createInfo);

			if (CopyRefLine == null)
			{
				FormInitializing = false;
				return false;
			}

			NewElement = false;
			
			if (!init())
				return false;

			FormInitializing = false;
			return true;
		}

		/// <summary>
		/// Refreshes the controls and drawing from the copy. Setting a radio button's Checked to a
		/// new value raises its CheckedChanged handler. Problems creating the drawing strategy are
		/// reported but do not stop the refresh.
		/// </summary>
		protected override void SetStructureElementData()
		{
            int error = 0;
			base.SetStructureElementData();

			Text = Resources.strDesignedBase;

			SetBaseDesignMode(MyCopyDesignedBase.GetBaseDesignMode());

            int error_record_position = 0;
			MyTunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(MyTunnelCrossSection, CopyRefLine, MyCopyDesignedBase.GetFromChainage(), error_record_position, ref error);
            if (error != 0)
                TunnelProfileGeometry.ReportProfileCreationProblem(error);
			
			m_TunnelCrossSection.UpdateImage();
			
			Owner.Invalidate();
		}

		/// <summary>
		/// Commits edits only in state MODIFIED and marks the dialog SAVED when no step fails. A
		/// failed validation, add or update returns false before that point. Any exception is shown
		/// in a message box and also returns false.
		/// </summary>
		public override bool ApplyElementChanges()
		{
			try
			{
				if (DialogState == DialogState_e.MODIFIED)
				{
					MyCopyDesignedBase.SetName(GeometricElement.Name);
					MyCopyDesignedBase.SetFromChainage(GeometricElement.FromChainage);
					MyCopyDesignedBase.SetToChainage(GeometricElement.ToChainage);
					GeometricElement.ElementDescription = MyCopyDesignedBase.GetElementDescription();
					MyCopyDesignedBase.SetBaseDesignMode(GetBaseDesignMode());
					// An interactive design still running is ended with false, the same call
					// DesignBaseUpdate makes for a false result.
					if (MyTunnelCrossSection.BaseDesignStarted)
					{
						bool bDesigned = false;
						MyCopyDesignedBase.ExitBaseDesign(bDesigned);
						DialogState = DialogState_e.MODIFIED;
					}

					// A new element enters OriginalRefLine as a clone of the copy, so each line
					// holds its own instance. NewElement is cleared only after the add succeeds,
					// so a failed add is tried again on the next apply.
					if (NewElement)
					{
						MyOriginalDesignedBase = MyCopyDesignedBase.CloneElement();
						MyOriginalDesignedBase.DoNotFreeUnmanagedResources();

						if (!ValidateDesignedBaseProperties())
							return false;

						if (!OriginalRefLine.AddDesignedBase(MyOriginalDesignedBase))
						{
							string sMessage = Resources.strCouldNotAddDesignedBase;
							MessageBox.Show(this, sMessage, Resources.strOverlappingDesignedBase, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}
						NewElement = false;
					}
					else if (!ValidateDesignedBaseProperties() || !UpdateElement())
						return false;
					
					// init reloads both designed bases from the lines and redraws, so the form
					// shows what was stored; its result is not checked.
					init();
					base.ApplyElementChanges();
				}

				// Mark the dialog as saved.
				DialogState = DialogState_e.SAVED;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Exception caught when updating Designed Base: " + ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Mode 0 checks the road-bed button, 1 the under-drainage button and 2 the design button,
		/// each with its own label text. Redesign is enabled only for mode 2; any other value
		/// disables it and leaves the radios and label unchanged.
		/// </summary>
		private void SetBaseDesignMode(int iBaseDesignMode)
		//0 = obeying theoretical base and closings of underdrainage
		//1 = following roadbed and closings of underdrainage
		//2 = transforming the layers to a deformed plateform
		{

			buttonRedesign.Enabled = false;
			if (iBaseDesignMode == 0)
			{
				labelDefining.Text = strLabel1;
				radioButtonModeRoadBed.Checked = true;
			}
			else if (1 == iBaseDesignMode)
			{
				labelDefining.Text = strLabel2;
				radioButtonModeUnderDrainage.Checked = true;
			}
			else if (2 == iBaseDesignMode)
			{
				labelDefining.Text = strLabel3;
				radioButtonModeDesign.Checked = true;
				buttonRedesign.Enabled = true;
			}
		}

		/// <summary>
		/// Inverse of SetBaseDesignMode: road-bed gives 0, under-drainage gives 1, design gives 2.
		/// With no button checked it returns 0.
		/// </summary>
		private int GetBaseDesignMode()
		{
			int iBaseDesignMode = 0;

			if (radioButtonModeRoadBed.Checked)
				iBaseDesignMode = 0;
			else if (radioButtonModeUnderDrainage.Checked)
				iBaseDesignMode = 1;
			else if (radioButtonModeDesign.Checked)
				iBaseDesignMode = 2;

			return iBaseDesignMode;
		}

        private void DesignedBaseForm_Paint(object sender, PaintEventArgs e)
        {
			if (FormInitializing)
				return;
            MyTunnelCrossSection.Refresh();
        }

		/// <summary>
		/// CheckedChanged also fires on the button that becomes unchecked, so only the newly
		/// checked one acts. Mode 0 is stored in the copy at once, redesign is disabled and the
		/// drawing is rebuilt.
		/// </summary>
		private void radioButtonModeRoadBed_CheckedChanged(object sender, System.EventArgs e)
		{
            int error = 0;
			RadioButton radioButton = (RadioButton) sender;
			if (radioButton.Checked)
			{
				DialogState = DialogState_e.MODIFIED;
				labelDefining.Text = strLabel1;
				MyCopyDesignedBase.SetBaseDesignMode(GetBaseDesignMode());
				buttonRedesign.Enabled = false;
                int error_record_position = 0;
				MyTunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(MyTunnelCrossSection, CopyRefLine, MyCopyDesignedBase.GetFromChainage(), error_record_position, ref error);
                if (error != 0)
                    TunnelProfileGeometry.ReportProfileCreationProblem(error);
				
				m_TunnelCrossSection.UpdateImage();
			}
		}

		/// <summary>
		/// Same steps as the road-bed handler, storing mode 1.
		/// </summary>
		private void radioButtonModeUnderDrainage_CheckedChanged(object sender, System.EventArgs e)
		{
            int error = 0;
			RadioButton radioButton = (RadioButton) sender;
			if (radioButton.Checked)
			{
				DialogState = DialogState_e.MODIFIED;
				labelDefining.Text = strLabel2;
				MyCopyDesignedBase.SetBaseDesignMode(GetBaseDesignMode());
				buttonRedesign.Enabled = false;
                int error_record_position = 0;
				MyTunnelCrossSection.MyDrawingStrategy = CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(MyTunnelCrossSection, CopyRefLine, MyCopyDesignedBase.GetFromChainage(), error_record_position, ref error);
                if (error != 0)
                    TunnelProfileGeometry.ReportProfileCreationProblem(error);
				
				m_TunnelCrossSection.UpdateImage();
			}
		}

		/// <summary>
		/// Mode 2 needs a perimeter at the element's start chainage and a Yes from the user, and
		/// only then is it stored in the copy. If the perimeter is missing or the answer is No, the
		/// button is unchecked and SetBaseDesignMode rechecks the button for the mode the copy
		/// still holds.
		/// </summary>
		private void radioButtonModeDesign_CheckedChanged(object sender, System.EventArgs e)
		{
			// Don't respond to events while initializing.
			if (FormInitializing)
				return;

			RadioButton radioButton = (RadioButton) sender;
			if (radioButton.Checked)
			{
				IBasePerimeterWrapper iPerimeter = CopyRefLine.GetPerimeter(GeometricElement.FromChainage);
				if (iPerimeter == null)
				{
					string sMessage = Resources.strPerimeterNotDefinedForThisChainage;
					MessageBox.Show(this, sMessage, Resources.strDesignedBaseDialogError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					radioButton.Checked = false;
					SetBaseDesignMode(MyCopyDesignedBase.GetBaseDesignMode());
					m_TunnelCrossSection.UpdateImage();
					Owner.Invalidate();
				}
				else
				{
					DialogState = DialogState_e.MODIFIED;
					labelDefining.Text = strLabel3;
					DialogResult nResult = DialogResult.None;
					nResult = MessageBox.Show(Resources.strStartBaseDesign, Resources.strPriveLia, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (nResult == DialogResult.Yes)
					{
						MyCopyDesignedBase.SetBaseDesignMode(GetBaseDesignMode());
						StartDesign();
					}
					else
					{
						radioButton.Checked = false;
						SetBaseDesignMode(MyCopyDesignedBase.GetBaseDesignMode());
						m_TunnelCrossSection.UpdateImage();
						Owner.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Starts design again on the current copy. The button is enabled by SetBaseDesignMode in
		/// mode 2 and again when a design ends.
		/// </summary>
		private void buttonRedesign_Click(object sender, EventArgs e)
		{
			DialogState = DialogState_e.MODIFIED;
			StartDesign();
		}

		/// <summary>
		/// Hands the copy to the cross-section and starts design against a RefLine built on
		/// OriginalRefLine's native pointer, marked so it does not free that native data. A result
		/// of -4 only adds a warning. GetDesignMode then decides BaseDesignStarted, which
		/// ApplyElementChanges reads.
		/// </summary>
		private void StartDesign()
		{
			m_TunnelCrossSection.DesignedBase = MyCopyDesignedBase;
			RefLine aRefLine = new RefLine(OriginalRefLine.BaseNativeIP);
			aRefLine.DoNotFreeUnmanagedResources();
			if (MyCopyDesignedBase.InitBaseDesign(aRefLine) == -4)
			{
				string sMessage = Resources.strTheCurrentRoadModelDoesNotHaveATheoreticalBase;
				string sTitle = Resources.strNoTheoreticalBase;
				MessageBox.Show(sMessage, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			Owner.Invalidate();

			if (!MyCopyDesignedBase.GetDesignMode())
			{
				string sMessage = Resources.strUnableToStartRedesignApplyChangesFirst;
				string sTitle = Resources.strFailedToUpdateDesignedBase;
				MessageBox.Show(this, sMessage, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_TunnelCrossSection.BaseDesignStarted = false;
			}
			else
				m_TunnelCrossSection.BaseDesignStarted = true;
			
			m_TunnelCrossSection.UpdateImage();
		}

		/// <summary>
		/// Validates the copy against OriginalRefLine. On failure the returned message is decoded,
		/// shown under a heading text, and the owner is refreshed before returning false.
		/// </summary>
		private bool ValidateDesignedBaseProperties()
		{
			string sMessage = "";

			if (!OriginalRefLine.ValidateDesignedBaseProperties(MyCopyDesignedBase, ref sMessage))
			{
				sMessage = TunnelConstructionMessages.MessageFormatDecode(sMessage);
				sMessage = Resources.strTheDesignedBaseHasInvalidProperties + Environment.NewLine + sMessage;
				MessageBox.Show(this, sMessage, Resources.strDesignedBaseError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				UpdateOwner();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Updates the refLine.
		/// </summary>
		/// <returns></returns>
		protected bool UpdateElement()
		{
			// Hands the original and the copy to OriginalRefLine. On failure the line's message is
			// shown. On success the original is marked not to free its unmanaged resources.
			string sMessage = "";

			if (!OriginalRefLine.UpdateDesignedBase(MyOriginalDesignedBase, MyCopyDesignedBase, ref sMessage))
			{
				MessageBox.Show(this, sMessage, Resources.strFailedToUpdateDesignedBase, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			MyOriginalDesignedBase.DoNotFreeUnmanagedResources();
			return true;
		}

        /// <summary>
        /// The cross-section stretches to the panel's right and bottom edges, and the mode group
        /// grows by the same change in height. Example: the panel bottom starts at 9 + 322 = 331
        /// with the view top at 9. If the form grows 40 px, the bottom becomes 371, the view height
        /// goes from 322 to 362, and the group goes from 194 to 234.
        /// </summary>
        private void DesignedBaseForm_Resize(object sender, EventArgs e)
        {
            int nDeltaHeight = 0;
            if (m_TunnelCrossSection != null)
            {
                int nNewWidth = m_pnlTunnelCrossSection.Right - m_TunnelCrossSection.Left;
                int nNewHeight = m_pnlTunnelCrossSection.Bottom - m_TunnelCrossSection.Top;
                nDeltaHeight = nNewHeight - m_TunnelCrossSection.Height;

                m_TunnelCrossSection.Width = nNewWidth;
                m_TunnelCrossSection.Height = nNewHeight;
            }
            if (groupBoxBaseDesignMode != null)
            {
                int nNewHeight = groupBoxBaseDesignMode.Height + nDeltaHeight;
                groupBoxBaseDesignMode.Height = nNewHeight;
            }
        }

		/// <summary>
		/// The cross-section is told that its parent is closing, both here and when the form is
		/// hidden.
		/// </summary>
		private void DesignedBaseForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			m_TunnelCrossSection.ParentClosing();
		}

		private void DesignedBaseForm_VisibleChanged(object sender, EventArgs e)
		{
			if (!Visible)
				m_TunnelCrossSection.ParentClosing();
		}		
	}
}
/// @}
