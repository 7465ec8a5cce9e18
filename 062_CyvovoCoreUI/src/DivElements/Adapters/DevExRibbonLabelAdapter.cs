/*
 * Mirrors a UiRibbonLabel onto a DevExpress BarHeaderItem. The constructor creates the header
 * item, tags it with this adapter and runs one full copy. After that, each change the base class
 * receives from the UI item is pushed through CopyProperties.
 */
using System.Drawing;
using log4net;
using DevExpress.XtraBars;
using System.Windows.Forms;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    /// <summary>
    /// Class which represents an DevEx Widgets.
    /// </summary>
    internal sealed class DevExRibbonLabelAdapter : DevExRibbonBarItemAdapter
    {
        #region Constructor and properties

        public DevExRibbonLabelAdapter(UiRibbonLabel item, DevExpressRibbonDriver driver)
            : base(item, new DevExpress.XtraBars.BarHeaderItem(), driver)
        {
            // Storing the adapter in Tag lets code that holds only the BarHeaderItem get back to
            // this adapter.
            this.DevExItem.Tag = this;
            this.CopyProperties(ActionChangeType.Any);
        }

        public new UiRibbonLabel Item
        {
            get { return (UiRibbonLabel)base.Item; }
        }

        public new BarHeaderItem DevExItem
        {
            get { return (BarHeaderItem)base.DevExItem; }
        }
        #endregion

        #region Copy properties method

        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            base.CopyProperties(whatToCopy);

            // Caption, alignment and image are rewritten on every call whatever flags whatToCopy
            // holds; only the shortcut below waits for its flag.
            this.DevExItem.Caption = Item.Text;
            // Right maps to Far and Left maps to Near; any other alignment value falls through to
            // Center.
            if (Item.LabelAlignment == UiLabelAlignment.Right)
            {
                DevExItem.TextAlignment = StringAlignment.Far;
            }
            else if (Item.LabelAlignment == UiLabelAlignment.Left)
            {
                DevExItem.TextAlignment = StringAlignment.Near;
            }
            else
            {
                DevExItem.TextAlignment = StringAlignment.Center;
            }

            this.DevExItem.ImageOptions.Image = Item.Image;

            if (whatToCopy.HasFlag(ActionChangeType.Shortcut))
            {
                this.DevExItem.ItemShortcut = new BarShortcut(Item.Shortcut);
            }
        }
        #endregion
    }
}
