// Stands in for Divelements SandRibbon: a check box on a ribbon.
using System;
using System.Drawing;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A check box with a text; a click toggles it and raises CheckedChanged.</summary>
    public class CheckBox : Label
    {
        private bool m_Checked;

        public CheckBox()
        {
        }

        public CheckBox(string text)
        {
            Text = text;
        }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked == value)
                    return;
                m_Checked = value;
                InvalidateDrawing();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override bool OnActivate(ActivateEventArgs e)
        {
            Checked = !Checked;
            return base.OnActivate(e);
        }

        protected override Size MeasureContent()
        {
            return new Size(13, 13);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            var bounds = ContentLayoutBounds;
            var box = new Rectangle(context.RightToLeft ? bounds.Right - 13 : bounds.X, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            context.Renderer.DrawCheckBox(context.Graphics, box, Checked, Enabled);
            var text = context.RightToLeft ? new Rectangle(bounds.X, bounds.Y, bounds.Width - 17, bounds.Height) : new Rectangle(box.Right + 4, bounds.Y, bounds.Right - box.Right - 4, bounds.Height);
            if (ShowText)
                DrawText(context, text, Text, context.Font, TextFormat(context.RightToLeft), CurrentDrawState, Enabled ? context.Renderer.ColorTable.Text : SystemColors.GrayText);
        }
    }
}
