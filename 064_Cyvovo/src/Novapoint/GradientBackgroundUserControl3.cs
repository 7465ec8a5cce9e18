using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// A large option button of the validation dialogs: a heading and a description on a gradient background. A click
    /// anywhere on it is its click; the active (default) option is drawn highlighted.
    /// </summary>
    public class GradientBackgroundUserControl3 : UserControl
    {
        private readonly Label m_HeadingLabel = new Label { AutoSize = true, Dock = DockStyle.Top, BackColor = Color.Transparent };
        private readonly Label m_Description1Label = new Label { AutoSize = true, Dock = DockStyle.Top, BackColor = Color.Transparent };
        private bool m_Active;

        public GradientBackgroundUserControl3()
        {
            DoubleBuffered = true;
            Cursor = Cursors.Hand;
            Padding = new Padding(8);
            m_HeadingLabel.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(m_Description1Label);
            Controls.Add(m_HeadingLabel);
            foreach (Control label in Controls)
            {
                label.Click += (sender, e) => OnClick(e);
                label.MouseEnter += (sender, e) => OnMouseEnter(e);
            }
        }

        public string HeadingText
        {
            get { return m_HeadingLabel.Text; }
            set { m_HeadingLabel.Text = value; }
        }

        public string Description1Text
        {
            get { return m_Description1Label.Text; }
            set { m_Description1Label.Text = value; }
        }

        /// <summary>
        /// Draws the option highlighted, as the one taken by default.
        /// </summary>
        public void setActive()
        {
            m_Active = true;
            Invalidate();
        }

        /// <summary>
        /// Draws the option plain again.
        /// </summary>
        public void setInactive()
        {
            m_Active = false;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }

            Color bottom = m_Active ? Color.LightSkyBlue : Color.Gainsboro;
            using (var brush = new LinearGradientBrush(ClientRectangle, Color.White, bottom, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, m_Active ? Color.SteelBlue : Color.DarkGray, ButtonBorderStyle.Solid);
        }
    }
}
