/*
 * A wizard page where the user picks a coordinate reference system, and the choice is copied into
 * the shared CrsData object. On opening, the page finds that object through FindObjectOfType and
 * passes it to the geodetic parameter control as the starting selection. If no CrsData is found,
 * the page shows an error box and throws. On closing, it looks the object up again and copies the
 * control's selected CRS into it with SetEqual.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI.Wizards.Controls;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Wizard
{
    public class CrsWizardPage : WizardPageControl
    {
        CrsData m_CrsData = null;

        private Label label1;
        private SelectGeodeticParametersUserControl selectGeodeticParametersUserControl1;

        private System.ComponentModel.IContainer components = null;

        public CrsWizardPage()
        {
            InitializeComponent();
            SummaryText = Resources.WizardPage_Coordinate_Reference_System;
        }

        public override void PageOpening()
        {
            base.PageOpening();
            m_CrsData = FindObjectOfType(typeof(CrsData)) as CrsData;
            if (m_CrsData != null)
            {
                this.selectGeodeticParametersUserControl1.DefineUserSelection(Quadri.GeodeticParameters.GeodeticParametersContainer.CreateOptions.RequireExactUserCreation, m_CrsData, "Template");
            }
            else 
            {
                string message = Resources.Cannot_find_CrsData;
                MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Throwing after the message box stops the page from carrying on with no CrsData
                // to bind the control to.
                throw new Exception(message);
            }  
        }

        public override void PageClosing()
        {
            base.PageClosing();
            // The object is looked up again here rather than taken from m_CrsData, and a missing
            // object is simply skipped.
            CrsData data = FindObjectOfType(typeof(CrsData)) as CrsData;
            if (data != null)
                data.SetEqual(this.selectGeodeticParametersUserControl1.SelectedCrs);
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
            this.selectGeodeticParametersUserControl1 = new SelectGeodeticParametersUserControl();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // selectGeodeticParametersUserControl1
            // 
            this.selectGeodeticParametersUserControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectGeodeticParametersUserControl1.Location = new System.Drawing.Point(0, 53);
            this.selectGeodeticParametersUserControl1.MinimumSize = new System.Drawing.Size(527, 290);
            this.selectGeodeticParametersUserControl1.Name = "selectGeodeticParametersUserControl1";
            this.selectGeodeticParametersUserControl1.Size = new System.Drawing.Size(536, 300);
            this.selectGeodeticParametersUserControl1.TabIndex = 1;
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
            this.label1.Text = "Coordinate Reference System";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CrsWizardPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.selectGeodeticParametersUserControl1);
            this.Controls.Add(this.label1);
            this.Name = "CrsWizardPage";
            this.Size = new System.Drawing.Size(536, 346);
            this.ResumeLayout(false);

        }
    }
}
