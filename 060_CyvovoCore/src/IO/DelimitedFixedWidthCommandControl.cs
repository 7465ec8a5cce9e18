/*
 * Edits the Width of a DelimitedFixedWidthCommand through one text box. OnCommandChanged copies
 * the command's width into the box, and each edit of the box is parsed and written back to the
 * same command, so the command, not the control, holds the state.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Cyvovo.Core.IO
{
    public class DelimitedFixedWidthCommandControl : FormatCommandControl
    {
        private System.ComponentModel.IContainer? components;

        public DelimitedFixedWidthCommandControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the parsed text straight into the command. On text that does not parse, such as
        /// "12a" or an empty box, the width is kept. Negative input such as "-3" parses and is
        /// passed on with no range check here.
        /// </summary>
        private void m_ColumnWidthTextbox_TextChanged(object? sender, System.EventArgs e)
        {
            if (Command is DelimitedFixedWidthCommand width)
            {
                int number = width.Width;
                if (int.TryParse(m_ColumnWidthTextbox.Text, out number))
                {
                    width.Width = number;
                }
            }
        }

        public override System.Type CommandType
        {
            get
            {
                return typeof(DelimitedFixedWidthCommand);
            }
        }
        /// <summary>
        /// Setting Text raises TextChanged, which parses the same digits and writes the unchanged
        /// width back.
        /// </summary>
        public override void OnCommandChanged()
        {
            base.OnCommandChanged();

            if (Command is DelimitedFixedWidthCommand width)
            {
                m_ColumnWidthTextbox.Text = width.Width.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DelimitedFixedWidthCommandControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_ColumnWidthTextbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 17);
            this.label1.TabIndex = 0;
            // 
            // m_ColumnWidthTextbox
            // 
            resources.ApplyResources(this.m_ColumnWidthTextbox, "m_ColumnWidthTextbox");
            this.m_ColumnWidthTextbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_ColumnWidthTextbox.Location = new System.Drawing.Point(63, 3);
            this.m_ColumnWidthTextbox.Name = "m_ColumnWidthTextbox";
            this.m_ColumnWidthTextbox.Size = new System.Drawing.Size(204, 22);
            this.m_ColumnWidthTextbox.TabIndex = 1;
            this.m_ColumnWidthTextbox.TextChanged += new System.EventHandler(this.m_ColumnWidthTextbox_TextChanged);
            // 
            // DelimitedFixedWidthCommandControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ColumnWidthTextbox);
            this.Controls.Add(this.label1);
            this.Name = "DelimitedFixedWidthCommandControl";
            this.Size = new System.Drawing.Size(300, 34);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_ColumnWidthTextbox;
    }
}
