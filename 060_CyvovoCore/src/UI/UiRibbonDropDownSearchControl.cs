using System;
using System.Drawing;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Search;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A search box of the ribbon: what the user types is searched by its search provider, the
    /// results drop down below it, and the one the user picks is told through
    /// <see cref="SearchResultSelected"/>. Its text is shown in the empty box.
    /// </summary>
    public class UiRibbonDropDownSearchControl : UiRibbonChunkItem
    {
        private bool m_UseGrouping;
        private Size m_DisplaySize = new Size(200, 20);

        public UiRibbonDropDownSearchControl(string text, string id)
            : base(text, id)
        {
        }

        /// <summary>
        /// Whether the results are shown in groups by their category.
        /// </summary>
        public bool UseGrouping
        {
            get { return m_UseGrouping; }
            set
            {
                if (m_UseGrouping != value)
                {
                    m_UseGrouping = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        /// <summary>
        /// The size of the search box at 96 dpi.
        /// </summary>
        public Size DisplaySize
        {
            get { return m_DisplaySize; }
            set
            {
                if (m_DisplaySize != value)
                {
                    m_DisplaySize = value;
                    NotifyChange(ActionChangeType.Other);
                }
            }
        }

        /// <summary>
        /// The provider that searches what the user types.
        /// </summary>
        public ISearchProvider SearchManager { get; set; }

        /// <summary>
        /// Raised when the user picks a search result.
        /// </summary>
        public event EventHandler<SearchResultEventArgs> SearchResultSelected;

        /// <summary>
        /// Raised before the results drop down.
        /// </summary>
        public event EventHandler BeforeDropDown;

        /// <summary>
        /// Tells the listeners that the user picked the given result.
        /// </summary>
        public void SelectSearchResult(SearchResultEventArgs e)
        {
            SearchResultSelected?.Invoke(this, e);
        }

        public void NotifyBeforeDropDown()
        {
            BeforeDropDown?.Invoke(this, EventArgs.Empty);
        }
    }
}
