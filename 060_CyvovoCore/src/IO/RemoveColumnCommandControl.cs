/*
 * Edits the Column of a RemoveColumnCommand through one text box, which shows the column one-based
 * while the command stores it zero-based. OnCommandChanged fills the box from the command, and
 * each edit of the box is parsed and written back.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.IO
{
    public class RemoveColumnCommandControl : FormatCommandControl
    {
        private System.ComponentModel.IContainer? components;

        public RemoveColumnCommandControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Typing "3" stores Column 2. Text that does not parse keeps the column, and "0" stores -1
        /// with no range check here.
        /// </summary>
        private void m_ColumnTextbox_TextChanged(object? sender, System.EventArgs e)
        {
            if (Command is RemoveColumnCommand width)
            {
                int number = width.Column;
                if (int.TryParse(m_ColumnTextbox.Text, out number))
                {
                    width.Column = number - 1;
                }
            }
        }

        public override System.Type CommandType
        {
            get
            {
                return typeof(RemoveColumnCommand);
            }
        }
        /// <summary>
        /// Column 0 shows as "1". Setting Text raises TextChanged, which subtracts one and stores
        /// the same value back.
        /// </summary>
        public override void OnCommandChanged()
        {
            base.OnCommandChanged();

            if (Command is RemoveColumnCommand width)
            {
                m_ColumnTextbox.Text = (width.Column + 1).ToString();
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveColumnCommandControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_ColumnTextbox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 5);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 0;
            // 
            // m_ColumnTextbox
            // 
            resources.ApplyResources(this.m_ColumnTextbox, "m_ColumnTextbox");
            this.m_ColumnTextbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_ColumnTextbox.Location = new System.Drawing.Point(68, 2);
            this.m_ColumnTextbox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_ColumnTextbox.Name = "m_ColumnTextbox";
            this.m_ColumnTextbox.Size = new System.Drawing.Size(154, 20);
            this.m_ColumnTextbox.TabIndex = 1;
            this.m_ColumnTextbox.TextChanged += new System.EventHandler(this.m_ColumnTextbox_TextChanged);
            // 
            // RemoveColumnCommandControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ColumnTextbox);
            this.Controls.Add(this.label1);
            this.Name = "RemoveColumnCommandControl";
            this.Size = new System.Drawing.Size(225, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_ColumnTextbox;
    }
}
