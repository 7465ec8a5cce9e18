using System;
using System.Drawing;
using Cyvovo.Core.Search;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// A search box of the SandRibbon: clicked, it drops down a search field with the results of
    /// its search provider below it; the result the user picks is told through
    /// <see cref="SearchResultItemSelected"/>.
    /// </summary>
    public sealed class DropDownSearchControl : Divelements.SandRibbon.Label
    {
        private DropDownSearchForm m_DropDownForm;

        /// <summary>
        /// The text shown while nothing is searched.
        /// </summary>
        public string EmptyText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// Whether the results are grouped by their category.
        /// </summary>
        public bool UseGrouping { get; set; }

        /// <summary>
        /// The size of the drop down's width and of the box.
        /// </summary>
        public Size DisplaySize { get; set; } = new Size(200, 20);

        /// <summary>
        /// The provider that searches what the user types.
        /// </summary>
        public ISearchProvider SearchManager { get; set; }

        /// <summary>
        /// Raised before the search field drops down.
        /// </summary>
        public event EventHandler BeforeDropDown;

        /// <summary>
        /// Raised when the user picks a search result.
        /// </summary>
        public event EventHandler<SearchResultEventArgs> SearchResultItemSelected;

        protected override bool OnActivate(Divelements.SandRibbon.ActivateEventArgs e)
        {
            bool handled = base.OnActivate(e);
            if (m_DropDownForm == null || m_DropDownForm.IsDisposed)
            {
                BeforeDropDown?.Invoke(this, EventArgs.Empty);
                Rectangle bounds = HostControl != null ? HostControl.RectangleToScreen(Bounds) : Bounds;
                m_DropDownForm = new DropDownSearchForm(SearchManager, UseGrouping)
                {
                    Location = new Point(bounds.Left, bounds.Bottom),
                    Size = new Size(System.Math.Max(DisplaySize.Width, bounds.Width), 300)
                };
                m_DropDownForm.SearchResultItemSelected += (sender, args) => SearchResultItemSelected?.Invoke(this, args);
                m_DropDownForm.Show();
            }
            return handled;
        }
    }
}
