using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    partial class ModelSettingsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelSettingsControl));
            panel1 = new System.Windows.Forms.Panel();
            label14 = new System.Windows.Forms.Label();
            m_gridModels = new DevExpress.XtraGrid.GridControl();
            m_modelView = new DevExpress.XtraGrid.Views.Grid.GridView();
            m_nameCol = new DevExpress.XtraGrid.Columns.GridColumn();
            m_selectCol = new DevExpress.XtraGrid.Columns.GridColumn();
            m_selModelEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            label4 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            m_attachmentLevel = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_gridModels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_modelView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_selModelEdit)).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            panel1.Controls.Add(label14);
            panel1.Name = "panel1";
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.BackColor = System.Drawing.Color.Transparent;
            label14.Name = "label14";
            // 
            // m_gridModels
            // 
            resources.ApplyResources(m_gridModels, "m_gridModels");
            m_gridModels.MainView = m_modelView;
            m_gridModels.Name = "m_gridModels";
            m_gridModels.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { m_selModelEdit });
            m_gridModels.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { m_modelView });
            // 
            // m_modelView
            // 
            m_modelView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { m_nameCol, m_selectCol });
            m_modelView.GridControl = m_gridModels;
            m_modelView.Name = "m_modelView";
            m_modelView.OptionsView.ShowGroupPanel = false;
            // 
            // m_nameCol
            // 
            resources.ApplyResources(m_nameCol, "m_nameCol");
            m_nameCol.FieldName = "Name";
            m_nameCol.Name = "m_nameCol";
            m_nameCol.OptionsColumn.AllowEdit = false;
            // 
            // m_selectCol
            // 
            resources.ApplyResources(m_selectCol, "m_selectCol");
            m_selectCol.ColumnEdit = m_selModelEdit;
            m_selectCol.FieldName = "IsSelected";
            m_selectCol.Name = "m_selectCol";
            // 
            // m_selModelEdit
            // 
            resources.ApplyResources(m_selModelEdit, "m_selModelEdit");
            m_selModelEdit.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgCheckBox1;
            m_selModelEdit.Name = "m_selModelEdit";
            m_selModelEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(OnSelectedModelChanging);
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Name = "label4";
            // 
            // panel2
            // 
            resources.ApplyResources(panel2, "panel2");
            panel2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            panel2.Controls.Add(label1);
            panel2.Name = "panel2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Name = "label1";
            // 
            // m_attachmentLevel
            // 
            resources.ApplyResources(m_attachmentLevel, "m_attachmentLevel");
            m_attachmentLevel.FormattingEnabled = true;
            m_attachmentLevel.Items.AddRange(new object[] { resources.GetString("m_attachmentLevel.Items"), resources.GetString("m_attachmentLevel.Items1"), resources.GetString("m_attachmentLevel.Items2"), resources.GetString("m_attachmentLevel.Items3"), resources.GetString("m_attachmentLevel.Items4"), resources.GetString("m_attachmentLevel.Items5"), resources.GetString("m_attachmentLevel.Items6"), resources.GetString("m_attachmentLevel.Items7"), resources.GetString("m_attachmentLevel.Items8"), resources.GetString("m_attachmentLevel.Items9"), resources.GetString("m_attachmentLevel.Items10") });
            m_attachmentLevel.Name = "m_attachmentLevel";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Name = "label2";
            // 
            // ModelSettingsControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ButtonHighlight;
            Controls.Add(m_attachmentLevel);
            Controls.Add(label2);
            Controls.Add(label4);
            Controls.Add(m_gridModels);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Name = "ModelSettingsControl";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_gridModels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_modelView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_selModelEdit)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label14;
        private DevExpress.XtraGrid.GridControl m_gridModels;
        private DevExpress.XtraGrid.Views.Grid.GridView m_modelView;
        private DevExpress.XtraGrid.Columns.GridColumn m_nameCol;
        private DevExpress.XtraGrid.Columns.GridColumn m_selectCol;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_selModelEdit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_attachmentLevel;
        private System.Windows.Forms.Label label2;
    }
}
