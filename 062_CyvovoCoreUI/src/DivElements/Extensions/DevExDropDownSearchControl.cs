using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Search;
using DevExpress.XtraBars;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// A search box of the DevExpress ribbon: clicked, it drops down a search field with the
    /// results of its search provider below the mouse; the result the user picks is told through
    /// <see cref="SearchResultItemSelected"/>.
    /// </summary>
    public sealed class DevExDropDownSearchControl : BarButtonItem
    {
        private DropDownSearchForm m_DropDownForm;

        /// <summary>
        /// The text shown while nothing is searched.
        /// </summary>
        public string EmptyText
        {
            get { return Caption; }
            set { Caption = value; }
        }

        /// <summary>
        /// Whether the results are grouped by their category.
        /// </summary>
        public bool UseGrouping { get; set; }

        /// <summary>
        /// The width of the drop down and the size of the box.
        /// </summary>
        public Size DisplaySize { get; set; } = new Size(200, 20);

        /// <summary>
        /// The provider that searches what the user types.
        /// </summary>
        public ISearchProvider SearchManager { get; set; }

        /// <summary>
        /// Raised when the user picks a search result.
        /// </summary>
        public event EventHandler<SearchResultEventArgs> SearchResultItemSelected;

        protected override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            if (m_DropDownForm == null || m_DropDownForm.IsDisposed)
            {
                m_DropDownForm = new DropDownSearchForm(SearchManager, UseGrouping)
                {
                    Location = Cursor.Position,
                    Size = new Size(DisplaySize.Width, 300)
                };
                m_DropDownForm.SearchResultItemSelected += (sender, args) => SearchResultItemSelected?.Invoke(this, args);
                m_DropDownForm.Show();
            }
        }
    }
}
