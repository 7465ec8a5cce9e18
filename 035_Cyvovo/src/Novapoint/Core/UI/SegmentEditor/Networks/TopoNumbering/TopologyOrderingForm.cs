/*
 * Shows a dialog for a single numbering tool that is used to compute an ordering rather than to
 * number. The constructor saves the tool's visitor and puts the form's SortingVisitor in its
 * place, so navigation goes into the object exposed as SortingOrder. FormClosing puts the saved
 * visitor back on the tool. On OK, the single editor is saved to the tool, and a tree is built
 * from the route or the net set and navigated. This form opens no edit transaction or model
 * update.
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
	public class TopologyOrderingForm : System.Windows.Forms.Form, IContextHelp
	{
		IEditor m_parentEditor;
		QuadriModel m_model;
		QuadriNetElementQuery m_route = null;
		QuadriNetElementSet m_netSet = null;
		/// <summary>
		/// Holds the tool's own visitor from construction until FormClosing restores it.
		/// </summary>
		Visitor m_saveVisitor = null;
		SortingVisitor m_sortingVisitor = new SortingVisitor();

		private TableLayoutPanel m_rootLayout;
		private ListView m_lstTools;
		private ColumnHeader m_colRuleName;
		private FlowLayoutPanel flowLayoutPanel1;
		private Button m_btnCancel;
		private Button m_btnOk;
		private CheckBox m_chkAppendToSE;
		/// <summary>
		/// The same instance that was assigned to tool.Visitor, so after OK it holds whatever the
		/// navigation fed it.
		/// </summary>
		public SortingVisitor SortingOrder => m_sortingVisitor;

		public TopologyOrderingForm(QuadriModel model, IEditor parentEditor, QuadriNetElementQuery route, QuadriNetElementSet netSet, NumberingTool tool)
		{
			InitializeComponent();
			Icon = Resources.topologynumbering1;
			m_model = model;
			m_parentEditor = parentEditor;
			m_route = route;
			m_netSet = netSet;
			// Must be saved before the swap on the next line, or the original visitor would be
			// lost.
			m_saveVisitor = tool.Visitor;
			tool.Visitor = m_sortingVisitor;
			CreateContaint(tool);
		}

		private void CreateContaint(NumberingTool tool)
		{
			QuadriRefLink refLink = null;
			for (int i = 0; i < m_netSet.Count; ++i)
			{
				refLink = m_netSet.GetItem(i) as QuadriRefLink;
				if (refLink != null)
				{
					break;
				}
			}
			// Only Delstrekning and Sekvens add an item, and the selection below expects that item
			// to exist.
			if (tool == NumberingTool.Delstrekning)
			{
				AddTool(NumberingTool.Delstrekning, new StrekningNumberingDelstrekningControl(), refLink, Resources.SubSectionOrdering);
			}
			else if (tool == NumberingTool.Sekvens)
			{
				AddTool(NumberingTool.Sekvens, new StrekningNumberingSekvensControl(), refLink, Resources.SequenceOrdering);
			}

			m_lstTools.Items[0].Selected = true;
		}

		private ListViewItem AddTool(NumberingTool tool, ITopologyNumberingEditor editor, QuadriRefLink refLink, string text)
		{
			var item = m_lstTools.Items.Add(text);
			item.Tag = editor;
			editor.Editor.Tag = tool;
			editor.Editor.Dock = DockStyle.Fill;
			// The ordering dialog hides the numbering options of the shared editor controls.
			editor.ShowNumberingOptions(false);

			tool.Matcher.UpdateBaseRefLinkWhileNavigating = true;
			tool.Matcher.SetBaseRefLink(refLink);

			var features = tool.Options.GetFeatures(refLink);
			if (features.Count > 0)
				tool.VisitCondition.SetBaseFeature(refLink, features.GetItem(0));

			return item;
		}

		public string ContextHelpID => this.GetType().FullName;

		/// <summary>
		/// Reads the tool back through the Tag chain of the first list item; this form adds just
		/// one item, so index 0 is the tool passed in.
		/// </summary>
		protected NumberingTool Tool
        {
            get
            {
                var item = m_lstTools.Items[0];
                ITopologyNumberingEditor oldEditor = (ITopologyNumberingEditor)item.Tag;
                Control oldControl = oldEditor.Editor;
                NumberingTool oldTool = (NumberingTool)oldControl.Tag;
                return oldTool;
            }
        }

		/// <summary>
		/// Runs on both OK and Cancel, so the tool leaves the dialog with its own visitor again
		/// while SortingOrder stays readable on the form.
		/// </summary>
		private void TopologyOrderingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			NumberingTool tool = Tool;
			tool.Visitor= m_saveVisitor;
		}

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

		private void m_btnOk_Click(object sender, EventArgs e)
		{
			if (m_route == null && m_netSet == null)
			{
				VnMessageBox.Show(Resources.NoNumberingRoute);
			}
			else 
			{
				SaveCurrentEditorToTool();
				NumberingTool tool = Tool;

				TreeNavigator tn = new TreeNavigator();
				NetworkTree fullTree = new NetworkTree();

				// Switches off the browsing behaviour that AddTool enabled before the run's tree
				// is built.
				tool.Matcher.UpdateBaseRefLinkWhileNavigating = false;
				if (m_route != null)
					fullTree.BuildFromRoute(m_model, m_route, tool.Matcher);
				else
					fullTree.BuildFromRoots(m_netSet, tool.Matcher);

				// tool.Visitor is still the sorting visitor here, because it is restored only when
				// the form closes.
				tn.Navigate(fullTree, tool.Options, tool.VisitCondition, tool.Visitor);

				// Setting DialogResult closes the modal form, which raises FormClosing and
				// restores the visitor.
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Same swap as in the numbering form, though with a single item only the first selection
		/// adds the editor.
		/// </summary>
		private void OnToolChanged(object sender, EventArgs e)
		{
			if (m_lstTools.SelectedItems.Count != 1)
				return;
			var item = m_lstTools.SelectedItems[0];
			ITopologyNumberingEditor oldEditor = (ITopologyNumberingEditor)item.Tag;
			Control oldControl = oldEditor.Editor;
			NumberingTool oldTool = (NumberingTool)oldControl.Tag;
			Control control = SaveCurrentEditorToTool();
			if (control != null)
				m_rootLayout.Controls.Remove(control);

			m_rootLayout.Controls.Add(oldControl, 1, 0);
			oldEditor.LoadTool(oldTool, m_model);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopologyOrderingForm));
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
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_chkAppendToSE
			// 
			resources.ApplyResources(this.m_chkAppendToSE, "m_chkAppendToSE");
			this.m_chkAppendToSE.Checked = true;
			this.m_chkAppendToSE.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chkAppendToSE.Name = "m_chkAppendToSE";
			this.m_chkAppendToSE.UseVisualStyleBackColor = true;
			// 
			// TopologyOrderingForm
			// 
			this.AcceptButton = this.m_btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_rootLayout);
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TopologyOrderingForm";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TopologyOrderingForm_FormClosing);
			this.m_rootLayout.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
