/*
 * Edits one tunnel bolt group: where its axis sits in the cross section (five offset or angle
 * definitions), the bolt direction, the rock and free end reference surfaces with their distances,
 * and the individual bolts, while a cross-section control redraws the result. All edits go to
 * CopyBoltGroup on CopyRefLine. OriginalRefLine changes only in ApplyElementChanges, which adds a
 * clone for a new group or calls UpdateElement for an existing one. After the constructor,
 * CreateNewElement or EditElement must run; both end in init, which loads the groups and fills the
 * controls. While m_bInitializing is set, most control handlers return early, so filling controls
 * from code is not taken as user input.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Syncfusion.Windows.Forms.Grid;


namespace PriveLia.Forms
{
	/// <summary>
	/// Summary description for BoltForm.
	/// </summary>
	public class BoltForm : PriveLiaClassLibrary.Forms.CGeometricElementBaseForm, System.IDisposable
	{

		// Defines how the bolt orientation in the tunnel use case are defined
		private struct LocalizationDefinitons_t
		{
			/// <summary>
			/// Text shown in the localization combo for this definition.
			/// </summary>
			public string m_sLocalizationDefinitionsString;
			public structure.BoltDefinitionsTypes.BoltLocalizationType_e m_type_e;
			/// <summary>
			/// Explanation of the offset's sign and meaning, shown in the label beside the offset
			/// box when this definition is selected.
			/// </summary>
			public string m_sOffsetExplenationString;
			/// <summary>
			/// Last offset entered for this definition. It is kept per entry so that switching
			/// definitions in the combo brings back the value typed for each one instead of reusing
			/// a single number.
			/// </summary>
			public double m_dOffset;
			public LocalizationDefinitons_t(string sLocDefString,structure.BoltDefinitionsTypes.BoltLocalizationType_e type,string sOffSetExpls,double dOffset)
			{
				m_sLocalizationDefinitionsString = sLocDefString;
				m_type_e = type;
				m_sOffsetExplenationString = sOffSetExpls;
				m_dOffset = dOffset;
			}
		}
		/// <summary>
		/// Five entries filled in the constructor. Their order is the combo order, and
		/// SetStructureElementData picks an entry by the bolt group's localization type cast to int
		/// minus one, so this order must match the enum's numbering.
		/// </summary>
		private LocalizationDefinitons_t[] m_LocalizationDefinedByArray;
		
		// Defines how the bolt direction are defined,
		private struct BoltDirection_t
		{
			public string m_string;
			public structure.BoltDefinitionsTypes.BoltDirectionType_e m_type_e;
			public BoltDirection_t(string s,structure.BoltDefinitionsTypes.BoltDirectionType_e type)
			{
				m_string = s;
				m_type_e = type;
			}
		}
		/// <summary>
		/// Four entries in direction combo order. The selected index picks the type written to the
		/// bolt group, and SetStructureElementData maps back with the direction type cast to int
		/// minus one.
		/// </summary>
		private BoltDirection_t[] m_BoltDirectionArray;

		// data for drawing the localisation definition
		Source.IBoltLocalizationDefLine m_BoltLocalizationDefLine;

		// the cross section of the tunnel
		private PriveLiaClassLibrary.Controls.TunnelCrossSection m_TunnelCrossSection = null;
		/// <summary>
		/// The drawing control created in the constructor. The handlers show the current edit by
		/// changing its DrawAttributes, RefLine and CurrentChainageNo.
		/// </summary>
		private PriveLiaClassLibrary.Controls.TunnelCrossSection TunnelCrossSection
		{
			get{ return m_TunnelCrossSection; }
			set { m_TunnelCrossSection = value; }
		}
	
		// the copied version of the bolt group
		private structure.BaseBoltGroup m_CopyBoltGroup;
		/// <summary>
		/// Working copy edited by every handler. It belongs to CopyRefLine and is disposed with the
		/// form, so no edit reaches the original reference line before ApplyElementChanges.
		/// </summary>
		private structure.BaseBoltGroup CopyBoltGroup
		{
			get{ return m_CopyBoltGroup; }
			set { m_CopyBoltGroup = value; }
		}
		
		// the current version of the bolt group
		private structure.BaseBoltGroup m_OriginalBoltGroup;
		/// <summary>
		/// The matching group in OriginalRefLine. It is null for a new group until the first apply
		/// adds a clone, and init reloads it after each apply.
		/// </summary>
		private structure.BaseBoltGroup OriginalBoltGroup
		{
			get{ return m_OriginalBoltGroup; }
			set { m_OriginalBoltGroup = value; }
		}
		/// <summary>
		/// Read-only views. The arrays are created once in the constructor; afterwards only the
		/// stored offsets in their entries change.
		/// </summary>
		private LocalizationDefinitons_t[] LocalizationDefinedByArray
		{
			get{ return m_LocalizationDefinedByArray; }
		}
		private BoltDirection_t[] BoltDirectionArray
		{
			get{ return m_BoltDirectionArray; }
		}

		// controls
		protected Syncfusion.Windows.Forms.Grid.GridControl m_gridBoltGroup;
		private System.Windows.Forms.Panel m_pnlDummy1;
		private System.Windows.Forms.Panel m_pnldummy2;
		private System.Windows.Forms.Panel m_pnlDummy3;
		private System.Windows.Forms.ComboBox m_cmbLocalizationDefinitions;
		private System.Windows.Forms.Label m_lblLocalizationDescription;
		private PriveLiaClassLibrary.Controls.CNumberTextBox m_txtLocalizationDescription;
		private System.Windows.Forms.GroupBox m_grpLocalizationDefinitions;
		private System.Windows.Forms.GroupBox m_grpBoltDirection;
		private System.Windows.Forms.GroupBox m_grpBoltGroup;
		private System.Windows.Forms.Button m_btnNewBolt;
		private System.Windows.Forms.Button m_btnBoltDelete;
		private System.Windows.Forms.Label m_lblBoltGroupNo;
		private System.Windows.Forms.TextBox m_txtBoltGroupNo;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private PriveLiaClassLibrary.Controls.BoltEndDescription m_ctrlRockEnd;
		private PriveLiaClassLibrary.Controls.BoltEndDescription m_ctrlFreeEnd;
		private System.Windows.Forms.ComboBox m_cmbBoltDirection;
		private System.Windows.Forms.Panel m_pnlTunnelControl;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.IContainer components;

		// Event handler for changes in the two ends of the bolt
		// Clarifications are in the controls 
		public void BoltendDescriptionChanged(System.Object sender,System.EventArgs e)
		{
			// Handles a change in either bolt end control. The sender tells which end changed, and
			// only that end's reference line is rebuilt, or rolled back when the direction turns
			// out invalid.
			int iError = 0;
			// Setting the end controls from SetStructureElementData raises this event too, so it
			// is ignored during initialization.
			if (m_bInitializing) 
				return;
			try 
			{
				
				
				// to be able to reset them
				bool bRet=false;
				// record the old values
				double dOldRockEndRefSurfDist = CopyBoltGroup.GetRockEndDistanceFromReferenceSurface();
				// Both ends and both surfaces are saved even though only one control fired. The
				// next lines write both controls' values into the copy, and a failed validation
				// has to undo all four.
				double dOldFreeEndRefSurfDist = CopyBoltGroup.GetFreeEndDistanceFromReferenceSurface();

				structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e oldFreeEndRefSurface =CopyBoltGroup.GetBoltFreeEndReferenceSurface();
				structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e oldRockEndRefSurface =CopyBoltGroup.GetBoltRockEndReferenceSurface();

				// Set the new description and check them for test
				double dRockEndRefSurfDist = m_ctrlRockEnd.DistanceFromReferenceSurface;
				CopyBoltGroup.SetRockEndDistanceFromReferenceSurface(dRockEndRefSurfDist);
				CopyBoltGroup.SetBoltRockEndReferenceSurface(m_ctrlRockEnd.MyReferenceSurface);
				double dFreeEndRefSurfDist = m_ctrlFreeEnd.DistanceFromReferenceSurface;
				CopyBoltGroup.SetFreeEndDistanceFromReferenceSurface(dFreeEndRefSurfDist);
				CopyBoltGroup.SetBoltFreeEndReferenceSurface(m_ctrlFreeEnd.MyReferenceSurface);
				// Validation runs against OriginalRefLine with the new values already on the copy.
				// On failure the four old values are put back and the controls are refilled from
				// the copy.
				if (!ValidateBoltGroupProperties())
				{
					// Set them back agen for display
					CopyBoltGroup.SetRockEndDistanceFromReferenceSurface(dOldRockEndRefSurfDist);
					CopyBoltGroup.SetFreeEndDistanceFromReferenceSurface(dOldFreeEndRefSurfDist);
					CopyBoltGroup.SetBoltFreeEndReferenceSurface(oldFreeEndRefSurface);
					CopyBoltGroup.SetBoltRockEndReferenceSurface(oldRockEndRefSurface);
					Invalidate();
					// The flag is raised around SetStructureElementData so that refilling the end
					// controls does not fire this handler again and recurse.
					m_bInitializing = true;
					SetStructureElementData();
					m_bInitializing = false;
					return;
				}
				

                // Build new reference surface line
				if (sender==m_ctrlRockEnd)
				{
					// The first argument of SetBoltGroupReferenceSurfacePolyLine is 0 for the rock
					// end here and 1 for the free end below. The polyline is built on the copy
					// reference line at the element's from chainage, from either the inner tunnel
					// profile or the perimeter.
					switch (m_ctrlRockEnd.MyReferenceSurface)
					{
						case structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF:
							bRet = CopyRefLine.SetBoltGroupReferenceSurfacePolyLine(0,(int)CopyBoltGroup.GetGroupNo(),
								CopyBoltGroup,
								CopyRefLine.GetInnerTunnelProfilePtr(GeometricElement.FromChainage));
							break; 
						case structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_PERIMETER:
							bRet = CopyRefLine.SetBoltGroupReferenceSurfacePolyLine(0,(int)CopyBoltGroup.GetGroupNo(),
									 CopyBoltGroup,
									 CopyRefLine.GetPerimeter(GeometricElement.FromChainage));
							break;
						case structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_SPECIFIED_DIST_FROM_INNERTUNLPROF:
							// For a specified distance from the inner profile, the surface stored
							// on the copy is switched to the inner profile itself, and the line is
							// built on that profile.
							CopyBoltGroup.SetBoltRockEndReferenceSurface(structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF);
							bRet = CopyRefLine.SetBoltGroupReferenceSurfacePolyLine(0,(int)CopyBoltGroup.GetGroupNo(),
									 CopyBoltGroup,
									 CopyRefLine.GetInnerTunnelProfilePtr(GeometricElement.FromChainage));
							break;
					}
				}
				else if (sender==m_ctrlFreeEnd)
				{
					switch (m_ctrlFreeEnd.MyReferenceSurface)
					{
						case structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF:
							bRet = CopyRefLine.SetBoltGroupReferenceSurfacePolyLine(1,(int)CopyBoltGroup.GetGroupNo(),
									 CopyBoltGroup,
									 CopyRefLine.GetInnerTunnelProfilePtr(GeometricElement.FromChainage));
							break; 
						case structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_PERIMETER:
							bRet = CopyRefLine.SetBoltGroupReferenceSurfacePolyLine(1,(int)CopyBoltGroup.GetGroupNo(),
									 CopyBoltGroup,
									 CopyRefLine.GetPerimeter(GeometricElement.FromChainage));
							break;
						case structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_SPECIFIED_DIST_FROM_INNERTUNLPROF:
							CopyBoltGroup.SetBoltFreeEndReferenceSurface(structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF);
							bRet = CopyRefLine.SetBoltGroupReferenceSurfacePolyLine(1,(int)CopyBoltGroup.GetGroupNo(),
									 CopyBoltGroup,
									 CopyRefLine.GetInnerTunnelProfilePtr(GeometricElement.FromChainage));
							break;
					}
				}

				// The inner tunnel profile is rebuilt after the surface line changes. A nonzero
				// iError is only reported, and processing continues.
				CopyRefLine.BuildInnerTunnelProfile(GeometricElement.FromChainage,ref iError);
				if (iError!=0)
					TunnelProfileGeometry.ReportProfileCreationProblem(iError);

				// Check if bolt coordinates are valid
				if (!CopyRefLine.CheckBoltDirection(CopyBoltGroup))
				{
					// Restore
					if (sender==m_ctrlFreeEnd)
					{
						// Only the end that fired the event is restored, in both the copy and its
						// control, so a valid change to the other end is kept.
						CopyBoltGroup.SetBoltFreeEndReferenceSurface(oldFreeEndRefSurface);
						CopyBoltGroup.SetFreeEndDistanceFromReferenceSurface(
							dOldFreeEndRefSurfDist);
						m_ctrlFreeEnd.MyReferenceSurface = CopyBoltGroup.GetBoltFreeEndReferenceSurface();
						m_ctrlFreeEnd.MyReferenceSurfaceDistance = dOldFreeEndRefSurfDist;
					}
					else if (sender == m_ctrlRockEnd)
					{
						CopyBoltGroup.SetBoltRockEndReferenceSurface(oldRockEndRefSurface);
						CopyBoltGroup.SetRockEndDistanceFromReferenceSurface(
							dOldRockEndRefSurfDist);
						m_ctrlRockEnd.MyReferenceSurface = CopyBoltGroup.GetBoltRockEndReferenceSurface();
						m_ctrlRockEnd.MyReferenceSurfaceDistance = dOldRockEndRefSurfDist;
					}
					// The warning is built from two resource strings joined by a line break.
					// DialogState is not changed on this path.
					string ss = Properties.Resources.strTheBoltDirectionIsNotValid +
						Environment.NewLine + Properties.Resources.strTheRockBoltEndIsLocatedInwards;
					MessageBox.Show(this, ss, 
						Properties.Resources.strInvalidBoltDirection, 
						MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					Invalidate();
					return;
				}

				// Building the reference surface is done
				DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
				// Refills the controls from the copy, so the end controls show what the copy
				// actually stores, including the inner profile substitution above.
				SetStructureElementData();
				UpdateDrawingStrategy();
				Invalidate();
			}
			
			catch(structure.IStructureExceptionWrapper)
			{
				
				// Exceptions from the structure layer are shown in the library's exception form.
				// Any other exception ends in a message box with its stack trace.
				PriveLiaClassLibrary.Forms.ExceptionForm ex = new PriveLiaClassLibrary.Forms.ExceptionForm();
				ex.ShowDialog();
			}
			catch (System.Exception ex) 
			{
				MessageBox.Show(this,"Exception caught in BoltForm->" + ex.Message + Environment.NewLine + ex.StackTrace
					,"Exception caught",MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Lets Dispose(bool) run its cleanup at most once, since both the new Dispose() and the
		/// base form's Dispose path call it.
		/// </summary>
		bool m_bAlreadyDisposed=false;
		/// <summary>
		/// Order matters here. The UI culture is set before InitializeComponent because
		/// ApplyResources reads CurrentUICulture, and the end controls and cross section must exist
		/// before SetPositionsAndSizes uses their sizes.
		/// </summary>
		public BoltForm()
		{

			// changes the culture... 
			string str = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
			// An empty culture name keeps the thread's current UI culture. An unknown name throws
			// in the CultureInfo constructor, and that exception is swallowed below.
			if (str!="")
			{
				try
				{
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(str);
				}
				catch (System.Exception)
				{ 
					// keep the current culture
				}
			}
			// changes the culture...

			// Url for the help page
			m_ContextURLName = "Tunnel_Bolts.htm";

			InitializeComponent();
			
			// Set correct sizes for columns and rows
			int iTmpWidth= m_gridBoltGroup.Width;
			// Column widths are integer percentages of the grid width, multiplied before dividing
			// so small widths keep precision. A width of 172 gives 34, 51 and 51 pixels.
			m_gridBoltGroup.ColWidths[0] = iTmpWidth * 20 / 100;
			m_gridBoltGroup.ColWidths[1] = iTmpWidth * 30 / 100;
			m_gridBoltGroup.ColWidths[2] = iTmpWidth * 30 / 100;

			// Move the bolt group ID to the same group as the common controls 

			m_grpboxSection.Controls.Remove(m_lblBoltGroupNo);
			m_grpboxSection.Controls.Remove(m_txtBoltGroupNo);
			// The group number label and box are moved out of the section group box into the
			// section control, so they line up with the name and chainage fields.
			MySectionCtrl.Controls.AddRange(new System.Windows.Forms.Control[]{
																				  m_lblBoltGroupNo,
																				  m_txtBoltGroupNo});
			MySectionCtrl.Size = new Size(m_grpboxSection.Width-16,m_grpboxSection.Height);


			m_txtLocalizationDescription.InvalidFormatEvent += new PriveLiaClassLibrary.Controls.CNumberTextBox.TextBoxInvalidFormatDelegate(this.InvalidLocalizationDescription);
			// rearrange the positions when moving the elements
			m_lblBoltGroupNo.Location = new System.Drawing.Point(MySectionCtrl.m_lblName.Location.X,MySectionCtrl.m_lblName.Location.Y);
			// Lays the row out left to right: the number label goes where the name label was, then
			// the number box, then the name label 8 pixels further on, then the name box.
			m_txtBoltGroupNo.Location = new System.Drawing.Point(m_lblBoltGroupNo.Location.X + m_lblBoltGroupNo.Width,m_lblBoltGroupNo.Location.Y);
			MySectionCtrl.m_lblName.Location = new System.Drawing.Point(m_txtBoltGroupNo.Location.X + m_txtBoltGroupNo.Width + 8,m_txtBoltGroupNo.Location.Y);
			MySectionCtrl.m_txtName.Location = new System.Drawing.Point(MySectionCtrl.m_lblName.Location.X + MySectionCtrl.m_lblName.Width,MySectionCtrl.m_lblName.Location.Y);
			// Stretches the name box so its right edge meets the from-chainage box's right edge:
			// width = from-chainage left + from-chainage width − name-box left.
			MySectionCtrl.m_txtName.Width = MySectionCtrl.m_txtFromChainage.Size.Width + MySectionCtrl.m_txtFromChainage.Location.X - MySectionCtrl.m_txtName.Location.X;


			// Add the bolt dialogs
			m_ctrlRockEnd = new PriveLiaClassLibrary.Controls.BoltEndDescription();
			// The two end controls are built here in code, not in InitializeComponent. Each gets
			// its invalid-format callback and is added to the form's own Controls rather than to a
			// group box.
			this.m_ctrlRockEnd.BoltEndType = default(structure.BoltDefinitionsTypes.BoltEndType_e);
			this.m_ctrlRockEnd.HasChanged = true;
			this.m_ctrlRockEnd.Location = new System.Drawing.Point(8, 300);
			this.m_ctrlRockEnd.MyBoltGroup = null;
			this.m_ctrlRockEnd.MyReferenceSurface = structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF;
			this.m_ctrlRockEnd.MyReferenceSurfaceDistance = 0;
			this.m_ctrlRockEnd.Size = new System.Drawing.Size(400, 72);
			this.m_ctrlRockEnd.TabIndex = 4;
			Controls.Add(m_ctrlRockEnd);
			m_ctrlRockEnd.m_txtDistanceFromRefSurface.InvalidFormatEvent += new PriveLiaClassLibrary.Controls.CNumberTextBox.TextBoxInvalidFormatDelegate(this.InvalidRockEndDistanceFormat);

			m_ctrlFreeEnd = new PriveLiaClassLibrary.Controls.BoltEndDescription();
			this.m_ctrlFreeEnd.BoltEndType = default(structure.BoltDefinitionsTypes.BoltEndType_e);
			this.m_ctrlFreeEnd.HasChanged = true;
			this.m_ctrlFreeEnd.Location = new System.Drawing.Point(8, 374);
			this.m_ctrlFreeEnd.MyBoltGroup = null;
			this.m_ctrlFreeEnd.MyReferenceSurface = structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF;
			this.m_ctrlFreeEnd.MyReferenceSurfaceDistance = 0;
			this.m_ctrlFreeEnd.Name = "m_ctrlFreeEnd";
			this.m_ctrlFreeEnd.Size = new System.Drawing.Size(400, 72);
			this.m_ctrlFreeEnd.TabIndex = 5;
			m_ctrlFreeEnd.m_txtDistanceFromRefSurface.InvalidFormatEvent += new PriveLiaClassLibrary.Controls.CNumberTextBox.TextBoxInvalidFormatDelegate(this.InvalidFreeEndDistanceFormat);
			Controls.Add(m_ctrlFreeEnd);
			m_grpboxSection.Text = Properties.Resources.strBoltGroup;

			MySectionCtrl.UseInterval(true);

			// Add the tunnel profile
			TunnelCrossSection = new PriveLiaClassLibrary.Controls.TunnelCrossSection(this);
			// The cross section takes the bounds of m_pnlTunnelControl, which the designer
			// settings keep hidden. SetPositionsAndSizes later overrides these bounds.
			TunnelCrossSection.Location = m_pnlTunnelControl.Location;
			TunnelCrossSection.Size = new System.Drawing.Size(m_pnlTunnelControl.Width,m_pnlTunnelControl.Height);
			Controls.Add(TunnelCrossSection);


			// add the different ways to calculate the bolt group position in the tunnel cross section
			m_LocalizationDefinedByArray = new LocalizationDefinitons_t[5]{
																		   new LocalizationDefinitons_t(
																		   Properties.Resources.strHorizontalOffsetFromVerticalAxisAtRoadReferencePoint,
																		   structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISHOROFFSETVERTAXISATROADREF,
																		   Properties.Resources.strHorizontalOffsetPositiveValueToTheRight,0),
																		   new LocalizationDefinitons_t(
																		   Properties.Resources.strOffsetFromNormalAxisAtRoadReferencePoint,
																		   structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISOFFSETFROMNORMAXISATROADREF,
																		   Properties.Resources.strHorizontalOffsetPositiveValueToTheRight,0),
																		   new LocalizationDefinitons_t(
																		   Properties.Resources.strOffsetFromTunnelSymmetryAxis,
																		   structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISOFFSETFROMSYMMAXIS,
																		   Properties.Resources.strHorizontalOffsetPositiveValueToTheRight,0),
																		   new LocalizationDefinitons_t(
																		   Properties.Resources.strAngleFromVerticalAxisAtRoadReferencePoint,
																		   structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISANGLEFROMVERTAXISATROADREF,
																		   Properties.Resources.strRotationAnglePositiveValueClockwise,0),
																		   new LocalizationDefinitons_t(
																		   Properties.Resources.strAngleFromVerticalAxisAtArcCentrePoint,
																		   structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISANGLEFROMVERTAXISATARCCENTREPOINT,
																		   Properties.Resources.strRotationAnglePositiveValueClockwise,0)};
			// The combo is filled in array order, so anywhere else in the form a combo index can
			// be used directly as an array index.
			for(int i=0;i<LocalizationDefinedByArray.Length;i++)
			{
				m_cmbLocalizationDefinitions.Items.Add(LocalizationDefinedByArray[i].m_sLocalizationDefinitionsString);
				
			}
			m_cmbLocalizationDefinitions.SelectedIndex=0;

			// The different bolt directions
			m_BoltDirectionArray = new BoltDirection_t[4] {
															  new BoltDirection_t(Properties.Resources.strVertical, structure.BoltDefinitionsTypes.BoltDirectionType_e.BT_BOLT_VERTICAL),
															  new BoltDirection_t(Properties.Resources.strHorizontal, structure.BoltDefinitionsTypes.BoltDirectionType_e.BT_BOLT_HORIZONTAL),
															  new BoltDirection_t(Properties.Resources.strFollowsTunnelRotation, structure.BoltDefinitionsTypes.BoltDirectionType_e.BT_BOLT_ANGLEFOLLOWSTUNLPROF),
															  new BoltDirection_t(Properties.Resources.strNormalToTunnelSurface, structure.BoltDefinitionsTypes.BoltDirectionType_e.BT_BOLT_NORMALTOPOINT)};
			// The same index equality holds between the direction combo and BoltDirectionArray.
			for(int i=0;i<BoltDirectionArray.Length;i++)
			{
				m_cmbBoltDirection.Items.Add(BoltDirectionArray[i].m_string);				
			}
			m_cmbBoltDirection.SelectedIndex=0;

			m_ctrlRockEnd.BoltEndType =  structure.BoltDefinitionsTypes.BoltEndType_e.BT_BOLT_ROCK_END;
			m_ctrlFreeEnd.BoltEndType =  structure.BoltDefinitionsTypes.BoltEndType_e.BT_BOLT_FREE_END;
			// Both end controls share one handler, and BoltendDescriptionChanged tells them apart
			// by sender.
			this.m_ctrlRockEnd.BoltEndDescriptionChanged += new PriveLiaClassLibrary.Controls.BoltEndDescription.BoltEndDescriptionChangedHandler(this.BoltendDescriptionChanged);
			this.m_ctrlFreeEnd.BoltEndDescriptionChanged += new PriveLiaClassLibrary.Controls.BoltEndDescription.BoltEndDescriptionChangedHandler(this.BoltendDescriptionChanged);

			// sets tab indexes to the controls
			m_txtBoltGroupNo.TabIndex = 1;
			MySectionCtrl.m_txtName.TabIndex = 2;
			MySectionCtrl.m_txtFromChainage.TabIndex = 3;
			MySectionCtrl.m_txtToChainage.TabIndex = 4;
			MySectionCtrl.m_txtInterval.TabIndex = 5;
			m_cmbLocalizationDefinitions.TabIndex = 6;
			m_txtLocalizationDescription.TabIndex = 7;
			m_ctrlRockEnd.m_cmbReferenceSurface.TabIndex = 8;
			m_ctrlRockEnd.m_txtDistanceFromRefSurface.TabIndex = 9;
			m_ctrlFreeEnd.m_cmbReferenceSurface.TabIndex = 10;
			m_ctrlFreeEnd.m_txtDistanceFromRefSurface.TabIndex = 11;
			m_gridBoltGroup.TabStop = false;
			m_btnNewBolt.TabIndex = 12;
			m_btnBoltDelete.TabIndex = 13;
			TunnelCrossSection.TabStop = false;
			m_btnOK.TabIndex = 14;
			m_btnApply.TabIndex = 14;
			m_btnClose.TabIndex = 15;
			m_btnHelp.TabIndex = 16;


			// Layout runs only after all controls exist because it positions them relative to one
			// another.
			SetPositionsAndSizes();

			// Set enable/visible
			VisibilizeControls();

			WikiHelpId =150135;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		public new void Dispose() 
		{
			Dispose( true );
			GC.SuppressFinalize( true );
		}
		protected override void Dispose(  bool disposing)
		{
			// Repeated calls return here, so CopyBoltGroup.Dispose runs at most once.
			if (m_bAlreadyDisposed)
				return;
			
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// When disposing, the container's components and the working copy are released
				// before the base form.
				if (CopyBoltGroup!=null)
				{
					CopyBoltGroup.Dispose();
				}
			}

			base.Dispose( disposing );
			m_bAlreadyDisposed = true;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated. Many positions and sizes set here are replaced by the constructor
		/// and SetPositionsAndSizes, so layout changes belong there.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoltForm));
			this.m_cmbLocalizationDefinitions = new System.Windows.Forms.ComboBox();
			this.m_txtLocalizationDescription = new PriveLiaClassLibrary.Controls.CNumberTextBox();
			this.m_lblLocalizationDescription = new System.Windows.Forms.Label();
			this.m_grpLocalizationDefinitions = new System.Windows.Forms.GroupBox();
			this.m_grpBoltDirection = new System.Windows.Forms.GroupBox();
			this.m_cmbBoltDirection = new System.Windows.Forms.ComboBox();
			this.m_grpBoltGroup = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_btnBoltDelete = new System.Windows.Forms.Button();
			this.m_btnNewBolt = new System.Windows.Forms.Button();
			this.m_gridBoltGroup = new Syncfusion.Windows.Forms.Grid.GridControl();
			this.m_lblBoltGroupNo = new System.Windows.Forms.Label();
			this.m_txtBoltGroupNo = new System.Windows.Forms.TextBox();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.m_pnlTunnelControl = new System.Windows.Forms.Panel();
			this.m_pnlDummy1 = new System.Windows.Forms.Panel();
			this.m_pnldummy2 = new System.Windows.Forms.Panel();
			this.m_pnlDummy3 = new System.Windows.Forms.Panel();
			this.m_grpboxSection.SuspendLayout();
			this.m_grpLocalizationDefinitions.SuspendLayout();
			this.m_grpBoltDirection.SuspendLayout();
			this.m_grpBoltGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridBoltGroup)).BeginInit();
			this.SuspendLayout();
			// 
			// m_SectionControl
			// 
			resources.ApplyResources(this.m_SectionControl, "m_SectionControl");
			this.m_SectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_SectionControl.Dock = System.Windows.Forms.DockStyle.None;
			this.m_SectionControl.Location = new System.Drawing.Point(10, 18);
			this.m_SectionControl.Size = new System.Drawing.Size(463, 84);
			// 
			// m_btnOK
			// 
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.Location = new System.Drawing.Point(807, 696);
			this.m_btnOK.Size = new System.Drawing.Size(108, 30);
			this.m_btnOK.TabIndex = 8;
			// 
			// m_btnApply
			// 
			resources.ApplyResources(this.m_btnApply, "m_btnApply");
			this.m_btnApply.Location = new System.Drawing.Point(903, 696);
			this.m_btnApply.Size = new System.Drawing.Size(108, 30);
			this.m_btnApply.TabIndex = 9;
			// 
			// m_btnClose
			// 
			resources.ApplyResources(this.m_btnClose, "m_btnClose");
			this.m_btnClose.Location = new System.Drawing.Point(994, 696);
			this.m_btnClose.Size = new System.Drawing.Size(108, 30);
			this.m_btnClose.TabIndex = 10;
			// 
			// m_grpboxSection
			// 
			resources.ApplyResources(this.m_grpboxSection, "m_grpboxSection");
			this.m_grpboxSection.Controls.Add(this.m_lblBoltGroupNo);
			this.m_grpboxSection.Controls.Add(this.m_txtBoltGroupNo);
			this.m_grpboxSection.Location = new System.Drawing.Point(10, 43);
			this.m_grpboxSection.Size = new System.Drawing.Size(480, 134);
			this.m_grpboxSection.TabIndex = 0;
			this.m_grpboxSection.Controls.SetChildIndex(this.m_txtBoltGroupNo, 0);
			this.m_grpboxSection.Controls.SetChildIndex(this.m_lblBoltGroupNo, 0);
			this.m_grpboxSection.Controls.SetChildIndex(this.m_SectionControl, 0);
			// 
			// m_btnHelp
			// 
			resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
			this.m_btnHelp.Location = new System.Drawing.Point(1089, 696);
			this.m_btnHelp.Size = new System.Drawing.Size(108, 30);
			this.m_btnHelp.TabIndex = 11;
			// 
			// m_cmbLocalizationDefinitions
			// 
			resources.ApplyResources(this.m_cmbLocalizationDefinitions, "m_cmbLocalizationDefinitions");
			this.m_cmbLocalizationDefinitions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbLocalizationDefinitions.Location = new System.Drawing.Point(10, 21);
			this.m_cmbLocalizationDefinitions.Name = "m_cmbLocalizationDefinitions";
			this.m_cmbLocalizationDefinitions.Size = new System.Drawing.Size(462, 24);
			this.m_cmbLocalizationDefinitions.TabIndex = 0;
			this.m_cmbLocalizationDefinitions.SelectedIndexChanged += new System.EventHandler(this.m_cmbLocalizationDefinitions_SelectedIndexChanged);
			// 
			// m_txtLocalizationDescription
			// 
			resources.ApplyResources(this.m_txtLocalizationDescription, "m_txtLocalizationDescription");
			this.m_txtLocalizationDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtLocalizationDescription.DoubleValue = 0;
			this.m_txtLocalizationDescription.Location = new System.Drawing.Point(403, 52);
			this.m_txtLocalizationDescription.MyShowValidationErrorMsg = false;
			this.m_txtLocalizationDescription.Name = "m_txtLocalizationDescription";
			this.m_txtLocalizationDescription.Size = new System.Drawing.Size(67, 22);
			this.m_txtLocalizationDescription.TabIndex = 3;
			this.m_txtLocalizationDescription.TextChanged += new System.EventHandler(this.m_txtLocalizationDescription_TextChanged);
			// 
			// m_lblLocalizationDescription
			// 
			resources.ApplyResources(this.m_lblLocalizationDescription, "m_lblLocalizationDescription");
			this.m_lblLocalizationDescription.Location = new System.Drawing.Point(10, 57);
			this.m_lblLocalizationDescription.Name = "m_lblLocalizationDescription";
			this.m_lblLocalizationDescription.Size = new System.Drawing.Size(384, 18);
			this.m_lblLocalizationDescription.TabIndex = 2;
			// 
			// m_grpLocalizationDefinitions
			// 
			resources.ApplyResources(this.m_grpLocalizationDefinitions, "m_grpLocalizationDefinitions");
			this.m_grpLocalizationDefinitions.Controls.Add(this.m_cmbLocalizationDefinitions);
			this.m_grpLocalizationDefinitions.Controls.Add(this.m_lblLocalizationDescription);
			this.m_grpLocalizationDefinitions.Controls.Add(this.m_txtLocalizationDescription);
			this.m_grpLocalizationDefinitions.Location = new System.Drawing.Point(10, 192);
			this.m_grpLocalizationDefinitions.Name = "m_grpLocalizationDefinitions";
			this.m_grpLocalizationDefinitions.Size = new System.Drawing.Size(480, 85);
			this.m_grpLocalizationDefinitions.TabIndex = 2;
			this.m_grpLocalizationDefinitions.TabStop = false;
			// 
			// m_grpBoltDirection
			// 
			resources.ApplyResources(this.m_grpBoltDirection, "m_grpBoltDirection");
			this.m_grpBoltDirection.Controls.Add(this.m_cmbBoltDirection);
			this.m_grpBoltDirection.Location = new System.Drawing.Point(10, 282);
			this.m_grpBoltDirection.Name = "m_grpBoltDirection";
			this.m_grpBoltDirection.Size = new System.Drawing.Size(480, 60);
			this.m_grpBoltDirection.TabIndex = 3;
			this.m_grpBoltDirection.TabStop = false;
			// 
			// m_cmbBoltDirection
			// 
			resources.ApplyResources(this.m_cmbBoltDirection, "m_cmbBoltDirection");
			this.m_cmbBoltDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_cmbBoltDirection.Location = new System.Drawing.Point(10, 23);
			this.m_cmbBoltDirection.Name = "m_cmbBoltDirection";
			this.m_cmbBoltDirection.Size = new System.Drawing.Size(462, 24);
			this.m_cmbBoltDirection.TabIndex = 0;
			this.m_cmbBoltDirection.SelectedIndexChanged += new System.EventHandler(this.m_cmbBoltDirection_SelectedIndexChanged_1);
			// 
			// m_grpBoltGroup
			// 
			resources.ApplyResources(this.m_grpBoltGroup, "m_grpBoltGroup");
			this.m_grpBoltGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.m_grpBoltGroup.Controls.Add(this.pictureBox1);
			this.m_grpBoltGroup.Controls.Add(this.m_btnBoltDelete);
			this.m_grpBoltGroup.Controls.Add(this.m_btnNewBolt);
			this.m_grpBoltGroup.Controls.Add(this.m_gridBoltGroup);
			this.m_grpBoltGroup.Location = new System.Drawing.Point(10, 517);
			this.m_grpBoltGroup.Name = "m_grpBoltGroup";
			this.m_grpBoltGroup.Size = new System.Drawing.Size(480, 169);
			this.m_grpBoltGroup.TabIndex = 6;
			this.m_grpBoltGroup.TabStop = false;
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Location = new System.Drawing.Point(269, 21);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(192, 117);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// m_btnBoltDelete
			// 
			resources.ApplyResources(this.m_btnBoltDelete, "m_btnBoltDelete");
			this.m_btnBoltDelete.Location = new System.Drawing.Point(192, 61);
			this.m_btnBoltDelete.Name = "m_btnBoltDelete";
			this.m_btnBoltDelete.Size = new System.Drawing.Size(67, 27);
			this.m_btnBoltDelete.TabIndex = 1;
			this.m_btnBoltDelete.Click += new System.EventHandler(this.m_btnBoltDelete_Click);
			// 
			// m_btnNewBolt
			// 
			resources.ApplyResources(this.m_btnNewBolt, "m_btnNewBolt");
			this.m_btnNewBolt.Location = new System.Drawing.Point(192, 24);
			this.m_btnNewBolt.Name = "m_btnNewBolt";
			this.m_btnNewBolt.Size = new System.Drawing.Size(67, 27);
			this.m_btnNewBolt.TabIndex = 0;
			this.m_btnNewBolt.Click += new System.EventHandler(this.m_btnNewBolt_Click);
			// 
			// m_gridBoltGroup
			// 
			resources.ApplyResources(this.m_gridBoltGroup, "m_gridBoltGroup");
			this.m_gridBoltGroup.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Column | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Table | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Cell | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
			this.m_gridBoltGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.m_gridBoltGroup.ClickedOnDisabledCellBehavior = Syncfusion.Windows.Forms.Grid.GridClickedOnDisabledCellBehavior.NoChangeInSelection;
			this.m_gridBoltGroup.ColCount = 2;
			this.m_gridBoltGroup.ControllerOptions = Syncfusion.Windows.Forms.Grid.GridControllerOptions.ClickCells | Syncfusion.Windows.Forms.Grid.GridControllerOptions.SelectCells;
			this.m_gridBoltGroup.EnterKeyBehavior = Syncfusion.Windows.Forms.Grid.GridDirectionType.None;
			this.m_gridBoltGroup.HScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Disabled;
			this.m_gridBoltGroup.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.m_gridBoltGroup.Location = new System.Drawing.Point(10, 24);
			this.m_gridBoltGroup.Name = "m_gridBoltGroup";
			this.m_gridBoltGroup.RowCount = 4;
			this.m_gridBoltGroup.Size = new System.Drawing.Size(172, 137);
			this.m_gridBoltGroup.SmartSizeBox = false;
			this.m_gridBoltGroup.TabIndex = 2;
			this.m_gridBoltGroup.TabStop = false;
			this.m_gridBoltGroup.VScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Enabled;
			this.m_gridBoltGroup.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_gridBoltGroup_CurrentCellKeyPress);
			this.m_gridBoltGroup.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.m_gridBoltGroup_CellClick);
			this.m_gridBoltGroup.CurrentCellDeactivated += new Syncfusion.Windows.Forms.Grid.GridCurrentCellDeactivatedEventHandler(this.m_gridBoltGroup_CurrentCellDeactivated);
			// 
			// m_lblBoltGroupNo
			// 
			resources.ApplyResources(this.m_lblBoltGroupNo, "m_lblBoltGroupNo");
			this.m_lblBoltGroupNo.Location = new System.Drawing.Point(19, 23);
			this.m_lblBoltGroupNo.Name = "m_lblBoltGroupNo";
			this.m_lblBoltGroupNo.Size = new System.Drawing.Size(29, 23);
			this.m_lblBoltGroupNo.TabIndex = 1;
			this.m_lblBoltGroupNo.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_txtBoltGroupNo
			// 
			resources.ApplyResources(this.m_txtBoltGroupNo, "m_txtBoltGroupNo");
			this.m_txtBoltGroupNo.Location = new System.Drawing.Point(48, 23);
			this.m_txtBoltGroupNo.Name = "m_txtBoltGroupNo";
			this.m_txtBoltGroupNo.Size = new System.Drawing.Size(67, 22);
			this.m_txtBoltGroupNo.TabIndex = 0;
			this.m_txtBoltGroupNo.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtBoltGroupNo_Validating);
			// 
			// notifyIcon1
			// 
			resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
			this.notifyIcon1.Visible = true;
			// 
			// m_pnlTunnelControl
			// 
			resources.ApplyResources(this.m_pnlTunnelControl, "m_pnlTunnelControl");
			this.m_pnlTunnelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_pnlTunnelControl.Location = new System.Drawing.Point(499, 10);
			this.m_pnlTunnelControl.Name = "m_pnlTunnelControl";
			this.m_pnlTunnelControl.Size = new System.Drawing.Size(674, 676);
			this.m_pnlTunnelControl.TabIndex = 7;
			this.m_pnlTunnelControl.Visible = false;
			this.m_pnlTunnelControl.Paint += new System.Windows.Forms.PaintEventHandler(this.m_pnlTunnelControl_Paint);
			// 
			// m_pnlDummy1
			// 
			resources.ApplyResources(this.m_pnlDummy1, "m_pnlDummy1");
			this.m_pnlDummy1.Location = new System.Drawing.Point(19, 369);
			this.m_pnlDummy1.Name = "m_pnlDummy1";
			this.m_pnlDummy1.Size = new System.Drawing.Size(87, 65);
			this.m_pnlDummy1.TabIndex = 4;
			this.m_pnlDummy1.Visible = false;
			// 
			// m_pnldummy2
			// 
			resources.ApplyResources(this.m_pnldummy2, "m_pnldummy2");
			this.m_pnldummy2.Location = new System.Drawing.Point(29, 434);
			this.m_pnldummy2.Name = "m_pnldummy2";
			this.m_pnldummy2.Size = new System.Drawing.Size(77, 64);
			this.m_pnldummy2.TabIndex = 5;
			this.m_pnldummy2.Visible = false;
			// 
			// m_pnlDummy3
			// 
			resources.ApplyResources(this.m_pnlDummy3, "m_pnlDummy3");
			this.m_pnlDummy3.Location = new System.Drawing.Point(173, 378);
			this.m_pnlDummy3.Name = "m_pnlDummy3";
			this.m_pnlDummy3.Size = new System.Drawing.Size(77, 65);
			this.m_pnlDummy3.TabIndex = 2;
			this.m_pnlDummy3.Visible = false;
			// 
			// BoltForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(1192, 730);
			this.Controls.Add(this.m_pnlDummy3);
			this.Controls.Add(this.m_pnldummy2);
			this.Controls.Add(this.m_pnlDummy1);
			this.Controls.Add(this.m_grpLocalizationDefinitions);
			this.Controls.Add(this.m_grpBoltDirection);
			this.Controls.Add(this.m_grpBoltGroup);
			this.Controls.Add(this.m_pnlTunnelControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.Name = "BoltForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BoltForm_Paint);
			this.VisibleChanged += new System.EventHandler(this.BoltForm_VisibleChanged);
			this.Closing += new CancelEventHandler(this.BoltForm_Closing);
			this.Resize += new System.EventHandler(this.BoltForm_Resize);
			this.ResizeEnd += new System.EventHandler(this.BoltForm_ResizeEnd);
			this.Controls.SetChildIndex(this.m_pnlTunnelControl, 0);
			this.Controls.SetChildIndex(this.m_grpBoltGroup, 0);
			this.Controls.SetChildIndex(this.m_grpBoltDirection, 0);
			this.Controls.SetChildIndex(this.m_grpLocalizationDefinitions, 0);
			this.Controls.SetChildIndex(this.m_pnlDummy1, 0);
			this.Controls.SetChildIndex(this.m_pnldummy2, 0);
			this.Controls.SetChildIndex(this.m_pnlDummy3, 0);
			this.Controls.SetChildIndex(this.m_grpboxSection, 0);
			this.Controls.SetChildIndex(this.m_btnApply, 0);
			this.Controls.SetChildIndex(this.m_btnClose, 0);
			this.Controls.SetChildIndex(this.m_btnOK, 0);
			this.Controls.SetChildIndex(this.m_btnHelp, 0);
			this.m_grpboxSection.ResumeLayout(false);
			this.m_grpboxSection.PerformLayout();
			this.m_grpLocalizationDefinitions.ResumeLayout(false);
			this.m_grpLocalizationDefinitions.PerformLayout();
			this.m_grpBoltDirection.ResumeLayout(false);
			this.m_grpBoltGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridBoltGroup)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// sets the positions and size of the main controls
		private void SetPositionsAndSizes()
		{
			// Places the bolt grid box directly below the free end control, tall enough to reach
			// 10 pixels below the picture box and as wide as the end controls.
			m_grpBoltGroup.Top = m_ctrlFreeEnd.Bottom + 5;
			m_grpBoltGroup.Height = pictureBox1.Bottom + 10;
			m_grpBoltGroup.Width = m_ctrlFreeEnd.Width;

			// Anchors are reset to top-left because the buttons are placed from computed
			// coordinates and must not move on their own when the form resizes.
			m_btnOK.Anchor = m_btnApply.Anchor = m_btnClose.Anchor = m_btnHelp.Anchor = 
				System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			m_btnOK.Top = m_grpBoltGroup.Bottom + 4;
			m_btnOK.Left = m_grpBoltGroup.Left;
			m_btnApply.Left = m_btnOK.Right + 4; 
			m_btnClose.Left = m_btnApply.Right + 4; 
			m_btnHelp.Left= m_btnClose.Right + 4; 

			int iSpacing =5;
			m_btnHelp.Top = m_btnApply.Top = m_btnClose.Top = m_btnOK.Top;

			// four equal wide
			m_btnHelp.Width = m_btnClose.Width =m_btnApply.Width=m_btnOK.Width = m_grpboxSection.Width/4 - iSpacing;
			// Widths are set first and the left edges are then recomputed with 6-pixel gaps,
			// because the earlier 4-pixel placement used the old widths. With a 480-pixel section
			// box, each button is 480/4 − 5 = 115 wide.
			m_btnApply.Left = m_btnOK.Right + 6; 
			m_btnClose.Left = m_btnApply.Right + 6; 
			m_btnHelp.Left= m_btnClose.Right + 6; 
			m_btnHelp.Height = m_btnClose.Height = m_btnApply.Height=m_btnOK.Height = 26; 

			// The end controls go 5 pixels below the direction box, one under the other, each as
			// wide as that box.
			m_ctrlRockEnd.Top = m_grpBoltDirection.Bottom + 5;
			m_ctrlFreeEnd.Top = m_ctrlRockEnd.Bottom+5;
			m_ctrlFreeEnd.Width = m_ctrlRockEnd.Width = m_grpBoltDirection.Width;

			// The cross section fills the area right of the section box, up to 15 pixels from the
			// form's right edge and down to the bolt grid's bottom. With form width 1192 and a
			// section right edge of 490, it gets left 500 and width 677.
			m_TunnelCrossSection.Left = m_grpboxSection.Right + 10;
			m_TunnelCrossSection.Top = 15;
			m_TunnelCrossSection.Width = Width - m_TunnelCrossSection.Left - 15;
			m_TunnelCrossSection.Height = m_grpBoltGroup.Bottom - m_TunnelCrossSection.Top;
			MySectionCtrl.Height = 104;
			// Height is forced from the button row, so each call from Resize sets the form height
			// back to this value.
			Height =m_btnOK.Bottom + 45;
		}


		// Eventhandlers 

		// The description has been changed
		private double InvalidLocalizationDescription(System.Windows.Forms.Control sender, string sMsg) 
		{
			
			// Called by CNumberTextBox's invalid-format event for the offset box. The returned
			// value is the offset currently stored on the copy.
			MessageBox.Show(this, sMsg, 
				Properties.Resources.strInvalid_ + sender.Name + Properties.Resources.str_Format, 
				MessageBoxButtons.OK, MessageBoxIcon.Error); 
			Refresh();
			return CopyBoltGroup.GetAxisOffset();
		}
		// The free end distance has an invalid format
		private double InvalidFreeEndDistanceFormat(System.Windows.Forms.Control sender,  string sMsg) 
		{

			// Same pattern for the free end distance: report, repaint, and return the copy's
			// stored free end distance.
			MessageBox.Show(this, sMsg, 
				Properties.Resources.strInvalid_ + sender.Name + Properties.Resources.str_Format, 
				MessageBoxButtons.OK, MessageBoxIcon.Error); 
			Refresh();
			return CopyBoltGroup.GetFreeEndDistanceFromReferenceSurface();
		}
		// The rock end distance has an invalid format
		private double InvalidRockEndDistanceFormat(System.Windows.Forms.Control sender,  string sMsg) 
		{

			// Same pattern for the rock end distance, returning the copy's stored rock end
			// distance.
			MessageBox.Show(this, sMsg, 
				Properties.Resources.strInvalid_ + sender.Name + Properties.Resources.str_Format, 
				MessageBoxButtons.OK, MessageBoxIcon.Error); 
			Refresh();
			return CopyBoltGroup.GetRockEndDistanceFromReferenceSurface();
		}

		// The description defining the location as offset/angles has changed
		private void m_txtLocalizationDescription_TextChanged(object sender, System.EventArgs e)
		{
			// There is no m_bInitializing check, so this runs on every text change, including
			// values set from code. The offset is written to the array entry, the copy and the
			// drawing attributes together.
			structure.BaseDrawAtt drawAtt_x =TunnelCrossSection.DrawAttributes;
			LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_dOffset = m_txtLocalizationDescription.DoubleValue;
			CopyBoltGroup.SetAxisOffset(m_txtLocalizationDescription.DoubleValue);
			DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
			// The cases follow the array order of localization definitions, index 0 to 4. Any
			// other index, such as -1, changes no drawing attribute.
			switch (m_cmbLocalizationDefinitions.SelectedIndex)
			{
				case 0:
					drawAtt_x.SetAxisHorOffsetVertAxisAtRoadRef(m_txtLocalizationDescription.DoubleValue);
					break;
				case 1:
					drawAtt_x.SetAxisOffsetFromNormAxisAtRoadRef(m_txtLocalizationDescription.DoubleValue);
					
					break;
				case 2:
					drawAtt_x.SetAxisOffsetFromSymmAxis(m_txtLocalizationDescription.DoubleValue);
					break;
				case 3:
					drawAtt_x.SetAxisAngleFromVertAxisAtRoadRef(m_txtLocalizationDescription.DoubleValue);
					break;
				case 4:
					drawAtt_x.SetAxisAngleFromVertAxisAtArcCentrePoint(m_txtLocalizationDescription.DoubleValue);
					break;
			}
			UpdateDrawingStrategy();
			Invalidate();
			// After the form is invalidated, the cross section image is rebuilt and repainted so
			// the new offset shows at once.
			m_TunnelCrossSection.UpdateImage();
			m_TunnelCrossSection.Invalidate();
		}
		// Control is painting
		private void BoltForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			
			// Nothing is drawn until CopyBoltGroup exists, which happens in CreateNewElement or
			// EditElement.
			if (CopyBoltGroup==null)
				return;
			double dBoltOffset = CopyBoltGroup.GetAxisOffset();
			structure.BaseDrawAtt drawAtt =TunnelCrossSection.DrawAttributes;
			if (m_BoltLocalizationDefLine==null)
			{
				// The definition line is created here for the selected localization type if no
				// handler has made one yet.
				m_BoltLocalizationDefLine =
					Source.CBoltFactory.CreateBoltDefLine(LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_type_e,
					TunnelCrossSection.RefLine);
				// Reset to default
				m_cmbLocalizationDefinitions.SelectedIndex = 0;
			}
			// Draw writes the localization line into a local copy of the attributes by ref, and
			// the result is assigned back to the cross section.
			m_BoltLocalizationDefLine.Draw(ref drawAtt,dBoltOffset);
			TunnelCrossSection.DrawAttributes = drawAtt;
			double dChainageNo = GeometricElement.FromChainage;
			if (dChainageNo == 0)
			{
				dChainageNo = CopyBoltGroup.GetFromChainage();
			}
			// Control.Refresh repaints synchronously, so the group is flagged selected only while
			// the cross section repaints.
			CopyBoltGroup.SetSelected(true);
			TunnelCrossSection.Refresh();
			m_pnlTunnelControl.Refresh();
			MySectionCtrl.Invalidate();
			CopyBoltGroup.SetSelected(false);
		}

		// The main control is resizing
		private void BoltForm_Resize(object sender,System.EventArgs e)
		{
			// Layout is recomputed on every resize step; ResizeEnd repeats it once dragging stops.
			SetPositionsAndSizes();
			Invalidate();
		}

		// A new localization description has been chosen
		private void m_cmbLocalizationDefinitions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignored while initializing, including when SetStructureElementData sets the index to
			// -1 and back.
			if (m_bInitializing)
				return;
			if (m_cmbLocalizationDefinitions.SelectedIndex<0 || 
				m_cmbLocalizationDefinitions.SelectedIndex > LocalizationDefinedByArray.Length)
				return;
			m_lblLocalizationDescription.Visible= true;
			m_txtLocalizationDescription.Visible = true;
			// A new definition line replaces the old one for the chosen type, and the next paint
			// draws it.
			m_BoltLocalizationDefLine = 
			Source.CBoltFactory.CreateBoltDefLine(LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_type_e,
				TunnelCrossSection.RefLine);
			
			// All axis markers are turned off first, then only the one for the selected type is
			// turned back on.
			TunnelCrossSection.DrawAttributes.SetShowAllAxis(false);
			switch (LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_type_e)
			{
				case structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISANGLEFROMVERTAXISATARCCENTREPOINT:
					TunnelCrossSection.DrawAttributes.SetShowAxisAngleFromVertAxisAtArcCentrePoint(true);
					break;
				case structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISANGLEFROMVERTAXISATROADREF:
					TunnelCrossSection.DrawAttributes.SetShowAxisAngleFromVertAxisAtRoadRef(true);
					break;
				case structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISHOROFFSETVERTAXISATROADREF:
					TunnelCrossSection.DrawAttributes.SetShowAxisHorOffsetVertAxisAtRoadRef(true);
					break;
				case structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISOFFSETFROMNORMAXISATROADREF:
					TunnelCrossSection.DrawAttributes.SetShowAxisOffsetFromNormAxisAtRoadRef(true);
					break;
				case structure.BoltDefinitionsTypes.BoltLocalizationType_e.BT_BOLT_AXISOFFSETFROMSYMMAXIS:
					TunnelCrossSection.DrawAttributes.SetShowAxisOffsetFromSymmAxis(true);
					break;
			}
			// Loads the offset remembered for this definition. This raises TextChanged, which
			// writes the offset into the copy and the drawing attributes.
			m_txtLocalizationDescription.DoubleValue = LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_dOffset;
			m_lblLocalizationDescription.Text = LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_sOffsetExplenationString;
			CopyBoltGroup.SetLocalizationType(LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_type_e);
			CopyBoltGroup.SetAxisOffset(m_txtLocalizationDescription.DoubleValue);
			DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
			UpdateDrawingStrategy();
			Invalidate();
		}

		// the bolt direction has changed
		private void m_cmbBoltDirection_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			if (m_bInitializing)
				return;
			DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
			// The combo index maps straight into BoltDirectionArray.
			CopyBoltGroup.SetDirectionType(BoltDirectionArray[m_cmbBoltDirection.SelectedIndex].m_type_e);
			UpdateDrawingStrategy();
			Invalidate();
		}

		// A single bolt is to be deleted from the bolt group
		private void m_btnBoltDelete_Click(object sender, System.EventArgs e)
		{
			// The dialog is marked changed before removal, even if the removal then fails.
			DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
			try 
			{
				// Grid rows are bolt positions plus one because row 0 is the header. With three
				// bolts, current row 2 removes index 1, while row 0 or an out-of-range row removes
				// the last bolt, index 2.
				int iRowNo=m_gridBoltGroup.CurrentCell.RowIndex;
				if (iRowNo>0 && iRowNo<m_gridBoltGroup.RowCount)
				{
					// deletes the bolt using the current row index
					CopyBoltGroup.RemoveBolt(iRowNo-1);
				}
				else
				{
					// Deletes the bolt thats last in the group -1
					CopyBoltGroup.RemoveBolt(CopyBoltGroup.GetBoltCount()-1);
				}
				Invalidate();
			}
			catch (System.Exception ex) 
			{
				string ss = ex.Message;
			}
			finally
			{
				// Whether or not removal threw, the drawing and the grid are rebuilt from the
				// copy.
				UpdateDrawingStrategy();
				RedrawGrid();
				Invalidate();
			}
		
}
		// Creates a new bolt
		private void CreateNewBolt()
		{
			// A new bolt gets two zero offsets and 0.1 as the fourth constructor argument.
			double d =0.1;
			double dTmp =0;
			double dTmp1 =0;

			// The bolt number is the current count plus one, so with three bolts the new one is
			// numbered 4.
			int iNo = CopyBoltGroup.GetBoltCount() + 1;
			
			structure.BaseBolt bolt = new structure.BaseBolt(iNo,dTmp,dTmp1,d);
			CopyBoltGroup.AddBolt(bolt);
		}

		// A new Bolt is to be added
		private void m_btnNewBolt_Click(object sender, System.EventArgs e)
		{
			DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
			try
			{
				
				CreateNewBolt();
				RedrawGrid();
			}
			catch (System.Exception ex) 
			{
				string ss = ex.Message;
				MessageBox.Show(this,"Exception caught while trying to add boltgroup" + Environment.NewLine
					+ ex.StackTrace
					,"Exception",MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
				UpdateDrawingStrategy();
				RedrawGrid();
				Invalidate();
			}
		}
		// The value in a cell in the bolt group grid has changed
		private void m_gridBoltGroup_CurrentCellDeactivated(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellDeactivatedEventArgs e)
		{
			try 
			{

				
				// Cell text is normalized before parsing: both '.' and ',' become the current
				// culture's decimal separator, then thousands separators are removed. In a culture
				// using ',' for decimals, "1.5" becomes "1,5".
				string sValue = m_gridBoltGroup[e.RowIndex,e.ColIndex].Text; 
				sValue = sValue.Trim().Replace(".",System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
				sValue = sValue.Trim().Replace(",",System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
				sValue = PriveLiaClassLibrary.Forms.CFormManager.RemoveThousandsSeparator(sValue);
				// A failed parse throws FormatException, which is caught below and reported in a
				// message box.
				double dNewValue = double.Parse(sValue,System.Globalization.NumberStyles.Number);
				// Row index minus one gives the bolt index, the same mapping RedrawGrid uses when
				// filling rows.
				structure.BaseBolt bolt = CopyBoltGroup.GetBoltNo(e.RowIndex-1);
				if (bolt!=null)
				{
					double dValue;
					// Column 1 holds the latitude offset and column 2 the longitude offset. Column
					// 0, the bolt number, matches no case and changes nothing.
					switch (e.ColIndex) 
					{
						case 1:
							dValue = bolt.GetLatitudeOffset();
							// The dialog is marked changed only when the parsed value differs from
							// the stored one.
							if (dValue!=dNewValue)
							{
								bolt.SetLatitudeOffset(dNewValue);
								DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
								
							}
							break;
						case 2:
							dValue = bolt.GetLongitudeOffset();
							if (dValue!=dNewValue)
							{
								bolt.SetLongitudeOffset(dNewValue);
								DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
							}
							break;
					}
				}
				// The redraw also happens when an earlier edit had already set
				// DS_POSSIBLE_CHANGES.
				if (DialogState==DialogState_e.DS_POSSIBLE_CHANGES)
				{
					UpdateDrawingStrategy();
					Invalidate();
				}
			}
			catch(System.FormatException negExp)
			{
				MessageBox.Show(this, @"Bolt longitude or latitude offset must be a valid number" + Environment.NewLine 
					+ negExp.Message,"Invalid bolt offset",
					MessageBoxButtons.OK,MessageBoxIcon.Error); 
			}
		
		}

		/// <summary>
		/// The method is unsafe because IsAvailableBoltGroupNo returns the next free and the
		/// highest group numbers through pointers to local ints.
		/// </summary>
		unsafe private void m_txtBoltGroupNo_Validating(object sender, CancelEventArgs e)
		{

			try 
			{
				int iGroupNo = int.Parse(m_txtBoltGroupNo.Text.ToString());
				// Keeping the current group number is always accepted.
				if (iGroupNo==CopyBoltGroup.GetGroupNo())
				{
					e.Cancel=false;
					return;
				}
				// Zero, negative and in-use numbers only produce a warning. Cancel stays false so
				// focus can leave, and the copy keeps its previous number.
				if (iGroupNo<=0)
				{
					string ss = Properties.Resources.strBoltGroupNumberMustBePositive;
					MessageBox.Show(this,ss,Properties.Resources.strBoltGroupNumberAlreadyInUse,
						MessageBoxButtons.OK,MessageBoxIcon.Warning);
					e.Cancel=false;
					return;
				}
				int iNextAvailableBoltGroup = -1;
				int iHighestBoltGroupNumber =-1;
				if (!OriginalRefLine.IsAvailableBoltGroupNo(iGroupNo,&iNextAvailableBoltGroup,&iHighestBoltGroupNumber))
				{
					string ss = Properties.Resources.strTheSpecifiedBoltGroupNumberIsCurrentlyInUse +
						Environment.NewLine + Properties.Resources.strFirstAvailableBoltGroupNumber + iNextAvailableBoltGroup.ToString() +
						Environment.NewLine + Properties.Resources.HighestBoltGroupNumberInUse + iHighestBoltGroupNumber.ToString();
					MessageBox.Show(this,ss,Properties.Resources.strBoltGroupNumberAlreadyInUse,
						MessageBoxButtons.OK,MessageBoxIcon.Warning);
					// Do not cancel
					// give the user a chance to change the value
					e.Cancel=false;
					return;
				}

				// Only a free positive number reaches the copy.
				CopyBoltGroup.SetGroupNo(iGroupNo);
				DialogState=DialogState_e.DS_POSSIBLE_CHANGES;
				Invalidate();
			}
			catch(System.FormatException negExp)
			{

				MessageBox.Show(this, Properties.Resources.strInvalidBoltGroupNumberValue + Environment.NewLine 
					+ negExp.Message,Properties.Resources.strInvalidOffset,
					MessageBoxButtons.OK,MessageBoxIcon.Error); 
				// A non-integer entry cancels validation, which keeps focus in the box until the
				// text parses.
				e.Cancel = true;
			}
		}

		// refreshes the bolt group grid
		private void RedrawGrid()
		{
			int iRow = m_gridBoltGroup.CurrentCell.RowIndex;
			int iCol = m_gridBoltGroup.CurrentCell.ColIndex;
			// The grid is cleared and rebuilt from the copy's bolts: RowCount is the bolt count,
			// row 0 holds the headers, and bolt i goes to row i + 1.
			m_gridBoltGroup.Clear(true);
			System.Collections.ArrayList boltCol = new System.Collections.ArrayList();
			CopyBoltGroup.GetAllBolts(boltCol);
			m_gridBoltGroup.RowCount = boltCol.Count;
			m_gridBoltGroup[0,0].Text = Properties.Resources.strNumber;
			m_gridBoltGroup[0,1].Text = "A [m]";
			m_gridBoltGroup[0,2].Text = "B [m]";
			int iRow1=1;
			foreach (structure.BaseBolt bolt in boltCol)
			{
				m_gridBoltGroup[iRow1,0].Text = bolt.GetBoltNo().ToString();
				// The number column is disabled, so only the two offset columns can be edited.
				m_gridBoltGroup[iRow1,0].Enabled = false;
				m_gridBoltGroup[iRow1,1].Text = bolt.GetLatitudeOffset().ToString();
				m_gridBoltGroup[iRow1,1].Enabled = true;
				m_gridBoltGroup[iRow1,2].Text = bolt.GetLongitudeOffset().ToString();
				m_gridBoltGroup[iRow1,2].Enabled = true;
				iRow1++;
			}

		}



		// Sets up everything and adjusts according to other entities
		private bool init()
		{
			// startup

			int iErr=0;
			try
			{
				// Raised for the whole load so that control events fired while filling the dialog
				// are ignored. It is cleared only when loading completes.
				m_bInitializing = true;

				// Both reference lines come from the base class. If either is missing, init
				// reports the error and returns false.
				if (CopyRefLine==null || OriginalRefLine==null)
				{
					string ss = Properties.Resources.strRefLineCanNotBeNull;
					MessageBox.Show(this,ss,
						Properties.Resources.strBoltDialogError,
						MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;

				}
				try 
				{
					// Profile build problems are reported, and structure exceptions from the build
					// are disposed, so loading goes on.
					CopyRefLine.BuildInnerTunnelProfile(GeometricElement.FromChainage,ref iErr);
					if (iErr!=0)
						TunnelProfileGeometry.ReportProfileCreationProblem(iErr);
				}
				catch(structure.IStructureExceptionWrapper e2)
				{
					e2.Dispose();
				}
				
				// For a new element, CreateNewElement has already made CopyBoltGroup and no
				// original exists yet. For an edit, both groups are looked up by matching
				// properties.
				if (!NewElement)
				{
					
					CopyBoltGroup = GetBoltGroup(CopyRefLine, GeometricElement);
					OriginalBoltGroup = GetBoltGroup(OriginalRefLine, GeometricElement); 
					if (CopyBoltGroup==null || OriginalBoltGroup==null)
					{
						string ss = Properties.Resources.strBoltgroupNotFoundOrHasAnInvalidLocation;
						MessageBox.Show(this,ss,
							Properties.Resources.strBoltDialogError,
							MessageBoxButtons.OK,MessageBoxIcon.Error);
						return false;
					}
				}

				// The cross section draws the copy reference line at the element's from chainage.
				m_TunnelCrossSection.RefLine = CopyRefLine;
				m_TunnelCrossSection.CurrentChainageNo = GeometricElement.FromChainage;
				UpdateDrawingStrategy();
				MySectionCtrl.UseInterval(true);
				RedrawGrid();
				SetStructureElementData();

				m_bInitializing = false;
			}
		
			catch(structure.IStructureExceptionWrapper e)
			{
				
				PriveLiaClassLibrary.Forms.ExceptionForm ex = new PriveLiaClassLibrary.Forms.ExceptionForm();
				ex.SetException(e);
				ex.ShowDialog();
				return false;
			}
			TunnelCrossSection.Refresh();
			MySectionCtrl.Invalidate();
			return true;
		}

		// Helper funcion when searching for specific bolt groups
		private structure.BaseBoltGroup GetBoltGroup(structure.RefLine refline, PriveLiaClassLibrary.Interfaces.CManagedStructuredElement elem)
		{
			System.Collections.ArrayList boltGroups = new  System.Collections.ArrayList(5);
			refline.GetBoltGroups(elem.FromChainage,boltGroups);
			// Checks for the correct name and correct boltgroup
			foreach (structure.BaseBoltGroup testGrp in boltGroups)
			{
				// A group matches only when name, from chainage, to chainage and interval are all
				// equal, with doubles compared exactly. The first match wins, and null means no
				// group matched.
				if (testGrp.GetName().Equals(elem.Name) && 
					testGrp.GetFromChainage() ==elem.FromChainage &&
					testGrp.GetToChainage()==elem.ToChainage && 
					testGrp.GetInterval() == elem.Interval ) 
				{
					return testGrp;
				}
			}
			return null;
		}

		// something in the section control has changed - update the controls
		protected override void SectionCtrlUpdated(System.Object sender, System.EventArgs e) 
		{
			if (m_bInitializing)
				return;
			base.SectionCtrlUpdated(sender, e);
			// The copy follows the section fields only when DialogState is DS_POSSIBLE_CHANGES
			// after the base handler has run.
			if (DialogState==DialogState_e.DS_POSSIBLE_CHANGES)
			{
				CopyBoltGroup.SetName(MySectionCtrl.ElementName);
				CopyBoltGroup.SetFromChainage(MySectionCtrl.FromChainage);
				CopyBoltGroup.SetToChainage(MySectionCtrl.ToChainage);
				CopyBoltGroup.SetInterval(MySectionCtrl.Interval);
				GeometricElement.ElementDescription =CopyBoltGroup.GetElementDescription();
				// The cross section moves to the new from chainage, and the drawing is rebuilt
				// there.
				TunnelCrossSection.CurrentChainageNo = MySectionCtrl.FromChainage;
				UpdateDrawingStrategy();
				Invalidate();
			}

		}

		// Checks for overlapping elements 
		public override bool CheckOverlappingElement(double dFromChainage,double dToChainage)
		{
			// Overlap is checked on the copy reference line, which already holds the copy group.
			return (CopyRefLine.IsBoltGroupOverlappingInRange(CopyBoltGroup,dFromChainage,dToChainage));
			
		}

		// Sets the data to the controls
		protected override void SetStructureElementData()
		{
			// The base class first fills the common section fields from GeometricElement, and the
			// copy is then brought in line with them one field at a time.
			base.SetStructureElementData();
			if (CopyBoltGroup!=null)
			{
				if (!CopyBoltGroup.GetName().Equals(GeometricElement.Name))
					CopyBoltGroup.SetName(GeometricElement.Name);
				if (!CopyBoltGroup.GetFromChainage().Equals(GeometricElement.FromChainage))
					CopyBoltGroup.SetFromChainage(GeometricElement.FromChainage);
				if (!CopyBoltGroup.GetToChainage().Equals(GeometricElement.ToChainage))
					CopyBoltGroup.SetToChainage(GeometricElement.ToChainage);
				if (!CopyBoltGroup.GetInterval().Equals(GeometricElement.Interval))
					CopyBoltGroup.SetInterval(GeometricElement.Interval);
			
				m_txtBoltGroupNo.Text = CopyBoltGroup.GetGroupNo().ToString();
			
				// Both end controls are given the copy, so they read and show its values.
				m_ctrlRockEnd.MyBoltGroup = CopyBoltGroup ;
				m_ctrlFreeEnd.MyBoltGroup = CopyBoltGroup ;
				
				// Set invalid so we do not assume something strange has happened
				// when the event is called.
				m_cmbLocalizationDefinitions.SelectedIndex = -1;
				// the boltgroup has alreay set the values
				LocalizationDefinedByArray[(int)CopyBoltGroup.GetLocalizationType()-1].m_dOffset = CopyBoltGroup.GetAxisOffset();
				// Setting -1 just before guarantees that this assignment raises
				// SelectedIndexChanged even if the index is unchanged. The offset was stored in
				// the array entry first, so a running handler would load the group's offset. The
				// index is the localization type cast to int minus one: a type with value 3
				// selects entry 2.
				m_cmbLocalizationDefinitions.SelectedIndex = (int)(CopyBoltGroup.GetLocalizationType())-1;
				LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_dOffset = CopyBoltGroup.GetAxisOffset();
				m_lblLocalizationDescription.Text = LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_sOffsetExplenationString;
				// Setting the value raises TextChanged, which writes the offset back to the copy
				// and the drawing attributes.
				m_txtLocalizationDescription.DoubleValue = CopyBoltGroup.GetAxisOffset();
				// The definition line is rebuilt here because the change handler does nothing
				// while initializing.
				m_BoltLocalizationDefLine = 
					PriveLia.Source.CBoltFactory.CreateBoltDefLine(LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_type_e,
					TunnelCrossSection.RefLine);
			
				// Direction type minus one gives the combo index, as with the localization type.
				m_cmbBoltDirection.SelectedIndex = (int)CopyBoltGroup.GetDirectionType()-1;
				m_ctrlRockEnd.MyReferenceSurfaceDistance = CopyBoltGroup.GetRockEndDistanceFromReferenceSurface();
				m_ctrlFreeEnd.MyReferenceSurfaceDistance = CopyBoltGroup.GetFreeEndDistanceFromReferenceSurface();

				m_ctrlRockEnd.MyReferenceSurface = CopyBoltGroup.GetBoltRockEndReferenceSurface();
				m_ctrlFreeEnd.MyReferenceSurface = CopyBoltGroup.GetBoltFreeEndReferenceSurface();
			}
			else
			{
				SetStructureElementData();
			}
		}

		// A new element should be created
		public override bool CreateNewElement(PriveLiaClassLibrary.Interfaces.CManagedStructuredElement structureElement, 
			structure.Structure structure,System.String createInfo)
		{
			// New bolt groups are created from a reference line element. Any other kind of element
			// returns false before any state changes.
			if (!structureElement.ImplementationName.Equals("CBaseRefLine"))
			{
				return false;
			}
			m_bInitializing = true;
			// base class does all the work creating a copy of the reflineelement
			// we then have to create our own copy
			base.CreateNewElement(structureElement,structure,createInfo);
			if (CopyRefLine==null)
				return false;
			OriginalBoltGroup = null;

			// The new group takes the first group number not yet used on the copy reference line.
			int iFirstAvailableBoltGroupNo = CopyRefLine.FindFirstAvailableBoltGroupNo();
			CopyBoltGroup = new structure.BaseBoltGroup(0,0,0,iFirstAvailableBoltGroupNo);
			CopyBoltGroup.SetName("");
			CopyBoltGroup.SetRefLineNo(CopyRefLine.GetRefLineNo());
			// Defaults: the first localization definition with offset 0, the direction currently
			// selected in the combo, the rock end 0.5 from the perimeter, the free end 0 from the
			// inner tunnel profile, and one bolt.
			CopyBoltGroup.SetLocalizationType(m_LocalizationDefinedByArray[0].m_type_e);
			CopyBoltGroup.SetAxisOffset(0);
			CopyBoltGroup.SetDirectionType(m_BoltDirectionArray[m_cmbBoltDirection.SelectedIndex].m_type_e);
			CopyBoltGroup.SetBoltRockEndReferenceSurface(global::structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_PERIMETER);
			CopyBoltGroup.SetBoltFreeEndReferenceSurface(global::structure.BoltDefinitionsTypes.BoltEndReferenceSurfaceType_e.IPT_BOLT_INNERTUNLPROF);
			CopyBoltGroup.SetRockEndDistanceFromReferenceSurface(0.5);
			CopyBoltGroup.SetFreeEndDistanceFromReferenceSurface(0);
			CreateNewBolt();

			// The element is described as a bolt group using the copy's name and chainages. The
			// reference line number, interval, flags and descriptions come from the reference line
			// element.
			GeometricElement = new PriveLiaClassLibrary.Interfaces.CManagedStructuredElement(CopyRefLine,
				CopyBoltGroup.GetName(),"CBaseBoltGroup",CopyBoltGroup.GetFromChainage(),
				CopyBoltGroup.GetToChainage(),structureElement.RefLineNo,structureElement.Interval,structureElement.ElementFlags,
				structureElement.Description,structureElement.ElementDescription,0);
		
			// When a first inner tunnel profile exists, the group starts as a zero-length range at
			// that profile's from chainage.
			structure.IBaseInnerTunnelProfileWrapper baseInnerTunnel = CopyRefLine.GetFirstInnerTunnelProfile();
			if (baseInnerTunnel!=null)
			{
				GeometricElement.FromChainage = baseInnerTunnel.FromChainage;
				GeometricElement.ToChainage = baseInnerTunnel.FromChainage;
				CopyBoltGroup.SetFromChainage(baseInnerTunnel.FromChainage);
				CopyBoltGroup.SetToChainage(baseInnerTunnel.FromChainage);
			}
		
			// A snapshot of the element as first created.
			OriginalGeometricElement = new  PriveLiaClassLibrary.Interfaces.CManagedStructuredElement(GeometricElement);


			

			NewElement = true;
			// The copy is added to the copy reference line so that init and the drawing can find
			// it. The original reference line is not touched before apply.
			CopyRefLine.AddBoltGroup(CopyBoltGroup);
			if (!init())
				return false;
			m_bInitializing = false;
			NewElement=true;
			return true;
		}

		// Edit the element
		public override bool EditElement(PriveLiaClassLibrary.Interfaces.CManagedStructuredElement structureElement,
			structure.Structure structure, System.String createInfo)
		{
			// Set initializing so all events that are fired by setting controls values are ignored
			m_bInitializing = true;

			// Only elements implemented as bolt groups can be edited, and the flag is cleared on
			// this early return.
			if (!structureElement.ImplementationName.Equals("CBaseBoltGroup"))
			{
				// not OK element given
				m_bInitializing = false;
				return false;
			}
			// base class does all the work creating a copy of the reflineelement
			// we then have to create our own copy
			base.EditElement(structureElement,structure,createInfo);
			if (CopyRefLine==null)
			{
				m_bInitializing = false;
				return false;
			}
			NewElement = false;
			// init finds both the copy and the original group by name, chainages and interval.
			if (!init())
				return false;

			m_bInitializing = false;
			Refresh();
			return true;
			
		}


		// apply changes made to the element
		public override bool ApplyElementChanges()
		{
			try
			{

			
				// With no pending changes nothing is written, but the state still becomes
				// DS_CHANGES_DONE and true is returned.
				if (DialogState==DialogState_e.DS_POSSIBLE_CHANGES)
				{
					if (!ValidateBoltGroupProperties())
						return false;
					// Every dialog value is written into the copy again, so the copy matches the
					// controls even for fields whose handler was skipped during initialization.
					CopyBoltGroup.SetName(GeometricElement.Name);
					CopyBoltGroup.SetFromChainage(GeometricElement.FromChainage);
					CopyBoltGroup.SetToChainage(GeometricElement.ToChainage);
					CopyBoltGroup.SetInterval(GeometricElement.Interval);
					// int.Parse throws on a non-number. The general catch below reports the
					// exception and returns false.
					CopyBoltGroup.SetGroupNo(int.Parse(m_txtBoltGroupNo.Text));
					CopyBoltGroup.SetLocalizationType(LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_type_e);
					CopyBoltGroup.SetAxisOffset(LocalizationDefinedByArray[m_cmbLocalizationDefinitions.SelectedIndex].m_dOffset);
					CopyBoltGroup.SetDirectionType(BoltDirectionArray[m_cmbBoltDirection.SelectedIndex].m_type_e);
					
					// End values are copied only when the control's HasChanged is set, and that
					// flag is cleared afterwards. The constructor sets it to true for both
					// controls.
					if (m_ctrlRockEnd.HasChanged)
					{
						CopyBoltGroup.SetBoltRockEndReferenceSurface(m_ctrlRockEnd.MyReferenceSurface);
						CopyBoltGroup.SetRockEndDistanceFromReferenceSurface(m_ctrlRockEnd.MyReferenceSurfaceDistance);
						m_ctrlRockEnd.HasChanged=false;
					}
					if (m_ctrlFreeEnd.HasChanged)
					{
						CopyBoltGroup.SetBoltFreeEndReferenceSurface(m_ctrlFreeEnd.MyReferenceSurface);
						CopyBoltGroup.SetFreeEndDistanceFromReferenceSurface(m_ctrlFreeEnd.MyReferenceSurfaceDistance);
						m_ctrlFreeEnd.HasChanged=false;
					}

					// create the new bolt group in the structure
					if (NewElement)
					{

						// A new group is added to the original reference line as a clone of the
						// copy, marked with DoNotFreeUnmanagedResources first. If the add fails,
						// an overlap warning is shown and the group stays new.
						OriginalBoltGroup = CopyBoltGroup.CloneElement();
					
						OriginalBoltGroup.DoNotFreeUnmanagedResources();

						if (!OriginalRefLine.AddBoltGroup(OriginalBoltGroup))
						{
							string ss = Properties.Resources.strCouldNotAddBoltgroup;
							MessageBox.Show(this,ss,
								Properties.Resources.strOverlappingBoltGroup,
								MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return false;
						}
						NewElement = false;
					}
					else
					{
						// An existing group goes through UpdateElement, which passes the original
						// and the copy to OriginalRefLine.UpdateBoltGroup.
						if (!UpdateElement()) 
							return false;
					}	
					// init reloads both groups from the reference lines by property match, so the
					// applied properties must still match the element for the lookup to succeed.
					init();
					base.ApplyElementChanges();
				}
				DialogState=DialogState_e.DS_CHANGES_DONE;
				return true;
			}
			catch(System.Exception e)
			{
				MessageBox.Show(this,"Exception caught when updating bolt." + e.Message + Environment.NewLine
					+ e.StackTrace,
					"Bolt Form Error",MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				Invalidate();
			}
		}
		// make sure no more tabs are paced into the grid
		private void m_gridBoltGroup_CurrentCellKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Tab is swallowed in the grid so the keystroke does not end up inside a cell.
			if (e.KeyChar == '\t')
				e.Handled = true;
		}

		//	don't activate the cell, just set it...
		private void m_gridBoltGroup_CellClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			// Makes the clicked cell current without opening its editor.
			m_gridBoltGroup.CurrentCell.SetCurrentCellNoActivate(e.RowIndex,e.ColIndex);
		}

		private void m_pnlTunnelControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}
		
		// Updates the drawing strategies 
		// used in the main window 
		private void UpdateDrawingStrategy()
		{
			int iErr=0;
			// The drawing strategy is recreated from the copy reference line at the cross
			// section's current chainage on every call. A nonzero iErr is reported, but the new
			// strategy is still assigned.
			TunnelCrossSection.MyDrawingStrategy = PriveLiaClassLibrary.Source.CDrawStrategyFactory.Instance.CreateInnerTunnelProfileStrategy(TunnelCrossSection,
				CopyRefLine,TunnelCrossSection.CurrentChainageNo,0,ref iErr);
			if (iErr!=0)
				TunnelProfileGeometry.ReportProfileCreationProblem(iErr);
		}
		// checks the boltgroup proprties 
		private bool ValidateBoltGroupProperties()
		{
			string sErrors = "";
			// The original reference line validates the copy. Its error text is decoded and
			// prefixed with a heading before being shown.
			if (!OriginalRefLine.ValidateBoltGroupProperties(CopyBoltGroup,ref sErrors))
			{
				sErrors = PriveLiaClassLibrary.Source.TunnelConstructionMessages.MessageFormatDecode(sErrors);
				sErrors = Properties.Resources.strTheBoltGroupHasInvalidProperties +
					Environment.NewLine + sErrors;
				MessageBox.Show(this,sErrors
					,Properties.Resources.strBoltGroupError,MessageBoxButtons.OK,MessageBoxIcon.Error);
				// rest the values
				UpdateOwner();
				return false;
			}
			else
				return true;


		}

		// update the element when it has been changed
		protected bool UpdateElement ()
		{
			string sSTring = "";
			// On failure, the message returned by UpdateBoltGroup in sSTring is shown and false is
			// returned.
			if (!OriginalRefLine.UpdateBoltGroup(OriginalBoltGroup, CopyBoltGroup,ref sSTring))
			{
				MessageBox.Show(this,sSTring,
					Properties.Resources.strFailedToUpdateBoltGroup,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			// After a successful update, the original group is marked with
			// DoNotFreeUnmanagedResources, as a newly added clone is.
			OriginalBoltGroup.DoNotFreeUnmanagedResources();
			return true;

		}

		// Disposes the necesarry things
		private void BoltForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The cross section is told its parent is closing both here and when the form becomes
			// hidden, so it can receive this call more than once.
			m_TunnelCrossSection.ParentClosing();
		}

		// Disposes if the form is becomming invisible
		private void BoltForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if (!this.Visible)
				m_TunnelCrossSection.ParentClosing();
		}

		private void BoltForm_ResizeEnd(object sender, System.EventArgs e)
		{
			// Repeats the layout once the user stops dragging.
			SetPositionsAndSizes();
		}


		// have to visibilize these when mde externaly enables/visible does not work
		private void VisibilizeControls()
		{
			// Aligns both end controls in code with the bolt grid box's left edge.
			m_ctrlRockEnd.Left = m_ctrlFreeEnd.Left =  m_grpBoltGroup.Left;
			
		}
	
	}
}
