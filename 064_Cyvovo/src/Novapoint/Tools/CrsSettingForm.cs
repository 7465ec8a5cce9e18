/*
 * Dialog that lets the user pick a coordinate reference system for a Quadri model, either to edit
 * the model's own setting or to choose an export target. The constructor builds the designer
 * controls and then adds a geodetic-parameter selection control to the settings panel. On Load the
 * form either seeds that control from the model's CRS or, in export mode, fills it with the
 * projected, vertical and compound systems reachable from the model's CRS through known coordinate
 * operations. RunDialog shows it modally and, on OK, writes the selection back to the model, while
 * CrsData exposes the current selection to callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quadri.GeodeticParameters;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
	public class CrsSettingForm : Form, IContextHelp
	{

		/// <summary>
		/// Held as ObjectModel but cast back to QuadriModel wherever it is read; when it is null,
		/// the Load handler does nothing.
		/// </summary>
		private readonly ObjectModel m_QuadriModel;
		/// <summary>
		/// Optional caller-supplied CRS. When present, InteractWithModel fills its zero ids from
		/// the model and shows it instead of the model's CRS, and SetupForExport uses it as the
		/// initial choice unless it is undefined.
		/// </summary>
		private readonly ICrsData m_CrsData;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private Panel m_FormPanel;
		private SelectGeodeticParametersUserControl m_SelectCrsCodesUserControl;
		private Label label1;
		private Panel m_EspgSettingsPanel;
		private Button m_CancelButton;
		private Button m_OkButton;
		/// <summary>
		/// Chooses the Load path: true builds the export target lists, false shows the model's
		/// current setting.
		/// </summary>
		private bool m_IsForExport;

		public enum DataDirection
		{
			LoadSettingsFromModel = 0,
			SaveSettingsInModel = 1
		}

		public CrsSettingForm(QuadriModel target)
			: this(target, null, false)
		{

		}

		public CrsSettingForm(QuadriModel target, bool isForExport)
			: this(target, null, isForExport)
		{

		}

		public CrsSettingForm(QuadriModel target, ICrsData sourceData)
			: this(target, sourceData, false)
		{

		}


		/// <summary>
		/// InitializeComponent must run before InitCRScodesUserControl, because the latter adds the
		/// selection control to m_EspgSettingsPanel, which the designer code creates.
		/// </summary>
		public CrsSettingForm(QuadriModel target, ICrsData sourceData, bool isForExport)
		{
			m_QuadriModel = target;
			m_IsForExport = isForExport;
			InitializeComponent();
			InitCRScodesUserControl();

			m_QuadriModel = target;
			m_CrsData = sourceData;
		}

		public ICrsData CrsData
		{
			// Read from the selection control on each call rather than stored in the form.
			get { return m_SelectCrsCodesUserControl.SelectedCrs; }
		}

		private void CrsSettingForm_Load(object sender, EventArgs e)
		{
			// With no model neither branch runs, and the selection control stays empty.
			if ((m_QuadriModel != null) && !m_IsForExport)
			{
				InteractWithModel(DataDirection.LoadSettingsFromModel);
			}
			else if ((m_QuadriModel != null) && m_IsForExport)
			{
				SetupForExport();
			}
		}


		private void InitCRScodesUserControl()
		{
			this.StartPosition = FormStartPosition.CenterParent;

			this.m_SelectCrsCodesUserControl = new SelectGeodeticParametersUserControl();
			this.m_SelectCrsCodesUserControl.Location = new Point(12, 12);
			this.m_SelectCrsCodesUserControl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.m_SelectCrsCodesUserControl.Name = "selectCRScodesUserControl1";
			this.m_SelectCrsCodesUserControl.Size = new Size(742, 204);
			this.m_SelectCrsCodesUserControl.TabIndex = 1;
			// Fill docking lets the panel size the control, so the Location and Size set above
			// only hold until layout runs.
			this.m_SelectCrsCodesUserControl.Dock = DockStyle.Fill;

			m_EspgSettingsPanel.Controls.Add(m_SelectCrsCodesUserControl);

			// Keeps the form 50 pixels wider and taller than the selection control's own minimum;
			// for example, a 600x200 minimum gives 650x250.
			MinimumSize = new Size(m_SelectCrsCodesUserControl.MinimumSize.Width + 50, m_SelectCrsCodesUserControl.MinimumSize.Height + 50);
		}

		internal bool RunDialog()
		{
			// The return value is true whatever the user chose; OK gives the model the system chosen.
			if (ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
			{
				InteractWithModel(DataDirection.SaveSettingsInModel);
			}

			return true;
		}

		private void m_CancelButton_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it and makes ShowDialog return this
			// value.
			DialogResult = DialogResult.Cancel;
		}

		private void m_OkButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void InteractWithModel(DataDirection direction)
		{
			// Any missing link in the model, project or CRS yields null, and the method then
			// returns without any change.
			var crs = (m_QuadriModel as QuadriModel)?.Project?.CRS?.GetEpsgCrs();
			if (m_CrsData != null && crs != null)
			{
				// Zero means an unset id, so only the unset parts of the caller's data are taken
				// from the model. For example, a given projected id with vertical 0 keeps its
				// projected id and gains the model's vertical id. This writes into the caller's
				// object.
				if (m_CrsData.ProjectedCrsId == 0)
				{
					m_CrsData.ProjectedCrsId = crs.ProjectedCrsId;
				}
				if (m_CrsData.VerticalCrsId == 0)
				{
					m_CrsData.VerticalCrsId = crs.VerticalCrsId;
				}
				// Returns before the direction is checked, so when caller data is present neither
				// the load branch nor the save branch below runs.
				m_SelectCrsCodesUserControl.DefineUserSelection(GeodeticParametersContainer.CreateOptions.MISSING, m_CrsData, "Quadri Server");
				return;
			}
			if (crs == null)
			{
				return;
			}
			if (direction == DataDirection.LoadSettingsFromModel)
			{
				m_SelectCrsCodesUserControl.DefineUserSelection(GeodeticParametersContainer.CreateOptions.MISSING, crs, "Quadri Server");
			}
			else if (direction == DataDirection.SaveSettingsInModel)
			{
				((m_QuadriModel as QuadriModel).Project as QuadriProject).CRS.SetEqual(m_SelectCrsCodesUserControl.SelectedCrs);
			}
		}

		/// <summary>
		/// Collects the export candidates reachable from sourceCrsData: each projected and vertical
		/// system once per EPSG id, plus any known compound system whose projected and vertical
		/// pair matches a target. All three lists are new on each call and stay empty when there
		/// are no targets.
		/// </summary>
		private void GetCrsOperations(ICrsData sourceCrsData, out List<GeodeticParameter_Projected> projections, out List<GeodeticParameter_Vertical> verticals, out List<GeodeticParameter_Compound> compounds)
		{
			projections = new List<GeodeticParameter_Projected>();
			verticals = new List<GeodeticParameter_Vertical>();
			compounds = new List<GeodeticParameter_Compound>();

			var projectionKeys = new HashSet<int>();
			var verticalKeys = new HashSet<int>();
			var compoundKeys = new HashSet<int>();

			var availableCompounds =
				new Dictionary<ProjectionVerticalKey, GeodeticParameter_Compound>();
			// Indexes compounds by their projected and vertical pair; when two compounds share a
			// pair, the first one seen is kept.
			foreach (var cmpLands in GeodeticParameterManager.Instance.CompoundGeodeticParameters)
			{
				var key = new ProjectionVerticalKey()
				{
					Projection = cmpLands.ReferencedProjectedGeodeticParameterId,
					Vertical = cmpLands.ReferencedVerticalGeodeticParameterId,
				};
				if (!availableCompounds.ContainsKey(key))
				{
					availableCompounds.Add(key, cmpLands);
				}
			}

			foreach (var target in CoordinateOperationsManager.Instance()
				.GetListOfTargetsForSourceCrs(sourceCrsData))
			{
				var gepCrs = target.GetEpsgCrs();
				// An id of 0 marks an absent part, so a target with only a vertical system adds no
				// projection.
				var hasProj = gepCrs.ProjectedCrsId != 0 && !projectionKeys.Contains(gepCrs.ProjectedCrsId);
				var hasVert = gepCrs.VerticalCrsId != 0 && !verticalKeys.Contains(gepCrs.VerticalCrsId);
				if (hasProj || hasVert)
				{
					var targetInfo = target.GetInfo();
					var projection = targetInfo?.Projection;
					// Both the flag and non-null info are needed. If GetInfo returns null nothing
					// is added for this target, though the compound check below still runs.
					if (hasProj && projection != null)
					{
						projections.Add(new GeodeticParameter_Projected()
						{
							Origin = targetInfo,
							Id = projection.EpsgId,
							Name = projection.Name,
						});
						projectionKeys.Add(projection.EpsgId);
					}
					var vertical = targetInfo?.Vertical;
					if (hasVert && vertical != null)
					{
						verticals.Add(new GeodeticParameter_Vertical()
						{
							Origin = targetInfo,
							Id = vertical.EpsgId,
							Name = vertical.Name,
						});
						verticalKeys.Add(vertical.EpsgId);
					}
				}

				var key = new ProjectionVerticalKey()
				{
					Projection = gepCrs.ProjectedCrsId,
					Vertical = gepCrs.VerticalCrsId,
				};
				// The key uses the target's raw ids, including 0 for an absent part. compoundKeys
				// stops the same compound from being listed twice when several targets share a
				// pair.
				if (availableCompounds.TryGetValue(key, out var compound)
					&& !compoundKeys.Contains(compound.Id))
				{
					compounds.Add(compound);
					compoundKeys.Add(compound.Id);
				}
			}

		}

		private void SetupForExport()
		{
			var qm = (QuadriModel)m_QuadriModel;

			var sourceData = ((QuadriProject)qm.Project).CRS;
			GetCrsOperations(sourceData, out var projections, out var verticals, out var compounds);

			// The List constructor copies the manager's entries, so the control gets its own list.
			var geogs = new List<GeodeticParameter_Geodetic>(GeodeticParameterManager.Instance.GeodeticGeodeticParameters);

			// The caller's data becomes the initial selection only when it is set and defined;
			// otherwise the model's own CRS is used.
			ICrsData fallback = (m_CrsData == null || m_CrsData.IsUndefined)
				? sourceData : m_CrsData;
			m_SelectCrsCodesUserControl.DefineUserSelection(projections, verticals, compounds, geogs, fallback);
		}

		#region IContextHelp Members

		public string ContextHelpID
		{
			// The full type name serves as the help topic key.
			get { return GetType().FullName; }
		}

		#endregion

		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			// Cancel is set before calling base so the form does not enter the standard WinForms
			// help mode; the request goes to HelpUtility instead.
			e.Cancel = true;
			base.OnHelpButtonClicked(e);
			HelpUtility.ProcessHelpRequest(this);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(CrsSettingForm));
			this.m_FormPanel = new System.Windows.Forms.Panel();
			this.m_EspgSettingsPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_OkButton = new System.Windows.Forms.Button();
			this.m_FormPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_FormPanel
			// 
			this.m_FormPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_FormPanel.Controls.Add(this.m_EspgSettingsPanel);
			this.m_FormPanel.Controls.Add(this.label1);
			resources.ApplyResources(this.m_FormPanel, "m_FormPanel");
			this.m_FormPanel.Name = "m_FormPanel";
			// 
			// m_EspgSettingsPanel
			// 
			resources.ApplyResources(this.m_EspgSettingsPanel, "m_EspgSettingsPanel");
			this.m_EspgSettingsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_EspgSettingsPanel.Name = "m_EspgSettingsPanel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_CancelButton
			// 
			resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
			// 
			// m_OkButton
			// 
			resources.ApplyResources(this.m_OkButton, "m_OkButton");
			this.m_OkButton.Name = "m_OkButton";
			this.m_OkButton.UseVisualStyleBackColor = true;
			this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
			this.m_OkButton.Enter += new System.EventHandler(this.m_OkButton_Click);
			// 
			// CrsSettingForm
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this.m_OkButton;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_OkButton);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_FormPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CrsSettingForm";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.CrsSettingForm_Load);
			this.m_FormPanel.ResumeLayout(false);
			this.m_FormPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Value key for the compound lookup. Equality is the default field-by-field struct
		/// comparison, and the hash XORs Projection with Vertical shifted both ways by 16 bits.
		/// Example: Projection 1 and Vertical 2 give (2 &lt;&lt; 16) | 0 = 131072, and XOR 1 gives
		/// 131073.
		/// </summary>
		private struct ProjectionVerticalKey
		{
			public int Projection { get; set; }
			public int Vertical { get; set; }

			public override int GetHashCode()
			{
				return Projection ^ ((Vertical << 16) | (Vertical >> 16));
			}
		}

		#endregion
	}
}
