using System;
using System.Reflection;
using DevExpress.XtraBars;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Search;
using Cyvovo.Core.UI.DivElements.Extensions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// An adapter for <see cref="UiRibbonDropDownSearchControl"/>.
    /// </summary>
    internal class DevExDropDownSearchAdapter : DevExRibbonBarItemAdapter
    {
        /// <summary>The logger.</summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>Indicates that property changes are caused by an adapter, not a user action.
        /// All updates initialized by the adapter during <see cref="CopyProperties"/> shall set <see cref="m_Updating"/> to true
        /// to ensure the created action will be discarded.</summary>
        private bool m_Updating;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Cyvovo.Core.UI.DivElements.Adapters.DevExDropDownSearchAdapter"/> class.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="item"/> is null -or-
        /// <paramref name="driver"/> is null.</exception>
        /// <param name="item">The item to be adapted.</param>
        /// <param name="driver">The driver.</param>
        public DevExDropDownSearchAdapter(UiRibbonDropDownSearchControl item, DevExpressRibbonDriver driver)
            : base(item, new Extensions.DevExDropDownSearchControl(), driver)
        {
            m_Log.Debug("DevExDropDownSearchAdapter constructor");

            // The adapter is stored on the DevExpress item so handlers holding only the control
            // can reach it.
            DevExItem.Tag = this;

            // All properties are copied before the event handlers are attached, so the initial
            // copy cannot trigger item clicks or search-result selection.
            CopyProperties(ActionChangeType.All);

            DevExItem.ItemClick += DevEx_Activate;

            DevExItem.SearchResultItemSelected += DevExItem_SearchResultItemSelected;
        }

        /// <summary>
        /// Called after any search result was selected.
        /// </summary>
        /// <param name="sender">The control.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void DevExItem_SearchResultItemSelected(object sender, SearchResultEventArgs e)
        {
            Item.SelectSearchResult(e);
        }

        /// <summary>
        /// Handles button clicks from the DevEx ribbon.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments.</param>
        private void DevEx_Activate(object sender, ItemClickEventArgs e)
        {
            Item.PerformClick();
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        public new UiRibbonDropDownSearchControl Item
        {
            get { return (UiRibbonDropDownSearchControl)base.Item; }
        }

        /// <summary>
        /// Gets the DevEx item.
        /// </summary>
        public new DevExDropDownSearchControl DevExItem
        {
            get { return (DevExDropDownSearchControl)base.DevExItem; }
        }

        /// <summary>
        /// Copies properties from the item to the devex representation.
        /// </summary>
        /// <param name="whatToCopy">Specifies which properties to copy from the control to the Divelements representation</param>
        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            // Re-entry guard: property setters on the control can call back into CopyProperties,
            // and nested calls are dropped until the outer copy finishes.
            if (m_Updating) return;

            m_Updating = true;
            m_Log.Debug(string.Format("CopyProperties ({0}) [Item.Text:{1}, Item.UseGrouping:{2}]", whatToCopy, Item.Text, Item.UseGrouping));
            try
            {
                DevExDropDownSearchControl control = DevExItem;
                UiRibbonDropDownSearchControl      item    = Item;

                if (whatToCopy.HasFlag(ActionChangeType.Caption))
                {
                    // The item's caption becomes the placeholder text of the search control rather
                    // than a label.
                    control.EmptyText = item.Text;
                }

                // Shared properties are copied between the caption and the layout steps, so
                // anything the base copies for the caption applies after EmptyText.
                base.CopyProperties(whatToCopy);

                if (whatToCopy.HasFlag(ActionChangeType.Layout))
                {
                    control.UseGrouping            = item.UseGrouping;
                    // Display size is scaled by the text size factor so the box grows with larger
                    // system text.
                    control.DisplaySize            = UiItem.ScaleByTextSizeFactor(item.DisplaySize);
                }

                // The search source is assigned only on a full copy, e.g. at construction, not on
                // a partial update even if its flags overlap.
                if (whatToCopy == ActionChangeType.All)
                {
                    control.SearchManager = item.SearchManager;
                }
            }
            finally
            {
                // Reset in finally so a failed copy does not leave the adapter ignoring every
                // later change.
                m_Updating = false;
            }
        }
    }
}
