/*
 * Mirrors a UiRibbonLabel onto a SandRibbon Label; all copying and click forwarding come from
 * RibbonLabelAdapterBase, and the constructor runs one full copy.
 */
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal sealed class RibbonLabelAdapter : RibbonLabelAdapterBase
    {
        #region Constructor and properties

        public RibbonLabelAdapter(UiRibbonLabel item, DivElementsRibbonDriver driver)
            : base(item, new Label(), driver)
        {
            this.CopyProperties(ActionChangeType.Any);
        }

        public new UiRibbonLabel Item
        {
            get { return (UiRibbonLabel)base.Item; }
        }
        #endregion
    }
}
