// Stands in for Divelements SandRibbon: how a widget's text is laid out.
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Divelements.SandRibbon.Rendering
{
    /// <summary>The layout of a widget's text, both as <see cref="TextRenderer"/> flags and as a <see cref="System.Drawing.StringFormat"/>.</summary>
    public struct TextFormattingInformation
    {
        public TextFormatFlags TextFormatFlags;
        public StringFormat StringFormat;

        public static TextFormattingInformation CreateFormattingInformation(bool rightToLeft, bool wordWrap, StringAlignment alignment, bool showHotkeyPrefix)
        {
            var flags = TextFormatFlags.VerticalCenter | (wordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            flags |= alignment == StringAlignment.Center ? TextFormatFlags.HorizontalCenter : alignment == StringAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
            flags |= showHotkeyPrefix ? TextFormatFlags.Default : TextFormatFlags.NoPrefix;
            if (rightToLeft)
                flags |= TextFormatFlags.RightToLeft;
            var format = new StringFormat
            {
                Alignment = alignment == StringAlignment.Center ? System.Drawing.StringAlignment.Center : alignment == StringAlignment.Far ? System.Drawing.StringAlignment.Far : System.Drawing.StringAlignment.Near,
                LineAlignment = System.Drawing.StringAlignment.Center,
                HotkeyPrefix = showHotkeyPrefix ? HotkeyPrefix.Show : HotkeyPrefix.None,
                Trimming = StringTrimming.EllipsisCharacter
            };
            if (!wordWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            if (rightToLeft)
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            return new TextFormattingInformation { TextFormatFlags = flags, StringFormat = format };
        }
    }
}
