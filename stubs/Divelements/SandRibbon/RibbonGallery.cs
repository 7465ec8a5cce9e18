// Stands in for Divelements SandRibbon: a gallery shown in a ribbon chunk, with a drop-down button.
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// A gallery placed on a ribbon chunk. The button at its right drops down its popup widget;
    /// with MergeIntoPopup the gallery's own items show in the drop-down above the popup's.
    /// </summary>
    public class RibbonGallery : Gallery
    {
        private const int ButtonWidth = 14;
        private PopupWindow m_PopupWindow;

        /// <summary>The popup shown below the gallery's items in the drop-down.</summary>
        public Popup PopupWidget { get; set; }

        /// <summary>True to show the gallery's items in the drop-down too.</summary>
        public bool MergeIntoPopup { get; set; }

        /// <summary>True to let the user resize the drop-down.</summary>
        public bool AllowResize { get; set; }

        /// <summary>What resizing the drop-down changes.</summary>
        public PopupResizeType ResizeType { get; set; }

        private Rectangle DropButtonBounds
        {
            get { return new Rectangle(Bounds.Right - ButtonWidth, Bounds.Y, ButtonWidth, Bounds.Height); }
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var size = base.MeasureCore(context);
            return new Size(size.Width + ButtonWidth, size.Height);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            base.DrawForeground(context);
            context.Renderer.DrawComboBoxButton(context.Graphics, DropButtonBounds, Hot ? DrawState.Hot : DrawState.Normal);
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && DropButtonBounds.Contains(e.Location))
                ShowDropDown();
        }

        /// <summary>Drops down the gallery's items (when merged) and its popup.</summary>
        public void ShowDropDown()
        {
            var host = HostControl;
            if (host == null || m_PopupWindow != null)
                return;
            var content = new Popup();
            if (MergeIntoPopup)
            {
                var copy = new Gallery { ViewportSize = new Size(ViewportSize.Width, ViewportSize.Height * 3) };
                foreach (var item in Items)
                {
                    if (!item.Visible)
                        continue;
                    var button = new GalleryButton(item.Text, item.Image) { ToolTip = item.ToolTip };
                    var original = item;
                    button.Activate += (s, a) => original.PerformActivate();
                    copy.Items.Add(button);
                }
                content.Items.Add(copy);
            }
            if (PopupWidget != null)
                content.Items.Add(PopupWidget);
            content.ResizeType = AllowResize ? ResizeType : PopupResizeType.None;
            m_PopupWindow = PopupWindow.Show(content, host, host.RectangleToScreen(Bounds), false, new Size(Bounds.Width, 0));
            m_PopupWindow.Closed += (s, a) =>
            {
                if (PopupWidget != null)
                    content.Items.Remove(PopupWidget);
                m_PopupWindow = null;
            };
        }
    }
}
