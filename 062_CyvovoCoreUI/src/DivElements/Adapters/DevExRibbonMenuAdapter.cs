/*
 * Presents a UiRibbonMenu as a WinForms MenuStrip stacked vertically. It keeps a running total of
 * the heights of the ToolStripMenuItem children that are added and removed, so the strip's size,
 * minimum and maximum follow its contents. The base constructor hooks the item's change event.
 * CopyProperties runs once here and on every change, and it resets only the layout style and
 * stretch.
 */
using System.Drawing;
using DevExpress.XtraBars;
using log4net;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using System.Drawing.Imaging;

namespace Cyvovo.Core.UI.DivElements.Adapters
{
    internal class DevExRibbonMenuAdapter : DevExRibbonItemAdapterBase
    {
        /// <summary>
        /// Running total, in pixels, of the heights of children passed to AddChild minus those
        /// passed to RemoveChild; it starts at 0.
        /// </summary>
        private int height;


        #region Constructor and properties

        public DevExRibbonMenuAdapter(UiRibbonMenu item, DevExpressRibbonDriver driver)
            : base(item, new MenuStrip(), driver)
        {
            this.CopyProperties(ActionChangeType.Any);

            DevExItem.BackColor = BrimetoColourDefinitions.BrimetoGreyLight;

            // The strip starts with no size; AddChild and RemoveChild then set its height from the
            // height field.
            DevExItem.Size = Size.Empty;

        }

        public override void AddChild(object devExChildItem)
        {
            if (devExChildItem is ToolStripMenuItem)
            {

                this.DevExItem.Items.Add(devExChildItem as ToolStripMenuItem);
            }

            height += (devExChildItem as ToolStripMenuItem).Size.Height;


            // Example: two 20-pixel children give a height of 40, so Size height becomes 40 while
            // MinimumSize and MaximumSize heights are both 45, which pins the strip at 45 pixels;
            // the width is kept as it was.
            this.DevExItem.Size = new Size(this.DevExItem.Size.Width, height);
            this.DevExItem.MaximumSize = new Size(this.DevExItem.Size.Width, height + 5);
            this.DevExItem.MinimumSize = new Size(this.DevExItem.Size.Width, height + 5);
            
        }

        public override bool RemoveChild(object devExChildItem)
        {
            if (devExChildItem is ToolStripMenuItem)
            {

                this.DevExItem.Items.Remove(devExChildItem as ToolStripMenuItem);
            }

            // Mirrors AddChild: the child's height is subtracted and the three sizes are
            // recomputed, and true is returned whether or not the child was in the strip.
            height-=(devExChildItem as ToolStripMenuItem).Size.Height;

            this.DevExItem.Size = new Size(this.DevExItem.Size.Width,height);
            this.DevExItem.MaximumSize = new Size(this.DevExItem.Size.Width, height + 5);
            this.DevExItem.MinimumSize = new Size(this.DevExItem.Size.Width, height + 5);
            //remove child
            return true;
        }

        public new UiRibbonMenu Item
        {
            get { return (UiRibbonMenu)base.Item; }
        }

        public new MenuStrip DevExItem
        {
            get { return (MenuStrip)base.DevExItem; }
        }

        #endregion

        #region Copy properties method

        public sealed override void CopyProperties(ActionChangeType whatToCopy)
        {
            // whatToCopy is ignored; every call sets the same two values.
            this.DevExItem.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.DevExItem.Stretch = this.Item.Stretch;
        }


        #endregion
    }
}
