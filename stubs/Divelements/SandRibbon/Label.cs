// Stands in for Divelements SandRibbon: a widget that shows an image and a text.
using System;
using System.Drawing;
using System.Windows.Forms;
using Divelements.SandRibbon.Rendering;
using StringAlignment = Divelements.SandRibbon.Rendering.StringAlignment;

namespace Divelements.SandRibbon
{
    /// <summary>
    /// Shows an image and a text, side by side or the image above the text. Subclasses change
    /// what is measured and drawn through the protected steps.
    /// </summary>
    public class Label : WidgetBase
    {
        private bool m_ShowText = true;
        private int m_TextSpace;
        private TextContentRelation m_TextContentRelation;

        public Label()
        {
        }

        public Label(string text)
        {
            Text = text;
        }

        public bool ShowText
        {
            get { return m_ShowText; }
            set { m_ShowText = value; InvalidateMeasure(); }
        }

        /// <summary>True to show the content (the image, or what a subclass draws).</summary>
        public bool ShowContent { get; set; } = true;

        /// <summary>True to take the whole width or height the parent gives.</summary>
        public bool Stretch { get; set; }

        /// <summary>The width kept for the text; 0 to take what the text needs.</summary>
        public int TextSpace
        {
            get { return m_TextSpace; }
            set { m_TextSpace = Math.Max(0, value); InvalidateMeasure(); }
        }

        public Alignment LabelAlignment { get; set; } = Alignment.Left;

        public TextContentRelation TextContentRelation
        {
            get { return m_TextContentRelation; }
            set { m_TextContentRelation = value; InvalidateMeasure(); }
        }

        /// <summary>The key shown as a key tip and used to reach the widget from the keyboard.</summary>
        public string QuickAccessKey { get; set; }

        /// <summary>True when the image goes above the text.</summary>
        internal bool Vertical
        {
            get { return TextContentRelation == TextContentRelation.ImageAboveText || TextContentRelation == TextContentRelation.TextAboveImage; }
        }

        /// <summary>The area the image and text are laid out in.</summary>
        protected virtual Rectangle ContentLayoutBounds
        {
            get { return BoundsWithoutPadding; }
        }

        /// <summary>Where the content (the image, or what a subclass draws) is drawn.</summary>
        protected Rectangle ContentBounds
        {
            get
            {
                Rectangle content, text;
                Split(ContentLayoutBounds, MeasureContent(), RightToLeft, out content, out text);
                return content;
            }
        }

        /// <summary>Splits the layout bounds into the content and the text parts.</summary>
        private void Split(Rectangle bounds, Size content, bool rightToLeft, out Rectangle contentBounds, out Rectangle textBounds)
        {
            textBounds = bounds;
            contentBounds = Rectangle.Empty;
            if (content.IsEmpty)
                return;
            switch (TextContentRelation)
            {
                case TextContentRelation.ImageAboveText:
                    contentBounds = new Rectangle(bounds.X + (bounds.Width - content.Width) / 2, bounds.Y, content.Width, content.Height);
                    textBounds = new Rectangle(bounds.X, contentBounds.Bottom + 2, bounds.Width, Math.Max(0, bounds.Bottom - contentBounds.Bottom - 2));
                    break;
                case TextContentRelation.TextAboveImage:
                    contentBounds = new Rectangle(bounds.X + (bounds.Width - content.Width) / 2, bounds.Bottom - content.Height, content.Width, content.Height);
                    textBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, Math.Max(0, contentBounds.Y - bounds.Y - 2));
                    break;
                default:
                    var contentFirst = (TextContentRelation == TextContentRelation.ImageBeforeText) != rightToLeft;
                    var x = contentFirst ? bounds.X : bounds.Right - content.Width;
                    contentBounds = new Rectangle(x, bounds.Y + (bounds.Height - content.Height) / 2, content.Width, content.Height);
                    textBounds = contentFirst
                        ? new Rectangle(contentBounds.Right + 4, bounds.Y, Math.Max(0, bounds.Right - contentBounds.Right - 4), bounds.Height)
                        : new Rectangle(bounds.X, bounds.Y, Math.Max(0, contentBounds.X - bounds.X - 4), bounds.Height);
                    break;
            }
        }

        /// <summary>The size of the content (the image).</summary>
        protected virtual Size MeasureContent()
        {
            if (!ShowContent || Image == null)
                return Size.Empty;
            return Vertical ? new Size(32, 32) : new Size(16, 16);
        }

        protected virtual Size MeasureText(Graphics graphics, string text, Font font, TextFormattingInformation textFormat)
        {
            if (string.IsNullOrEmpty(text))
                return Size.Empty;
            return TextRenderer.MeasureText(graphics, text, font, new Size(int.MaxValue, int.MaxValue), textFormat.TextFormatFlags);
        }

        internal TextFormattingInformation TextFormat(bool rightToLeft)
        {
            var alignment = LabelAlignment == Alignment.Center || LabelAlignment == Alignment.MiddleCenter || Vertical ? StringAlignment.Center
                : LabelAlignment == Alignment.Right ? StringAlignment.Far : StringAlignment.Near;
            return TextFormattingInformation.CreateFormattingInformation(rightToLeft, Vertical, alignment, true);
        }

        protected override Size MeasureCore(RenderingContext context)
        {
            var content = MeasureContent();
            var text = ShowText ? MeasureText(context.Graphics, Text, context.Font, TextFormat(context.RightToLeft)) : Size.Empty;
            if (ShowText && TextSpace > 0)
                text.Width = TextSpace;
            Size size;
            if (Vertical)
                size = new Size(Math.Max(content.Width, text.Width), content.Height + text.Height + (content.IsEmpty || text.IsEmpty ? 0 : 2));
            else
                size = new Size(content.Width + text.Width + (content.IsEmpty || text.IsEmpty ? 0 : 4), Math.Max(Math.Max(content.Height, text.Height), 16));
            return new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
        }

        /// <summary>The state to draw in.</summary>
        internal virtual DrawState CurrentDrawState
        {
            get
            {
                var state = DrawState.Normal;
                if (!Enabled) state |= DrawState.Disabled;
                if (Hot) state |= DrawState.Hot;
                if (PopupVisible) state |= DrawState.Pressed;
                return state;
            }
        }

        protected override void DrawForeground(RenderingContext context)
        {
            var state = CurrentDrawState;
            Rectangle imageBounds, textBounds;
            Split(ContentLayoutBounds, MeasureContent(), context.RightToLeft, out imageBounds, out textBounds);
            if (!imageBounds.IsEmpty && Image != null && ShowContent)
            {
                if (Enabled)
                    context.Graphics.DrawImage(Image, imageBounds);
                else
                    ControlPaint.DrawImageDisabled(context.Graphics, Image, imageBounds.X, imageBounds.Y, Color.Transparent);
            }
            if (ShowText && !string.IsNullOrEmpty(Text))
                DrawText(context, textBounds, Text, context.Font, TextFormat(context.RightToLeft), state, Enabled ? context.Renderer.ColorTable.Text : SystemColors.GrayText);
        }

        protected virtual void DrawText(RenderingContext context, Rectangle bounds, string text, Font font, TextFormattingInformation textFormat, DrawState state, Color color)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            TextRenderer.DrawText(context.Graphics, text, font, bounds, color, textFormat.TextFormatFlags);
        }
    }
}
