/*
 * Shows a borderless tip window beside the mouse pointer and moves it after the pointer every 50
 * ms. Show creates the window and its timer together, sets the text, places the window, shows it
 * and starts the timer, and each tick places it again. Hide stops the timer and hides the window.
 * Visible and Hide check for null and disposed, so both may be called before the first Show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.Tooltip
{
    /// <summary>
    /// A help text that follows the mouse pointer (e.g. the next step of an interaction). It is
    /// a small window that never takes the focus; it is made on the first <see cref="Show"/>.
    /// </summary>
    public class MovingToolTip
    {
        /// <summary>
        /// Offset of the window's top-left corner from the pointer, so the tip does not sit under
        /// the cursor; a pointer at (100, 200) puts the window at (116, 220).
        /// </summary>
        private static readonly Point Offset = new Point(16, 20);
        private TipForm m_Form;
        private Timer m_Timer;

        /// <summary>
        /// Shows the text beside the pointer, and keeps it there until <see cref="Hide"/>.
        /// </summary>
        public void Show(string text)
        {
            // A disposed window cannot be shown again, so a new window and a new timer are made.
            if (m_Form == null || m_Form.IsDisposed)
            {
                m_Form = new TipForm();
                m_Timer = new Timer { Interval = 50 };
                m_Timer.Tick += (sender, e) => MoveToPointer();
            }
            m_Form.SetText(text);
            // Placing the window before showing it makes it appear at the pointer rather than at a
            // default position.
            MoveToPointer();
            if (!m_Form.Visible)
            {
                m_Form.Show();
            }
            m_Timer.Start();
        }

        public void Hide()
        {
            m_Timer?.Stop();
            if (m_Form != null && !m_Form.IsDisposed && m_Form.Visible)
            {
                m_Form.Hide();
            }
        }

        public bool Visible
        {
            get { return m_Form != null && !m_Form.IsDisposed && m_Form.Visible; }
        }

        private void MoveToPointer()
        {
            Point pointer = Cursor.Position;
            m_Form.Location = new Point(pointer.X + Offset.X, pointer.Y + Offset.Y);
        }

        private sealed class TipForm : Form
        {
            private readonly Label m_Label;

            public TipForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                BackColor = SystemColors.Info;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                m_Label = new Label
                {
                    AutoSize = true,
                    ForeColor = SystemColors.InfoText,
                    Padding = new Padding(3),
                    Location = new Point(0, 0)
                };
                Controls.Add(m_Label);
            }

            public void SetText(string text)
            {
                m_Label.Text = text;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    const int WS_EX_NOACTIVATE = 0x08000000;
                    const int WS_EX_TOOLWINDOW = 0x00000080;
                    CreateParams cp = base.CreateParams;
                    // WS_EX_NOACTIVATE keeps clicks on the window from activating it, and
                    // WS_EX_TOOLWINDOW keeps it out of the taskbar and the Alt+Tab list.
                    cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
                    return cp;
                }
            }
        }
    }
}
