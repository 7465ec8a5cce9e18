// Stands in for DevExpress: a button shown in an editor.
using System;
using System.Drawing;
using DevExpress.XtraBars;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
            Enabled = true;
            ImageOptions = new BarItemImageOptions();
        }

        public ButtonPredefines Kind { get; set; }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public bool Enabled { get; set; }

        public object Tag { get; set; }

        public BarItemImageOptions ImageOptions { get; private set; }

        public event EventHandler Click;

        public void PerformClick()
        {
            if (Enabled) Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
