/*
 * Shows a dialog that lists two numbering tools, Delstrekning and Sekvens, each paired with its
 * own editor control, and runs them over a road network. Each list item's Tag holds its editor,
 * and that editor's control Tag holds the tool. Selecting an item saves the editor shown in cell
 * (1,0) back to its own tool, then shows the selected editor there. On OK, all tools run inside an
 * edit transaction and a model update. Each tool builds a network tree from the route, or from the
 * net set when there is no route, and navigates it with its own options, visit condition and
 * visitor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering
{
	/// <summary>
	/// Tilordning av topologi koordinater til vegnett.
	/// </summary>
	public class TopologyNumberingForm : System.Windows.Forms.Form, IContextHelp
	{
		QuadriModel m_model;
		IEditor m_parentEditor;
		QuadriNetElementQuery m_route = null;
		QuadriNetElementSet m_netSet = null;
		/// <summary>
		/// Filled only by OnOk when the append checkbox is checked, and null otherwise. Keys are
		/// branch keys of the built tree, and each value is the first ref link of that branch. A
		/// later matcher's tree overwrites entries that have the same key.
		/// </summary>
		public Dictionary<int, QuadriRefLink> UpdatedRefLinks = null; // Corrected RefLinks
		private TableLayoutPanel m_rootLayout;
		private ListView m_lstTools;
		private ColumnHeader m_colRuleName;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button m_btnCancel;
		private Button m_btnOk;
		private CheckBox m_chkAppendToSE; 

		public TopologyNumberingForm(QuadriModel model, IEditor parentEditor, QuadriNetElementQuery route, QuadriNetElementSet netSet)
		{
			InitializeComponent();
			Icon = Resources.topologynumbering1;
			m_model = model;
			m_parentEditor = parentEditor;
			m_route = route;
			m_netSet = netSet;

			CreateContaint();
		}

		public string ContextHelpID => this.GetType().FullName;

		/// <summary>
		/// OnToolChanged and OnOk follow this Tag chain from item to editor to tool. The tool's
		/// matcher is seeded with the ref link, and its visit condition is seeded only when the
		/// options return at least one feature for that link.
		/// </summary>
		private ListViewItem AddTool(NumberingTool tool, ITopologyNumberingEditor editor, QuadriRefLink refLink)
		{
			var item = m_lstTools.Items.Add(tool.Name);
			item.Tag = editor;
			editor.Editor.Tag = tool;
			editor.Editor.Dock = DockStyle.Fill;

			// Left on while the user browses in the editor; OnOk switches it off before building
			// the tree for the actual run.
			tool.Matcher.UpdateBaseRefLinkWhileNavigating = true;
			tool.Matcher.SetBaseRefLink(refLink);

			var features = tool.Options.GetFeatures(refLink);
			if (features.Count > 0)
				tool.VisitCondition.SetBaseFeature(refLink, features.GetItem(0));

			return item;
		}

		private void CreateContaint()
		{
			// Takes the first element of the net set that is a QuadriRefLink. If there is none,
			// refLink stays null and both tools are seeded with null.
			QuadriRefLink refLink = null;
			for (int i = 0; i < m_netSet.Count; ++i)
			{
				refLink = m_netSet.GetItem(i) as QuadriRefLink;
				if (refLink != null)
				{
					break;
				}
			}

			AddTool(NumberingTool.Delstrekning, new StrekningNumberingDelstrekningControl(), refLink);
			AddTool(NumberingTool.Sekvens, new StrekningNumberingSekvensControl(), refLink);

			// Selecting the first item raises SelectedIndexChanged, so OnToolChanged shows the
			// Delstrekning editor.
			m_lstTools.Items[0].Selected = true;
		}

		private void OnToolChanged(object sender, EventArgs e)
		{
			// Deselecting also raises this event with no items selected; only a single new
			// selection swaps editors.
			if (m_lstTools.SelectedItems.Count != 1)
				return;
			var item = m_lstTools.SelectedItems[0];
			ITopologyNumberingEditor oldEditor = (ITopologyNumberingEditor)item.Tag;
			Control oldControl = oldEditor.Editor;
			NumberingTool oldTool = (NumberingTool)oldControl.Tag;
			// Must run before the new control is added, because it reads cell (1,0), which still
			// holds the previous editor, and writes that editor back to its own tool.
			Control control = SaveCurrentEditorToTool();
			if (control != null)
				m_rootLayout.Controls.Remove(control);

			m_rootLayout.Controls.Add(oldControl, 1, 0);
			oldEditor.LoadTool(oldTool, m_model);
		}

		/// <summary>
		/// Returns the control currently in the editor cell, or null before the first selection, so
		/// the caller can remove it.
		/// </summary>
		private Control SaveCurrentEditorToTool()
		{
			var control = m_rootLayout.GetControlFromPosition(1, 0);
			if (control != null)
			{
				var editor = control as ITopologyNumberingEditor;
				if (editor != null)
					editor.SaveToTool((NumberingTool)control.Tag);
			}
			return control;
		}

		private void OnOk(object sender, EventArgs e)
		{
			// The editor on screen has only been saved when the user switched away from it, so it
			// is saved here before the tools are gathered.
			SaveCurrentEditorToTool();
			List<NumberingTool> tools = new List<NumberingTool>();
			foreach (ListViewItem item in m_lstTools.Items)
			{
				ITopologyNumberingEditor editor = (ITopologyNumberingEditor)item.Tag;
				Control oldControl = editor.Editor;
				NumberingTool tool = (NumberingTool)oldControl.Tag;
				tools.Add(tool);
			}
			if (tools.Count == 0) {
				VnMessageBox.Show(Resources.NoNumberingTool);
			}
			else if (m_route == null && m_netSet == null) {
				VnMessageBox.Show(Resources.NoNumberingRoute);
			} else {
				if (TransactionManager.Ins.BeginEdit(m_parentEditor, m_model, null)) {
					try {
						m_model.BeginUpdate();
						TreeNavigator tn = new TreeNavigator();
						NetworkTree fullTree = new NetworkTree();
						RefLinkMatcher lastMatcher = null;
						foreach (NumberingTool tool in tools) {
							// Consecutive tools that share one matcher reuse the tree already
							// built; a different matcher rebuilds fullTree.
							if (tool.Matcher != lastMatcher) {
								tool.Matcher.UpdateBaseRefLinkWhileNavigating = false;
								if (m_route != null)
									fullTree.BuildFromRoute(m_model, m_route, tool.Matcher);
								else
									fullTree.BuildFromRoots(m_netSet, tool.Matcher);
								lastMatcher = tool.Matcher;

								if (m_chkAppendToSE.Checked) {
									if (UpdatedRefLinks == null)
										UpdatedRefLinks = new Dictionary<int, QuadriRefLink>{};
									foreach (var branch in fullTree.AllBraches)
										UpdatedRefLinks[branch.Key] = branch.Value[0].RefLink;
								}
							}
							tn.Navigate(fullTree, tool.Options, tool.VisitCondition, tool.Visitor);
						}
					} finally {
						// Runs even if navigation throws, so the model update and the edit
						// transaction are always closed.
						m_model.EndUpdate();
						TransactionManager.Ins.EndEdit(m_parentEditor, m_model);
					}
				}
				// Also set when BeginEdit returns false, which closes the dialog without
				// navigating.
				DialogResult = DialogResult.OK;
			}
		}
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopologyNumberingForm));
			this.m_rootLayout = new System.Windows.Forms.TableLayoutPanel();
			this.m_lstTools = new System.Windows.Forms.ListView();
			this.m_colRuleName = new System.Windows.Forms.ColumnHeader();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_chkAppendToSE = new System.Windows.Forms.CheckBox();
			this.m_rootLayout.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_rootLayout
			// 
			resources.ApplyResources(this.m_rootLayout, "m_rootLayout");
			this.m_rootLayout.Controls.Add(this.m_lstTools, 0, 0);
			this.m_rootLayout.Controls.Add(this.flowLayoutPanel1, 0, 1);
			this.m_rootLayout.Name = "m_rootLayout";
			// 
			// m_lstTools
			// 
			this.m_lstTools.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_colRuleName});
			resources.ApplyResources(this.m_lstTools, "m_lstTools");
			this.m_lstTools.FullRowSelect = true;
			this.m_lstTools.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_lstTools.HideSelection = false;
			this.m_lstTools.MultiSelect = false;
			this.m_lstTools.Name = "m_lstTools";
			this.m_lstTools.UseCompatibleStateImageBehavior = false;
			this.m_lstTools.View = System.Windows.Forms.View.Details;
			this.m_lstTools.SelectedIndexChanged += new System.EventHandler(this.OnToolChanged);
			// 
			// m_colRuleName
			// 
			resources.ApplyResources(this.m_colRuleName, "m_colRuleName");
			// 
			// flowLayoutPanel1
			// 
			this.m_rootLayout.SetColumnSpan(this.flowLayoutPanel1, 2);
			this.flowLayoutPanel1.Controls.Add(this.m_btnCancel);
			this.flowLayoutPanel1.Controls.Add(this.m_btnOk);
			this.flowLayoutPanel1.Controls.Add(this.m_chkAppendToSE);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_btnOk
			// 
			resources.ApplyResources(this.m_btnOk, "m_btnOk");
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.UseVisualStyleBackColor = true;
			this.m_btnOk.Click += new System.EventHandler(this.OnOk);
			// 
			// m_chkAppendToSE
			// 
			resources.ApplyResources(this.m_chkAppendToSE, "m_chkAppendToSE");
			this.m_chkAppendToSE.Checked = true;
			this.m_chkAppendToSE.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chkAppendToSE.Name = "m_chkAppendToSE";
			this.m_chkAppendToSE.UseVisualStyleBackColor = true;
			// 
			// TopologyNumberingForm
			// 
			this.AcceptButton = this.m_btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_rootLayout);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TopologyNumberingForm";
			this.ShowInTaskbar = false;
			this.m_rootLayout.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
