/*
 * A wizard page for building a feature catalogue. On opening, it reads owner and producer from the
 * shared FeatureCatalogueGeneratorInfo into the catalogue control. On closing, it writes the
 * control's file name list back as ExcelFiles. Both steps find the info object through
 * FindObjectOfType. If the object is missing on opening, an error box is shown and an exception
 * thrown; if it is missing on closing, nothing is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI.Wizards.Controls;
using Cyvovo.Novapoint.Forms;

namespace Cyvovo.Novapoint.Wizard
{
    public class FeatureCatalogueGeneratorWizardPage : WizardPageControl
    {
        private Label label1;
        private CreateFeatureCatalogueUserControl createFeatureCatalogueUserControl;
        private FeatureCatalogueGeneratorInfo m_FcData;

        private System.ComponentModel.IContainer components = null;

        public FeatureCatalogueGeneratorWizardPage()
        {
            InitializeComponent();
            SummaryText = Resources.WizardPage_Type_registry;
        }

        public override void PageOpening()
        {
            base.PageOpening();
            m_FcData = FindObjectOfType(typeof(FeatureCatalogueGeneratorInfo))
                as FeatureCatalogueGeneratorInfo;
            if (m_FcData != null)
            {
                // Only owner and producer go into the control, so ExcelFiles chosen on an earlier
                // visit are not shown again when the page reopens.
                createFeatureCatalogueUserControl.SetOwnerAndProducer(m_FcData.Owner, m_FcData.Producer);
            }
            else 
            {
                string message = Resources.Cannot_find_CrsData;
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Throwing here keeps the page from running without an info object to read from.
                throw new Exception(message);
            }  
        }

        public override void PageClosing()
        {
            base.PageClosing();
            // The list is read from the control before the lookup, so it is fetched even when no
            // info object exists and then discarded.
            List<string> fileName = createFeatureCatalogueUserControl.FcFileName;
            FeatureCatalogueGeneratorInfo data = (FindObjectOfType(typeof(FeatureCatalogueGeneratorInfo)) as FeatureCatalogueGeneratorInfo);
            if (data != null)
                data.ExcelFiles = fileName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.createFeatureCatalogueUserControl = new CreateFeatureCatalogueUserControl();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // createFeatureCatalogueUserControl
            // 
            this.createFeatureCatalogueUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.createFeatureCatalogueUserControl.Location = new System.Drawing.Point(0, 53);
            this.createFeatureCatalogueUserControl.MinimumSize = new System.Drawing.Size(527, 290);
            this.createFeatureCatalogueUserControl.Name = "createFeatureCatalogueUserControl";
            this.createFeatureCatalogueUserControl.Size = new System.Drawing.Size(536, 300);
            this.createFeatureCatalogueUserControl.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(536, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Feature Catalogue";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FeatureCatalogueGeneratorWizardPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.createFeatureCatalogueUserControl);
            this.Controls.Add(this.label1);
            this.Name = "FeatureCatalogueGeneratorWizardPage";
            this.Size = new System.Drawing.Size(536, 346);
            this.ResumeLayout(false);

        }
    }
}
