using System;
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Represents the adapter class for a <see cref="UiRibbonChunk"/>.
    /// </summary>
    internal class RibbonChunkAdapter : StripLayoutAdapterBase
    {
        /// <summary>
        /// Initializes a new <see cref="RibbonChunkAdapter"/> instance.
        /// </summary>
        /// <param name="item">The ribbon chunk for which to create the adapter.</param>
        /// <param name="driver">The driver this adapter belongs to.</param>
        public RibbonChunkAdapter(UiRibbonChunk item, DivElementsRibbonDriver driver)
            : base(item, new Divelements.SandRibbon.RibbonChunk(), driver)
        {
            CopyProperties(ActionChangeType.All);
            // The ShowFurtherOptions handler is hooked after the first copy.
            SandItem.ShowFurtherOptions += SandItem_ShowFurtherOptions;
        }

        /// <summary>
        /// Gets the wrapped <see cref="UiRibbonChunk"/> instance.
        /// </summary>
        public new UiRibbonChunk Item
        {
            get { return (UiRibbonChunk)base.Item; }
        }

        /// <summary>
        /// Gets the wrapped DivElements <see cref="Divelements.SandRibbon.RibbonChunk"/> instance.
        /// </summary>
        public new Divelements.SandRibbon.RibbonChunk SandItem
        {
            get { return (Divelements.SandRibbon.RibbonChunk)base.SandItem; }
        }

        #region IRibbonItemAdapter Members

        /// <summary>
        /// Copies the properties defined by <paramref name="whatToCopy"/> from the UI item to the DivElements item.
        /// </summary>
        /// <param name="whatToCopy">One or more properties to copy.</param>
        /// <remarks>
        /// The <paramref name="whatToCopy"/> parameter for child items is expected not to include <see cref="ActionChangeType.ChildItems"/>. If it does anyway, this
        /// method will never access the child items' properties.
        /// </remarks>
        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);

            var sandItem = SandItem;
            var uiItem = Item;

            if (whatToCopy.HasFlag(ActionChangeType.ItemImportance))
            {
                // The importance enum is passed as its integer value.
                sandItem.Importance = (int)uiItem.ItemImportance;
            }

            // Justification and the further-options settings are copied only when the ID flag is
            // set, which is included in All.
            if (whatToCopy.HasFlag(ActionChangeType.ID))
            {
                sandItem.ItemJustification = DivElementsRibbonDriver.TranslateItemJustification(uiItem.ItemJustification);
                sandItem.FurtherOptions = uiItem.FurtherOptions;
                sandItem.FurtherOptionsToolTip = Driver.ConvertSuperToolTip(uiItem.FurtherOptionsToolTip, null);
            }


        }

        #endregion

        public override void Remove()
        {
            var sandItem = SandItem;
            sandItem.ShowFurtherOptions -= SandItem_ShowFurtherOptions;
            // A chunk with no parent item sits directly in a tab, so it is removed from that tab's
            // Chunks; a nested chunk, or one whose tab cannot be found, uses the base removal.
            if (sandItem.ParentItem == null)
            {
                var tab = Driver.FindDivElementsRibbonTab(Item.RibbonTab);
                if (tab != null)
                {
                    tab.Chunks.Remove(sandItem);
                }
                else
                {
                    base.Remove();
                }
            }
            else
            {
                base.Remove();    
            }
        }

        #region Events

        private void SandItem_ShowFurtherOptions(object sender, EventArgs e)
        {
            Item.PerformShowFurtherOptions();
        }

        #endregion
    }
}
