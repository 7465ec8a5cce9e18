/*
 * Base for adapters whose widget is a SandRibbon Label. On top of the chunk-item copy, it carries
 * the label layout settings under the Margin flag. It forwards the widget's Activate event to the
 * UI item's click until Remove detaches the handler.
 */
using System;
using System.Reflection;
using log4net;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Divelements.SandRibbon;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal abstract class RibbonLabelAdapterBase : RibbonChunkItemAdapterBase
    {
        private static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Constructor and properties

        protected RibbonLabelAdapterBase(UiRibbonChunkItem item, Label sandItem, DivElementsRibbonDriver driver)
            : base(item, sandItem, driver)
        {
            if (sandItem == null)
                throw new ArgumentNullException("sandItem");

            // Add click handler
            sandItem.Activate += SandItem_Activate;
        }

        public new Label SandItem
        {
            get { return (Label)base.SandItem; }
        }

        #endregion

        #region Release resources
        
        public override void Remove()
        {
            // The Activate handler is detached before the base removal, so a removed widget no
            // longer clicks the item.
            this.SandItem.Activate -= SandItem_Activate;
            base.Remove();
        }

        #endregion

        #region Interface implementations

        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);

            Label sandItem = this.SandItem;
            UiRibbonChunkItem fromItem = this.Item;

            if (whatToCopy.HasFlag(ActionChangeType.Margin))
            {
                // The driver translates the text-content relation and the alignment into
                // SandRibbon values; the other layout settings are copied as they are.
                sandItem.TextContentRelation = DivElementsRibbonDriver.TranslateTextContentRelation(fromItem.TextContentRelation);
                sandItem.ShowText = fromItem.ShowText;
                sandItem.Stretch = fromItem.Stretch;
                sandItem.TextSpace = fromItem.TextSpace;                
                sandItem.LabelAlignment = DivElementsRibbonDriver.TranslateAlignment(fromItem.LabelAlignment);

                sandItem.QuickAccessKey = fromItem.QuickAccessKey;
                // Blank or whitespace-only keys are still assigned, but only keys that are not
                // blank are logged at Info level.
                if (!string.IsNullOrWhiteSpace(fromItem.QuickAccessKey))
                {
                    m_Log.InfoFormat("QuickAccessKey '{0}' set on {1}({2})",
                        fromItem.QuickAccessKey, sandItem, sandItem.Text);
                }
            }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Activating the label runs the UI item's click.
        /// </summary>
        private void SandItem_Activate(object sender, EventArgs e)
        {
            this.Item.PerformClick();
        }

        #endregion
    }
}
