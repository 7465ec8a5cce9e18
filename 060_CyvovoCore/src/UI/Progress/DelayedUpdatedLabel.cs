using System;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.Progress
{
    /// <summary>
    /// A label whose shown text follows the text set on it at most every tenth of a second, so a
    /// job that sets many texts in a row does not make it flicker. Reading Text gives the last text
    /// set.
    /// </summary>
    public class DelayedUpdatedLabel : Label
    {
        private const int UpdateInterval = 100;
        private readonly Timer m_Timer = new Timer { Interval = UpdateInterval };
        private string m_PendingText;

        public DelayedUpdatedLabel()
        {
            m_Timer.Tick += Timer_Tick;
        }

        public override string Text
        {
            get { return m_PendingText ?? base.Text; }
            set
            {
                m_PendingText = value;
                if (!m_Timer.Enabled)
                {
                    base.Text = value;
                    m_PendingText = null;
                    m_Timer.Start();
                }
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (m_PendingText == null)
            {
                m_Timer.Stop();
                return;
            }
            base.Text = m_PendingText;
            m_PendingText = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
