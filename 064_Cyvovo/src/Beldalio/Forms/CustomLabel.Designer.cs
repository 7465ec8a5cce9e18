using System;

namespace Cyvovo.Novapoint.Forms
{
    public class CustomLabel : System.Windows.Forms.Label
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CustomLabel()
        {
            InitializeComponent();
        }

        public bool PathEllipsis { get; set;}

        public bool WordBreak { get; set; }

  

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.Default;
            if (PathEllipsis)
                flags = flags | System.Windows.Forms.TextFormatFlags.PathEllipsis;
            if (WordBreak)
                flags = flags | System.Windows.Forms.TextFormatFlags.WordBreak;
            if (AutoEllipsis)
                flags = flags | System.Windows.Forms.TextFormatFlags.EndEllipsis;
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, Text.ToString(System.Globalization.CultureInfo.InvariantCulture), Font, this.ClientRectangle, this.Enabled ? this.ForeColor : System.Drawing.Color.Gray, flags);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateHeight();
        }

        private void UpdateHeight()
        {
            this.Size = new System.Drawing.Size(this.Size.Width, this.PreferredHeight);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
