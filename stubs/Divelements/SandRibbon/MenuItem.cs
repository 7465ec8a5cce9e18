// Stands in for Divelements SandRibbon: an item of a menu, which may open a submenu.
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;
using StringAlignment = Divelements.SandRibbon.Rendering.StringAlignment;

namespace Divelements.SandRibbon
{
    /// <summary>A menu item: image margin, check mark, text and shortcut; its own items open beside it.</summary>
    public class MenuItem : Button
    {
        private readonly Popup m_SubMenu = new Popup();

        public MenuItem()
        {
            Padding = new WidgetEdges(4, 3, 4, 3);
            Margin = new WidgetEdges(0);
            PopupWidget = m_SubMenu;
        }

        public MenuItem(string text)
            : this()
        {
            Text = text;
        }

        public MenuItem(string text, Image image)
            : this(text)
        {
            Image = image;
        }

        /// <summary>The widgets (menus, headings, items) the item opens beside it.</summary>
        public WidgetCollection Items
        {
            get { return m_SubMenu.Items; }
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var text = TextRenderer.MeasureText(context.Graphics, Text, context.Font);
            var shortcut = Shortcut == Keys.None ? 0 : TextRenderer.MeasureText(context.Graphics, ShortcutText, context.Font).Width + 16;
            return new Size(24 + 6 + text.Width + shortcut + (HasPopup ? 16 : 8) + Padding.Horizontal, System.Math.Max(text.Height, 16) + Padding.Vertical);
        }

        private string ShortcutText
        {
            get { return new KeysConverter().ConvertToString(Shortcut); }
        }

        protected override void DrawBackground(RenderingContext context)
        {
            context.Renderer.DrawStandaloneHighlight(context.Graphics, Bounds, CurrentDrawState & ~DrawState.Lit);
        }

        protected override void DrawForeground(RenderingContext context)
        {
            var b = BoundsWithoutPadding;
            var imageBox = new Rectangle(Bounds.X + 4, b.Y + (b.Height - 16) / 2, 16, 16);
            if (Image != null)
                context.Graphics.DrawImage(Image, imageBox);
            if (Checked)
                context.Renderer.DrawCheckBox(context.Graphics, Image != null ? new Rectangle(imageBox.X - 2, imageBox.Y - 2, 20, 20) : new Rectangle(imageBox.X + 1, imageBox.Y + 1, 13, 13), true, Enabled);
            var color = Enabled ? SystemColors.MenuText : SystemColors.GrayText;
            var textBounds = new Rectangle(Bounds.X + 30, b.Y, b.Right - Bounds.X - 30, b.Height);
            DrawText(context, textBounds, Text, context.Font, TextFormattingInformation.CreateFormattingInformation(context.RightToLeft, false, StringAlignment.Near, true), CurrentDrawState, color);
            if (Shortcut != Keys.None)
                TextRenderer.DrawText(context.Graphics, ShortcutText, context.Font, textBounds, color, TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            if (HasPopup)
            {
                var x = b.Right - 6;
                var y = b.Y + b.Height / 2;
                context.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, new[] { new Point(x - 3, y - 4), new Point(x - 3, y + 4), new Point(x + 1, y) });
            }
        }
    }
}
