/*
 * Provides a WinForms panel that edits the Tolerance of a PointReductionOptions object through a
 * numeric up-down box shown to three decimal places. Edit binds the object, has the parent display
 * the panel and loads the tolerance into the box. UpdateToOption writes the box value back as a
 * double, and ParameterBeingRemoved unbinds the object. The value is converted between double and
 * decimal on each load and save.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Resources;
using System.ComponentModel.Design;  

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Options
{
	public class PointReductionOptionsEditor : System.Windows.Forms.UserControl, ICleanupParameterEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
	
		private System.ComponentModel.IContainer components;
        private PointReductionOptions m_options;
        private System.Windows.Forms.NumericUpDown m_tolerance;
        private System.Windows.Forms.Label label1;

        public PointReductionOptionsEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_options = null;

            // Widens the range set by InitializeComponent so that any non-negative tolerance can
            // be loaded; NumericUpDown rejects a Value outside Minimum to Maximum, so a negative
            // stored tolerance would fail in Edit.
            m_tolerance.Maximum = Convert.ToDecimal(decimal.MaxValue);
            m_tolerance.Minimum = decimal.Zero;
        }

        public void Edit(ICleanupParameters paramters, ICleanupParameterParentControl parent)
        {
            m_options = paramters as PointReductionOptions;
            parent.ShowParameterEditor(this);
            
            // Convert.ToDecimal throws for a double beyond the decimal range; the cast result is
            // used without a null check, so the parameters must be a PointReductionOptions.
            m_tolerance.Value = Convert.ToDecimal(m_options.Tolerance);
        }

        public void UpdateToOption()
        {
            if (m_options != null)
            {
                // Writes back only while an options object is bound; for example, a box showing
                // 0.500 stores 0.5.
                m_options.Tolerance = Convert.ToDouble(m_tolerance.Value);
            }
        }

        public void ParameterBeingRemoved()
        {
            m_options = null;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointReductionOptionsEditor));
            this.m_tolerance = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_tolerance)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tolerance
            // 
            this.m_tolerance.DecimalPlaces = 3;
            this.m_tolerance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            resources.ApplyResources(this.m_tolerance, "m_tolerance");
            this.m_tolerance.Name = "m_tolerance";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PointReductionOptionsEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_tolerance);
            this.Name = "PointReductionOptionsEditor";
            ((System.ComponentModel.ISupportInitialize)(this.m_tolerance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        
	}
}
