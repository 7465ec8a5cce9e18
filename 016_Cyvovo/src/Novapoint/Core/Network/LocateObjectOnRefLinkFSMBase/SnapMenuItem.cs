/*
 * Menu item that reports its own hiding: a Windows Forms timer, created disabled, polls visibility
 * on each tick and raises Closed once the item is hidden.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Network.LocateObjectOnRefLinkFSMBase
{
    public class SnapMenuItem : ToolStripMenuItem
    {
        Timer m_timer;
        /// <summary>
        /// The empty default handler lets OnClosed invoke Closed without a null check.
        /// </summary>
        public event EventHandler Closed = delegate { };
        public SnapMenuItem(string text) : base(text)
        {
            try
            {
                m_timer = new Timer();
                m_timer.Tick += Timer_Tick;
                m_timer.Enabled = false;

            }
            catch
            {
                // Releases the partly built item before rethrowing.
                this.Dispose(true);
                throw;
            }
        }

       protected void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer here makes Closed fire only once per run of the timer.
            if (this.Visible == false)
            {
                m_timer.Stop();
                m_timer.Enabled = false;
                OnClosed(this, e);
            }
        }

        protected virtual void OnClosed(object sender, EventArgs e)
        {
            Closed(sender, e);
        }
    }
}
