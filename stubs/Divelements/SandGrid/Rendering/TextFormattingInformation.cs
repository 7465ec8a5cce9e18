// Stands in for Divelements SandGrid: how a piece of text is laid out in its bounds.
using System.Drawing;
using System.Windows.Forms;

namespace Divelements.SandGrid.Rendering
{
    /// <summary>Alignment, wrapping, direction and hot-key prefix of drawn text.</summary>
    public struct TextFormattingInformation
    {
        public bool RightToLeft;
        public bool WordWrap;
        public StringAlignment Alignment;
        public StringAlignment LineAlignment;
        public bool ShowHotkeyPrefix;

        /// <summary>Left aligned, vertically centred, one line.</summary>
        public static TextFormattingInformation Default
        {
            get { return CreateFormattingInformation(false, false, StringAlignment.Near, StringAlignment.Center, false); }
        }

        public static TextFormattingInformation CreateFormattingInformation(bool rightToLeft, bool wordWrap, StringAlignment alignment, StringAlignment lineAlignment, bool showHotkeyPrefix)
        {
            return new TextFormattingInformation
            {
                RightToLeft = rightToLeft,
                WordWrap = wordWrap,
                Alignment = alignment,
                LineAlignment = lineAlignment,
                ShowHotkeyPrefix = showHotkeyPrefix
            };
        }

        /// <summary>The same layout as flags for <see cref="TextRenderer"/>.</summary>
        internal TextFormatFlags Flags
        {
            get
            {
                var flags = TextFormatFlags.EndEllipsis | (WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
                if (!ShowHotkeyPrefix) flags |= TextFormatFlags.NoPrefix;
                if (RightToLeft) flags |= TextFormatFlags.RightToLeft;
                flags |= Alignment == StringAlignment.Center ? TextFormatFlags.HorizontalCenter : Alignment == StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
                flags |= LineAlignment == StringAlignment.Center ? TextFormatFlags.VerticalCenter : LineAlignment == StringAlignment.Far ? TextFormatFlags.Bottom : TextFormatFlags.Top;
                return flags;
            }
        }
    }
}
