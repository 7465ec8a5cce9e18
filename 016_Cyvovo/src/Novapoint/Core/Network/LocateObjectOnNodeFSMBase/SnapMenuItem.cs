/*
 * Gives a menu item a Closed event that fires when a timer tick finds the item no longer visible.
 * The timer is created disabled and stops itself after that one report.
 */
namespace Cyvovo.Novapoint.Core.Network.LocateObjectOnNodeFSMBase
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class SnapMenuItem : ToolStripMenuItem
    {
        #region event EventHandler Closed

        private EventHandler m_closedDlgt;
        /// <summary>
        /// Add and remove lock on the instance, so changes to the handler list from different
        /// threads do not interleave.
        /// </summary>
        public event EventHandler Closed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_closedDlgt += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_closedDlgt -= value; }
        }
        [SpecialName]
        protected void raise_Closed(object value0, EventArgs value1)
        {
            // Copies the delegate first, so a handler removed after the null check is still safe
            // to call.
            EventHandler ev = m_closedDlgt;
            if (ev != null) ev(value0, value1);
        }
        #endregion

        Timer m_timer;
        public SnapMenuItem(string text)
            : base(text)
        {
            m_timer = new Timer();
            m_timer.Tick += new EventHandler(Timer_Tick);
            m_timer.Enabled = false;
        }

        protected void Timer_Tick(object sender, EventArgs e)
        {
            if (Visible == false)
            {
                m_timer.Stop();
                m_timer.Enabled = false;
                OnClosed(this, e);
            }
        }

        protected virtual void OnClosed(object sender, EventArgs e)
        {
            raise_Closed(sender, e);
        }
    }
}
