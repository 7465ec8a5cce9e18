/*
 * Wraps a UiRibbonMenu in a SandRibbon Menu; child handling and copying come from
 * ParentWidgetAdapterBase, and the constructor runs one full copy.
 */
using Divelements.SandRibbon;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI.DivElements.Extensions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class RibbonMenuAdapter : ParentWidgetAdapterBase
    {
        #region Constructor and properties

        public RibbonMenuAdapter(UiRibbonMenu item, DivElementsRibbonDriver driver)
            : base(item, new Menu(), driver)
        {
            this.CopyProperties(ActionChangeType.Any);
        }

        public new UiRibbonMenu Item
        {
            get { return (UiRibbonMenu)base.Item; }
        }

        public new Menu SandItem
        {
            get { return (Menu)base.SandItem; }
        }
        #endregion

        #region Copy properties method

        /// <summary>
        /// Sealed so that subclasses cannot change how menus copy; it adds nothing to the base
        /// copy.
        /// </summary>
        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);
        }

        #endregion
    }
}
