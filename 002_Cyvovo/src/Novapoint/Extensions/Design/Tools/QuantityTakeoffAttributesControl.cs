/*
 * A Windows Forms user control that shows one panel holding one label. The text, size and
 * placement of both come from the control's resource file through ApplyResources. The constructor
 * first builds the designer layout and then stores the options object passed in.
 */
using System.Windows.Forms;
using System.Drawing;
using Cyvovo.Novapoint;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class QuantityTakeoffAttributesControl : UserControl
    {
        private QuantityTakeoffAttributesOptions m_options;
        private Panel panel2;
        private Label label3;
        private System.ComponentModel.IContainer components = null;


        public QuantityTakeoffAttributesControl(QuantityTakeoffAttributesOptions options)
        {
            InitializeComponent();
            m_options = options;
        }

        public void UpdateToOptions()
        {
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so the guard is false here and the
        /// base class alone disposes the panel and label.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuantityTakeoffAttributesControl));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panel2.Controls.Add(this.label3);
            this.panel2.Name = "panel2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // QuantityTakeoffAttributesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.panel2);
            this.Name = "QuantityTakeoffAttributesControl";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
