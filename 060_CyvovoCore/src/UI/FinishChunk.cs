/*
 * Builds a ribbon chunk that holds a finish button, a cancel button and, optionally, extra items
 * placed ahead of them. The extra items go into a horizontal strip that is created on first use
 * and inserted at the front of RibbonChunkItems together with a separator, so it sits before any
 * buttons already appended. The Add*Button methods each create one button, store it in
 * FinishButton or CancelButton, set this chunk as its parent and append it to the end of
 * RibbonChunkItems.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.Properties;
using Cyvovo.Core.UI.Resources;
using System.Collections.Generic;

namespace Cyvovo.Core.UI
{
    /// <summary>
    ///  Contains a finish and cancel button.
    /// </summary>
    public sealed partial class FinishChunk : UiRibbonChunk
    {
        /// <summary>
        /// Stays null until AdditionalItemsParent is first read, so a chunk with no extra items
        /// gets neither the strip nor its separator.
        /// </summary>
        UiStripLayout m_AdditionalItemsParent;

        #region Public constructors and destructor
        /// <summary>
        /// Construct an instance of FinishChunk.
        /// </summary>
        public FinishChunk() : this(null, null) { }
        /// <summary>
        /// Adds every given item, in order, into the strip returned by AdditionalItemsParent, so
        /// the strip and separator are created here even when the sequence is empty.
        /// </summary>
        public FinishChunk(string text, string id, IEnumerable<UiRibbonChunkItem> additionalItems)
            : this(text, id)
        {
            // A null sequence is rejected, while an empty one only creates the strip and
            // separator.
            if (additionalItems == null)
                throw new System.ArgumentNullException("additionalItems");
            foreach (var item in additionalItems)
                AdditionalItemsParent.RibbonChunkItems.Add(item);
        }
        #endregion

        public UiRibbonButton FinishButton { get; private set; }
        public UiRibbonButton CancelButton { get; private set; }

        public UiStripLayout AdditionalItemsParent
        {
            get
            {
                // The strip is inserted at index 0 and the separator at index 1, so they come
                // before items appended earlier; this happens once, because after that the field
                // is no longer null.
                if (m_AdditionalItemsParent == null)
                {
                    // ItemSpacing 0 packs the extra items edge to edge inside the strip.
                    m_AdditionalItemsParent = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horizontal, ItemSpacing = 0 };
                    /* Insert at position 0 */
                    this.RibbonChunkItems.Insert(0, m_AdditionalItemsParent);
                    /* Insert at position 1 */
                    this.RibbonChunkItems.Insert(1, new UiRibbonSeparator { Height = 55 }); 
                }
                return m_AdditionalItemsParent;
            }
        }

        /// <summary>
        /// Appends the button after any existing items, and its action is the tool manager's
        /// CancelComprehensiveAction.
        /// </summary>
        private void AddCancelButton()
        {
            CancelButton = new UiRibbonButton(Cyvovo.Core.Properties.Resources.FinishChunkCancelText, "CancelRibbonButton")
            {
                Style = UiRibbonButton.ButtonStyle.Normal,
                Action = UiRibbonToolManager.CancelComprehensiveAction,
                SvgImage = DefaultResources.TaskCancel_svg,
                SvgDisabledImage = DefaultResources.TaskCancel_inactive_svg,
                TextContentRelation = UiTextContentRelation.Underneath,
                ParentItem = this
            };
            RibbonChunkItems.Add(CancelButton);
        }
        /// <summary>
        /// Uses the same text, id and images as AddFinishButtonAsync; the only difference is the
        /// synchronous FinishComprehensiveAction.
        /// </summary>
        private void AddFinishButton()
        {
            FinishButton = new UiRibbonButton(Cyvovo.Core.Properties.Resources.FinishButtonText, "FinishRibbonButton")
            {
                Style = UiRibbonButton.ButtonStyle.Normal,
                Action = UiRibbonToolManager.FinishComprehensiveAction,
                SvgImage = DefaultResources.TaskFinish_svg,
                SvgDisabledImage = DefaultResources.TaskFinish_inactive_svg,
                TextContentRelation = UiTextContentRelation.Underneath,
				ParentItem = this
			};
            RibbonChunkItems.Add(FinishButton);
        }
        /// <summary>
        /// Matches AddFinishButton except that the action is FinishComprehensiveActionAsync.
        /// </summary>
        private void AddFinishButtonAsync()
        {
            FinishButton = new UiRibbonButton(Cyvovo.Core.Properties.Resources.FinishButtonText, "FinishRibbonButton")
            {
                Style = UiRibbonButton.ButtonStyle.Normal,
                Action = UiRibbonToolManager.FinishComprehensiveActionAsync,
                SvgImage = DefaultResources.TaskFinish_svg,
                SvgDisabledImage = DefaultResources.TaskFinish_inactive_svg,
                TextContentRelation = UiTextContentRelation.Underneath,
                ParentItem = this
            };
            RibbonChunkItems.Add(FinishButton);
        }
    }
}
