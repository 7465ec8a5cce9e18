/*
 * Collects the starting value for a road number counter. IsValid accepts only whole numbers from 1
 * to 99999. PageClosing writes the parsed number into the AFPTemplateData found through
 * FindObjectOfType, and leaves that object unchanged when none is found or the text does not
 * parse.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Collections;
using Cyvovo.Core.UI.Wizards.Controls;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    internal class AFPTemplateRoadRefWizard : WizardPageControl
    {
        private Label label1;
        private TextBox roadCounterStart;
        private TextBox textBox1;
        
        public AFPTemplateRoadRefWizard()
        {
            InitializeComponent();
        }

        public override void PageClosing()
        {
            base.PageClosing();

            AFPTemplateData td = FindObjectOfType(typeof(AFPTemplateData)) as AFPTemplateData;

            int start = 0;
            if (td != null && int.TryParse(roadCounterStart.Text, out start))
                td.RoadNumberCounterStart = start;
        }

        public override bool IsValid()
        {
            int start = 0;
            // For example, "00042" parses to 42 and passes, "100000" parses but fails the upper
            // bound, and "" or "12a" fail TryParse.
            if (int.TryParse(roadCounterStart.Text, out start) == true && start >= 1 && start <= 99999)
            {
                return true;
            }

            return false;
        }


        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.roadCounterStart = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();

            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 21);

            this.label1.TabIndex = 0;
            this.label1.Text = Resources.RoadNumberCounterStart;
            // 
            // roadCounterStart
            // 
            this.roadCounterStart.Location = new System.Drawing.Point(149, 7);
            this.roadCounterStart.Name = "roadCounterStart";
            this.roadCounterStart.Size = new System.Drawing.Size(100, 20);
            this.roadCounterStart.TabIndex = 1;

            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(7, 34);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(242, 48);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = Resources.RoadNumberCounterStartDescription;

            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.roadCounterStart);
            this.Controls.Add(this.label1);
            this.Name = "AFPTemplateRoadRefWizard";
            this.Size = new System.Drawing.Size(333, 95);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
