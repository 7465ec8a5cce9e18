/*
 * A WinForms control that shows one grid row per location feature of a classification config and
 * lets the user edit a default code and description for each, keyed by feature type id. The
 * constructor keeps the tool options, builds the designer controls, then fills the grid from the
 * config and from the options' existing code and description dictionaries. SaveToTask later writes
 * the grid back into those same options dictionaries. Each row's Tag carries its
 * ClassificationLocationFeature, and SaveToTask reads it back, so rows must come from
 * LoadDefaultValue.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Collections;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public class ClassificationLocationCustomizedFeatureSettings : UserControl
    {
        /// <summary>
        /// Tool options read when the grid is filled and written by SaveToTask.
        /// </summary>
        private ClassificationLocationToolOptions m_options;
        #region member variables
        private IContainer components;
        
        private Panel panel1;
        private System.Windows.Forms.Label label14;
        private DataGridView m_defaultCodes;
        private DataGridViewTextBoxColumn m_colLocationFeatureType;
        private DataGridViewTextBoxColumn m_colDefaultCode;
        private DataGridViewTextBoxColumn m_colDefDesc;
        #endregion

        #region initialization + dispose
        public ClassificationLocationCustomizedFeatureSettings(
            ClassificationLocationToolOptions options, ClassificationConfig config)
        {
            m_options = options;
            // Must run before LoadDefaultValue, because the grid and column fields are null until
            // InitializeComponent creates them.
            InitializeComponent();
            LoadDefaultValue(config);
        }

        private void LoadDefaultValue(ClassificationConfig config)
        {
            // With no location features the grid keeps zero rows, so a later SaveToTask just
            // leaves both dictionaries empty.
            if(config.LocationFeatures == null)
            {
                return;
            }
            // AllowUserToAddRows is false, so RowCount equals the feature count and row i pairs
            // with LocationFeatures[i].
            m_defaultCodes.RowCount = config.LocationFeatures.Count;
            var codes = m_options.DefaultLocationFeatureCodes;
            var desc = m_options.DefaultLocationFeatureDecriptions;
            // The cast requires CurrentProject to be a QuadriProjectBase.
            var featureTypes = ((QuadriProjectBase)m_options.CurrentProject).FeatureTypes;
            for(int i = 0; i < m_defaultCodes.RowCount; i++)
            {
                var locationFeature = config.LocationFeatures[i];
                DataGridViewRow row = m_defaultCodes.Rows[i];
                DataGridViewCell cell = row.Cells[m_colLocationFeatureType.Index];

                QuadriFeatureTypeItem item;
                // When the project has no feature type for this id, the cell shows the raw id
                // instead of a name.
                if(featureTypes.TryGetValue(locationFeature.FeatureTypeId, out item))
                {
                    cell.Value = item.Name;
                }
                else
                {
                    cell.Value = locationFeature.FeatureTypeId;
                }
                // Keeps the feature on the row so SaveToTask gets its id back whatever text the
                // first column shows.
                row.Tag = locationFeature;

                DataGridViewCell codeCell = row.Cells[m_colDefaultCode.Index];
                string code;
                // A feature with no stored code leaves the cell empty.
                if(codes != null && codes.TryGetValue(locationFeature.FeatureTypeId, out code))
                {
                    codeCell.Value = code;
                }

                DataGridViewCell descCell = row.Cells[m_colDefDesc.Index];
                string description;
                if (desc != null && desc.TryGetValue(locationFeature.FeatureTypeId, out description))
                {
                    descCell.Value = description;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be
        /// disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region component designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassificationLocationCustomizedFeatureSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.m_defaultCodes = new System.Windows.Forms.DataGridView();
            this.m_colLocationFeatureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colDefaultCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_colDefDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_defaultCodes)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel1.Controls.Add(this.label14);
            this.panel1.Name = "panel1";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Name = "label14";
            // 
            // m_defaultCodes
            // 
            this.m_defaultCodes.AllowUserToAddRows = false;
            this.m_defaultCodes.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.m_defaultCodes, "m_defaultCodes");
            this.m_defaultCodes.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.m_defaultCodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_defaultCodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colLocationFeatureType,
            this.m_colDefaultCode,
            this.m_colDefDesc});
            this.m_defaultCodes.Name = "m_defaultCodes";
            // 
            // m_colLocationFeatureType
            // 
            resources.ApplyResources(this.m_colLocationFeatureType, "m_colLocationFeatureType");
            this.m_colLocationFeatureType.Name = "m_colLocationFeatureType";
            this.m_colLocationFeatureType.ReadOnly = true;
            // 
            // m_colDefaultCode
            // 
            resources.ApplyResources(this.m_colDefaultCode, "m_colDefaultCode");
            this.m_colDefaultCode.Name = "m_colDefaultCode";
            // 
            // m_colDefDesc
            // 
            resources.ApplyResources(this.m_colDefDesc, "m_colDefDesc");
            this.m_colDefDesc.Name = "m_colDefDesc";
            // 
            // ClassificationLocationCustomizedFeatureSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.m_defaultCodes);
            this.Controls.Add(this.panel1);
            this.Name = "ClassificationLocationCustomizedFeatureSettings";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_defaultCodes)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public bool SaveToTask()
        {
            var codes = m_options.DefaultLocationFeatureCodes;
            if (codes == null)
            {
                codes = new Dictionary<int, string>();
                m_options.DefaultLocationFeatureCodes = codes;
            }
            else
            {
                // Clearing keeps the same dictionary instance in the options, and drops entries
                // for features not shown in the grid.
                codes.Clear();
            }
            var description = m_options.DefaultLocationFeatureDecriptions;
            if (description == null)
            {
                description = new Dictionary<int, string>();
                m_options.DefaultLocationFeatureDecriptions = description;
            }
            else
            {
                description.Clear();
            }
            for (int i = 0; i < m_defaultCodes.RowCount; i++)
            {
                DataGridViewRow row = m_defaultCodes.Rows[i];
                var locationFeature = (ClassificationLocationFeature)row.Tag;
                DataGridViewCell codeCell = row.Cells[m_colDefaultCode.Index];
                string code = codeCell.Value == null ? null : codeCell.Value.ToString();
                // Empty or whitespace-only cells add no entry, so blanking a cell removes that
                // feature's default code.
                if (!string.IsNullOrWhiteSpace(code))
                {
                    // The indexer overwrites, so if two rows share a FeatureTypeId the later row's
                    // value wins.
                    codes[locationFeature.FeatureTypeId] = code;
                }
                DataGridViewCell descCell = row.Cells[m_colDefDesc.Index];
                string desc = descCell.Value == null ? null : descCell.Value.ToString();
                if (!string.IsNullOrWhiteSpace(desc))
                {
                    description[locationFeature.FeatureTypeId] = desc;
                }
            }
            // Every path reaches this line, so the method always returns true.
            return true;
        }
    }
}
