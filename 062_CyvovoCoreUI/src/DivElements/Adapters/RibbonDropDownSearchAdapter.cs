/*
 * Binds a UiRibbonDropDownSearchControl to a SandRibbon DropDownSearchControl, reusing the label
 * base for text, layout and click handling. CopyProperties adds the empty-text prompt, grouping
 * and scaled display size, and sets the search manager on a full copy. The widget's
 * result-selected and before-drop-down events are forwarded to the UI item.
 */
using System.Reflection;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Divelements.SandRibbon;
using Cyvovo.Core.Search;
using Cyvovo.Core.UI.DivElements.Extensions;
using log4net;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class RibbonDropDownSearchAdapter : RibbonLabelAdapterBase
    {
        private static readonly ILog m_Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set for the span of CopyProperties so that a nested call made during the copy returns at
        /// once; no handler in this class sets it.
        /// </summary>
        private bool m_Updating;

        #region Constructor and properties

        public RibbonDropDownSearchAdapter(UiRibbonDropDownSearchControl item, DivElementsRibbonDriver driver)
            : base(item, new DropDownSearchControl(), driver)
        {
            this.CopyProperties(ActionChangeType.Any);

            DropDownSearchControl sandItem = this.SandItem;

            // Add click handlers
            sandItem.BeforeDropDown += SandItem_BeforeDropDown;
            sandItem.SearchResultItemSelected += SandItem_SearchResultItemSelected;

            m_Log.DebugFormat("DropDownSearchControl created {0}", sandItem);
        }

        /// <summary>
        /// A picked search result goes straight to the UI item along with its event arguments.
        /// </summary>
        private void SandItem_SearchResultItemSelected(object sender, SearchResultEventArgs searchResultEventArgs)
        {
            Item.SelectSearchResult(searchResultEventArgs);
        }

        private void SandItem_BeforeDropDown(object sender, System.EventArgs e)
        {
            Item.NotifyBeforeDropDown();
        }

        public new UiRibbonDropDownSearchControl Item
        {
            get { return (UiRibbonDropDownSearchControl)base.Item; }
        }

        public new DropDownSearchControl SandItem
        {
            get { return (DropDownSearchControl)base.SandItem; }
        }
        #endregion

        #region Copy properties method
        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            if (m_Updating) return;

            m_Updating = true;
   
            try
            {
                DropDownSearchControl sandItem = this.SandItem;
                UiRibbonDropDownSearchControl fromItem = this.Item;

                // The item's Text becomes the widget's EmptyText before the base copy runs with
                // the same flags.
                if (whatToCopy.HasFlag(ActionChangeType.Text))
                    sandItem.EmptyText = fromItem.Text;

                base.CopyProperties(whatToCopy);

                if (whatToCopy.HasFlag(ActionChangeType.Margin))
                {
                    sandItem.UseGrouping = fromItem.UseGrouping;
                    // The display size is scaled by the same text-size factor through
                    // ScaleByTextSizeFactor.
                    sandItem.DisplaySize = UiItem.ScaleByTextSizeFactor(fromItem.DisplaySize);
                }

                // The search manager is assigned only when whatToCopy equals Any exactly, as it
                // does in the constructor's first copy.
                if (whatToCopy.Equals(ActionChangeType.Any))
                {
                    sandItem.SearchManager = fromItem.SearchManager;
                }

            }
            finally
            {
                m_Updating = false;
            }
        }

        #endregion
    }
}
