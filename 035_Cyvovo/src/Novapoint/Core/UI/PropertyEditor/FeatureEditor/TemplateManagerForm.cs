/*
 * A dialog listing the manager's templates in a grid with one editable name column, used to add,
 * rename and delete templates. The grid is bound to a list copied from the manager's dictionary,
 * so DataSource is reassigned after each add or delete. A rename goes through the Template.Name
 * setter once OnValidating accepts the name. The current template is drawn green and predefined
 * ones gray. Predefined templates cannot be edited or deleted, and the current one cannot be
 * deleted.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	public partial class TemplateManagerForm : DevExpress.XtraEditors.XtraForm
	{
		public TemplateManagerForm()
		{
			InitializeComponent();
			m_templates.DataSource = TemplateManager.Ins.Templates.Values.ToList();
		}
		private void OnValidating(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			// Blank names and names already in the manager (ignoring case) are rejected before
			// they reach the Name setter.
			e.Valid = TemplateManager.Ins.IsValidTemplateName(e.Value.ToString());
			if (!e.Valid)
            {
				e.ErrorText = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.InvalidTemplateName;
			}
		}
		/// <summary>
		/// Asks once, then removes each selected row except the current and predefined templates,
		/// which are skipped silently. The file is saved once at the end.
		/// </summary>
		private void OnDeletes(object sender, EventArgs e)
		{
			var rows = m_view.GetSelectedRows();
			if (rows == null) return;
			if (VnMessageBox.Show(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.DeleteTemplateAsk,
				Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Warning,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			foreach (var handle in rows)
            {
				var template = m_view.GetRow(handle) as Template;
				if (TemplateManager.Ins.IsCurrent(template) || TemplateManager.Ins.IsPredefined(template))
					continue;
				TemplateManager.Ins.Templates.Remove(template.Name);
            }
			TemplateManager.Ins.Save();
			m_templates.DataSource = TemplateManager.Ins.Templates.Values.ToList();
		}
		private void OnCustomRowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
		{
			var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
			var template = (Template)view.GetRow(e.RowHandle);
			if (template == null) return;
			if(TemplateManager.Ins.IsCurrent(template))
            {
				e.Appearance.BackColor = Color.SeaGreen;
				e.Appearance.BackColor2 = Color.LightSeaGreen;
			}
			else if(TemplateManager.Ins.IsPredefined(template))
            {
				e.Appearance.BackColor = Color.Gray;
				e.Appearance.BackColor2 = Color.LightGray;
			}
		}
		private void OnShowingEditor(object sender, CancelEventArgs e)
		{
			var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
			var template = (Template)view.GetRow(view.FocusedRowHandle);
			// Blocks the name editor on predefined rows, so their names never change.
			if (TemplateManager.Ins.IsPredefined(template)) e.Cancel = true;
		}
		private void OnNew(object sender, EventArgs e)
		{
			string baseName = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.DefTemplateName;
			int count = 1;
			Template template = null;
			// Tries the base name, then base + " 1", " 2" and so on. Example: if the base name and
			// "base 1" exist, the third attempt, "base 2", is accepted.
			while ((template = TemplateManager.Ins.AddTemplate(baseName)) == null)
				baseName = Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.DefTemplateName + " " + count++;

			template.ResetToDefault();

			m_templates.DataSource = TemplateManager.Ins.Templates.Values.ToList();
			// Focus on the new row and open the editor:
			var view = m_templates.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
			view.FocusedColumn = m_colName;
			view.FocusedRowHandle = view.RowCount - 1;
			m_templates.MainView.ShowEditor();
		}
	}
	partial class TemplateManagerForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateManagerForm));
			this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnDelete = new DevExpress.XtraEditors.SimpleButton();
			this.m_templates = new DevExpress.XtraGrid.GridControl();
			this.m_view = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_colName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_btnNew = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.m_templates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_view)).BeginInit();
			this.SuspendLayout();
			// 
			// m_btnOk
			// 
			resources.ApplyResources(this.m_btnOk, "m_btnOk");
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOk.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.close_16x16;
			this.m_btnOk.Name = "m_btnOk";
			// 
			// m_btnDelete
			// 
			resources.ApplyResources(this.m_btnDelete, "m_btnDelete");
			this.m_btnDelete.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.deletegroupfooter_16x16;
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Click += new System.EventHandler(this.OnDeletes);
			// 
			// m_templates
			// 
			resources.ApplyResources(this.m_templates, "m_templates");
			this.m_templates.MainView = this.m_view;
			this.m_templates.Name = "m_templates";
			this.m_templates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_view});
			// 
			// m_view
			// 
			this.m_view.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_colName});
			this.m_view.GridControl = this.m_templates;
			this.m_view.Name = "m_view";
			this.m_view.OptionsSelection.MultiSelect = true;
			this.m_view.OptionsView.ShowGroupPanel = false;
			this.m_view.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.OnCustomRowStyle);
			this.m_view.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.OnShowingEditor);
			this.m_view.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.OnValidating);
			// 
			// m_colName
			// 
			resources.ApplyResources(this.m_colName, "m_colName");
			this.m_colName.FieldName = "Name";
			this.m_colName.Name = "m_colName";
			// 
			// m_btnNew
			// 
			resources.ApplyResources(this.m_btnNew, "m_btnNew");
			this.m_btnNew.ImageOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.addgroupfooter_16x16;
			this.m_btnNew.Name = "m_btnNew";
			this.m_btnNew.Click += new System.EventHandler(this.OnNew);
			// 
			// TemplateManagerForm
			// 
			this.AcceptButton = this.m_btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_templates);
			this.Controls.Add(this.m_btnNew);
			this.Controls.Add(this.m_btnDelete);
			this.Controls.Add(this.m_btnOk);
			this.HelpButton = true;
			this.IconOptions.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.namemanager_16x16;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TemplateManagerForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.m_templates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_view)).EndInit();
			this.ResumeLayout(false);

		}
		private DevExpress.XtraEditors.SimpleButton m_btnOk;
		private DevExpress.XtraEditors.SimpleButton m_btnDelete;
		private DevExpress.XtraGrid.GridControl m_templates;
		private DevExpress.XtraGrid.Views.Grid.GridView m_view;
		private DevExpress.XtraGrid.Columns.GridColumn m_colName;
		private SimpleButton m_btnNew;
		#endregion
	}
}
