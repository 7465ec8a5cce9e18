using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.Search;

namespace Cyvovo.Core.UI.DivElements.Extensions
{
    /// <summary>
    /// The drop down of a ribbon search box: what the user types is searched by the search
    /// provider, the results are listed below (grouped by category if asked), and the one the
    /// user picks (Enter or a click) is told through <see cref="SearchResultItemSelected"/>.
    /// A search still running when the text changes again is cancelled.
    /// </summary>
    internal sealed class DropDownSearchForm : Form
    {
        private readonly ISearchProvider m_SearchProvider;
        private readonly TextBox m_SearchText;
        private readonly SearchResultGrid m_Grid;
        private CancellationTokenSource m_Search;

        public DropDownSearchForm(ISearchProvider searchProvider, bool useGrouping)
        {
            m_SearchProvider = searchProvider;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;

            m_Grid = new SearchResultGrid { Dock = DockStyle.Fill, UseGrouping = useGrouping };
            m_SearchText = new TextBox { Dock = DockStyle.Top };
            Controls.Add(m_Grid);
            Controls.Add(m_SearchText);

            m_SearchText.TextChanged += (sender, e) => Search(m_SearchText.Text);
            m_SearchText.KeyDown += m_Grid.ProcessKeyDown;
            m_Grid.Confirmed += Grid_Confirmed;
        }

        /// <summary>
        /// Raised when the user picks a search result.
        /// </summary>
        public event EventHandler<SearchResultEventArgs> SearchResultItemSelected;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_SearchText.Focus();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_Search?.Cancel();
            base.OnFormClosed(e);
        }

        private void Search(string searchText)
        {
            m_Search?.Cancel();
            m_Grid.Rows.Clear();
            if (m_SearchProvider == null || string.IsNullOrWhiteSpace(searchText))
            {
                return;
            }
            var search = new CancellationTokenSource();
            m_Search = search;
            m_SearchProvider.PerformSearchAsync(searchText, search.Token).ContinueWith(task =>
            {
                if (search.IsCancellationRequested || IsDisposed || task.Status != TaskStatus.RanToCompletion || task.Result == null)
                {
                    return;
                }
                foreach (ISearchResultItem item in task.Result.Items)
                {
                    m_Grid.Rows.Add(new SearchResultGridRow(item, m_SearchProvider, m_Grid));
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void Grid_Confirmed(object sender, EventArgs e)
        {
            SearchResultGridRow row = m_Grid.SelectedRow;
            if (row != null)
            {
                SearchResultItemSelected?.Invoke(this, new SearchResultEventArgs(row.SearchResultItem, row.SearchProvider));
            }
            Close();
        }
    }
}
