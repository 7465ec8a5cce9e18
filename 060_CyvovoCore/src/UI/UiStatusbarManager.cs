/*
 * Holds the application's current UiStatusbar and forwards text, scale and progress updates to it,
 * doing nothing while none is set. Replacing or clearing the bar raises StatusbarRemoved with the
 * old bar as sender. Replacing also raises StatusbarAdded with the new bar as sender.
 */
using System;

namespace Cyvovo.Core.UI
{
	public class UiStatusbarManager
	{

		public event EventHandler StatusbarAdded;
        public event EventHandler StatusbarRemoved;

        private UiStatusbar m_Statusbar;
        public UiStatusbar Statusbar
        {
            get
            {
                return m_Statusbar;
            }
            set
            {
                // Removed fires before the field changes, so handlers get the old bar as sender;
                // assigning null still raises StatusbarAdded, with a null sender.
                FireStatusbarRemoved();
                m_Statusbar = value;
                FireStatusbarAdded();
            }
        }

	    public void Clear()
	    {
            FireStatusbarRemoved();
	        // Unlike the setter, raises no StatusbarAdded.
	        m_Statusbar = null;
	    }

	    public void SetStatusbarText(string text)
        {
            if (m_Statusbar != null)
                m_Statusbar.Text = text;
        }

        public void SetScaleText(string text)
        {
            if (m_Statusbar != null)
                m_Statusbar.ScaleText = text;
        }

        protected virtual void FireStatusbarAdded()
		{
			if (StatusbarAdded != null)
			{
				StatusbarAdded(m_Statusbar, new EventArgs());
			}
		}

		protected virtual void FireStatusbarRemoved()
		{
			if (StatusbarRemoved != null)
			{
				StatusbarRemoved(m_Statusbar, new EventArgs());
			}
		}





        public void ResetProgress()
        {
            if (m_Statusbar != null)
            {
                m_Statusbar.ProgressValue = 0;
        }
        }

        public void SetProgressValue(int progressPercentage)
        {
            if (m_Statusbar != null)
            m_Statusbar.ProgressValue = progressPercentage;
        }


        public void SetProgressMessage(string message)
        {
            // Goes through the statusbar's 100 ms throttle, so a message set soon after another
            // can be dropped.
            if (m_Statusbar != null)
            m_Statusbar.ProgressMessage = message;
        }

	}
}
