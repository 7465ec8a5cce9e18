// Stands in for Divelements SandRibbon: an item of the application menu.
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>An application menu item: a large image, its text and a description; its items open beside it.</summary>
    public class MainMenuItem : MenuItem
    {
        public MainMenuItem()
        {
        }

        public MainMenuItem(string text)
            : base(text)
        {
        }

        /// <summary>The line shown under the text.</summary>
        public string Description { get; set; }

        /// <summary>The heading the item's submenu shows.</summary>
        public string GroupName { get; set; }

        /// <summary>True when clicking an item with a submenu still raises its Activate.</summary>
        public bool EnableParentActivation { get; set; }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            if (EnableParentActivation && e.Button == MouseButtons.Left && Bounds.Contains(e.Location))
                RaiseActivate(new ActivateEventArgs(false));
            else
                base.OnMouseUp(e);
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var size = base.MeasureCore(context);
            return new Size(size.Width + 16, System.Math.Max(size.Height, 38));
        }
    }
}
