/*
 * Wraps a UiRibbon in a DivElements ribbon control. The constructor creates a HotfixRibbon and
 * tags it with this adapter, so code holding only the control can find its adapter. CopyProperties
 * then pushes text, ID, image and visibility onto the control, as selected by the flags it is
 * given.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Divelements.SandRibbon;
using Cyvovo.Core.Actions;

namespace Cyvovo.Core.UI.DivElements.Adapters
{    
    internal class RibbonAdapter : RibbonItemAdapterBase
    {        
        /// <summary>
        /// Initializes a new <see cref="RibbonAdapter" /> instance.
        /// </summary>
        public RibbonAdapter(
            UiRibbon uiRibbon,
            DivElementsRibbonDriver driver)
            : base(uiRibbon, new HotfixRibbon(), driver)
        {
            SandItem.Tag = this;
        }

        public UiRibbon Item
        {
            // The cast holds because the constructor passes a UiRibbon to the base.
            get { return (UiRibbon)base.Item; }
        }

        public Ribbon SandItem
        {
            // The base holds the HotfixRibbon from the constructor, which derives from Ribbon.
            get { return (Ribbon)(base.SandItem); }
        }

        /// <summary>
        /// Each property is copied only when its flag is set. Any other flag leaves the control
        /// unchanged.
        /// </summary>
        public override void CopyProperties(ActionChangeType whatToCopy)
        {
            if (whatToCopy.HasFlag(ActionChangeType.Text))
            {
                SandItem.Text = Item.Text;
            }

            if (whatToCopy.HasFlag(ActionChangeType.ID))
            {
                SandItem.Name = Item.ID;
            }

            if (whatToCopy.HasFlag(ActionChangeType.Image))
            {
                SandItem.ApplicationImage = Item.Image;
            }

            if (whatToCopy.HasFlag(ActionChangeType.Visible))
            {
                SandItem.Visible = Item.Visible;
            }
        }

        internal class HotfixRibbon : Ribbon
        {
            /// <summary>
            /// Paints the <see cref="Ribbon" /> instance.
            /// </summary>
            /// <param name="e">Contains information regarding the current paint event.</param>
            protected override void OnPaint(PaintEventArgs e)
            {
                // Skips painting while visual styles are in a state the renderer does not support.
                if (System.Windows.Forms.Application.VisualStyleState == (VisualStyleState)11 && !VisualStyleRenderer.IsSupported)
                {
                    // Returning before base.OnPaint leaves this paint pass undrawn.
                    return;
                }
                base.OnPaint(e);
            }
        }
    }
}
