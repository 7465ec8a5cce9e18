/*
 * An application menu item whose description, popup heading and backstage flags each raise a
 * change notification of type Other when a different value is set.
 */
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI
{
    public class UiRibbonApplicationMenuItem : UiRibbonMenuItem
    {
        /// <summary>
        /// Both backstage flags start as false, while m_CloseBackstageBeforeActionMethod starts as
        /// true.
        /// </summary>
        private bool m_IsBackstageEmbedded;
        private bool m_CloseBackstageOnSelected;
        /// <summary>
        /// Description and heading start as empty strings rather than null.
        /// </summary>
        private string m_Description = "";
        private string m_Popupheading = "";
		private bool m_CloseBackstageBeforeActionMethod = true;


        public UiRibbonApplicationMenuItem(string text, string id)
            : base(text, id)
        {
            InitializeClassData();
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                // Setting an equal value raises nothing. The same rule holds for every setter in
                // this class, so repeated assignments do not cause extra notifications.
                if (value != m_Description)
                {
                    m_Description = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }
        public string PopupHeading
        {
            get
            {
                return m_Popupheading;
            }
            set
            {
                if (value != m_Popupheading)
                {
                    m_Popupheading = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        public bool IsBackstageEmbedded
        {
            get
            {
                return m_IsBackstageEmbedded;
            }
            set
            {
                if (value != m_IsBackstageEmbedded)
                {
                    m_IsBackstageEmbedded = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        public bool CloseBackstageOnSelected
        {
            get
            {
                return m_CloseBackstageOnSelected;
            }
            set
            {
                if (value != m_CloseBackstageOnSelected)
                {
                    m_CloseBackstageOnSelected = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

		/// <summary>
		/// Defaults to true, unlike the other two backstage flags.
		/// </summary>
		public bool CloseBackstageBeforeActionMethod
		{
			get
			{
				return m_CloseBackstageBeforeActionMethod;
			}
			set
			{
				if ( value != m_CloseBackstageBeforeActionMethod )
				{
					m_CloseBackstageBeforeActionMethod = value;
					NotifyChange( ActionChangeType.Other );
				}
			}
		}


        private void InitializeClassData()
        {
        }

    }
}
