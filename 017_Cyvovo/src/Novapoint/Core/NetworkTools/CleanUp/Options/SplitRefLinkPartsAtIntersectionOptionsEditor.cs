/*
 * Provides a WinForms panel that edits the SplitReflinkPart flag of a
 * SplitRefLinkPartsAtIntersectionOptions object through a check box, next to a date picker that is
 * enabled only while the box is checked. Edit binds the object, has the parent display the panel
 * and loads the flag. UpdateToOption writes the check box state back, and ParameterBeingRemoved
 * unbinds the object. The CheckedChanged handler keeps the picker's enabled state in step as the
 * user toggles the box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options
{
	public class SplitRefLinkPartsAtIntersectionOptionsEditor : System.Windows.Forms.UserControl, ICleanupParameterEditor
	{
        /// <summary>
        /// Bound options object; it is null before Edit and after ParameterBeingRemoved, and
        /// UpdateToOption skips writing in that state.
        /// </summary>
        private SplitRefLinkPartsAtIntersectionOptions m_options;
		/// <summary>
		/// Required designer variable.
		/// </summary>
	
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox m_splitReflinkPartsCheckBox;
        private Label label2;
        private DateTimePicker m_splitDateTimePicker;

        public SplitRefLinkPartsAtIntersectionOptionsEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_options = null;
        }

        #region ICleanupParameterEditor Members

        public void Edit(ICleanupParameters paramters, ICleanupParameterParentControl parent)
        {
            m_options = paramters as SplitRefLinkPartsAtIntersectionOptions;
            parent.ShowParameterEditor(this);
            m_splitReflinkPartsCheckBox.Checked = m_options.SplitReflinkPart;
            // Set directly because CheckedChanged fires only when Checked actually changes, so
            // loading a value equal to the current one would not run the handler and the picker
            // could be left out of step.
            m_splitDateTimePicker.Enabled = m_splitReflinkPartsCheckBox.Checked;
        }

        public void UpdateToOption()
        {
            if (m_options != null)
            {
                m_options.SplitReflinkPart = m_splitReflinkPartsCheckBox.Checked;
            }
        }

        public void ParameterBeingRemoved()
        {
            m_options = null;
        }

        #endregion

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitRefLinkPartsAtIntersectionOptionsEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.m_splitReflinkPartsCheckBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_splitDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_splitReflinkPartsCheckBox
            // 
            resources.ApplyResources(this.m_splitReflinkPartsCheckBox, "m_splitReflinkPartsCheckBox");
            this.m_splitReflinkPartsCheckBox.Name = "m_splitReflinkPartsCheckBox";
            this.m_splitReflinkPartsCheckBox.UseVisualStyleBackColor = true;
            this.m_splitReflinkPartsCheckBox.CheckedChanged += new System.EventHandler(this.m_splitReflinkPartsCheckBox_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_splitDateTimePicker
            // 
            resources.ApplyResources(this.m_splitDateTimePicker, "m_splitDateTimePicker");
            this.m_splitDateTimePicker.Name = "m_splitDateTimePicker";
            // 
            // SplitRefLinkPartsAtIntersectionOptionsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitDateTimePicker);
            this.Controls.Add(this.m_splitReflinkPartsCheckBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "SplitRefLinkPartsAtIntersectionOptionsEditor";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Runs on every change to the check box, including one caused when Edit loads a different
        /// value.
        /// </summary>
        private void m_splitReflinkPartsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_splitDateTimePicker.Enabled = m_splitReflinkPartsCheckBox.Checked;
        }
	}
}
