/*
 * Provides a WinForms panel that edits the AllowNodesBetweenRefLinkParts flag of a
 * FixNodesWithWrongConnectionsAndPositionOptions object through a single check box. Edit binds the
 * object, asks the parent to display this panel and copies the flag into the check box.
 * UpdateToOption copies the check box state back, and ParameterBeingRemoved drops the binding so
 * later updates do nothing. A user's change stays only in the check box until UpdateToOption is
 * called.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel.Design;  

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options
{
	public class FixNodesWithWrongConnectionsAndPositionOptionsEditor : System.Windows.Forms.UserControl, ICleanupParameterEditor
	{
        /// <summary>
        /// Options object currently being edited; it is null before the first Edit and after
        /// ParameterBeingRemoved, which is why UpdateToOption tests it before writing.
        /// </summary>
        private FixNodesWithWrongConnectionsAndPositionOptions m_options;
		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox m_allowNodesBetweenRefLinkPartsCheckBox;

		public FixNodesWithWrongConnectionsAndPositionOptionsEditor()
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
            m_options = paramters as FixNodesWithWrongConnectionsAndPositionOptions;
            parent.ShowParameterEditor(this);
            // The cast result is read here without a null check, so callers must pass a
            // FixNodesWithWrongConnectionsAndPositionOptions instance.
            m_allowNodesBetweenRefLinkPartsCheckBox.Checked = m_options.AllowNodesBetweenRefLinkParts;
        }

        public void ParameterBeingRemoved()
        {
            m_options = null;
        }

        public void UpdateToOption()
        {
            if (m_options != null)
            {
                m_options.AllowNodesBetweenRefLinkParts = m_allowNodesBetweenRefLinkPartsCheckBox.Checked;
            }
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
            this.m_allowNodesBetweenRefLinkPartsCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_allowNodesBetweenRefLinkPartsCheckBox
            // 
            this.m_allowNodesBetweenRefLinkPartsCheckBox.AutoSize = true;
            this.m_allowNodesBetweenRefLinkPartsCheckBox.Location = new System.Drawing.Point(3, 3);
            this.m_allowNodesBetweenRefLinkPartsCheckBox.Name = "m_allowNodesBetweenRefLinkPartsCheckBox";
            this.m_allowNodesBetweenRefLinkPartsCheckBox.Size = new System.Drawing.Size(184, 17);
            this.m_allowNodesBetweenRefLinkPartsCheckBox.TabIndex = 1;
            this.m_allowNodesBetweenRefLinkPartsCheckBox.Text = "Allow nodes between reflink parts";
            this.m_allowNodesBetweenRefLinkPartsCheckBox.UseVisualStyleBackColor = true;
            // 
            // FixNodesWithWrongConnectionsAndPositionOptionsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_allowNodesBetweenRefLinkPartsCheckBox);
            this.Name = "FixNodesWithWrongConnectionsAndPositionOptionsEditor";
            this.Size = new System.Drawing.Size(543, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
