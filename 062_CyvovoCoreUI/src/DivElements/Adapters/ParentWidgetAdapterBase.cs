/*
 * Base for adapters whose SandRibbon widget holds child widgets: adding appends to the widget's
 * Items, and removing takes a child out only if it is present.
 */
using System;
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal abstract class ParentWidgetAdapterBase : RibbonChunkItemAdapterBase
    {
        protected ParentWidgetAdapterBase(UiRibbonChunkItem item, ParentWidgetBase sandItem, DivElementsRibbonDriver driver)
            : base(item, sandItem, driver)
        {
        }

        public new ParentWidgetBase SandItem
        {
            get { return (ParentWidgetBase) base.SandItem; }
        }

        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);
        }

        public override void AddChild(WidgetBase sandChildItem)
        {
            if (sandChildItem == null)
                throw new ArgumentNullException("sandChildItem");
            // Children are appended, so their order follows the order of AddChild calls.
            SandItem.Items.Add(sandChildItem);
        }

        /// <summary>
        /// Returns false and leaves Items unchanged when the child is absent, so a repeated removal
        /// has no effect.
        /// </summary>
        public override bool RemoveChild(WidgetBase sandChildItem)
        {
            WidgetCollection items = SandItem.Items;
            if (items.Contains(sandChildItem))
            {
                items.Remove(sandChildItem);
                return true;
            }
            return false;
        }
    }
}
