// Stand-in for Brimeto TrimBim: BillboardText (Brimeto.Technology.TrimBim), written from what our callers use.

namespace Brimeto.Technology.TrimBim
{
    /// <summary>
    /// A text that always faces the viewer.
    /// </summary>
    public class BillboardText : IGeometryDefinition
    {
        public BillboardText(TextStyle style, string text)
        {
            Style = style;
            Text = text;
        }

        public TextStyle Style { get; private set; }

        public string Text { get; private set; }

        public string ToText()
        {
            return "text " + Style + " \"" + (Text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }
    }
}
