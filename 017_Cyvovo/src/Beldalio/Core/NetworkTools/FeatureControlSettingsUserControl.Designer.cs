namespace Cyvovo.Novapoint.Core.NetworkTools
{
    partial class FeatureControlSettingsUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeatureControlSettingsUserControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelHeadingBuilding = new System.Windows.Forms.Panel();
            this.labelMergeGeometry = new System.Windows.Forms.Label();
            this.m_CheckOverlappingFeaturesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MinimumLengthLabel = new System.Windows.Forms.Label();
            this.m_MinimumLengthTextBox = new System.Windows.Forms.TextBox();
            this.m_CheckLineExtentLengthsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CheckFeatureCombinations = new System.Windows.Forms.CheckBox();
            this.m_CheckCompleteCoverageCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CheckFeatureDatesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CheckMissingLocationalAttributesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_KmCheckDiffBetweenSegmentAndLinkSeq = new System.Windows.Forms.CheckBox();
            this.m_kmDifLabel = new System.Windows.Forms.Label();
            this.m_sporsegMaximumDiffTextbox = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelHeadingBuilding.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panelHeadingBuilding, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_CheckOverlappingFeaturesCheckBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_MinimumLengthLabel, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_MinimumLengthTextBox, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_CheckLineExtentLengthsCheckBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_CheckFeatureCombinations, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.m_CheckCompleteCoverageCheckBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_CheckFeatureDatesCheckBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_CheckMissingLocationalAttributesCheckBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.m_KmCheckDiffBetweenSegmentAndLinkSeq, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.m_kmDifLabel, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.m_sporsegMaximumDiffTextbox, 3, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelHeadingBuilding
            // 
            resources.ApplyResources(this.panelHeadingBuilding, "panelHeadingBuilding");
            this.panelHeadingBuilding.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tableLayoutPanel1.SetColumnSpan(this.panelHeadingBuilding, 4);
            this.panelHeadingBuilding.Controls.Add(this.labelMergeGeometry);
            this.panelHeadingBuilding.Name = "panelHeadingBuilding";
            // 
            // labelMergeGeometry
            // 
            resources.ApplyResources(this.labelMergeGeometry, "labelMergeGeometry");
            this.labelMergeGeometry.BackColor = System.Drawing.Color.Transparent;
            this.labelMergeGeometry.Name = "labelMergeGeometry";
            // 
            // m_CheckOverlappingFeaturesCheckBox
            // 
            resources.ApplyResources(this.m_CheckOverlappingFeaturesCheckBox, "m_CheckOverlappingFeaturesCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this.m_CheckOverlappingFeaturesCheckBox, 3);
            this.m_CheckOverlappingFeaturesCheckBox.Name = "m_CheckOverlappingFeaturesCheckBox";
            this.m_CheckOverlappingFeaturesCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_MinimumLengthLabel
            // 
            resources.ApplyResources(this.m_MinimumLengthLabel, "m_MinimumLengthLabel");
            this.m_MinimumLengthLabel.Name = "m_MinimumLengthLabel";
            // 
            // m_MinimumLengthTextBox
            // 
            resources.ApplyResources(this.m_MinimumLengthTextBox, "m_MinimumLengthTextBox");
            this.m_MinimumLengthTextBox.Name = "m_MinimumLengthTextBox";
            this.m_MinimumLengthTextBox.Leave += new System.EventHandler(this.m_MinimumLengthTextBox_Leave);
            // 
            // m_CheckLineExtentLengthsCheckBox
            // 
            resources.ApplyResources(this.m_CheckLineExtentLengthsCheckBox, "m_CheckLineExtentLengthsCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this.m_CheckLineExtentLengthsCheckBox, 3);
            this.m_CheckLineExtentLengthsCheckBox.Name = "m_CheckLineExtentLengthsCheckBox";
            this.m_CheckLineExtentLengthsCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_CheckFeatureCombinations
            // 
            resources.ApplyResources(this.m_CheckFeatureCombinations, "m_CheckFeatureCombinations");
            this.tableLayoutPanel1.SetColumnSpan(this.m_CheckFeatureCombinations, 3);
            this.m_CheckFeatureCombinations.Name = "m_CheckFeatureCombinations";
            this.m_CheckFeatureCombinations.UseVisualStyleBackColor = true;
            // 
            // m_CheckCompleteCoverageCheckBox
            // 
            resources.ApplyResources(this.m_CheckCompleteCoverageCheckBox, "m_CheckCompleteCoverageCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this.m_CheckCompleteCoverageCheckBox, 3);
            this.m_CheckCompleteCoverageCheckBox.Name = "m_CheckCompleteCoverageCheckBox";
            this.m_CheckCompleteCoverageCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_CheckFeatureDatesCheckBox
            // 
            resources.ApplyResources(this.m_CheckFeatureDatesCheckBox, "m_CheckFeatureDatesCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this.m_CheckFeatureDatesCheckBox, 3);
            this.m_CheckFeatureDatesCheckBox.Name = "m_CheckFeatureDatesCheckBox";
            this.m_CheckFeatureDatesCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_CheckMissingLocationalAttributesCheckBox
            // 
            resources.ApplyResources(this.m_CheckMissingLocationalAttributesCheckBox, "m_CheckMissingLocationalAttributesCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this.m_CheckMissingLocationalAttributesCheckBox, 3);
            this.m_CheckMissingLocationalAttributesCheckBox.Name = "m_CheckMissingLocationalAttributesCheckBox";
            this.m_CheckMissingLocationalAttributesCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_KmCheckDiffBetweenSegmentAndLinkSeq
            // 
            resources.ApplyResources(this.m_KmCheckDiffBetweenSegmentAndLinkSeq, "m_KmCheckDiffBetweenSegmentAndLinkSeq");
            this.tableLayoutPanel1.SetColumnSpan(this.m_KmCheckDiffBetweenSegmentAndLinkSeq, 3);
            this.m_KmCheckDiffBetweenSegmentAndLinkSeq.Name = "m_KmCheckDiffBetweenSegmentAndLinkSeq";
            this.m_KmCheckDiffBetweenSegmentAndLinkSeq.UseVisualStyleBackColor = true;
            // 
            // m_kmDifLabel
            // 
            resources.ApplyResources(this.m_kmDifLabel, "m_kmDifLabel");
            this.m_kmDifLabel.Name = "m_kmDifLabel";
            // 
            // m_sporsegMaximumDiffTextbox
            // 
            resources.ApplyResources(this.m_sporsegMaximumDiffTextbox, "m_sporsegMaximumDiffTextbox");
            this.m_sporsegMaximumDiffTextbox.Name = "m_sporsegMaximumDiffTextbox";
            this.m_sporsegMaximumDiffTextbox.Leave += new System.EventHandler(this.m_MinimumLengthTextBox_Leave);
            // 
            // FeatureControlSettingsUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FeatureControlSettingsUserControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelHeadingBuilding.ResumeLayout(false);
            this.panelHeadingBuilding.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox m_CheckOverlappingFeaturesCheckBox;
        private System.Windows.Forms.CheckBox m_CheckLineExtentLengthsCheckBox;
        private System.Windows.Forms.CheckBox m_CheckFeatureDatesCheckBox;
        private System.Windows.Forms.CheckBox m_CheckCompleteCoverageCheckBox;
        private System.Windows.Forms.TextBox m_MinimumLengthTextBox;
        private System.Windows.Forms.Label m_MinimumLengthLabel;
        private System.Windows.Forms.CheckBox m_CheckMissingLocationalAttributesCheckBox;
        private System.Windows.Forms.CheckBox m_CheckFeatureCombinations;
        private System.Windows.Forms.Panel panelHeadingBuilding;
        private System.Windows.Forms.Label labelMergeGeometry;
        private System.Windows.Forms.CheckBox m_KmCheckDiffBetweenSegmentAndLinkSeq;
        private System.Windows.Forms.Label m_kmDifLabel;
        private System.Windows.Forms.TextBox m_sporsegMaximumDiffTextbox;
    }
}
