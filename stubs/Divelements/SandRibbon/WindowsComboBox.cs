// Stands in for Divelements SandRibbon: a standard Windows combo box placed on a ribbon or status bar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>A label with a standard combo box beside it.</summary>
    public class WindowsComboBox : Label
    {
        private readonly FlatComboBox m_ComboBox = new FlatComboBox();
        private int m_ControlWidth = 100;

        public WindowsComboBox()
        {
            m_ComboBox.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
        }

        public event EventHandler SelectedIndexChanged;

        /// <summary>The combo box shown.</summary>
        [Browsable(false)]
        public FlatComboBox ComboBox
        {
            get { return m_ComboBox; }
        }

        public int ControlWidth
        {
            get { return m_ControlWidth; }
            set { m_ControlWidth = value; InvalidateMeasure(); }
        }

        /// <summary>The text the combo box shows while nothing is chosen.</summary>
        public string DefaultText
        {
            get { return m_ComboBox.Text; }
            set { if (m_ComboBox.SelectedIndex < 0) m_ComboBox.Text = value ?? string.Empty; }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return m_ComboBox.DropDownStyle; }
            set { m_ComboBox.DropDownStyle = value; }
        }

        public System.Windows.Forms.ComboBox.ObjectCollection Items
        {
            get { return m_ComboBox.Items; }
        }

        public int SelectedIndex
        {
            get { return m_ComboBox.SelectedIndex; }
            set { m_ComboBox.SelectedIndex = value; }
        }

        internal override Control HostedControl
        {
            get
            {
                m_ComboBox.Enabled = Enabled;
                return m_ComboBox;
            }
        }

        internal override Rectangle HostedControlBounds
        {
            get
            {
                var b = BoundsWithoutPadding;
                return LabelAlignment == Alignment.Right
                    ? new Rectangle(b.X, b.Y, m_ControlWidth, b.Height)
                    : new Rectangle(b.Right - m_ControlWidth, b.Y, m_ControlWidth, b.Height);
            }
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var text = ShowText && !string.IsNullOrEmpty(Text) ? MeasureText(context.Graphics, Text, context.Font, TextFormat(context.RightToLeft)).Width + 4 : 0;
            return new Size(text + m_ControlWidth + Padding.Horizontal, Math.Max(m_ComboBox.PreferredHeight, 20) + Padding.Vertical);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            if (!ShowText || string.IsNullOrEmpty(Text))
                return;
            var b = BoundsWithoutPadding;
            var text = LabelAlignment == Alignment.Right
                ? new Rectangle(b.X + m_ControlWidth + 4, b.Y, b.Width - m_ControlWidth - 4, b.Height)
                : new Rectangle(b.X, b.Y, b.Width - m_ControlWidth - 4, b.Height);
            DrawText(context, text, Text, context.Font, TextFormat(context.RightToLeft), CurrentDrawState, Enabled ? context.Renderer.ColorTable.Text : SystemColors.GrayText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_ComboBox.Dispose();
            base.Dispose(disposing);
        }
    }
}
